/*
 * Check-out outcome on top of ResultModel. Only WasCheckedInAtLocation carries meaning. The two
 * obsolete fields stay so app versions still receive the same shape.
 */
using System;
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    public class CheckOutResultModel : ResultModel
    {
        [Obsolete("Never used, but remains here for App backwards compatibility")]
        public DateTime? DayBadgeValidTo { get; set; }

        [Obsolete("Never used, but remains here for App backwards compatibility")]
        public bool ShouldHaveValmetroBadge { get; set; }

        public string WasCheckedInAtLocation { get; set; }
    }
}
