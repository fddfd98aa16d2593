namespace Pro.Common.Extensions;

public static class StringTrimExtensions
{
    /// <summary>
    /// The text without any white space, inside or at its ends (a URL holds none); null stays null.
    /// </summary>
    public static string TrimBlank(this string value) => value == null ? null : string.Concat(value.Where(c => !char.IsWhiteSpace(c)));
}
