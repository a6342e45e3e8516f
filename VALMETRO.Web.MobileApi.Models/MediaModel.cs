/*
 * Holds file content and name, and derives the MIME type on every read by looking up the name's
 * extension in MimeTypeLookUp.
 */
using System.IO;

namespace VALMETRO.Web.MobileApi.Models
{
    public class MediaModel
    {
        public string Content { get; set; } = string.Empty;
        public string Filename { get; set; } = string.Empty;

        public string MimeType => GetMimeType();

        private string GetMimeType()
        {
            // A blank name gives an empty string, while an unknown extension gives null.
            if (string.IsNullOrWhiteSpace(Filename))
            {
                return string.Empty;
            }

            // Keeps the dot, e.g. "photo.jpg" gives ".jpg".
            var extension = Path.GetExtension(Filename);

            if (MimeTypeLookUp.ContentTypes.TryGetValue(extension, out var returnValue))
            {
                return returnValue;
            }
            else
            {
                return null;
            }
        }
    }
}
