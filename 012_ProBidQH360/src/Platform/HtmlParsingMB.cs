/*
 * Turns a mobile search result page into an MPreviewSemAd. GetSemAdBean copies the keyword and
 * finds every ad block with one pattern from HtmlCodeConst. It hands each block's text to
 * GetMatchValue, which pulls out u and, only when IsParsingDesc is set, hd and ds. Each field
 * comes from the first match of its own pattern, is run through the shared Regex.Replace with
 * bmCS9iwrK5q0cMSE, and then has fixed substrings removed. Items are appended to left in the order
 * the blocks appear in the page.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Pro.BidQH360.Platform
{
    /// <summary>
    /// 搜索推广 移动端网页源代码拆解工具 系统类
    /// </summary>
    public class HtmlParsingMB
    {
        /// <summary>
        /// 解析html拆解得到 MPreviewSemAd 对象
        /// </summary>
        /// <param name="mPreviewSemAdInput"></param>
        /// <returns></returns>
        public static MPreviewSemAd GetSemAdBean(MPreviewSemAdInput mPreviewSemAdInput)
        {
            MPreviewSemAd mPreviewSemAd = new MPreviewSemAd();
            // The keyword is set before any check, so even an empty or ad-free page yields an
            // object carrying k.
            mPreviewSemAd.k = mPreviewSemAdInput.Keyword;
            var html = mPreviewSemAdInput.Html;

            // An empty or null Html, like a page with no ad blocks further down, returns the
            // object with nothing added to left rather than returning null.
            if (String.IsNullOrEmpty(html))
                return mPreviewSemAd;


            //数据源对象
            var bl = HtmlCodeConst.fqlRvWl19WPvqfVedP;

            // IgnoreCase and Singleline let the pattern match across line breaks in the page
            // source, whatever the letter case.
            Regex re_data = new Regex(bl, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            //找出所有left数据
            MatchCollection matchCollection = re_data.Matches(html);
            if (matchCollection == null || matchCollection.Count <= 0)
            {
                return mPreviewSemAd;
            }

            // Each non-empty match becomes one item, so left follows the page order of the blocks;
            // empty matches are skipped instead of producing blank items.
            foreach (Match cMatch in matchCollection)
            {
                if (String.IsNullOrEmpty(cMatch.Value))
                {
                    continue;
                }

                MPreviewSemAdItem mPreviewSemAdItem = GetMatchValue(cMatch.Value,mPreviewSemAdInput.IsParsingDesc);
                mPreviewSemAd.left.Add(mPreviewSemAdItem);
            }

            return mPreviewSemAd;
        }


        /// <summary>
        /// 获取网址匹配内容
        /// </summary>
        /// <param name="html"></param>
        /// <param name="isParsingDesc"></param>
        /// <returns></returns>
        private static MPreviewSemAdItem GetMatchValue(string html,bool isParsingDesc)
        {
            // Each field is searched for in the whole block on its own, so a missing field becomes
            // null without affecting the others.
            MPreviewSemAdItem mPreviewSemAdItem = new MPreviewSemAdItem();

            string htmlStr = html;

            #region u
            Regex re_data = new Regex(HtmlCodeConst.yWjTrZW8uDKe0pdY5mX, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match cMatch = re_data.Match(htmlStr);
            if (cMatch == null || String.IsNullOrEmpty(cMatch.Value))
            {
                mPreviewSemAdItem.u = null;
            }
            else
            {
                var txt = cMatch.Value;
                // The shared cleanup pattern runs before the substring checks below, so those
                // checks see the already reduced text.
                txt = Regex.Replace(txt, HtmlCodeConst.bmCS9iwrK5q0cMSE, "");

                // When the marker is present only the text before the first hyphen is kept, e.g.
                // "ab-cd-ef" becomes "ab"; the removals that follow then work on that part alone.
                if (txt.Contains(HtmlCodeConst.rDzJxHS3jvcfeWmpNh))
                    txt = txt.Split('-').First();
                if (txt.Contains(HtmlCodeConst.TpJL1E1JLaXdVGgzxZ))
                    txt = txt.Replace(HtmlCodeConst.TpJL1E1JLaXdVGgzxZ, "");

                if (txt.Contains(HtmlCodeConst.ZHKDhKU7hFtts9GYZT))
                    txt = txt.Replace(HtmlCodeConst.ZHKDhKU7hFtts9GYZT, "");
                if (txt.Contains(HtmlCodeConst.CO5Llt7QvaHohZYzRs))
                    txt = txt.Replace(HtmlCodeConst.CO5Llt7QvaHohZYzRs, "");

                mPreviewSemAdItem.u = txt;
            }
            #endregion

            // Without IsParsingDesc the item carries only u; hd and ds are never assigned and keep
            // whatever defaults the item type gives them.
            if (!isParsingDesc)
                return mPreviewSemAdItem;

           #region hd
            re_data = new Regex(HtmlCodeConst.jVBLrbuC_SwEA4__jD, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            cMatch = re_data.Match(htmlStr);
            if (cMatch == null || String.IsNullOrEmpty(cMatch.Value))
            {
                mPreviewSemAdItem.hd = null;
            }
            else
            {
                var txt = cMatch.Value;
                txt = Regex.Replace(txt, HtmlCodeConst.bmCS9iwrK5q0cMSE, "");

                // hd drops cskaQmdoolrk0jmIvx where u and ds drop TpJL1E1JLaXdVGgzxZ; after that,
                // all three share the last two removals.
                if (txt.Contains(HtmlCodeConst.cskaQmdoolrk0jmIvx))
                    txt = txt.Replace(HtmlCodeConst.cskaQmdoolrk0jmIvx, "");

                if (txt.Contains(HtmlCodeConst.ZHKDhKU7hFtts9GYZT))
                    txt = txt.Replace(HtmlCodeConst.ZHKDhKU7hFtts9GYZT, "");
                if (txt.Contains(HtmlCodeConst.CO5Llt7QvaHohZYzRs))
                    txt = txt.Replace(HtmlCodeConst.CO5Llt7QvaHohZYzRs, "");

                mPreviewSemAdItem.hd = txt;
            }
            #endregion

            #region ds
            re_data = new Regex(HtmlCodeConst.VMBswlqEbHRb3ogdu, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            cMatch = re_data.Match(htmlStr);
            if (cMatch == null || String.IsNullOrEmpty(cMatch.Value))
            {
                mPreviewSemAdItem.ds = null;
            }
            else
            {
                var txt = cMatch.Value;
                txt = Regex.Replace(txt, HtmlCodeConst.bmCS9iwrK5q0cMSE, "");

                if (txt.Contains(HtmlCodeConst.TpJL1E1JLaXdVGgzxZ))
                    txt = txt.Replace(HtmlCodeConst.TpJL1E1JLaXdVGgzxZ, "");
                if (txt.Contains(HtmlCodeConst.ZHKDhKU7hFtts9GYZT))
                    txt = txt.Replace(HtmlCodeConst.ZHKDhKU7hFtts9GYZT, "");
                if (txt.Contains(HtmlCodeConst.CO5Llt7QvaHohZYzRs))
                    txt = txt.Replace(HtmlCodeConst.CO5Llt7QvaHohZYzRs, "");

                mPreviewSemAdItem.ds = txt;
            }
            #endregion
            return mPreviewSemAdItem;
        }
    }
}
