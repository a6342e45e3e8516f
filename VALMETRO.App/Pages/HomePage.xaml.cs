using VALMETRO.App.ViewModels;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages
{
    /// <summary>
    /// The start page after login: a tile for each job the user may do.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : BaseContentPage
    {
        public HomePage()
        {
            InitializeComponent();
            BindingContext = new HomeViewModel(App);
        }

        public HomeViewModel ViewModel => BindingContext as HomeViewModel;

        protected override async void OnAppearingActive()
        {
            base.OnAppearingActive();
            await this.ViewModel.RefreshAsync();
        }
    }
}
