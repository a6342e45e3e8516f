/*
 * View model behind a map of locations with recent activity. It loads live location data from the
 * API, filters it by how many hours back the time slider allows, and keeps a list of filtered
 * locations and a matching set of map pins in step. The map region and slider value are read from
 * device preferences when the view model is created and are written back by SaveSettings. Choosing
 * a location sets SelectedLocation, which drives the info panel flags and loads that location's
 * details. Panel commands dial the scanner phone, start a safety inspection or navigate.
 */
using VALMETRO.App.Controls;
using VALMETRO.App.Pages.SafetyInspection;
using VALMETRO.App.Pages.WorkActivities;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using VALMETRO.App.Sessions;
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;


namespace VALMETRO.App.ViewModels.WorkActivities
{
    public class LocationActivitiesViewModel : BaseViewModel
    {
        #region MapSettings

        /// <summary>
        /// Map view state kept in Xamarin.Essentials Preferences under the four keys below; Create
        /// reads it and Save writes it back.
        /// </summary>
        private class MapSettings
        {
            private const string ZoomFactorInHoursSetting = "actmap.zoomFactorInHours";
            private const string MapVisualRegionLatitudeSetting = "actmap.visualRegionLatitude";
            private const string MapVisualRegionLongitudeSetting = "actmap.visualRegionLongitude";
            private const string MapVisualRadiusInKilometersSetting = "actmap.visualRadiusKM";

            /// <summary>
            /// Default for ZoomFactorInHours when nothing is stored, so the filter starts with an
            /// 8-hour window.
            /// </summary>
            private const int MaxSliderValue = 8;
            /// <summary>
            /// Defaults used when no preference is stored, or when reading preferences throws.
            /// </summary>
            private const double MapDefaultLatitude = 52.090736;
            private const double MapDefaultLongitude = 5.12142;
            private const double MapDefaultRadiusKilometers = 100;

            public double MapLatitude { get; set; }
            public double MapLongitude { get; set; }
            public double RadiusInKilometers { get; set; }
            public int ZoomFactorInHours { get; set; }

            /// <summary>
            /// Reached only through SaveSettings; until then, changes made through the outer
            /// properties live only in memory.
            /// </summary>
            public void Save()
            {
                Preferences.Set(MapVisualRegionLatitudeSetting, MapLatitude);
                Preferences.Set(MapVisualRegionLongitudeSetting, MapLongitude);
                Preferences.Set(MapVisualRadiusInKilometersSetting, RadiusInKilometers);
                Preferences.Set(ZoomFactorInHoursSetting, ZoomFactorInHours);
            }

            /// <summary>
            /// Each value falls back to its own default when its key is absent. If any Preferences
            /// call throws, every value is reset to its default, so stored and default values are
            /// never mixed.
            /// </summary>
            public static MapSettings Create()
            {
                try
                {
                    return new MapSettings
                    {
                        MapLatitude = Preferences.Get(MapVisualRegionLatitudeSetting, MapDefaultLatitude),
                        MapLongitude = Preferences.Get(MapVisualRegionLongitudeSetting, MapDefaultLongitude),
                        RadiusInKilometers = Preferences.Get(MapVisualRadiusInKilometersSetting, MapDefaultRadiusKilometers),
                        ZoomFactorInHours = Preferences.Get(ZoomFactorInHoursSetting, MaxSliderValue)
                    };
                }
                catch (Exception)
                {
                    return new MapSettings
                    {
                        MapLatitude = MapDefaultLatitude,
                        MapLongitude = MapDefaultLongitude,
                        RadiusInKilometers = MapDefaultRadiusKilometers,
                        ZoomFactorInHours = MaxSliderValue
                    };
                }
            }
        }

        #endregion

        #region Private Members
        /// <summary>
        /// Created once per view model; the MapLatitude, MapLongitude, RadiusInKilometers and
        /// ZoomFactorInHours properties read and write straight through to it.
        /// </summary>
        private readonly MapSettings mapSettings = MapSettings.Create();
        /// <summary>
        /// Kept in step with mapPins: every location added here gets a pin, and one removed here
        /// loses its matching pin, both found through IsSimilarLocation.
        /// </summary>
        private ObservableCollection<LocationActivityViewModel> filteredLocations = new ObservableCollection<LocationActivityViewModel>();
        private ObservableCollection<Pin> mapPins = new ObservableCollection<Pin>();
        private bool hasPhoneNumber;
        private bool hasSelectedLocation;
        private string infoPanelText;
        private bool isLocationPanelExpanded;
        private bool isLocationPermissionEnabled;
        private bool isSearchSelected;
        private bool isTimeSliderVisible;
        private bool hasMovedToSelectedRegion;
        private bool hasLiveData;
        private LocationActivityViewModel selectedLocation;
        /// <summary>
        /// Result of the last successful live load, newest scanner sighting first; it starts empty
        /// so filtering works before any load.
        /// </summary>
        private LocationActivityViewModel[] unfilteredLocations = new LocationActivityViewModel[0];
        #endregion

