/*
 * Legacy row for one checked-in badge holder: badge id, name, phone and companion name. It stays
 * for apps that still call the older listing.
 */
using System;

namespace VALMETRO.Web.MobileApi.Models
{
    [System.Obsolete("Legacy since v3.0 and replaced by GetPendingCheckInsAtLocation. Keep this implementation until all Apps have been upgraded.")]
    public class CheckedInBadgeHolderModel
    {
        public Guid BadgeId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PhoneNumber { get; set; }
        public string CompanionName { get; set; }
    }
}
