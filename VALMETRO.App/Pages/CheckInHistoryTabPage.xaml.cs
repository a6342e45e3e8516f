/*
 * Each time the tab appears, it loads its view model's data while that view model is marked busy.
 */
using VALMETRO.App.ViewModels;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages
{
    /// <summary>
    /// A tab with a badge's check-ins, fetched each time it shows.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckInHistoryTabPage : BaseContentPage
    {
        public CheckInHistoryTabPage()
        {
            InitializeComponent();
        }

        public CheckInHistoryViewModel ViewModel
        {
            get => BindingContext as CheckInHistoryViewModel;
            set => BindingContext = value;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The using block ends the busy scope whether LoadAsync finishes or throws.
            using (this.ViewModel.StartBusy())
            {
                await this.ViewModel.LoadAsync();
            }
        }
    }
}
