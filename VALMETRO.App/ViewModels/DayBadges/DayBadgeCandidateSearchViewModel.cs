/*
 * Holds a bindable list of day-badge candidates and the one currently selected; both setters go
 * through SetProperty so bound views are notified on change, and either value may be null.
 */
using System.Collections.ObjectModel;

namespace VALMETRO.App.ViewModels.DayBadges
{
    public class DayBadgeCandidateSearchViewModel : BaseViewModel
    {
        private DayBadgeCandidateViewModel? selectedItem;
        private ObservableCollection<DayBadgeCandidateViewModel>? result;

        public ObservableCollection<DayBadgeCandidateViewModel>? Result
        {
            get => result;
            set => SetProperty(ref result, value);
        }

        public DayBadgeCandidateViewModel? SelectedItem
        {
            get => selectedItem;
            set => SetProperty(ref selectedItem, value);
        }
    }
}
