using System;
using System.Linq;
using VALMETRO.Domain;

namespace VALMETRO.App.ViewModels.SafetyInspection
{
    /// <summary>
    /// A badge scanned into an inspection: the inspection's scan address, the scanned employee and
    /// the badge, and which of the status tab's buttons show.
    /// </summary>
    public class InspectionScanViewModel : BaseViewModel
    {
        public InspectionScanViewModel(Uri inspectionScanUrl, Uri employeeSelf, InspectionBadgeViewModel employee, BadgeStatusViewModel badgeStatus)
        {
            this.InspectionScanUrl = inspectionScanUrl;
            this.EmployeeSelf = employeeSelf;
            this.Employee = employee;
            this.BadgeStatus = badgeStatus;
        }

        public Uri InspectionScanUrl { get; }

        public Uri EmployeeSelf { get; }

        public InspectionBadgeViewModel Employee { get; }

        public BadgeStatusViewModel BadgeStatus { get; }

        /// <summary>
        /// Some rule is still to be judged.
        /// </summary>
        public bool CanInspect => this.Employee.Checks.Any(c => c.Status == SafetyInspectionScanCheckStatus.Pending);

        /// <summary>
        /// Every rule is judged.
        /// </summary>
        public bool IsInspected => this.Employee.Checks.Any() && !this.CanInspect;

        /// <summary>
        /// A day badge is worn with a companion's VALMETRO badge.
        /// </summary>
        public bool CanLinkCompanion => this.BadgeStatus.IsDayBadge;

        /// <summary>
        /// The checks change on the pages of the rules; the buttons follow them here.
        /// </summary>
        public void Refresh()
        {
            this.OnPropertyChanged(nameof(this.CanInspect));
            this.OnPropertyChanged(nameof(this.IsInspected));
        }
    }
}
