/*
 * Collects a day-badge order and takes the user on to payment. The constructor builds one
 * DayBadgeOrderViewModel, and the same object is passed to the person search, companion, VVF,
 * candidate-match and pay pages. Pressing the payment button runs a chain that stops at the first
 * failure: local editor validation, server-side order validation, a name search for existing
 * candidates, a payment-options fetch, and only then a push of DayBadgePay. Each failing step
 * shows its own alert or page before returning false.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using VALMETRO.App.Controls;
using VALMETRO.App.Services;
using VALMETRO.App.ViewModels.DayBadges;
using VALMETRO.Domain;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages.DayBadges
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DayBadgeOrder : DayBadgePage
    {
        /// <summary>
        /// Null when the page is built in the designer, because the constructor returns before
        /// creating it.
        /// </summary>
        private readonly DayBadgeOrderViewModel viewModel;

        public DayBadgeOrder()
        {
            this.InitializeComponent();

            if (DesignMode.IsDesignModeEnabled)
            {
                return;
            }

            this.viewModel = new DayBadgeOrderViewModel(new Web.MobileApi.Models.Orders.DayBadgeOrderModel(), DateTime.Now)
            {
                Location = this.App.Session.Location
            };

            this.viewModel.ClearDayBadgePerson();

            this.BindingContext = this.viewModel;

            // Focusing the companion entry pushes the companion selector page with the shared view
            // model.
            this.CompanionName.Entry.Focused += this.OnCompanionSelector;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The flag is reset before the editors are cleared, so error markers are removed once
            // per request and not on every later appearance.
            if (this.viewModel.ClearValidation)
            {
                this.viewModel.ClearValidation = false;
                ValidatingEditor.ClearErrors(this.MainForm);
            }
        }

        private async void OnPersonSearch(object sender, EventArgs e)
        {
            var page = new DayBadgePersonSearch(this.viewModel);
            await this.Navigation.PushAsync(page);
        }

        private async void OnCompanionSelector(object sender, EventArgs e)
        {
            var page = new DayBadgeCompanionSelector(this.viewModel);
            await this.Navigation.PushAsync(page);
        }

        private async void OnVvfSelector(object sender, EventArgs e)
        {
            var page = new DayBadgeVvfSelector(this.viewModel);
            await this.Navigation.PushAsync(page);
        }

        private async void OnToPaymentClicked(object sender, EventArgs e)
        {
            await this.InvokeWhenIdleAsync(async () =>
            {
                // Disposing the busy scope ends the busy state whether navigation returns true,
                // returns false or throws.
                using (this.viewModel.StartBusy())
                {
                    await this.NavigateToPayAsync();
                }
            });
        }

        /// <summary>
        /// Returns true only when the pay page was pushed; false means a step failed or the
        /// candidate-match page was shown instead.
        /// </summary>
        private async Task<bool> NavigateToPayAsync()
        {
            var valid = await this.ValidateAsync();
            if (!valid)
            {
                return false;
            }

            var paymentOptions = await this.GetPaymentMethodsAsync();
            if (paymentOptions == null)
            {
                return false;
            }

            // The order view model is handed on as the pay page's root, so checkout reads the same
            // entered data.
            var page = new DayBadgePay(viewModel, new DayBadgePayViewModel(paymentOptions));
            await this.Navigation.PushAsync(page);
            return true;
        }

        /// <summary>
        /// Returns null after showing the errors when the request fails; the caller treats null as
        /// a reason to stop.
        /// </summary>
        private async Task<Web.MobileApi.Models.Orders.PaymentOptionsModel> GetPaymentMethodsAsync()
        {
            var response = await this.App.ApiService.GetPaymentOptionsAsync();
            if (response.HasResponseErrors())
            {
                await this.DisplayResponseErrorsAsync(response);
                return null;
            }

            return response.Content;
        }

        /// <summary>
        /// The local editor check runs first, so no server call is made with a form that fails it;
        /// the candidate search runs last, after the server has accepted the order data.
        /// </summary>
        private async Task<bool> ValidateAsync()
        {
            var formValid = await this.ValidateFormAsync();
            if (!formValid)
            {
                return false;
            }

            var remoteValid = await this.ValidateOrderRemoteAsync();
            if (!remoteValid)
            {
                return false;
            }

            var matchesValid = await this.ValidateCandidateMatchesAsync();
            if (!matchesValid)
            {
                return false;
            }

            return true;
        }

        private async Task<bool> ValidateOrderRemoteAsync()
        {
            // Value throws InvalidOperationException if either date is unset; this call only runs
            // after the editor check has passed.
            var response = await this.App.ApiService.ValidateDayBadgeOrderAsync(
                this.viewModel.Location, this.viewModel.ProjectReference, this.viewModel.Initials, this.viewModel.FirstName, this.viewModel.LastNamePrefix, this.viewModel.LastName, this.viewModel.OrganizationName, this.viewModel.EmailAddress, this.viewModel.PhoneNumber,
                this.viewModel.PlaceOfBirth, this.viewModel.DateOfBirth.Value, this.viewModel.DateOfActivation.Value, this.viewModel.CompanionBadgeId, this.viewModel.CompanionName, this.viewModel.VvfBadgeId, this.viewModel.VvfName, this.viewModel.IsWeekend, this.viewModel.IsRestitutionCandidate,
                this.viewModel.SelectedUserId, this.viewModel.SelectedDayBadgeHolderId);

            if (response.HasResponseErrors())
            {
                await this.DisplayResponseErrorsAsync(response);
                return false;
            }

            var result = response.Content;
            // When the server answers but rejects the order, only the first entry of Errors is
            // shown.
            if (!result.Success)
            {
                var error = result.Errors.First();
                await this.DisplayResponseError(error);
                return false;
            }

            return true;
        }

        private async Task<bool> ValidateCandidateMatchesAsync()
        {
            // When HasMatchedCandidates is already true the name search is skipped and this step
            // passes.
            if (this.viewModel.HasMatchedCandidates)
            {
                return true;
            }

            var response = await this.App.ApiService.SearchDayBadgeCandidateByFullNameAsync(this.viewModel.Initials, this.viewModel.FirstName, this.viewModel.LastName);
            if (response.HasResponseErrors())
            {
                await this.DisplayResponseErrorsAsync(response);
                return false;
            }
            
            var result = response.Content;
            // Any hit stops the payment flow: the match page is pushed and false is returned, so
            // reaching payment takes another press of the button.
            if (!result.IsNullOrEmpty())
            {
                var server = this.App.Server;
                // This local viewModel is the search result model for the match page and shadows
                // the field name; the order view model is still reached as this.viewModel.
                var viewModel = new DayBadgeCandidateSearchViewModel()
                {
                    Result = new System.Collections.ObjectModel.ObservableCollection<DayBadgeCandidateViewModel>(result.Select(x => DayBadgeCandidateViewModel.Create(x, server)))
                };

                var page = new DayBadgeCandidateMatch(this.viewModel, viewModel);
                await this.Navigation.PushAsync(page);
                return false;
            }

            return true;
        }

        private async Task<bool> ValidateFormAsync()
        {
            var ok = ValidatingEditor.ValidateEditors(this.MainForm);
            if (!ok)
            {
                await this.DisplayAlert(VALMETRO.App.Resources.Alerts.DayBadgeAlertTitle, VALMETRO.App.Resources.ErrorMessages.InvalidDayBadgeOrderForm, VALMETRO.App.Resources.Buttons.AlertOk);
                return false;
            }

            return true;
        }
    }
}
