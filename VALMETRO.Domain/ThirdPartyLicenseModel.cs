/*
 * Lists third-party package details. Each PackageDetails keeps its Version text and, when the
 * digits parse, a numeric VersionNumber. It also has flags telling whether project and license
 * URLs are present.
 */
using System;
using System.Collections.Generic;

namespace VALMETRO.Domain
{
    public class ThirdPartyLicenseModel
    {
        public ThirdPartyLicenseModel()
        {
            Packages = new List<PackageDetails>();
        }

        #region Properties

        public List<PackageDetails> Packages { get; set; }

        public class PackageDetails
        {
            #region Properties

            public string Title { get; set; }
            public string Authors { get; set; }
            private string version;

            public string Version
            {
                get
                {
                    return version;
                }
                set
                {
                    version = value;
                    int parsedValue;
                    // Dots are removed before parsing, so "1.2.3" gives 123. Text that fails to
                    // parse, such as "1.0-beta", leaves VersionNumber at its previous value. A
                    // null value throws at Trim.
                    if (int.TryParse(value.Trim().Replace(".", string.Empty), out parsedValue))
                    {
                        VersionNumber = parsedValue;
                    }
                }
            }

            public int? VersionNumber { get; set; }
            public string Description { get; set; }
            public string ProjectUrl { get; set; }
            public bool HasProjectUrl
            {
                get
                {
                    // URLs that are whitespace only count as absent.
                    return !string.IsNullOrWhiteSpace(ProjectUrl);
                }
            }
            public string LicenseUrl { get; set; }
            public bool HasLicenseUrl
            {
                get
                {
                    return !string.IsNullOrWhiteSpace(LicenseUrl);
                }
            }

            #endregion
        }

        #endregion
    }
}
