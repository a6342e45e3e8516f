/*
 * Computes the validity window of a day badge from a start moment. Create drops the seconds and
 * gives a one-day window. When the weekend extension is requested and the date falls on Friday,
 * Saturday or Sunday, it gives a window ending at 10:00 on Monday instead. Instances cannot change
 * after creation, and IsActive tests a sample against the half-open window from StartTime up to
 * EndTime.
 */
using System;

namespace VALMETRO.Domain {
    public class DayBadgePeriod {
        private DayBadgePeriod(DateTime beginDate, DateTime endDate, bool useWeekendExtention) {
            StartTime = beginDate;
            EndTime = endDate;
            UseWeekendExtention = useWeekendExtention;
        }

        public bool UseWeekendExtention { get; }
        public DateTime StartTime { get; }
        public DateTime EndTime { get; }
        public bool IsWeekend { get { return IsWeekendDay(StartTime); } }

        public static DateTime GetExpirationDate() { return DateTime.Today.AddDays(14); }

        public static DayBadgePeriod Create(DateTime? date) { return Create(date, false); }

        public static DayBadgePeriod Create(DateTime? date, bool useWeekendExtention) {
            // A null date yields null rather than a period, so callers must check the result.
            if (!date.HasValue) return null;

            // Friday counts as a weekend day here, so Friday 09:30 with the extension becomes
            // Friday 12:00 to Monday 10:00.
            if (useWeekendExtention && IsWeekendDay(date.Value)) {
                var truncatedStartDate = TruncateForWeekend(date.Value);
                return new DayBadgePeriod(truncatedStartDate, CreateWeekendEndDate(truncatedStartDate), true);
            }

            var truncatedDay = Truncate(date.Value);
            // Without the extension, Tuesday 14:37:50 gives a window from Tuesday 14:37:00 to
            // Wednesday 14:37:00.
            return new DayBadgePeriod(truncatedDay, truncatedDay.AddDays(1), false);
        }

        public static bool IsWeekendDay(DateTime date) {
            switch(date.DayOfWeek) {
                case DayOfWeek.Friday:
                case DayOfWeek.Saturday:
                case DayOfWeek.Sunday:
                    return true;
                default: return false;
            }
        }

        public bool IsActive(DateTime sample) { return (StartTime <= sample) && (sample < EndTime); }

        private static DateTime CreateWeekendEndDate(DateTime date) {
            switch(date.DayOfWeek) {
                case DayOfWeek.Friday: return AddDaysToDate(date, 3);
                case DayOfWeek.Saturday: return AddDaysToDate(date, 2);
                case DayOfWeek.Sunday: return AddDaysToDate(date, 1);
                default: throw new ArgumentOutOfRangeException(String.Format("Day {0} is not a weekend day (fri/sat/sun)", date));
            }
        }

        private static DateTime AddDaysToDate(DateTime date, int days) {
            DateTime result = date.AddDays(days);

            // The end time is fixed at 10:00 whatever the start time, so Sunday 23:00 ends Monday
            // 10:00.
            return new DateTime(result.Year, result.Month, result.Day, 10, 00, 0);
        }

        private static DateTime Truncate(DateTime date) { return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0); }

        private static DateTime TruncateForWeekend(DateTime date) {
            if (date.DayOfWeek == DayOfWeek.Friday && date.Hour < 12) {
                return new DateTime(date.Year, date.Month, date.Day, 12, 0, 0);
            } 

            return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
        }
    }
}
