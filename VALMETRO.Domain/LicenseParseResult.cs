/*
 * Pairs an error flag with a list of third-party package details; the constructor creates Packages
 * as an empty list, so it is non-null right after construction.
 */
using System.Collections.Generic;

namespace VALMETRO.Domain
{
    public class LicenseParseResult
    {
        public LicenseParseResult()
        {
            Packages = new List<ThirdPartyLicenseModel.PackageDetails>();
        }
        #region Properties

        public bool HasError { get; set; }
        public List<ThirdPartyLicenseModel.PackageDetails> Packages { get; set; }


        #endregion
    }
}
