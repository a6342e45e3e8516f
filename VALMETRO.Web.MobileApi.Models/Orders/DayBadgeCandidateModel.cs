/*
 * Describes one person who may get a day badge: nullable user and holder ids, identity and birth
 * details, a badge number, an optional photo id, a count of day badges and an eligibility flag.
 */
using System;

namespace VALMETRO.Web.MobileApi.Models.Orders
{
    public class DayBadgeCandidateModel
    {
        /// <summary>
        /// Both ids are nullable, so either one may be missing.
        /// </summary>
        public int? UserId { get; set; }

        public int? DayBadgeHolderId { get; set; }

        public string FullName { get; set; }

        public string OrganizationName { get; set; }

        public DateTime? DateOfBirth { get; set; }

        public string PlaceOfBirth { get; set; }

        public string BadgeNumber { get; set; }

        public int NumberOfDayBadges { get; set; }

        public int? PhotoId { get; set; }

        public bool CanHaveDayBadge { get; set; }
    }
}
