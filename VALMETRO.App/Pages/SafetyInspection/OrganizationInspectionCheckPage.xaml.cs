/*
 * Lets the user pick one of three severity levels (low, medium, high) as the employer explanation
 * for a rejected life-saving rule, then moves on to the badge-holder-responsible page. The page is
 * its own binding context. The constructor seeds the reason from the view model's saved
 * explanation and marks the matching list entry. Choosing an entry sets RejectReason, which
 * enables the Next button. Next copies the reason back into the view model and then pushes the
 * next page, which is built on the first press and reused after that.
 */
using VALMETRO.App.Controls;
using VALMETRO.App.Models.LifeSavingRulesRejectReasons;
using VALMETRO.App.ViewModels.SafetyInspection;
using VALMETRO.Domain;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages.SafetyInspection
{
    public partial class OrganizationInspectionCheckPage : BaseContentPage
    {
        private readonly InspectionCheckViewModel safetyInspectionCheck;
        private int listViewHeight;
        private LifeSavingRulesRejectReason selectedLifeSavingRulesRejectReason;
        private bool isNextButtonClicked;
        private string rejectReason;

        private EmployeeInspectionBadgeHolderResponsiblePage badgeHolderResponsiblePage;

        /// <summary>
        /// These strings are both shown in the list and saved as the explanation. A saved
        /// explanation marks an entry only if it equals one of them exactly, since the match uses
        /// ordinal string ==.
        /// </summary>
        private readonly string[] rejectReasons = { Domain.Common.Low.Capitalize(), Domain.Common.Medium.Capitalize(), Domain.Common.High.Capitalize() };

        [DesignOnly(true)]
        public OrganizationInspectionCheckPage()
        {
            InitializeComponent();
        }

        public OrganizationInspectionCheckPage(InspectionCheckViewModel safetyInspectionCheck)
        {
            // The null check comes before InitializeComponent, so a missing view model throws
            // before any controls or bindings exist.
            this.safetyInspectionCheck = safetyInspectionCheck ?? throw new ArgumentNullException(nameof(safetyInspectionCheck));
            InitializeComponent();
            if (!String.IsNullOrEmpty(this.safetyInspectionCheck.EmployerExplanation))
            {
                // This goes through the property rather than the field so that a saved explanation
                // also enables NextButton. That is why it must run after InitializeComponent,
                // which creates NextButton.
                RejectReason = this.safetyInspectionCheck.EmployerExplanation;
            }

            // The list is built once. For example, a saved "Medium" gives IsSelected false, true,
            // false, and with no saved reason all three are false.
            LifeSavingRulesRejectReasons = rejectReasons.Select(
                r => new LifeSavingRulesRejectReason
                {
                    Reason = r,
                    IsSelected = r == RejectReason
                }).ToList();

            // With three reasons at 60 each, the list height is 180.
            ListViewHeight = rejectReasons.Count() * 60;
            // The binding context is set last, so the bound list, height and reason are already in
            // place when bindings first read them.
            BindingContext = this;
        }

        public int ListViewHeight
        {
            get => listViewHeight;
            set
            {
                listViewHeight = value;
                // This raises a change on every set, even when the value is the same, unlike
                // IsNextButtonClicked.
                OnPropertyChanged();
            }
        }

        public bool IsNextButtonClicked
        {
            get => isNextButtonClicked;
            set
            {
                if (isNextButtonClicked != value)
                {
                    isNextButtonClicked = value;
                    OnPropertyChanged();
                }
            }
        }

        public string LifeSavingRuleNumber => safetyInspectionCheck.LifeSavingRuleNumber;

        public List<LifeSavingRulesRejectReason> LifeSavingRulesRejectReasons { get; }

        public string LifeSavingRuleTitle => safetyInspectionCheck.LifeSavingRuleTitle;

        public string RejectReason
        {
            get => rejectReason;
            set
            {
                // A null, empty or unchanged value is ignored. Once a reason is chosen it can't be
                // cleared here, and nothing here disables the button again.
                if (value != rejectReason && !String.IsNullOrEmpty(value))
                {
                    rejectReason = value;
                    NextButton.IsEnabled = true;
                    OnPropertyChanged();
                }
            }
        }

        public LifeSavingRulesRejectReason SelectedLifeSavingRulesRejectReason
        {
            get => selectedLifeSavingRulesRejectReason;
            set
            {
                selectedLifeSavingRulesRejectReason = value;
                // Clearing the selection to null keeps the previous RejectReason and raises no
                // change.
                if (value != null)
                {
                    RejectReason = value.Reason;
                    OnPropertyChanged();
                }
            }
        }

        private void UpdateModel(InspectionCheckViewModel model)
        {
            // This writes to the page's own view model field. The only caller passes that same
            // instance.
            safetyInspectionCheck.EmployerExplanation = this.RejectReason;
        }

        private async Task NavigateToBadgeHolderResponsiblePageAsync(InspectionCheckViewModel model)
        {
            UpdateModel(model);
            // Because the page is reused, pressing Next again after going back pushes the same
            // page with its earlier state.
            if (badgeHolderResponsiblePage == null)
            {
                badgeHolderResponsiblePage = new EmployeeInspectionBadgeHolderResponsiblePage(model);
            }
            await Navigation.PushAsync(badgeHolderResponsiblePage, true);
        }

        private async void NextButton_OnClicked(object sender, EventArgs e)
        {
            await NavigateToBadgeHolderResponsiblePageAsync(safetyInspectionCheck);
        }

        private void RejectReasons_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var selectedReason = (LifeSavingRulesRejectReason)e.SelectedItem;
            if (selectedReason != null)
            {
                // All other entries are cleared before the chosen one is set, so after a non-null
                // selection exactly one entry is flagged.
                foreach (var m in LifeSavingRulesRejectReasons.Where(r => !r.Equals(selectedReason)))
                {
                    m.IsSelected = false;
                }
                selectedReason.IsSelected = true;
            }
        }
    }
}
