/*
 * Holds the fields of a day badge order: nullable ids next to name, birth and contact details,
 * plus activation date, weekend and restitution flags, location, project reference, organization,
 * and optional companion and VVF names with their badge ids.
 */
using System;

namespace VALMETRO.Web.MobileApi.Models.Orders
{
    public class DayBadgeOrderModel
    {
        public int? DayBadgeHolderId { get; set; }

        public int? UserId { get; set; }

        public DateTime? DateOfBirth { get; set; }

        public DateTime? DateOfActivation { get; set; }

        public string Email { get; set; }

        public string FirstName { get; set; }

        public string Initials { get; set; }

        public bool IsWeekend { get; set; }

        public bool IsRestitutionCandidate { get; set; }

        public string LastName { get; set; }

        public string LastNamePrefix { get; set; }

        public string Location { get; set; }

        public string ProjectReference { get; set; }

        public string OrganizationName { get; set; }

        public string CompanionName { get; set; }

        /// <summary>
        /// Companion and VVF badge ids are nullable Guids, so an order can carry neither of them.
        /// </summary>
        public Guid? CompanionBadgeId { get; set; }

        public string VvfName { get; set; }

        public Guid? VvfBadgeId { get; set; }

        public string Phone { get; set; }

        public string PlaceOfBirth { get; set; }
    }
}
