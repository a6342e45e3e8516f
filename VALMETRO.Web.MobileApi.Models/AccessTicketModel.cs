/*
 * Maps a DayBadgeAccess onto the older ticket shape with the same three fields, so apps that still
 * read tickets get the location and the validity window. A null access gives null, not an empty
 * ticket.
 */
using System;

namespace VALMETRO.Web.MobileApi.Models
{
    [Obsolete("It's here for App compatibility, use DayBadgeAccess")]
    public class AccessTicketModel
    {
        public string Location { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }

        public static AccessTicketModel Convert(DayBadgeAccess me)
        {
            return me == null
                ? null
                : new AccessTicketModel
                {
                    Location = me.Location,
                    ValidFrom = me.ValidFrom,
                    ValidTo = me.ValidTo
                };
        }
    }
}
