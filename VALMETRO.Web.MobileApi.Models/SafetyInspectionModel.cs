using System;

namespace VALMETRO.Web.MobileApi.Models
{
    /// <summary>
    /// State of one safety inspection, plus the addresses the app uses for each follow-up action.
    /// </summary>
    public class SafetyInspectionModel
    {
        /// <summary>
        /// Address to POST a new observation to
        /// </summary>
        public Uri AddObservationUrl { get; set; }

        /// <summary>
        /// Address to GET all observations from
        /// </summary>
        public Uri GetObservationUrl { get; set; }

        /// <summary>
        /// Address for listing the employees inspected so far.
        /// </summary>
        public Uri EmployeesUrl { get; set; }

        /// <summary>
        /// Address for listing the inspectors of this inspection.
        /// </summary>
        public Uri InspectorsUrl { get; set; }

        /// <summary>
        /// Address to POST a new SafetyOfficer to
        /// </summary>
        public Uri SafetyOfficerUrl { get; set; }

        /// <summary>
        /// Set when the inspection is finished. Used to determine whether the inspection is finished.
        /// </summary>
        public DateTime? FinishedDateTimeUtc { get; set; }

        /// <summary>
        /// Address to POST a finished safety inspection to
        /// </summary>
        public Uri FinishSafetyInspectionUrl { get; set; }

        /// <summary>
        /// The human-readable version of the unique location key for the device
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// Address to POST a scan to
        /// </summary>
        public Uri ScanUrl { get; set; }

        /// <summary>
        /// Address of this inspection itself.
        /// </summary>
        public Uri Self { get; set; }

        /// <summary>
        /// Datetime in UTC that the inspection was started. To determine the datetime in the inspectors timezone, AppTzDate should be used.
        /// </summary>
        public DateTime StartedDateTimeUtc { get; set; }

        /// <summary>
        /// Represents the timeline of a safety inspection, ordered by when the action occurred
        /// </summary>
        public Uri TimelineUrl { get; set; }

        /// <summary>
        /// Set by the server. The app should offer the finish action only when this is true.
        /// </summary>
        public bool CanFinishInspection { get; set; }

        /// <summary>
        /// Identifies the inspector who leads the inspection.
        /// </summary>
        public int PrimaryInspectorId { get; set; }

        /// <summary>
        /// Address to get POST media files
        /// </summary>
        public Uri UploadMediaUrl { get; set; }

        /// <summary>
        /// Name of blob storage location
        /// </summary>
        public string BlobContainerName { get; set; }
    }
}
