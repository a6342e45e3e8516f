/*
 * Extends the candidate search state with a search text and a Location that is stored on the
 * shared order view model, so the location edited here is the order's own.
 */
using VALMETRO.Domain.Data;
using VALMETRO.Web.MobileApi.Models.Orders;

namespace VALMETRO.App.ViewModels.DayBadges
{
    public class DayBadgeCreateViewModel : DayBadgeCandidateSearchViewModel
    {
        private readonly DayBadgeOrderViewModel rootViewModel;
        private string? searchText;

        public DayBadgeCreateViewModel(DayBadgeOrderViewModel rootViewModel)
        {
            this.rootViewModel = rootViewModel;
        }

        public string? Location
        {
            get => rootViewModel.Location;
            // The change is raised on this object because bindings to this view model listen only
            // to its own notifications.
            set
            {
                rootViewModel.Location = value;
                OnPropertyChanged(nameof(Location));
            }
        }

        public string? SearchText
        {
            get => searchText;
            set => SetProperty(ref searchText, value);
        }
    }
}
