using System;

namespace VALMETRO.App.Tasks
{
    /// <summary>
    /// A badge to fetch: by the text of its scanned QR code, or by its id.
    /// </summary>
    public class GetBadgeByScanRequest
    {
        public GetBadgeByScanRequest(string scannedText, bool viewAsInspector)
        {
            this.ScannedText = scannedText;
            this.ViewAsInspector = viewAsInspector;
        }

        public GetBadgeByScanRequest(Guid badgeId, bool viewAsInspector)
            : this(badgeId.ToString(), viewAsInspector) { }

        public string ScannedText { get; }

        public bool ViewAsInspector { get; }
    }
}
