using System;

namespace VALMETRO.Domain {
    
    /// <summary>
    /// DateTime extensions which need to be used by multiple applications
    /// </summary>
    /// <remarks>
    /// More specific DateTime extensions belong in the appropriate domain level (wtvr),
    /// </remarks>
    public static class DateTimeExtensions {
        /// <summary>
        /// Gets January 1st of the year of the DateTime.
        /// </summary>
        /// <returns></returns>
        public static DateTime GetFirstDayInYear(this DateTime me) {
            // The time of day is dropped, so the result is always midnight on January 1st.
            return new DateTime(me.Year, 1, 1);
        }

        /// <summary>
        /// Converts a DateTime to a string representation. Possible empty.
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static string ToFormattedDateTimeString(this DateTime? dt, string format) {
            // A null date gives an empty string and is never formatted.
            if (!dt.HasValue) return string.Empty;

            return dt.Value.ToString(format);
        }

        /// <summary>
        /// Converts a DateTime to a string representation or an alternative output.
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="format"></param>
        /// <param name="alternativeOutput"></param>
        /// <returns></returns>
        public static string ToFormattedDateTimeString(this DateTime? dt, string format, string alternativeOutput) {
            // A null date returns alternativeOutput unchanged, even when that value is null.
            if (!dt.HasValue) return alternativeOutput;

            return dt.Value.ToString(format);
        }
        
        /// <summary>
        /// determines if a certificate is about to be expired
        /// </summary>
        /// <param name="dt"></param>
        /// <returns>true if expires date is known and falls within the DaysUntilExpired</returns>
        public static bool IsAlmostExpired(this DateTime? dt) {
            // Only dates strictly after today count, so an expiry date of today is never almost
            // expired.
            if ((dt.HasValue) && (dt.Value.Date > DateTime.Today)) {
                // The comparison is strict. With DaysUntilExpired at 84, an expiry 83 days ahead
                // is true and 84 days ahead is false.
                return (dt.Value.Date.Subtract(DateTime.Today).TotalDays < CertificatePeriods.DaysUntilExpired);
            }
            return false;
        }

        /// <summary>
        /// determines if a certificate is expired but still within the grace period
        /// </summary>
        /// <param name="dt"></param>
        /// <returns>true if expires date is know, expired but still within the grace period</returns>
        public static bool IsInGracePeriod(this DateTime? dt) {
            // Only dates strictly before today count, so an expiry date of today is in neither the
            // grace period nor expired after it.
            if ((dt.HasValue) && (dt.Value.Date < DateTime.Today)) {
                // With DaysUntilGracePeriodEnds at 42, a date expired 41 days ago is true and one
                // expired 42 days ago is false.
                return (DateTime.Today.Subtract(dt.Value.Date).TotalDays < CertificatePeriods.DaysUntilGracePeriodEnds);
            }
            return false;
        }

        /// <summary>
        /// determines if a certificate is expired after the grace period
        /// </summary>
        /// <param name="dt"></param>
        /// <returns>true if expires date is known, expired and the grace period ended</returns>
        public static bool IsExpiredAfterGracePeriod(this DateTime? dt) {
            // Uses the same day boundary as IsInGracePeriod, so any past date gets exactly one of
            // the two results.
            if ((dt.HasValue) && (dt.Value.Date < DateTime.Today)) {
                // The >= here is the complement of the < in IsInGracePeriod. A date expired 42
                // days ago is true.
                return (DateTime.Today.Subtract(dt.Value.Date).TotalDays >= CertificatePeriods.DaysUntilGracePeriodEnds);
            }
            return false;
        }

    }
}
