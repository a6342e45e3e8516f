/*
 * Carries a person's name split into initials, first name, last name prefix and last name.
 */
namespace VALMETRO.Web.MobileApi.Models.Orders
{
    public class DayBadgeCandidateByFullNameSearchModel : BaseModel
    {
        public string Initials { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string LastNamePrefix { get; set; }
    }
}
