/*
 * Parses a Sogou PC search result page into an MPreviewSemAd that holds the keyword and ranked ad
 * items in right, left and leftb lists. GetResultBean checks for a tag-icon layout first. If that
 * layout is absent, it hands off to GetResultBean_old, which finds the right-side, left-side and
 * bottom ad regions by regex. Each matched fragment goes through AddOnePARankData to become one
 * item, numbered by a 1-based position p in match order. DeleteHTML strips tags from the extracted
 * text, and IsVaildOfLogin sorts a fetched page into Error, UnLogin or Normal.
 */
using MPreviewSemAd = Pro.BidQH360.Platform.MPreviewSemAd;
using MPreviewSemAdItem = Pro.BidQH360.Platform.MPreviewSemAdItem;
using Pro.BidSogou.BidManager.Enum;
using System;
using System.Text.RegularExpressions;

namespace Pro.BidSogou.Platform
{
    /// <summary>
    /// 预览广告
    /// </summary>
    public partial class HtmlParsingPC
    {


        /// <summary>
        /// 提取整个广告
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="html"></param>
        /// <returns></returns>
        public static MPreviewSemAd GetResultBean_old(string keyword, string html)
        {
            var searchInfo = new MPreviewSemAd();
            searchInfo.k = keyword;

            MPreviewSemAdItem resl = null;

            string realRes = string.Empty;
            // Group 2 captures everything after the ad label up to the right-column div.
            // Right-side items are collected only when that capture is non-empty.
            Regex regex = new Regex("<strong>广告</strong>([^<]******)(.*)<div class=\"results_side results_side_right\">", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
            Match mat1 = regex.Match(html);
            MatchCollection mat2 = null;
            if (mat1.Success && !string.IsNullOrEmpty(mat1.Groups[2].Value))
            {
                realRes = mat1.Groups[2].Value;
                // Each <h3> title up to the next </p> inside that region counts as one right-side
                // ad.
                regex = new Regex("<h3>(.*?)</h3>(.*?)</p>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
                mat2 = regex.Matches(realRes);
                // The loop starts at 1 so that p is the 1-based rank. For example, three matches
                // give p = 1, 2, 3.
                for (int i = 1; i < mat2.Count + 1; i++)
                {
                    resl = AddOnePARankData(mat2[i - 1].Value);
                    resl.p = i;
                    searchInfo.right.Add(resl);
                }
            }

            // This branch runs only when the left column with the organic-ranking notice is
            // missing. Each ad label up to its first closing div is then taken as a left ad.
            regex = new Regex("<div class=\"results_side results_side_left\">.*提示：以上排名由计算机根据网页优化程度自动生成", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!regex.IsMatch(html))
            {
                regex = new Regex("<strong>广告</strong>([^<]******)(.*?)</div>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                mat2 = regex.Matches(html);
                for (int i = 1; i < mat2.Count + 1; i++)
                {
                    resl = AddOnePARankData(mat2[i - 1].Value);
                    resl.p = i;
                    searchInfo.left.Add(resl);
                }
                // A non-empty left list returns at once, so bottom ads are not collected in this
                // case.
                if (searchInfo.left.Count > 0) return searchInfo;
            }

            regex = new Regex("<div class=\"results_side promoted\"(.)*提示：以上排名由计算机根据网页优化程度自动生成", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Match.Value is an empty string when the promoted block is absent, so the searches
            // below find nothing in it.
            realRes = regex.Match(html).Value;

            regex = new Regex("<h3>(.*?)</h3>(.*?)</p>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            mat2 = regex.Matches(realRes);
            // Titles closed by </p> are preferred. If there are none, fragments ending at a link's
            // </a> are used instead.
            if (!(mat2.Count > 0))
            {
                regex = new Regex("<h3>(.*?)</h3>(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                mat2 = regex.Matches(realRes);
            }
            if (mat2.Count > 0)
            {
                for (int i = 1; i < mat2.Count + 1; i++)
                {
                    resl = AddOnePARankData(mat2[i - 1].Value);
                    resl.p = i;
                    searchInfo.left.Add(resl);
                }
            }
            else
            {
                // When neither title shape is present, every div in the region is treated as one
                // ad.
                regex = new Regex("<div(.*?)>(.*?)</div>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                mat2 = regex.Matches(realRes);
                for (int i = 1; i < mat2.Count + 1; i++)
                {
                    resl = AddOnePARankData(mat2[i - 1].Value);
                    resl.p = i;
                    searchInfo.left.Add(resl);
                }
            }


            // The bottom region is the feedback box up to the click-count text. Failing that, the
            // alternate bottom-ad box up to the PC ranking text is used.
            regex = new Regex("<div class=\"word_feedback_bottom_box\">.*人点击</span>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            realRes = regex.Match(html).Value;
            if (string.IsNullOrEmpty(realRes))
            {
                regex = new Regex("<div class=\"results_bottom_ad word_feedback_bottom_box\">.*显示最新PC端优化排名", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                realRes = regex.Match(html).Value;
            }

            regex = new Regex("<div class=\"word_feedback_bottom_box\">(.*?)</div>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Each feedback-box div becomes one leftb item. If none match, the alternate box class
            // is tried, and its non-greedy pattern makes each box end at its first </div>.
            mat2 = regex.Matches(realRes);
            if (mat2.Count > 0)
            {
                for (int i = 1; i < mat2.Count + 1; i++)
                {
                    resl = AddOnePARankData(mat2[i - 1].Value);
                    resl.p = i;
                    searchInfo.leftb.Add(resl);
                }
            }
            else
            {

                regex = new Regex("<div class=\"results_bottom_ad word_feedback_bottom_box\">.*?</div>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                mat2 = regex.Matches(realRes);
                for (int i = 1; i < mat2.Count + 1; i++)
                {
                    resl = AddOnePARankData(mat2[i - 1].Value);
                    resl.p = i;
                    searchInfo.leftb.Add(resl);
                }
            }

            return searchInfo;
        }

        /// <summary>
        /// 提取整个搜索广告
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="html"></param>
        /// <returns></returns>
        public static MPreviewSemAd GetResultBean(string keyword, string html)
        {
            var searchInfo = new MPreviewSemAd();
            searchInfo.k = keyword;

            // With Singleline, the greedy .+ runs from the first icon tag to the end of the html.
            // That gives a single match, and therefore one left item with p = 1.
            var rg = new Regex("<i class=\"new-pd icon-tag\">.+", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
            if (!rg.IsMatch(html))
            {
                // Pages without the icon tag go through the older layout rules.
                return GetResultBean_old(keyword, html);
            }

            var mats = rg.Matches(html);
            for (int i = 1; i < mats.Count + 1; i++)
            {
                MPreviewSemAdItem resl = AddOnePARankData(mats[i - 1].Value);
                resl.p = i;
                searchInfo.left.Add(resl);
            }
            return searchInfo;
        }

        /// <summary>
        /// 增加一条排名
        /// </summary>
        /// <param name="a"></param>
        private static MPreviewSemAdItem AddOnePARankData(string a)
        {
            // Fragment shapes are tried in order, filling u (plus hd and ds where found). The
            // method returns as soon as one rule yields u.
            MPreviewSemAdItem resl = new MPreviewSemAdItem();

            #region old

            // A fragment containing <h3> gets that heading's raw inner HTML as u and nothing else.
            // Unlike the later patterns, this match is case-sensitive.
            Regex regex = new Regex("<h3>(?<ul>.*?)</h3>");
            Match mat = regex.Match(a);
            if (mat.Success)
            {
                resl.u = mat.Groups["ul"].Value;
                return resl;
            }

            // hd comes from the commented-out promo_site div after the link. u takes the href only
            // when it starts with the given prefix, and later rules can still overwrite it.
            regex = new Regex("<a target=\"_blank\" href=\"(?<ul>[^\"]******)\"(.*)<!--<div class=\"promo_site\">(?<hd>.*?)</div>-->", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
            mat = regex.Match(a);
            if (mat.Success)
            {
                resl.hd = DeleteHTML(mat.Groups["hd"].Value);
                if (mat.Groups["ul"].Value.StartsWith("http://rest.os.alibaba"))
                {
                    resl.u = mat.Groups["ul"].Value;
                }
            }

            regex = new Regex("<div class=\"promo_site\">(?<ds>.*?)</div>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
            mat = regex.Match(a);
            // An unmatched group yields an empty string, so ds becomes empty when there is no
            // promo_site div.
            resl.ds = DeleteHTML(mat.Groups["ds"].Value);

            //提取末尾域名
            if (a.IndexOf("<div class=\"promo_site\">") > 0)
            {
                // Only the text from the last promo_site div onward is searched, so the final site
                // link supplies u. A fragment that starts exactly with that div (index 0) skips
                // this step.
                string lastLine = a.Substring(a.LastIndexOf("<div class=\"promo_site\">"));
                regex = new Regex("<a href=(.*?)>(?<ul>.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
                mat = regex.Match(lastLine);
                if (mat.Success)
                {
                    resl.u = mat.Groups["ul"].Value.Trim();
                    // An empty trimmed link text falls through to the snippet rules below.
                    if (!string.IsNullOrEmpty(resl.u)) return resl;
                }
            }

            //此两种情况较少出现
            //<span class="st">2008年3月19日 - <b>奶<b>粉</b>信息: <b>2012</b>年03<b>月</b>最新<b>奶粉</b><b>排行</b>榜(<b>奶粉</b>价格表单)...</span>
            regex = new Regex("<span class=\"st\">(?<ul>.*?)</span>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
            // The snippet span is tried first, then the text inside <cite>.
            mat = regex.Match(a);
            if (!mat.Success)
            {
                regex = new Regex("(.*?)<cite>(?<ul>.*?)</cite>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
                mat = regex.Match(a);
            }
            resl.u = DeleteHTML(mat.Groups["ul"].Value);
            if (!string.IsNullOrEmpty(resl.u))
            {
                var url = resl.u.Trim();
                if (url.IndexOf("<a")>=0)
                {
                    // An unclosed "<a" survives tag stripping and is cut off here. For example,
                    // "site.com <a href" becomes "site.com".
                    url = url.Substring(0, url.IndexOf("<a"));
                }
                resl.u = url.Trim();
            }
            else
            {
                // As a last resort, u is the link text of an anchor whose onmousedown call carries
                // adwordsTitle. It is empty when there is no such anchor.
                regex = new Regex("<a href=\"[^\"]*\" target=\"_blank\" onmousedown=\"return\\s*asdf_wpt\\([^\"]*\"adwordsTitle;[^\"]*\"\\);\">(?<ul>[^\"]*)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                mat = regex.Match(a);
                resl.u = DeleteHTML(mat.Groups["ul"].Value);
            }

            #endregion
            return resl;
        }

        /// <summary>
        /// 去除HTML标签
        /// </summary>
        private static string DeleteHTML(string str)
        {
            // Removes every run from "<" to the next ">" and trims the result. A lone "<" with no
            // closing ">" stays in the text.
            return Regex.Replace(str, @"<[^>]*>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline).Trim();
        }


        /// <summary>
        /// #登陆文件是否有效
        /// </summary>
        /// <param name="username"></param>
        /// <param name="html"></param>
        /// <returns></returns>
        internal static AccountState IsVaildOfLogin(string username, string html)
        {
            // A page that is null, empty or at most 1024 characters long counts as Error before
            // any content check.
            if (string.IsNullOrEmpty(html) || !(html.Length > 1024))
                return AccountState.Error;

            // A page with this portal home title is reported as UnLogin, and the whole html is
            // logged.
            Regex regex = new Regex("<title>高速、安全、可靠众网首页 - 搜狗推广</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
            Match mat1 = regex.Match(html);
            if (mat1.Success)
            {
                Pro.BidSogou.Common.BidSogouLog.BidSogou.Print.Error("用户：" + username + "账号异常。" + html);
                return AccountState.UnLogin;
            }

            // A password-recovery form on the page is reported as a login error.
            regex = new Regex("<form class=\"find_password\" action=(.*?)class=\"service\">", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            mat1 = regex.Match(html);
            if (mat1.Success)
            {
                Pro.BidSogou.Common.BidSogouLog.BidSogou.Print.Error("用户[" + username + "]登陆错误");
                return AccountState.Error;
            }
            return AccountState.Normal;
        }

    }
}
