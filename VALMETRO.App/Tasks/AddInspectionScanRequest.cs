/*
 * Carries the read-only inputs for scanning one badge into a safety inspection: the scanned QR
 * code, the inspection URL and the device location.
 */
using System;
using VALMETRO.App.Models;

namespace VALMETRO.App.Tasks
{
    public class AddInspectionScanRequest
    {
        public AddInspectionScanRequest(string badgeQrCode, Uri inspectionUrl, GeoLocation geoLocation)
        {
            this.BadgeQrCode = badgeQrCode;
            this.InspectionUrl = inspectionUrl;
            this.GeoLocation = geoLocation;
        }

        public string BadgeQrCode { get; }

        public Uri InspectionUrl { get; }

        public GeoLocation GeoLocation { get; }
    }
}
