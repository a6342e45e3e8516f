/*
 * Base for device-authenticated requests; adds nothing to the inherited device identifier and
 * token.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    public class BaseModel : DeviceAccessToken
    {
    }
}
