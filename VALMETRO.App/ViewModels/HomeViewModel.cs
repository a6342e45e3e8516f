/*
 * Builds the home screen's tiles and runs their actions. The constructor adds each tile in a fixed
 * order with its label, icon, required permission and action, and hides the tiles the session's
 * permissions refuse. Each tile's command is wrapped so it runs only when the view model isn't
 * busy. RefreshAsync updates the counters of the queue and pending check-outs tiles, and it also
 * runs when the user checks in or out on their own badge. Logout swaps the session for one that
 * keeps only the server, then returns to the login page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using VALMETRO.App.Events;
using VALMETRO.App.Extensions;
using VALMETRO.App.Pages;
using VALMETRO.App.Pages.DayBadges;
using VALMETRO.App.Pages.SafetyInspection;
using VALMETRO.App.Pages.WorkActivities;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using VALMETRO.App.Sessions;
using VALMETRO.App.Tasks;
using VALMETRO.App.ViewModels.WorkActivities;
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
            // A null permission shows the tile to everyone. Visibility is read from the session
            // only here, at construction.
            this.AddAction(Buttons.ScanBadge, "iconscan.png", PermissionType.AppCheckInCheckOut, this.ScanBadgeAsync);
            this.AddAction(Buttons.Profile, "iconprofile.png", null, () => this.OpenOwnBadgeAsync(badge => new ProfilePage(badge)));
            this.AddAction(Buttons.DayBadge, "icondaybadge.png", PermissionType.AppAddDayBadge, this.OrderDayBadgeAsync);
            this.AddAction(Buttons.SelfRegister, "iconselfregister.png", PermissionType.AppSelfRegister, () => this.OpenOwnBadgeAsync(badge => new SelfServiceCheckInPage(new SelfServiceCheckInViewModel(badge))));
            this.AddAction(Buttons.PendingCheckOuts, "iconpendingcheckouts.png", PermissionType.AppCheckInCheckOut, () => this.Navigation.PushAsync(new PendingCheckOutsPage(new PendingCheckOutsViewModel())));
            this.AddAction(Buttons.Settings, "iconsettings.png", null, () => this.Navigation.PushAsync(new SettingsPage(new SettingsViewModel())));
            this.AddAction(Buttons.Queue, "iconqueue.png", PermissionType.AppCheckInCheckOut, () => this.Navigation.PushAsync(new ActionQueuePage()));
            this.AddAction(Buttons.SafetyInspection, "iconinspection.png", PermissionType.AppPerformSafetyInspection, () => this.Navigation.PushAsync(new NewInspectionStartPage()));
            this.AddAction(Buttons.WorkActivity, "iconworkactivity.png", PermissionType.AppPerformSafetyInspection, () => this.Navigation.PushAsync(new ActivityMapPage(new LocationActivitiesViewModel())));
            this.AddAction(Buttons.LogoutUser, "iconlogout.png", null, this.LogoutAsync);
            // The refresh is started and not awaited, so the event publisher does not wait for the
            // server call.
            AppEventBroker.Subscribe<CheckedInSelfEvent>(this, e => _ = this.RefreshAsync());
            AppEventBroker.Subscribe<CheckedOutSelfEvent>(this, e => _ = this.RefreshAsync());
        }

        public ObservableCollection<ActionViewModel> Actions { get; } = new ObservableCollection<ActionViewModel>();

        /// <summary>
        /// The label text also serves as the tile's key: RefreshAsync finds the queue and pending
        /// check-outs tiles with Single on Text, so those labels must stay distinct from all
        /// others.
        /// </summary>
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
            // With no scan result, no server lookup is made; when the lookup returns no badge,
            // nothing opens.
            var result = await new ScanTask().ExecuteAsync(Labels.ScanProfileInstructions);
            var badge = result == null ? null : await new GetBadgeByScanTask().ExecuteAsync(new GetBadgeByScanRequest(result.Text, false));
            if (badge != null)
            {
                await this.Navigation.PushAsync(new BadgePage(badge));
            }
        }

        /// <summary>
        /// The queue tile counts the actions that still wait to be sent; the pending check-outs
        /// tile counts them, as the server has them now.
        /// </summary>
        public async Task RefreshAsync()
        {
            // This count comes from the local action queue, so it is updated even when the server
            // can't be reached.
            this.Actions.Single(a => a.Text == Buttons.Queue).Counter = this.app.ActionQueue.CountPending();
            var tile = this.Actions.Single(a => a.Text == Buttons.PendingCheckOuts);
            // A hidden tile makes no request. A failed request leaves the tile's old counter in
            // place.
            var result = tile.IsVisible ? await this.GetApiService().GetPendingCheckOutsAsync() : null;
            if (result?.HasContent == true)
            {
                tile.Counter = result.Content.Count;
            }
        }

        /// <summary>
        /// The page opens with the user's own badge, when the server has one.
        /// </summary>
        private async Task OpenOwnBadgeAsync(Func<BadgeStatusViewModel, Page> page)
        {
            // The page factory runs only after the badge arrives, so Profile and self-register
            // build their pages around the fetched badge; with no badge, nothing is pushed.
            var badge = await new GetOwnBadgeTask().ExecuteAsync(null);
            if (badge != null)
            {
                await this.Navigation.PushAsync(page(badge));
            }
        }

        /// <summary>
        /// A day badge is ordered for the location chosen last.
        /// </summary>
        private Task OrderDayBadgeAsync() => this.Navigation.PushAsync(new DayBadgeOrder());

        /// <summary>
        /// After the confirm, the device forgets the user; the chosen server stays.
        /// </summary>
        private async Task LogoutAsync()
        {
            if (!await this.DialogService.DisplayAlert(Alerts.LogoutAlertTitle, Alerts.LogoutConfirm, Buttons.Yes, Buttons.No))
            {
                return;
            }

            // Location tracking is stopped when a scheduler service is registered; Get yields null
            // when none is, hence the null check.
            DependencyService.Get<ILocationTrackingSchedulerService>()?.Stop();
            // The new session drops the token, user id and permissions, and copies only Server, so
            // the login page offers the same server again; it is saved before navigating.
            this.app.Session = new Session { Server = this.app.Server };
            this.app.SaveSession();

            await this.Navigation.PushNewRootPageAsync(new LoginPage());
        }
    }
}
