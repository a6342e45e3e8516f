/*
 * Check-in outcome extending ResultModel with the day badge end date, a Valmetro badge flag and a
 * checked-in location.
 */
using System;
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    public class CheckInResultModel : ResultModel
    {
        public DateTime? DayBadgeValidTo { get; set; }
        public bool ShouldHaveValmetroBadge { get; set; }
        public string WasCheckedInAtLocation { get; set; }
    }
}
