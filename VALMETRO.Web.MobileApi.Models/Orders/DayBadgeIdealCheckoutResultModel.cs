/*
 * Result of an Ideal checkout: a nullable order id and a URL to send the payer to.
 */
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models.Orders
{
    public class DayBadgeIdealCheckoutResultModel : ResultModel
    {
        public int? OrderId { get; set; }
        public string PaymentRedirectUrl { get; set; }
    }
}
