using System;

namespace VALMETRO.Web.MobileApi.Models.Orders
{
    /// <summary>
    /// Shared fields for VALMETRO badge holders found by badge number and name check.
    /// </summary>
    public abstract class DayBadgeValmetroBadgeCandidateModel
    {        
        public Guid BadgeId { get; set; }
        
        public int BadgeNumber { get; set; }
        
        public string BadgeNameCheck { get; set; }
        
        public string BadgeName { get; set; }
    }
}
