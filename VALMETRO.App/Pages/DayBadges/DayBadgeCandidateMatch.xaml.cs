/*
 * Lets the user pick one of the searched day-badge candidates, or skip, and then fills in the
 * person on the parent order before returning to the previous page. A list tap and the skip button
 * both lead into NavigateConfirmAsync, which runs its work through InvokeWhenIdleAsync inside a
 * busy scope. It fetches either a day-badge holder or an employee from the API and copies the
 * result into the shared order view model. The page closes only when that lookup succeeds or no
 * lookup is needed.
 */
using VALMETRO.App.Controls;
using VALMETRO.App.Services;
using VALMETRO.App.ViewModels.DayBadges;
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models.Orders;
using ImageCircle.Forms.Plugin.Abstractions;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages.DayBadges
{
    public partial class DayBadgeCandidateMatch : DayBadgePage
    {
        /// <summary>
        /// Parent order state shared with the page that pushed this one; a successful match writes
        /// the chosen person and the matched flag into it.
        /// </summary>
        readonly DayBadgeOrderViewModel rootViewModel;
        /// <summary>
        /// Holds the search results and the selection, and serves as the page's binding context.
        /// </summary>
        readonly DayBadgeCandidateSearchViewModel viewModel;


        #region Constructors
        /// <summary>
        /// Leaves both view models unset, so it suits only the designer; the handlers below rely on
        /// the second constructor.
        /// </summary>
        [DesignOnly(true)]
        public DayBadgeCandidateMatch()
        {
            InitializeComponent();
        }

        public DayBadgeCandidateMatch(DayBadgeOrderViewModel rootViewModel, DayBadgeCandidateSearchViewModel viewModel)
        {
            InitializeComponent();
            this.rootViewModel = rootViewModel;
            this.viewModel = viewModel;
            BindingContext = this.viewModel;

        }
        #endregion

        /// <summary>
        /// Builds each candidate row in code: a 75-unit photo column, a 5-unit gap, then a star
        /// column that takes the remaining width. The photo spans rows 0 and 1, while Name,
        /// InfoPerson and InfoDayBadge stack in rows 0, 1 and 2 of the text column; no row
        /// definitions are added, so the grid supplies the rows.
        /// </summary>
        static DataTemplate CreateCandidateItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(75) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var photo = new CircleImage
                {
                    WidthRequest = 72,
                    Aspect = Aspect.AspectFit
                };
                photo.SetBinding(Image.SourceProperty, "PhotoUrl");
                Grid.SetRow(photo, 0);
                Grid.SetColumn(photo, 0);
                Grid.SetRowSpan(photo, 2);
                grid.Children.Add(photo);

                var name = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.Black,
                    VerticalOptions = LayoutOptions.Center
                };
                name.SetBinding(Label.TextProperty, "Name");
                Grid.SetRow(name, 0);
                Grid.SetColumn(name, 2);
                grid.Children.Add(name);

                var infoPerson = new Label
                {
                    FontAttributes = FontAttributes.Italic,
                    TextColor = Color.Gray
                };
                infoPerson.SetBinding(Label.TextProperty, "InfoPerson");
                Grid.SetRow(infoPerson, 1);
                Grid.SetColumn(infoPerson, 2);
                grid.Children.Add(infoPerson);

                var infoDayBadge = new Label
                {
                    FontAttributes = FontAttributes.Italic,
                    TextColor = Color.Gray
                };
                infoDayBadge.SetBinding(Label.TextProperty, "InfoDayBadge");
                Grid.SetRow(infoDayBadge, 2);
                Grid.SetColumn(infoDayBadge, 2);
                grid.Children.Add(infoDayBadge);

                return new ViewCell { View = grid };
            });
        }

        async void OnSkipCandidateClicked(object sender, EventArgs e)
        {
            // Passing null skips any lookup, so the order is still marked as matched and the page
            // closes.
            await NavigateConfirmAsync(null);
        }

        async void OnItemSelected(object sender, ItemTappedEventArgs e)
        {
            // Takes the candidate from the view model's SelectedItem wrapper; its Item is the
            // model that decides which lookup runs.
            await NavigateConfirmAsync(viewModel.SelectedItem.Item);
        }

        async Task NavigateConfirmAsync(DayBadgeCandidateModel candidate)
        {
            await InvokeWhenIdleAsync(async () =>
            {
                using (viewModel.StartBusy())
                {
                    var ok = true;
                    // A holder id takes precedence over a user id. A candidate with neither id,
                    // like a skipped one, keeps ok true and closes the page without a server call.
                    if (candidate?.DayBadgeHolderId != null)
                    {
                        ok = await ProcessDayBadgeHolderAsync(candidate.DayBadgeHolderId.Value);
                    }
                    else if (candidate?.UserId != null)
                    {
                        ok = await ProcessUserAsync(candidate.UserId.Value);
                    }
                    // After a failed lookup the page stays open, so the user can pick again or
                    // skip.
                    if (ok)
                    {
                        rootViewModel.HasMatchedCandidates = true;
                        await Navigation.PopAsync();
                    }
                }
            });
        }

        /// <summary>
        /// Loads the existing day-badge holder and copies it into the order. Returns false both on
        /// API errors, which are shown to the user, and on an empty body, which shows nothing.
        /// </summary>
        async Task<bool> ProcessDayBadgeHolderAsync(int dayBadgeHolderId)
        {
            var response = await App.ApiService.GetDayBadgeHolderAsync(dayBadgeHolderId);
            if (response.HasResponseErrors())
            {
                await DisplayResponseErrorsAsync(response);
            }
            else if (response.Content != null)
            {
                rootViewModel.SetDayBadgePerson(response.Content);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same flow as the holder lookup but for an employee, testing HasContent instead of a null
        /// Content.
        /// </summary>
        async Task<bool> ProcessUserAsync(int userId)
        {
            var response = await App.ApiService.GetEmployeeAsync(userId);
            if (response.HasResponseErrors())
            {
                await DisplayResponseErrorsAsync(response);
            }
            else if (response.HasContent)
            {
                rootViewModel.SetDayBadgePerson(response.Content);
                return true;
            }
            return false;
        }
    }


}
