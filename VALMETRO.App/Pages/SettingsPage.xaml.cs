/*
 * Shows settings bound to a view model passed in at construction. The view model is refreshed each
 * time the page appears, and a button pushes a licenses page.
 */
namespace VALMETRO.App.Pages
{
    using System;
    using VALMETRO.App.ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : BaseContentPage
    {
        private SettingsViewModel viewModel;

        public SettingsPage(SettingsViewModel viewModel)
        {
            this.InitializeComponent();

            // In design mode the constructor stops after loading the XAML, so ViewModel and
            // BindingContext stay unset.
            if (DesignMode.IsDesignModeEnabled)
            {
                return;
            }

            ViewModel = viewModel;
        }

        public SettingsViewModel ViewModel
        {
            get => this.viewModel;
            set
            {
                this.SetProperty(ref this.viewModel, value, nameof(ViewModel));
                this.BindingContext = value;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // This also runs when returning from the pushed LicensesPage, so the settings are
            // reloaded then too.
            this.viewModel.Refresh();
        }

        private async void LicensesButton_Clicked(object sender, EventArgs e)
        {
            await this.Navigation.PushAsync(new LicensesPage());
        }
    }
}
