/*
 * Offence report payload on top of BaseModel: badge Guid, location, offence type id, photo data
 * with MIME type, and remark.
 */
using System;

namespace VALMETRO.Web.MobileApi.Models
{
    public class OffenceModel : BaseModel
    {
        public Guid BadgeId { get; set; }
        public string Location { get; set; }
        public int OffenceTypeId { get; set; }
        public string PhotoData { get; set; }
        public string PhotoMimeType { get; set; }
        public string Remark { get; set; }
    }
}
