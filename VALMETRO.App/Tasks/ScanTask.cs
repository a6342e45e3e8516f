using System.Threading.Tasks;
using VALMETRO.App.Services;
using Xamarin.Forms;
using ZXing.Mobile;

namespace VALMETRO.App.Tasks
{
    /// <summary>
    /// Reads a QR code with the camera, showing the instructions over the camera image.
    /// </summary>
    public class ScanTask
    {
        private MobileBarcodeScanner scanner;

        /// <summary>
        /// Null when nothing was read, for example when the scan was cancelled.
        /// </summary>
        public Task<ZXing.Result> ExecuteAsync(string instructions)
        {
            this.scanner = new MobileBarcodeScanner();
            DependencyService.Get<IScannerOverlayService>()?.SetCustomOverlay(this.scanner, instructions);

            return this.scanner.Scan();
        }

        public void Cancel()
        {
            this.scanner?.Cancel();
        }
    }
}
