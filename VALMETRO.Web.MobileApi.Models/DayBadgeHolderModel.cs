/*
 * Personal and contact details of a day badge holder: id, name parts with initials and last-name
 * prefix, and organization. It also holds email, phone, a nullable birth date and the place of
 * birth.
 */
using System;
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    public class DayBadgeHolderModel
    {
        public int DayBadgeHolderId { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string Initials { get; set; }
        public string LastName { get; set; }
        public string LastNamePrefix { get; set; }
        public string OrganizationName { get; set; }
        public string Phone { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string PlaceOfBirth { get; set; }
    }
}
