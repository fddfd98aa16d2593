using System.Net;
using System.Text.RegularExpressions;
using Pro.BidQH360.Platform;

namespace Pro.BidShenma.Common.BidOperation
{
    /// <summary>
    /// Helpers shared by the Shenma result-page parsers.
    /// </summary>
    public class HtmlParsingBase
    {
        /// <summary>
        /// The text of an HTML fragment: tags, spaces and line breaks removed.
        /// </summary>
        protected static string NotHtml(string content)
        {
            return Validation.NotHtml(content);
        }

        /// <summary>
        /// One ad from the data attribute of its result node; its shown address (u, cu) is the first host
        /// name the attribute holds, which is what ad positions are matched on.
        /// </summary>
        protected static MPreviewSemAdItem GetSEMAd(string node)
        {
            MPreviewSemAdItem item = new MPreviewSemAdItem();
            Match host = Regex.Match(WebUtility.HtmlDecode(node ?? string.Empty), @"(?:https?://)?((?:[a-z0-9-]+\.)+[a-z]{2,})", RegexOptions.IgnoreCase);
            if (host.Success)
            {
                item.u = host.Groups[1].Value;
                item.cu = item.u;
            }
            return item;
        }
    }
}
