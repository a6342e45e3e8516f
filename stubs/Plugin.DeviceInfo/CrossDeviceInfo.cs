// Stand-in for Plugin.DeviceInfo (not served here): the device's id is a GUID made once and kept in device-id.txt in the data folder; platform Android, version and model of the host stand-in.
using System;
using System.IO;
using Plugin.DeviceInfo.Abstractions;

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        private static readonly Lazy<DeviceInfoImplementation> Instance = new Lazy<DeviceInfoImplementation>(() => new DeviceInfoImplementation());

        public static DeviceInfoImplementation Current => Instance.Value;
    }

    public class DeviceInfoImplementation
    {
        internal DeviceInfoImplementation()
        {
            Id = ReadOrMakeId();
        }

        public string Id { get; }

        public Platform Platform => Platform.Android;

        public string Version => Environment.OSVersion.Version.ToString();

        public string Model => "Host stand-in";

        // The folder is VALMETRO_DATA_DIR when set, else a folder under the temp folder.
        private static string ReadOrMakeId()
        {
            string folder = Environment.GetEnvironmentVariable("VALMETRO_DATA_DIR");

            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Path.GetTempPath(), "valmetro-data");
            }

            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "device-id.txt");

            if (File.Exists(path) && Guid.TryParse(File.ReadAllText(path).Trim(), out Guid id))
            {
                return id.ToString();
            }

            string made = Guid.NewGuid().ToString();
            File.WriteAllText(path, made);
            return made;
        }
    }
}
