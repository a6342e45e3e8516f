/*
 * Carries one review outcome for a dossier check, tied to a life-saving rule number and title.
 * IsValid is derived and is true only when ReviewOption is non-empty; the other flags are plain
 * settable values.
 */
using System.Runtime;
using System.Xml.Serialization;

namespace VALMETRO.Domain {
    public class DossierReviewConclusion {
        public int DossierCheckId { get; set; }

        public string ReviewOption { get; set; }

        public ReviewTypeEnum ReviewType { get; set; }

        public int LifeSavingRuleNumber { get; set; }

        public string LifeSavingRuleTitle { get; set; }

        public bool IsValid { get { return !string.IsNullOrEmpty(ReviewOption); } }

        public bool IsOffense { get; set; }

        public bool IsUnanimous { get; set; }
        
        public bool IsReviewed { get; set; }

        public bool IsReviewedByVir { get; set; }
    }
}
