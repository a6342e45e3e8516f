// Stand-in for ZXing.Net.Mobile (not served here): the camera scanner; Scan answers with the next code queued through Queue, and null (cancelled) when none is queued or Cancel is called.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        /// <summary>
        /// The formats to look for; empty means any. The queued codes are QR codes.
        /// </summary>
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
    }

    public class MobileBarcodeScanner
    {
        private static readonly ConcurrentQueue<string> Codes = new ConcurrentQueue<string>();
        private volatile bool cancelled;

        public bool UseCustomOverlay { get; set; }

        /// <summary>
        /// The view shown over the camera; on Android an Android.Views.View.
        /// </summary>
        public object CustomOverlay { get; set; }

        public bool IsTorchOn { get; private set; }

        /// <summary>
        /// Puts a code in front of the camera: the next Scan reads it.
        /// </summary>
        public static void Queue(string text)
        {
            Codes.Enqueue(text ?? throw new ArgumentNullException(nameof(text)));
        }

        public Task<Result> Scan()
        {
            return Scan(new MobileBarcodeScanningOptions());
        }

        public async Task<Result> Scan(MobileBarcodeScanningOptions options)
        {
            cancelled = false;
            // The camera takes a moment to open, so a Cancel made right after Scan still counts.
            await Task.Delay(10).ConfigureAwait(false);

            bool readable = options == null || options.PossibleFormats == null || options.PossibleFormats.Count == 0
                || options.PossibleFormats.Contains(BarcodeFormat.QR_CODE);

            if (cancelled || !readable || !Codes.TryDequeue(out string text))
            {
                Console.WriteLine("Scanner: cancelled");
                return null;
            }

            Console.WriteLine("Scanner: " + text);
            return new Result(text, null, null, BarcodeFormat.QR_CODE);
        }

        public void Cancel()
        {
            cancelled = true;
        }

        public void ToggleTorch()
        {
            IsTorchOn = !IsTorchOn;
        }
    }
}
