/*
 * Presents one location from work activity data for a map: its name, scanner contact, last
 * check-in, position and the workers seen there. The constructor seeds the pending count and
 * position from the model. LoadLocationDataAsync later fetches the workers, and
 * UpdateLocationDetails regroups them into checked-in and checked-out groups and recounts the
 * pending workers. IsSimilarLocation matches this location against another view model or a map pin
 * by name and exact position.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using VALMETRO.Domain;
using VALMETRO.App.Services;
using VALMETRO.App.Sessions;
using VALMETRO.Web.MobileApi.Models.WorkActivities;
using Xamarin.Forms.Maps;

namespace VALMETRO.App.ViewModels.WorkActivities
{
    public class LocationActivityViewModel : BaseViewModel
    {
        private readonly LocationActivity model;
        private int numberOfPendingCheckOuts;
        private Position position;

        public LocationActivityViewModel(LocationActivity model)
        {
            this.model = model;
            // Seeded from the model's pending check-in count. UpdateLocationDetails later replaces
            // it with the number of workers without a check-out.
            NumberOfPendingCheckOuts = model.NumberOfPendingCheckIns;
            position   = new Position(model.Geolocation.Latitude, model.Geolocation.Longitude);
        }

        public DateTime LastCheckIn => model.LastCheckIn;

        public DateTime ScannerLastSeenDate => model.ScannerLastSeenDate;

        public string LocationName => model.LocationName;

        public int NumberOfPendingCheckOuts
        {
            get => numberOfPendingCheckOuts;
            set => SetProperty(ref numberOfPendingCheckOuts, value);
        }

        public Position Position
        {
            get => position;
            set => SetProperty(ref position, value);
        }

        public ObservableCollection<Grouping<string, LocationWorkers.Worker>> WorkersGrouped { get; set; } = new ObservableCollection<Grouping<string, LocationWorkers.Worker>>();

        public string ScannerName => model.ScannerName;

        public string ScannerPhoneNumber => model.ScannerPhoneNumber;

        public int ScannerUserId => model.ScannerUserId;

        /// <summary>
        /// Shows two decimals per coordinate in the current culture; for example, 52.3676 and
        /// 4.9041 give 52.37/4.90 where the decimal separator is a point.
        /// </summary>
        public string LatLong => $"{position.Latitude:0.00}/{position.Longitude:0.00}";

        public string SummaryText
        {
            get
            {
                // A blank or whitespace phone number selects the sentence without a number.
                if (string.IsNullOrWhiteSpace(ScannerPhoneNumber)) return $"De VVF is {ScannerName}. Het telefoonnummer is onbekend.";

                return $"De VVF is {ScannerName}. Hij of zij is te bereiken via telefoonnummer {ScannerPhoneNumber}.";
            }
        }

        /// <summary>
        /// The name comparison is ordinal and case-sensitive, and positions must match exactly.
        /// Coordinates that differ only by rounding therefore count as different locations.
        /// </summary>
        public bool IsSimilarLocation(LocationActivityViewModel other) => LocationName.Equals(other.LocationName) && Position == other.Position;

        public bool IsSimilarLocation(Pin other) => LocationName.Equals(other.Label) && Position == other.Position;

        public async Task LoadLocationDataAsync(IAppContext app)
        {
            var response = await app.ApiService.GetLocationWorkersAsync(LocationName, ScannerUserId, 8);
            // On an error or empty response, the current groups and count are left unchanged.
            if (!response.HasError && response.HasContent)
                UpdateLocationDetails(response.Content.Result);
        }

        private void UpdateLocationDetails(LocationWorkers locationWorkers)
        {
            // Cleared first so a reload does not show stale groups, even when the new result has
            // no workers. In that case the pending count keeps its earlier value.
            WorkersGrouped.Clear();

            if (locationWorkers is null || locationWorkers.Workers.IsNullOrEmpty()) return;

            // A worker counts as checked in while CheckOut has no value, and both groups are
            // sorted by SortOrderName. For example, four workers with one checked out give groups
            // of three and one and a pending count of three.
            var checkedInWorkers = locationWorkers.Workers.Where(x => !x.CheckOut.HasValue).OrderBy(x => x.SortOrderName).ToArray();
            var checkedOutWorkers = locationWorkers.Workers.Where(x => x.CheckOut.HasValue).OrderBy(x => x.SortOrderName).ToArray();

            WorkersGrouped.Add(new Grouping<string, LocationWorkers.Worker>("Aangemeld", checkedInWorkers));
            WorkersGrouped.Add(new Grouping<string, LocationWorkers.Worker>("Reeds afgemeld", checkedOutWorkers));

            NumberOfPendingCheckOuts = checkedInWorkers.Count();
        }
    }
}
