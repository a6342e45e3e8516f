// Stand-in for Rg.Plugins.Popup (not served here): a page shown over the app's pages.
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
    }
}
