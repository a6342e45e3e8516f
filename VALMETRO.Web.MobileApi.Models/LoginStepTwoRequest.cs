/*
 * Second login step, which repeats step one's fields and adds the code. Validity needs the code
 * and every inherited field.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    /// <summary>
    /// Step 2
    /// </summary>
    public class LoginStepTwoRequest : LoginStepOneRequest
    {
        public string AuthenticationCode { get; set; }

        public override bool IsValid => AuthenticationCode != null && base.IsValid;
    }
}
