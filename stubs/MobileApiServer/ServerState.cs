// Stand-in for the app's server (not on these machines): the state it keeps in memory, seeded
// from seed.json.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using VALMETRO.Web.MobileApi.Models;

namespace MobileApiServer
{
    public class SeedUser
    {
        public int UserId { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public List<string> Permissions { get; set; } = new List<string>();
    }

    public class ServerState
    {
        public List<SeedUser> Users { get; set; } = new List<SeedUser>();
        public Dictionary<int, string> LifeSavingRules { get; set; } = new Dictionary<int, string>();
        public List<OffenceTypeModel> OffenceTypes { get; set; } = new List<OffenceTypeModel>();
        public List<string> Locations { get; set; } = new List<string>();
        public ConcurrentQueue<CheckInScannerPositionUpdate> ScannerPositions { get; } = new ConcurrentQueue<CheckInScannerPositionUpdate>();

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

        public SeedUser UserOfDevice(string token) =>
            Guid.TryParse(token, out var guid) && this.devices.TryGetValue(guid, out var user) ? user : null;
    }
}
