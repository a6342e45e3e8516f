/*
 * Builds a NewInspectionViewModel from App, binds the page to it, and awaits its InitializeAsync
 * each time the page becomes active.
 */
using VALMETRO.App.ViewModels.SafetyInspection;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages.SafetyInspection
{
    //This page handles starting new inspections for safety inspectors
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewInspectionStartPage : BaseContentPage
    {
         public NewInspectionStartPage()
        {
            InitializeComponent();

            // In the designer the page stops after loading its XAML, so ViewModel and
            // BindingContext are never set.
            if (DesignMode.IsDesignModeEnabled)
                return;

            ViewModel = new NewInspectionViewModel(App);
            BindingContext = ViewModel;
        }

        NewInspectionViewModel ViewModel { get; set; }

        protected override async void OnAppearingActive()
        {
            // The base handling runs before the view model starts initializing.
            base.OnAppearingActive();
            await ViewModel.InitializeAsync();
        }
    }
}
