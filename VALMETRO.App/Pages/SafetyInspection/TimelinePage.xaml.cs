/*
 * Shows an inspection's timeline and the actions that add to it. On each appearance the page
 * fetches the report from the inspection's timeline URL. It then rebuilds the Timeline container
 * with one event view per event, each wired to OnEventTapped. Tapping an event dispatches on its
 * type to the badge, life-saving-rules or observation page. Buttons scan a badge (a location is
 * needed first), add an inspector, assign a Vvf, add an observation, or finish. Finishing is
 * blocked with an alert while the inspection can't be finished. The view model holds the
 * inspection and supplies the busy scope used around loading and navigation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using VALMETRO.App.Controls;
using VALMETRO.App.Extensions;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using VALMETRO.App.Tasks;
using VALMETRO.App.ViewModels;
using VALMETRO.Web.MobileApi.Models;
using VALMETRO.Domain;
using VALMETRO.App.ViewModels.SafetyInspection;

namespace VALMETRO.App.Pages.SafetyInspection
{
    public partial class TimelinePage : BaseContentPage
    {
        private readonly TimelineViewModel viewModel;

        [DesignOnly(true)]
        public TimelinePage()
        {
            InitializeComponent();
        }

        public TimelinePage(SafetyInspectionModel safetyInspection)
        {
            // The view model is created and bound before InitializeComponent, so the controls it
            // builds inherit the binding context at once.
            viewModel = new TimelineViewModel { Inspection = safetyInspection ?? throw new ArgumentNullException(nameof(safetyInspection)) };

            BindingContext = viewModel;
            InitializeComponent();
        }

        public async void OnEventTapped(object eventModel)
        {
            // Anything that isn't a SafetyInspectionEventModel, null included, is ignored before
            // the busy scope starts.
            if (!(eventModel is SafetyInspectionEventModel safetyInspectionEvent))
            {
                return;
            }
            // The busy scope is disposed only after the awaited navigation finishes, or when it
            // throws.
            using (viewModel.StartBusy())
            {
                switch (safetyInspectionEvent.EventType)
                {
                    case SafetyInspectionEventType.BadgeScanned:
                        await NavigateToProfilePage(safetyInspectionEvent.EmployeeUrl, viewModel.Inspection.ScanUrl);
                        break;
                    case SafetyInspectionEventType.LifeSavingRuleRejected:
                        await NavigateToInspectionCheckPage(safetyInspectionEvent.EmployeeUrl, viewModel.Inspection.ScanUrl);
                        break;
                    case SafetyInspectionEventType.ObservationReported:
                        await NavigateToObservationPage(safetyInspectionEvent.GetObservationUrl);
                        break;
                    // Event types not listed here do nothing when tapped.
                    default:
                        break;
                }
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            using (viewModel.StartBusy())
            {
                // The start info is set before the await, so it shows even when the report fetch
                // fails.
                InspectionStartedOn.Text = viewModel.Inspection.GetInspectionStartInfo();

                var reportResponse = await App.ApiService.GetSafetyInspectionReportAsync(viewModel.Inspection.TimelineUrl);
                if (reportResponse.HasError)
                {
                    // On an error the existing children are kept, so coming back to the page
                    // without a connection still shows the last loaded timeline.
                    return;
                }
                // OnAppearing runs each time the page comes to the front again. Clearing here
                // keeps event views from being added twice.
                Timeline.Children.Clear();
                foreach (var eventModel in reportResponse.Content.Events)
                {
                    // If one event's view fails to build, it is logged and skipped, so the
                    // remaining events still appear.
                    try
                    {
                        var view = new SafetyInspectionEventView(eventModel, new Command(OnEventTapped));
                        Timeline.Children.Add(view);
                    }
                    catch (Exception e)
                    {
                        GetLoggingService().LogHandledException("inspection", "build-timeline", e);
                    }
                }
            }
        }

        private async void FinishButton_OnClicked(object sender, EventArgs e)
        {
            if (!viewModel.Inspection.CanFinishInspection)
            {
                await DisplayAlert(
                    Alerts.SafetyInspectionFinishTitle,
                    Alerts.SafetyInspectionFinishNotAllowed,
                    Buttons.AlertOk);
                return;
            }
            await Navigation.PushAsync(new FinishPage(viewModel.Inspection));
        }

        /// <summary>
        /// A badge scanned here joins the inspection with its checks; its page opens.
        /// </summary>
        private async void ScanBadgeButton_OnClicked(object sender, EventArgs e)
        {
            await InvokeWhenIdleAsync(async () =>
            {
                // The position is fetched before the camera opens. Without one the flow stops
                // before scanning, and with one it is sent along with the scan.
                var locationResult = await GetLocationService().GetPositionAsync();
                if (!locationResult.IsSuccess)
                {
                    await locationResult.DisplayFailureAsync();
                    return;
                }

                var scanResult = await Scan(Labels.ScanProfileInstructions);
                // A null scan result ends the flow without any request.
                if (scanResult == null)
                {
                    return;
                }

                var badge = await new AddInspectionScanTask().ExecuteAsync(new AddInspectionScanRequest(scanResult.Text, viewModel.Inspection.ScanUrl, locationResult.Location));
                // A null badge leaves the user on the timeline.
                if (badge != null)
                {
                    await Navigation.PushAsync(new EmployeeInspectionPage(badge));
                }
            }, ScanBadgeButton);
        }

        private async void AddInspectorButton_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new AddInspectorPage(viewModel.Inspection));
        }

        private async void AddVvfButton_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new AssignVvfPage(viewModel.Inspection));
        }

        /// <summary>
        /// The chosen type makes the observation on the server; its explanation and media are
        /// added on the page that follows.
        /// </summary>
        private async void AddObservationButton_OnClicked(object sender, EventArgs e)
        {
            await InvokeWhenIdleAsync(async () =>
            {
                // The keys are display labels. The dictionary maps the chosen text back to its
                // enum value.
                var types = new Dictionary<string, SafetyInspectionObservationType>
                {
                    { Labels.General, SafetyInspectionObservationType.Generic }, { Labels.DangerousSituation, SafetyInspectionObservationType.DangerousSituation },
                    { Labels.Deviation, SafetyInspectionObservationType.Deviation }, { Labels.Compliment, SafetyInspectionObservationType.Compliment },
                };
                var choice = await DisplayActionSheet(Alerts.AddRemarkTitle, Buttons.Cancel, null, types.Keys.ToArray());
                // Cancel, dismissal or any text that isn't a key ends the flow without creating an
                // observation.
                if (choice == null || !types.TryGetValue(choice, out var type))
                {
                    return;
                }

                var response = await App.ApiService.AddSafetyInspectionObservationAsync(viewModel.Inspection.AddObservationUrl, type);
                // Without content nothing is pushed. For example, a failed server call shows the
                // add-remark error instead.
                if (!response.HasContent)
                {
                    await DisplayAlert(Alerts.AddRemarkTitle, Alerts.AddRemarkError, Buttons.AlertOk);
                    return;
                }

                await Navigation.PushAsync(new EditObservationPage(response.Content));
            }, AddObservationButton);
        }

        private async Task NavigateToInspectionCheckPage(Uri employeeUrl, Uri inspectionScanUri)
        {
            var queryResult = await App.ApiService.GetSafetyInspectionEmployeeProfileAsync(employeeUrl);
            if (queryResult.HasContent)
            {
                var profile = new InspectionBadgeViewModel(queryResult.Content);
                await Navigation.PushAsync(new EmployeeInspectionLifeSavingRulesPage(profile, inspectionScanUri));
            }
            else
            {
                // The two checks are independent. A failure that is neither a connection error nor
                // a not-found error shows no alert.
                if (queryResult.IsConnectionError())
                {
                    await DisplayAlert(
                        Alerts.SafetyInspectionAlertTitle,
                        Alerts.NoInternetConnection,
                        Buttons.AlertOk);
                }
                if (queryResult.IsNotFoundError())
                {
                    await DisplayAlert(
                        Alerts.SafetyInspectionAlertTitle,
                        Alerts.ScanBadgeNotFound,
                        Buttons.AlertOk);
                }
            }
        }

        private async Task NavigateToObservationPage(Uri getObservationUrl)
        {
            var queryResult = await App.ApiService.GetSafetyInspectionObservationAsync(getObservationUrl);
            // Without content nothing happens and no alert is shown, unlike
            // NavigateToInspectionCheckPage.
            if (queryResult.HasContent)
            {
                await Navigation.PushAsync(new EditObservationPage(queryResult.Content));
            }
        }

        private async Task NavigateToProfilePage(Uri profileUrl, Uri inspectionScanUrl)
        {
            var task = new GetBadgeForInspectionTask();
            // The request takes the scan URL first and the profile URL second, the reverse of this
            // method's parameter order.
            var badge = await task.ExecuteAsync(new GetBadgeForInspectionRequest(inspectionScanUrl, profileUrl));

            // A null badge means no page is pushed.
            if (badge != null)
            {
                var employeeInspectionPage = new EmployeeInspectionPage(badge);

                await Navigation.PushAsync(employeeInspectionPage, true);
            }
        }
    }
}
