/*
 * Turns a desktop search result page into an MPreviewSemAd by parsing three ad areas separately.
 * Each area method narrows the Html in two steps, keeping only the first match of each step. It
 * then collects every block matched by an item pattern and converts each block into an
 * MPreviewSemAdItem. GetLeftAd and GetLeftBAd differ only in their first narrowing pattern and
 * both use GetMatchValue, while GetRightAd uses its own patterns and GetMatchValueVipstar. Every
 * field is cleaned with the shared bmCS9iwrK5q0cMSE replacement and fixed substring removals, and
 * hd and ds are read only when IsParsingDesc is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Pro.BidQH360.Platform
{
    /// <summary>
    /// 搜索推广 电脑端网页源代码拆解工具 系统类
    /// </summary>
   public class HtmlParsingPC
    {
        /// <summary>
        /// 解析html拆解得到 MPreviewSemAd 对象
        /// </summary>
        /// <param name="mPreviewSemAdInput"></param>
        /// <returns></returns>
        public static MPreviewSemAd GetSemAdBean(MPreviewSemAdInput mPreviewSemAdInput)
        {
            MPreviewSemAd mPreviewSemAd = new MPreviewSemAd();
            // The three area methods each scan the full Html on their own, so their order here
            // does not matter and a null result from one does not stop the others.
            mPreviewSemAd.k = mPreviewSemAdInput.Keyword;

            //左侧广告解析
            mPreviewSemAd.left = GetLeftAd(mPreviewSemAdInput.Html,mPreviewSemAdInput.IsParsingDesc);

            //快照列表底部广告解析
            mPreviewSemAd.leftb = GetLeftBAd(mPreviewSemAdInput.Html, mPreviewSemAdInput.IsParsingDesc);

            //右侧广告解析
            mPreviewSemAd.right = GetRightAd(mPreviewSemAdInput.Html,mPreviewSemAdInput.IsParsingDesc);

            
            // left, leftb and right can each be null or a list, so callers must check for null;
            // only k is always set from the input.
            return mPreviewSemAd;
        }

        /// <summary>
        /// 左侧广告解析
        /// </summary>
        /// <param name="html"></param>
        /// <param name="isParsingDesc"></param>
        /// <returns></returns>
        private static List<MPreviewSemAdItem> GetLeftAd(string html,bool isParsingDesc)
        {
            // The list is created up front, but every early exit below returns null, so an empty
            // list comes back only when every item match has an empty value.
            List<MPreviewSemAdItem> mPreviewSemAdListResult = new List<MPreviewSemAdItem>();

            string htmlStr = html;

            if(String.IsNullOrEmpty(htmlStr))
                return null;

            #region 范围 head_content

            //范围 head_content
            Regex re_data = new Regex(HtmlCodeConst.GbXIFNhc9pEC81sJ, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            var cMatch = re_data.Match(htmlStr);
            if (cMatch == null || String.IsNullOrEmpty(cMatch.Value))
                return null;

            // Later steps search only inside this first match; each narrowing discards everything
            // outside the previous region, so the item pattern cannot pick up blocks from
            // elsewhere in the page.
            htmlStr = cMatch.Value;

            //范围 head-wrap m
            re_data = new Regex(HtmlCodeConst.eCaDRFdMCBCpDyiKu, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            cMatch = re_data.Match(htmlStr);
            if (cMatch == null || String.IsNullOrEmpty(cMatch.Value))
                return null;

            htmlStr = cMatch.Value;

            #endregion

            string bl = HtmlCodeConst.wxWULkOoUStVZgi7ZT;

            re_data = new Regex(bl, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            //找出所有left数据
            MatchCollection matchCollection = re_data.Matches(htmlStr);
            if (matchCollection == null || matchCollection.Count <= 0)
            {
                return null;
            }

            // Empty matches are skipped; each other block is parsed with GetMatchValue and added
            // in page order.
            foreach (Match cMatch2 in matchCollection)
            {
                if (string.IsNullOrEmpty(cMatch2.Value))
                {
                    continue;
                }

                MPreviewSemAdItem mPreviewSemAdItem = GetMatchValue(cMatch2.Value,isParsingDesc);
                mPreviewSemAdListResult.Add(mPreviewSemAdItem);
            }

            return mPreviewSemAdListResult;
        }
        /// <summary>
        /// 快照列表底部广告解析 
        /// </summary>
        /// <param name="html"></param>
        /// <param name="isParsingDesc"></param>
        /// <returns></returns>
        private static List<MPreviewSemAdItem> GetLeftBAd(string html, bool isParsingDesc)
        {
            List<MPreviewSemAdItem> mPreviewSemAdListResult = new List<MPreviewSemAdItem>();

            string htmlStr = html;

            if (String.IsNullOrEmpty(htmlStr))
                return null;

            #region 范围 head_content
            //范围 结果栏div 
            Regex re_data = new Regex("(?<=id=\"extText)[\\s\\S]*?(?=id=\"follow)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // The lookbehind and lookahead keep the text between the first id="extText and the
            // next id="follow, excluding both markers; the lazy quantifier stops at the nearest
            // follow marker, and if either marker is absent the method returns null.
            Match cMatch = re_data.Match(htmlStr);
            if (cMatch == null || String.IsNullOrEmpty(cMatch.Value))
                return null;

            htmlStr = cMatch.Value;

            //范围 wrap m
            re_data = new Regex(HtmlCodeConst.eCaDRFdMCBCpDyiKu, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // From here on the steps are the same as in GetLeftAd, with the same second narrowing
            // pattern and item pattern, so a change to those constants affects both areas.
            cMatch = re_data.Match(htmlStr);
            if (cMatch == null || String.IsNullOrEmpty(cMatch.Value))
                return null;

            htmlStr = cMatch.Value;

            #endregion

            string bl = HtmlCodeConst.wxWULkOoUStVZgi7ZT;

            re_data = new Regex(bl, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            //找出所有left数据
            MatchCollection matchCollection = re_data.Matches(htmlStr);
            if (matchCollection == null || matchCollection.Count <= 0)
            {
                return null;
            }

            foreach (Match cMatch2 in matchCollection)
            {
                if (string.IsNullOrEmpty(cMatch2.Value))
                {
                    continue;
                }

                MPreviewSemAdItem mPreviewSemAdItem = GetMatchValue(cMatch2.Value, isParsingDesc);
                mPreviewSemAdListResult.Add(mPreviewSemAdItem);
            }

            return mPreviewSemAdListResult;
        }

        /// <summary>
        /// 右侧广告解析
        /// </summary>
        /// <param name="html"></param>
        /// <param name="isParsingDesc"></param>
        /// <returns></returns>
        private static List<MPreviewSemAdItem> GetRightAd(string html, bool isParsingDesc)
        {
            List<MPreviewSemAdItem> mPreviewSemAdListResult = new List<MPreviewSemAdItem>();

            string htmlStr = html;

            if (String.IsNullOrEmpty(htmlStr))
                return null;

            #region 范围 v-center 

            //范围 v-center 
            Regex re_data = new Regex(HtmlCodeConst.hL1inUqsn9vMvklO8b, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // The right area is narrowed with its own pair of patterns: first hL1inUqsn9vMvklO8b,
            // then mEVu1DmBwipesp inside that match.
            var cMatch = re_data.Match(htmlStr);
            if (cMatch == null || String.IsNullOrEmpty(cMatch.Value))
                return null;

            htmlStr = cMatch.Value;

            //范围 list-wrapper"
            re_data = new Regex(HtmlCodeConst.mEVu1DmBwipesp, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            cMatch = re_data.Match(htmlStr);
            if (cMatch == null || String.IsNullOrEmpty(cMatch.Value))
                return null;

            htmlStr = cMatch.Value;

            #endregion
            #region 范围 v-center 

            // Items here are matched with bl49rqMKoB1R5mbyEf, and each block is parsed by
            // GetMatchValueVipstar, whose field patterns differ from those of GetMatchValue.
            re_data = new Regex(HtmlCodeConst.bl49rqMKoB1R5mbyEf, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            MatchCollection matchCollection = re_data.Matches(htmlStr);
            if (matchCollection == null || matchCollection.Count <= 0)
            {
                return null;
            }

            foreach (Match cMatch2 in matchCollection)
            {
                if (string.IsNullOrEmpty(cMatch2.Value))
                {
                    continue;
                }

                MPreviewSemAdItem mPreviewSemAdItem = GetMatchValueVipstar(cMatch2.Value, isParsingDesc);
                mPreviewSemAdListResult.Add(mPreviewSemAdItem);
            } 
            #endregion

            return mPreviewSemAdListResult;
        }

        /// <summary>
        /// 获取网址匹配内容 粗  大字号网址(vip星钻)
        /// </summary>
        /// <param name="html"></param>
        /// <param name="isParsingDesc"></param>
        /// <returns></returns>
        private static MPreviewSemAdItem GetMatchValueVipstar(string html, bool isParsingDesc)
        {
            // Works like GetMatchValue, but uses p18q5AdTo8TN3ruUy, ae2H0rclgYIHq4_k and
            // O3fNEiq56dvO4tsTJ for u, hd and ds, sets no cu, and triggers the hyphen cut on
            // ZHOqXoNlm93sIAWcJ.
            MPreviewSemAdItem mPreviewSemAdItem = new MPreviewSemAdItem();

            string htmlStr = html;

            #region u
            Regex re_data = new Regex(HtmlCodeConst.p18q5AdTo8TN3ruUy, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match cMatch = re_data.Match(htmlStr);
            if (cMatch == null || String.IsNullOrEmpty(cMatch.Value))
            {
                mPreviewSemAdItem.u = null;
            }
            else
            {
                var txt = cMatch.Value;
                txt = Regex.Replace(txt, HtmlCodeConst.bmCS9iwrK5q0cMSE, "");

                // When the marker is present only the text before the first hyphen survives, e.g.
                // "ab-cd" becomes "ab", before the fixed removals run.
                if (txt.Contains(HtmlCodeConst.ZHOqXoNlm93sIAWcJ))
                   txt = txt.Split('-').First();

                if (txt.Contains(HtmlCodeConst.ZHKDhKU7hFtts9GYZT))
                    txt = txt.Replace(HtmlCodeConst.ZHKDhKU7hFtts9GYZT, "");

                if (txt.Contains(HtmlCodeConst.CO5Llt7QvaHohZYzRs))
                    txt = txt.Replace(HtmlCodeConst.CO5Llt7QvaHohZYzRs, "");

                if (txt.Contains(HtmlCodeConst.TpJL1E1JLaXdVGgzxZ))
                    txt = txt.Replace(HtmlCodeConst.TpJL1E1JLaXdVGgzxZ, "");

                mPreviewSemAdItem.u = txt;
            }
            #endregion

            // Without isParsingDesc only u is set; hd and ds keep their default values.
            if (!isParsingDesc)
                return mPreviewSemAdItem;

            #region hd
            re_data = new Regex(HtmlCodeConst.ae2H0rclgYIHq4_k, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            cMatch = re_data.Match(htmlStr);
            if (cMatch == null || String.IsNullOrEmpty(cMatch.Value))
            {
                mPreviewSemAdItem.hd = null;
            }
            else
            {
                var txt = cMatch.Value;
                // hd here skips the TpJL1E1JLaXdVGgzxZ removal that u and ds both apply.
                txt = Regex.Replace(txt, HtmlCodeConst.bmCS9iwrK5q0cMSE, "");
                if (txt.Contains(HtmlCodeConst.ZHKDhKU7hFtts9GYZT))
                    txt = txt.Replace(HtmlCodeConst.ZHKDhKU7hFtts9GYZT, "");

                if (txt.Contains(HtmlCodeConst.CO5Llt7QvaHohZYzRs))
                    txt = txt.Replace(HtmlCodeConst.CO5Llt7QvaHohZYzRs, "");

                mPreviewSemAdItem.hd = txt;
            }
            #endregion

            #region ds
            re_data = new Regex(HtmlCodeConst.O3fNEiq56dvO4tsTJ, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            cMatch = re_data.Match(htmlStr);
            if (cMatch == null || String.IsNullOrEmpty(cMatch.Value))
            {
                mPreviewSemAdItem.ds = null;
            }
            else
            {
                var txt = cMatch.Value;
                txt = Regex.Replace(txt, HtmlCodeConst.bmCS9iwrK5q0cMSE, "");
                if (txt.Contains(HtmlCodeConst.ZHKDhKU7hFtts9GYZT))
                    txt = txt.Replace(HtmlCodeConst.ZHKDhKU7hFtts9GYZT, "");

                if (txt.Contains(HtmlCodeConst.CO5Llt7QvaHohZYzRs))
                    txt = txt.Replace(HtmlCodeConst.CO5Llt7QvaHohZYzRs, "");

                if (txt.Contains(HtmlCodeConst.TpJL1E1JLaXdVGgzxZ))
                    txt = txt.Replace(HtmlCodeConst.TpJL1E1JLaXdVGgzxZ, "");

                mPreviewSemAdItem.ds = txt;
            }
            #endregion
            return mPreviewSemAdItem;
        }

        /// <summary>
        /// 获取网址匹配内容 粗  大字号网址
        /// </summary>
        /// <param name="html"></param>
        /// <param name="isParsingDesc"></param>
        /// <returns></returns>
        private static MPreviewSemAdItem GetMatchValue(string html, bool isParsingDesc)
        {
            // Reads u, cu, hd and ds from one left-side block; u and cu are always attempted,
            // while hd and ds are read only when isParsingDesc is true.
            MPreviewSemAdItem mPreviewSemAdItem = new MPreviewSemAdItem();

            #region u
            Regex re_data = new Regex(HtmlCodeConst.wjO7fdLaD60dQ11V7, RegexOptions.IgnoreCase | RegexOptions.Singleline);

            Match cMatch = re_data.Match(html);
            // Checking Length is the same as checking for an empty Value, since a match's length
            // is the length of its value.
            if (cMatch == null || cMatch.Length <= 0)
            {
                mPreviewSemAdItem.u = null;
            }
            else
            {
                var txt = cMatch.Value;
                txt = Regex.Replace(txt, HtmlCodeConst.bmCS9iwrK5q0cMSE, "");

                // The hyphen cut runs before the removals, so anything after the first hyphen is
                // gone before they apply; e.g. "ab-cd" leaves "ab".
                if (txt.Contains(HtmlCodeConst.rDzJxHS3jvcfeWmpNh))
                    txt = txt.Split('-').First();

                if (txt.Contains(HtmlCodeConst.ZHKDhKU7hFtts9GYZT))
                    txt = txt.Replace(HtmlCodeConst.ZHKDhKU7hFtts9GYZT, "");
                if (txt.Contains(HtmlCodeConst.CO5Llt7QvaHohZYzRs))
                    txt = txt.Replace(HtmlCodeConst.CO5Llt7QvaHohZYzRs, "");
                if (txt.Contains(HtmlCodeConst.TpJL1E1JLaXdVGgzxZ))
                    txt = txt.Replace(HtmlCodeConst.TpJL1E1JLaXdVGgzxZ, "");

                mPreviewSemAdItem.u = txt;
            }
            #endregion

            //cu LeftBAd 版
            #region cu
            re_data = new Regex(HtmlCodeConst.teGLSTvDu9bZIodhhtx, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // The teGLSTvDu9bZIodhhtx match feeds two fields: cu takes the text between its first
            // and second double quotes, and hd later takes the text after its last one.
            cMatch = re_data.Match(html);
            if (cMatch == null || string.IsNullOrEmpty(cMatch.Value))
            {
                mPreviewSemAdItem.cu = null;
            }
            else
            {
                var txt = cMatch.Value.Split('"')[1];

                // Dropping everything through the first // and then everything from the next /
                // reduces the example to cd, after which TpJL1E1JLaXdVGgzxZ is removed.
                if (txt.Contains("//"))
                    txt = txt.Substring(txt.IndexOf("//") + 2);
                if (txt.Contains("/"))
                    txt = txt.Substring(0, txt.IndexOf("/"));

                mPreviewSemAdItem.cu = txt.Replace(HtmlCodeConst.TpJL1E1JLaXdVGgzxZ, "");
            }
            #endregion

            // Returning here leaves hd and ds unassigned but keeps cu, which is read whatever
            // isParsingDesc is.
            if (!isParsingDesc)
                return mPreviewSemAdItem;

            #region hd
            // The same pattern as for cu is run again; Last() takes the text after the final
            // double quote, e.g. >gh in the example above, or the whole match if it has no quote.
            re_data = new Regex(HtmlCodeConst.teGLSTvDu9bZIodhhtx, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            cMatch = re_data.Match(html);
            if (cMatch == null || String.IsNullOrEmpty(cMatch.Value))
            {
                mPreviewSemAdItem.hd = null;
            }
            else
            {
                var txt = cMatch.Value.Split('"').Last();
                txt = Regex.Replace(txt, HtmlCodeConst.bmCS9iwrK5q0cMSE, "");

                if (txt.Contains(HtmlCodeConst.ZHKDhKU7hFtts9GYZT))
                    txt = txt.Replace(HtmlCodeConst.ZHKDhKU7hFtts9GYZT, "");
                if (txt.Contains(HtmlCodeConst.CO5Llt7QvaHohZYzRs))
                    txt = txt.Replace(HtmlCodeConst.CO5Llt7QvaHohZYzRs, "");

                mPreviewSemAdItem.hd = txt;
            }
            #endregion

            #region ds
            // ds uses its own pattern and applies all three fixed removals after the shared
            // cleanup.
            re_data = new Regex(HtmlCodeConst.xaFvKyqWdVusuQ3b, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            cMatch = re_data.Match(html);
            if (cMatch == null || String.IsNullOrEmpty(cMatch.Value))
            {
                mPreviewSemAdItem.ds = null;
            }
            else
            {
                var txt = cMatch.Value;
                txt = Regex.Replace(txt, HtmlCodeConst.bmCS9iwrK5q0cMSE, "");
                if (txt.Contains(HtmlCodeConst.ZHKDhKU7hFtts9GYZT))
                    txt = txt.Replace(HtmlCodeConst.ZHKDhKU7hFtts9GYZT, "");
                if (txt.Contains(HtmlCodeConst.CO5Llt7QvaHohZYzRs))
                    txt = txt.Replace(HtmlCodeConst.CO5Llt7QvaHohZYzRs, "");
                if (txt.Contains(HtmlCodeConst.TpJL1E1JLaXdVGgzxZ))
                    txt = txt.Replace(HtmlCodeConst.TpJL1E1JLaXdVGgzxZ, "");

                mPreviewSemAdItem.ds = txt;
            }
            #endregion
            return mPreviewSemAdItem;
        }
    }
}
