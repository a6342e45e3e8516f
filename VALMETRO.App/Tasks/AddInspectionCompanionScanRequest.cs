/*
 * Carries the inputs for a companion scan during a safety inspection: the day-badge QR code, the
 * companion's badge ID, the inspection URL and the location. Every property except
 * CompanionBadgeId is read-only after construction.
 */
using System;
using VALMETRO.App.Models;

namespace VALMETRO.App.Tasks
{
    public class AddInspectionCompanionScanRequest
    {
        public AddInspectionCompanionScanRequest(string dayBadgeQrCode, Guid companionBadgeId, Uri inspectionUrl, GeoLocation geoLocation)
        {
            this.DayBadgeQrCode = dayBadgeQrCode;
            this.CompanionBadgeId = companionBadgeId;
            this.InspectionUrl = inspectionUrl;
            this.GeoLocation = geoLocation;
        }

        public string DayBadgeQrCode { get; }

        public Guid CompanionBadgeId { get; set; }

        public Uri InspectionUrl { get; }

        public GeoLocation GeoLocation { get; }
    }
}
