/*
 * Result of a DPC checkout, adding an order id that may be null.
 */
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models.Orders
{
    public class DayBadgeDpcCheckoutResultModel : ResultModel
    {
        public int? OrderId { get; set; }
    }
}
