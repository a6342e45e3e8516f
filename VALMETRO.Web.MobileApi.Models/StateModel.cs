/*
 * Pairs a code string with a description string.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    public class StateModel
    {
        public string Code { get; set; }

        public string Description { get; set; }
    }
}
