/*
 * Flat record of a companion: badge id, optional badge number, full name, user id, organization
 * and birth details; the whole type is marked obsolete.
 */
using System;

namespace VALMETRO.Web.MobileApi.Models.Orders
{
    [Obsolete("To be removed once Apps are at level v2.3 in the field")]
    public class DayBadgeCompanionModel
    {
        public Guid BadgeId { get; set; }

        public int? BadgeNumber { get; set; }

        public string FullName { get; set; }

        public int UserId { get; set; }

        public string OrganizationName { get; set; }

        public DateTime? DateOfBirth { get; set; }

        public string PlaceOfBirth { get; set; }
    }
}
