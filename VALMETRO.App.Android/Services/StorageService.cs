/*
 * Stores text files by name in the app's private files directory; ReadFile returns null for a
 * missing file, and WriteFile creates or overwrites it.
 */
using VALMETRO.App.Services;
using Android.App;
using System.IO;

namespace VALMETRO.App.Android.Services
{
    public class StorageService : IStorageService
    {
        public string GetFilePath(string name) => Path.Combine(Application.Context.FilesDir.AbsolutePath, name);

        public string ReadFile(string name)
        {
            var path = GetFilePath(name);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        public void WriteFile(string name, string contents)
        {
            File.WriteAllText(GetFilePath(name), contents);
        }
    }
}
