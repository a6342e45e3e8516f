using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using VALMETRO.App.Extensions;
using VALMETRO.App.Pages.SafetyInspection;
using VALMETRO.App.Resources;
using VALMETRO.Web.MobileApi.Models;

namespace VALMETRO.App.ViewModels.SafetyInspection
{
    /// <summary>
    /// The start of an inspection: the user's open inspection is offered to resume; without one,
    /// the location step takes the start page's place.
    /// </summary>
    public class NewInspectionViewModel : BaseViewModel
    {
        private readonly App app;
        private SafetyInspectionModel existingInspection;
        private bool hasExistingInspection;

        public NewInspectionViewModel(App app)
        {
            this.app = app;
            this.NavigateToExistingInspectionCommand = this.CreateIfNotBusyAsyncCommand(() => this.Navigation.PushAndRemoveCurrentAsync(new TimelinePage(this.existingInspection)));
        }

        public bool HasExistingInspection
        {
            get => this.hasExistingInspection;
            private set => SetProperty(ref this.hasExistingInspection, value);
        }

        public ICommand NavigateToExistingInspectionCommand { get; }

        public async Task InitializeAsync()
        {
            using (this.StartBusy(Animations.BusyLookupExistingInspection))
            {
                var response = await this.app.ApiService.GetSafetyInspectionsAsync();
                if (response.HasError)
                {
                    await this.DialogService.DisplayAlert(Alerts.SafetyInspectionAlertTitle, response.GetResponseError(), Buttons.AlertOk);
                    return;
                }

                this.existingInspection = response.Content;
                this.HasExistingInspection = response.HasContent;
            }

            // The location step goes in beneath the start page, which is then popped: this also
            // holds while the start page is still appearing.
            if (!this.HasExistingInspection)
            {
                this.Navigation.InsertPageBefore(new NewInspectionLocationStepPage(new NewInspectionLocationViewModel()), this.Navigation.NavigationStack.Last());
                await this.Navigation.PopAsync();
            }
        }
    }
}
