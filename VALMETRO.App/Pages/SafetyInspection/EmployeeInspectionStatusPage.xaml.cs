/*
 * Shows an employee's safety-inspection status and lets the user add scans. When the page appears
 * and the employee has no checks, it creates an inspection scan for the employee's own badge, then
 * refreshes. The scan and link-companion buttons first get a location, then scan a code and send a
 * request through a task. Any non-null model returned by a task replaces ViewModel, which also
 * resets the binding context. The inspect and view buttons both open the life-saving rules page
 * for the current employee and scan URL.
 */
using VALMETRO.App.ViewModels.SafetyInspection;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using VALMETRO.App.Tasks;
using VALMETRO.App.ViewModels;
using VALMETRO.Domain;

namespace VALMETRO.App.Pages.SafetyInspection
{
    [XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class EmployeeInspectionStatusPage : BaseContentPage
    {
        [DesignOnly( true )]
        public EmployeeInspectionStatusPage()
        {
            InitializeComponent();
        }

        InspectionScanViewModel viewModel;

        public InspectionScanViewModel ViewModel
        {
            get { return viewModel; }
            set
            {
                viewModel = value;
                BindingContext = value;
            }
        }

        /// <summary>
        /// Refresh runs in every case, whether the automatic scan was skipped, failed or replaced
        /// the model.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The busy scope wraps the awaited scan and the refresh, and ends when the using block
            // exits.
            using( viewModel.StartBusy() )
            {
                // A null or empty Checks collection both trigger the automatic scan.
                if( viewModel.Employee.Checks.IsNullOrEmpty() )
                {
                    await CreateSafetyInspectionScanForBadgeAsync();
                }

                viewModel.Refresh();
            }
        }

        /// <summary>
        /// No request is sent unless a location is obtained; on failure the location result shows
        /// its own message and the method returns.
        /// </summary>
        async Task CreateSafetyInspectionScanForBadgeAsync()
        {
            LocationResponse locationResult = await GetLocationService().GetPositionAsync();
            if( !locationResult.IsSuccess ) {
                await locationResult.DisplayFailureAsync();
                return;
            }

            // The badge identifier comes from the current employee and is passed as a string,
            // unlike the scan handler below, which uses scanned text.
            var request = new AddInspectionScanRequest(ViewModel.Employee.Badge.BadgeId.ToString(), ViewModel.InspectionScanUrl, locationResult.Location);
            var newViewModel = await new AddInspectionScanTask().ExecuteAsync( request );
            // A null result keeps the current view model; a new one is shown.
            if( newViewModel != null ) {
                // The setter updates the viewModel field, so the Refresh call in OnAppearing then
                // acts on the new model.
                ViewModel = newViewModel;
            }
        }

        /// <summary>
        /// This handler and OnViewInspectionClicked push the same page with the same arguments.
        /// </summary>
        async void OnInspectClicked( object sender, EventArgs e )
        {
            await Navigation.PushAsync( new EmployeeInspectionLifeSavingRulesPage( viewModel.Employee, viewModel.InspectionScanUrl ) );
        }

        async void OnViewInspectionClicked( object sender, EventArgs e )
        {
            await Navigation.PushAsync( new EmployeeInspectionLifeSavingRulesPage( viewModel.Employee, viewModel.InspectionScanUrl ) );
        }

        async void OnScanButtonClicked(object sender, EventArgs e)
        {
            // sender as Button yields null when the sender is not a Button.
            await InvokeWhenIdleAsync(async () =>
                                      {
                                          var instructions = Labels.ScanProfileInstructions;
                                          LocationResponse locationResult = await GetLocationService().GetPositionAsync();
                                          if( !locationResult.IsSuccess )
                                          {
                                              await locationResult.DisplayFailureAsync();
                                              return;
                                          }

                                          // Scanning happens only after a location is obtained, so
                                          // a failed location never opens the scanner.
                                          var scanResult = await Scan( instructions );

                                          // A null scan result ends the handler with no request
                                          // sent.
                                          if ( scanResult == null )
                                              return;

                                          // The scanned text is sent as the badge identifier,
                                          // together with the current scan URL and location.
                                          var request = new AddInspectionScanRequest(scanResult.Text, ViewModel.InspectionScanUrl, locationResult.Location);
                                          var newViewModel = await new AddInspectionScanTask().ExecuteAsync( request );
                                          if ( newViewModel != null ) {
                                              ViewModel = newViewModel;
                                          }
                                      }, sender as Button);
        }

        async void OnLinkCompanionClicked(object sender, EventArgs e)
        {
            await InvokeWhenIdleAsync(async () =>
                                      {
                                          LocationResponse locationResult = await GetLocationService().GetPositionAsync();
                                          if( !locationResult.IsSuccess )
                                          {
                                              await locationResult.DisplayFailureAsync();
                                              return;
                                          }

                                          var scanResult = await Scan( Labels.ScanValmetroBadgeInstructions );
                                          if ( scanResult == null )
                                              return;

                                          // BadgeId is read from the current model before any
                                          // replacement, so the companion is linked to the badge
                                          // already shown.
                                          var request = new AddInspectionCompanionScanRequest(scanResult.Text, ViewModel.BadgeStatus.BadgeId, ViewModel.InspectionScanUrl, locationResult.Location);
                                          var newViewModel = await new AddInspectionCompanionScanTask().ExecuteAsync( request );
                                          // When the task returns null, the model stays the same
                                          // and no alert is shown.
                                          if (newViewModel != null) {
                                            ViewModel = newViewModel;

                                            // The alert shows the new companion's name.
                                            await DisplayAlert(Alerts.ScanCompanionDayBadgeAlertTitle, string.Format(Alerts.DayBadgeCompanionChanged, ViewModel.BadgeStatus.CompanionName), Buttons.AlertOk);
                                          }
                                      }, sender as Button);
        }
    }
}
