/*
 * Check-out request for a badge with a geo position and a nullable explicit check-out time.
 */
using System;
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    public class CheckOutModel : BaseModel
    {
        public Guid BadgeId { get; set; }
        public GeoLocationModel GeoLocation { get; set; }
        public DateTime? CheckOutDate { get; set; }
    }
}
