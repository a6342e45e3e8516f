/*
 * Lets the user pick which of the inspection's badge-holding employees becomes safety officer. The
 * employee list comes from LoadAsync, or from ScanSecurityOfficerAsync, which scans a badge and
 * then reloads the same list. MakeCurrentSecurityOfficerAsync sends the chosen badge id to the
 * inspection's safety officer address. All three methods return false on failure and true on
 * success. Every URL they use comes from the inspection given to the constructor.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using VALMETRO.Web.MobileApi.Models;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using VALMETRO.App.Tasks;
using VALMETRO.App.Models;

namespace VALMETRO.App.ViewModels.SafetyInspection
{
    public class AssignVvfPageViewModel : BaseViewModel
    {
        private readonly SafetyInspectionModel safetyInspection;
        private ObservableCollection<SafetyInspectionEmployeeListModel.Employee> employees;
        private SafetyInspectionEmployeeListModel.Employee selectedItem;

        public AssignVvfPageViewModel(SafetyInspectionModel safetyInspection)
        {
            this.safetyInspection = safetyInspection;
        }

        public SafetyInspectionEmployeeListModel.Employee SelectedItem
        {
            get => selectedItem;
            set => SetProperty(ref selectedItem, value);
        }

        public ObservableCollection<SafetyInspectionEmployeeListModel.Employee> Employees
        {
            get => employees;
            set => SetProperty(ref employees, value);
        }

        public async Task<bool> MakeCurrentSecurityOfficerAsync()
        {
            // The update is keyed on BadgeId.Value, so both a selection and a badge id are
            // required. Without them nothing is sent and false is returned.
            if (SelectedItem is null || !SelectedItem.BadgeId.HasValue) return false;

            var response = await GetApiService().UpdateSafetyOfficerAsync(safetyInspection.SafetyOfficerUrl, SelectedItem.BadgeId.Value);
            // Every error kind gets the same alert here, unlike LoadAsync, which reports only
            // connection errors.
            if (response.HasError)
            {
                await DialogService.DisplayAlert(Alerts.SafetyInspectionAlertTitle, Alerts.ErrorUpdatingSafetyOfficer, Buttons.AlertOk);
                return false;
            }

            await DialogService.DisplayAlert(Alerts.AddVvfAlertTitle, Alerts.AddVffSuccess, Buttons.AlertOk);
            await Navigation.PopAsync();
            return true;
        }

        public async Task<bool> ScanSecurityOfficerAsync(string badgeQrCode, GeoLocation location)
        {
            var scanParameters = new AddInspectionScanRequest(badgeQrCode, safetyInspection.ScanUrl, location);
            var response = await new AddInspectionScanTask().ExecuteAsync(scanParameters);
            // A null result from the scan task counts as a failed scan, and the employee list is
            // left as it was.
            if (response is null) return false;

            var employeesResponse = await GetApiService().GetSafetyInspectionEmployeesAsync(safetyInspection.EmployeesUrl);

            // Without content the method returns false with no alert, even though the scan itself
            // succeeded.
            if (!employeesResponse.HasContent) return false;

            // Uses the same badge filter as LoadAsync, so scanning and loading present the same
            // kind of list.
            var employees = from x in employeesResponse.Content.Employees
                       where x.BadgeId.HasValue
                       select x;

            Employees = new ObservableCollection<SafetyInspectionEmployeeListModel.Employee>(employees);

            await DialogService.DisplayAlert(Alerts.AddVvfAlertTitle, Alerts.ScanVvfSuccess, Buttons.AlertOk);

             return true;
        }

        public async Task<bool> LoadAsync()
        {
            var response = await GetApiService().GetSafetyInspectionEmployeesAsync(safetyInspection.EmployeesUrl);

            if (response.HasError)
            {
                if (response.IsConnectionError())
                {
                    await DialogService.DisplayAlert(Alerts.SafetyInspectionAlertTitle, Alerts.NoInternetConnection, Buttons.AlertOk);
                }

                return false;
            }

            // Employees without a BadgeId are dropped because MakeCurrentSecurityOfficerAsync
            // cannot use them. For example, three employees with one lacking a badge show as two.
            var employees = from e in response.Content.Employees
                       where e.BadgeId.HasValue
                       select e;

            Employees = new ObservableCollection<SafetyInspectionEmployeeListModel.Employee>(employees);
            return true;
        }
    }
}
