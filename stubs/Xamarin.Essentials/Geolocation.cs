// Stand-in for Xamarin.Essentials (its platform part is not served here): the GPS answers with the position a test or a try gave through SetPosition, and null (no fix) when none is given.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum GeolocationAccuracy
    {
        Default,
        Lowest,
        Low,
        Medium,
        High,
        Best
    }

    public class GeolocationRequest
    {
        public GeolocationRequest()
        {
        }

        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
            DesiredAccuracy = accuracy;
            Timeout = timeout;
        }

        public GeolocationAccuracy DesiredAccuracy { get; set; }

        public TimeSpan Timeout { get; set; }
    }

    public class Location
    {
        public Location(double latitude, double longitude, DateTimeOffset timestamp)
        {
            Latitude = latitude;
            Longitude = longitude;
            Timestamp = timestamp;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        public DateTimeOffset Timestamp { get; }
    }

    public static class Geolocation
    {
        private static Location position;
        private static Location lastKnown;

        internal static bool HasPosition => position != null;

        /// <summary>
        /// Gives the device its position: later fixes answer with it.
        /// </summary>
        public static void SetPosition(double latitude, double longitude)
        {
            if (latitude < -90 || latitude > 90 || longitude < -180 || longitude > 180)
            {
                throw new ArgumentOutOfRangeException(nameof(latitude), "Latitude must be within ±90 and longitude within ±180.");
            }

            position = new Location(latitude, longitude, DateTimeOffset.UtcNow);
            lastKnown = position;
        }

        /// <summary>
        /// Takes the position away again, as when the GPS has no fix; the last known one stays.
        /// </summary>
        public static void ClearPosition()
        {
            position = null;
        }

        public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            Location current = position;

            if (current == null)
            {
                return Task.FromResult<Location>(null);
            }

            lastKnown = new Location(current.Latitude, current.Longitude, DateTimeOffset.UtcNow);
            return Task.FromResult(lastKnown);
        }

        public static Task<Location> GetLastKnownLocationAsync()
        {
            return Task.FromResult(lastKnown);
        }
    }
}
