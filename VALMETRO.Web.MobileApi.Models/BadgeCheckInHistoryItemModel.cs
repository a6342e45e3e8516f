/*
 * One check-in at a location; CheckOutDate is nullable, so an entry may have no check-out time.
 */
using System;

namespace VALMETRO.Web.MobileApi.Models
{
    public class BadgeCheckInHistoryItemModel
    {
        public string Location { get; set; }
        public virtual DateTime CheckInDate { get; set; }
        public virtual DateTime? CheckOutDate { get; set; }
    }
}
