using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using VALMETRO.App.Tasks;
using Xamarin.Forms;

namespace VALMETRO.App.Pages
{
    /// <summary>
    /// Base of the app's pages: the app context and the camera scan.
    /// </summary>
    public class BaseContentPage : StandardContentPage
    {
        protected App App => Application.Current as App;

        /// <summary>
        /// A page that may show without a logged-in user, such as the login page.
        /// </summary>
        public bool AllowAnonymousAccess { get; set; }

        /// <summary>
        /// Scans a code with the camera; null when nothing was read.
        /// </summary>
        protected Task<ZXing.Result> Scan(string instructions) => new ScanTask().ExecuteAsync(instructions);

        protected new bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null) => base.SetProperty(ref storage, value, propertyName);
    }
}
