/*
 * Bindable row for one life-saving rule in the recidive table, holding the rule's title and number
 * and the scans recorded against it.
 */
using System.Collections.ObjectModel;

namespace VALMETRO.App.ViewModels.SafetyInspection
{
    public class RecidiveHistoryRowViewModel : BaseViewModel
    {
        private string lifeSavingRuleTitle;
        public string LifeSavingRuleTitle
        {
            get => lifeSavingRuleTitle;
            set => SetProperty(ref lifeSavingRuleTitle, value);
        }

        private string lifeSavingRuleNumber;
        public string LifeSavingRuleNumber
        {
            get => lifeSavingRuleNumber;
            set => SetProperty(ref lifeSavingRuleNumber, value);
        }

        /// <summary>
        /// Starts as an empty collection so a row built without details still binds to a non-null
        /// list; the popup mapping replaces it with the grouped scans.
        /// </summary>
        private ObservableCollection<RowDetailsViewModel> details = new ObservableCollection<RowDetailsViewModel>();
        public ObservableCollection<RowDetailsViewModel> Details
        {
            get => details;
            set => SetProperty(ref details, value);
        }
    }
}
