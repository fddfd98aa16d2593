/*
 * Parses and compares UUIDs only in the 36-character hyphenated 8-4-4-4-12 hex form. Braces,
 * misplaced hyphens and non-ASCII digits are rejected before Guid.TryParseExact runs.
 */
namespace Pro.Common.Utility;

using System;

public static class UuidText
{
    public static bool TryParse(string text, out Guid id)
    {
        id = Guid.Empty;

        return IsUuidText(text) &&
               Guid.TryParseExact(text, "D", out id);
    }

    public static bool Matches(string left, string right)
    {
        // Exact text is checked first and values second, so two canonical strings differing only
        // in hex case still match, and identical strings match without parsing.
        return string.Equals(left, right, StringComparison.Ordinal) ||
               TryParse(left, out var leftId) &&
               TryParse(right, out var rightId) &&
               leftId == rightId;
    }

    private static bool IsUuidText(string text)
    {
        if (text == null ||
            text.Length != 36)
        {
            return false;
        }

        for (var index = 0; index < text.Length; index++)
        {
            var isHyphenPosition = index is 8 or 13 or 18 or 23;
            if (isHyphenPosition
                    ? text[index] != '-'
                    : !char.IsAsciiHexDigit(text[index]))
            {
                return false;
            }
        }

        return true;
    }
}
