/*
 * Holds either a geographic position or a failure reason, built only through the two static
 * factories. Success sets the position with reason None, while Failed leaves the position null, so
 * IsSuccess depends only on the position and not on the reason. DisplayFailureAsync turns the
 * reason into an alert for the user.
 */
using System.Threading.Tasks;
using VALMETRO.App.Controls;
using VALMETRO.App.Models;
using VALMETRO.App.Resources;

namespace VALMETRO.App.Services
{
    /// <summary>
    /// The answer of the location service: a position, or why there is none.
    /// </summary>
    public class LocationResponse
    {
        public enum Failure
        {
            None,
            Unauthorized,
            NoPosition,
            Error,
        }

        private LocationResponse(GeoLocation location, Failure reason)
        {
            this.Location = location;
            this.Reason = reason;
        }

        public GeoLocation Location { get; }

        public Failure Reason { get; }

        public bool IsSuccess => this.Location != null;

        public static LocationResponse Success(double latitude, double longitude) =>
            new LocationResponse(new GeoLocation { Latitude = latitude, Longitude = longitude }, Failure.None);

        public static LocationResponse Failed(Failure reason) => new LocationResponse(null, reason);

        /// <summary>
        /// Tells the user why no position could be had.
        /// </summary>
        public Task DisplayFailureAsync()
        {
            // Unauthorized and NoPosition get their own messages; Error, None or any other reason
            // falls back to the generic GPS error text.
            var message = this.Reason == Failure.Unauthorized ? Alerts.GpsUnauthorizedError
                : this.Reason == Failure.NoPosition ? Alerts.GpsLocationUnknown
                : Alerts.GpsUnknownError;

            return MessageBox.Alert(Alerts.WarningGps, message, Alerts.Ok);
        }
    }
}
