/*
 * Loads the contractor list when the page appears and binds to the page itself, so the picker, the
 * name entry and the location read and write the properties below. Starting sends the location and
 * either the typed name or the picked contractor's id. If there is neither, an alert stops it.
 * When the server answers with the new inspection, a timeline page for it is pushed. Every page
 * above the root that was on the stack before that push, this page included, is then removed, so
 * back from the timeline leads to the root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALMETRO.App.Resources;
using VALMETRO.Web.MobileApi.Models;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages.SafetyInspection
{
    /// <summary>
    /// The last step of a new inspection: an existing contractor, or the name of a new one, then
    /// the start. The inspection's timeline then takes the steps' place.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewInspectionContractorStepPage : BaseContentPage
    {
        private List<SafetyInspectionContractorListModel.Contractor> contractors;

        public NewInspectionContractorStepPage(ProjectLocationModel location)
        {
            Location = location;
            InitializeComponent();
            // The page is its own binding context, so the XAML binds straight to Location,
            // Contractors, SelectedContractor and NewContractor.
            BindingContext = this;
        }

        public ProjectLocationModel Location { get; }

        public List<SafetyInspectionContractorListModel.Contractor> Contractors
        {
            get => contractors;
            // Goes through SetProperty because the list arrives after the page has already bound
            // to it, and the picker has to see the late assignment.
            set => SetProperty(ref contractors, value);
        }

        public SafetyInspectionContractorListModel.Contractor SelectedContractor { get; set; }

        /// <summary>
        /// A typed name goes before a picked contractor.
        /// </summary>
        public string NewContractor { get; set; }

        protected override async void OnAppearingActive()
        {
            base.OnAppearingActive();
            // A loaded list is kept for later appearances. A failed load leaves it null, so the
            // next appearance tries again.
            if (Contractors != null)
            {
                return;
            }

            var response = await App.ApiService.GetSafetyInspectionContractorsAsync();
            if (response.HasContent)
            {
                Contractors = response.Content.Contractors;
            }
            else
            {
                await DisplayAlert(Alerts.ContractorAlertTitle, response.GetResponseError(), Buttons.AlertOk);
            }
        }

        private async void OnStartButtonClicked(object sender, EventArgs e)
        {
            await InvokeWhenIdleAsync(async () =>
            {
                // A name of only spaces does not count as new, so it falls back to the picked
                // contractor.
                bool isNew = !string.IsNullOrWhiteSpace(NewContractor);
                if (!isNew && SelectedContractor == null)
                {
                    await DisplayAlert(Alerts.ContractorAlertTitle, Alerts.ContractorSelectFail, Buttons.AlertOk);
                    return;
                }

                // A new contractor is sent with id 0 and its trimmed name. A picked one is sent
                // with its id and no name.
                var response = await App.ApiService.StartSafetyInspectionAsync(new StartSafetyInspectionModel
                {
                    Location = new LocationModel { LocationName = Location.LocationName, GeoLocationModel = Location.GeoLocation },
                    ContractorId = isNew ? 0 : SelectedContractor.ContractorId,
                    NewContractor = isNew ? NewContractor.Trim() : null,
                });
                if (!response.HasContent)
                {
                    await DisplayAlert(Alerts.SafetyInspectionAlertTitle, Alerts.StartSafetyInspectionFail, Buttons.AlertOk);
                    return;
                }

                // The steps leave the stack once the timeline shows, so back goes home.
                var steps = Navigation.NavigationStack.Skip(1).ToList();
                // The steps are collected before the push, so the timeline is not among the pages
                // removed after it.
                await Navigation.PushAsync(new TimelinePage(response.Content));
                foreach (var step in steps)
                {
                    (step as INavigationNotification)?.OnPageRemove();
                    Navigation.RemovePage(step);
                }
            }, StartButton);
        }
    }
}
