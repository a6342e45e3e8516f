// Stand-in for Plugin.DeviceInfo (not served here): the device platforms; the host stands in for Android.
namespace Plugin.DeviceInfo.Abstractions
{
    public enum Platform
    {
        Android
    }
}
