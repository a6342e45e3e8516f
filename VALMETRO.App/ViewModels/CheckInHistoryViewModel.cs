/*
 * Loads the check-in history of one badge from the server for display. Create takes the badge id
 * from a badge status. LoadAsync then fetches the history and replaces Items with it. When the
 * response has no content, LoadAsync shows an alert and leaves Items as it was.
 */
namespace VALMETRO.App.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using VALMETRO.App.Resources;
    using VALMETRO.Web.MobileApi.Models;

    /// <summary>
    /// Where a badge was checked in, and until when, as the server keeps it.
    /// </summary>
    public class CheckInHistoryViewModel : BaseViewModel
    {
        private readonly Guid badgeId;
        /// <summary>
        /// Starts as an empty list, so a page bound before LoadAsync finishes shows no rows rather
        /// than null.
        /// </summary>
        private List<BadgeCheckInHistoryItemModel> items = new List<BadgeCheckInHistoryItemModel>();

        private CheckInHistoryViewModel(Guid badgeId)
        {
            this.badgeId = badgeId;
        }

        public List<BadgeCheckInHistoryItemModel> Items
        {
            get => this.items;
            private set => SetProperty(ref this.items, value);
        }

        public static CheckInHistoryViewModel Create(BadgeStatusViewModel badgeStatus) => new CheckInHistoryViewModel(badgeStatus.BadgeId);

        public async Task LoadAsync()
        {
            var result = await this.GetApiService().GetCheckInHistoryAsync(this.badgeId);
            if (!result.HasContent)
            {
                await this.DialogService.DisplayAlert(Alerts.CheckInsAlertTitle, Alerts.GetCheckInsFailed, Alerts.Ok);
                return;
            }

            // A response with a null Items list gives an empty list, so Items is never set to
            // null; the list is set as a new value rather than filled in place.
            this.Items = result.Content.Items?.ToList() ?? new List<BadgeCheckInHistoryItemModel>();
        }
    }
}
