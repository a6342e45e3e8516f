/*
 * Employee details for the app: user id, name parts with initials and prefix, and organization id
 * and name. It also holds email, phone, a nullable birth date and the place of birth.
 */
using System;

namespace VALMETRO.Web.MobileApi.Models
{
    public class EmployeeModel
    {
        public int UserId { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string Initials { get; set; }
        public string LastName { get; set; }
        public string LastNamePrefix { get; set; }
        public int OrganizationId { get; set; }
        public string OrganizationName { get; set; }
        public string Phone { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string PlaceOfBirth { get; set; }
    }
}
