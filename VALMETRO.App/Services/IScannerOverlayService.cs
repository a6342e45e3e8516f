/*
 * Contract for putting a text overlay on a ZXing scanner.
 */
using ZXing.Mobile;

namespace VALMETRO.App.Services
{
    public interface IScannerOverlayService
    {
        void SetCustomOverlay(MobileBarcodeScanner scanner, string text);
    }
}
