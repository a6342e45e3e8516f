/*
 * Request naming the safety officer by badge Guid.
 */
using VALMETRO.Domain;
using System;

namespace VALMETRO.Web.MobileApi.Models
{
    public class UpdateSafetyOfficerModel : BaseModel
    {
        public Guid BadgeId { get; set; }
    }
}
