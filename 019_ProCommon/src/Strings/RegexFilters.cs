using System.Text.RegularExpressions;

namespace Pro.Common.Strings;

/// <summary>
/// Class that provides various Regex filters by both regexr and direct Regex.
/// </summary>
public static partial class RegexFilters
{
    public const string ReqNumberPattern = @"[0-9]+";

    public const string ReqNumberPatternAllowNeg = @"-?[0-9]+";

    /// <summary>
    /// Matches an empty string too, so use the required pattern when at least one digit must be
    /// present.
    /// </summary>
    public const string OptNumberPattern = @"[0-9]*";

    public const string OptNumberPatternAllowNeg = @"-?[0-9]*";

    // Regex built to permit special characters
    public const string DelimiterPattern = @"[\,\<\.\>\?\/\|\\\'\""\[\{\]\}\;\:\+\-_\=\s\*\(\)\&\^\%\$\#\@\!\~\`]*";

    public const string TwoOrMoreSpaces = @"[\s]{2,}";

    /// <summary>
    /// The lookbehind stops tags from matching inside words, so "a#b" yields nothing; a user name
    /// cannot end with a dot.
    /// </summary>
    public const string HashtagAndUserNamePattern = "(?<![#@a-zA-Z0-9_])(([#][a-zA-Z0-9_]+)|([@][a-zA-Z0-9_\\.]+(?<!\\.)))";

    public const string NumbersOnlyPattern = "^[0-9]+$";

    [GeneratedRegex("([0-9]+)")]
    private static partial Regex HasNumbersRegex();

    [GeneratedRegex("[a-zA-Z]+")]
    private static partial Regex CharactersOnlyRegex();

    // The first part is the English alphabet and numbers part, which lets the tags correctly get picked up
    // when they are next to other non-numeric, non-alphabetic characters.
    // This is required because apparently the default regex metacharacter \w only picks up the first 128 characters on
    // the Unicode code chart, which includes the basic Latin alphabet. This doesn't fly when typing
    // any character from other languages, unfortunately, so we have to build a large set of character classes to
    // cover all the possible classes.
    // See: http://www.regular-expressions.info/unicode.html#prop
    // ^UPDATE: Better solution. Allow all numbers and letters, but then text surrounded by anything else EXCEPT a,
    // number and the @ or # sign. That should cover everything prefixed by a punctuation, and all other punctuations.
    [GeneratedRegex(HashtagAndUserNamePattern)]
    private static partial Regex HashtagAndUserRegexGetter();

    [GeneratedRegex("^[0-9]+$")]
    private static partial Regex NumbersOnlyRegex();

    /// <summary>
    /// Unanchored, so any run of four digits matches, including inside longer numbers such as
    /// "12345".
    /// </summary>
    [GeneratedRegex("[0-9]{4}")]
    private static partial Regex YearsOnlyRegex();

    public static Regex YearsOnly => YearsOnlyRegex();

    public static Regex HasNumbers => HasNumbersRegex();

    public static Regex CharactersOnly => CharactersOnlyRegex();

    public static Regex HashtagAndUserRegex => HashtagAndUserRegexGetter();

    public static Regex NumbersOnly => NumbersOnlyRegex();
}
