/*
 * Extends BaseModel with a single employment id.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    public class PostSafetyInspectorModel : BaseModel
    {
        public int EmploymentId { get; set; }
    }
}
