using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    public class LocationModel
    {
        /// <summary>
        /// Exact geo location model when known
        /// </summary>
        public GeoLocationModel GeoLocationModel { get; set; }

        public string LocationName { get; set; }
    }
}
