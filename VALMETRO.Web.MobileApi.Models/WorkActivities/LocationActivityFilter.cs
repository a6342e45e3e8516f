/*
 * Filter whose hours-ago window defaults to 8 but may be set to null.
 */
namespace VALMETRO.Web.MobileApi.Models.WorkActivities
{
    public class LocationActivityFilter : BaseModel
    {
        public int? HoursAgo { get; set; } = 8;
    }
}
