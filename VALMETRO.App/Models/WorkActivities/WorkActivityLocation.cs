/*
 * A named location with longitude and latitude as doubles, all settable, with no validation.
 */
namespace VALMETRO.App.Models.WorkActivities
{
    public class WorkActivityLocation
    {
        public string LocationName { get; set; }

        public double Longitude { get; set; }

        public double Latitude { get; set; }
    }
}
