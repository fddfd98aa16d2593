using System.Globalization;
using System.Text.RegularExpressions;

using Pro.Common.Collections;
using Pro.Common.Nullability;

namespace Pro.Common.Time;

/// <summary>
/// Helper methods for <see cref="TimeSlice">TimeSlice</see>
/// </summary>
public static partial class TimeSliceHelper
{
    #region Regular Expressions for String to TimeSlice

    /// <remarks>
    /// Supports: "123"
    /// </remarks>
    [GeneratedRegex("^(-?[0-9]+)$")]
    private static partial Regex IntegerPattern();

    /// <remarks>
    /// Supports: "123.456"
    /// </remarks>
    [GeneratedRegex("^(-?[0-9]+\\.-?[0-9]+)$")]
    private static partial Regex NumberPattern();

    /// <remarks>
    /// Supports: "12:34" (Minutes:Seconds)
    /// </remarks>
    [GeneratedRegex("(-?[0-9]+)\\:(-?[0-9]+)$")]
    private static partial Regex ColonIntegerPattern();

    /// <remarks>
    /// Supports: "12:34.573" (Minutes:Seconds.Milliseconds)
    /// </remarks>
    [GeneratedRegex("(-?[0-9]+)\\:(-?[0-9]+\\.-?[0-9]+)$")]
    private static partial Regex ColonNumberPattern();

    /// <remarks>
    /// Supports: 01:12:34 (Hours:Minutes:Seconds)
    /// </remarks>
    [GeneratedRegex("(-?[0-9]+)\\:(-?[0-9]+)\\:(-?[0-9]+)$")]
    private static partial Regex TwoColonIntegerPattern();

    /// <remarks>
    /// Supports: 01:12:34.573 (Hours:Minutes:Seconds.Milliseconds)
    /// </remarks>
    [GeneratedRegex("(-?[0-9]+)\\:(-?[0-9]+)\\:(-?[0-9]+\\.[0-9]+)$")]
    private static partial Regex TwoColonNumberPattern();


    /// <summary>
    /// Order matters: StringToTimeSlice takes the last pattern that matches, so more specific
    /// formats must come later.
    /// </summary>
    private static readonly Regex[] TimeParsers =
            [
                IntegerPattern(),
                NumberPattern(),
                ColonIntegerPattern(),
                ColonNumberPattern(),
                TwoColonIntegerPattern(),
                TwoColonNumberPattern()
            ];

    #endregion

    #region Time to String

    /// <summary>
    /// Converts <see cref="TimeSlice"/> into a string to 
    /// show how many Hours, Minutes, and Seconds in a clock time format.
    /// </summary>
    ///
    /// <param name="time">
    /// The time to be converted to a string.
    /// </param>
    ///
    /// <param name="withMilliSeconds">
    /// whether to include milliseconds.
    /// </param>
    ///
    /// <returns>
    /// A string representation of <see cref="TimeSlice"/> in the format of
    /// &lt;HH:MM:SS.FF&gt;.
    /// </returns>
    public static string TimeSliceToString(TimeSlice time, bool withMilliSeconds = false)
    {
        return TimeSliceToString(time, withMilliSeconds ? TimeComponents.All : TimeComponents.AllButMilliseconds) ?? string.Empty;
    }

    /// <summary>
    /// Converts <see cref="TimeSlice"/> into a string to 
    /// show how many Hours, Minutes, and Seconds in a clock time format.
    /// </summary>
    ///
    /// <param name="time">
    /// The time to be converted to a string.
    /// </param>
    ///
    /// <param name="components">
    /// which time components (hours, minutes, seconds, milliseconds) to include
    /// </param>
    ///
    /// <returns>
    /// A string representation of <see cref="TimeSlice"/> in the format of
    /// &lt;HH:MM:SS.FF&gt; with the given components
    /// </returns>
    public static string? TimeSliceToString(TimeSlice time, TimeComponents components)
    {
        // The sign is taken off and printed separately so each component is formatted as a
        // positive number.
        bool isNegative = time < TimeSlice.Zero;
        if (isNegative)
        {
            time = time.RoundDown(components).Abs();
        }

        bool includeHours = components.HasFlag(TimeComponents.Hours);
        bool includeMinutes = components.HasFlag(TimeComponents.Minutes);
        bool includeSeconds = components.HasFlag(TimeComponents.Seconds);
        bool includeMilliseconds = components.HasFlag(TimeComponents.Milliseconds);

        // Hours are not wrapped at 24, so 26 hours print as "26".
        string? hours = includeHours ? $"{(long)time.TotalHours:D2}" : null;
        // Without an hours field, the minutes carry the full total, for example 90 minutes print
        // as "90" instead of "30".
        string? minutes = includeMinutes ? $"{(long)(includeHours ? time.Minutes : time.TotalMinutes):D2}" : null;
        string? seconds = includeSeconds ? $"{time.Seconds:D2}" : null;
        // Milliseconds are shown as hundredths, so 456 ms prints as "45".
        string? milliseconds = includeMilliseconds ? $"{(time.Milliseconds / 10):D2}" : null;

        // Components that were not requested are null and dropped, so only the chosen fields are
        // joined with colons.
        string clockSection = string.Join(":", new[] { hours, minutes, seconds }.NonNull());
        string hundredSection = string.Join(".", new[] { clockSection, milliseconds }.NonNull());

        return (isNegative ? "-" : null) + hundredSection;
    }

