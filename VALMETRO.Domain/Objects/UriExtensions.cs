using System;

namespace VALMETRO.Domain.Objects {
    /// <summary>
    /// Turns link texts into addresses.
    /// </summary>
    public static class UriExtensions {
        /// <summary>
        /// True for a text that is an absolute address; null and relative paths give false.
        /// </summary>
        public static bool IsAbsoluteUri(this string value) { return Uri.TryCreate(value, UriKind.Absolute, out var uri) && !uri.IsFile; }

        public static Uri ToUri(this string value) { return new Uri(value, UriKind.RelativeOrAbsolute); }
    }
}
