/*
 * Lets the inspector pick a severity reason for a rejected life-saving rule check, decide whether
 * the employer is responsible, and move on to the next page. The page binds to itself and writes
 * its choices back into the InspectionCheckViewModel it was given, so the pages that follow share
 * that same object. Choosing the NVT reason forces employer responsibility. Next then goes to the
 * organization check page when the employer is responsible, and to the badge holder page
 * otherwise.
 */
using VALMETRO.App.Models.LifeSavingRulesRejectReasons;
using VALMETRO.App.ViewModels.SafetyInspection;
using VALMETRO.Domain;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.Xaml;
using Common = VALMETRO.Domain.Common;

namespace VALMETRO.App.Pages.SafetyInspection
{
    public partial class EmployeeInspectionCheckPage : BaseContentPage
    {
        private readonly InspectionCheckViewModel safetyInspectionCheck;
        /// <summary>
        /// The list shows the four reasons in this fixed order, and the same capitalized strings
        /// are stored as Explanation and compared against it when the page reopens.
        /// </summary>
        private readonly string[] rejectReasons = { Common.Low.Capitalize(), Common.Medium.Capitalize(), Common.High.Capitalize(), Common.NVT.Capitalize() };
        private int listViewHeight;
        private LifeSavingRulesRejectReason selectedLifeSavingRulesRejectReason;
        private bool isNextButtonClicked;
        private string rejectReason;
        private bool isEmployerResponsible;
        private EmployeeInspectionBadgeHolderResponsiblePage badgeHolderResponsiblePage;
        private OrganizationInspectionCheckPage organizationInspectionCheckPage;

        [DesignOnly(true)]
        public EmployeeInspectionCheckPage()
        {
            InitializeComponent();
        }

        public EmployeeInspectionCheckPage(InspectionCheckViewModel safetyInspectionCheck)
        {
            this.safetyInspectionCheck = safetyInspectionCheck ?? throw new ArgumentNullException(nameof(safetyInspectionCheck));
            InitializeComponent();
            if (!string.IsNullOrEmpty(this.safetyInspectionCheck.Explanation))
            {
                // Restores an earlier choice. If that choice was NVT, this also sets
                // IsEmployerResponsible to true, but the next line then overwrites the flag with
                // the model's saved value.
                RejectReason = this.safetyInspectionCheck.Explanation;
            }
            IsEmployerResponsible = this.safetyInspectionCheck.IsEmployerResponsible;
            // Marks the saved reason as selected by exact string match, so a row is highlighted
            // only when Explanation equals one of the capitalized labels; with no saved reason, no
            // row is selected.
            LifeSavingRulesRejectReasons = rejectReasons.Select(r => new LifeSavingRulesRejectReason { Reason = r, IsSelected = r == RejectReason }).ToList();
            // Example: four reasons give 4 * 60 = 240.
            ListViewHeight = rejectReasons.Count() * 60; // 60 = dichtheid van elke rij. 
            BindingContext = this;
        }

        public bool IsEmployerResponsible
        {
            get => isEmployerResponsible;
            set
            {
                isEmployerResponsible = value;
                if (!isEmployerResponsible) // ER not responsible so we reset text
                {
                    // Clears the text on the shared model itself, so this also runs from the
                    // constructor when the saved flag is false.
                    safetyInspectionCheck.OrganizationRejectText = null;
                }
                OnPropertyChanged(nameof(IsEmployerResponsible));
            }
        }

        public int ListViewHeight
        {
            get => listViewHeight;
            set
            {
                listViewHeight = value;
                OnPropertyChanged(nameof(ListViewHeight));
            }
        }

        public bool IsNextButtonClicked { get => isNextButtonClicked; set { if (isNextButtonClicked != value) { isNextButtonClicked = value; OnPropertyChanged(nameof(IsNextButtonClicked)); } } }

        public string LifeSavingRuleNumber => safetyInspectionCheck.LifeSavingRuleNumber;
        public System.Collections.Generic.List<LifeSavingRulesRejectReason> LifeSavingRulesRejectReasons { get; }
        public string LifeSavingRuleTitle => safetyInspectionCheck.LifeSavingRuleTitle;

        public string RejectReason
        {
            get => rejectReason;
            set
            {
                // Null, empty and unchanged values are ignored, so the Next button is enabled only
                // by a real new reason.
                if (value != rejectReason && !string.IsNullOrEmpty(value))
                {
                    rejectReason = value;
                    NextButton.IsEnabled = true;
                    OnPropertyChanged(nameof(RejectReason));
                }
                // This check runs even when the value did not change; choosing any other reason
                // leaves the flag as it was rather than resetting it.
                if (value == Common.NVT.Capitalize())
                {
                    IsEmployerResponsible = true;
                }
            }
        }

        public LifeSavingRulesRejectReason SelectedLifeSavingRulesRejectReason
        {
            get => selectedLifeSavingRulesRejectReason;
            set
            {
                selectedLifeSavingRulesRejectReason = value;
                // A null selection clears the field but keeps RejectReason and raises no change
                // notice.
                if (value != null)
                {
                    RejectReason = value.Reason;
                    OnPropertyChanged(nameof(SelectedLifeSavingRulesRejectReason));
                }
            }
        }

        /// <summary>
        /// Both callers pass safetyInspectionCheck itself, so Status and MediaItems are assigned to
        /// themselves, and only Explanation and the responsibility flag actually change.
        /// </summary>
        private void UpdateModel(InspectionCheckViewModel model)
        {
            safetyInspectionCheck.Status = model.Status;
            safetyInspectionCheck.Explanation = RejectReason;
            safetyInspectionCheck.MediaItems = model.MediaItems;
            safetyInspectionCheck.IsEmployerResponsible = IsEmployerResponsible;
        }

        private async Task NavigateToBadgeHolderResponsiblePageAsync(InspectionCheckViewModel model)
        {
            UpdateModel(model);
            // Created once and reused on later Next taps; the cached page keeps the model it was
            // first built with.
            badgeHolderResponsiblePage = badgeHolderResponsiblePage ?? new EmployeeInspectionBadgeHolderResponsiblePage(model);

            await Navigation.PushAsync(badgeHolderResponsiblePage, true);
        }
		private async Task NavigateToOrganizationInspectionCheckPageAsync(InspectionCheckViewModel model)
		{
			UpdateModel(model);
            // Cached the same way as the badge holder page.
            organizationInspectionCheckPage = organizationInspectionCheckPage ?? new OrganizationInspectionCheckPage(model);

			await Navigation.PushAsync(organizationInspectionCheckPage, true);
		}

		private async void NextButton_OnClicked(object sender, EventArgs e)
        {
            if (isEmployerResponsible)
            {
                await NavigateToOrganizationInspectionCheckPageAsync(safetyInspectionCheck);
            }
            else
            {
                await NavigateToBadgeHolderResponsiblePageAsync(safetyInspectionCheck);
            }
        }

        private void RejectReasons_ItemSelected(object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem is LifeSavingRulesRejectReason selectedReason)
            {
                // Keeps a single selection: every other reason is cleared before the chosen one is
                // marked.
                foreach (var m in LifeSavingRulesRejectReasons.Where(r => !r.Equals(selectedReason)))
                {
                    m.IsSelected = false;
                }
                selectedReason.IsSelected = true;
            }
        }
    }
}
