// Stand-in for Xam.Plugin.Media (not served here): the camera and the gallery; each call writes a
// blank placeholder picture or video into the data folder and returns it.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new PlaceholderMedia();

        private class PlaceholderMedia : IMedia
        {
            /// <summary>
            /// A white PNG of one pixel.
            /// </summary>
            private static readonly byte[] Picture = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");

            /// <summary>
            /// An MP4 file-type box and nothing more: a video without frames.
            /// </summary>
            private static readonly byte[] Video = { 0, 0, 0, 0x18, (byte)'f', (byte)'t', (byte)'y', (byte)'p', (byte)'m', (byte)'p', (byte)'4', (byte)'2', 0, 0, 0, 0, (byte)'m', (byte)'p', (byte)'4', (byte)'2', (byte)'i', (byte)'s', (byte)'o', (byte)'m' };

            public Task<bool> Initialize() => Task.FromResult(true);

            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Write("IMG", ".png", Picture);

            public Task<MediaFile> PickPhotoAsync() => Write("IMG", ".png", Picture);

            public Task<MediaFile> TakeVideoAsync(StoreVideoOptions options) => Write("VID", ".mp4", Video);

            public Task<MediaFile> PickVideoAsync() => Write("VID", ".mp4", Video);

            /// <summary>
            /// The data folder is VALMETRO_DATA_DIR when set, else a folder under the temp folder.
            /// </summary>
            private static Task<MediaFile> Write(string prefix, string extension, byte[] content)
            {
                string folder = Environment.GetEnvironmentVariable("VALMETRO_DATA_DIR");
                folder = Path.Combine(string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetTempPath(), "valmetro-data") : folder, "Pictures");
                Directory.CreateDirectory(folder);
                string path = Path.Combine(folder, $"{prefix}_{DateTime.Now:yyyyMMdd_HHmmss}_{Guid.NewGuid():N}{extension}");
                File.WriteAllBytes(path, content);
                return Task.FromResult(new MediaFile(path));
            }
        }
    }
}
