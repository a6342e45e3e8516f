using VALMETRO.App.Services;
using Android.App;
using Android.Content;
using Android.Media;
using System.Threading.Tasks;

namespace VALMETRO.App.Android.Services
{
    public class AudioService : IAudioService
    {
        private MediaPlayer mediaPlayer;

        public Task BadgeErrorSoundAsync()
        {
            // Each call releases the previous player, creates a new one for the scanner_error
            // sound and returns as soon as playback starts.
            mediaPlayer?.Release();
            mediaPlayer = MediaPlayer.Create(Application.Context, Resource.Raw.scanner_error);
            mediaPlayer.Start();
            return Task.CompletedTask;
        }
    }
}
