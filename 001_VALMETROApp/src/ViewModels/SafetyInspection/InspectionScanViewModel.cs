using System;

namespace VALMETRO.App.ViewModels.SafetyInspection
{
    /// <summary>
    /// A badge scanned into an inspection: the inspection's scan address, the scanned employee and
    /// the badge.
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
    }
}
