/*
 * Pulls search-result entries out of result-page HTML using regular expressions. Organic results
 * become SEOAd items, and paid entries become SEMAd items sorted into the top, bottom, right and
 * inline lists of a SearchResultHtmlBean. GetSearchHtmlBean (desktop) and GetSearchHtmlBeanMobile
 * first cut out a page region or one block per entry. They then hand each block to a private Get*
 * helper, which pulls the title, link, description and displayed site text with narrower patterns.
 * Most helpers strip tags through NotHtml, and Position in each list is the 1-based order of the
 * block within its region. No state is shared between calls, and each regex is built anew per
 * call.
 */
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
 
namespace Pro.PromotePlatformSogou
{
    public class HtmlParsing
    {
        /// <summary>
        /// 解析搜索内容
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        public static SearchResultHtmlBean GetSearchHtmlBean(string html)
        {
            // All five lists are created up front, so callers get empty lists rather than null for
            // sections missing from the page.
            SearchResultHtmlBean searchresulthtmlbean = new SearchResultHtmlBean();
            searchresulthtmlbean.RightAds = new List<SEMAd>();
            searchresulthtmlbean.InlineAds = new List<SEMAd>();
            searchresulthtmlbean.TopAds = new List<SEMAd>();
            searchresulthtmlbean.BottomAds = new List<SEMAd>();
            searchresulthtmlbean.SearchContent = new List<SEOAd>();

            Regex regex = null;
            MatchCollection matches = null;
            SEMAd semad = null;
            SEOAd seoad = null;

            //匹配自然排名ad
            regex = new Regex("<div[^>]*class=\"rb\"[^>]*>.*?<div[^>]*class=\"fb\"[^>]*>.*?</div>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Each organic block runs from a div with class rb to the first closing div after its
            // nested class fb div; the lazy .*? keeps neighbouring results in separate matches.
            matches = regex.Matches(html);
            // The loop counts from 1 so Position is 1-based: match i-1 gets Position i, e.g. the
            // third organic block gets Position 3.
            for (int i = 1; i < matches.Count + 1; i++)
            {
                seoad = GetSearchContentAd(matches[i - 1].Value);
                seoad.Position = i;
                searchresulthtmlbean.SearchContent.Add(seoad);
            }

            //匹配右侧广告
            regex = new Regex("<div[^>]*class=\"bizr_rb\"[^>]*?>(?<contetn>.*?<div[^>]*class=\"bizr_fb\"[^>]*?>.*?</div>)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // A right-hand ad spans from its bizr_rb div through the first closing div after the
            // nested bizr_fb div, mirroring the organic block rule.
            matches = regex.Matches(html);
            for (int i = 1; i < matches.Count + 1; i++)
            {
                semad = GetRightAd(matches[i - 1].Value);
                semad.Position = i;
                searchresulthtmlbean.RightAds.Add(semad);
            }

            //推广
            regex = new Regex("<div[^>]*class=\"biz_popularize\"[^>]*?>.*?</div>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // The inline branch runs only when no biz_popularize block is present, and it reads
            // ad_leftresult_N blocks. If that branch finds any inline ad, the method returns at
            // once, so top and bottom ads are never parsed for such pages. If biz_popularize is
            // present, parsing skips straight to top ads.
            if (!regex.IsMatch(html))
            {
                //匹配左侧广告
                regex = new Regex(@"<div[^>]*id=""ad_leftresult_\d+""[^>]*?>.*?class=""biz_effect""[^>]*?>((推广|广告)|)</a>.*?</div>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                // The alternation with an empty branch lets the biz_effect anchor text be either
                // ad label or nothing at all.
                matches = regex.Matches(html);
                for (int i = 1; i < matches.Count + 1; i++)
                {
                    semad = GetInlineAd(matches[i - 1].Value);
                    semad.Position = i;
                    searchresulthtmlbean.InlineAds.Add(semad);
                }
                if (searchresulthtmlbean.InlineAds.Count > 0)
                {
                    return searchresulthtmlbean;
                }
            }

            //匹配顶部广告
            regex = new Regex("<[^>]*Top ADV Start[^>]*>.*?<[^>]*Top ADV End[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Match.Value is an empty string when the Top ADV markers are absent, so every top-ad
            // pattern below then finds nothing and TopAds stays empty.
            string topad = regex.Match(html).Value;

            //didn't use '</' as the end of topad ，because waring frame 
            regex = new Regex("<div[^>]*class=\"biz_rb[^>]*[ad_leftresult_\\d]*?>.*?(?:(?=(?:<span[^>]*?class=\"biz_position\"[^>]*?>)))", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // The lookahead ends each regular top ad just before its biz_position span without
            // consuming it, so the span stays available as the boundary of the next block.
            matches = regex.Matches(topad);
            // When no block is followed by a biz_position span, each ad is instead cut at the next
            // ad_leftresult_N div, or at the Top ADV End marker for the last one.
            if (matches.Count <= 0)
            {
                regex = new Regex("<div[^>]*class=\"biz_rb[^>]*[ad_leftresult_\\d]*?>.*?(?:(?=(?:<div[^>]*?id=\"ad_leftresult_\\d+[^>]*?>)|Top ADV End))", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                matches = regex.Matches(topad);
            }
            // Crown-style top ads are tried only when neither regular pattern matched, so one
            // page's TopAds never mixes the two styles.
            if (matches.Count > 0)
            {
                //常规才匹配
                for (int i = 1; i < matches.Count + 1; i++)
                {
                    semad = GetTopAd(matches[i - 1].Value);
                    semad.Position = i;
                    searchresulthtmlbean.TopAds.Add(semad);
                }
            }
            else
            {
                //匹配皇冠-顶部广告
                regex = new Regex("<div[^>]*class=\"biz_rb biz_bm_n\"[^>]*>.*?((推广|广告)|)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                matches = regex.Matches(topad);
                for (int i = 1; i < matches.Count + 1; i++)
                {
                    semad = GetTopAdForCrown(matches[i - 1].Value);
                    semad.Position = i;
                    searchresulthtmlbean.TopAds.Add(semad);
                }
            }

            //匹配底部广告
            regex = new Regex("<[^>]*Bottom ADV Start[^>]*>.*?<[^>]*Bottom ADV End[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            string bottomad = regex.Match(html).Value;
            // When the desktop Bottom ADV markers are missing, the region between two comments
            // carrying the mobile bottom-ad label is used instead; if that also fails, bottomad
            // stays empty and no bottom ads are added.
            if (string.IsNullOrEmpty(bottomad))
            {
                //手机底部广告
                regex = new Regex("<[^>]*底部广告[^>]*>.*?<[^>]*底部广告[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                bottomad = regex.Match(html).Value;
            }

            //didn't use '</' as the end of bottomad ，because waring frame 
            regex = new Regex("<div[^>]*ad_leftresult_\\d+[^>]*?>.*?(?:(?=(?:<div[^>]*ad_leftresult_\\d+[^>]*?>))|Bottom ADV End)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Each bottom block ends just before the next ad_leftresult_N div, or at the Bottom
            // ADV End marker for the final block.
            matches = regex.Matches(bottomad);
            if (matches.Count > 0)
            {
                for (int i = 1; i < matches.Count + 1; i++)
                {
                    semad = GetBottomAd(matches[i - 1].Value);
                    semad.Position = i;
                    searchresulthtmlbean.BottomAds.Add(semad);
                }
            }
            else
            {
                // Fallback for layouts whose blocks carry "ad_result": a block ends before the
                // next such div, and the final one also takes in the bottom-ad end comment through
                // the second alternative.
                regex = new Regex("<div[^>]*\"ad_result\"[^>]*?>.*?(?:(?=(?:<div[^>]*\"ad_result\"[^>]*?>))|<!--底部广告 end-->)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                matches = regex.Matches(bottomad);
                for (int i = 1; i < matches.Count + 1; i++)
                {
                    semad = GetBottomAdForNew(matches[i - 1].Value);
                    semad.Position = i;
                    searchresulthtmlbean.BottomAds.Add(semad);
                }
            }

            // Reached for desktop pages that have no inline ads or that carry a biz_popularize
            // block.
            return searchresulthtmlbean;
        }

        /// <summary>
        /// 获取自然排名内容
        /// </summary>
        /// <param name="normaladhtml"></param>
        /// <returns></returns>
        private static SEOAd GetSearchContentAd(string normaladhtml)
        {
            SEOAd seoad = new SEOAd();

            // Only the first h3 with class pt counts; the first anchor after it supplies both href
            // and title.
            Regex regex = new Regex("<h3[^>]*class=\"pt\"[^>]*>.*?<a[^>]*href=\"(?<href>[^\"]*?)\"[^>]*?>(?<title>.*?)</a>.*?</h3>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match m = regex.Match(normaladhtml);

            if (m.Success)
            {
                // A href not starting with http, such as a relative link, leaves Adhref at its
                // default while the title is still taken.
                if (m.Groups["href"].Value.StartsWith("http"))
                {
                    seoad.Adhref = m.Groups["href"].Value;
                }
                seoad.Adtitle = NotHtml(m.Groups["title"].Value);
            }

            regex = new Regex("<div[^>]*class=\"ft\"[^>]*>(?<desc>.*?)</div>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(normaladhtml);

            // On a failed match the named group's Value is an empty string, so a missing ft div
            // gives an empty description, not null.
            seoad.Addescription = NotHtml(m.Groups["desc"].Value);

            regex = new Regex("<cite[^>]*>(?<cite>.*?)</cite>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(normaladhtml);

            seoad.Adcite = NotHtml(m.Groups["cite"].Value);

            if (!string.IsNullOrEmpty(seoad.Adcite))
            {
                // Receipt is the first age token in the cite text: a four-digit year, month and
                // day separated by dash, space or dot, or a count followed by a days, hours or
                // minutes-ago suffix; with none, Receipt is empty.
                regex = new Regex(@"\d{4}[- .]\d{1,2}[- .]\d{1,2}|\d+天前|\d+小时前|\d+分钟前", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                m = regex.Match(seoad.Adcite);
                seoad.Receipt = m.Value;
            }
            return seoad;
        }

        /// <summary>
        /// 获取右侧广告
        /// </summary>
        /// <param name="righthtml"></param>
        /// <returns></returns>
        private static SEMAd GetRightAd(string righthtml)
        {
            Regex regex;
            Match m;
            SEMAd semad = new SEMAd();

            // Title and href come from the first anchor inside the bizr_title h3, and the href is
            // kept only if it starts with http.
            regex = new Regex("<h3[^>]*class=\"bizr_title\"[^>]*?>.*?href=\"(?<href>[^\"]*?)\"[^>]*?>(?<title>.*?)</a>.*?</h3>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(righthtml);
            if (m.Success)
            {
                semad.Adtitle = NotHtml(m.Groups["title"].Value);
                if (m.Groups["href"].Value.StartsWith("http"))
                {
                    semad.Adhref = m.Groups["href"].Value;
                }
            }

            regex = new Regex("<div[^>]*class=\"bizr_ft\"[^>]*?>(?<desc>.*?)</div>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(righthtml);

            semad.Addescription = NotHtml(m.Groups["desc"].Value);

            // After the bizr_fb div tag, .*?> skips through the end of its first inner tag, so
            // cite is the rest of the div up to the closing div, then stripped of tags.
            regex = new Regex("<div[^>]*class=\"bizr_fb\"[^>]*?>.*?>(?<cite>.*?)</div>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(righthtml);

            semad.Adcite = NotHtml(m.Groups["cite"].Value);

            return semad;
        }

        /// <summary>
        /// 获取内嵌广告
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        private static SEMAd GetInlineAd(string html)
        {
            Regex regex;
            Match m;
            SEMAd semad = new SEMAd();

            // Unlike the right-ad pattern, .*?> after the href lets the anchor end at any later
            // '>', so the title starts after the first '>' following the href's closing quote.
            regex = new Regex("<h3[^>]*class=\"biz_title\"[^>]*?>.*?href=\"(?<href>[^\"]*?)\".*?>(?<title>.*?)</a>.*?</h3>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(html);
            if (m.Success)
            {
                semad.Adtitle = NotHtml(m.Groups["title"].Value);
                if (m.Groups["href"].Value.StartsWith("http"))
                {
                    semad.Adhref = m.Groups["href"].Value;
                }
            }

            // The description is everything between the closing h3 and the first bare <cite> tag;
            // lookbehind and lookahead keep both tags out of the group, and a cite with attributes
            // does not end it.
            regex = new Regex("(?<=</h3>)(?<desc>.*?)(?=<cite>)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(html);

            semad.Addescription = NotHtml(m.Groups["desc"].Value);

            regex = new Regex("<cite[^>]*>(?<cite>.*?)</cite>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(html);

            semad.Adcite = NotHtml(m.Groups["cite"].Value);

            return semad;
        }

        /// <summary>
        /// 获取常规-首屏
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        private static SEMAd GetTopAd(string html)
        {
            Regex regex;
            Match m;
            SEMAd semad = new SEMAd();

            regex = new Regex("<h3[^>]*class=\"biz_title\"[^>]*>.*?href=\"(?<href>[^\"]*?)\"[^>]*>(?<title>.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(html);
            if (m.Success)
            {
                semad.Adtitle = NotHtml(m.Groups["title"].Value);
                if (m.Groups["href"].Value.StartsWith("http"))
                {
                    semad.Adhref = m.Groups["href"].Value;
                }
            }

            // Two layouts are covered: text between the h3 and a bare cite tag, or text after the
            // closing cite up to the next closing div. Both fill the same desc group, and
            // whichever alternative matches earliest in the block wins.
            regex = new Regex("(?<=</h3>)(?<desc>.*?)(?=<cite>)|(?<=</cite>)(?<desc>.*?)</div>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(html);

            semad.Addescription = NotHtml(m.Groups["desc"].Value);

            regex = new Regex("<cite>(?<cite>.*?)</cite>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(html);

            semad.Adcite = NotHtml(m.Groups["cite"].Value);

            return semad;
        }

        /// <summary>
        /// 获取皇冠广告
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        private static SEMAd GetTopAdForCrown(string html)
        {
            Regex regex;
            Match m;
            SEMAd semad = new SEMAd();

            // Here the anchor must sit directly inside the biz_title h3 with nothing between the
            // tags, or title and href stay unset.
            regex = new Regex("<h3[^>]*class=\"biz_title\"[^>]*><a[^>]*href=\"(?<href>.*?)\"[^>]*>(?<title>.*?)</a></h3>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(html);
            if (m.Success)
            {
                semad.Adtitle = NotHtml(m.Groups["title"].Value);
                if (m.Groups["href"].Value.StartsWith("http"))
                {
                    semad.Adhref = m.Groups["href"].Value;
                }
            }

            regex = new Regex("<div[^>]*class=\"crown_info\"[^>]*>(?<desc>.*?)</div>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(html);
            // Unlike the regular top-ad parser, description and cite are assigned only on success,
            // so absent parts keep the SEMAd defaults.
            if (m.Success)
            {
                semad.Addescription = NotHtml(m.Groups["desc"].Value);
            }

            regex = new Regex("<cite>(?<cite>.*?)</cite>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(html);
            if (m.Success)
            {
                semad.Adcite = NotHtml(m.Groups["cite"].Value);
            }
            return semad;
        }

        /// <summary>
        /// 获取底部广告
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        private static SEMAd GetBottomAd(string html)
        {
            Regex regex;
            Match m;
            SEMAd semad = new SEMAd();

            regex = new Regex("<h3[^>]*class=\"biz_title\"[^>]*>.*?href=\"(?<href>[^\"]*?)\"[^>]*>(?<title>.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(html);
            if (m.Success)
            {
                semad.Adtitle = NotHtml(m.Groups["title"].Value);
                if (m.Groups["href"].Value.StartsWith("http"))
                {
                    semad.Adhref = m.Groups["href"].Value;
                }
            }

            // Same two-layout description rule as the regular top ads: text before a bare cite
            // tag, else text after it up to the closing div.
            regex = new Regex("(?<=</h3>)(?<desc>.*?)(?=<cite>)|(?<=</cite>)(?<desc>.*?)</div>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(html);

            semad.Addescription = NotHtml(m.Groups["desc"].Value);

            regex = new Regex("<cite>(?<cite>.*?)</cite>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(html);

            semad.Adcite = NotHtml(m.Groups["cite"].Value);

            return semad;
        }

        /// <summary>
        /// Parses one ad_result bottom block: an anchor wrapping a bare h3 supplies href and title,
        /// the abs div the description, and the ad_site span the cite.
        /// </summary>
        private static SEMAd GetBottomAdForNew(string html)
        {
            Regex regex;
            Match m;
            SEMAd semad = new SEMAd();

            regex = new Regex("<a[^>]*href=\"(?<href>[^\"]*?)\"[^>]*>[^>]*?<h3>(?<title>.*?)</h3>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(html);
            if (m.Success)
            {
                semad.Adtitle = NotHtml(m.Groups["title"].Value);
                if (m.Groups["href"].Value.StartsWith("http"))
                {
                    semad.Adhref = m.Groups["href"].Value;
                }
            }

            regex = new Regex("<div[^>]*class=\"abs\"[^>]*>(?<desc>.*?)</div>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(html);
            if (m.Success)
            {
                semad.Addescription = NotHtml(m.Groups["desc"].Value);
            }

            // When an anchor precedes the site text inside the ad_site span, the first group
            // consumes everything through its closing tag so cite keeps only the text after it;
            // the empty branch covers spans without one.
            regex = new Regex("<span[^>]*class=\"ad_site\"[^>]*>((.*?</a>)|)(?<cite>.*?)</span>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(html);
            if (m.Success)
            {
                semad.Adcite = NotHtml(m.Groups["cite"].Value);
            }
            return semad;
        }

        /// <summary>
        ///去除HTML标签
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static string NotHtml(string content)
        {
            // Removes every run of text between < and > that has no nested brackets, then trims,
            // e.g. " <em>foo</em> bar " becomes "foo bar"; entities such as &nbsp; are left
            // untouched.
            return Regex.Replace(content, "<[^<>]+>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline).Trim();
        }

        /// <summary>
        /// 解析搜索结果Html页面
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        public static SearchResultHtmlBean GetSearchHtmlBeanMobile(string html)
        {
            SearchResultHtmlBean searchresulthtmlbean = new SearchResultHtmlBean();
            searchresulthtmlbean.RightAds = new List<SEMAd>();
            searchresulthtmlbean.InlineAds = new List<SEMAd>();
            searchresulthtmlbean.TopAds = new List<SEMAd>();
            searchresulthtmlbean.BottomAds = new List<SEMAd>();
            searchresulthtmlbean.SearchContent = new List<SEOAd>();

            Regex regex;
            Match m;
            MatchCollection matches;
            SEMAd semad = null;

            ////////头部广告
            ////<!--顶部广告-->  <!--顶部广告 end-->
            regex = new Regex("<!--顶部广告-->.*?<!--顶部广告 end-->", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Mobile pages mark the ad regions with HTML comments; only the first top region and
            // the first bottom region are read.
            m = regex.Match(html);
            if (m.Success)
            {
                String txt = m.Value;
                // The top region is copied and then cut out of html, so the bottom-region search
                // that follows cannot match inside it.
                html = html.Remove(m.Index, m.Length);
                // A top-ad block starts at an ad_result div with exactly one character between div
                // and class and the id right after class. The block ends just before the first '<'
                // that follows an ad label.
                regex = new Regex("<div[^>]class=\"ad_result\"\\sid=\"ad_result.*?\">.*?(推广|广告)<", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                matches = regex.Matches(txt);
                for (int i = 1; i < matches.Count + 1; i++)
                {
                    semad = GetAdItem(matches[i - 1].Value);
                    semad.Position = i;
                    searchresulthtmlbean.TopAds.Add(semad);
                }
            }

            ////////底部广告
            //////<!--底部广告-->  <!--底部广告 end-->
            regex = new Regex("<!--底部广告-->.*?<!--底部广告 end-->", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(html);
            if (m.Success)
            {
                String txt = m.Value;
                // Bottom blocks allow any attributes around the class, unlike the stricter top
                // pattern, and end the same way at the first '<' after an ad label.
                regex = new Regex("<div[^>]*class=\"ad_result\"[^>]*>.*?(推广|广告)<", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                matches = regex.Matches(txt);
                for (int i = 1; i < matches.Count + 1; i++)
                {
                    semad = GetAdItem(matches[i - 1].Value);
                    semad.Position = i;
                    searchresulthtmlbean.BottomAds.Add(semad);
                }
            }
            return searchresulthtmlbean;
        }

        /// <summary>
        /// 获取自然排名内容
        /// </summary>
        /// <param name="normaladhtml"></param>
        /// <returns></returns>
        private static SEOAd GetSearchContentAdmobile(string normaladhtml)
        {
            SEOAd seoad = new SEOAd();

            // The title runs from the first anchor up to the info div, and the href is kept
            // without the http check the other parsers apply.
            Regex regex = new Regex("<a[^>]*href=\"(?<href>.*?)\"[^>]*>(?<title>.*?)(?=<div[^>]*class=\"info\")", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match m = regex.Match(normaladhtml);

            if (m.Success)
            {
                seoad.Adhref = m.Groups["href"].Value;
                seoad.Adtitle = NotHtml(m.Groups["title"].Value);
            }

            // The description runs from the info div to the start of the citeurl div; the
            // lookahead leaves citeurl intact for the cite pattern below.
            regex = new Regex("<div[^>]*class=\"info\"[^>]*>(?<desc>.*?)(?=<div[^>]*class=\"citeurl\"[^>]*>)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(normaladhtml);

            seoad.Addescription = NotHtml(m.Groups["desc"].Value);

            regex = new Regex("<div[^>]*class=\"citeurl\"[^>]*>(?<cite>.*?)</div>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(normaladhtml);

            seoad.Adcite = NotHtml(m.Groups["cite"].Value);

            return seoad;
        }

        /// <summary>
        /// 获取新的正睛数据搜狗手机端
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        private static SEMAd GetAdItem(string html)
        {
            Match m;
            Regex regex;
            SEMAd semad = new SEMAd();

            // Values come from the quoted first arguments of trunc_and_tag calls in the block's
            // script. The first call gives the title and the second the description, e.g.
            // trunc_and_tag("A",20) then trunc_and_tag("B",60) give title A and description B.
            // NotHtml is not applied here.
            regex = new Regex("(?<=trunc_and_tag\\(\").*?(?=\",\\d)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            MatchCollection ms = regex.Matches(html);
            if (ms.Count >= 1)  //标题
            {
                semad.Adtitle = ms[0].Value;
            }
            if (ms.Count >= 2) //描述
            {
                semad.Addescription = ms[1].Value;
            }

            // The site text is the quoted first argument of the first trunc_showurl call, kept
            // only if such a call exists.
            regex = new Regex("(?<=trunc_showurl\\(\").*?(?=\",\\d)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = regex.Match(html);
            if (m.Success) //域名
            {
                semad.Adcite = m.Value;
            }
            return semad;
        }
    }
}
