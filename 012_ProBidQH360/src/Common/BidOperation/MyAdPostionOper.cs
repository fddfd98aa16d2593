/*
 * Locates bid URLs among the ads of a search preview result. Each public GetQH360AdPostion
 * overload joins the left, leftb and right lists in that order and counts the first two as the top
 * zone. The URL-list overload passes the joined list to GetQH360AdPostionV2, which reports one
 * position; the grouped overload passes it to GetQH360AdPostionRivals, which ranks the first hit
 * of each group. Both scans accept an ad when its u or cu value matches a URL through the URL
 * helpers, and the content regex can be required as well. Both number positions separately within
 * the top zone and in the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Pro.Bidding.Common;
using Pro.BidQH360.Platform;

namespace Pro.BidQH360.Common.BidOperation
{
    public class MyAdPostionOper
    {
        /// <summary>
        /// The checks run in order: an empty m1 or m2 fails even when no patterns are set, while a
        /// null or empty contentRegex passes any pair of non-empty strings.
        /// </summary>
        private static bool IsMatching(string m1, string m2, int regexType, List<string> contentRegex)
        {
            #region 正则

            try
            {
                // 开始匹配
                if (string.IsNullOrEmpty(m1) || string.IsNullOrEmpty(m2)) return false;

                // 正则表达式
                if (contentRegex == null || contentRegex.Count == 0) // 没有内容的直接通过验证
                {
                    return true;
                }

                // The loop joins the patterns with "|", so ["a","b","c"] gives "a|b|c". Entries
                // are used as raw regex syntax and are not escaped, so a "." in one matches any
                // character.
                string regextstr = string.Empty;
                int index = 1;
                foreach (string s in contentRegex)
                {
                    if (index == contentRegex.Count)
                    {
                        regextstr += s;
                        break;
                    }
                    regextstr += s + "|";
                    index++;
                }

                // IgnorePatternWhitespace drops unescaped spaces and makes "#" start a comment
                // inside the patterns, so "foo bar" matches "foobar". An invalid pattern throws
                // here, and the catch below returns false.
                Regex rege = new Regex(regextstr, RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
                Match matchM1 = rege.Match(m1);
                Match matchM2 = rege.Match(m2);

                // regexType 0 accepts a match in either string, 1 only in m1 and 2 only in m2; any
                // other value returns false.
                if (regexType == 0 && (matchM1.Success || matchM2.Success)) return true;
                if (regexType == 1 && matchM1.Success) return true;
                if (regexType == 2 && matchM2.Success) return true;

                return false;
            }
            catch (Exception ex)
            {
                BidQH360Log.BidInstance.Print.Error("PreviewSemAd比对意向词错误", ex);
                return false;
            }
            #endregion
        }
        /// <summary>
        /// v2.5.1 添加获取URL的验证逻辑
        /// </summary>
        /// <param name="semAdUrl"></param>
        /// <param name="autoUrl"></param>
        /// <param name="urlvadate"></param>
        /// <returns></returns>
        private static bool IsMatching(string semAdUrl, string autoUrl, bool urlvadate)
        {
            // Tries the shared URL rule first. The fallback below can only answer differently when
            // semAdUrl is empty or has no '.' after its first character, since otherwise
            // IsUrlMatching already compared the GetHostUrl result.
            if (IsUrlMatching(semAdUrl, autoUrl, urlvadate)) // 获取投放URL
            {
                return true;
            }
            else // 获取展示URL
            {
                string presentUrl = UrlValidationBase.GetHostUrl(semAdUrl, urlvadate);

                return presentUrl == autoUrl;
            }
        }
        /// <summary>
        ///  v2.5.1  获取投放URL匹配逻辑
        /// </summary>
        /// <param name="puttingUrl"></param>
        /// <param name="autoUrl"></param>
        /// <returns></returns>
        private static bool IsUrlMatching(string puttingUrl, string autoUrl, bool urlvadate)
        {
            // Null or empty input never matches.
            if (string.IsNullOrEmpty(puttingUrl))
            {
                return false;
            }
            else
            {
                string presentUrl = puttingUrl;
                // Only a value with a '.' after its first character goes through GetHostUrl.
                // Others, such as "abc" or ".abc", are compared with autoUrl as they are, using
                // case-sensitive ordinal equality.
                if (presentUrl.IndexOf('.') > 0)
                {
                    presentUrl = UrlValidationBase.GetHostUrl(puttingUrl, urlvadate);
                }
                return presentUrl == autoUrl;
            }

        }


        /// <summary>
        /// 根据竞价Url以及返回的360搜索preview数据，计算得到最终位置情况
        /// </summary>
        /// <param name="result"></param>
        /// <param name="urls"></param>
        /// <returns></returns>
        public static Pro.Bidding.Model.MAdPostion GetQH360AdPostion(MPreviewSemAd result, List<string> urls, bool isSecondUrl, List<string> contentRegex, bool isContentRegex, int regexType)
        {
            try
            {
                // A null result is logged. A null URL list returns the same empty position without
                // logging.
                if (result == null)
                {
                    BidQH360Log.BidInstance.Print.Error("获取的预览广告信息为空");
                    return new Pro.Bidding.Model.MAdPostion { Postion = Pro.Bidding.Enum.BidEnum.EPostionType.NoPostion, Ranking = 0 };
                }
                if (urls == null)
                    return new Pro.Bidding.Model.MAdPostion { Postion = Pro.Bidding.Enum.BidEnum.EPostionType.NoPostion, Ranking = 0 };

                // The join order sets the ranks: left, then leftb, then right. Example: 3 left, 1
                // leftb and 4 right ads give 8 items with leftLength 4, so indexes 0 to 3 are top
                // and 4 to 7 are right.
                List<MPreviewSemAdItem> all = new List<MPreviewSemAdItem>();

                int leftLength = 0;
                if (result.left != null && result.left.Count > 0)
                {
                    all.AddRange(result.left);
                    leftLength = result.left.Count;
                }

                if (result.leftb != null && result.leftb.Count > 0)
                {
                    all.AddRange(result.leftb);
                    leftLength += result.leftb.Count;
                }

                if (result.right != null && result.right.Count > 0)
                    all.AddRange(result.right);

                // isSecondUrl is passed on as the urlvadate flag that the URL helpers hand to
                // GetHostUrl.
                return GetQH360AdPostionV2(all, urls, isSecondUrl, leftLength, contentRegex, isContentRegex, regexType);
            }
            catch (Exception ex)
            {
                BidQH360Log.BidInstance.Print.Error("PreviewSemAd结果转化为广告位置信息错误", ex);
                return new Pro.Bidding.Model.MAdPostion { Postion = Pro.Bidding.Enum.BidEnum.EPostionType.NoPostion, Ranking = 0 };
            }
        }

        /// <summary>
        /// Uses the same join as the URL-list overload, but each ECmpGroupBidType key carries its
        /// own URL list, and the result holds one rank per group found.
        /// </summary>
        public static Pro.Bidding.Model.MAdPostion GetQH360AdPostion(MPreviewSemAd result, Dictionary<Pro.Bidding.Enum.BidEnum.ECmpGroupBidType, List<string>> cmpTypeDic, bool isSecondUrl, List<string> contentRegex, bool isContentRegex, int regexType)
        {
            try
            {
                if (result == null)
                {
                    BidQH360Log.BidInstance.Print.Error("获取的预览广告信息为空");
                    return new Pro.Bidding.Model.MAdPostion { Postion = Pro.Bidding.Enum.BidEnum.EPostionType.NoPostion, Ranking = 0 };
                }
                if (cmpTypeDic == null)
                    return new Pro.Bidding.Model.MAdPostion { Postion = Pro.Bidding.Enum.BidEnum.EPostionType.NoPostion, Ranking = 0 };

                List<MPreviewSemAdItem> all = new List<MPreviewSemAdItem>();

                int leftLength = 0;
                if (result.left != null && result.left.Count > 0)
                {
                    all.AddRange(result.left);
                    leftLength = result.left.Count;
                }

                if (result.leftb != null && result.leftb.Count > 0)
                {
                    all.AddRange(result.leftb);
                    leftLength += result.leftb.Count;
                }

                if (result.right != null && result.right.Count > 0)
                    all.AddRange(result.right);

                return GetQH360AdPostionRivals(all, cmpTypeDic, isSecondUrl, leftLength, contentRegex, isContentRegex, regexType);
            }
            catch (Exception ex)
            {
                BidQH360Log.BidInstance.Print.Error("PreviewSemAd结果转化为广告位置信息错误", ex);
                return new Pro.Bidding.Model.MAdPostion { Postion = Pro.Bidding.Enum.BidEnum.EPostionType.NoPostion, Ranking = 0 };
            }
        }

        /// <summary>
        /// 获取比价自由选择信息
        /// </summary>
        /// <param name="items"></param>
        /// <param name="cmpTypeDic"></param>
        /// <param name="urlvadate"></param>
        /// <param name="realZoneLength"></param>
        /// <param name="contentRegex"></param>
        /// <param name="isContentRegex"></param>
        /// <param name="regexType"></param>
        /// <returns></returns>
        private static Pro.Bidding.Model.MAdPostion GetQH360AdPostionRivals(List<MPreviewSemAdItem> items, Dictionary<Pro.Bidding.Enum.BidEnum.ECmpGroupBidType, List<string>> cmpTypeDic, bool urlvadate, int realZoneLength, List<string> contentRegex, bool isContentRegex, int regexType)
        {
            // Both counters advance for every non-null item, so a rank is the 1-based count of
            // non-null ads in its zone up to and including the hit.
            int leftindex = 0;  // 如果没有限制真实区域（左侧+TOP）则实际广告显示位置无意义
            int rightindex = 0;

            Dictionary<Pro.Bidding.Enum.BidEnum.ECmpGroupBidType, bool> IsFind = new Dictionary<Pro.Bidding.Enum.BidEnum.ECmpGroupBidType, bool>();
            Pro.Bidding.Model.MAdPostion adpostion = new Pro.Bidding.Model.MAdPostion { Postion = Pro.Bidding.Enum.BidEnum.EPostionType.NoPostion };
            try
            {
                // With no items, RivalsRankDic stays null. This method never changes Postion from
                // NoPostion, so callers read its results from RivalsRankDic only.
                if (items == null || items.Count <= 0)
                    return adpostion;

                //v3.0.1
                adpostion.RivalsRankDic = new Dictionary<Pro.Bidding.Enum.BidEnum.ECmpGroupBidType, Bidding.Model.MRivalsRank>();

                for (int i = 0; i < items.Count; i++)
                {
                    var item = items[i];
                    if (item == null)
                    {
                        BidQH360Log.BidInstance.Print.Error("解析MPreviewSemAdItem为空");
                        continue;
                    }
                    if (i < realZoneLength)
                        leftindex++;
                    else
                        rightindex++;
                    foreach (var dic in cmpTypeDic)
                    {
                        // A group that already matched skips all later items, so only its first
                        // occurrence is ranked. Groups that never match are absent from
                        // RivalsRankDic.
                        if (IsFind.ContainsKey(dic.Key) && IsFind[dic.Key])
                        {
                            continue;
                        }

                        foreach (var url in dic.Value)//v3.0.1
                        {
                            if (IsMatching(item.u, url, urlvadate) || IsUrlMatching(item.cu, url, urlvadate))
                            {
                                // A content mismatch moves on to the group's next URL for this
                                // same item; it does not reject the group.
                                if (isContentRegex && !IsMatching(item.hd, item.ds, regexType, contentRegex))//v2.5.5
                                {
                                    continue;
                                }
                                IsFind[dic.Key] = true; //v3.0.1
                                // Example: with realZoneLength 2, a hit at index 2 gives Right
                                // with rank 1, because rightindex starts counting at the first
                                // item after the top zone.
                                if (i < realZoneLength)
                                {
                                    adpostion.RivalsRankDic[dic.Key] = new Bidding.Model.MRivalsRank//v3.0.1
                                    {
                                        RivalsPostion = Bidding.Enum.BidEnum.EPostionType.Top,
                                        RivalsRanking = leftindex
                                    };
                                }
                                else
                                {
                                    adpostion.RivalsRankDic[dic.Key] = new Bidding.Model.MRivalsRank//v3.0.1
                                    {
                                        RivalsPostion = Bidding.Enum.BidEnum.EPostionType.Right,
                                        RivalsRanking = rightindex
                                    };
                                }
                                // BidUrl, PreAdUrl and LastAdUrl are shared across groups and
                                // rewritten on each hit, so after the scan they hold values from
                                // the latest hits that set them. A null neighbour throws, and the
                                // catch returns the position built so far.
                                adpostion.BidUrl = url;
                                // Neighbour URLs prefer u and fall back to cu through GetBidUrl.
                                if (i == 0 && items.Count > 1)
                                    adpostion.LastAdUrl = GetBidUrl(items[1].cu, items[1].u);
                                else if (i > 0)
                                {
                                    adpostion.PreAdUrl = GetBidUrl(items[i - 1].cu, items[i - 1].u);
                                    if (items.Count - 1 > i)
                                        adpostion.LastAdUrl = GetBidUrl(items[i + 1].cu, items[i + 1].u);
                                }
                                break; ;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BidQH360Log.BidInstance.Print.Error("计算广告位排名错误", ex);
            }
            return adpostion;
        }

        /// <summary>
        /// 若匹配到有结果，则计算位置 v2.5.1 修改bidUrl验证逻辑
        /// </summary>
        /// <param name="items"></param>
        /// <param name="urls"></param>
        /// <returns></returns>
        private static Pro.Bidding.Model.MAdPostion GetQH360AdPostionV2(List<MPreviewSemAdItem> items, List<string> urls, bool urlvadate, int realZoneLength, List<string> contentRegex, bool isContentRegex, int regexType)
        {
            // Unlike in the group scan, these counters stop once isfind is set, so Ranking is the
            // 1-based count of non-null ads in the hit's zone up to and including the hit.
            int leftindex = 0;  // 如果没有限制真实区域（左侧+TOP）则实际广告显示位置无意义
            int rightindex = 0;
            bool isfind = false;

            Pro.Bidding.Model.MAdPostion adpostion = new Pro.Bidding.Model.MAdPostion { Postion = Pro.Bidding.Enum.BidEnum.EPostionType.NoPostion };
            try
            {
                if (items == null || items.Count <= 0)
                    return adpostion;
                for (int i = 0; i < items.Count; i++)
                {
                    var item = items[i];
                    if (item == null)
                    {
                        BidQH360Log.BidInstance.Print.Error("解析MPreviewSemAdItem为空");
                        continue;
                    }
                    // Runs before the isfind check, so the loop keeps going after a hit to fill
                    // the first five slots. Slots follow the raw index, so a null entry leaves its
                    // slot unset.
                    if (i <= 4)
                        GetAllUrl(i, item, ref adpostion);//这个是收集 提交的时候保存用的 
                    if (isfind)
                        continue;
                    if (i < realZoneLength)
                        leftindex++;
                    else
                        rightindex++;
                    // 这里URL增加获取方式
                    foreach (string url in urls)
                    {
                        // URLs are tried in list order, and the first one accepted for an item
                        // becomes BidUrl; a content mismatch only moves on to the next URL for the
                        // same item.
                        if (IsMatching(item.u, url, urlvadate) || IsUrlMatching(item.cu, url, urlvadate)) // 判断URL是否存在竞价中并获取匹配URL
                        {
                            //增加匹配内色判断 如果结果页是匹配的内容才进行比对
                            if (isContentRegex && !IsMatching(item.hd, item.ds, regexType, contentRegex))//v2.5.5
                            {
                                continue;
                            }
                            isfind = true;

                            // Example: with realZoneLength 4, no null items and a hit at index 5,
                            // the result is Right with Ranking 2.
                            if (i < realZoneLength) // 按照真实排名左移后小于 realZoneLength
                            {
                                adpostion.Postion = Pro.Bidding.Enum.BidEnum.EPostionType.Top;
                                adpostion.Ranking = leftindex;
                            }
                            else // 按照真实排名左移后大于 realZoneLength,默认为右侧 // 没有区别第几位，广泛算法
                            {
                                adpostion.Postion = Pro.Bidding.Enum.BidEnum.EPostionType.Right;
                                adpostion.Ranking = rightindex;
                            }
                            adpostion.BidUrl = url;
                            // 如果不是第一行则取上一行的 URL或展示URL
                            if (i == 0 && items.Count > 1)
                                adpostion.LastAdUrl = string.IsNullOrEmpty(items[1].u) ? items[1].cu : items[1].u;
                            else if (i > 0)
                            {
                                adpostion.PreAdUrl = string.IsNullOrEmpty(items[i - 1].u) ? items[i - 1].cu : items[i - 1].u;
                                // 如果不是最后一行则取下一行的URL或展示URL
                                if (items.Count - 1 > i)
                                    adpostion.LastAdUrl = string.IsNullOrEmpty(items[i + 1].u) ? items[i + 1].cu : items[i + 1].u;
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The position built before the exception is returned, so any fields already set
                // are kept.
                BidQH360Log.BidInstance.Print.Error("计算广告位排名错误", ex);
                return adpostion;
            }
            return adpostion;
        }

        /// <summary>
        /// Maps indexes 0 to 4 onto FirstAdUrl through FifAdUrl, taking u and falling back to cu
        /// when u is empty. Any other index changes nothing.
        /// </summary>
        private static void GetAllUrl(int num, MPreviewSemAdItem item, ref Pro.Bidding.Model.MAdPostion adpostion)
        {
            try
            {
                if (num == 0)
                    adpostion.FirstAdUrl = string.IsNullOrEmpty(item.u) ? item.cu : item.u;
                else if (num == 1)
                    adpostion.SecAdUrl = string.IsNullOrEmpty(item.u) ? item.cu : item.u;
                else if (num == 2)
                    adpostion.ThdAdUrl = string.IsNullOrEmpty(item.u) ? item.cu : item.u;
                else if (num == 3)
                    adpostion.FourAdUrl = string.IsNullOrEmpty(item.u) ? item.cu : item.u;
                else if (num == 4)
                    adpostion.FifAdUrl = string.IsNullOrEmpty(item.u) ? item.cu : item.u;
            }
            catch (Exception ex)
            {
                BidQH360Log.BidInstance.Print.Error("获取前5的url报错", ex);
            }
        }

        /// <summary>
        /// Returns u unless it is null or empty; in that case it returns cu, which may itself be
        /// null or empty.
        /// </summary>
        private static string GetBidUrl(string cu, string u)
        {
            if (string.IsNullOrEmpty(u))
            {
                return cu;
            }
            return u;
        }
    }
}
