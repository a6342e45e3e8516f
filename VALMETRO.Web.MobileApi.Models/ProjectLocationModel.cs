/*
 * Named location with geo coordinates and an integer distance; the second constructor builds the
 * nested GeoLocationModel from raw values.
 */
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    public class ProjectLocationModel
    {
        /// <summary>
        /// Leaves GeoLocation null and Distance at 0.
        /// </summary>
        public ProjectLocationModel() { }
        /// <summary>
        /// Longitude comes before latitude in this signature, so callers must pass them in that
        /// order; Distance stays 0.
        /// </summary>
        public ProjectLocationModel(string locationName, double longitude, double latitude)
        {
            LocationName = locationName;
            GeoLocation = new GeoLocationModel
            {
                Latitude = latitude,
                Longitude = longitude
            };
        }

        public int Distance { get; set; }
        public GeoLocationModel GeoLocation { get; set; }
        public string LocationName { get; set; }
    }
}
