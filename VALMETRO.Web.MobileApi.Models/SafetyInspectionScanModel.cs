using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    /// <summary>
    /// A badge scan sent from the device, with the scanned text and where the scan took place.
    /// </summary>
    public class SafetyInspectionScanModel : BaseModel
    {
        public GeoLocationModel GeoLocation { get; set; }

        /// <summary>
        /// The scanner text of a badge.
        /// </summary>
        public string ScannedText { get; set; }

        /// <summary>
        /// If the scan is of a day-badge and/or companion/VVF situation, this is the chosen day-badge Scanner ID, 
        /// The Scanner ID must have been returned from a fraud-check call: /api/fraudcheck)
        /// </summary>
        public string DayBadgeId { get; set; }
    }
}
