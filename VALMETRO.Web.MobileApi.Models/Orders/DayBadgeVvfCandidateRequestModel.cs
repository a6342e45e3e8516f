/*
 * Request holding a badge number and a name check string for a VVF lookup.
 */
namespace VALMETRO.Web.MobileApi.Models.Orders
{
    public class DayBadgeVvfCandidateRequestModel : BaseModel
    {
        public int BadgeNumber { get; set; }

        public string BadgeNameCheck { get; set; }
    }
}
