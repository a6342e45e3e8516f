using System;

namespace VALMETRO.Web.MobileApi.Models
{
    /// <summary>
    /// The device credentials sent with every BaseModel request.
    /// </summary>
    public class DeviceAccessToken
    {
        /// <summary>
        /// Device IMEI for example
        /// </summary>
        public string DeviceIdentifier { get; set; }
        public Guid DeviceToken { get; set; }
    }
}
