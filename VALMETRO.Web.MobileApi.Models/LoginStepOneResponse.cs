/*
 * Answers the first login step with one flag: whether an authentication code was sent.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    public class LoginStepOneResponse
    {
        public bool AuthenticationCodeSent { get; set; }
    }
}
