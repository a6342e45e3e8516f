/*
 * Location choice request carrying only the inherited device identifier and token.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    public class ChooseLocationModel : BaseModel
    {
    }
}
