using System;
using System.Collections.Generic;

namespace Pro.Bidding.Common
{
    /// <summary>
    /// Reduces the display URL of an ad to the domain the bid engines compare with the user's
    /// own (or a rival's) domain when they look for the ad's rank on a result page.
    /// </summary>
    public static class UrlValidationBase
    {
        /// <summary>
        /// Second-level labels that form one suffix with the country label (abc.com.cn is the
        /// domain, not com.cn).
        /// </summary>
        private static readonly HashSet<string> CompoundSuffixes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "com", "net", "org", "gov", "edu", "ac", "co", "mil", "biz", "info", "name", "sh", "bj", "gd", "zj", "js"
        };

        /// <summary>
        /// The domain of a URL (scheme, path, query, port and a trailing "..." dropped, lower case):
        /// with isKeepSecound false the registered domain ("http://bj.abc.com.cn/x" → "abc.com.cn"),
        /// with isKeepSecound true also the one label in front of it unless it is "www"
        /// ("bj.abc.com.cn", while "www.abc.com" → "abc.com"). A text without a dot comes back
        /// trimmed and in lower case; null or blank gives "".
        /// </summary>
        public static string GetHostUrl(string url, bool isKeepSecound)
        {
            if (string.IsNullOrWhiteSpace(url)) return string.Empty;
            string host = url.Trim().ToLowerInvariant();
            int scheme = host.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0) host = host.Substring(scheme + 3);
            int end = host.IndexOfAny(new[] { '/', '?', '#', ':', '\\', ' ' });
            if (end >= 0) host = host.Substring(0, end);
            host = host.Trim('.');
            if (host.IndexOf('.') < 0) return host;

            string[] labels = host.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            int domainLength = 2;
            if (labels.Length >= 3 && labels[labels.Length - 1].Length == 2 && CompoundSuffixes.Contains(labels[labels.Length - 2]))
            {
                domainLength = 3;
            }
            if (labels.Length <= domainLength) return string.Join(".", labels);

            int take = domainLength;
            if (isKeepSecound && labels[labels.Length - domainLength - 1] != "www") take++;
            return string.Join(".", labels, labels.Length - take, take);
        }
    }
}
