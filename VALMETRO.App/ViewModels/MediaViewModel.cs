using System.IO;
using VALMETRO.App.Services;
using VALMETRO.Web.MobileApi.Models;
using Xamarin.Forms;

namespace VALMETRO.App.ViewModels
{
    /// <summary>
    /// A photo or video on the device, shown as a thumbnail.
    /// </summary>
    public class MediaViewModel
    {
        private ImageSource imageSource;

        public string FilePath { get; set; }

        /// <summary>
        /// A downloaded file keeps the name it is stored under on the server.
        /// </summary>
        public string FileName => Path.GetFileName(this.FilePath);

        /// <summary>
        /// Media come from the server unless the camera service made them on this device.
        /// </summary>
        public bool IsAlreadyUploaded { get; set; } = true;

        public bool IsVideoThumbnail => new MediaModel { Filename = this.FileName }.MimeType?.StartsWith("video/") == true;

        /// <summary>
        /// A video shows its frame at one second.
        /// </summary>
        public ImageSource ImageSource => this.imageSource ?? (this.imageSource = this.IsVideoThumbnail
            ? DependencyService.Get<IMediaService>().GenerateThumbnail(this.FilePath, 1000000)
            : ImageSource.FromFile(this.FilePath));

        public double Width => 64;
    }
}
