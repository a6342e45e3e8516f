/*
 * Xamarin.Forms page where an operator finds a person for a day badge order and hands the choice
 * back through the shared order view model. A search needs text of at least three characters; the
 * API results become candidate view models in `Result`. Tapping a candidate either refuses it with
 * an alert, or loads the badge holder or employee record into the order view model, or clears the
 * person when the candidate has neither id. The page pops only when that step succeeds, so a
 * failed lookup leaves the operator on the list.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using VALMETRO.App.ViewModels.DayBadges;
using VALMETRO.Web.MobileApi.Models.Orders;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages.DayBadges
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DayBadgePersonSearch : DayBadgePage
    {

        /// <summary>
        /// Order view model shared with the calling page; the selected person is written here so it
        /// outlives this page once it is popped.
        /// </summary>
        private readonly DayBadgeOrderViewModel rootViewModel;
        private readonly DayBadgeCreateViewModel viewModel;

        /// <summary>
        /// Only builds the XAML: both view model fields stay null and no BindingContext is set.
        /// </summary>
        [DesignOnly(true)]
        public DayBadgePersonSearch()
        {
            InitializeComponent();
        }

        public DayBadgePersonSearch(DayBadgeOrderViewModel rootViewModel)
        {
            InitializeComponent();
            this.rootViewModel = rootViewModel;
            this.viewModel = new DayBadgeCreateViewModel(this.rootViewModel);
            this.BindingContext = viewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Focus is set on every appearance, including a return from another page.
            this.SearchEditor.Focus();
        }

        private async void OnSearchRequest(object sender, EventArgs e)
        {
            await InvokeWhenIdleAsync(async () =>
            {
                // The busy scope is disposed when the block exits, even if the search throws.
                using (viewModel.StartBusy())
                {
                    await SearchAsync();
                }
            });
        }

        private async void OnItemSelected(object sender, ItemTappedEventArgs e)
        {
            // With no selection the candidate is null, so the first check fails, both id checks
            // fail, the person is cleared and the page pops.
            await NavigateToOrderAsync(viewModel.SelectedItem?.Item);
        }

        private async Task SearchAsync()
        {
            // Validation runs first so an invalid filter never reaches the API.
            if (!(await IsValidSearchFilterAsync()))
            {
                return;
            }
            var response = await this.App.ApiService.SearchDayBadgeCandidatesAsync(viewModel.SearchText);
            // On errors `Result` keeps the previous search's list.
            if (response.HasResponseErrors())
            {
                await this.DisplayResponseErrorsAsync(response);
                return;
            }
            // prepare environment for view model
            var server = this.App.Server;
            // The server is read once and passed to every candidate; the new collection replaces
            // `Result` as a whole.
            viewModel.Result = new System.Collections.ObjectModel.ObservableCollection<DayBadgeCandidateViewModel>(response.Content.Select(
                x => DayBadgeCandidateViewModel.Create(x, server))
            );
        }

        private async Task NavigateToOrderAsync(DayBadgeCandidateModel candidate)
        {
            await InvokeWhenIdleAsync(async () =>
            {
                using (viewModel.StartBusy())
                {
                    // A refused candidate only gets an alert; the page stays open for another
                    // choice.
                    if (candidate != null && !candidate.CanHaveDayBadge)
                    {
                        await DisplayAlert(
                            Alerts.DayBadgeAlertTitle,
                            ErrorMessages.DayBadgeNotAllowedForPerson,
                            Buttons.AlertOk);
                    }
                    else
                    {
                        bool canUsePerson = true;
                        // special handling for badge holder
                        if (candidate?.DayBadgeHolderId != null)
                        {
                            canUsePerson = await ProcessBadgeHolderAsync(candidate.DayBadgeHolderId.Value);
                        }
                        else if (candidate?.UserId != null)
                        {
                            canUsePerson = await ProcessUserAsync(candidate.UserId.Value);
                        }
                        else
                        {
                            // skip user info, let the operator create the new badge
                            rootViewModel.ClearDayBadgePerson();
                        }
                        // A failed holder or employee lookup returns false, so the page stays open
                        // after its errors are shown.
                        if (canUsePerson)
                        {
                            await Navigation.PopAsync();
                        }
                    }
                }
            });
        }

        private async Task<bool> ProcessBadgeHolderAsync(int dayBadgeHolderId)
        {
            var holderResponse = await this.App.ApiService.GetDayBadgeHolderAsync(dayBadgeHolderId);
            if (holderResponse.HasResponseErrors())
            {
                await this.DisplayResponseErrorsAsync(holderResponse);
                return false;
            }
            this.rootViewModel.SetDayBadgePerson(holderResponse.Content);
            return true; // signal to pop this page
        }

        private async Task<bool> ProcessUserAsync(int userId)
        {
            // load user's info to verify it
            var userResponse = await this.App.ApiService.GetEmployeeAsync(userId);
            if (userResponse.HasResponseErrors())
            {
                await this.DisplayResponseErrorsAsync(userResponse);
                return false;
            }
            rootViewModel.SetDayBadgePerson(userResponse.Content);
            return true; // signal to pop this page
        }


        private async Task<bool> IsValidSearchFilterAsync()
        {
            // "ab" and "   " are rejected and "abc" passes; the length counts spaces, so " ab"
            // also passes.
            if (string.IsNullOrWhiteSpace(viewModel.SearchText) || viewModel.SearchText.Length < 3)
            {
                await DisplayAlert(Alerts.DayBadgeAlertTitle, ErrorMessages.InvalidSearchPersonField, Buttons.AlertOk);
                return false;
            }
            return true;
        }
    }
}
