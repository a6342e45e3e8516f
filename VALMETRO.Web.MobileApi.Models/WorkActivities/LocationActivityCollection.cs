/*
 * Groups location activities with a timestamp and an hours-ago window.
 */
using System;
using System.Collections.Generic;

namespace VALMETRO.Web.MobileApi.Models.WorkActivities
{
    public class LocationActivityCollection
    {
        public DateTime When { get; set; }

        public int HoursAgo { get; set; }

        public IList<LocationActivity> Locations { get; set; }
    }
}