        /// <summary>
        /// ToggleTimeSliderCommand expects the Frame holding the slider as its parameter;
        /// HideInfoGrid ignores its parameter.
        /// </summary>
        public LocationActivitiesViewModel()
        {
            ActivityListTappedCommand = new Command(async x => await NavigateToActivityListAsync());
            DashBoardTappedCommand = new Command(async x => await NavigateHomeAsync());
            MakePhoneCallCommand = new Command(async x => await MakePhoneCallAsync());
            InfoGridTappedCommand = new Command(HideInfoGrid);
            ToggleTimeSliderCommand = new Command(ToggleTimeSlider);
            StartInspectionCommand = new Command(async x => await NavigateToStartInspectionAsync());
            ToggleSearchBoxCommand = new Command(x => IsSearchSelected = !IsSearchSelected);
        }

        #region Public Properties

        public ObservableCollection<LocationActivityViewModel> FilteredLocations
        {
            get => filteredLocations;
            set => SetProperty(ref filteredLocations, value);
        }

        public ObservableCollection<Pin> MapPins
        {
            get => mapPins;
            set => SetProperty(ref mapPins, value);
        }

        public LocationActivityViewModel SelectedLocation
        {
            get => selectedLocation;
            // Setter is private, so a selection changes only through SelectLocationAsync,
            // HideInfoGrid and ToggleTimeSlider. The derived flags are recalculated on every set,
            // including a set to null.
            private set
            {
                SetProperty(ref selectedLocation, value);
                HasSelectedLocation = value != null;
                HasPhoneNumber = !string.IsNullOrWhiteSpace(selectedLocation?.ScannerPhoneNumber);
                // False after a selection and true after clearing it; this class sets it nowhere
                // else.
                HasMovedToSelectedRegion = value == null;
            }
        }

        public ICommand ActivityListTappedCommand { get; private set; }
        public ICommand DashBoardTappedCommand { get; private set; }
        public ICommand InfoGridTappedCommand { get; private set; }
        public ICommand MakePhoneCallCommand { get; private set; }
        public ICommand ToggleSearchBoxCommand { get; private set; }
        public ICommand ToggleTimeSliderCommand { get; private set; }
        public ICommand StartInspectionCommand { get; private set; }

        public string InfoPanelText
        {
            get => infoPanelText;
            set => SetProperty(ref infoPanelText, value);
        }

        public bool HasPhoneNumber
        {
            get => hasPhoneNumber;
            set => SetProperty(ref hasPhoneNumber, value);
        }

        public bool HasSelectedLocation
        {
            get => hasSelectedLocation;
            set => SetProperty(ref hasSelectedLocation, value);
        }

        public bool HasMovedToSelectedRegion
        {
            get => hasMovedToSelectedRegion;
            set => SetProperty(ref hasMovedToSelectedRegion, value);
        }

        public bool HasLiveData
        {
            get => hasLiveData;
            set => SetProperty(ref hasLiveData, value);
        }

        public bool IsLocationPanelExpanded
        {
            get => isLocationPanelExpanded;
            set => SetProperty(ref isLocationPanelExpanded, value);
        }

        public bool IsLocationPermissionEnabled
        {
            get => isLocationPermissionEnabled;
            set => SetProperty(ref isLocationPermissionEnabled, value);
        }

        public bool IsSearchSelected
        {
            get => isSearchSelected;
            set => SetProperty(ref isSearchSelected, value);
        }

        public bool IsTimeSliderVisible
        {
            get => isTimeSliderVisible;
            set => SetProperty(ref isTimeSliderVisible, value);
        }

        /// <summary>
        /// These four setters change mapSettings in memory only; nothing is persisted until
        /// SaveSettings runs.
        /// </summary>
        public double MapLatitude
        {
            get => mapSettings.MapLatitude;
            set
            {
                mapSettings.MapLatitude = value;
                OnPropertyChanged(nameof(MapLatitude));
            }
        }

