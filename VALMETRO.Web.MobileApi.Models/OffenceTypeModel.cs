/*
 * Plain data holder for one offence type: id, description and ordering value.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    public class OffenceTypeModel
    {
        public string Description { get; set; }
        public int OffenceTypeId { get; set; }
        public int Order { get; set; }
    }
}
