/*
 * Workers seen at one location by one scanner user within an hours-ago window, with the scanner's
 * name and phone. Each worker has a scanned name, a sort name, a badge id, a day badge flag, a
 * geolocation, a check-in and an optional check-out, and shows a single display time.
 */
using System;
using System.Collections.Generic;
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models.WorkActivities
{
    public class LocationWorkers
    {
        public DateTime When { get; set; }

        public int HoursAgo { get; set; }

        public string LocationName { get; set; }

        public int ScannerUserId { get; set; }

        public string ScannerName { get; set; }

        public string ScannerPhoneNumber { get; set; }

        public ICollection<Worker> Workers { get; set; }

        public class Worker
        {
            public string ScannedFullName { get; set; }

            public string SortOrderName { get; set; }

            public Guid BadgeId { get; set; }

            public bool IsDayBadge { get; set; }

            public GeoLocationModel GeoLocation { get; set; }

            public DateTime CheckIn { get; set; }

            public DateTime? CheckOut { get; set; }

            /// <summary>
            /// Shows the check-out time when present, otherwise the check-in time, as HH:mm; e.g.
            /// in at 07:05 and out at 16:30 gives 16:30, and with no check-out it gives 07:05.
            /// </summary>
            public string CheckInOrOutDisplayTime
            {
                get
                {
                    if (CheckOut.HasValue)
                        return CheckOut.Value.ToString("HH:mm");
                    else
                        return CheckIn.ToString("HH:mm");
                }
            }
        }
    }
}
