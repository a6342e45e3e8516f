// Stand-in for Xam.Plugin.Media (not served here): the camera and the gallery, the file they give
// and the options of a capture.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        Task<bool> Initialize();

        /// <summary>
        /// Null when the user cancels.
        /// </summary>
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);

        Task<MediaFile> PickPhotoAsync();

        Task<MediaFile> TakeVideoAsync(StoreVideoOptions options);

        Task<MediaFile> PickVideoAsync();
    }

    public class StoreCameraMediaOptions
    {
    }

    public class StoreVideoOptions : StoreCameraMediaOptions
    {
    }

    public sealed class MediaFile : IDisposable
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Stream GetStream() => File.OpenRead(Path);

        public void Dispose()
        {
        }
    }
}