        public double MapLongitude
        {
            get => mapSettings.MapLongitude;
            set
            {
                mapSettings.MapLongitude = value;
                OnPropertyChanged(nameof(MapLongitude));
            }
        }

        public double RadiusInKilometers
        {
            get => mapSettings.RadiusInKilometers;
            set
            {
                mapSettings.RadiusInKilometers = value;
                OnPropertyChanged(nameof(RadiusInKilometers));
            }
        }

        /// <summary>
        /// Number of hours back from now that FilterLocationsByZoomFactor keeps; changing it does
        /// not refilter by itself.
        /// </summary>
        public int ZoomFactorInHours
        {
            get => mapSettings.ZoomFactorInHours;
            set
            {
                mapSettings.ZoomFactorInHours = value;
                OnPropertyChanged(nameof(ZoomFactorInHours));
            }
        }

        public string StartInspectionButtontext => Buttons.StartInspectionOnThisLocation;

        #endregion

        /// <summary>
        /// With a selection, the span is centred on it with a fixed 5 km radius. Otherwise it uses
        /// the stored centre and radius; with no saved settings that is a 100 km radius around the
        /// default point.
        /// </summary>
        public MapSpan GetSelectedRegion()
        {
            if (SelectedLocation != null)
            {
                return MapSpan.FromCenterAndRadius(
                    new Position(SelectedLocation.Position.Latitude, SelectedLocation.Position.Longitude),
                    Distance.FromKilometers(5));
            }

            return MapSpan.FromCenterAndRadius(new Position(MapLatitude, MapLongitude),
                Distance.FromKilometers(RadiusInKilometers));
        }

        public void SaveSettings()
        {
            mapSettings.Save();
        }

        /// <summary>
        /// Updates FilteredLocations and MapPins in place instead of replacing them, so bindings
        /// keep the same collection instances. The first pass refreshes or drops existing entries
        /// and the second adds new ones. Example: if the shown entries are A and C and the new set
        /// is A and B, then A is replaced, C is removed with its pin, and B is added with a new
        /// pin.
        /// </summary>
        public void FilterLocationsByZoomFactor()
        {
            var now = DateTime.Now;
            var filterTime = now.AddHours(-ZoomFactorInHours);

            // Empty until LoadLiveDataAsync succeeds. Example: with ZoomFactorInHours = 8 at 14:00,
            // only locations checked in at or after 06:00 stay.
            var collection = unfilteredLocations.Where(x => x.LastCheckIn >= filterTime).ToArray();

            // Loops over a copy because the body replaces and removes items in FilteredLocations.
            foreach (var location in FilteredLocations.ToArray())
            {
                // A location that stays is replaced by its reloaded twin; its pin stays.
                var reloaded = collection.FirstOrDefault(x => x.IsSimilarLocation(location));
                if (reloaded != null)
                {
                    FilteredLocations[FilteredLocations.IndexOf(location)] = reloaded;
                    continue;
                }

                FilteredLocations.Remove(location);
                var pin = MapPins.FirstOrDefault(x => location.IsSimilarLocation(x));
                MapPins.Remove(pin);
            }

            foreach (var location in collection)
            {
                // Skips locations already kept by the first pass, so no location gets a second
                // entry or pin.
                if (FilteredLocations.Any(x => x.IsSimilarLocation(location)))
                {
                    continue;
                }

                FilteredLocations.Add(location);
                var pin = CreatePin(location);
                MapPins.Add(pin);
            }
        }

        /// <summary>
        /// The selection is set before the details load, so the info panel flags change at once. A
        /// null item clears the selection and skips the load.
        /// </summary>
        public async Task SelectLocationAsync(LocationActivityViewModel selectedItem)
        {
            SelectedLocation = selectedItem;
            if (selectedItem != null)
            {
                await selectedItem.LoadLocationDataAsync(Application.Current as IAppContext);
            }
        }

        /// <summary>
        /// On an error or empty response it returns without touching any state, so the previous
        /// data and HasLiveData remain. Otherwise it sorts newest ScannerLastSeenDate first, wraps
        /// each location in a view model, and then swaps in the list and refilters on the main
        /// thread, because FilterLocationsByZoomFactor changes UI-bound collections.
        /// </summary>
        public async Task LoadLiveDataAsync(IAppContext context)
        {
            var response = await context.ApiService.GetLocationActivitiesAsync(8);
            if (response.HasError || !response.HasContent)
            {
                return;
            }

            // Set as soon as content arrives, before the collections update on the main thread.
            HasLiveData = true;
            var result = response.Content.Result.Locations
                .OrderByDescending(e => e.ScannerLastSeenDate)
                .Select(e => new LocationActivityViewModel(e)).ToArray();

            Device.BeginInvokeOnMainThread(() =>
            {
                unfilteredLocations = result;
                FilterLocationsByZoomFactor();
            });
        }

