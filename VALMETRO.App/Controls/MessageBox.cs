/*
 * Wraps the current main page's DisplayAlert so any code can show a modal alert and await it being
 * dismissed.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace VALMETRO.App.Controls
{
    public static class MessageBox
    {
        public static async Task Alert(string title, string message, string cancel)
        {
            await Application.Current.MainPage.DisplayAlert(title, message, cancel);
        }

        /// <summary>
        /// Resolves to true when the user taps accept and false when they tap cancel.
        /// </summary>
        public static async Task<bool> Alert(string title, string message, string accept, string cancel)
        {
            return await Application.Current.MainPage.DisplayAlert(title, message, accept, cancel);
        }
    }
}
