/*
 * Request for locations near a latitude and longitude, with an optional distance, look-back period
 * and page size. Each Normalized method passes its nullable setting to GetBetween with that
 * setting's own minimum, maximum and default constants, giving a plain int.
 */
namespace VALMETRO.Domain
{
    public class NearByLocationRequest : Web.MobileApi.Models.DeviceAccessToken
    {
        /// <summary>
        /// The bounds and defaults come in groups. Distance is 1000 to 10000 meters, default 1000.
        /// Look-back is 1 to 360 days, default 21. Page size is 25 to 100, default 25. Distance and
        /// page size default to their minimum.
        /// </summary>
        public const int MinimumMaxDistanceInMeters = 1000;
        public const int MaximumMaxDistanceInMeters = 10000;
        public const int DefaultMaxDistanceInMeters = 1000;
        public const int MaximumNumberOfDaysToLookBack = 360;
        public const int MinimumNumberOfDaysToLookBack = 1;
        public const int DefaultNumberOfDaysToLookBack = 21;
        public const int MaximumPageSize = 100;
        public const int MinimumPageSize = 25;
        public const int DefaultPageSize = 25;

        /// <summary>
        /// The parameterless constructor allows deserialization; the other sets only the
        /// coordinates and leaves the three optional settings null.
        /// </summary>
        public NearByLocationRequest() { }
        public NearByLocationRequest(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        /// <summary>
        /// Nullable, so a client can omit a setting; read these through the Normalized methods
        /// rather than directly.
        /// </summary>
        public int? MaxDistanceInMeters { get; set; }
        public int? NumberOfDaysToLookBack { get; set; }
        public int? PageSize { get; set; }

        public int GetNormalizedMaxDistanceInMeters()
        {
            return MaxDistanceInMeters.GetBetween(MinimumMaxDistanceInMeters, MaximumMaxDistanceInMeters, DefaultMaxDistanceInMeters);
        }

        public int GetNormalizedNumberOfDaysToLookBack()
        {
            return NumberOfDaysToLookBack.GetBetween(MinimumNumberOfDaysToLookBack, MaximumNumberOfDaysToLookBack, DefaultNumberOfDaysToLookBack);
        }

        public int GetNormalizedPageSize()
        {
            return PageSize.GetBetween(MinimumPageSize, MaximumPageSize, DefaultPageSize);
        }
    }
}
