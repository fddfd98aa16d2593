using System;
using System.Collections.Generic;

namespace Pro.PromotePlatformShenma
{
    /// <summary>
    /// The ads of a Shenma search page by area, and its natural results.
    /// </summary>
    public class SearchResultHtmlBean
    {
        public SearchResultHtmlBean()
        {
            TopAds = new List<SEMAd>();
            BottomAds = new List<SEMAd>();
            RightAds = new List<SEMAd>();
            InlineAds = new List<SEMAd>();
            SearchContent = new List<SEMAd>();
        }

        public List<SEMAd> TopAds { get; set; }
        public List<SEMAd> BottomAds { get; set; }
        public List<SEMAd> RightAds { get; set; }
        public List<SEMAd> InlineAds { get; set; }
        public List<SEMAd> SearchContent { get; set; }
    }

    /// <summary>
    /// One ad of a search page: its place in its area (from 1) and the address it shows.
    /// </summary>
    public class SEMAd
    {
        public int Position { get; set; }
        public string DisplayUrl { get; set; }
        public string ChinaDisplayUrl { get; set; }
    }

    /// <summary>
    /// Compares the addresses ads show with the account's own.
    /// </summary>
    public static class UrlAdValidation
    {
        /// <summary>
        /// The host of an address (no scheme, no path, lower case), as search pages show it on
        /// PC and mobile alike.
        /// </summary>
        public static string GetHostUrl(string url, bool isMobile, bool isSecondUrl = false)
        {
            return GetShenmaShowUrl(url);
        }

        /// <summary>
        /// The address as Shenma shows it: the host only, lower case.
        /// </summary>
        public static string GetShenmaShowUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return string.Empty;
            string host = url.Trim();
            int scheme = host.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0) host = host.Substring(scheme + 3);
            int slash = host.IndexOfAny(new[] { '/', '?', '#' });
            if (slash >= 0) host = host.Substring(0, slash);
            return host.ToLowerInvariant();
        }
    }
}
