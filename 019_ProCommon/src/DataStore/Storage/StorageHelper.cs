/*
 * Converts values to and from a single-line form for the file storage. A backslash becomes "\\"
 * and a line break becomes "\n".
 */
namespace Pro.Common.DataStore.Storage;

public static class StorageHelper
{
    public static string Escape(this string value)
    {
        // Backslashes are doubled first, so the backslash added for each line break is not doubled
        // again.
        return Strings.LineBreaks.Replace(value.Replace(@"\", @"\\"), @"\n");
    }

    /// <summary>
    /// This reverses Escape. For example, the characters a, \, \, n, b come back as "a\nb" with a
    /// literal backslash, not a newline.
    /// </summary>
    public static string Unescape(this string value)
    {
        var sb = string.Empty;
        var isEscaping = false;

        foreach (var c in value)
        {
            if (isEscaping)
            {
                isEscaping = false;
                if (c == '\\')
                {
                    sb += c;
                    continue;
                }

                if (c == 'n')
                {
                    sb += "\n";
                    continue;
                }

                // A backslash before any other character is kept together with that character. A
                // lone backslash at the very end is dropped.
                sb += @"\";
            }
            else if (c == '\\')
            {
                isEscaping = true;
                continue;
            }

            sb += c;
        }

        return sb;
    }
}
