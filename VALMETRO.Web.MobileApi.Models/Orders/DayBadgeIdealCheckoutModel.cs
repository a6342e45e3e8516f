/*
 * Request wrapping a day badge order together with a payment reference for an Ideal checkout.
 */
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models.Orders
{
    public class DayBadgeIdealCheckoutModel : BaseModel
    {
        public DayBadgeOrderModel Order { get; set; }
        public string PaymentReference { get; set; }
    }
}
