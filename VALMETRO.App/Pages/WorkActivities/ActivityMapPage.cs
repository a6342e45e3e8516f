/*
 * Shows a map of location activities bound to a LocationActivitiesViewModel and keeps its data
 * fresh while the page is visible. On appearing it loads live data if none is present, centres the
 * map once and starts a nested poller that reloads every five minutes. The poller also stops when
 * the app sleeps and restarts when it resumes. On disappearing it stops the poller, then writes
 * the visible map region back to the view model and saves settings.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using VALMETRO.App.Events;
using VALMETRO.App.Sessions;
using VALMETRO.App.ViewModels.WorkActivities;
using VALMETRO.App.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages.WorkActivities
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityMapPage : BaseContentPage
    {
        /// <summary>
        /// Stays null in design mode because the constructor returns before creating it.
        /// </summary>
        private readonly DataSyncService syncService;
        private readonly LocationActivitiesViewModel viewModel;
        /// <summary>
        /// Set on appearing and cleared on disappearing, so OnAppearing can tell whether the page
        /// was left during its awaits.
        /// </summary>
        private bool isShown;

        public ActivityMapPage(LocationActivitiesViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.BindingContext = this.viewModel;

            this.InitializeComponent();

            if (DesignMode.IsDesignModeEnabled)
            {
                return;
            }

            // Runs after the view model is assigned, so the equality check in
            // TimeSlider_ValueChanged stops an unchanged value from triggering a refilter.
            this.timeSlider.Value = this.viewModel.ZoomFactorInHours;
            this.CenterMap();

            this.syncService = new DataSyncService(this.App, this.viewModel);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            this.isShown = true;

            // The busy scope lasts across all awaits below, including the permission check.
            using (this.viewModel.StartBusy())
            {
                if (!this.viewModel.HasLiveData)
                {
                    await this.viewModel.LoadLiveDataAsync(this.App);
                }

                await this.viewModel.CheckLocationPermissionStatusAsync();

                this.CenterMap();

                // A map left while it loaded does not poll.
                if (this.isShown)
                {
                    this.syncService.Start();
                }
            }
        }

        protected override async void OnDisappearing()
        {
            this.isShown = false;

            // The region is read only after polling has fully stopped.
            await this.syncService.StopAsync();

            if (this.WorkMap?.VisibleRegion != null)
            {
                this.viewModel.MapLatitude = this.WorkMap.VisibleRegion.Center.Latitude;
                this.viewModel.MapLongitude = this.WorkMap.VisibleRegion.Center.Longitude;
                // Skipped when the map has no visible region yet, so earlier saved values are
                // kept.
                this.viewModel.RadiusInKilometers = this.WorkMap.VisibleRegion.Radius.Kilometers;
            }

            this.viewModel.SaveSettings();

            base.OnDisappearing();
        }

        private void CenterMap()
        {
            // The view model's flag makes the move happen once per view model, even though both
            // the constructor and OnAppearing call this.
            if (!this.viewModel.HasMovedToSelectedRegion)
            {
                this.viewModel.HasMovedToSelectedRegion = true;
                this.WorkMap.MoveToRegion(this.viewModel.GetSelectedRegion());
            }
        }

        private void CheckInList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }

            if (sender is ListView lv)
            {
                // Clearing the selection lets the same row raise ItemTapped again.
                lv.SelectedItem = null;
            }
        }

        private void TimeSlider_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The cast truncates, so a slider value of 3.7 becomes 3 hours.
            var value = (int)e.NewValue;
            if (this.viewModel != null && value != this.viewModel.ZoomFactorInHours)
            {
                this.viewModel.ZoomFactorInHours = value;
                this.viewModel.FilterLocationsByZoomFactor();
            }
        }

        /// <summary>
        /// Flips the tapped button's expanded state; the sender must be a PanelToggleButton.
        /// </summary>
        private void PanelToggle_Clicked(object sender, EventArgs e)
        {
            (sender as Controls.PanelToggleButton).IsExpanded = !(sender as Controls.PanelToggleButton).IsExpanded;
        }

        /// <summary>
        /// Owns a single polling loop, with one token source and task that each StartPolling call
        /// replaces.
        /// </summary>
        private class DataSyncService
        {
            private static readonly TimeSpan PollDelay = TimeSpan.FromMinutes(5);
            private readonly IAppContext appContext;
            private readonly LocationActivitiesViewModel viewModel;
            private Task pollerTask;
            private CancellationTokenSource pollerTokenSource;

            public DataSyncService(IAppContext appContext, LocationActivitiesViewModel viewModel)
            {
                this.appContext = appContext;
                this.viewModel = viewModel;
            }

            public void Start()
            {
                // Sleeping stops polling and resuming restarts it; both subscriptions stay until
                // StopAsync removes them.
                AppEventBroker.Subscribe<AppSleepingEvent>(this, async _ =>
                {
                    await this.StopPollingAsync();
                });
                AppEventBroker.Subscribe<AppResumedEvent>(this, _ =>
                {
                    this.StartPolling();
                });

                this.StartPolling();
            }

            public async Task StopAsync()
            {
                // Unsubscribing first keeps a late resume event from restarting polling after the
                // page has gone.
                AppEventBroker.Unsubscribe<AppSleepingEvent>(this);
                AppEventBroker.Unsubscribe<AppResumedEvent>(this);
                await this.StopPollingAsync();
            }

            private void StartPolling()
            {
                // A new token source is needed because one that was cancelled on sleep cannot be
                // reused on resume.
                this.pollerTokenSource = new CancellationTokenSource();
                this.pollerTask = this.PollAsync(this.pollerTokenSource.Token);
            }

            private async Task StopPollingAsync()
            {
                try
                {
                    // Cancelling ends PollAsync through its own catch, so awaiting the task
                    // normally completes without throwing. Before polling has started there is
                    // nothing to stop.
                    this.pollerTokenSource?.Cancel();
                    await (this.pollerTask ?? Task.CompletedTask);
                }
                catch (OperationCanceledException)
                {
                }
            }

            /// <summary>
            /// Cancellation or disposal ends the loop quietly. Any other exception from a load
            /// faults the task, and StopPollingAsync rethrows it.
            /// </summary>
            private async Task PollAsync(CancellationToken cancellationToken)
            {
                try
                {
                    while (true)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        // Waits five minutes before each reload; the first load is done by
                        // OnAppearing, not here.
                        await Task.Delay(PollDelay, cancellationToken).ConfigureAwait(false);
                        cancellationToken.ThrowIfCancellationRequested();
                        // Because of ConfigureAwait(false), this load may start on a thread-pool
                        // thread rather than the UI thread.
                        await this.viewModel.LoadLiveDataAsync(this.appContext).ConfigureAwait(false);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }
    }
}
