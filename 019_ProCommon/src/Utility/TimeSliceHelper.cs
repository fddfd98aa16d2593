/*
 * Converts TimeSlice values to and from text in two forms: a clock-style hours:minutes:seconds
 * string and a plain count of seconds. TimeSliceToString writes the clock form and
 * StringToTimeSlice reads it by trying the shared TimeParsers patterns. Encode writes the seconds
 * form and Decode reads it. All number parsing uses the invariant culture, so a dot is the decimal
 * separator.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

using Pro.Common.Time;

namespace Pro.Common.Utility
{
    public static class TimeSliceHelper
    {
        private const string NUMBER_TOKEN = "[0-9]+";

        /// <summary>
        /// Patterns run from least to most specific. StringToTimeSlice keeps the last one that
        /// matches, and that match's group count picks the units. Only the first two patterns are
        /// anchored at the start.
        /// </summary>
        private static readonly Regex[] TimeParsers = new[]
        {
            new Regex(string.Format("^({0})$", NUMBER_TOKEN), RegexOptions.Compiled), // matches 10
            new Regex(string.Format("^({0}\\.{1})$", NUMBER_TOKEN, NUMBER_TOKEN), RegexOptions.Compiled), // matches 10.23
            new Regex(string.Format("({0})\\:({1})$", NUMBER_TOKEN, NUMBER_TOKEN), RegexOptions.Compiled), // matches 22:22, 10:20:00:00
            new Regex(string.Format("({0})\\:({1}\\.{2})$", NUMBER_TOKEN, NUMBER_TOKEN, NUMBER_TOKEN), RegexOptions.Compiled), // matches 22:22.022, 10:20:00:00.00
            new Regex(string.Format("({0})\\:({1})\\:({2})$", NUMBER_TOKEN, NUMBER_TOKEN, NUMBER_TOKEN), RegexOptions.Compiled), // matches 22:22:22, 10:20:00:00
            new Regex(string.Format("({0})\\:({0})\\:({1}\\.{2})$", NUMBER_TOKEN, NUMBER_TOKEN, NUMBER_TOKEN, NUMBER_TOKEN), RegexOptions.Compiled)
        };

        public static string TimeSliceToString(TimeSlice time, bool withMilliSeconds = false)
        {
            var neg = time < TimeSlice.Zero;
            if (neg)
                time = time.Abs();

            // Hours come from TotalHours cast to long rather than from a component, so they can
            // exceed two digits; D2 only pads to two.
            var hours = ((long)time.TotalHours).ToString("D2");
            var minutes = time.Minutes.ToString("D2");
            var seconds = time.Seconds.ToString("D2");
            // Dividing milliseconds by 10 keeps hundredths and drops the rest without rounding, so
            // 567 ms gives .56.
            var millis = withMilliSeconds ? string.Format(".{0:D2}", time.Milliseconds / 10) : null;

            return (neg ? "-" : null) + string.Format("{0}:{1}:{2}{3}", hours, minutes, seconds, millis);
        }

        public static TimeSlice StringToTimeSlice(string value)
        {
            // For "1:02:03", pattern 2 matches only the tail "02:03", but pattern 4 matches the
            // whole string and wins because it is later, giving 1 h 2 min 3 s. If nothing matches,
            // the result is null and the method returns Zero.
            var m = TimeParsers.Select(p => p.Match(value)).LastOrDefault(x => x.Success);

            if (m != null)
            {
                switch (m.Groups.Count)
                {
                    case 4: // i.e. 10:10:09
                        return TimeSlice.FromHours(double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture))
                            + TimeSlice.FromMinutes(double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture))
                            + TimeSlice.FromSeconds(double.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture));
                    case 3: // i.e. 10:12
                        return TimeSlice.FromMinutes(double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture))
                            + TimeSlice.FromSeconds(double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture));
                    case 2: // i.e 12.3 or 12
                        return TimeSlice.FromSeconds(double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture));
                }
            }

            return TimeSlice.Zero;
        }

        /// <summary>
        /// Writes total seconds in the invariant culture so that Decode can read them back.
        /// </summary>
        public static string Encode(TimeSlice timeSlice)
        {
            return timeSlice.TotalSeconds.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Unlike StringToTimeSlice, non-numeric text throws from double.Parse instead of yielding
        /// Zero.
        /// </summary>
        public static TimeSlice Decode(string value)
        {
            return TimeSlice.FromSeconds(double.Parse(value, CultureInfo.InvariantCulture));
        }
    }
}