    #endregion

    #region String to TimeSlice

    /// <summary>
    /// Converts a string into a <see cref="TimeSlice"/>
    /// </summary>
    ///
    /// <param name="value">
    /// The string to be converted to 
    /// <see cref="TimeSlice">TimeSlice</see>.
    /// </param>
    ///
    /// <returns>
    /// An instance of <see cref="TimeSlice"/> for
    /// corrsponding string formating or <see cref="TimeSlice.Zero"/> if invalid.
    /// </returns>
    public static TimeSlice StringToTimeSlice(string? value)
    {
        if (value.NullableIsNullOrEmpty())
        {
            return TimeSlice.Zero;
        }

        // Every pattern is tried and the last successful one wins, so "1:02:03" resolves with the
        // two-colon pattern, not the one-colon pattern that also matches its tail.
        var match = TimeParsers
            .Select(p => p.Match(value))
            .LastOrDefault(m => m.Success);

        // The sign is read only from the first character of the matched text; the leading part is
        // parsed without it and the total is then multiplied by -1 once.
        bool negative = match is not null
            && !string.IsNullOrEmpty(match.Value)
            && match.Value[0] == '-';

        TimeSlice output = TimeSlice.Zero;
        if (match is not null)
        {
            // The group count includes the whole match, so 4 means three captured parts, 3 means
            // two and 2 means one.
            switch (match.Groups.Count)
            {
                // Parts are added as given, so "1:90:00" gives 2.5 hours rather than failing.
                case 4:
                    // Times are formatted with this pattern: "23:14:45.786"
                    output = TimeSlice.FromHours(double.Parse(match.Groups[1].Value.TrimStart('-'), CultureInfo.InvariantCulture))
                        + TimeSlice.FromMinutes(double.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture))
                        + TimeSlice.FromSeconds(double.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture));
                    break;
                case 3:
                    // Time are formatted with this pattern: "14:45.395"
                    output = TimeSlice.FromMinutes(double.Parse(match.Groups[1].Value.TrimStart('-'), CultureInfo.InvariantCulture))
                        + TimeSlice.FromSeconds(double.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture));
                    break;
                case 2:
                    // Time are formatted with this pattern: "145" or "123.45"
                    output = TimeSlice.FromSeconds(double.Parse(match.Groups[1].Value.TrimStart('-'), CultureInfo.InvariantCulture));
                    break;
            }
        }

        // With no match the output stays Zero, so unparseable text yields Zero rather than an
        // exception.
        if (negative)
        {
            return output * -1;
        }

        return output;
    }

    #endregion

    #region Encoding/decoding

    /// <summary>
    /// Encodes the given time as its total seconds in invariant culture
    /// </summary>
    ///
    /// <param name="timeSlice">
    /// The time to encode
    /// </param>
    ///
    /// <returns>
    /// The encoded string
    /// </returns>
    public static string Encode(TimeSlice timeSlice) => timeSlice.TotalSeconds.ToString(CultureInfo.InvariantCulture);

    /// <summary>
    /// Returns the components of the time extracted from the given string
    /// </summary>
    ///
    /// <param name="value">
    /// String paresed to extract time
    /// </param>
    ///
    /// <returns>
    /// A corresponding <see cref="TimeSlice"> value</see>
    /// </returns>
    public static TimeSlice Decode(string? value) => TimeSlice.FromSeconds(double.Parse(value, CultureInfo.InvariantCulture));

    #endregion
}
