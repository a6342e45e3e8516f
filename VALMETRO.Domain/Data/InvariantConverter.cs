using System;
using System.Globalization;

namespace VALMETRO.Domain.Data {
    /// <summary>
    /// Invariant conversions
    /// </summary>
    public static class InvariantConverter
    {
        #region Public Methods

        /// <summary>
        /// Converts a string to a Date.
        /// </summary>
        public static DateTime? ToDate(string value)
        {
            // Parses with the invariant culture, whatever the current one. Only the date kind
            // uses round-trip handling.
            DateTime result;
            if (!DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out result)) return null;
            return result;
        }

        /// <summary>
        /// Converts a string to a decimal.
        /// </summary>
        public static decimal? ToDecimal(string value)
        {
            decimal result;
            // NumberStyles.Number accepts thousands separators. For example "1,234.5" gives
            // 1234.5.
            if (!decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result)) return null;
            return result;
        }

        /// <summary>
        /// Converts a string to a boolean.
        /// </summary>
        public static bool? ToBool(string value)
        {
            bool result;
            // Accepts "true" or "false" in any letter case. Null gives null.
            if (!bool.TryParse(value, out result)) return null;
            return result;
        }

        /// <summary>
        /// Converts a string to an integer.
        /// </summary>
        public static int? ToInt(string value)
        {
            int result;
            // Thousands separators are allowed, but a decimal point with a non-zero fraction
            // fails.
            if (!int.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result)) return null;
            return result;
        }

        /// <summary>
        /// Converts a decimal to a string.
        /// </summary>
        public static string ToString(decimal value)
        {
            // Always uses a period as the decimal separator, whatever the current culture.
            return value.ToString(CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
