/*
 * Describes the running device and app. An instance carries the device id, platform and OS version
 * from the device info plugin, and the static members give the app version and a user agent
 * string.
 */
namespace VALMETRO.App.Models
{
    using System.Reflection;
    using Plugin.DeviceInfo;

    public class DeviceSignature
    {
        public DeviceSignature(string deviceIdentifier, string devicePlatform, string deviceVersion)
        {
            this.DeviceIdentifier = deviceIdentifier;
            this.DevicePlatform = devicePlatform;
            this.DeviceVersion = deviceVersion;
        }

        public string DeviceIdentifier { get; }

        public string DevicePlatform { get; }

        public string DeviceVersion { get; }

        /// <summary>
        /// Read once from the informational version attribute of the assembly that holds
        /// AppConstants. It is declared before UserAgent, which reads it during static
        /// initialization.
        /// </summary>
        public static string ProductVersion { get; } = typeof(AppConstants).GetTypeInfo().Assembly
                                                                           .GetCustomAttribute<AssemblyInformationalVersionAttribute>()
                                                                           .InformationalVersion;

        /// <summary>
        /// Each call reads the plugin's current values instead of caching an instance.
        /// </summary>
        public static DeviceSignature Create() => new DeviceSignature(
            CrossDeviceInfo.Current.Id,
            CrossDeviceInfo.Current.Platform.ToString(),
            CrossDeviceInfo.Current.Version);

        /// <summary>
        /// Built once, e.g. "VALMETRO.App/1.2.0 (Pixel 5; Android 11)", from the version and the
        /// device model, platform and OS version.
        /// </summary>
        public static string UserAgent { get; } = $"VALMETRO.App/{ProductVersion} ({CrossDeviceInfo.Current.Model}; {CrossDeviceInfo.Current.Platform} {CrossDeviceInfo.Current.Version})";
    }
}
