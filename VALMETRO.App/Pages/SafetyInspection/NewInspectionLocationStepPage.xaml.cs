/*
 * Code-behind for a location step that hands its view model to data binding, initializes it
 * whenever the page becomes active, and forwards next-button, list-tap and distance-picker events
 * to it. Tapping a nearby location toggles its flag and mirrors it into the view model's single
 * selected location.
 */
using VALMETRO.App.Controls;
using VALMETRO.App.ViewModels;
using VALMETRO.App.ViewModels.SafetyInspection;
using System;

using Xamarin.Forms;

namespace VALMETRO.App.Pages.SafetyInspection
{
    public partial class NewInspectionLocationStepPage : BaseContentPage
    {
        private NewInspectionLocationViewModel viewModel;
        public NewInspectionLocationStepPage(NewInspectionLocationViewModel viewModel)
        {
            InitializeComponent();

            // In design mode no view model is assigned, so the binding context stays unset.
            if (DesignMode.IsDesignModeEnabled) return;
            ViewModel = viewModel;
        }

        public NewInspectionLocationViewModel ViewModel
        {
            get => viewModel;
            set
            {
                SetProperty(ref viewModel, value);
                // Setting the property also sets the binding context, so assigning a new view
                // model rebinds the page.
                BindingContext = value;
            }
        }

        protected override async void OnAppearingActive()
        {
            base.OnAppearingActive();
            await ViewModel.InitializeAsync();
        }

        private async void OnClickNext(object sender, EventArgs e)
        {
            await ViewModel.TryNavigateToNextPageAsync();
        }

        private void OnNearByLocationTapped(object sender, Telerik.XamarinForms.DataControls.ListView.ItemTapEventArgs e)
        {
            NearByLocationViewModel selectedLocation =
                e.Item as NearByLocationViewModel;
            // A second tap on the same item clears its flag, and the next line then sets the view
            // model's selection to null.
            selectedLocation.IsSelected = !selectedLocation.IsSelected;
            ViewModel.SelectedNearByLocation = selectedLocation.IsSelected ? selectedLocation : null;
        }

        private async void OnDistanceSelectedIndexChanged(object sender, EventArgs e)
        {
            await ViewModel.UpdateDistanceAsync();
        }
    }
}
