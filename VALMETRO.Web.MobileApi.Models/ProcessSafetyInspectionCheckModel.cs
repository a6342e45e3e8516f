/*
 * Payload for processing one safety inspection check, on top of BaseModel: status, explanation and
 * reject texts, attached media and employer-responsibility details.
 */
using System.Collections.Generic;
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    public class ProcessSafetyInspectionCheckModel : BaseModel
    {
        public string Explanation { get; set; }
        public string AdditionalRejectText { get; set; }
        public string OrganizationRejectText { get; set; }
        public SafetyInspectionScanCheckStatus Status { get; set; }

        /// <summary>
        /// Starts as an empty list rather than null, so media can be added straight after
        /// construction.
        /// </summary>
        public List<MediaModel> Media { get; set; } = new List<MediaModel>();

        public bool IsEmployerResponsible { get; set; }
        public string EmployerExplanation { get; set; }
    }
}
