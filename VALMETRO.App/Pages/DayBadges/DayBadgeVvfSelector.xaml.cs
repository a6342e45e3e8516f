/*
 * Xamarin.Forms page for entering a VVF badge number and name check, prefilled from the shared
 * order view model. On OK the entries are validated and looked up through the API. On success the
 * server's badge data is copied into the order view model and the page pops; an API error is kept
 * in `ModelError` and shown in an alert.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using VALMETRO.App.ViewModels.DayBadges;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages.DayBadges
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DayBadgeVvfSelector : DayBadgePage
    {

        private readonly DayBadgeOrderViewModel rootViewModel;
        private readonly DayBadgeVvfCandidateViewModel viewModel;

        [DesignOnly(true)]
        public DayBadgeVvfSelector()
        {
            InitializeComponent();
        }

        public DayBadgeVvfSelector(DayBadgeOrderViewModel rootViewModel)
        {
            InitializeComponent();
            this.rootViewModel = rootViewModel;
            // The number is shown as eight digits with leading zeros, so 1234 becomes "00001234";
            // with no number the string stays null.
            this.viewModel = new DayBadgeVvfCandidateViewModel()
            {
                BadgeNumber = rootViewModel.VvfBadgeNumber,
                BadgeNumberStr = rootViewModel.VvfBadgeNumber?.ToString("D8"),
                BadgeNameCheck = rootViewModel.VvfNameCheck
            };
            this.BindingContext = viewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            this.VvfBadgeNumberStr.Focus();
        }

        private async void OnOkClicked(object sender, EventArgs e)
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
                // Runs after the busy scope is disposed and shows any error left by `SearchAsync`.
                if (viewModel.HasModelError)
                {
                    await DisplayResponseError(viewModel.ModelError);
                }
            });
        }

        private async Task<bool> SearchAsync()
        {
            // A failed validation returns before the API call and leaves `ModelError` unchanged.
            if (!viewModel.Validate())
            {
                return false;
            }
            var response = await this.App.ApiService.GetDayBadgeVvfCandidateAsync(viewModel.BadgeNumber.Value, viewModel.BadgeNameCheck);
            // Assigned on every call that reaches the API, replacing any earlier error.
            viewModel.ModelError = response.GetResponseError();   
            if (viewModel.HasModelError)
            {
                return false;
            }
            // The order view model takes the server's values, not the typed entries, including the
            // badge id that the form does not supply.
            this.rootViewModel.VvfBadgeNumber = response.Content.Result.BadgeNumber;
            this.rootViewModel.VvfName = response.Content.Result.BadgeName;
            this.rootViewModel.VvfBadgeId = response.Content.Result.BadgeId;
            this.rootViewModel.VvfNameCheck = response.Content.Result.BadgeNameCheck;
            return true;
        }
    }
}
