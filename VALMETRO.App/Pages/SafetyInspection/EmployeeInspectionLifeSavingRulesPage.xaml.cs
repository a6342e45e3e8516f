/*
 * Shows one badge holder's life-saving rule checks for an inspection and lets the inspector
 * approve or reject each one, either by swiping a row or by tapping it to open a decision page.
 * Approvals, and rejections of rules that have a theme, go straight to the API service, and the
 * check's Status changes only when the call succeeds. A rejection without a theme instead opens a
 * check page, after the stack index of this page is stored on the check. A coaching talk switch
 * mirrors the model's flag, sends changes to the inspection scan URL and then takes on the
 * server's answer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VALMETRO.App.ViewModels.SafetyInspection;
using VALMETRO.App.Views;

using VALMETRO.App.Services;
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;
using Rg.Plugins.Popup.Services;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alerts = VALMETRO.App.Resources.Alerts;
using Buttons = VALMETRO.App.Resources.Buttons;

namespace VALMETRO.App.Pages.SafetyInspection
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmployeeInspectionLifeSavingRulesPage : BaseContentPage
    {
        /// <summary>
        /// Holds the badge, checks, recidive history and coaching talk state that the page reads
        /// and writes.
        /// </summary>
        private readonly InspectionBadgeViewModel employeeModel;
        /// <summary>
        /// Passed to the coaching talk call and to the coaching talk page; it stays null when the
        /// one-argument constructor is used.
        /// </summary>
        private readonly Uri inspectionScanUrl;

        private bool hadCoachingTalk;

        [DesignOnly(true)]
        public EmployeeInspectionLifeSavingRulesPage()
        {
            this.InitializeComponent();
        }

        public EmployeeInspectionLifeSavingRulesPage(InspectionBadgeViewModel employeeModel)
        {
            this.InitializeComponent();

            this.employeeModel = employeeModel;
            // Assigned through the property so that a change notification is raised for the
            // binding.
            this.HadCoachingTalk = employeeModel.HadCoachingTalk;

            // The page is its own binding context, so the XAML binds to HadCoachingTalk on this
            // class.
            BindingContext = this;
        }

        /// <summary>
        /// Runs the one-argument constructor first, then stores the URL.
        /// </summary>
        public EmployeeInspectionLifeSavingRulesPage(InspectionBadgeViewModel employeeModel, Uri inspectionScanUrl) : this(employeeModel)
        {
            this.inspectionScanUrl = inspectionScanUrl;
        }

        public bool HadCoachingTalk
        {
            get => this.hadCoachingTalk;
            set { this.hadCoachingTalk = value; this.OnPropertyChanged(nameof(this.HadCoachingTalk)); }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // With a companion the label reads "Name - Org (begeleid door CompanionName -
            // CompanionOrg)"; without one it reads "Name - Org".
            this.FullNameAndOrganizationLabel.Text = this.employeeModel.Badge.HasCompanion ? this.employeeModel.Badge.BadgeHolder.GetFullName() + " - " + this.employeeModel.Badge.BadgeHolder.OrganizationName + " (begeleid door " + this.employeeModel.Badge.CompanionBadge.FullName + " - " + this.employeeModel.Badge.CompanionBadge.OrganizationName + ")" : this.employeeModel.Badge.BadgeHolder.GetFullName() + " - " + this.employeeModel.Badge.BadgeHolder.OrganizationName;
            // Sorts by the numeric value of the rule number, so "2" comes before "10". Text order
            // would put "10" first.
            this.LifeSavingRulesListView.ItemsSource = this.employeeModel.Checks.OrderBy(c => Convert.ToInt32(c.LifeSavingRuleNumber)).ToList();
            // Setting IsToggled raises Toggled when the value changes; OnToggled sends nothing for
            // the value the model already holds.
            this.CoachingTalkToggle.IsToggled = this.employeeModel.HadCoachingTalk;
        }

        /// <summary>
        /// Shows the full recidive history in a popup, not just one rule's entries.
        /// </summary>
        private async void OnRecivideHistoryIconTapped(object sender, EventArgs args)
        {
            var popupRecidiveHistoryViewModel = new PopupRecidiveHistoryViewModel(this.employeeModel.RecidiveHistory);
            await PopupNavigation.Instance.PushAsync(new PopupRecidiveHistoryView(popupRecidiveHistoryViewModel));
        }

        private async void OnItemSwipeCompletedAsync(object sender, ItemSwipeCompletedEventArgs e)
        {
            if (!(e.Item is InspectionCheckViewModel safetyInspectionCheckViewModel)) return;

            // A row counts as swiped only past the left swipe offset in either direction. With an
            // offset of 100, 120 approves, -120 rejects and 50 does nothing.
            var swipedRight = e.Offset >= LifeSavingRulesListView.SwipeOffset.Left;
            var swipedLeft = e.Offset <= -LifeSavingRulesListView.SwipeOffset.Left;

            if (swipedRight)
            {
                await ApproveLifeSavingRuleAsync(safetyInspectionCheckViewModel);
            }
            else if (swipedLeft)
            {
                // Attaches only this rule's history entries to the check before it is rejected.
                safetyInspectionCheckViewModel.RecidiveHistory = this.SelectRecidiveHistoryByLifeSavingRule(safetyInspectionCheckViewModel.LifeSavingRuleNumber);

                await RejectLifeSavingRuleAsync(safetyInspectionCheckViewModel);
            }
        }

        /// <summary>
        /// A row opens the rule's own page to approve or reject it; a rejection made there comes
        /// back to this page, as one made by swiping does.
        /// </summary>
        private async void OnItemTappedAsync(object sender, ItemTapEventArgs e)
        {
            if (!(e.Item is InspectionCheckViewModel safetyInspectionCheckViewModel)) return;

            // Stores the index of the current top page, which is this page, before the decision
            // page is pushed.
            safetyInspectionCheckViewModel.LsrPageIndex = this.Navigation.NavigationStack.Count - 1;
            await Navigation.PushAsync(new EmployeeInspectionCheckDecisionPage(safetyInspectionCheckViewModel));
        }

        /// <summary>
        /// Any exception, such as one from a null history or list, is written to the console, and
        /// an empty list is returned.
        /// </summary>
        private List<RecidiveHistoryModel> SelectRecidiveHistoryByLifeSavingRule(string lifeSavingRuleNumber)
        {
            try
            {
                return this.employeeModel.RecidiveHistory.Histories.Where(h => h.LifeSavingRuleNumber == lifeSavingRuleNumber).ToList();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            return new List<RecidiveHistoryModel>();
        }

        private async System.Threading.Tasks.Task ApproveLifeSavingRuleAsync(InspectionCheckViewModel safetyInspectionCheckViewModel)
        {
            // The check is identified to the API by its Self value.
            var result = await App.ApiService.ApproveSafetyInspectionCheckAsync(safetyInspectionCheckViewModel.Self);
            // Any error leaves the rule unchanged, after an alert that says why.
            if (result.HasError)
            {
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
            }
            else
            {
                // Values from an earlier rejection are cleared only once the approval is saved.
                safetyInspectionCheckViewModel.ClearValues();
                safetyInspectionCheckViewModel.Status = SafetyInspectionScanCheckStatus.Approved;
            }
        }

        private async System.Threading.Tasks.Task RejectLifeSavingRuleAsync(InspectionCheckViewModel safetyInspectionCheckViewModel)
        {
            // A rule without a theme cannot be rejected yet. The check is set to Pending and the
            // check page opens, with no API call made here.
            if (safetyInspectionCheckViewModel.LifeSavingRuleThemeId is null)
            {
                safetyInspectionCheckViewModel.LsrPageIndex = this.Navigation.NavigationStack.Count - 1;
                safetyInspectionCheckViewModel.Status = SafetyInspectionScanCheckStatus.Pending;

                await Navigation.PushAsync(new EmployeeInspectionCheckPage(safetyInspectionCheckViewModel));
                return;
            }

            // A themed rule is rejected straight away, and a failure shows a generic error.
            var result = await this.App.ApiService.RejectSafetyInspectionCheckAsync(safetyInspectionCheckViewModel.Self);
            if (!result.HasError)
            {
                safetyInspectionCheckViewModel.Status = SafetyInspectionScanCheckStatus.Rejected;
            }
            else
            {
                await DisplayAlert(Alerts.ErrorTitle, Alerts.ErrorDescription, Alerts.Ok);
            }
        }

        private async void OnToggled(object sender, ToggledEventArgs e)
        {
            // Ignores events that do not come from a Switch.
            if (!(sender is Switch)) return;

            // The bound property always follows the switch. The early return stops an API call
            // when the value already matches the model, which is the case when IsToggled is set
            // from the model in OnAppearing or from the server's answer below.
            this.HadCoachingTalk = e.Value;
            if (e.Value == this.employeeModel.HadCoachingTalk) return;
            this.employeeModel.HadCoachingTalk = e.Value;

            if (!e.Value)
            {
                // Switching the talk off clears its text before the state is sent.
                this.employeeModel.CoachingTalkText = null;
            }

            var response = await App.ApiService.ProcessCoachingTalkAsync(inspectionScanUrl, new CoachingTalkModel(this.employeeModel.HadCoachingTalk, this.employeeModel.CoachingTalkText, this.employeeModel.Badge.BadgeId));

            // The server's answer overrides the local flag, and the switch and bound property
            // follow it.
            if (response.HasContent)
            {
                // The model is updated before the switch, so the Toggled event that setting the
                // switch raises finds the values equal and sends nothing more.
                this.employeeModel.HadCoachingTalk = response.Content.HadCoachingTalk;
                this.CoachingTalkToggle.IsToggled = response.Content.HadCoachingTalk;
            }
        }

        private async void OnCoachingTalkEdit_Clicked(object sender, EventArgs e)
        {
            // Opens the coaching talk editor on the same model and URL, so text entered there is
            // what this page later sends.
            await Navigation.PushAsync(new EmployeeInspectionCoachingTalk(employeeModel, inspectionScanUrl));
        }

        private async void OnSaveButtonClickedAsync(object sender, EventArgs e)
        {
                // Saving only goes back, since each approval, rejection and coaching talk change
                // was already sent as it was made.
                await Navigation.PopAsync();
        }
    }
}
