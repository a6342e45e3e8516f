/*
 * Activity summary for one location: the scanner user with name and phone, when that scanner was
 * last seen, a geolocation, the latest check-in and optional check-out, and the counts of both.
 */
using System;
using VALMETRO.Domain;
using Newtonsoft.Json;

namespace VALMETRO.Web.MobileApi.Models.WorkActivities
{
    public class LocationActivity
    {
        public string LocationName { get; set; }
        public int ScannerUserId { get; set; }
        public string ScannerName { get; set; }
        public string ScannerPhoneNumber { get; set; }
        public DateTime ScannerLastSeenDate { get; set; }
        public GeoLocationModel Geolocation { get; set; }
        public DateTime LastCheckIn { get; set; }
        public DateTime? LastCheckOut { get; set; }
        public int NumberOfCheckIns { get; set; }
        public int NumberOfCheckOuts { get; set; }

        /// <summary>
        /// Left out of JSON; clamped at zero, e.g. 5 check-ins and 3 check-outs give 2, while 3 and
        /// 5 give 0 rather than -2.
        /// </summary>
        [JsonIgnore]
        public int NumberOfPendingCheckIns => Math.Max(0, NumberOfCheckIns - NumberOfCheckOuts);
    }
}
