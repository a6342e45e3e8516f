/*
 * Flags for two payment kinds, plus DpcBalance, which is nullable so it may hold no value.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    public class PaymentOptions
    {
        public bool SupportsIdealPayments { get; set; }
        public bool SupportsDpcPayments { get; set; }
        public int? DpcBalance { get; set; }
    }
}
