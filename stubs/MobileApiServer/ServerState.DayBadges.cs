// Stand-in for the app's server (not on these machines): the day-badge bookkeeping: employees and
// earlier day-badge holders, the badge numbers, the organisations' credits, the price and the orders.
using VALMETRO.Domain;
using VALMETRO.Domain.Data;
using VALMETRO.Web.MobileApi.Models;
using VALMETRO.Web.MobileApi.Models.Enums;
using VALMETRO.Web.MobileApi.Models.Orders;

namespace MobileApiServer
{
    /// <summary>
    /// An order of one day badge; the badge is made once the order is paid.
    /// </summary>
    public class DayBadgeOrderRecord : IPayableOrder
    {
        public int OrderId { get; set; }
        public string BuckarooTransactionId { get; set; }
        public PaymentStatusType PaymentStatus { get; set; }
        public PaymentType PaymentType { get; set; }
        public DateTime PurchaseDate { get; set; }
        public int RequestOrganizationId { get; set; }
        public int RequestEmploymentId { get; set; }
        public int RequestUserId { get; set; }
        public string CustomerReference { get; set; }
        public string RequestEmail { get; set; }
        public OrderType OrderType { get; set; } = OrderType.DayBadge;
        public decimal Amount { get; set; }
        public DayBadgeOrderModel Order { get; set; }
        public Guid? BadgeId { get; set; }
    }

    public class DayBadgePrice
    {
        public decimal UnitPriceTaxExcluded { get; set; }
        public int TaxPercentage { get; set; }
        public decimal UnitPriceTaxIncluded => Math.Round(this.UnitPriceTaxExcluded * (100 + this.TaxPercentage) / 100, 2);
    }

    public partial class ServerState
    {
        public List<EmployeeModel> Employees { get; set; } = new List<EmployeeModel>();
        public List<DayBadgeHolderModel> DayBadgeHolders { get; set; } = new List<DayBadgeHolderModel>();

        /// <summary>
        /// The number printed on each VALMETRO badge.
        /// </summary>
        public Dictionary<int, Guid> BadgeNumbers { get; set; } = new Dictionary<int, Guid>();
        public List<OrganizationDayBadgeCredits> DayBadgeCredits { get; set; } = new List<OrganizationDayBadgeCredits>();
        public DayBadgePrice DayBadgePrice { get; set; } = new DayBadgePrice();
        public List<DayBadgeOrderRecord> DayBadgeOrders { get; } = new List<DayBadgeOrderRecord>();

        /// <summary>
        /// Whoever holds a valid VALMETRO badge gets no day badge.
        /// </summary>
        public bool HasValmetroBadge(int userId) => this.Badges.Any(b => b.IsValmetroBadge && b.IsActive() && b.BadgeHolder?.UserId == userId);

        /// <summary>
        /// The employees and the earlier day-badge holders, as the order form's search shows them.
        /// </summary>
        public IEnumerable<DayBadgeCandidateModel> DayBadgeCandidates()
        {
            lock (this.DayBadgeOrders)
            {
                return this.Employees.Select(e => new DayBadgeCandidateModel
                {
                    UserId = e.UserId,
                    FullName = PersonNameFormatter.FormatFormalName(e.Initials, e.FirstName, e.LastNamePrefix, e.LastName),
                    OrganizationName = e.OrganizationName,
                    DateOfBirth = e.DateOfBirth,
                    PlaceOfBirth = e.PlaceOfBirth,
                    NumberOfDayBadges = this.Badges.Count(b => b.IsDayBadge && b.BadgeHolder?.UserId == e.UserId),
                    CanHaveDayBadge = !this.HasValmetroBadge(e.UserId),
                }).Concat(this.DayBadgeHolders.Select(h => new DayBadgeCandidateModel
                {
                    DayBadgeHolderId = h.DayBadgeHolderId,
                    FullName = PersonNameFormatter.FormatFormalName(h.Initials, h.FirstName, h.LastNamePrefix, h.LastName),
                    OrganizationName = h.OrganizationName,
                    DateOfBirth = h.DateOfBirth,
                    PlaceOfBirth = h.PlaceOfBirth,
                    NumberOfDayBadges = this.DayBadgeOrders.Count(o => o.BadgeId != null && o.Order.DayBadgeHolderId == h.DayBadgeHolderId),
                    CanHaveDayBadge = true,
                })).ToList();
            }
        }

