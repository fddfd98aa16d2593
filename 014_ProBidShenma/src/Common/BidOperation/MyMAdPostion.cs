/*
 * Finds where a target site's ad sits in a parsed preview result. Both public entry points join
 * the left, leftb and right ad lists into one sequence, in that order, and remember how many came
 * from left. They then walk it comparing each ad's u host, or its cu, with the target URLs. A
 * regex check on the ad's hd and ds text can be required as well. Ads from left are Top and ranked
 * from 1. Ads after them are Down and ranked from 1 after the left count. One overload takes a
 * flat URL list and stops at the first match. The other takes URL lists per competitor group type
 * and records a rank for each type.
 */
using Pro.Bidding.Common;
using Pro.Bidding.Enum;
using Pro.Bidding.Model;
using Pro.BidShenma.Common;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Pro.BidQH360.Platform;

namespace Pro.BidShenma.Common.BidOperation
{
    public class MyMAdPostion
    {
        // 判断内容是否匹配
        private static bool IsContentValid(string content, string urlcontent, int regexType, List<string> contentRegex)
        {
            try
            {
                // Returns false if either text is empty, and true when there are no patterns, so
                // an empty pattern list accepts every ad.
                if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(urlcontent)) return false;
                if (contentRegex == null || contentRegex.Count == 0) return true;
                string str = string.Empty;
                // Joins the patterns into one alternation, e.g. ["a", "b c"] becomes "a|b c". With
                // IgnorePatternWhitespace the space is ignored, so "b c" matches "bc". An invalid
                // pattern throws and is logged, returning false.
                for (int i = 0; i < contentRegex.Count; i++)
                {
                    var r = contentRegex[i];
                    if (i == contentRegex.Count - 1)
                    {
                        str += r;
                        break;
                    }
                    str += r + "|";
                }
                var re = new Regex(str, RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
                Match m = re.Match(content);
                Match m1 = re.Match(urlcontent);

                // regexType 0 accepts a hit in either text, 1 only in content, 2 only in
                // urlcontent; any other value returns false.
                if (regexType == 0 && (m.Success || m1.Success)) return true;
                if (regexType == 1 && m.Success) return true;
                if (regexType == 2 && m1.Success) return true;
                return false;
            }
            catch (Exception ex)
            {
                BidShenmaLog.BidInstance.Print.Error("MyMAdPostion.IsContentValid", ex);
            }

            return false;
        }

        // item是广告展示网址, url是指定词url
        private static bool IsSameUrl(string item, string url, bool ismobile, bool isSecondUrl)
        {
            // Strips a lowercase scheme from the target URL, then requires exact string equality
            // with the host taken from the ad's URL.
            if (url.StartsWith("http://"))
                url = url.Substring(7);

            if (url.StartsWith("https://"))
                url = url.Substring(8);

            var u1 = UrlValidationBase.GetHostUrl(item, isSecondUrl);
            return u1 == url;
        }

        /// <summary>
        /// 判断cu是否相同,关键词不同链接, 不带. 比较是否相同
        /// </summary>
        /// <param name="mu"></param>
        /// <param name="url"></param>
        /// <param name="isSecondUrl"></param>
        /// <returns></returns>
        private static bool IsCuSameUrl(string mu, string url, bool isSecondUrl)
        {
            // A cu containing a dot after its first character is reduced to its host. Otherwise it
            // is compared as is, so a dotless "abc" matches the target "abc".
            if (string.IsNullOrEmpty(mu)) return false;
            string mu1 = mu;
            if (mu1.IndexOf('.') > 0)
                mu1 = UrlValidationBase.GetHostUrl(mu, isSecondUrl);
            return mu1 == url;
        }

        public static MAdPostion GetShenmaAdPostion(MPreviewSemAd resultHtmlBean, List<string> urls, bool ismobile, bool isSecondUrl, List<string> contentRegex, bool isContentRegex, int regexType)
        {
            var leftIndex = 0;
            // A null URL list gives position None and ranking 0 without looking at the result.
            if (urls == null) return new MAdPostion() { Postion = BidEnum.EPostionType.None, Ranking = 0 };

            var allCount = new List<MPreviewSemAdItem>();
            // leftIndex counts only the left list, so leftb items are ranked as Down. With 3 left,
            // 2 leftb and 1 right ad, indices 0–2 are Top 1–3 and indices 3–5 are Down 1–3.
            if (resultHtmlBean.left != null && resultHtmlBean.left.Count > 0)
            {
                allCount.AddRange(resultHtmlBean.left);
                leftIndex = resultHtmlBean.left.Count;
            }

            if (resultHtmlBean.leftb != null)
                allCount.AddRange(resultHtmlBean.leftb);
            if (resultHtmlBean.right != null)
                allCount.AddRange(resultHtmlBean.right);

            return GetShenmaAdPostionHelper(allCount, urls, ismobile, isSecondUrl, leftIndex, contentRegex, isContentRegex, regexType);
        }

