/*
 * Minimal companion details for an inspection badge: badge id, first name, full name and
 * organization.
 */
using System;

namespace VALMETRO.Web.MobileApi.Models
{
    public class SafetyInspectionCompanionBadgeModel
    {        
        public Guid BadgeId { get; set; }
        public string FirstName { get; set; }
        public string FullName { get; set; }
        public string OrganizationName { get; set; }
    }
}
