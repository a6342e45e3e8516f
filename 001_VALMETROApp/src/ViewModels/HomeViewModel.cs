using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using VALMETRO.App.Extensions;
using VALMETRO.App.Pages;
using VALMETRO.App.Pages.SafetyInspection;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using VALMETRO.App.Sessions;
using VALMETRO.App.Tasks;
using VALMETRO.Domain;
using Xamarin.Forms;

namespace VALMETRO.App.ViewModels
{
    /// <summary>
    /// The launcher tiles; a tile shows when the user's permissions allow its job.
    /// </summary>
    public class HomeViewModel : BaseViewModel
    {
        private readonly App app;

        public HomeViewModel(App app)
        {
            this.app = app;
            this.AddAction(Buttons.ScanBadge, "iconscan.png", PermissionType.AppCheckInCheckOut, this.ScanBadgeAsync);
            this.AddAction(Buttons.SafetyInspection, "iconinspection.png", PermissionType.AppPerformSafetyInspection, () => this.Navigation.PushAsync(new NewInspectionStartPage()));
            this.AddAction(Buttons.LogoutUser, "iconlogout.png", null, this.LogoutAsync);
        }

        public ObservableCollection<ActionViewModel> Actions { get; } = new ObservableCollection<ActionViewModel>();

        private void AddAction(string text, string image, string permission, Func<Task> execute)
        {
            this.Actions.Add(new ActionViewModel
            {
                Text = text,
                Image = image,
                IsVisible = permission == null || this.app.Session.HasPermission(permission),
                Command = this.CreateIfNotBusyAsyncCommand(execute),
            });
        }

        /// <summary>
        /// The camera reads a badge's code; the badge opens when the server knows it.
        /// </summary>
        private async Task ScanBadgeAsync()
        {
            var result = await new ScanTask().ExecuteAsync(Labels.ScanProfileInstructions);
            var badge = result == null ? null : await new GetBadgeByScanTask().ExecuteAsync(new GetBadgeByScanRequest(result.Text, false));
            if (badge != null)
            {
                await this.Navigation.PushAsync(new BadgePage(badge));
            }
        }

        /// <summary>
        /// After the confirm, the device forgets the user; the chosen server stays.
        /// </summary>
        private async Task LogoutAsync()
        {
            if (!await this.DialogService.DisplayAlert(Alerts.LogoutAlertTitle, Alerts.LogoutConfirm, Buttons.Yes, Buttons.No))
            {
                return;
            }

            DependencyService.Get<ILocationTrackingSchedulerService>()?.Stop();
            this.app.Session = new Session { Server = this.app.Server };
            this.app.SaveSession();

            await this.Navigation.PushNewRootPageAsync(new LoginPage());
        }
    }
}