        private static MAdPostion GetShenmaAdPostionHelper(List<MPreviewSemAdItem> items, List<string> urls, bool ismobile, bool isSecondUrl, int leftIndex, List<string> contentRegex, bool isContentRegex, int regexType)
        {
            // isCequal stops URL matching after the first hit, but the loop still runs to the end.
            bool isCequal = false;
            int topCount = 0, downCount = 0;
            var result = new MAdPostion() { Postion = BidEnum.EPostionType.None };
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];

                // Runs before the isCequal check, so the first five ad URLs are recorded whether
                // or not a match has been found.
                if (i <= 4) GetDlAdUrl(i, item, ref result);

                if (isCequal) continue;

                if (i < leftIndex)
                    topCount++;
                else
                    downCount++;


                //找到跟要求的URL相等的
                foreach (var url in urls)
                {
                    if (IsSameUrl(item.u, url, ismobile, isSecondUrl) || IsCuSameUrl(item.cu, url, isSecondUrl))
                    {
                        if (isContentRegex)
                        {
                            var val = IsContentValid(item.hd, item.ds, regexType, contentRegex);
                            // The continue moves on to the next target URL. The check ignores the
                            // URL, so a failed check leaves this ad unmatched for every URL.
                            if (!val) continue;
                        }

                        isCequal = true;
                        if (i < leftIndex)
                        {
                            result.Postion = BidEnum.EPostionType.Top;
                            result.Ranking = i + 1;
                        }
                        else
                        {
                            result.Postion = BidEnum.EPostionType.Down;
                            result.Ranking = i + 1 - leftIndex;
                        }
                        result.BidUrl = url;

                        // Neighbour URLs prefer u and fall back to cu. A first-place match sets
                        // only LastAdUrl. Later matches set PreAdUrl, and set LastAdUrl unless the
                        // match is the last ad. Neighbours can cross the Top/Down boundary because
                        // the lists are joined.
                        if (i == 0 && items.Count > 1)
                            result.LastAdUrl = string.IsNullOrEmpty(items[1].u) ? items[1].cu : items[1].u;
                        else if (i > 0)
                        {
                            result.PreAdUrl = string.IsNullOrEmpty(items[i - 1].u) ? items[i - 1].cu : items[i - 1].u;
                            if (items.Count - 1 > i)
                                result.LastAdUrl = string.IsNullOrEmpty(items[i + 1].u) ? items[i + 1].cu : items[i + 1].u;
                        }

                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 记录前五条广告的网址
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        /// <param name="result"></param>
        private static void GetDlAdUrl(int index, MPreviewSemAdItem item, ref MAdPostion result)
        {
            // Indices 0 to 4 fill the five URL slots in order; any other index leaves the result
            // unchanged.
            if (index == 0)
                result.FirstAdUrl = string.IsNullOrEmpty(item.u) ? item.cu : item.u;
            else if (index == 1)
                result.SecAdUrl = string.IsNullOrEmpty(item.u) ? item.cu : item.u;
            else if (index == 2)
                result.ThdAdUrl = string.IsNullOrEmpty(item.u) ? item.cu : item.u;
            else if (index == 3)
                result.FourAdUrl = string.IsNullOrEmpty(item.u) ? item.cu : item.u;
            else if (index == 4)
                result.FifAdUrl = string.IsNullOrEmpty(item.u) ? item.cu : item.u;
        }

        /// <summary>
        /// 基于结果获取竞价位置
        /// </summary>
        /// <param name="resultHtmlBean"></param>
        /// <param name="cmpTypeDic">每种竞价类型的网址信息</param>
        /// <param name="ismobile"></param>
        /// <param name="isSecondUrl"></param>
        /// <param name="contentRegex"></param>
        /// <param name="isContentRegex"></param>
        /// <param name="regexType"></param>
        /// <returns></returns>
        public static MAdPostion GetShenmaAdPostion(MPreviewSemAd resultHtmlBean, Dictionary<BidEnum.ECmpGroupBidType, List<string>> cmpTypeDic, bool ismobile, bool isSecondUrl, List<string> contentRegex, bool isContentRegex, int regexType)
        {
            // Unlike the list overload, any exception here, such as a null resultHtmlBean, is
            // logged and yields None with ranking 0.
            try
            {
                var leftIndex = 0;
                if (cmpTypeDic == null) return new MAdPostion() { Postion = BidEnum.EPostionType.None, Ranking = 0 };

                var allCount = new List<MPreviewSemAdItem>();
                if (resultHtmlBean.left != null && resultHtmlBean.left.Count > 0)
                {
                    allCount.AddRange(resultHtmlBean.left);
                    leftIndex = resultHtmlBean.left.Count;
                }

                if (resultHtmlBean.leftb != null)
                    allCount.AddRange(resultHtmlBean.leftb);
                if (resultHtmlBean.right != null)
                    allCount.AddRange(resultHtmlBean.right);
                return GetShenmaAdPostionHelper(allCount, cmpTypeDic, ismobile, isSecondUrl, leftIndex, contentRegex, isContentRegex, regexType);
            }
            catch (Exception ex)
            {
                BidShenmaLog.BidInstance.Print.Error("MyMAdPostion.GetShenmaAdPostion", ex);
                return new MAdPostion() { Postion = BidEnum.EPostionType.None, Ranking = 0 };
            }
        }

        /// <summary>
        /// 帮助函数
        /// </summary>
        /// <param name="items"></param>
        /// <param name="cmpTypeDic"></param>
        /// <param name="ismobile"></param>
        /// <param name="isSecondUrl"></param>
        /// <param name="leftIndex"></param>
        /// <param name="contentRegex"></param>
        /// <param name="isContentRegex"></param>
        /// <param name="regexType"></param>
        /// <returns></returns>
        private static MAdPostion GetShenmaAdPostionHelper(List<MPreviewSemAdItem> items, Dictionary<BidEnum.ECmpGroupBidType, List<string>> cmpTypeDic, bool ismobile, bool isSecondUrl, int leftIndex, List<string> contentRegex, bool isContentRegex, int regexType)
        {
            // Marks the group types already matched. Each type keeps only its first matching ad,
            // while the other types go on searching later ads. This helper never calls GetDlAdUrl,
            // so the five ad URL slots stay unset.
            Dictionary<BidEnum.ECmpGroupBidType, bool> CmpEqualDic = new Dictionary<BidEnum.ECmpGroupBidType, bool>();
            int topCount = 0, downCount = 0;
            // RivalsRankDic starts empty; a type with no matching ad gets no entry.
            MAdPostion result = new MAdPostion() { Postion = BidEnum.EPostionType.None, RivalsRankDic = new Dictionary<BidEnum.ECmpGroupBidType, MRivalsRank>() };
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                if (i < leftIndex)
                    topCount++;
                else
                    downCount++;

                //找到跟要求的URL相等的
                foreach (KeyValuePair<BidEnum.ECmpGroupBidType, List<string>> keyValue in cmpTypeDic)
                {
                    // 已经等于了,一个关键词的不同广告类型不允许跨类型
                    if (CmpEqualDic.TryGetValue(keyValue.Key, out bool value) && value == true)
                    {
                        continue;
                    }

                    foreach (string url in keyValue.Value)
                    {
                        if (IsSameUrl(item.u, url, ismobile, isSecondUrl) || IsCuSameUrl(item.cu, url, isSecondUrl))
                        {
                            if (isContentRegex)
                            {
                                var val = IsContentValid(item.hd, item.ds, regexType, contentRegex);
                                // As in the list helper, a failed content check skips each URL of
                                // this type, so the ad cannot match it.
                                if (!val) continue;
                            }

                            // Each type's position and rank are kept in RivalsRankDic. When several
                            // types match, the shared position, rank and neighbours reflect the last
                            // match found, since every match overwrites them.
                            CmpEqualDic[keyValue.Key] = true;
                            if (i < leftIndex)
                            {
                                result.Postion = BidEnum.EPostionType.Top;
                                result.Ranking = i + 1;
                            }
                            else
                            {
                                result.Postion = BidEnum.EPostionType.Down;
                                result.Ranking = i + 1 - leftIndex;
                            }
                            // Stores a copy of the position and ranking just computed, so later
                            // matches for other types don't change this type's entry.
                            result.RivalsRankDic[keyValue.Key] = new MRivalsRank { RivalsPostion = result.Postion, RivalsRanking = result.Ranking };
                            result.BidUrl = url;

                            if (i == 0 && items.Count > 1)
                                result.LastAdUrl = string.IsNullOrEmpty(items[1].u) ? items[1].cu : items[1].u;
                            else if (i > 0)
                            {
                                result.PreAdUrl = string.IsNullOrEmpty(items[i - 1].u) ? items[i - 1].cu : items[i - 1].u;
                                if (items.Count - 1 > i)
                                    result.LastAdUrl = string.IsNullOrEmpty(items[i + 1].u) ? items[i + 1].cu : items[i + 1].u;
                            }
                            break;
                        }
                    }
                }
            }
            // With no match, Postion stays None and Ranking is never assigned here.
            return result;
        }
    }
}
