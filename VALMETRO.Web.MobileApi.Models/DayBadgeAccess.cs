/*
 * Location and validity window of a day badge's access; AccessTicketModel.Convert copies these
 * three fields.
 */
using System;

namespace VALMETRO.Web.MobileApi.Models
{
    public class DayBadgeAccess
    {
        public string Location { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }
    }
}
