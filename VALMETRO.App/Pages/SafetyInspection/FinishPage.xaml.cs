using System;
using VALMETRO.App.Resources;
using VALMETRO.Web.MobileApi.Models;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages.SafetyInspection
{
    /// <summary>
    /// Finishes an inspection with a closing statement; back on the timeline the completion shows.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinishPage : BaseContentPage
    {
        private readonly SafetyInspectionModel inspection;

        public FinishPage(SafetyInspectionModel inspection)
        {
            this.inspection = inspection;
            InitializeComponent();
        }

        /// <summary>
        /// A refusal means the server does not let this user finish the inspection now.
        /// </summary>
        private async void FinishButton_OnClicked(object sender, EventArgs e)
        {
            await InvokeWhenIdleAsync(async () =>
            {
                var response = await App.ApiService.FinishSafetyInspectionAsync(inspection.FinishSafetyInspectionUrl, ClosingStatementEditor.Text?.Trim());
                if (response.HasError)
                {
                    await DisplayAlert(Alerts.SafetyInspectionFinishTitle, response.IsConnectionError() ? Alerts.NoInternetConnection : Alerts.SafetyInspectionFinishNotAllowed, Buttons.AlertOk);
                    return;
                }

                await DisplayAlert(Alerts.SafetyInspectionFinishTitle, Alerts.SafetyInspectionFinished, Buttons.AlertOk);
                await Navigation.PopAsync();
            }, FinishButton);
        }
    }
}
