using System.IO;
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    /// <summary>
    /// A media file upload. The extension and MIME type are always derived from BlobName, never
    /// sent separately.
    /// </summary>
    public class UploadMediaModel : BaseModel
    {
        /// <summary>
        /// The media to upload
        /// </summary>
        public byte[] Data { get; set; } = new byte[0];

        /// <summary>
        /// The filename of the media, including the extension of the file.
        /// </summary>
        public string BlobName { get; set; } = string.Empty;

        /// <summary>
        /// The filename extension, calculated based on the blob name
        /// </summary>
        public string Extension => GetExtension();

        /// <summary>
        /// The mime type, calculated based on the blob name
        /// </summary>
        public string MimeType => GetMimeType();
        
        /// <summary>
        /// The blob storage name provider by inspector
        /// </summary>
        public string BlobContainerName { get; set; }

        /// <summary>
        /// Returns an empty string when BlobName is blank and null when the extension is not in the
        /// lookup. Callers can tell "no name" apart from "unknown type".
        /// </summary>
        private string GetMimeType()
        {
            if (string.IsNullOrWhiteSpace(BlobName))
            {
                return string.Empty;
            }

            // The extension includes the leading dot, so the lookup keys must include it too, for
            // example ".jpg".
            var extension = Path.GetExtension(BlobName);

            if (MimeTypeLookUp.ContentTypes.TryGetValue(extension, out var mimeType))
            {
                return mimeType;
            }

            return null;
        }

        /// <summary>
        /// "photo.jpg" gives ".jpg"; a name without a dot gives ""; a blank name gives "".
        /// </summary>
        private string GetExtension()
        {
            if (string.IsNullOrWhiteSpace(BlobName))
            {
                return string.Empty;
            }

            return Path.GetExtension(BlobName);
        }
    }
}
