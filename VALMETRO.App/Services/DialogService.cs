using System.Threading.Tasks;
using Xamarin.Forms;

namespace VALMETRO.App.Services
{
    /// <summary>
    /// Alerts shown over the page the app shows, for code that has no page at hand.
    /// </summary>
    public class DialogService : IDialogService
    {
        public Task DisplayAlert(string title, string message, string cancel) =>
            Application.Current.MainPage.DisplayAlert(title, message, cancel);

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel) =>
            Application.Current.MainPage.DisplayAlert(title, message, accept, cancel);
    }
}
