/*
 * Takes or picks a photo or video through the Media plugin and wraps its file path in a
 * MediaViewModel that is not yet uploaded. Both methods initialize the plugin again before every
 * capture.
 */
using System.Threading.Tasks;
using Plugin.Media;
using Plugin.Media.Abstractions;
using VALMETRO.App.ViewModels;

namespace VALMETRO.App.Services
{
    /// <summary>
    /// Photos and videos from the camera or the gallery; null when the user cancels.
    /// </summary>
    public class CameraService
    {
        public async Task<MediaViewModel> GetPhotoAsync(bool fromCamera)
        {
            await CrossMedia.Current.Initialize();
            return Create(fromCamera ? await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions()) : await CrossMedia.Current.PickPhotoAsync());
        }

        public async Task<MediaViewModel> GetVideoAsync(bool fromCamera)
        {
            await CrossMedia.Current.Initialize();
            return Create(fromCamera ? await CrossMedia.Current.TakeVideoAsync(new StoreVideoOptions()) : await CrossMedia.Current.PickVideoAsync());
        }

        private static MediaViewModel Create(MediaFile file)
        {
            // The MediaFile is disposed once its path has been copied; a null file, from a
            // cancelled capture, passes through the using block and gives null.
            using (file)
            {
                return file == null ? null : new MediaViewModel { FilePath = file.Path, IsAlreadyUploaded = false };
            }
        }
    }
}
