/*
 * Lets the inspector edit the coaching-talk note for a scanned badge and save it to the server.
 * The constructor copies the note from the InspectionBadgeViewModel into a bound property. Save
 * writes the note back to that model and sends it to the API at the inspection scan address,
 * together with the badge id and the HadCoachingTalk flag. The page closes once the reply has
 * content.
 */
using VALMETRO.App.ViewModels.SafetyInspection;
using VALMETRO.Web.MobileApi.Models;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages.SafetyInspection
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmployeeInspectionCoachingTalk : BaseContentPage
    {
        private readonly InspectionBadgeViewModel employeeModel;
        private readonly Uri inspectionScanUrl;
        private bool isCoachingTalkFocused;
        private bool isNextButtonClicked;
        private string coachingTalkText;

        [DesignOnly(true)]
        public EmployeeInspectionCoachingTalk()
        {
            InitializeComponent();
        }

        public EmployeeInspectionCoachingTalk(InspectionBadgeViewModel employeeModel, Uri inspectionScanUrl)
        {
            this.employeeModel = employeeModel ?? throw new ArgumentNullException(nameof(employeeModel));
            InitializeComponent();
            this.employeeModel = employeeModel;
            // Uses the property so the editor receives a change notice for the prefilled text.
            this.CoachingTalkText = employeeModel.CoachingTalkText;
            BindingContext = this;
            this.inspectionScanUrl = inspectionScanUrl;
        }

        /// <summary>
        /// Set to true and false by the editor's focus events, and notifies only when the value
        /// changes.
        /// </summary>
        public bool IsCoachingTextFocused
        {
            get => isCoachingTalkFocused;
            set
            {
                if (isCoachingTalkFocused != value)
                {
                    isCoachingTalkFocused = value;
                    OnPropertyChanged(nameof(IsCoachingTextFocused));
                }
            }
        }

        public bool IsNextButtonClicked { get => isNextButtonClicked; set { if (isNextButtonClicked != value) { isNextButtonClicked = value; OnPropertyChanged(nameof(IsNextButtonClicked)); } } }

        public string CoachingTalkText
        {
            get => coachingTalkText;
            set
            {
                coachingTalkText = value;
                OnPropertyChanged(nameof(CoachingTalkText));
            }
        }

        private void CoachingTalkEditor_Focused(object sender, FocusEventArgs e)
        {
            IsCoachingTextFocused = true;
        }

        private void CoachingTalkEditor_Unfocused(object sender, FocusEventArgs e)
        {
            IsCoachingTextFocused = false;
        }

        private async void SaveButton_OnClicked(object sender, EventArgs e)
        {
            // The model is updated before the request, so it keeps the edited text even if the
            // save does not succeed.
            employeeModel.CoachingTalkText = coachingTalkText;
            
            var response = await App.ApiService.ProcessCoachingTalkAsync(inspectionScanUrl, new CoachingTalkModel(employeeModel.HadCoachingTalk, employeeModel.CoachingTalkText, employeeModel.Badge.BadgeId));
            // Without content the page stays open with the text kept, and no message is shown.
            if (response.HasContent)
            {
                await Navigation.PopAsync();
            }
        }
    }
}
