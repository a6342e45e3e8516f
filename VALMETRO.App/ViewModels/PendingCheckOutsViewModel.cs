namespace VALMETRO.App.ViewModels
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using VALMETRO.App.Pages;
    using VALMETRO.App.Resources;
    using VALMETRO.App.Tasks;
    using Xamarin.Forms;

    /// <summary>
    /// The people the user is to check out: checked in by the user, or handed over by a colleague.
    /// </summary>
    public class PendingCheckOutsViewModel : BaseViewModel
    {
        private List<PendingCheckOutViewModel> checkIns = new List<PendingCheckOutViewModel>();

        public PendingCheckOutsViewModel()
        {
            this.NavigateToProfileCommand = new Command<PendingCheckOutViewModel>(async row =>
            {
                if (this.IsBusy)
                {
                    return;
                }

                using (this.StartBusy())
                {
                    await this.OpenBadgeAsync(row);
                }
            });
            this.TurnOverShiftCommand = this.CreateIfNotBusyAsyncCommand(this.TurnOverShiftAsync);
        }

        public List<PendingCheckOutViewModel> CheckIns
        {
            get => this.checkIns;
            private set => SetProperty(ref this.checkIns, value);
        }

        /// <summary>
        /// Opens the badge of a row, where it is checked out.
        /// </summary>
        public ICommand NavigateToProfileCommand { get; }

        public ICommand TurnOverShiftCommand { get; }

        /// <summary>
        /// The longest checked in come first.
        /// </summary>
        public async Task LoadAsync()
        {
            var result = await this.GetApiService().GetPendingCheckOutsAsync();
            if (!result.HasContent)
            {
                await this.DialogService.DisplayAlert(Alerts.CheckInsAlertTitle, Alerts.GetCheckInsFailed, Alerts.Ok);
                return;
            }

            this.CheckIns = result.Content.OrderBy(c => c.DateCheckedIn).Select(c => new PendingCheckOutViewModel(c)).ToList();
        }

        private async Task OpenBadgeAsync(PendingCheckOutViewModel row)
        {
            var badge = await new GetBadgeByScanTask().ExecuteAsync(new GetBadgeByScanRequest(row.Model.BadgeId, false));
            if (badge != null)
            {
                await this.Navigation.PushAsync(new BadgePage(badge));
            }
        }

        /// <summary>
        /// The shift is turned over from the user's own badge.
        /// </summary>
        private async Task TurnOverShiftAsync()
        {
            var badge = await new GetOwnBadgeTask().ExecuteAsync(null);
            if (badge != null)
            {
                await this.Navigation.PushAsync(new TurnOverShiftPage(new TurnOverShiftViewModel(badge)));
            }
        }
    }
}
