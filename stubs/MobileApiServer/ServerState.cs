// Stand-in for the app's server (not on these machines): the state it keeps in memory, seeded
// from seed.json.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;

namespace MobileApiServer
{
    public class SeedUser
    {
        public int UserId { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public List<string> Permissions { get; set; } = new List<string>();
    }

    /// <summary>
    /// One stay at a location; open until it has a check-out date.
    /// </summary>
    public class CheckInRecord
    {
        public Guid BadgeId { get; set; }
        public string Location { get; set; }
        public DateTime CheckInDate { get; set; }
        public DateTime? CheckOutDate { get; set; }
        public GeoLocationModel GeoLocation { get; set; }
        public int CheckInUserId { get; set; }
    }

    public partial class ServerState
    {
        public List<SeedUser> Users { get; set; } = new List<SeedUser>();
        public Dictionary<int, string> LifeSavingRules { get; set; } = new Dictionary<int, string>();
        public List<OffenceTypeModel> OffenceTypes { get; set; } = new List<OffenceTypeModel>();
        public List<string> Locations { get; set; } = new List<string>();
        public List<BadgeModel> Badges { get; set; } = new List<BadgeModel>();
        public List<CheckInRecord> CheckIns { get; } = new List<CheckInRecord>();

        private readonly ConcurrentDictionary<string, string> sentCodes = new ConcurrentDictionary<string, string>();
        private readonly ConcurrentDictionary<Guid, SeedUser> devices = new ConcurrentDictionary<Guid, SeedUser>();

        public SeedUser FindUser(string email, string password) =>
            this.Users.FirstOrDefault(u => string.Equals(u.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase) && u.Password == password);

        /// <summary>
        /// A fresh code for this device and user, "sent" by printing it on the console.
        /// </summary>
        public void SendCode(string deviceIdentifier, SeedUser user)
        {
            var code = RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
            this.sentCodes[deviceIdentifier + "|" + user.Email] = code;
            Console.WriteLine($"Authentication code for {user.Email}: {code}");
        }

        /// <summary>
        /// The code last sent to a user, as the user would read it.
        /// </summary>
        public string LastSentCode(string email) =>
            this.sentCodes.Where(c => c.Key.EndsWith("|" + email, StringComparison.OrdinalIgnoreCase)).Select(c => c.Value).LastOrDefault();

        /// <summary>
        /// A code is used once; a right one gives the device a new token.
        /// </summary>
        public Guid? ActivateDevice(string deviceIdentifier, SeedUser user, string code)
        {
            var key = deviceIdentifier + "|" + user.Email;
            if (code == null || !this.sentCodes.TryGetValue(key, out var sent) || sent != code.Trim())
            {
                return null;
            }

            this.sentCodes.TryRemove(key, out _);
            var token = Guid.NewGuid();
            this.devices[token] = user;
            return token;
        }

        public BadgeModel FindBadge(string code) =>
            Guid.TryParse(code?.Trim(), out var id) ? this.Badges.FirstOrDefault(b => b.BadgeId == id) : null;

        /// <summary>
        /// Checks the badge in, or moves its open check-in; the location it was at before, if
        /// another.
        /// </summary>
        public string CheckIn(BadgeModel badge, string location, DateTime date, SeedUser user, GeoLocationModel position)
        {
            lock (this.CheckIns)
            {
                var open = this.CheckIns.FirstOrDefault(c => c.BadgeId == badge.BadgeId && c.CheckOutDate == null);
                var previous = open?.Location;
                if (open == null)
                {
                    this.CheckIns.Add(open = new CheckInRecord { BadgeId = badge.BadgeId, CheckInDate = date });
                }

                open.Location = location;
                open.GeoLocation = position;
                open.CheckInUserId = user.UserId;
                badge.PendingCheckIn = new PendingCheckInModel
                {
                    Location = location,
                    DateCheckedIn = open.CheckInDate,
                    CheckInResponsibleUserId = user.UserId,
                    CheckInResponsibleName = user.Name,
                    CheckOutResponsibleUserId = user.UserId,
                    CheckOutResponsibleName = user.Name,
                };
                return string.Equals(previous, location, StringComparison.OrdinalIgnoreCase) ? null : previous;
            }
        }

        /// <summary>
        /// Closes the open check-in; the location it was at, null when there was none.
        /// </summary>
        public string CheckOut(BadgeModel badge, DateTime date)
        {
            lock (this.CheckIns)
            {
                var open = this.CheckIns.FirstOrDefault(c => c.BadgeId == badge.BadgeId && c.CheckOutDate == null);
                if (open != null)
                {
                    open.CheckOutDate = date;
                    badge.PendingCheckIn = null;
                }

                return open?.Location;
            }
        }

        /// <summary>
        /// Enough rest lies between the last check-out and the start of the current shift (now,
        /// when not checked in).
        /// </summary>
        public bool HadEnoughRest(Guid badgeId, TimeSpan rest)
        {
            lock (this.CheckIns)
            {
                var open = this.CheckIns.FirstOrDefault(c => c.BadgeId == badgeId && c.CheckOutDate == null);
                var lastCheckOut = this.CheckIns.Where(c => c.BadgeId == badgeId && c.CheckOutDate != null).Max(c => c.CheckOutDate);
                return lastCheckOut == null || (open?.CheckInDate ?? DateTime.Now) - lastCheckOut.Value >= rest;
            }
        }

        public SeedUser UserOfDevice(string token) =>
            Guid.TryParse(token, out var guid) && this.devices.TryGetValue(guid, out var user) ? user : null;
    }
}
