/*
 * Request identifying a badge by its Guid for a shift turnover.
 */
using System;
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    public class TurnOverShiftModel : BaseModel
    {
        public Guid BadgeId { get; set; }
    }
}
