/*
 * Lists licences from a LicensesViewModel it creates itself, loading them again each time the page
 * appears.
 */
using VALMETRO.App.ViewModels;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages
{
    /// <summary>
    /// The third-party packages in the app, with their licences.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LicensesPage : BaseContentPage
    {
        public LicensesPage()
        {
            InitializeComponent();
            // The view model is created here, so the page needs no argument.
            BindingContext = new LicensesViewModel();
        }

        public LicensesViewModel ViewModel => BindingContext as LicensesViewModel;

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await this.ViewModel.LoadAsync();
        }
    }
}
