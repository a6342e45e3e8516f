using System;
using System.Collections.Generic;
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    /// <summary>
    /// An observation made during an inspection, with its media and the addresses for changing it.
    /// </summary>
    public class SafetyInspectionObservationModel : BaseModel
    {
        public string Explanation { get; set; }

        public SafetyInspectionObservationType Type { get; set; }

        /// <summary>
        /// Ids of medias that have to be linked to this observation
        /// </summary>
        public IEnumerable<MediaModel> Media { get; set; } = new List<MediaModel>();

        /// <summary>
        /// Address to PUT to when wanting to update an observation
        /// </summary>
        public Uri UpdateObservationUri { get; set; }

        /// <summary>
        /// Address to POST files to
        /// </summary>
        public Uri UploadMediaUrl { get; set; }

        /// <summary>
        /// Address to GET media from
        /// </summary>
        public Uri GetMediaUrl { get; set; }

        /// <summary>
        /// Name of the blob storage container
        /// </summary>
        public string BlobContainerName { get; set; }
    }
}
