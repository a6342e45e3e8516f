using System;

namespace VALMETRO.Domain.Data
{
    /// <summary>
    /// Value object representing a date range.
    /// </summary>
    public class WorkActivityPeriod
    {
        /// <summary>
        /// Maximum number of hours a work activity can span.
        /// </summary>
        internal const int MaxHoursAgo = 8;

        private WorkActivityPeriod(DateTime date, int hoursAgo)
        {
            Date = date;
            HoursAgo = hoursAgo;
        }

        /// <summary>
        /// Date time anchor point which represents the point from which the HoursAgo property is calculated.
        /// </summary>
        public DateTime Date { get; }

        /// <summary>
        /// Number of hours before the anchor <see cref="Date"/> property which is a start time.
        /// </summary>
        /// <see cref="GetStartDate"/>
        public int HoursAgo { get; set; }

        /// <summary>
        /// Calculate the start time which is the anchor <see cref="Date"/> minus the <see cref="HoursAgo"/> property.
        /// </summary>
        public DateTime GetStartDate()
        {
            // Example: a Date of 14:00 with HoursAgo 8 gives a start of 06:00 the same day.
            return Date.AddHours(-HoursAgo);
        }

        public static WorkActivityPeriod Create(DateTime from)
        {
            return Create(from, MaxHoursAgo);
        }

        public static WorkActivityPeriod Create(DateTime from, int hoursAgo)
        {
            // Clamps to 1..MaxHoursAgo, so 0 or negatives become 1 and 12 becomes 8. The HoursAgo
            // setter bypasses this clamp.
            hoursAgo = Math.Min(Math.Max(hoursAgo, 1), MaxHoursAgo);
            return new WorkActivityPeriod(from, hoursAgo);
        }
    }
}
