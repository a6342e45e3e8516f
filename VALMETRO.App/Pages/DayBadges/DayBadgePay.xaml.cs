/*
 * Second step of the day-badge order: the user picks DPC or iDEAL and pays. The page holds the
 * order view model from DayBadgeOrder and its own pay view model. Pressing Pay validates the form,
 * then sends every order field to the checkout API call for the selected method. On success the
 * pay page is replaced on the navigation stack by a DPC or iDEAL checkout page; on API errors a
 * failure event is logged and the errors are shown.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using VALMETRO.App.Controls;
using VALMETRO.App.ViewModels.DayBadges;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages.DayBadges
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DayBadgePay : DayBadgePage
    {
        /// <summary>
        /// Order data entered on the DayBadgeOrder page; here it is only read, as the source of the
        /// checkout request.
        /// </summary>
        readonly DayBadgeOrderViewModel rootViewModel;
        readonly DayBadgePayViewModel viewModel;

        [System.ComponentModel.DesignOnly(true)]
        public DayBadgePay()
        {
            this.InitializeComponent();
        }

        public DayBadgePay(DayBadgeOrderViewModel rootViewModel, DayBadgePayViewModel viewModel)
        {
            this.rootViewModel = rootViewModel;
            this.viewModel = viewModel;
            this.BindingContext = this.viewModel;

            this.InitializeComponent();
        }

        private async void OnPayClicked(object sender, EventArgs e)
        {
            await this.InvokeWhenIdleAsync(async () =>
            {
                // Disposing the busy scope ends the busy state even if checkout throws.
                using (this.viewModel.StartBusy())
                {
                    await this.CreateDayBadgeOrderAsync();
                }
            }, this.PayButton);
        }

        private async Task CreateDayBadgeOrderAsync()
        {
            var valid = await this.ValidateFormAsync();
            if (!valid)
            {
                return;
            }

            // If DPC is not selected, iDEAL is used.
            if (this.viewModel.IsDpcPaymentSelected)
            {
                await this.CheckoutByDpcAsync();
            }
            else
            {
                await this.CheckoutByIdealAsync();
            }
        }

        private async Task CheckoutByIdealAsync()
        {
            // Unlike the DPC call, this one also sends the PaymentReference from the pay view
            // model.
            var response = await this.App.ApiService.CheckoutDayBadgeOrderByIdealAsync(
                this.rootViewModel.Location, this.rootViewModel.ProjectReference, this.rootViewModel.Initials, this.rootViewModel.FirstName, this.rootViewModel.LastNamePrefix, this.rootViewModel.LastName, this.rootViewModel.OrganizationName, this.rootViewModel.EmailAddress, this.rootViewModel.PhoneNumber,
                this.rootViewModel.PlaceOfBirth, this.rootViewModel.DateOfBirth.Value, this.rootViewModel.DateOfActivation.Value, this.rootViewModel.CompanionBadgeId, this.rootViewModel.CompanionName, this.rootViewModel.VvfBadgeId, this.rootViewModel.VvfName, this.rootViewModel.IsWeekend, this.rootViewModel.IsRestitutionCandidate,
                this.rootViewModel.SelectedUserId, this.rootViewModel.SelectedDayBadgeHolderId, this.viewModel.PaymentReference);
            
            // Without response errors, both an order id and a non-empty redirect URL are required
            // to continue; a response lacking either leaves the user on this page with no message.
            if (response.HasResponseErrors())
            {
                var loggingService = this.GetLoggingService();
                loggingService.LogEvent("daybadge-order", "payment-ideal-failed");

                await this.DisplayResponseErrorsAsync(response);
            }
            else if (response.Content.OrderId.HasValue && !string.IsNullOrEmpty(response.Content.PaymentRedirectUrl))
            {
                var loggingService = this.GetLoggingService();
                loggingService.LogEvent("daybadge-order", "payment-ideal-started");

                var viewModel = new DayBadgeOrderIdealCheckoutViewModel()
                {
                    OrderId = response.Content.OrderId.Value,
                    PaymentRedirectUrl = response.Content.PaymentRedirectUrl
                };

                var page = new DayBadgeOrderIdealCheckout(viewModel);
                // The checkout page is inserted below this one and this page is then popped, so
                // the user lands on checkout and a back step skips the order and pay pages.
                this.UpdateNavigationStack(page);
                await this.Navigation.PopAsync();
            }
        }

        private async Task CheckoutByDpcAsync()
        {
            var response = await this.App.ApiService.CheckoutDayBadgeOrderByDpcAsync(
                this.rootViewModel.Location, this.rootViewModel.ProjectReference, this.rootViewModel.Initials, this.rootViewModel.FirstName, this.rootViewModel.LastNamePrefix, this.rootViewModel.LastName, this.rootViewModel.OrganizationName, this.rootViewModel.EmailAddress, this.rootViewModel.PhoneNumber,
                this.rootViewModel.PlaceOfBirth, this.rootViewModel.DateOfBirth.Value, this.rootViewModel.DateOfActivation.Value, this.rootViewModel.CompanionBadgeId, this.rootViewModel.CompanionName, this.rootViewModel.VvfBadgeId, this.rootViewModel.VvfName, this.rootViewModel.IsWeekend, this.rootViewModel.IsRestitutionCandidate,
                this.rootViewModel.SelectedUserId, this.rootViewModel.SelectedDayBadgeHolderId);

            if (response.HasResponseErrors())
            {
                var loggingService = this.GetLoggingService();
                loggingService.LogEvent("daybadge-order", "payment-dpc-failed");

                await this.DisplayResponseErrorsAsync(response);
            }
            else if (response.Content.OrderId.HasValue)
            {
                // The DPC path checks only the order id, since its checkout page takes no redirect
                // URL.
                var loggingService = this.GetLoggingService();
                loggingService.LogEvent("daybadge-order", "payment-dpc-success");

                var viewModel = new DayBadgeOrderDpcCheckoutViewModel()
                {
                    OrderId = response.Content.OrderId.Value
                };

                var page = new DayBadgeOrderDpcCheckout(viewModel);
                this.UpdateNavigationStack(page);
                await this.Navigation.PopAsync();
            }
        }

        /// <summary>
        /// Removes every page between the root and this page, then inserts the given page just
        /// below this one. Example: the stack [Root, Order, Pay] has count 3, so Order at index 1
        /// is removed, giving [Root, Pay]; inserting gives [Root, Checkout, Pay], and the caller's
        /// PopAsync leaves [Root, Checkout]. With [Root, Order, Search, Pay], two passes remove
        /// Search and then Order.
        /// </summary>
        private void UpdateNavigationStack(Xamarin.Forms.Page page)
        {
            while (this.Navigation.NavigationStack.Count() > 2)
            {
                var prevPage = this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 2];
                this.Navigation.RemovePage(prevPage);
            }

            this.Navigation.InsertPageBefore(page, this);
        }

        private void OnDpcPaymentOptionTapped(object sender, EventArgs args)
        {
            this.viewModel.SelectDpcPayment();
        }

        private void OnIdealPaymentOptionTapped(object sender, EventArgs args)
        {
            this.viewModel.SelectIdealPayment();
        }

        private async Task<bool> ValidateFormAsync()
        {
            // Validates the editors on this page's form only; the order form was checked before
            // this page was pushed.
            var ok = ValidatingEditor.ValidateEditors(this.MainForm);
            if (!ok)
            {
                await this.DisplayAlert(this.Title, VALMETRO.App.Resources.ErrorMessages.InvalidDayBadgePayForm, VALMETRO.App.Resources.Buttons.AlertOk);
                return false;
            }

            return true;
        }
    }
}
