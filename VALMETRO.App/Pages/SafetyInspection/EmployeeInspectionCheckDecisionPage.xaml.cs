/*
 * Asks whether a safety inspection check passes and sends the answer. Checks with a
 * LifeSavingRuleThemeId show Yes/No labels, and both answers call the API from this page. For
 * other checks, Approve calls the API, but Reject opens EmployeeInspectionCheckPage. After a
 * successful call, the returned check's status, explanation and media are copied onto the shared
 * instance and this page is popped. Each action runs through InvokeWhenIdleAsync together with the
 * button it belongs to.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using VALMETRO.App.ViewModels.SafetyInspection;
using Xamarin.Forms;

namespace VALMETRO.App.Pages.SafetyInspection
{
    public partial class EmployeeInspectionCheckDecisionPage : BaseContentPage
    {
        private readonly InspectionCheckViewModel safetyInspectionCheck;

        [DesignOnly(true)]
        public EmployeeInspectionCheckDecisionPage()
            => InitializeComponent();

        public EmployeeInspectionCheckDecisionPage(InspectionCheckViewModel safetyInspectionCheck)
        {
            this.safetyInspectionCheck = safetyInspectionCheck ?? throw new ArgumentNullException(nameof(safetyInspectionCheck));
            InitializeComponent();
            // Theme questions get Yes/No labels. Other checks keep the labels set in XAML.
            if (safetyInspectionCheck.LifeSavingRuleThemeId.HasValue)
            {
                RejectButton.Text = Buttons.No;
                ApproveButton.Text = Buttons.Yes;
            }
            
            base.BindingContext = this;
        }

        public string LifeSavingRuleNumber => this.safetyInspectionCheck.LifeSavingRuleNumber;
        /// <summary>
        /// Prefixes the number to the title, so number "3" and title "Speed" give "3 - Speed".
        /// </summary>
        public string LifeSavingRuleTitle => this.safetyInspectionCheck.LifeSavingRuleNumber + " - " + this.safetyInspectionCheck.LifeSavingRuleTitle;

        private async void ApproveButton_OnClicked(object sender, EventArgs e)
        {
            await InvokeWhenIdleAsync(async () =>
            {
                // Approves with an empty text and a null third argument.
                var result = await App.ApiService.ApproveSafetyInspectionCheckAsync(safetyInspectionCheck.Self, string.Empty, null);

                // Any error returns without navigating, after an alert that says why.
                if(result.HasError)
                {
                    // Each error kind gets its own message. A not-found result is reported with
                    // the not-authorized text.
                    if (result.IsConnectionError())
                    {
                        await DisplayAlert(Alerts.ApproveFailedTitle, Alerts.NoConnectionActionInActionQueue, Buttons.AlertOk);
                    }
                    else if (result.IsNotFoundError())
                    {
                        await DisplayAlert(Alerts.ApproveFailedTitle, Alerts.NotAuthorizedApprovingLSR, Buttons.AlertOk);
                    }
                    else
                    {
                        await DisplayAlert(Alerts.ApproveFailedTitle, result.GetResponseError(), Buttons.AlertOk);
                    }

                    return;
                }

                // Wraps the returned content so its fields can be copied onto the shared check.
                var model = new InspectionCheckViewModel(result.Content);
                await UpdateModelAndNavigateBack(model);

            }, ApproveButton);
      }

        private async void RejectButton_OnClicked(object sender, EventArgs e)
        {
            // Only theme questions are rejected from here. Other checks open
            // EmployeeInspectionCheckPage with the same check instead of calling the API.
            if (safetyInspectionCheck.LifeSavingRuleThemeId.HasValue)
            {
              // As with approval, a second tap while the rejection is sent does nothing.
              await InvokeWhenIdleAsync(SaveThemeQuestionRejectionAsync, RejectButton);
            }
            else
            {
              await InvokeWhenIdleAsync(async () =>
              {
                  await Navigation.PushAsync(new EmployeeInspectionCheckPage(safetyInspectionCheck));
              }, RejectButton);
            }
 
        }

        private async Task SaveThemeQuestionRejectionAsync()
        {
            // Every text argument is empty and the flag is false, so a theme rejection sends no
            // explanation.
            var result = await App.ApiService.RejectSafetyInspectionCheckAsync(safetyInspectionCheck.Self, string.Empty, string.Empty, string.Empty, false, null, null);
            if(result.HasError)
            {
                // On failure the page stays open with a generic alert, unlike approval, which
                // gives a specific message for each error kind.
                await DisplayAlert(Alerts.ErrorTitle, Alerts.ErrorDescription, Alerts.Ok);
            }
            else
            {
                var model = new InspectionCheckViewModel(result.Content);
                await UpdateModelAndNavigateBack(model);
            }
        }

        /// <summary>
        /// Copies only Status, Explanation and MediaItems onto the original instance, so anything
        /// holding that object sees the new state. All other fields keep their old values before
        /// the page pops.
        /// </summary>
        private async Task UpdateModelAndNavigateBack(InspectionCheckViewModel result)
        {
            this.safetyInspectionCheck.Status = result.Status;
            this.safetyInspectionCheck.Explanation = result.Explanation;
            this.safetyInspectionCheck.MediaItems = result.MediaItems;
            await Navigation.PopAsync();
        }
    }
}
