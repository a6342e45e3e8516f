/*
 * Single-step login request with device data and credentials. IsValid is implemented explicitly,
 * so it is reachable only through IValidatableModel.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    public class LoginRequest : BaseModel, IValidatableModel
    {
        public string DevicePlatform { get; set; }
        public string DeviceVersion { get; set; }

        public string Email { set; get; }
        public string Password { set; get; }

        bool IValidatableModel.IsValid
        {
            get
            {
                // Valid only when all five strings are non-null; empty strings still pass.
                return this.DeviceIdentifier != null &&
                    this.DevicePlatform != null &&
                    this.DeviceVersion != null &&
                    this.Email != null &&
                    this.Password != null;
            }
        }
    }
}
