/*
 * Pulls ad entries out of a results page's HTML into an MPreviewSemAd, reading a left block into
 * left and a right block into leftb. Each block is cut out by a regex. Each ad div inside it is
 * found by its data-node-data attribute, or failing that by its dict attribute. The captured value
 * is turned into an item by GetSEMAd or GetSEMAdByAdClass, and items carry a 1-based position p
 * that restarts for each block.
 */
using System;
using System.Text.RegularExpressions;
using Pro.BidQH360.Platform;

namespace Pro.BidShenma.Common.BidOperation
{
    public class HtmlParsingMB_API : HtmlParsingBase
    {
        /// <summary>
        /// Returns null for null or empty input; otherwise returns a result object whose lists stay
        /// empty when no block or ad matches.
        /// </summary>
        public static MPreviewSemAd GetResultBean(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return null;
            }

            MPreviewSemAd result = new MPreviewSemAd();
            try
            {
                #region
                string html_tgL = html;
                int p = 0;

                // The dots around tgL and p match any single character, so either quote style is
                // accepted; the lazy match ends at the first later div with id p, and the whole
                // match, not group 1, is searched below.
                Regex rex_tgL = new Regex(@"<div[^>]+id=.tgL.*?>(.*?)<div[^>]+id=.p.[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
                Match match_tgL = rex_tgL.Match(html);

                if (match_tgL.Success)
                {
                    html_tgL = match_tgL.Value;
                    // Captures the whitespace-free data-node-data value of each div whose class is
                    // cU.
                    rex_tgL = new Regex(@"<div[^>]+data-node-data=.(?<node>\S+).[^>]+class=.cU.[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    if (rex_tgL.IsMatch(html_tgL))
                    {
                        foreach (Match match_Node in rex_tgL.Matches(html_tgL))
                        {
                            #region

                            string node = match_Node.Groups["node"].Value;
                            // Positions count from 1 in page order: three matched ads get p values
                            // 1, 2 and 3.
                            p = p + 1;

                            MPreviewSemAdItem item = GetSEMAd(node);
                            item.p = p;
                            result.left.Add(item);
                            #endregion
                        }
                    }
                    else
                    {
                        #region
                        // Used only when no data-node-data div exists; the lazy capture stops at
                        // the dict value's closing quote, and whitespace must follow cU's closing
                        // quote.
                        rex_tgL = new Regex(@"<div[^>]+dict=.(?<node>\S+?).\s+class=.cU.\s[^>]*?>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
                        if (rex_tgL.IsMatch(html_tgL))
                        {
                            foreach (Match match_Node in rex_tgL.Matches(html_tgL))
                            {
                                #region

                                string node = match_Node.Groups["node"].Value;
                                p = p + 1;

                                MPreviewSemAdItem item = GetSEMAd(node);
                                item.p = p;
                                result.left.Add(item);
                                #endregion
                            }
                        }
                        #endregion
                    }
                }
                #endregion


                #region
                // The right block runs from the tgR div to the first later con-ato div; if it is
                // missing, leftb stays empty while left keeps what was found.
                Regex rex_tgR = new Regex(@"<div[^>]+id=.tgR.*?>(.*?)<div[^>]+id=.con-ato.[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                match_tgL = rex_tgR.Match(html);

                if (match_tgL.Success)
                {
                    // Resetting p makes right-block positions restart at 1 instead of continuing
                    // after the left block's count.
                    p = 0;
                    html_tgL = match_tgL.Value;
                    rex_tgR = new Regex(@"<div[^>]+data-node-data=.(?<node>\S+).[^>]+class=.cU.[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    if (rex_tgR.IsMatch(html_tgL))
                    {
                        foreach (Match match_Node in rex_tgR.Matches(html_tgL))
                        {
                            #region

                            string node = match_Node.Groups["node"].Value;
                            p = p + 1;

                            MPreviewSemAdItem item = GetSEMAd(node);
                            item.p = p;
                            result.leftb.Add(item);
                            #endregion
                        }
                    }
                    else
                    {
                        #region
                        rex_tgR = new Regex(@"<div[^>]+dict=.(?<node>\S+?).\s+class=.cU.\s[^>]*?>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
                        if (rex_tgR.IsMatch(html_tgL))
                        {
                            foreach (Match match_Node in rex_tgR.Matches(html_tgL))
                            {
                                #region

                                string node = match_Node.Groups["node"].Value;
                                p = p + 1;

                                // Unlike the left-block fallback, this branch builds items with
                                // GetSEMAdByAdClass rather than GetSEMAd.
                                MPreviewSemAdItem item = GetSEMAdByAdClass(node);
                                item.p = p;
                                result.leftb.Add(item);
                                #endregion
                            }
                        }
                        #endregion
                    }
                }
                #endregion


            }
            catch (Exception er)
            {
                // Errors are logged and swallowed, so a failure midway returns whatever items were
                // already added.
                BidShenmaLog.BidShenma.Print.Error("????er", er);
            }
            return result;
        }

        /// <summary>
        /// Fills hd, ds and u from three independent regexes, each anchored on a div whose class is
        /// cU followed by mr-ad; a pattern that does not match leaves that field as the new item
        /// had it.
        /// </summary>
        private static MPreviewSemAdItem GetSEMAdByAdClass(string node)
        {
            MPreviewSemAdItem ssItem = new MPreviewSemAdItem();

            // hd is the text after the second tag following the ad div, up to the first closing
            // anchor, passed through NotHtml.
            Regex semRex = new Regex(@"<div[^>]+class=.cU.\s+mr-ad.[^>]*?>[^>]+>[^>]+>(?<hd>(.*?))</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
            Match semMatch = semRex.Match(node);
            if (semMatch.Success)
                ssItem.hd = NotHtml(semMatch.Groups["hd"].ToString());

            // ds skips four tags after the ad div and takes the text up to the next closing div.
            semRex = new Regex(@"<div[^>]+class=.\s*cU.\s+mr-ad.[^>]*?>[^>]+>[^>]+>[^>]+>[^>]*>(?<ds>(.*?))</div>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
            semMatch = semRex.Match(node);
            if (semMatch.Success)
                ssItem.ds = NotHtml(semMatch.Groups["ds"].ToString());

            // u needs an anchor with href and title attributes, then takes the text inside the
            // next tag up to the closing cite.
            semRex = new Regex(@"<div[^>]+class=.\s*cU.\s+mr-ad.[^>]*?>[^>]+>[^>]+>[^>]+>[^>]+<[^>]*>[^>]*<a[^>]+href=.\s*\S+.\s+title=.\s*\S+\.\s+[^>]*><[^>]+>(?<u>(.*?))</cite>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
            semMatch = semRex.Match(node);
            if (semMatch.Success)
                ssItem.u = NotHtml(semMatch.Groups["u"].ToString());
            // cu copies u even when the u pattern did not match.
            ssItem.cu = ssItem.u;
            return ssItem;
        }
    }
}
