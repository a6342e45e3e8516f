/*
 * Lets the user enter a location by typing into an autocomplete box, picking a suggestion or
 * scanning a code, keeping the bindable LocationName and the box's text in step. The constructor
 * binds the box's suggestion list, suggestion height and suggestion visibility to this control's
 * own properties, so assigning LocationNames drives all three at once. Typed text flows through
 * OnTextChanged, which updates LocationName and, once the parsed partial location reaches the
 * box's search threshold, fetches matches from the app's API service and shows up to 100. Scanning
 * goes through a ScanTask held in a field, so CancelScan can stop it from outside.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Telerik.XamarinForms.Input;
using Telerik.XamarinForms.Input.AutoComplete;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using VALMETRO.Domain;
using VALMETRO.App.Models;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using VALMETRO.App.Tasks;

namespace VALMETRO.App.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationSelectorControl : ContentView
    {
        /// <summary>
        /// Two-way with an empty default; the change callback routes new values, including ones
        /// from a binding, through the LocationName setter so the box's text follows.
        /// </summary>
        public static readonly BindableProperty LocationNameProperty = BindableProperty.Create("LocationName", typeof(string), typeof(LocationSelectorControl), string.Empty,
            BindingMode.TwoWay,
            null,
            (binder, oldValue, newValue) => (binder as LocationSelectorControl).LocationName = (string)newValue);

        /// <summary>
        /// Set only while Scan is awaiting; CancelScan reads and clears it.
        /// </summary>
        private ScanTask scanningTask = null;
        private bool isScanning = false;
        private bool hasLocationNames = false;
        /// <summary>
        /// Makes OnTextChanged return early, so a second remote search does not start while one is
        /// awaited.
        /// </summary>
        private bool isRemoteSearchRunning = false;
        /// <summary>
        /// Starts at 25, the height used when there are no suggestions; 200 is used when there are
        /// some.
        /// </summary>
        private int suggestionViewHeight = 25;
        private ObservableCollection<string> locationNames = new ObservableCollection<string>();

        public LocationSelectorControl()
        {
            InitializeComponent();

            this.locationAutoCompleteView.SetBinding(RadAutoCompleteView.ItemsSourceProperty, new Binding("LocationNames", BindingMode.OneWay, source: this));
            this.locationAutoCompleteView.SetBinding(RadAutoCompleteView.SuggestionViewHeightProperty, new Binding("SuggestionViewHeight", BindingMode.OneWay, source: this));
            this.locationAutoCompleteView.SetBinding(RadAutoCompleteView.ShowSuggestionViewProperty, new Binding("HasLocationNames", BindingMode.OneWay, source: this));
        }

        public string LocationName
        {
            get => (string)GetValue(LocationNameProperty);
            set
            {
                if (LocationName != value)
                {
                    SetValue(LocationNameProperty, value);
                }

                // Setting the box's text raises OnTextChanged, and since the text then equals
                // LocationName, that handler only clears the list instead of searching.
                if (locationAutoCompleteView.Text != value)
                {
                    locationAutoCompleteView.Text = value;
                    LocationNames = null;
                }
            }
        }

        public bool HasLocationNames
        {
            get => hasLocationNames;

            private set
            {
                if (hasLocationNames != value)
                {
                    hasLocationNames = value;
                    OnPropertyChanged();
                }
            }
        }

        public int SuggestionViewHeight
        {
            get => suggestionViewHeight;

            private set
            {
                if (suggestionViewHeight != value)
                {
                    suggestionViewHeight = value;
                    OnPropertyChanged();
                }
            }
        }

        public ObservableCollection<string> LocationNames
        {
            get => locationNames;

            set
            {
                if (value != locationNames)
                {
                    locationNames = value;
                    // Each assignment recomputes visibility and height from the new list: when
                    // IsNullOrEmpty is true the view is hidden at height 25, otherwise shown at
                    // 200.
                    HasLocationNames = !value.IsNullOrEmpty();
                    SuggestionViewHeight = value.IsNullOrEmpty() ? 25 : 200;
                    OnPropertyChanged();
                }
            }
        }

        public bool IsScanning 
        {
            get => isScanning;

            private set 
            {
                if (value != isScanning)
                {
                    isScanning = value;
                    OnPropertyChanged();
                }
            }
        }

        protected App App => Application.Current as App;

        public void CancelScan()
        {
            // Takes the task out of the field first and cancels that local reference; IsScanning
            // is reset whether or not a scan was running.
            ScanTask task = scanningTask;
            scanningTask = null;

            if (task != null)
            {
                task.Cancel();
            }

            IsScanning = false;
        }

        /// <summary>
        /// Text edits and picks both land here; text events raised while a search is awaited wait
        /// for it, so searches never overlap, and the text it ends with is handled then.
        /// </summary>
        private async void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (isRemoteSearchRunning)
            {
                return;
            }

            // Text equal to LocationName, as after the setter or a selection writes it, needs no
            // search.
            if (e.NewTextValue == LocationName)
            {
                LocationNames = null;
                return;
            }

            RadAutoCompleteView autoComplete = (RadAutoCompleteView)sender;
            LocationName = e.NewTextValue;

            // If Create returns null, or its Location is shorter than SearchThreshold, suggestions
            // are cleared; e.g. with a threshold of 3, a Location of length 2 clears and length 3
            // searches.
            PartialLocation partialLocation = PartialLocation.Create(e.NewTextValue);

            if (partialLocation != null && partialLocation.Location.Length >= autoComplete.SearchThreshold)
            {
                try
                {
                    // Set before the await so text events arriving meanwhile return at the top of
                    // this handler.
                    isRemoteSearchRunning = true;

                    var results = await CheckInsLocations(partialLocation);
                    LocationNames = new ObservableCollection<string>(results.Take(100));
                }
                finally
                {
                    isRemoteSearchRunning = false;
                }

                // If the text changed during the search, the handler runs again with the current
                // text, because those interim events were dropped.
                if (autoComplete.Text != e.NewTextValue)
                {
                    OnTextChanged(sender, new TextChangedEventArgs(e.NewTextValue, autoComplete.Text));
                }
            }
            else
            {
                LocationNames = null;
            }
        }

        private void OnSuggestionItemSelected(object sender, SuggestionItemSelectedEventArgs e)
        {
            // The setter stores the pick and syncs the box's text; that text matches LocationName,
            // so OnTextChanged only clears the list.
            LocationName = (string)e.DataItem;
            locationAutoCompleteView.HideSuggestions();
        }

        private async void OnLocationScanButtonClicked(object sender, EventArgs e)
        {
            var result = await Scan(Labels.ScanLocationInstructions);

            // A null result leaves LocationName unchanged.
            if (result == null)
            {
                return;
            }

            LocationName = result.Text;
        }

        private async Task<ZXing.Result> Scan(string label)
        {
            try
            {
                // The task is published in scanningTask and IsScanning for the scan's duration so
                // CancelScan can reach it; the finally resets both however the scan ends.
                var task = new ScanTask();

                scanningTask = task;
                IsScanning = true;

                return await task.ExecuteAsync(label);
            }
            finally
            {
                scanningTask = null;
                IsScanning = false;
            }
        }

        private async Task<IEnumerable<string>> CheckInsLocations(PartialLocation partialLocation)
        {
            // Returns an empty sequence without calling the API when nothing was parsed.
            if (partialLocation == null)
            {
                return Array.Empty<string>();
            }

            var response = await App.ApiService.GetCheckInLocationsAsync(partialLocation);

            // A response without content yields an empty sequence, which the caller turns into an
            // empty, hidden suggestion list.
            if (response.HasContent)
            {
                return response.Content;
            }

            return Array.Empty<string>();
        }
    }
}
