/*
 * Asks for a companion's badge number and name check, validates them with the server and, on
 * success, writes the companion's badge details back into the parent order before closing. The
 * constructor seeds the form from values already on the order, so reopening the page shows the
 * previous entry. OK runs the search inside a busy scope and shows any model error once that scope
 * has ended.
 */
using VALMETRO.App.Controls;
using VALMETRO.App.Services;
using VALMETRO.App.ViewModels.DayBadges;
using VALMETRO.Domain;
using ImageCircle.Forms.Plugin.Abstractions;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;
using ZXing.QrCode;

namespace VALMETRO.App.Pages.DayBadges
{
    public partial class DayBadgeCompanionSelector : DayBadgePage
    {
        readonly DayBadgeOrderViewModel rootViewModel;
        readonly DayBadgeCompanionCandidateViewModel viewModel;

        #region Constructors
        [DesignOnly(true)]
        public DayBadgeCompanionSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// BadgeNumberStr is zero-padded to eight digits, so 1234 becomes "00001234"; a missing
        /// number leaves both badge fields null.
        /// </summary>
        public DayBadgeCompanionSelector(DayBadgeOrderViewModel rootViewModel)
        {
            InitializeComponent();
            this.rootViewModel = rootViewModel;
            viewModel = new DayBadgeCompanionCandidateViewModel
            {
                BadgeNumber = rootViewModel.CompanionBadgeNumber,
                BadgeNumberStr = rootViewModel.CompanionBadgeNumber?.ToString("D8"),
                BadgeNameCheck = rootViewModel.CompanionNameCheck
            };
            BindingContext = viewModel;            
        }
        #endregion

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Puts the cursor in the badge number entry as soon as the page appears.
            CompanionBadgeNumberStr.Focus();
        }

        async void OnOkClicked(object sender, EventArgs e)
        {
            await InvokeWhenIdleAsync(async () =>
            {
                using (viewModel.StartBusy())
                {
                    if (await SearchAsync())
                    {
                        await Navigation.PopAsync();
                    }
                }
                // This check runs after the busy scope is disposed, so the error dialog appears
                // only once the busy state has ended.
                if (viewModel.HasModelError)
                {
                    await DisplayResponseError(viewModel.ModelError);
                }
            });
        }

        /// <summary>
        /// Returns false without calling the server when local validation fails, and returns false
        /// with ModelError set when the server rejects the pair. BadgeNumber.Value is read only
        /// after Validate succeeds. Only a successful response updates the four companion fields on
        /// the order, and the server's values replace what the user typed.
        /// </summary>
        async Task<bool> SearchAsync()
        {
            if (!viewModel.Validate()) return false;

            var response = await App.ApiService.GetDayBadgeCompanionCandidateAsync(viewModel.BadgeNumber.Value, viewModel.BadgeNameCheck);
            viewModel.ModelError = response.GetResponseError();
            if (viewModel.HasModelError) return false;

            rootViewModel.CompanionBadgeNumber = response.Content.Result.BadgeNumber;
            rootViewModel.CompanionName = response.Content.Result.BadgeName;
            rootViewModel.CompanionBadgeId = response.Content.Result.BadgeId;
            rootViewModel.CompanionNameCheck = response.Content.Result.BadgeNameCheck;
            return true;
        }
    }
}
