/*
 * A plain pair of latitude and longitude as settable doubles.
 */
namespace VALMETRO.App.Models
{
    public class GeoLocation
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
