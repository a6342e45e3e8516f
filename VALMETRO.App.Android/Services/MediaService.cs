/*
 * Android media helpers: a video frame turned into a PNG image source, and a file's full contents
 * as bytes.
 */
using Android.Graphics;
using Android.Media;
using VALMETRO.App.Services;
using System.IO;
using Xamarin.Forms;

namespace VALMETRO.App.Android.Services
{
    public class MediaService : IMediaService
    {
        /// <summary>
        /// timeUs is passed to GetFrameAtTime as a time in microseconds, not as a frame index.
        /// </summary>
        public ImageSource GenerateThumbnail(string url, int timeUs)
        {
            var retriever = new MediaMetadataRetriever();
            retriever.SetDataSource(url);

            Bitmap bitmap = retriever.GetFrameAtTime(timeUs);
            // The retriever is released as soon as the frame is taken; a null bitmap, when no
            // frame is found, gives a null thumbnail.
            retriever.Release();
            if (bitmap == null)
                return null;

            var stream = new MemoryStream();
            bitmap.Compress(Bitmap.CompressFormat.Png, 0, stream);
            var bitmapData = stream.ToArray();
            // The factory wraps a new stream over the stored bytes on each call, so the image can
            // be read more than once.
            return ImageSource.FromStream(() => new MemoryStream(bitmapData));
        }

        public byte[] GetBytesFromPath(string filePath)
        {
            using var ms = new MemoryStream();
            using (var fs = File.OpenRead(filePath))
            {
                fs.CopyTo(ms);
            }
            return ms.ToArray();
        }
    }
}
