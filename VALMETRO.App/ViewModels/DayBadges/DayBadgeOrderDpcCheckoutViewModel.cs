/*
 * Holds the order id for a checkout screen and a back command that pops the navigation stack all
 * the way to its root page rather than one step back.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace VALMETRO.App.ViewModels.DayBadges
{
    public class DayBadgeOrderDpcCheckoutViewModel : BaseViewModel
    {
        private int orderId;

        public DayBadgeOrderDpcCheckoutViewModel()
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

        public Command BackCommand { get; }

        private async Task ExecuteBackCommandAsync()
        {
            await Navigation.PopToRootAsync();
        }
    }
}
