/*
 * Request wrapping one day badge order for a DPC checkout.
 */
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models.Orders
{
    public class DayBadgeDpcCheckoutModel : BaseModel
    {
        public DayBadgeOrderModel Order { get; set; }
    }
}
