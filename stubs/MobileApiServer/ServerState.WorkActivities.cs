// Stand-in for the app's server (not on these machines): the activity map's view of the check-ins
// and the scanners' positions.
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models.WorkActivities;

namespace MobileApiServer
{
    public partial class ServerState
    {
        /// <summary>
        /// One per location and scanner with check-ins since start. The pin goes where the scanner
        /// last reported from that location, else where its last check-in there was made, else on
        /// the project location; with none of these there is no pin.
        /// </summary>
        public List<LocationActivity> LocationActivities(DateTime start)
        {
            lock (this.CheckIns)
            {
                return this.CheckIns.Where(c => c.CheckInDate >= start)
                    .GroupBy(c => (c.Location, c.CheckInUserId))
                    .Select(g =>
                    {
                        var position = this.ScannerPositions.Values
                            .Where(p => p.UserId == g.Key.CheckInUserId && string.Equals(p.LocationName, g.Key.Location, StringComparison.OrdinalIgnoreCase))
                            .OrderBy(p => p.When).LastOrDefault();
                        var lastCheckIn = g.Max(c => c.CheckInDate);
                        return new LocationActivity
                        {
                            LocationName = g.Key.Location,
                            ScannerUserId = g.Key.CheckInUserId,
                            ScannerName = this.Users.FirstOrDefault(u => u.UserId == g.Key.CheckInUserId)?.Name,
                            ScannerPhoneNumber = this.PhoneOf(g.Key.CheckInUserId),
                            ScannerLastSeenDate = position != null && position.When > lastCheckIn ? position.When : lastCheckIn,
                            Geolocation = position?.Position
                                ?? g.Where(c => c.GeoLocation != null).OrderBy(c => c.CheckInDate).LastOrDefault()?.GeoLocation
                                ?? this.ProjectLocations.FirstOrDefault(l => string.Equals(l.LocationName, g.Key.Location, StringComparison.OrdinalIgnoreCase))?.GeoLocation,
                            LastCheckIn = lastCheckIn,
                            LastCheckOut = g.Max(c => c.CheckOutDate),
                            NumberOfCheckIns = g.Count(),
                            NumberOfCheckOuts = g.Count(c => c.CheckOutDate != null),
                        };
                    })
                    .Where(a => a.Geolocation != null)
                    .ToList();
            }
        }

        /// <summary>
        /// Per badge that this scanner checked in at the location since start, its latest stay.
        /// </summary>
        public List<LocationWorkers.Worker> LocationWorkers(string location, int scannerUserId, DateTime start)
        {
            lock (this.CheckIns)
            {
                return this.CheckIns
                    .Where(c => c.CheckInDate >= start && c.CheckInUserId == scannerUserId && string.Equals(c.Location, location?.Trim(), StringComparison.OrdinalIgnoreCase))
                    .GroupBy(c => c.BadgeId)
                    .Select(g => g.OrderBy(c => c.CheckInDate).Last())
                    .Select(c =>
                    {
                        var badge = this.Badges.FirstOrDefault(b => b.BadgeId == c.BadgeId);
                        return new LocationWorkers.Worker
                        {
                            ScannedFullName = badge?.BadgeHolder?.GetFullName(),
                            SortOrderName = $"{badge?.BadgeHolder?.LastName} {badge?.BadgeHolder?.FirstName}",
                            BadgeId = c.BadgeId,
                            IsDayBadge = badge?.IsDayBadge ?? false,
                            GeoLocation = c.GeoLocation,
                            CheckIn = c.CheckInDate,
                            CheckOut = c.CheckOutDate,
                        };
                    })
                    .ToList();
            }
        }

        /// <summary>
        /// The number on the user's badge, else the one on record as employee.
        /// </summary>
        public string PhoneOf(int userId) =>
            this.Badges.Select(b => b.BadgeHolder).FirstOrDefault(h => h?.UserId == userId && !string.IsNullOrWhiteSpace(h.PhoneNumber))?.PhoneNumber
                ?? this.Employees.FirstOrDefault(e => e.UserId == userId)?.Phone;
    }
}
