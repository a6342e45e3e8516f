/*
 * Contractor identity: a numeric id, a name and an industry, with no behaviour of its own.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    /// <summary>
    /// Represents a contractor
    /// </summary>
    public class ContractorModel
    {
        public int ContractorId { get; set; }
        public string Industry { get; set; }
        public string Name { get; set; }
    }
}
