/*
 * Payment choices for an order: which methods are available, an optional DPC balance, the unit
 * price with and without tax, and the tax percentage as a whole number.
 */
namespace VALMETRO.Web.MobileApi.Models.Orders
{
    public class PaymentOptionsModel
    {
        public bool SupportsIdealPayments { get; set; }

        public bool SupportsDpcPayments { get; set; }

        public int? DpcBalance { get; set; }

        public decimal UnitPriceTaxIncluded { get; set; }

        public decimal UnitPriceTaxExcluded { get; set; }

        public int TaxPercentage { get; set; }
    }
}
