// Stand-in for the app's server (not on these machines): a user's own badge, a badge's check-ins,
// and the check-outs a user is responsible for, worked out from the badges and check-ins it keeps.
using VALMETRO.Web.MobileApi.Models;

namespace MobileApiServer
{
    public partial class ServerState
    {
        /// <summary>
        /// The badge whose holder is this user; a pass before a day badge.
        /// </summary>
        public BadgeModel OwnBadge(int userId) =>
            this.Badges.Where(b => b.BadgeHolder?.UserId == userId).OrderBy(b => b.IsDayBadge).FirstOrDefault();

        /// <summary>
        /// The badge's stays, the latest first.
        /// </summary>
        public List<BadgeCheckInHistoryItemModel> History(Guid badgeId)
        {
            lock (this.CheckIns)
            {
                return this.CheckIns.Where(c => c.BadgeId == badgeId).OrderByDescending(c => c.CheckInDate)
                    .Select(c => new BadgeCheckInHistoryItemModel { Location = c.Location, CheckInDate = c.CheckInDate, CheckOutDate = c.CheckOutDate }).ToList();
            }
        }

        /// <summary>
        /// The open check-ins this user is to check out.
        /// </summary>
        public List<PendingCheckOutModel> PendingCheckOuts(SeedUser user)
        {
            lock (this.CheckIns)
            {
                return this.Badges.Where(b => b.PendingCheckIn?.CheckOutResponsibleUserId == user.UserId).Select(b => new PendingCheckOutModel
                {
                    BadgeId = b.BadgeId,
                    IsDayBadge = b.IsDayBadge,
                    DateCheckedIn = b.PendingCheckIn.DateCheckedIn,
                    LocationName = b.PendingCheckIn.Location,
                    Name = b.BadgeHolder?.GetFullName(),
                    PhoneNumber = b.BadgeHolder?.PhoneNumber,
                    CheckInResponsible = this.Responsible(b.PendingCheckIn.CheckInResponsibleUserId, b.PendingCheckIn.CheckInResponsibleName),
                    CheckOutResponsible = this.Responsible(b.PendingCheckIn.CheckOutResponsibleUserId, b.PendingCheckIn.CheckOutResponsibleName),
                }).ToList();
            }
        }

        /// <summary>
        /// Moves the check-outs this user is responsible for to a colleague; how many moved.
        /// </summary>
        public int TurnOverShift(SeedUser user, SeedUser colleague)
        {
            lock (this.CheckIns)
            {
                var pending = this.Badges.Where(b => b.PendingCheckIn?.CheckOutResponsibleUserId == user.UserId).ToList();
                foreach (var badge in pending)
                {
                    badge.PendingCheckIn.CheckOutResponsibleUserId = colleague.UserId;
                    badge.PendingCheckIn.CheckOutResponsibleName = colleague.Name;
                }

                return pending.Count;
            }
        }

        /// <summary>
        /// A responsible is named with the badge they hold.
        /// </summary>
        private PendingCheckOutModel.Responsible Responsible(int userId, string name) =>
            new PendingCheckOutModel.Responsible { BadgeId = this.OwnBadge(userId)?.BadgeId ?? Guid.Empty, Name = name };
    }
}
