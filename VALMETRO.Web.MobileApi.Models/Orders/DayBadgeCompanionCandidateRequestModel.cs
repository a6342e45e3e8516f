/*
 * Request holding a badge number and a name check string for a companion lookup.
 */
namespace VALMETRO.Web.MobileApi.Models.Orders
{
    public class DayBadgeCompanionCandidateRequestModel : BaseModel
    {
        public int BadgeNumber { get; set; }

        public string BadgeNameCheck { get; set; }
    }
}
