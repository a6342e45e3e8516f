/*
 * One life saving rule check for an employee: rule number, title and theme, explanation and reject
 * texts, employer responsibility and explanation, check status, links to itself and for uploading
 * and fetching media, the blob container name, and the attached media items.
 */
using System;
using System.Collections.Generic;
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    public class SafetyInspectionEmployeeLsrModel
    {
        public string LifeSavingRuleNumber { get; set; }

        public string LifeSavingRuleTitle { get; set; }

        /// <summary>
        /// The theme id is nullable, so a rule may have no theme.
        /// </summary>
        public int? LifeSavingRuleThemeId { get; set; }

        public string Explanation { get; set; }

        public string AdditionalRejectText { get; set; }

        public bool IsEmployerResponsible { get; set; }

        public string EmployerExplanation { get; set; }

        public string OrganizationRejectText { get; set; }

        public Uri Self { get; set; }

        public SafetyInspectionScanCheckStatus Status { get; set; }
        
        public Uri UploadMediaUrl { get; set; }

        public Uri GetMediaUrl { get; set; }

        public string BlobContainerName { get; set; }

        /// <summary>
        /// Observations identified for the checked life saving rule.
        /// </summary>
        public List<MediaModel> MediaItems { get; set; } = new List<MediaModel>();
    }
}
