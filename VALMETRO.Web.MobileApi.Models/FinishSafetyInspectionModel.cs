/*
 * Device request closing a safety inspection with a closing statement.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    public class FinishSafetyInspectionModel : BaseModel
    {
        public string ClosingStatement { get; set; }
    }
}
