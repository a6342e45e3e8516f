/*
 * CertificateModel extended with a single type code string.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    public class ResearchModel : CertificateModel
    {
        public string TypeCode { get; set; }
    }
}
