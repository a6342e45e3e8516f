/*
 * Holds bindable state for a payment checkout screen: the order id, the URL to redirect to for
 * payment, whether that redirect has happened and whether a web view is used. Each setter raises
 * its notification even when the value is unchanged. The back command returns to the root page of
 * the navigation stack.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace VALMETRO.App.ViewModels.DayBadges
{
    public class DayBadgeOrderIdealCheckoutViewModel : BaseViewModel
    {
        private int orderId;
        private bool hasRedirected;
        private string paymentRedirectUrl;
        /// <summary>
        /// Starts true, so a web view is used unless a caller turns it off.
        /// </summary>
        private bool useWebView = true;

        public DayBadgeOrderIdealCheckoutViewModel()
        {
            BackCommand = CreateIfNotBusyAsyncCommand(ExecuteBackCommandAsync);
        }

        public int OrderId
        {
            get => orderId;
            set
            {
                orderId = value;
                OnPropertyChanged(nameof(OrderId));
            }
        }

        public string PaymentRedirectUrl
        {
            get => paymentRedirectUrl;
            set
            {
                paymentRedirectUrl = value;
                OnPropertyChanged(nameof(PaymentRedirectUrl));
            }
        }

        public bool HasRedirected
        {
            get => hasRedirected;
            set
            {
                hasRedirected = value;
                OnPropertyChanged(nameof(HasRedirected));
            }
        }

        public bool UseWebView
        {
            get => useWebView;
            set
            {
                useWebView = value;
                OnPropertyChanged(nameof(UseWebView));
            }
        }

        public Command BackCommand { get; }
        
        private async Task ExecuteBackCommandAsync()
        {
            await Navigation.PopToRootAsync();
        }
    }
}
