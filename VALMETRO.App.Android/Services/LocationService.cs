using System;
using System.Threading;
using System.Threading.Tasks;
using VALMETRO.App.Services;
using Xamarin.Essentials;

namespace VALMETRO.App.Android.Services
{
    public class LocationService : ILocationService
    {
        /// <summary>
        /// Asks for a fresh fix, falling back to the last known one; a refused permission or a
        /// switched-off GPS is told apart from having no fix.
        /// </summary>
        public async Task<LocationResponse> GetPositionAsync(CancellationToken cancellationToken = default)
        {
            try
            {
                var location = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Best, TimeSpan.FromSeconds(10)), cancellationToken)
                               ?? await Geolocation.GetLastKnownLocationAsync();

                return location == null
                    ? LocationResponse.Failed(LocationResponse.Failure.NoPosition)
                    : LocationResponse.Success(location.Latitude, location.Longitude);
            }
            catch (PermissionException)
            {
                return LocationResponse.Failed(LocationResponse.Failure.Unauthorized);
            }
            catch (FeatureNotEnabledException)
            {
                return LocationResponse.Failed(LocationResponse.Failure.Unauthorized);
            }
            catch (FeatureNotSupportedException)
            {
                return LocationResponse.Failed(LocationResponse.Failure.Error);
            }
        }
    }
}
