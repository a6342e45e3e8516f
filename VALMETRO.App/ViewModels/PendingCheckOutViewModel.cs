namespace VALMETRO.App.ViewModels
{
    using System;
    using VALMETRO.App.Resources;
    using VALMETRO.Domain;
    using VALMETRO.Web.MobileApi.Models;

    /// <summary>
    /// A row of the pending check-outs: who, where, since when and by whom.
    /// </summary>
    public class PendingCheckOutViewModel
    {
        /// <summary>
        /// A shift lasts at most this long; who is checked in longer is overdue for check-out.
        /// </summary>
        public static readonly TimeSpan MaximumShift = TimeSpan.FromHours(12);

        public PendingCheckOutViewModel(PendingCheckOutModel model)
        {
            this.Model = model;
        }

        public PendingCheckOutModel Model { get; }

        public string Name => this.Model.Name;

        public string LocationName => this.Model.LocationName;

        public string CheckInResponsibleName => this.Model.CheckInResponsible?.Name;

        public string CheckOutResponsibleName => this.Model.CheckOutResponsible?.Name;

        public bool CheckOutTimeOverdue => DateTime.Now - this.Model.DateCheckedIn > MaximumShift;

        public string CheckedInHoursAgo => string.Format(Labels.CheckedInAgo, (DateTime.Now - this.Model.DateCheckedIn).AsDurationString());
    }
}
