/*
 * Shows the iDEAL payment step for an order that has been created. DayBadgePay supplies a view
 * model holding the order id and the payment redirect URL. When the page appears it sends the user
 * to that URL, either inside the embedded browser control or in the system browser, depending on
 * UseWebView.
 */
using VALMETRO.App.ViewModels.DayBadges;
using VALMETRO.Domain.Objects;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages.DayBadges
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DayBadgeOrderIdealCheckout : DayBadgePage
    {
        private readonly DayBadgeOrderIdealCheckoutViewModel viewModel;

        [System.ComponentModel.DesignOnly(true)]
        public DayBadgeOrderIdealCheckout()
        {
            this.InitializeComponent();
        }

        public DayBadgeOrderIdealCheckout(DayBadgeOrderIdealCheckoutViewModel viewModel)
        {
            this.InitializeComponent();
            this.viewModel = viewModel;
            this.BindingContext = viewModel;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // OnAppearing also runs when the user comes back from the system browser, so
            // HasRedirected keeps the redirect from starting more than once per view model.
            if (this.viewModel.HasRedirected == false)
            {
                this.viewModel.HasRedirected = true;

                if (this.viewModel.UseWebView)
                {
                    this.browser.Source = this.viewModel.PaymentRedirectUrl;
                }
                else
                {
                    await Browser.OpenAsync(this.viewModel.PaymentRedirectUrl.ToUri(), new BrowserLaunchOptions()
                    {
                        LaunchMode = BrowserLaunchMode.SystemPreferred,
                        TitleMode = BrowserTitleMode.Show,
                    });
                }
            }
        }

        private void OnNavigating(object sender, WebNavigatingEventArgs e)
        {
        }
    }
}
