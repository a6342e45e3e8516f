/*
 * Holds a requested page number and page size; neither value is checked here.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    public class PagingModel
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }
}