        /// <summary>
        /// The organisation that pays for what this user orders.
        /// </summary>
        public int? OrganizationOf(SeedUser user) => this.Employees.FirstOrDefault(e => e.UserId == user.UserId)?.OrganizationId;

        public DayBadgeOrderRecord AddOrder(DayBadgeOrderRecord record)
        {
            lock (this.DayBadgeOrders)
            {
                record.OrderId = this.DayBadgeOrders.Count + 1;
                record.PurchaseDate = DateTime.Now;
                this.DayBadgeOrders.Add(record);
                return record;
            }
        }

        /// <summary>
        /// Takes one credit of the organisation; false when it has none left.
        /// </summary>
        public bool TakeCredit(int? organizationId)
        {
            lock (this.DayBadgeCredits)
            {
                var credits = this.DayBadgeCredits.FirstOrDefault(c => c.OrganizationId == organizationId);
                if (credits == null || credits.Balance < 1)
                {
                    return false;
                }

                credits.OriginalBalance ??= credits.Balance;
                credits.Balance--;
                credits.WasChanged = true;
                return true;
            }
        }

        /// <summary>
        /// The billing stand-in leaves an iDEAL order unpaid; only a test marks it paid.
        /// </summary>
        public void MarkPaid(int orderId) => this.Pay(this.DayBadgeOrders.Single(o => o.OrderId == orderId));

        /// <summary>
        /// The order is paid: a new person becomes a day-badge holder, and the day badge is made for
        /// the period from the activation, over the weekend when asked.
        /// </summary>
        public void Pay(DayBadgeOrderRecord record)
        {
            var order = record.Order;
            lock (this.DayBadgeOrders)
            {
                if (order.UserId == null && order.DayBadgeHolderId == null)
                {
                    order.DayBadgeHolderId = this.DayBadgeHolders.Select(h => h.DayBadgeHolderId).DefaultIfEmpty().Max() + 1;
                    this.DayBadgeHolders.Add(new DayBadgeHolderModel
                    {
                        DayBadgeHolderId = order.DayBadgeHolderId.Value, Initials = order.Initials, FirstName = order.FirstName, LastNamePrefix = order.LastNamePrefix, LastName = order.LastName,
                        Email = order.Email, Phone = order.Phone, OrganizationName = order.OrganizationName, DateOfBirth = order.DateOfBirth, PlaceOfBirth = order.PlaceOfBirth,
                    });
                }

                var period = DayBadgePeriod.Create(order.DateOfActivation, order.IsWeekend);
                var badge = new BadgeModel
                {
                    BadgeId = Guid.NewGuid(),
                    TypeOfBadge = BadgeTypes.DayBadge,
                    State = new StateModel { Code = "Active", Description = "Actief" },
                    CompanionName = order.CompanionName,
                    DayBadge = new BadgeModel.DayBadgeExtension { IsWeekendPeriod = period.UseWeekendExtention, ValidFrom = period.StartTime, ValidUntil = period.EndTime },
                    BadgeHolder = new BadgeHolderModel
                    {
                        UserId = order.UserId ?? 0,
                        FirstName = order.FirstName,
                        LastName = PersonNameFormatter.FormatLastName(order.LastNamePrefix, order.LastName),
                        OrganizationName = order.OrganizationName,
                        PhoneNumber = order.Phone,
                        RailAlertCertificates = new List<CertificateGroupModel>(),
                        DayBadgeAccess = new DayBadgeAccess { Location = order.Location, ValidFrom = period.StartTime, ValidTo = period.EndTime },
                    },
                };
                lock (this.CheckIns)
                {
                    this.Badges.Add(badge);
                }

                record.PaymentStatus = PaymentStatusType.Success;
                record.BadgeId = badge.BadgeId;
            }
        }
    }
}
