/*
 * Has no members, so it serializes as an object with no fields.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    public class EmptyModel
    {
    }
}
