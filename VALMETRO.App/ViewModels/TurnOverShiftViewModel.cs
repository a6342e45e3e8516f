namespace VALMETRO.App.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using VALMETRO.App.Resources;
    using VALMETRO.App.Tasks;

    /// <summary>
    /// Hands the user's pending check-outs to the colleague whose badge is scanned.
    /// </summary>
    public class TurnOverShiftViewModel : BaseViewModel
    {
        public TurnOverShiftViewModel(BadgeStatusViewModel badgeStatus)
        {
            this.BadgeStatus = badgeStatus;
            this.TurnOverShiftCommand = this.CreateIfNotBusyAsyncCommand(this.TurnOverShiftAsync);
        }

        public BadgeStatusViewModel BadgeStatus { get; }

        public ICommand TurnOverShiftCommand { get; }

        /// <summary>
        /// A badge's code holds its id; the server tells when it knows no colleague by it.
        /// </summary>
        private async Task TurnOverShiftAsync()
        {
            var result = await new ScanTask().ExecuteAsync(Labels.ScanProfileInstructions);
            if (result == null)
            {
                return;
            }

            Guid.TryParse(result.Text, out var badgeId);
            if (await new TurnOverShiftTask().ExecuteAsync(badgeId))
            {
                await this.DialogService.DisplayAlert(Buttons.TurnOverShift, Alerts.TurnOverShiftSuccess, Alerts.Ok);
                await this.Navigation.PopAsync();
            }
        }
    }
}
