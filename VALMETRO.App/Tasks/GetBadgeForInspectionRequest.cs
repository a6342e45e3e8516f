using System;

namespace VALMETRO.App.Tasks
{
    /// <summary>
    /// An employee already scanned into an inspection, fetched by the address of its entry.
    /// </summary>
    public class GetBadgeForInspectionRequest
    {
        public GetBadgeForInspectionRequest(Uri inspectionScanUrl, Uri profileUrl)
        {
            this.InspectionScanUrl = inspectionScanUrl;
            this.ProfileUrl = profileUrl;
        }

        public Uri InspectionScanUrl { get; }

        public Uri ProfileUrl { get; }
    }
}
