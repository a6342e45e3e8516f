/*
 * Describes one badge as sent to the app: holder, type, state, pending check-in, day-badge
 * validity and rail domain authorizations. Several values are derived rather than stored. Check-in
 * status comes from PendingCheckIn and activity from the state code. The obsolete CheckInLocation
 * and HasSecurityRole stay serialized by mirroring their replacements.
 */
using VALMETRO.Web.MobileApi.Models.Enums;
using System;
using System.Collections.Generic;

namespace VALMETRO.Web.MobileApi.Models
{
    /// <summary>
    /// Represents a badge in the Dutch Veiligheidsprogramma
    /// </summary>
    public class BadgeModel
    {
        public BadgeHolderModel BadgeHolder { get; set; }
        public Guid BadgeId { get; set; }
        /// <summary>
        /// Checked in exactly when a pending check-in object is present.
        /// </summary>
        public bool IsCheckedIn => PendingCheckIn != null;
        public PendingCheckInModel PendingCheckIn { get; set; }
        public StateModel State { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public BadgeTypes TypeOfBadge { get; set; }

        public bool IsActive()
        {
            // Compares the state code case-sensitively with "Active"; a null State gives false.
            return State?.Code == "Active";
        }

        [Newtonsoft.Json.JsonIgnore]
        public virtual bool IsDayBadge => TypeOfBadge == BadgeTypes.DayBadge;

        public string CompanionName { get; set; }

        public DayBadgeExtension DayBadge { get; set; }

        public class DayBadgeExtension
        {
            public bool IsWeekendPeriod { get; set; }
            public DateTime ValidFrom { get; set; }
            public DateTime? ValidUntil { get; set; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public bool IsValmetroBadge => TypeOfBadge == BadgeTypes.ValmetroBadge;

        public IDictionary<string, bool> RailDomainAuthorizations { get; set; }

        public bool HasRailDomainAuthorization(string domain)
        {
            bool result = false;
            // True only when the dictionary exists, contains the domain and maps it to true; a
            // missing dictionary or key gives false.
            return RailDomainAuthorizations != null && RailDomainAuthorizations.TryGetValue(domain, out result) && result;
        }

        public string TrustedSecurityOrganizationName { get; set; }

        [Obsolete("Removed in v3.0, use PendingCheckIn instead.")]
        [Newtonsoft.Json.JsonProperty]
        public string CheckInLocation => PendingCheckIn?.Location;

        [Obsolete("Removed in v3.2, use IsSafetyResponsible instead.")]
        [Newtonsoft.Json.JsonProperty]
        public bool HasSecurityRole => IsSafetyResponsible;

        public bool IsSafetyResponsible { get; set; }
    }
}
