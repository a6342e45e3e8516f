/*
 * Describes one certificate for display: name, remark, domain and type, and an expiry date with a
 * separate extended date, both nullable. It also holds a validity state and icon, plus flags for
 * safety training, safety test or building block.
 */
using System;
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    public class CertificateModel
    {
        public string Name { get; set; }
        public string Remark { get; set; }
        public DateTime? ValidTo { get; set; }
        public DateTime? ExtendedValidTo { get; set; }
        public string Domain { get; set; }
        public string ValidityIcon { get; set; }
        public string Type { get; set; }

        public bool IsSafetyTraining { get; set; }

        public bool IsSafetyTest { get; set; }

        public bool IsBuildingBlock { get; set; }
        public ValidityStates ValidityState { get; set; }
    }
}
