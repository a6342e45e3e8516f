// Stand-in for Xamarin.Essentials (its platform part is not served here): preferences kept as "key<TAB>value" lines in preferences.txt in the data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        /// <summary>
        /// Each Get reads the whole file and each Set rewrites it under one lock, where
        /// Xamarin.Essentials keeps values in the platform's own preference store
        /// (SharedPreferences on Android).
        /// </summary>
        private const string FileName = "preferences.txt";
        private static readonly object Gate = new object();

        public static int Get(string key, int defaultValue)
        {
            return Read(key) is string text && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;
        }

        public static double Get(string key, double defaultValue)
        {
            return Read(key) is string text && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : defaultValue;
        }

        public static void Set(string key, int value)
        {
            Write(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void Set(string key, double value)
        {
            Write(key, value.ToString("R", CultureInfo.InvariantCulture));
        }

        private static string Read(string key)
        {
            CheckKey(key);

            lock (Gate)
            {
                return Load().TryGetValue(key, out string text) ? text : null;
            }
        }

        private static void Write(string key, string text)
        {
            CheckKey(key);

            lock (Gate)
            {
                Dictionary<string, string> values = Load();
                values[key] = text;
                File.WriteAllLines(DataFolder.GetPath(FileName), values.Select(x => x.Key + "\t" + x.Value));
            }
        }

        private static Dictionary<string, string> Load()
        {
            var values = new Dictionary<string, string>();
            string path = DataFolder.GetPath(FileName);

            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.IndexOf('\t');

                    if (tab > 0)
                    {
                        values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                }
            }

            return values;
        }

        private static void CheckKey(string key)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            if (key.Length == 0 || key.IndexOfAny(new[] { '\t', '\r', '\n' }) >= 0)
            {
                throw new ArgumentException("A key must be non-empty and hold no tab or line break.", nameof(key));
            }
        }
    }
}
