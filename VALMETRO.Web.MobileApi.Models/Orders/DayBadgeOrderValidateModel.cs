/*
 * Request wrapping a day badge order that is to be validated.
 */
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models.Orders
{
    public class DayBadgeOrderValidateModel : BaseModel
    {
        public DayBadgeOrderModel Order { get; set; }
    }
}
