/*
 * Check-in request for a badge at a named location, with a geo position and a nullable explicit
 * check-in time.
 */
using System;
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    public class CheckInModel : BaseModel
    {
        public Guid BadgeId { get; set; }
        public GeoLocationModel GeoLocation { get; set; }
        public string Location { get; set; }
        public DateTime? CheckInDate { get; set; }
    }
}
