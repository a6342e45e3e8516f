/*
 * Device request giving a badge a compliment at a location under a life saving rule, with photo
 * data, MIME type and remark.
 */
using System;

namespace VALMETRO.Web.MobileApi.Models
{
    public class ComplimentModel : BaseModel
    {
        public Guid BadgeId { get; set; }
        public string Location { get; set; }
        public int LifeSavingRuleId { get; set; }
        public string PhotoData { get; set; }
        public string PhotoMimeType { get; set; }
        public string Remark { get; set; }
    }
}
