/*
 * Request that pairs a companion badge with a day badge and carries the device credentials.
 */
using System;

namespace VALMETRO.Web.MobileApi.Models
{
    public class AssignDayBadgeCompanion : BaseModel
    {
        public Guid CompanionBadgeId { get; set; }
        public Guid DayBadgeId { get; set; }
    }
}
