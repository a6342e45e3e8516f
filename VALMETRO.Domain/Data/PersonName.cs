/*
 * Holds the parts of a person's name and renders them through PersonNameFormatter. GetName passes
 * first name, prefix and last name, while GetFormalName also passes the initials. All parts are
 * plain settable values with no checks, so any may be null when formatting.
 */
using System.Runtime;
using System.Xml.Serialization;
using VALMETRO.Domain.Resources;

namespace VALMETRO.Domain.Data {
    public class PersonName {
        #region Properties

        public string Initials { get; set; }

        public string FirstName { get; set; }

        public string LastNamePrefix { get; set; }

        public string LastName { get; set; }

        #endregion

        #region Methods

        public string GetName() {
            return PersonNameFormatter.FormatName(FirstName, LastNamePrefix, LastName);
        }

        public string GetFormalName() {
            return PersonNameFormatter.FormatFormalName(Initials, FirstName, LastNamePrefix, LastName);
        }

        #endregion
    }
}
