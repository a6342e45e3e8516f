// Stand-in for Xamarin.Essentials (its platform part is not served here): the folder where the device keeps its data.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    internal static class DataFolder
    {
        /// <summary>
        /// VALMETRO_DATA_DIR when set, else a folder under the temp folder; made when missing.
        /// </summary>
        public static string GetPath(string fileName)
        {
            string folder = Environment.GetEnvironmentVariable("VALMETRO_DATA_DIR");

            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Path.GetTempPath(), "valmetro-data");
            }

            Directory.CreateDirectory(folder);
            return Path.Combine(folder, fileName);
        }
    }
}
