/*
 * Contract for playing the sound made for a badge error.
 */
using System.Threading.Tasks;

namespace VALMETRO.App.Services
{
    public interface IAudioService
    {
        Task BadgeErrorSoundAsync();
    }
}
