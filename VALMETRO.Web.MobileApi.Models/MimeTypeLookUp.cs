using System;
using System.Collections.Generic;

namespace VALMETRO.Web.MobileApi.Models
{
    /// <summary>
    /// The MIME types of the media the app uploads, keyed by extension with the leading dot, as
    /// Path.GetExtension gives it.
    /// </summary>
    public static class MimeTypeLookUp
    {
        public static readonly IDictionary<string, string> ContentTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".jpg", "image/jpeg" },
            { ".jpeg", "image/jpeg" },
            { ".png", "image/png" },
            { ".gif", "image/gif" },
            { ".bmp", "image/bmp" },
            { ".heic", "image/heic" },
            { ".mp4", "video/mp4" },
            { ".m4v", "video/x-m4v" },
            { ".mov", "video/quicktime" },
            { ".3gp", "video/3gpp" },
        };
    }
}
