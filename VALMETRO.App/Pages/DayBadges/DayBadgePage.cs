/*
 * Base page for the day-badge screens that turns API failures into alerts captioned with the page
 * title. A null error message, whether from a response or passed in directly, shows no alert.
 */
using System.Threading.Tasks;
using VALMETRO.App.Services;
using Xamarin.Forms;

namespace VALMETRO.App.Pages.DayBadges
{
    public class DayBadgePage : BaseContentPage
    {
        public DayBadgePage()
        {
        }

        public async Task DisplayResponseErrorsAsync<T>(ApiServiceResponse<T> response) where T : class
        {
            var error = response.GetResponseError();
            if (error != null)
            {
                await this.DisplayAlert(this.Title, error, VALMETRO.App.Resources.Buttons.AlertOk);
            }
        }
        public async Task DisplayResponseError(string error)
        {
            if (error != null)
            {
                await this.DisplayAlert(this.Title, error, VALMETRO.App.Resources.Buttons.AlertOk);
            }
        }
    }
}
