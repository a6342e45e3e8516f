/*
 * Collects a free-text explanation for a safety inspection check and passes the check on to the
 * next step. The text starts from the check's AdditionalRejectText, and the page is its own
 * binding context, so the XAML binds straight to the properties below. Editor focus events flip
 * IsExplanationTextFocused. Pressing Next writes the text back to the check, then pushes the
 * employer-responsible page or the finish page depending on IsEmployerResponsible.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using VALMETRO.App.ViewModels.SafetyInspection;

namespace VALMETRO.App.Pages.SafetyInspection
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmployeeInspectionBadgeHolderResponsiblePage : BaseContentPage
    {
        /// <summary>
        /// The same instance is handed to whichever page comes next, so the text written on Next
        /// travels with it.
        /// </summary>
        private readonly InspectionCheckViewModel safetyInspectionCheck;
        private bool isExplanationTextFocused;
        private bool isNextButtonClicked;
        private string badgeHolderResponsibleText;

        /// <summary>
        /// For the designer only: the check field stays null, so the rule properties cannot be read
        /// from a page built this way.
        /// </summary>
        [DesignOnly(true)]
        public EmployeeInspectionBadgeHolderResponsiblePage() => InitializeComponent();

        public EmployeeInspectionBadgeHolderResponsiblePage(InspectionCheckViewModel safetyInspectionCheck)
        {
            // Fails fast on null, since the rule properties and the Next handler all read this
            // field.
            this.safetyInspectionCheck = safetyInspectionCheck ?? throw new ArgumentNullException(nameof(safetyInspectionCheck));
            InitializeComponent();

            // Starts from the text already stored on the check, so earlier input shows up again in
            // the editor.
            this.BadgeHolderResponsibleText = safetyInspectionCheck.AdditionalRejectText;
            // Set after the text is loaded, so the bindings read the filled-in value when they
            // first resolve.
            base.BindingContext = this;
        }

        public bool IsExplanationTextFocused
        {
            get => this.isExplanationTextFocused;
            set
            {
                // Raises PropertyChanged only on a real change, so repeated focus events with the
                // same value trigger no updates.
                if (this.isExplanationTextFocused != value)
                {
                    this.isExplanationTextFocused = value;
                    OnPropertyChanged();
                }
            }
        }
        public bool IsNextButtonClicked
        {
            get => this.isNextButtonClicked;
            set
            {
                if (this.isNextButtonClicked != value)
                {
                    this.isNextButtonClicked = value;
                    OnPropertyChanged();
                }
            }
        }
        public string BadgeHolderResponsibleText
        {
            get => this.badgeHolderResponsibleText;
            set
            {
                // Unlike the two flags, this raises PropertyChanged on every set, even when the
                // value is unchanged.
                this.badgeHolderResponsibleText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Read straight from the check and never announced as changed, so bindings take the value
        /// when the binding context is set.
        /// </summary>
        public string LifeSavingRuleNumber => this.safetyInspectionCheck.LifeSavingRuleNumber;
        public string LifeSavingRuleTitle => this.safetyInspectionCheck.LifeSavingRuleTitle;

        /// <summary>
        /// Mirror the editor's focus into IsExplanationTextFocused so the XAML can react to it.
        /// </summary>
        private void ExplanationEditor_Focused(object sender, FocusEventArgs e) => IsExplanationTextFocused = true;
        private void ExplanationEditor_Unfocused(object sender, FocusEventArgs e) => IsExplanationTextFocused = false;

        private async void NextButton_OnClicked(object sender, EventArgs e)
        {
            // Copied back before navigating, so the next page gets the check with the latest text.
            this.safetyInspectionCheck.AdditionalRejectText = this.BadgeHolderResponsibleText;
            if (this.safetyInspectionCheck.IsEmployerResponsible)
            {
                await this.Navigation.PushAsync(new EmployeeInspectionEmployerResponsiblePage(this.safetyInspectionCheck));
            }
            else
            {
                await Navigation.PushAsync(new EmployeeInspectionCheckFinishPage(this.safetyInspectionCheck));
            }
        }
    }
}
