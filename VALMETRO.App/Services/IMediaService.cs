/*
 * Contract for video thumbnails at a time and reading file bytes.
 */
using Xamarin.Forms;

namespace VALMETRO.App.Services
{
    public interface IMediaService
    {
        ImageSource GenerateThumbnail(string url, int timeUs);

        byte[] GetBytesFromPath(string filePath);
    }
}
