namespace VALMETRO.Domain
{
    /// <summary>
    /// The location on the earth of a position ( DD.DDD )
    /// </summary>
    /// <remarks>
    /// Geographic coordinate system
    /// http://en.wikipedia.org/wiki/Geographic_coordinate_system
    /// </remarks>
    public class GeoLocationModel
    {
        #region Constructors

        /// <summary>
        /// A parameterless constructor that leaves both coordinates at 0.
        /// </summary>
        public GeoLocationModel()
        {

        }

        /// <summary>
        /// The values are stored as given. No range check is done on latitude or longitude.
        /// </summary>
        public GeoLocationModel(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }
        #endregion

        #region Properties


        /// <summary>
        /// North-South axis
        /// North side +. South side -
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// East-West axis
        /// East side +. West side -
        /// </summary>
        public double Longitude { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gives a fixed coordinate. A new instance is returned on each call, so callers can change
        /// it freely.
        /// </summary>
        public static GeoLocationModel CreateRailAlertLocation()
        {
            return new GeoLocationModel()
            {
                Latitude = 52.084116,
                Longitude = 5.098555
            };
        }

        #endregion
    }
}
