// Stand-in for the app's server (not on these machines): where each scanner was last seen.
using System.Collections.Concurrent;
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;

namespace MobileApiServer
{
    /// <summary>
    /// The last position a device sent for a location, and its user.
    /// </summary>
    public class ScannerPosition
    {
        public string LocationName { get; set; }
        public string DeviceIdentifier { get; set; }
        public int UserId { get; set; }
        public DateTime When { get; set; }
        public GeoLocationModel Position { get; set; }
    }

    public partial class ServerState
    {
        /// <summary>
        /// By location name and device identifier.
        /// </summary>
        public ConcurrentDictionary<(string LocationName, string DeviceIdentifier), ScannerPosition> ScannerPositions { get; } =
            new ConcurrentDictionary<(string LocationName, string DeviceIdentifier), ScannerPosition>();

        /// <summary>
        /// A newer position of a device at a location replaces the one before.
        /// </summary>
        public void UpdateScannerPosition(CheckInScannerPositionUpdate update, SeedUser user)
        {
            var location = update.LocationName.Trim();
            this.ScannerPositions[(location, update.DeviceIdentifier)] = new ScannerPosition
            {
                LocationName = location,
                DeviceIdentifier = update.DeviceIdentifier,
                UserId = user.UserId,
                When = update.When,
                Position = update.Position,
            };
        }
    }
}
