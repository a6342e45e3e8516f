/*
 * Chooses the location for a new inspection. InitializeAsync runs once: it gets the device
 * position and then loads the locations within SelectedDistance of it. UpdateDistanceAsync repeats
 * the search when the distance changes, rebuilds the list and clears the selection.
 * TryNavigateToNextPageAsync takes a selected near-by location first, otherwise builds one from
 * the typed name, and moves on to the contractor step.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using VALMETRO.App.Models;
using VALMETRO.App.Pages.SafetyInspection;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;
using Xamarin.Forms;

namespace VALMETRO.App.ViewModels.SafetyInspection
{
    /// <summary>
    /// The location of a new inspection: typed, scanned, or picked from the locations near the
    /// device within the chosen distance.
    /// </summary>
    public class NewInspectionLocationViewModel : BaseViewModel
    {
        private bool isInitialized;
        private string location;
        /// <summary>
        /// Starts at the request's default radius, which the page may show as selected.
        /// </summary>
        private int selectedDistance = NearByLocationRequest.DefaultMaxDistanceInMeters;
        private GeoLocation position;

        public bool IsInitialized
        {
            get => this.isInitialized;
            private set => SetProperty(ref this.isInitialized, value);
        }

        public string Location
        {
            get => this.location;
            set => SetProperty(ref this.location, value);
        }

        /// <summary>
        /// The search radius in meters.
        /// </summary>
        public List<int> Distances { get; } = new List<int> { NearByLocationRequest.MinimumMaxDistanceInMeters, 2500, 5000, NearByLocationRequest.MaximumMaxDistanceInMeters };

        public int SelectedDistance
        {
            get => this.selectedDistance;
            set => SetProperty(ref this.selectedDistance, value);
        }

        public ObservableCollection<NearByLocationViewModel> NearByLocations { get; } = new ObservableCollection<NearByLocationViewModel>();

        public bool HasNearByLocations => this.NearByLocations.Count > 0;

        public bool HasNoNearByLocations => !this.HasNearByLocations;

        public NearByLocationViewModel SelectedNearByLocation { get; set; }

        /// <summary>
        /// Once: the device's position, then the locations near it. Without a position only a
        /// typed or scanned location can be chosen.
        /// </summary>
        public async Task InitializeAsync()
        {
            // Later calls do nothing, so coming back to the page keeps the list, the distance and
            // the selection.
            if (this.IsInitialized)
            {
                return;
            }

            using (this.StartBusy(Animations.BusyGeoLocationRequest))
            {
                // The geolocation busy animation shows only while the position is read; a null
                // Location leaves position null, and the search below is skipped.
                this.position = (await DependencyService.Get<ILocationService>().GetPositionAsync()).Location;
            }

            await this.UpdateDistanceAsync();
            this.IsInitialized = true;
        }

        public async Task UpdateDistanceAsync()
        {
            if (this.position == null)
            {
                // Without a position, the list stays empty, HasNoNearByLocations stays true, and
                // only a typed or scanned name can be used.
                return;
            }

            using (this.StartBusy(Animations.BusyNearByLocationSearch))
            {
                var request = new NearByLocationRequest(this.position.Latitude, this.position.Longitude) { MaxDistanceInMeters = this.SelectedDistance };
                var response = await this.GetApiService().GetNearByLocationsAsync(request);
                // The selection is cleared because its row is dropped with the old list. A failed
                // response leaves Content null and gives an empty list, not an alert.
                this.SelectedNearByLocation = null;
                this.NearByLocations.Clear();
                foreach (var nearBy in response.Content?.Locations ?? Enumerable.Empty<ProjectLocationModel>())
                {
                    this.NearByLocations.Add(new NearByLocationViewModel(nearBy));
                }

                // Both flags derive from Count, and the collection does not raise them, so they
                // are raised here after the rebuild.
                OnPropertyChanged(nameof(this.HasNearByLocations));
                OnPropertyChanged(nameof(this.HasNoNearByLocations));
            }
        }

        /// <summary>
        /// A ticked near-by location goes before a typed one; a typed one gets the device's
        /// position when there is one.
        /// </summary>
        public async Task TryNavigateToNextPageAsync()
        {
            var chosen = this.SelectedNearByLocation?.Model;
            if (chosen == null && !string.IsNullOrWhiteSpace(this.Location))
            {
                // The typed name is trimmed. With a position, the device's longitude and latitude
                // are passed, in that order, to the constructor.
                chosen = this.position == null
                    ? new ProjectLocationModel { LocationName = this.Location.Trim() }
                    : new ProjectLocationModel(this.Location.Trim(), this.position.Longitude, this.position.Latitude);
            }

            // Reached when nothing is selected and the typed name is empty or whitespace.
            if (chosen == null)
            {
                await this.DialogService.DisplayAlert(Alerts.LocationAlertTitle, Alerts.EnterLocation, Buttons.AlertOk);
                return;
            }

            await this.Navigation.PushAsync(new NewInspectionContractorStepPage(chosen));
        }
    }
}
