/*
 * List of employees met in an inspection, each with an optional badge id, name, VVF flag, approved
 * and rejected check counts, organization, photo and profile links and companion text. The outer
 * constructor creates an empty list and each Employee starts with an empty Companion, so neither
 * needs a null check before use.
 */
using System;
using System.Collections.Generic;

namespace VALMETRO.Web.MobileApi.Models
{
    public class SafetyInspectionEmployeeListModel
    {
        public class Employee
        {
            /// <summary>
            /// Companion starts as an empty string rather than null, so it can be shown or joined
            /// directly; the other strings stay null until set.
            /// </summary>
            public Employee()
            {
                Companion = string.Empty;
            }

            public Guid? BadgeId { get; set; }

            public string FullName { get; set; }

            public bool IsVvf { get; set; }

            public int NumberOfApprovedChecks { get; set; }

            public int NumberOfRejectedChecks { get; set; }

            public string OrganizationName { get; set; }

            [Obsolete("Property is not used in the view")]
            public string PhoneNumber { get; set; }

            public Uri PhotoUrl { get; set; }

            public Uri ProfileUrl { get; set; }

            public string Companion { get; set; }

            /// <summary>
            /// Makes an item display as its FullName, which may be null.
            /// </summary>
            public override string ToString()
            {
                return FullName;
            }
        }

        public SafetyInspectionEmployeeListModel()
        {
            Employees = new List<Employee>();
        }
        public List<Employee> Employees { get; set; }
    }
}
