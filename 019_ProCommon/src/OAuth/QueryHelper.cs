/*
 * Parses a query string and returns the value of the first key containing keyFragment as an
 * ordinal, case-sensitive substring; entries without a key are skipped, and no match yields false
 * with null.
 */
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Web;

namespace Pro.Common.OAuth;

public static class QueryHelper
{
    public static bool TryGetValueFromURLQuery(this string url, string keyFragment, [NotNullWhen(true)] out string? value)
    {
        value = null;
        NameValueCollection query = HttpUtility.ParseQueryString(url);
        string? firstOrDefaultKey = query.AllKeys.FirstOrDefault(k => k?.Contains(keyFragment) ?? false);
        if (!string.IsNullOrEmpty(firstOrDefaultKey))
        {
            value = query[firstOrDefaultKey];
            return value is not null;
        }

        return false;
    }
}
