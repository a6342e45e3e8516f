/*
 * A remark paired with a state, used by an obsolete badge holder property.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    public class MedicalDataModel
    {
        public string Remark { get; set; }
        public StateModel State { get; set; }
    }
}
