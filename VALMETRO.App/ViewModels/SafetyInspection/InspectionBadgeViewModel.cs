/*
 * Wraps an employee result of a safety inspection for display. It copies the badge, coaching talk
 * data and RecidiveHistory, and turns each rule check into an InspectionCheckViewModel.
 * CurrentEmploymentIsVvf, ScanDateTime and Self are not filled by the constructor and keep their
 * defaults until set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;

namespace VALMETRO.App.ViewModels.SafetyInspection
{    
    public class InspectionBadgeViewModel
    {
        public InspectionBadgeViewModel(SafetyInspectionEmployeeModel content)
        {
            Badge = content.Badge;
            Checks = ConvertCheck(content.Checks);
            HadCoachingTalk = content.HadCoachingTalk;
            CoachingTalkText = content.CoachingTalkText;
            RecidiveHistory = content.RecidiveHistory;
        }

        public SafetyInspectionBadgeModel Badge { get; }
        public List<InspectionCheckViewModel> Checks { get; set; }
        public BadgeRecidiveHistoryModel RecidiveHistory { get; set; }
        public bool CurrentEmploymentIsVvf { get; set; }
        public DateTime? ScanDateTime { get; set; }
        public Uri Self { get; set; }
        public bool HadCoachingTalk { get; set; }
        public string CoachingTalkText { get; set; }

        private static List<InspectionCheckViewModel> ConvertCheck(IEnumerable<SafetyInspectionEmployeeLsrModel> contentChecks)
        {
            // Empty input yields a new empty list, so Checks is a fresh list the caller can add
            // to. Otherwise the order of the checks is kept.
            if (contentChecks.IsNullOrEmpty()) return new List<InspectionCheckViewModel>();

            return (from f in contentChecks
                select new InspectionCheckViewModel(f)).ToList();
        }
    }
}
