/*
 * Replaces the barcode scanner's default overlay with an inflated layout whose back button cancels
 * the scan and whose flash button toggles the torch.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using VALMETRO.App.Services;
using ZXing.Mobile;
using R = VALMETRO.App.Android.Resource;

namespace VALMETRO.App.Android.Services
{
    public class ScannerOverlayService : IScannerOverlayService
    {
        public void SetCustomOverlay(MobileBarcodeScanner scanner, string text)
        {
            var overlay = LayoutInflater.From(Application.Context).Inflate(R.Layout.scanner_custom_overlay, null);
            // A null text keeps whatever text the layout already defines.
            if (text != null)
                overlay.FindViewById<TextView>(R.Id.text).Text = text;

            scanner.UseCustomOverlay = true;
            scanner.CustomOverlay = overlay;
            overlay.FindViewById<Button>(R.Id.back).Click += (sender, e) => scanner.Cancel();
            overlay.FindViewById<Button>(R.Id.flash).Click += (sender, e) => scanner.ToggleTorch();
        }
    }
}
