/*
 * Groups certificates under a title. The group is itself a list, so it can be bound as one
 * section, and each certificate holds its validity and an optional extended end date.
 */
namespace VALMETRO.App.Models
{
    using System;
    using System.Collections.Generic;
    using Domain;

    public class CertificateGroup : List<CertificateGroup.Certificate>
    {
        public CertificateGroup(string title) => Title = title;

        public string Title { get; set; }

        public class Certificate
        {
            public bool HasRemark => !string.IsNullOrEmpty(Remark);

            public string Name { get; set; }

            public bool Prolonged { get; set; }

            public string Remark { get; set; }

            public string TypeCode { get; set; }

            public string ValidityIcon { get; set; }

            public ValidityStates ValidityState { get; set; }

            public DateTime? ValidTo { get; set; }

            public DateTime? ExtendedValidTo { get; set; }

            public bool IsExtended => this.ExtendedValidTo.HasValue;

            public string ExtendedValidToString
            {
                get
                {
                    if (!this.ExtendedValidTo.HasValue)
                    {
                        return string.Empty;
                    }
                    // The quoted parts are literal text around the day, the month name and the
                    // year, and the month name follows the current culture; with no extended date
                    // the text is empty.
                    return this.ExtendedValidTo.Value.ToString("'(Verlengd tot 'd MMMM yyyy')'");
                }
            }
        }
    }
}
