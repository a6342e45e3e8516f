using System;
using System.Linq;
using VALMETRO.App.ViewModels.WorkActivities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages.WorkActivities
{
    /// <summary>
    /// The map's locations as a list, searchable by name; a tapped location opens on the map.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityListPage : BaseContentPage
    {
        private readonly LocationActivitiesViewModel viewModel;

        public ActivityListPage(LocationActivitiesViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.BindingContext = viewModel;

            this.InitializeComponent();
        }

        private void SearchButton_Tapped(object sender, EventArgs e)
        {
            this.viewModel.ToggleSearchBoxCommand.Execute(null);

            // Closing the search box shows all locations again.
            if (!this.viewModel.IsSearchSelected)
            {
                this.SearchBox.Text = null;
            }
        }

        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var text = e.NewTextValue?.Trim();
            this.LocationsList.ItemsSource = string.IsNullOrEmpty(text)
                ? this.viewModel.FilteredLocations
                : this.viewModel.FilteredLocations.Where(l => l.LocationName.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        /// <summary>
        /// The location is selected and the map, back on top, moves to it.
        /// </summary>
        private async void LocationsList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            this.LocationsList.SelectedItem = null;
            if (e.Item is LocationActivityViewModel location)
            {
                await this.viewModel.SelectLocationAsync(location);
                await this.Navigation.PopAsync();
            }
        }
    }
}
