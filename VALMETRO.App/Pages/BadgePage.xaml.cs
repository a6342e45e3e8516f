/*
 * Shows one badge's status through the view model it is given and runs the badge actions from its
 * buttons. Each handler runs its work through InvokeWhenIdleAsync, passing its own button.
 * Check-in and check-out read the device position and send it with the badge id through their
 * tasks, then close the page once the task reports success. Compliments and violation reports
 * share ReportAsync, which asks for a choice and a remark before it builds and sends the action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VALMETRO.App.Models.Actions;
using VALMETRO.App.Resources;
using VALMETRO.App.Tasks;
using VALMETRO.App.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages
{
    /// <summary>
    /// A scanned badge: its holder, state, rest and certificates, checked in or out here.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BadgePage : BaseContentPage
    {
        public BadgePage(BadgeStatusViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = viewModel;
        }

        public BadgeStatusViewModel ViewModel => BindingContext as BadgeStatusViewModel;

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Runs each time the page appears, not only the first time.
            await this.ViewModel.BeepWhenInactiveAsync();
        }

        /// <summary>
        /// The location is needed; the position is sent when the GPS has one.
        /// </summary>
        private async void OnCheckInButtonClicked(object sender, EventArgs e)
        {
            await this.InvokeWhenIdleAsync(
                async () =>
                {
                    // Trimmed so that a name of spaces only counts as empty, and so the name is
                    // stored without padding.
                    string locationName = this.ViewModel.Location?.Trim();
                    if (string.IsNullOrWhiteSpace(locationName))
                    {
                        await this.DisplayAlert(string.Empty, ErrorMessages.MustHaveLocation, Buttons.OK);
                        return;
                    }

                    // The location is kept in the session, and the tracking scheduler is started
                    // with it, before the position is fetched. The scheduler step is skipped when
                    // no scheduler service is registered.
                    this.App.Session.Location = locationName;
                    Xamarin.Forms.DependencyService.Get<Services.ILocationTrackingSchedulerService>()?.Start(locationName);
                    this.App.SaveSession();
                    // A failed fix does not stop the check-in: whatever Location the response
                    // holds is sent.
                    var position = await this.GetLocationService().GetPositionAsync();
                    var request = new CheckInTask.CheckInRequest { BadgeId = this.ViewModel.BadgeId, LocationName = locationName, Position = position.Location };
                    // The page is closed only when the task reports success; otherwise it stays
                    // open.
                    if (await new CheckInTask().ExecuteAsync(request))
                    {
                        await this.DisplayAlert(Alerts.CheckInAlertTitle, Alerts.CheckInSuccess, Buttons.OK);
                        await this.Navigation.PopAsync();
                    }
                },
                this.CheckInButton);
        }

        private async void OnCheckOutButtonClicked(object sender, EventArgs e)
        {
            await this.InvokeWhenIdleAsync(
                async () =>
                {
                    // As with check-in, the position is sent without checking that the fix
                    // succeeded.
                    var position = await this.GetLocationService().GetPositionAsync();
                    var request = new CheckoutTask.CheckoutRequest { BadgeId = this.ViewModel.BadgeId, Position = position.Location };
                    if (await new CheckoutTask().ExecuteAsync(request))
                    {
                        await this.DisplayAlert(Alerts.CheckOutAlertTitle, Alerts.CheckOutSuccess, Buttons.OK);
                        await this.Navigation.PopAsync();
                    }
                },
                this.CheckOutButton);
        }

        private async void OnGiveComplimentButtonClicked(object sender, EventArgs e)
        {
            // Compliments choose from the session's life-saving rules, keyed by id.
            await this.ReportAsync(
                BadgeReportTask.Compliment(),
                Alerts.GiveComplimentSuccess,
                this.App.Session.LifeSavingRules,
                (id, remark) => new GiveComplimentAction(this.ViewModel.BadgeId, this.ViewModel.Location, id, remark, DateTime.Now),
                this.GiveComplimentButton);
        }

        private async void OnReportViolationButtonClicked(object sender, EventArgs e)
        {
            // Offence types are sorted by Order and keyed by id for the sheet. Two types with the
            // same OffenceTypeId would make ToDictionary throw.
            await this.ReportAsync(
                BadgeReportTask.Offence(),
                Alerts.ViolationReportSuccess,
                this.App.Session.OffenceTypesList.OrderBy(t => t.Order).ToDictionary(t => t.OffenceTypeId, t => t.Description),
                (id, remark) => new ReportOffenceAction(this.ViewModel.BadgeId, this.ViewModel.Location, id, remark, DateTime.Now),
                this.ReportViolationButton);
        }

        /// <summary>
        /// A rule or type from the sheet and a remark, then the report is sent; cancelling either
        /// sends nothing.
        /// </summary>
        private async Task ReportAsync(BadgeReportTask task, string success, IDictionary<int, string> choices, Func<int, string, BadgeAction> create, Button button)
        {
            await this.InvokeWhenIdleAsync(
                async () =>
                {
                    var chosen = await this.DisplayActionSheet(task.Title, Buttons.Cancel, null, choices.Values.ToArray());
                    // When no value matches, FirstOrDefault on a dictionary yields a default pair,
                    // with key 0 and a null Value; that null Value is what marks a cancel. Two
                    // choices with the same text resolve to the first one.
                    var choice = choices.FirstOrDefault(c => c.Value == chosen);
                    // DisplayPromptAsync returns null on cancel, so remark is null whether the
                    // sheet or the prompt was cancelled, and nothing is sent.
                    var remark = choice.Value == null ? null : await this.DisplayPromptAsync(task.Title, Alerts.AddRemarkDescription, Buttons.OK, Buttons.Cancel);
                    // create builds the action from the chosen id and the remark, stamped with the
                    // current time.
                    if (remark != null && await task.ExecuteAsync(create(choice.Key, remark)))
                    {
                        await this.DisplayAlert(task.Title, success, Buttons.OK);
                    }
                },
                button);
        }
    }
}
