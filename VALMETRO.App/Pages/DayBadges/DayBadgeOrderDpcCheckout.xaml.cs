/*
 * Shows the result of a DPC checkout, binding to a view model that DayBadgePay fills with the new
 * order id. The parameterless constructor is for the designer only and sets no view model.
 */
using VALMETRO.App.ViewModels.DayBadges;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages.DayBadges
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DayBadgeOrderDpcCheckout : DayBadgePage
    {
        private readonly DayBadgeOrderDpcCheckoutViewModel viewModel;

        [System.ComponentModel.DesignOnly(true)]
        public DayBadgeOrderDpcCheckout()
        {
            this.InitializeComponent();
        }

        public DayBadgeOrderDpcCheckout(DayBadgeOrderDpcCheckoutViewModel viewModel)
        {
            this.InitializeComponent();
            this.viewModel = viewModel;
            this.BindingContext = viewModel;
        }
    }
}
