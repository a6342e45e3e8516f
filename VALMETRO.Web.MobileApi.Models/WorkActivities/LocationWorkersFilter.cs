/*
 * Selects workers by location name and scanner user id; the hours-ago window defaults to 8 and may
 * be null.
 */
namespace VALMETRO.Web.MobileApi.Models.WorkActivities
{
    public class LocationWorkersFilter : BaseModel
    {
        public string LocationName { get; set; }

        public int ScannerUserId { get; set; }

        public int? HoursAgo { get; set; } = 8;
    }
}
