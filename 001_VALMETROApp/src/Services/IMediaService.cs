using Xamarin.Forms;

namespace VALMETRO.App.Services
{
    public interface IMediaService
    {
        ImageSource GenerateThumbnail(string url, int frame);

        byte[] GetBytesFromPath(string filePath);
    }
}
