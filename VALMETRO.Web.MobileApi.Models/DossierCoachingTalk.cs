/*
 * Has no members beyond an empty public constructor.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    public class DossierCoachingTalk
    {
        public DossierCoachingTalk()
        {
        }
    }
}
