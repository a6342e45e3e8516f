namespace VALMETRO.Domain.Data {
    using System;

    /// <summary>
    /// Functionalitiy supporting the business rules regarding the VALMETRO badge-and-name-check verification
    /// </summary>
    public static class ValmetroBadgeNameCheck {
        #region Fields

        /// <summary>
        /// Default length of a badge-and-name-check-code
        /// </summary>
        public const int NameCheckLength = 2;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Returns true if the length of the name check is valid
        /// </summary>
        /// <param name="nameCheck"></param>
        /// <returns></returns>
        public static bool HasRequiredLength(string nameCheck) { return (!string.IsNullOrWhiteSpace(nameCheck) && (nameCheck.Length <= NameCheckLength)); }

        /// <summary>
        /// Gets the value of the parts of the BadgeName required for the BadgeNameCheck
        /// </summary>
        public static string GetValue(string badgeName) { return string.IsNullOrWhiteSpace(badgeName) ? null : badgeName.Substring(0, Math.Min(NameCheckLength, badgeName.Length)); }

        /// <summary>
        /// Returns true if the input matches the first two letters of a background name
        /// </summary>
        public static bool CheckName(string badgeName, string nameCheck) {
            // An input of one letter passes the length check, so it is compared with a badge name
            // of one letter.
            return HasRequiredLength(nameCheck) && (nameCheck.Equals(GetValue(badgeName) ?? string.Empty, StringComparison.CurrentCultureIgnoreCase));
        }

        #endregion Methods
    }
}
