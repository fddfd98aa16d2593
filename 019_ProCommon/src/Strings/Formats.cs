/*
 * TimeSpan custom format strings; backslashes escape colons, and %s keeps a lone specifier custom.
 */
namespace Pro.Common.Strings;

public static class Formats
{
    public const string Hour = "h\\:mm\\:ss";
    public const string Minute = "m\\:ss";
    public const string LongSecond = "ss";
    public const string ShortSecond = "%s";
}
