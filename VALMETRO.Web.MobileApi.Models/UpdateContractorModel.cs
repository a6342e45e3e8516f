/*
 * Request linking a contractor id to a safety inspection id.
 */
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    public class UpdateContractorModel : BaseModel
    {

        public int ContractorId { get; set; }

        public int SafetyInspectionId { get; set; }

    }
}
