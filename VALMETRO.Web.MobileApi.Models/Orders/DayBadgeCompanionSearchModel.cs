/*
 * Obsolete request type that carries only a free-text search string.
 */
using System;

namespace VALMETRO.Web.MobileApi.Models.Orders
{
    [Obsolete("To be removed once Apps are at level v2.3 in the field")]
    public class DayBadgeCompanionSearchModel : BaseModel
    {
        public string SearchText { get; set; }
    }
}
