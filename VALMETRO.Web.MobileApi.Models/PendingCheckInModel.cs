/*
 * Flat data holder for a pending check-in: location, check-in time, the check-in and check-out
 * responsible users by id and name, and a method-type string.
 */
using System;

namespace VALMETRO.Web.MobileApi.Models
{
    public class PendingCheckInModel
    {
        public string Location { get; set; }
        public DateTime DateCheckedIn { get; set; }
        public int CheckInResponsibleUserId { get; set; }
        public string CheckInResponsibleName { get; set; }
        public int CheckOutResponsibleUserId { get; set; }
        public string CheckOutResponsibleName { get; set; }
        public string CheckInMethodType { get; set; }
    }
}
