/*
 * Displays a badge's status through a view model built from the given badge, and runs that view
 * model's beep-when-inactive check each time the page appears.
 */
using VALMETRO.Web.MobileApi.Models;
using VALMETRO.App.ViewModels;


namespace VALMETRO.App.Pages
{
    public partial class MyBadgeTabPage : BaseContentPage
    {
        public MyBadgeTabPage()
        {
            InitializeComponent();
        }

        public MyBadgeTabPage(BadgeModel badgeModel)
        {
            InitializeComponent();
            BindingContext = ViewModel = new BadgeStatusViewModel(badgeModel);
        }

        public BadgeStatusViewModel ViewModel { get; set; }


        //handle on appearing 
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The using block disposes StartBusy's result only after the awaited call completes or
            // throws.
            using (ViewModel.StartBusy())
            {
                await ViewModel.BeepWhenInactiveAsync();
            }
        }

    }
}