        /// <summary>
        /// Only Granted counts as enabled. This checks the permission and never requests it.
        /// </summary>
        public async Task CheckLocationPermissionStatusAsync()
        {
            var status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
            IsLocationPermissionEnabled = status == PermissionStatus.Granted;
        }

        #region Private Methods

        /// <summary>
        /// The handler captures the pin and looks up the location in FilteredLocations at tap time.
        /// A tap therefore selects the current entry, which after a refilter may be the reloaded
        /// replacement. If nothing matches, SelectLocationAsync receives null and clears the
        /// selection.
        /// </summary>
        private Pin CreatePin(LocationActivityViewModel location)
        {
            var pin = new Pin()
            {
                Position = location.Position,
                Label = location.LocationName,
                Address = location.LocationName
            };

            pin.MarkerClicked += async (sender, e) =>
            {
                var clickedLocation = FilteredLocations.FirstOrDefault(x => x.IsSimilarLocation(pin));
                await SelectLocationAsync(clickedLocation);
                IsTimeSliderVisible = false;
            };

            return pin;
        }

        /// <summary>
        /// The using block ends the busy state when the push finishes or throws. ActivityListPage
        /// is handed this view model, so both pages share the same lists.
        /// </summary>
        private async Task NavigateToActivityListAsync()
        {
            using (this.StartBusy(null))
            {
                await Navigation.PushAsync(new ActivityListPage(this));
            }
        }

        private async Task NavigateHomeAsync()
        {
            using (this.StartBusy(null))
            {
                await Navigation.PopToRootAsync();
            }
        }

        /// <summary>
        /// Setting null resets HasSelectedLocation, HasPhoneNumber and HasMovedToSelectedRegion
        /// through the setter.
        /// </summary>
        private void HideInfoGrid(object obj) => SelectedLocation = null;

        /// <summary>
        /// Checks the number again at call time; a blank number shows an error alert instead of
        /// dialing.
        /// </summary>
        private async Task MakePhoneCallAsync()
        {
            if (string.IsNullOrWhiteSpace(selectedLocation.ScannerPhoneNumber))
            {
                await MessageBox.Alert(Alerts.ErrorTitle, "Geen telefoonnummer gevonden, kan niet bellen.", Alerts.Ok);
                return;
            }
            
            GetPhoneService().Dial(new PhoneNumber(selectedLocation.ScannerPhoneNumber));
        }

        /// <summary>
        /// Showing the slider moves the frame to offset 0 with a bounce over 800 ms, and hiding it
        /// moves the frame 500 units up over 300 ms. TranslateTo is not awaited, so the flags below
        /// change while the animation runs.
        /// </summary>
        private void ToggleTimeSlider(object obj)
        {
            var frame = obj as Frame;

            if (!IsTimeSliderVisible)
            {
                frame.TranslateTo(0, 0, 800, Xamarin.Forms.Easing.BounceOut);
            }
            else
            {
                frame.TranslateTo(0, -500, 300, Easing.SpringIn);
            }

            // Opening or closing the slider also collapses the location panel and clears the
            // selection.
            IsLocationPanelExpanded = false;
            IsTimeSliderVisible = !isTimeSliderVisible;
            SelectedLocation = null;
        }

        /// <summary>
        /// If the API returns existing safety inspections, the user is alerted and no new
        /// inspection starts. Otherwise the new inspection page receives the selected location's
        /// name and coordinates, with longitude passed before latitude.
        /// </summary>
        private async Task NavigateToStartInspectionAsync()
        {
            using (this.StartBusy(null))
            {
                var context = GetAppContext();
                var response = await context.ApiService.GetSafetyInspectionsAsync();
                if (response.HasContent)
                {
                    await DialogService.DisplayAlert(Alerts.SafetyInspectionAlertTitle, Alerts.SafetyInspectionFound, Buttons.AlertOk);
                    return;
                }

                var newInspectionPage = new NewInspectionContractorStepPage(
                    new ProjectLocationModel(
                        selectedLocation.LocationName, 
                        selectedLocation.Position.Longitude,
                        selectedLocation.Position.Latitude));

                await Navigation.PushAsync(newInspectionPage);
            }
        }

        #endregion
    }
}
