using System;
using System.Collections.Generic;
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    /// <summary>
    /// A scanned or manually added employee, with the life saving rule checks recorded for them.
    /// </summary>
    public class SafetyInspectionEmployeeModel
    {
        public SafetyInspectionEmployeeModel()
        {
            // Checks starts empty, so an employee with no checks yet is sent as [].
            Checks = new List<SafetyInspectionEmployeeLsrModel>();
        }

        /// <summary>
        /// Detailed information about the identified employee in the scanned text.
        /// </summary>
        public SafetyInspectionBadgeModel Badge { get; set; }

        /// <summary>
        /// Already existing and newly created life saving rules that are present during the scanning of an employee.
        /// </summary>
        public List<SafetyInspectionEmployeeLsrModel> Checks { get; set; }

        /// <summary>
        /// Badge Recidive History for the employee. Use this to determine whether the message should indicate a recidive.
        /// </summary>
        public BadgeRecidiveHistoryModel RecidiveHistory { get; set; }

        /// <summary>
        /// Date and time the employee was scanned. Null when the employee was not scanned, but for example added manually.
        /// </summary>
        public DateTime? ScanDateTime { get; set; }

        /// <summary>
        /// Address of this employee entry within the inspection.
        /// </summary>
        public Uri Self { get; set; }

        /// <summary>
        /// Indicates whether the inspector gave the employee a coaching talk.
        /// </summary>
        public bool HadCoachingTalk { get; set; }

        /// <summary>
        /// Coaching talk text. 
        /// </summary>
        public string CoachingTalkText { get; set; }

        /// <summary>
        /// Reads Badge directly, so Badge must be set before this property is read or serialized,
        /// or a NullReferenceException follows.
        /// </summary>
        [Obsolete("Removed in v3.2, use Badge.IsSafetyResponsible instead.")]
        public bool CurrentEmploymentIsVvf => Badge.IsSafetyResponsible;
    }
}
