using System;

namespace LanteRix {
    public static class Formatting {
        public static string ToDurationText(TimeSpan timeSpan) {
            // Parts are not zero-padded, so 1 h 5 min 3 s gives "1:5:3"; whole days count as hours,
            // so 40 h 5 min 3 s gives "40:5:3".
            return string.Format("{0}:{1}:{2}", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
        }

        public static string ToDurationTextNullable(TimeSpan? timeSpan) {
            // A nullable with no value gives an empty string.
            return timeSpan.Equals(null) ? string.Empty : ToDurationText(timeSpan.Value);
        }
    }
}
