/*
 * Lets the user check themselves in or out. Each button handler gets the device position from the
 * location service, builds a request, runs a self check-in or check-out task, and on success
 * broadcasts an event and pops the page. Check-in also needs a location name from the view model,
 * which it stores in the session and hands to the tracking scheduler. Both handlers run their work
 * through InvokeWhenIdleAsync with their own button, inside a view-model busy scope. ViewModel
 * must be assigned before the page appears, because OnAppearing reads it.
 */
namespace VALMETRO.App.Pages
{
    using System;
    using VALMETRO.App.Controls;
    using VALMETRO.App.Events;
    using VALMETRO.App.Resources;
    using VALMETRO.App.Services;
    using VALMETRO.App.Tasks;
    using VALMETRO.App.ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelfServiceCheckInTabPage : BaseContentPage
    {
        private SelfServiceCheckInViewModel viewModel;

        public SelfServiceCheckInTabPage()
        {
            InitializeComponent();
        }

        public SelfServiceCheckInViewModel ViewModel
        {
            get => this.viewModel;
            set
            {
                // BindingContext is set before SetProperty, so the bindings take the new view
                // model before the ViewModel change is announced.
                this.BindingContext = value;
                this.SetProperty(ref this.viewModel, value, nameof(ViewModel));
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The busy scope stays open for the whole awaited badge-status call and closes when it
            // completes.
            using (ViewModel.StartBusy())
            {
                await this.ViewModel.BadgeStatus.BeepWhenInactiveAsync();
            }
        }

        private async void OnCheckInButtonClicked(object sender, EventArgs eventArgs)
        {
            await this.InvokeWhenIdleAsync(
                async () =>
                {
                    using (this.viewModel.StartBusy())
                    {
                        string locationName = this.viewModel.Location;

                        // With a blank or whitespace-only location, the handler only shows an
                        // alert and stops. Nothing is stored, tracking is not started and no
                        // position is requested.
                        if (string.IsNullOrWhiteSpace(locationName))
                        {
                            await this.DisplayAlert(
                                string.Empty,
                                ErrorMessages.MustHaveLocation,
                                Buttons.OK);

                            return;
                        }

                        // The session location and the tracking start happen before the position
                        // lookup. They remain in place even if the lookup or the check-in task
                        // fails later.
                        this.App.Session.Location = locationName;
                        // The null-conditional call skips the start when DependencyService
                        // resolves no scheduler.
                        DependencyService.Get<ILocationTrackingSchedulerService>()?.Start(locationName);

                        LocationResponse locationResponse = await this.GetLocationService().GetPositionAsync();

                        // A failed lookup shows its own failure message, and the handler returns
                        // before any task runs.
                        if (!locationResponse.IsSuccess)
                        {
                            await locationResponse.DisplayFailureAsync();
                            return;
                        }

                        var checkInTask = new SelfCheckInTask();
                        var request = new CheckInTask.CheckInRequest
                        {
                            LocationName = locationName,
                            Position = locationResponse.Location,
                        };

                        // The event is sent and the page popped only when the task reports true.
                        // Otherwise the page stays open.
                        if (await checkInTask.ExecuteAsync(request))
                        {
                            AppEventBroker.Send(new CheckedInSelfEvent());

                            await this.Navigation.PopAsync();
                        }
                    }
                },
                this.CheckInButton);
        }

        private async void OnCheckOutButtonClicked(object sender, EventArgs e)
        {
            await this.InvokeWhenIdleAsync(
                async () =>
                {
                    using (this.viewModel.StartBusy())
                    {
                        // Check-out needs no location name. Its request carries only the position.
                        LocationResponse locationResponse = await this.GetLocationService().GetPositionAsync();

                        if (!locationResponse.IsSuccess)
                        {
                            await locationResponse.DisplayFailureAsync();
                            return;
                        }

                        var checkoutTask = new SelfCheckOutTask();
                        var request = new CheckoutTask.CheckoutRequest
                        {
                            Position = locationResponse.Location,
                        };

                        if (await checkoutTask.ExecuteAsync(request))
                        {
                            AppEventBroker.Send(new CheckedOutSelfEvent());

                            await this.Navigation.PopAsync();
                        }
                    }
                },
                this.CheckOutButton);
        }
    }
}
