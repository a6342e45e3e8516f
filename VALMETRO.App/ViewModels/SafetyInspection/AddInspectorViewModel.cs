/*
 * Loads the inspectors that can be added to a safety inspection and posts the chosen one back to
 * the inspection. GetInspectorsAsync fills Inspectors, whose setter also refreshes IsListEmpty for
 * the view. The view then sets SelectedInspector and calls NavigateSelectedInspectorAsync, which
 * reports the outcome in an alert and leaves the page on success. Both requests use the
 * InspectorsUrl of the inspection passed to the constructor.
 */
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using VALMETRO.Web.MobileApi.Models;
using VALMETRO.Domain;
using Xamarin.Forms;

namespace VALMETRO.App.ViewModels.SafetyInspection
{
    public class AddInspectorViewModel : BaseViewModel
    {
        private ObservableCollection<SafetyInspectionInspectorListModel.Employee> inspectors;
        private SafetyInspectionInspectorListModel.Employee selectedInspector;
        private bool isListEmpty;

        public AddInspectorViewModel(SafetyInspectionModel safetyInspection)
        {
            Inspection = safetyInspection;
        }

        public SafetyInspectionModel Inspection { get; }

        public ObservableCollection<SafetyInspectionInspectorListModel.Employee> Inspectors
        {
            get => inspectors;
            set
            {
                SetProperty(ref inspectors, value);
                // Recomputed on each assignment, so the empty-state flag follows every newly set
                // collection.
                IsListEmpty = value.IsNullOrEmpty();
            }
        }

        public SafetyInspectionInspectorListModel.Employee SelectedInspector
        {
            get => selectedInspector;
            set => SetProperty(ref selectedInspector, value);
        }

        public bool IsListEmpty
        {
            get => isListEmpty;
            set => SetProperty(ref isListEmpty, value);
        }

        public async Task GetInspectorsAsync()
        {
            try
            {
                var response = await GetAppContext().ApiService.GetSafetyInspectionInspectorsAsync(Inspection.InspectorsUrl);

                // On an error response Inspectors keeps its previous value. Only a connection
                // error is reported to the user; other errors end silently.
                if (response.HasError)
                {
                    if (response.IsConnectionError())
                    {
                        await DialogService.DisplayAlert(Alerts.SafetyInspectionAlertTitle, Alerts.NoInternetConnection, Buttons.AlertOk);
                    }

                    return;
                }

                Inspectors = new ObservableCollection<SafetyInspectionInspectorListModel.Employee>(response.Content.Employees);
            }
            catch (System.Exception e)
            {
                // An exception from the request or from building the collection is logged under
                // fixed category names. It is then shown as a generic error alert instead of
                // reaching the caller.
                LoggingService.LogHandledException("inspection", "get-inspectors", e);
                await DialogService.DisplayAlert(Alerts.UnexpectedError, Alerts.AnUnexpectedErrorOccurred, Buttons.AlertOk);
            }
        }

        public async Task NavigateSelectedInspectorAsync()
        {
            // Copied into a local so the value checked for null is the one that gets posted, even
            // if SelectedInspector changes during the await.
            var selectedInspector = SelectedInspector;
            if (selectedInspector is null) return;

            var response = await GetAppContext().ApiService.PostSafetyInspectionInspectorAsync(Inspection.InspectorsUrl, selectedInspector.EmploymentId);

            // Not-found and connection errors get their own alerts. Any other error returns
            // without a message, and the page stays open.
            if (response.HasError)
            {
                if (response.IsNotFoundError())
                {
                    await DialogService.DisplayAlert(Alerts.SafetyInspectionAlertTitle, Alerts.ScanBadgeNotFound, Buttons.AlertOk);
                }
                else if (response.IsConnectionError())
                {
                    await DialogService.DisplayAlert(Alerts.SafetyInspectionAlertTitle, Alerts.NoInternetConnection, Buttons.AlertOk);
                }

                return;
            }

            // The page is popped only after the awaited success alert completes.
            await DialogService.DisplayAlert(Alerts.SafetyInspectionAlertTitle, Alerts.SafetyInspectorAdded, Buttons.AlertOk);
            await Navigation.PopAsync();
        }
    }
}
