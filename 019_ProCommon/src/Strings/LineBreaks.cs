using System.Text.RegularExpressions;

namespace Pro.Common.Strings;

/// <summary>
/// Line breaks of any platform: "\r\n", "\r" or "\n".
/// </summary>
public static partial class LineBreaks
{
    [GeneratedRegex("\r\n|\r|\n")]
    private static partial Regex LineBreaksRegex();

    /// <summary>
    /// Replaces every line break in input with replacement.
    /// </summary>
    public static string Replace(string input, string replacement) => LineBreaksRegex().Replace(input, replacement);
}
