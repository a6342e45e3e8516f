/*
 * Extends the base badge model with companion details and a set of obsolete members marked
 * JsonProperty that flatten values from the base class for older app versions. Most legacy getters
 * are computed on each read with null-conditional access, so they yield null when BadgeHolder or
 * DayBadge is missing. CertificateGroups is the one settable legacy member; it stays null until
 * MapLegacyProperties is called, which builds the list from the badge holder's certificates.
 */
using System;
using Newtonsoft.Json;
using VALMETRO.Domain;
using System.Linq;
using System.Collections.Generic;

namespace VALMETRO.Web.MobileApi.Models
{
    /// <summary>
    /// The legacy members below read base-class state (BadgeHolder, DayBadge, PendingCheckIn,
    /// IsActive) and are recomputed on every access.
    /// </summary>
    public class SafetyInspectionBadgeModel : BadgeModel
    {
        /// <summary>
        /// Indicates whether or not a companion needs to be added in order to create a day badge
        /// </summary>
        public bool HasCompanion { get; set; }

        /// <summary>
        /// Returns companion detail info
        /// </summary>
        public SafetyInspectionCompanionBadgeModel CompanionBadge { get; set; }

        /// <summary>
        /// Returns null when there is no pending check-in.
        /// </summary>
        [Obsolete("Removed in v3.0, use PendingCheckIn instead.")]
        [JsonProperty]
        public string CheckedInAtLocation => PendingCheckIn?.Location;

        /// <summary>
        /// Mirrors IsActive(), evaluated again on every read.
        /// </summary>
        [Obsolete("Removed in v3.2, use IsActive() instead.")]
        [JsonProperty]
        public bool IsValid => IsActive();

        /// <summary>
        /// Returns the base value unchanged while carrying the JsonProperty attribute.
        /// </summary>
        [Obsolete("Removed in v3.2 from serialization, since it's a calculated property. In a next version we can depend on the base class property.")]
        [JsonProperty]
        public override bool IsDayBadge => base.IsDayBadge;

        /// <summary>
        /// Unlike the other legacy members this one is stored, so it holds whatever the last
        /// MapLegacyProperties call assigned.
        /// </summary>
        [Obsolete("Removed in v3.2, use Badge.BadgeHolder certificates instead.")]
        [JsonProperty]
        public List<CertificateGroupModel> CertificateGroups { get; set; }

        [Obsolete("Removed in v3.2, use Badge.DayBadge.ValidUntil instead.")]
        [JsonProperty]
        public DateTime? ValidUntil => DayBadge?.ValidUntil;

        [Obsolete("Removed in v3.2, use Badge.BadgeHolder.FirstName instead.")]
        [JsonProperty]
        public string FirstName => BadgeHolder?.FirstName;

        /// <summary>
        /// Null when there is no BadgeHolder; otherwise whatever GetFullName returns.
        /// </summary>
        [Obsolete("Removed in v3.2, use Badge.BadgeHolder.FullName instead.")]
        [JsonProperty]
        public string FullName => BadgeHolder?.GetFullName();

        /// <summary>
        /// Takes only the first employer; null when BadgeHolder or Employers is null or the
        /// employer list is empty.
        /// </summary>
        [Obsolete("Removed in v3.2, use Badge.BadgeHolder.OrganizationName instead.")]
        [JsonProperty]
        public string OrganizationName => BadgeHolder?.Employers?.FirstOrDefault();

        [Obsolete("Removed in v3.2, use Badge.BadgeHolder.PhoneNumber instead.")]
        [JsonProperty]
        public string PhoneNumber => BadgeHolder?.PhoneNumber;

        [Obsolete("Removed in v3.2, use Badge.BadgeHolder.PhotoIdUrl instead.")]
        [JsonProperty]
        public Uri PhotoUrl
        {
            get
            {
                // Returns null for a missing holder or a null or empty URL string, so the Uri
                // constructor only receives non-empty text.
                if (!string.IsNullOrEmpty(BadgeHolder?.PhotoIdUrl))
                {
                    return new Uri(BadgeHolder.PhotoIdUrl);
                }

                return null;
            }
        }

        /// <summary>
        /// Null when there is no BadgeHolder.
        /// </summary>
        [Obsolete("Removed in v3.2, use Badge.DayBadgeAccess instead.")]
        [JsonProperty]
        public DayBadgeAccess DayBadgeAccess => BadgeHolder?.DayBadgeAccess;

        /// <summary>
        /// Fills CertificateGroups from the badge holder. For a badge that is not a VALMETRO badge
        /// it sets an empty list, never null. The group order is rail alert, employer, MO/PO, then
        /// VCA.
        /// </summary>
        public void MapLegacyProperties()
        {
            // Built fresh on each call, so calling again replaces CertificateGroups instead of
            // appending to it.
            var certificateGroupModels = new List<CertificateGroupModel>();
            // Certificates that only apply to VALMETRO badges
            if (IsValmetroBadge)
            {
                // Certificates
                certificateGroupModels.AddRange(BadgeHolder.RailAlertCertificates);
                // BadgeHolder must be set for a VALMETRO badge, and both rail alert and employer
                // collections must be non-null, since List.AddRange throws ArgumentNullException
                // on null; their groups are appended as they are.
                certificateGroupModels.AddRange(BadgeHolder.EmployerCertificates);

                // Research certificates
                if (BadgeHolder.Research != null && BadgeHolder.Research.Any())
                {
                    // Added only when Research has at least one item, so no empty MO/PO group
                    // appears; each item is copied into a new CertificateModel with name, remark
                    // and expiry, e.g. two research items give one MO/PO group holding two
                    // certificates.
                    certificateGroupModels.Add(
                        new CertificateGroupModel
                        {
                            Name = "MO/PO",
                            Certificates = BadgeHolder.Research
                                .Select(x => new CertificateModel
                                {
                                    Name = x.Name,
                                    Remark = x.Remark,
                                    ValidTo = x.ValidTo
                                }).ToList()
                        }
                    );
                }

                // VCA certificate
                if (BadgeHolder.VcaCertificate != null)
                {
                    // Wraps the single VCA certificate in a one-item list.
                    certificateGroupModels.Add(new CertificateGroupModel
                    {
                        Name = "VCA",
                        Certificates = new[] {BadgeHolder.VcaCertificate}.ToList()
                    });
                }
            }

            // Example: one rail alert group, two employer groups, some research and a VCA
            // certificate give five groups in total.
            CertificateGroups = certificateGroupModels;
        }
    }
}
