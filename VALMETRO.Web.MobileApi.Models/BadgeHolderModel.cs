/*
 * Carries a badge holder's personal details, organization, day-badge access and grouped
 * certificates and research for the app. The read-only Employers list is built from
 * OrganizationName, so older clients still receive a list. GetFullName joins the two name parts.
 */
using System.Collections.Generic;
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    public class BadgeHolderModel
    {
        public DayBadgeAccess DayBadgeAccess { get; set; }
        public List<CertificateGroupModel> EmployerCertificates { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }

        [System.Obsolete("Removed in v3.2, use OrganizationName instead.")]
        [Newtonsoft.Json.JsonProperty]
        public List<string> Employers
        {
            get
            {
                // Builds a new list on every read: one entry when OrganizationName is set, e.g.
                // "X" gives ["X"], otherwise an empty list, never null.
                if (!string.IsNullOrEmpty(OrganizationName))
                    return new List<string> { OrganizationName };
                return new List<string>();
            }
        }

        public string OrganizationName { get; set; }
        public string PhoneNumber { get; set; }
        public string PhotoIdUrl { get; set; }

        [System.Obsolete("Removed in v3.2 for privacy reasons.")]
        public MedicalDataModel PsychologicalData { get; set; }

        public List<CertificateGroupModel> RailAlertCertificates { get; set; }
        public List<CertificateModel> GpiCertificates { get; set; }
        public List<ResearchModel> Research { get; set; }
        public CertificateModel VcaCertificate { get; set; }
        public int UserId { get; set; }

        public string GetFullName()
        {
            // Null parts concatenate as empty strings, so a missing last name leaves a trailing
            // space.
            return FirstName + " " + LastName;
        }
    }
}
