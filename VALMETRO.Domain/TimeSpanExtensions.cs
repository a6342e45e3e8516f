/*
 * Renders a TimeSpan as a Dutch duration text, choosing the form by the Days component: minutes
 * only, hours:minutes, or days plus hours:minutes. Seconds are ignored.
 */
using System;

namespace VALMETRO.Domain {
    public static class TimeSpanExtensions {
        public static string AsDurationString(this TimeSpan me) {
            switch ( me.Days ) {
                case 0:
                    // Minutes are zero-padded, so 1 hour 5 minutes gives "1:05 uur". One minute
                    // reads "1 minuut".
                    if (me.Hours == 0 && me.Minutes == 1) return "1 minuut";
                    // A span with zero hours and zero minutes gives "0 minuten".
                    if (me.Hours == 0) return string.Format("{0} minuten", me.Minutes);

                    return string.Format("{0}:{1:00} uur", me.Hours, me.Minutes);
                case 1: return string.Format("1 dag, {0}:{1:00} uur", me.Hours, me.Minutes);
            }

            // Two or more days, for example 2 days 3 hours 4 minutes, give "2 dagen, 3:04 uur".
            return string.Format("{0} dagen, {1}:{2:00} uur", me.Days, me.Hours, me.Minutes);
        }
    }
}
