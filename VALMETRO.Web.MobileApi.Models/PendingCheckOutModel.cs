/*
 * Data holder for a pending check-out: badge, day-badge flag, check-in time, location, name, phone
 * number and two responsible parties.
 */
using System;

namespace VALMETRO.Web.MobileApi.Models
{
    public class PendingCheckOutModel
    {
        public Guid BadgeId { get; set; }
        public bool IsDayBadge { get; set; }
        public DateTime DateCheckedIn { get; set; }
        public string LocationName { get; set; }
        public string Name { get; set; }
        public string PhoneNumber { get; set; }
        public Responsible CheckInResponsible { get; set; }
        public Responsible CheckOutResponsible { get; set; }

        /// <summary>
        /// Nested type shared by CheckInResponsible and CheckOutResponsible, pairing a badge Guid
        /// with a name.
        /// </summary>
        public class Responsible
        {
            public Guid BadgeId { get; set; }
            public string Name { get; set; }
        }
    }
}
