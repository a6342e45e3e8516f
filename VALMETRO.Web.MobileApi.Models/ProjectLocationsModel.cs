/*
 * Wraps a list of project locations; the list starts null.
 */
using System.Collections.Generic;

namespace VALMETRO.Web.MobileApi.Models
{
    public class ProjectLocationsModel
    {
        public List<ProjectLocationModel> Locations { get; set; }
    }
}
