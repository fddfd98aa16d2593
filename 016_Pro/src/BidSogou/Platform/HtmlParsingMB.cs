/*
 * Turns a search results page into an MPreviewSemAd for one keyword by trying several page layouts
 * with regular expressions. GetResultBean checks them in order: a "results" container, then
 * fastlogo list items, then a reviewer block and a promocheck sidebar. The first two return as
 * soon as they match, while the last two can both add to the same result, one to left and one to
 * right. Fragments found in the later layouts go to GetReViewItem, which tries several title and
 * link patterns in turn and then lays description and URL patterns over the result. Items get
 * 1-based positions in the order their fragments appear.
 */
using System;
using System.Text.RegularExpressions;
using MPreviewSemAd = Pro.BidQH360.Platform.MPreviewSemAd;
using MPreviewSemAdItem = Pro.BidQH360.Platform.MPreviewSemAdItem;
using Validation = Pro.BidQH360.Platform.Validation;

namespace Pro.BidSogou.Platform
{
    /// <summary>
    /// 从HTML中获取搜索结果
    /// </summary>
    public class HtmlParsingMB
    {
        /// <summary>
        /// 从HTML中获取搜索结果
        /// </summary>
        /// <param name="keyword">关键词</param>
        /// <param name="html">HTML</param>
        /// <returns></returns>
        public static MPreviewSemAd GetResultBean(string keyword, string html)
        {
            // The keyword is stored before any parsing, so a page that matches no layout still
            // yields a result carrying k.
            MPreviewSemAd mpsad = new MPreviewSemAd();
            mpsad.k = keyword;

            MatchCollection ma = null;
            MPreviewSemAdItem tempitem = null;

            Match m = null;
            // The html group runs from the first results_list div to the last results_left div,
            // because the [\s\S]* between them is greedy.
            Regex regex = new Regex(@"<div id=\""results\"".+?>[\s]*(?<html>(<div class=\""results_list.+?[\s\S]*<div class=\""results_left\s*?.+?>))[\s]*</div>",
                RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
            ma = regex.Matches(html);
            // Once this layout matches, the method returns after the loop, so the fastlogo,
            // reviewer and promocheck layouts are never tried for the same page.
            if (ma.Count > 0)
            {
                // The detail pattern needs the hidden "广告" tab text and then a second "广告" before
                // the link; ds starts after an optional ASCII or full-width comma in the next div
                // and stops at the ad-sign span or a closing div.
                regex = new Regex("<div class=\"(results_tit hitarea|results_tit)\">[\\s]*<div class=\"hide tab_text\">[\\s]*?广告[\\s]*?</div>[\\s]*?(广告)[\\s]*?<a[^>]+href=\"(?'cu'[^\">]+)\"[^>]*>[\\s]*(?'p'[\\s\\S]*?/span>[\\s]*?)?(?'hd'[\\s\\S]+?)</a>[\\s]*?</div>[\\s]*?<div.*?>[\\s\\S]*?[,，]?(?'ds'[\\s\\S]*?)(<span class=\"ad-sign\">|</div>)",
                RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
                // k runs from 1 to Count and indexes ma[k - 1], so it doubles as the 1-based
                // position: with 3 matches the items get p = 1, 2 and 3.
                for (int k = 1; k <= ma.Count; k++)
                {
                    string cu = Validation.NotHtml(ma[k - 1].Groups["cu"].Value);
                    string u = Validation.NotHtml(ma[k - 1].Groups["u"].Value);
                    // Starting values come from the outer match, with cu and u both taken from the
                    // same u group; a successful detail match below replaces them.
                    tempitem = new MPreviewSemAdItem()
                    {
                        hd = Validation.NotHtml(ma[k - 1].Groups["hd"].Value),
                        cu = u,
                        u = u
                    };

                    // The detail pattern runs against the raw match, and fills hd, cu, u and ds
                    // when the ad block markup is found.
                    Match macu = regex.Match(ma[k - 1].Value);
                    if (macu.Success)
                    {
                        tempitem.ds = macu.Groups["ds"].Value;
                        tempitem.hd = Validation.NotHtml(macu.Groups["hd"].Value);
                        // The chained assignment gives cu and u the same cleaned link.
                        tempitem.cu = tempitem.u = Validation.NotHtml(macu.Groups["cu"].Value);
                    }


                    tempitem.p = k;
                    mpsad.left.Add(tempitem);
                }

                return mpsad;
            }

            // Second layout: each li with an id of fastlogo_ and at least one digit is one ad, and
            // the whole li is handed to GetReViewItem.
            regex = new Regex("<li id=\"fastlogo_[0-9]{1,}\">.+?<div class=\"inner\">.+?<div class=\"txt\"><p>(<span>)?(?'ds'.+?)(</span>)?</p></div>.+?</li>",
                RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);

            ma = regex.Matches(html);
            if (ma.Count > 0)
            {
                for (int k = 1; k <= ma.Count; k++)
                {
                    tempitem = GetReViewItem(ma[k - 1].Value);
                    tempitem.p = k;
                    mpsad.left.Add(tempitem);
                }
                return mpsad;
            }


            //其他
            regex = new Regex(@"<div class=\""reviewer_div .+?ksd_mol_id=\""(?'rowid'[\s0-9a-zA-Z]+)\"" mol_id=\""srcid_(?'mid'\d+)\"">(?'content'[\s\S]+?)<\/div>[\s]*?<div class=\""ad-sign\"">广告<\/div>",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

            // Only the first reviewer block followed by an ad-sign div reading "广告" is used, and
            // each clk-icq button div inside it becomes a left item; no return follows, so the
            // promocheck step still runs.
            m = regex.Match(html);
            if (m.Success)
            {
                string temp = m.Value;
                regex = new Regex("<div class=\\\"clk-icq clk-btn\\\">(.+?)<\\/div>",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);

                ma = regex.Matches(temp);
                // When both this step and the promocheck step match, left and right each number
                // their items from 1.
                for (int k = 1; k <= ma.Count; k++)
                {
                    tempitem = GetReViewItem(ma[k - 1].Value);
                    tempitem.p = k;
                    mpsad.left.Add(tempitem);
                }
            }

            // Sidebar layout: the span from the promocheck div to the hidden headslot-id div is
            // split into li elements, each becoming a right item.
            regex = new Regex("<div id=\\\"promocheck\\\"(.+?)<div id=\\\"headslot-id\\\" style=\\\"display:none\\\">",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(html);
            if (m.Success)
            {
                string temp = m.Value;
                // The lazy .+? ends each item at the first closing </li>.
                regex = new Regex("(<li>.+?</li>)",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);

                ma = regex.Matches(temp);
                for (int k = 1; k <= ma.Count; k++)
                {
                    tempitem = GetReViewItem(ma[k - 1].Value);
                    tempitem.p = k;
                    mpsad.right.Add(tempitem);
                }
            }

            // Here left and right hold whatever the reviewer and promocheck steps found, and
            // either may be empty.
            return mpsad;

        }

        #region 获取结果列表
        /// <summary>
        /// 获取结果列表
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        private static MPreviewSemAdItem GetReViewItem(string html)
        {

            // Title, link and click URL come from the first of four patterns that matches; after
            // that, later patterns overwrite ds and u whichever one won, and u and hd get
            // fallbacks only if still empty.
            MPreviewSemAdItem mpsadi = new MPreviewSemAdItem();
            //标题
            Regex regex = null;
            Match m = null;


            // First pattern: an anchor with a click_tag attribute whose text is directly followed
            // by the clk-icq button div; href gives u, click_tag gives cu.
            regex = new Regex(@"<a[^>]+?href=\""(?'u'[^\""]+)\"".+?click_tag=\""(?'cu'[^\""]+)\""[^>]*?>[\s]*(?'hd'[\s\S]+?)</a>\s*<div class=\""clk-icq clk-btn\""",
            RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);

            m = regex.Match(html);
            if (m.Success)
            {
                mpsadi.hd = Validation.NotHtml(m.Groups["hd"].Value);
                mpsadi.u = Validation.NotHtml(m.Groups["u"].Value);
                mpsadi.cu = Validation.NotHtml(m.Groups["cu"].Value);
            }
            else
            {
                // Second pattern: an anchor with an ecrd attribute and target="_blank", where ecrd
                // gives cu.
                regex = new Regex("<a .+?href=\"(?'u'.+?)\".+?ecrd=\"(?'cu'.+?)\" target=\"_blank\">(?'hd'.+?)</a>",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);

                Match ma = regex.Match(html);
                if (ma.Success)
                {
                    mpsadi.hd = Validation.NotHtml(ma.Groups["hd"].Value);
                    mpsadi.u = Validation.NotHtml(ma.Groups["u"].Value);
                    mpsadi.cu = Validation.NotHtml(ma.Groups["cu"].Value);
                    mpsadi.ds = Validation.NotHtml(ma.Groups["ds"].Value);
                }
                else
                {
                    // Third pattern: plain text right after an opening h3 that is followed by an
                    // anchor; the first hit becomes hd and a second one, if present, becomes ds.
                    regex = new Regex("(?<=<h3>)[^<>]+?(?=<a href.*)",
                        RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    MatchCollection mamc = regex.Matches(html);
                    if (mamc.Count > 0)
                    {
                        if (mamc.Count >= 1)
                            mpsadi.hd = mamc[0].Value;
                        if (mamc.Count >= 2)
                            mpsadi.ds = mamc[1].Value;
                    }
                    else
                    {
                        // Fourth path: text from the first h3 up to the next closing div; each run
                        // between > and < is kept, so "<em>A</em>B<i>C</i>" gives A, B and C and
                        // ds becomes "ABC".
                        regex = new Regex("(?<=<h3>)[\\s\\S]+?(?=</div>)",
                           RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        mamc = regex.Matches(html);
                        if (mamc.Count >= 1)
                        {
                            string der = mamc[0].Value;
                            regex = new Regex("(?<=>)[^<>]+?(?=<)",
                           RegexOptions.IgnoreCase | RegexOptions.Singleline);
                            mamc = regex.Matches(der);
                            if (mamc.Count >= 1)
                            {
                                // Only the text between the tags inside the h3 block is
                                // concatenated into ds, not the tags themselves.
                                mpsadi.ds = string.Empty;
                                for (int k_1 = 0; k_1 < mamc.Count; k_1++)
                                {
                                    mpsadi.ds += mamc[k_1].Value;
                                }
                            }
                        }


                        // Separately from the h3 text above, an h3 with class nlink supplies hd,
                        // its text runs joined in the same way.
                        regex = new Regex("<h3 class=\"nlink\">[\\s\\S]+?(?=</div>)",
                        RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
                        mamc = regex.Matches(html);
                        if (mamc.Count >= 1)
                        {
                            string der = mamc[0].Value;

                            regex = new Regex("(?<=>)[^<>]+?(?=<)",
                           RegexOptions.IgnoreCase | RegexOptions.Singleline);
                            mamc = regex.Matches(der);
                            if (mamc.Count >= 1)
                            {
                                mpsadi.hd = string.Empty;
                                for (int k_1 = 0; k_1 < mamc.Count; k_1++)
                                {
                                    mpsadi.hd += mamc[k_1].Value;
                                }
                            }
                        }
                    }
                }
            }

            // The data-url of a button_register div overwrites ds whichever title pattern matched,
            // after trimming and removing the percent-encoded tab (%09) and line feed (%0A).
            regex = new Regex("<div class=\"button_register cur_hotwebsite_.+?data-url=\"(?'u'.+?)\".+?>",
            RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
            m = regex.Match(html);
            if (m.Success)
            {
                string u = m.Groups["u"].Value.Trim();
                if (u.IndexOf("%09") != -1)
                    u = u.Replace("%09", string.Empty);
                if (u.IndexOf("%0A") != -1)
                    u = u.Replace("%0A", string.Empty);

                mpsadi.ds = Validation.NotHtml(u);
            }

            // An anchor directly followed by the match_g_tip1 div supplies u with the same
            // cleanup, replacing any u set earlier.
            regex = new Regex(@"<a href=\""(?'ka_tx2'[^\""]+?)\""[^\>]*?>(?'hd'[\s\S]+?)</a>[\s]*?<div id=\""match_g_tip1",
            RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
            m = regex.Match(html);
            if (m.Success)
            {
                string u = m.Groups["ka_tx2"].Value.Trim();
                if (u.IndexOf("%09") != -1)
                    u = u.Replace("%09", string.Empty);
                if (u.IndexOf("%0A") != -1)
                    u = u.Replace("%0A", string.Empty);
                mpsadi.u = Validation.NotHtml(u);
            }

            // Only when no pattern has set u: the href of an anchor followed by a match_g_c- div
            // with a number is taken as raw text, without NotHtml.
            if (string.IsNullOrEmpty(mpsadi.u))
            {
                regex = new Regex(@"(?<=href=\"").+?(?=\""[^\>]*?>[\s]*(?'hd').+?[\s]*?</a>[\s]*?<div id=\""match_g_c-\d{1,}\"")", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                m = regex.Match(html);
                if (m.Success)
                    mpsadi.u = m.Value;
            }


            // Last resort for the title. The inner pattern takes the link text, which is cleaned
            // and set as hd.
            if (string.IsNullOrEmpty(mpsadi.hd))
            {
                // Only the first h3 with class c-title is searched for the link text.
                regex = new Regex(@"<h3 class=\""c-title\"".+?</h3>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                m = regex.Match(html);
                if (m.Success)
                {
                    regex = new Regex(@"(?<=<a[^\""]+?[^\>]*?>).+?(?=</a>)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    m = regex.Match(m.Value);
                    if (m.Success)
                        mpsadi.hd = Validation.NotHtml(m.Value);
                }
            }
            // Fields that no pattern reached keep the values the new item started with; the caller
            // sets p.
            return mpsadi;
        }
        #endregion
    }
}
