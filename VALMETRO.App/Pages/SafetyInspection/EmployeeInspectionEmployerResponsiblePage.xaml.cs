/*
 * Collects a free-text explanation of why the employer is responsible for a rejected life-saving
 * rule check, then opens the finish page. The editor text starts from the model's
 * OrganizationRejectText and is bound to a page property. On Next it is written back to the same
 * InspectionCheckViewModel, which is passed on to EmployeeInspectionCheckFinishPage.
 */
using VALMETRO.App.ViewModels.SafetyInspection;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages.SafetyInspection
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmployeeInspectionEmployerResponsiblePage : BaseContentPage
    {
        private readonly InspectionCheckViewModel safetyInspectionCheck;
        private bool isExplanationTextFocused;
        private bool isNextButtonClicked;
        private string employerResponsibleText;

        [DesignOnly(true)]
        public EmployeeInspectionEmployerResponsiblePage()
        {
            InitializeComponent();
        }

        public EmployeeInspectionEmployerResponsiblePage(InspectionCheckViewModel safetyInspectionCheck)
        {
            this.safetyInspectionCheck = safetyInspectionCheck ?? throw new ArgumentNullException(nameof(safetyInspectionCheck));
            InitializeComponent();
            // Prefills the editor with text saved on an earlier pass through this page.
            EmployerResponsibleText = safetyInspectionCheck.OrganizationRejectText;
            BindingContext = this;
        }

        /// <summary>
        /// Tracks editor focus for the bindings; it is changed only by the two focus handlers below
        /// and notifies only on a real change.
        /// </summary>
        public bool IsExplanationTextFocused
        {
            get => isExplanationTextFocused;
            set
            {
                if (isExplanationTextFocused != value)
                {
                    isExplanationTextFocused = value;
                    OnPropertyChanged(nameof(IsExplanationTextFocused));
                }
            }
        }

        public bool IsNextButtonClicked { get => isNextButtonClicked; set { if (isNextButtonClicked != value) { isNextButtonClicked = value; OnPropertyChanged(nameof(IsNextButtonClicked)); } } }

        public string EmployerResponsibleText
        {
            get => employerResponsibleText;
            set
            {
                employerResponsibleText = value;
                OnPropertyChanged(nameof(EmployerResponsibleText));
            }
        }
        /// <summary>
        /// Read straight from the model, so the header shows the rule being explained.
        /// </summary>
        public string LifeSavingRuleNumber => safetyInspectionCheck.LifeSavingRuleNumber;
        public string LifeSavingRuleTitle => safetyInspectionCheck.LifeSavingRuleTitle;

        private void ExplanationEditor_Focused(object sender, FocusEventArgs e)
        {
            IsExplanationTextFocused = true;
        }

        private void ExplanationEditor_Unfocused(object sender, FocusEventArgs e)
        {
            IsExplanationTextFocused = false;
        }

        private async Task NavigateToNextPageAsync(InspectionCheckViewModel model)
        {
            // Stored even when empty or null, replacing any earlier explanation on the model.
            model.OrganizationRejectText = employerResponsibleText;
          
            // A new finish page is pushed on every tap, unlike the cached pages that the check
            // page reuses.
            await Navigation.PushAsync(new EmployeeInspectionCheckFinishPage(model), true);
        }

        private async void NextButton_OnClicked(object sender, EventArgs e)
        {
            await NavigateToNextPageAsync(safetyInspectionCheck);
        }
    }
}
