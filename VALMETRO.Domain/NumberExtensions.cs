using System;

namespace VALMETRO.Domain {
    /// <summary>
    /// Number extensions which need to be used by multiple applications
    /// </summary>
    public static class NumberExtensions {

        /// <summary>
        /// Gets the int value which lies in between to given values or otherwise a default value instead.
        /// </summary>
        public static int GetBetween(this int? me, int minimumValue, int maximumValue, int defaultValue) {
            // A value outside the range is clamped to the nearest bound. Null gives defaultValue.
            // For example, 150 with range 1 to 100 gives 100.
            if (me != null) return Math.Min(maximumValue, Math.Max(minimumValue, me.Value));

            return defaultValue;
        }

        /// <summary>
        /// Gets the int value which lies in between to given values or otherwise a default value instead.
        /// </summary>
        public static double GetBetween(this double? me, double minimumValue, double maximumValue, double defaultValue) {
            // If a NaN value is passed, Math.Max and Math.Min carry NaN through to the result.
            if (me != null) return Math.Min(maximumValue, Math.Max(minimumValue, me.Value));

            return defaultValue;
        }



    }
}
