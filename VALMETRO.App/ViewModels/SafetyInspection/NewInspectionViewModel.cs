/*
 * Decides where an inspection starts. InitializeAsync asks the server for the user's inspection.
 * An error shows the server's message and leaves the user on this page. Content marks an open
 * inspection, which the command resumes on its timeline page in place of this one; no content
 * replaces this page with the location step.
 */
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
            // The command reads existingInspection when it runs, so it depends on InitializeAsync
            // having set it first.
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
                // Returning here skips the replacement below, so an error never sends the user on
                // to the location step.
                if (response.HasError)
                {
                    await this.DialogService.DisplayAlert(Alerts.SafetyInspectionAlertTitle, response.GetResponseError(), Buttons.AlertOk);
                    return;
                }

                this.existingInspection = response.Content;
                // HasContent decides whether to resume; existingInspection holds Content either
                // way.
                this.HasExistingInspection = response.HasContent;
            }

            // Without an open inspection the location step takes the start page's place.
            if (!this.HasExistingInspection)
            {
                await this.Navigation.PushAndRemoveCurrentAsync(new NewInspectionLocationStepPage(new NewInspectionLocationViewModel()));
            }
        }
    }
}
