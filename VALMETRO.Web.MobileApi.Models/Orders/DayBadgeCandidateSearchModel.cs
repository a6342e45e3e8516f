/*
 * Search request pairing free search text with a paging model.
 */
namespace VALMETRO.Web.MobileApi.Models.Orders
{
    public class DayBadgeCandidateSearchModel : BaseModel
    {
        public string SearchText { get; set; }

        public PagingModel Page { get; set; }
    }
}
