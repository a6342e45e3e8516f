/*
 * Check-in request carrying a geolocation and a location string.
 */
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    public class SelfCheckInModel : BaseModel
    {
        public GeoLocationModel GeoLocation { get; set; }
        public string Location { get; set; }
    }
}
