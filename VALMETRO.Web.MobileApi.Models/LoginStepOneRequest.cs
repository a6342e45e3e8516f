/*
 * Carries device details and credentials for the first login step. IsValid is virtual, so the
 * second step can add its own requirement.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    /// <summary>
    /// Step 1
    /// </summary>
    public class LoginStepOneRequest : IValidatableModel
    {
        public string DeviceIdentifier
        {
            get; set;
        }

        public string DevicePlatform { get; set; }
        public string DeviceVersion { get; set; }

        public string Email { set; get; }

        public virtual bool IsValid
        {
            get
            {
                // Requires each of the five strings to be non-null; empty strings are not
                // rejected.
                return this.DeviceIdentifier != null &&
                    this.DevicePlatform != null &&
                    this.DeviceVersion != null &&
                    this.Email != null &&
                    this.Password != null;
            }
        }

        public string Password { set; get; }
    }
}
