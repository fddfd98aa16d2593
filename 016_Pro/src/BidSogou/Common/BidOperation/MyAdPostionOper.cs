/*
 * Finds where matching ads sit in a search-results preview and reports their placement and rank.
 * Each public GetSogouAdPostion overload joins the preview's left, leftb and right lists into one
 * list in that order. It counts the left and leftb ads as leftcount and passes the list to the
 * matching GetPostion overload. GetPostion walks the ads in page order and tests each ad's u and
 * cu against the target URLs through IsMatch and CompareUrlEqual. It can also filter on title and
 * description with IsMatchContentRegex, then fills an MAdPostion with placement, rank and
 * neighbouring ad URLs. The grouped overload tracks each competitor group separately; the URL-list
 * overload stops matching at its first hit.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Pro.Bidding.Common;
using Pro.Bidding.Enum;
using Pro.Bidding.Model;
using MPreviewSemAd = Pro.BidQH360.Platform.MPreviewSemAd;
using MPreviewSemAdItem = Pro.BidQH360.Platform.MPreviewSemAdItem;
using Pro.BidSogou.Common;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidSogou.Common.BidOperation
{
    /// <summary>
    /// 获取排名时用到的一些操作帮助类
    /// </summary>
    public class MyAdPostionOper
    {
        /// <summary>
        /// 检查 title description 是否匹配
        /// </summary>
        /// <param name="title"></param>
        /// <param name="description"></param>
        /// <param name="regexType">类型 0 表示 任意匹配，1 title匹配  2 description 匹配</param>
        /// <returns></returns>
        static bool IsMatchContentRegex(string title, string description, int regexType, List<string> contentRegex)
        {
            // Any exception, such as one thrown while building the joined pattern, is logged and
            // counts as no match.
            try
            {
                // Both texts must be non-empty whatever regexType asks for, so an ad with an empty
                // description fails even a title-only check.
                if (string.IsNullOrEmpty(title) || string.IsNullOrEmpty(description)) return false;

                // With no patterns set, every ad that has both texts passes.
                if (contentRegex == null || contentRegex.Count == 0) return true;

                string regexpatten = string.Empty;
                int index = 1;
                // Joins the entries as regex alternatives with no escaping, so each entry acts as
                // a pattern; for ["a","b","c"] index reaches Count on "c", giving "a|b|c" with no
                // trailing bar.
                foreach (string item in contentRegex)
                {
                    if (index == contentRegex.Count)
                    {
                        regexpatten += item;
                        break;
                    }

                    regexpatten += item + "|";
                    index++;
                }

                // IgnorePatternWhitespace makes unescaped spaces in the entries insignificant, so
                // an entry containing a space does not require that space in the text.
                Regex regex = new Regex(regexpatten, RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
                var titlematch = regex.Match(title);
                var desmatch = regex.Match(description);
                // regexType 0 accepts a hit in either text, 1 only in the title and 2 only in the
                // description; any other value falls through to false.
                if (regexType == 0 && (titlematch.Success || desmatch.Success)) return true;
                if (regexType == 1 && titlematch.Success) return true;
                if (regexType == 2 && desmatch.Success) return true;

                return false;

            }
            catch (Exception ex)
            {
                BidSogouLog.BidInstance.Print.Error("IsMatchContentRegex error", ex);
                return false;
            }
        }
        /// <summary>
        ///和 竞价服务里面相同的 是否匹配 一级域名  对于造词示例的特别 有特殊处理 解析时对有 文章夹的 处理方式，部分特殊的域名
        /// </summary>
        /// <param name="pvurl"></param>
        /// <param name="cacheUrl"></param>
        /// <param name="isSecondUrl"></param>
        /// <returns></returns>
        static bool IsMatch(string pvurl, string cacheUrl, bool isSecondUrl)
        {
            //优先全匹                                                                                         
            if (CompareUrlEqual(pvurl, cacheUrl, isSecondUrl)) return true;

            // Fallback when the direct comparison fails: the host form of pvurl is compared with
            // cacheUrl, even when pvurl has no dot.
            string pvhosturl = UrlValidationBase.GetHostUrl(pvurl, isSecondUrl);
            return pvhosturl == cacheUrl;
        }
        /// <summary>
        /// Reduces url1 through GetHostUrl only when it has a '.' after its first character,
        /// otherwise compares it as given; an empty url1 never matches.
        /// </summary>
        static bool CompareUrlEqual(string url1, string url2, bool isSecondUrl)
        {
            if (string.IsNullOrEmpty(url1)) return false;
            string desurl1 = url1;
            //url1 为域名的情况下才获取二级域名
            if (desurl1.IndexOf('.') > 0) desurl1 = UrlValidationBase.GetHostUrl(url1, isSecondUrl);
            return desurl1 == url2;
        }
        /// <summary>
        ///  获取所匹配 广告的位置 (竞争对手的位置 获取自己的排名)
        /// </summary>
        /// <param name="result"></param>
        /// <param name="cmpTypeDic"></param>
        /// <param name="isSecondUrl"></param>
        /// <returns></returns>
        public static MAdPostion GetSogouAdPostion(MPreviewSemAd result, Dictionary<ECmpGroupBidType, List<string>> cmpTypeDic, bool isSecondUrl, List<string> contentRegex, bool isContentRegex, int regexType)
        {
            // A null group map yields no position and leaves RivalsRankDic null.
            if (cmpTypeDic == null) return new MAdPostion { Postion = EPostionType.None, Ranking = 0 };

            List<MPreviewSemAdItem> lstAdItem = new List<MPreviewSemAdItem>();
            // The left and leftb ads are appended first, so an index below leftcount is one of
            // them and the right ads follow.
            int leftcount = 0;
            if (result.left != null)
            {
                lstAdItem.AddRange(result.left);
                leftcount = result.left.Count;
            }
            if (result.leftb != null)
            {
                lstAdItem.AddRange(result.leftb);
                leftcount += result.leftb.Count;
            }

            if (result.right != null)
                lstAdItem.AddRange(result.right);


            return GetPostion(lstAdItem, cmpTypeDic, isSecondUrl, leftcount, contentRegex, isContentRegex, regexType);
        }


        /// <summary>
        /// Each group is marked found at its first matching ad and then skipped; its position and
        /// rank are kept in RivalsRankDic under the group. The shared Postion, Ranking and URLs keep
        /// whichever group matched the ad furthest down the page.
        /// </summary>
        static MAdPostion GetPostion(List<MPreviewSemAdItem> lstAdItem, Dictionary<ECmpGroupBidType, List<string>> cmpTypeDic, bool isSecondUrl, int leftcount, List<string> contentRegex, bool isContentRegex, int regexType)
        {
            //全部广告右侧 还是 左侧 右侧加1 左侧是左侧排名
            int rightRanking = 0;
            // rightRanking counts ads below leftcount (left and leftb) and leftRanking counts the
            // right ads after them; each is a 1-based rank within its own block.
            int leftRanking = 0;

            // Marks groups already found so later ads are not tested against them again.
            Dictionary<ECmpGroupBidType, bool> rivalIsExist = new Dictionary<ECmpGroupBidType, bool>();

            MAdPostion adPostion = new MAdPostion { Postion = EPostionType.None };

            // An empty or null list returns None with RivalsRankDic still null.
            if (lstAdItem == null || lstAdItem.Count <= 0) return adPostion;

            adPostion.RivalsRankDic = new Dictionary<ECmpGroupBidType, MRivalsRank>();
            for (int i = 0; i < lstAdItem.Count; i++)
            {
                MPreviewSemAdItem adItem = lstAdItem[i];

                //排名
                if (i < leftcount)
                    rightRanking++;  //广告左侧
                else
                    leftRanking++;  //右侧

                foreach (var item in cmpTypeDic)
                {
                    bool ism;
                    if (rivalIsExist.TryGetValue(item.Key, out ism) && ism) continue;
                    foreach (var purl in item.Value)
                    {
                        // An ad matches when its u passes IsMatch or its cu passes
                        // CompareUrlEqual; failing the content filter only moves on to the group's
                        // next URL.
                        if (IsMatch(adItem.u, purl, isSecondUrl) || CompareUrlEqual(adItem.cu, purl, isSecondUrl))
                        {
                            if (isContentRegex && !IsMatchContentRegex(adItem.hd, adItem.ds, regexType, contentRegex)) continue;

                            rivalIsExist[item.Key] = true;
                            adPostion.BidUrl = purl;

                            // Example: left 2, leftb 1 and right 3 give leftcount 3; index 4 is
                            // the second right ad, giving AthwartLeft_B rank 2, while index 1
                            // gives AthwartLeft rank 2.
                            if (i < leftcount)
                            {
                                adPostion.Postion = EPostionType.AthwartLeft;
                                adPostion.Ranking = rightRanking;
                            }
                            else
                            {
                                adPostion.Postion = EPostionType.AthwartLeft_B;
                                adPostion.Ranking = leftRanking;
                            }
                            adPostion.RivalsRankDic[item.Key] = new MRivalsRank { RivalsPostion = adPostion.Postion, RivalsRanking = adPostion.Ranking };

                            // Neighbour URLs prefer u and fall back to cu; the first ad gets only
                            // a following URL and the last only a preceding one. A later match
                            // overwrites whichever of these fields it sets.
                            if (i == 0 && lstAdItem.Count > 1)
                                adPostion.LastAdUrl = string.IsNullOrEmpty(lstAdItem[i + 1].u) ? lstAdItem[i + 1].cu : lstAdItem[i + 1].u;
                            else if (i > 0)
                            {
                                adPostion.PreAdUrl = string.IsNullOrEmpty(lstAdItem[i - 1].u) ? lstAdItem[i - 1].cu : lstAdItem[i - 1].u;
                                if (lstAdItem.Count - 1 > i) adPostion.LastAdUrl = string.IsNullOrEmpty(lstAdItem[i + 1].u) ? lstAdItem[i + 1].cu : lstAdItem[i + 1].u;
                            }
                            // Ends the search of this group's URLs once one matches; the other
                            // groups are still tested against the same ad.
                            break;
                        }
                    }
                }
            }
            return adPostion;
        }

        /// <summary>
        ///  获取所匹配 广告的位置 (竞争对手的位置 获取自己的排名)  未考虑 分组相关的 提供给直竞内容的 API
        /// </summary>
        /// <param name="result"></param>
        /// <param name="urls"></param>
        /// <param name="isSecondUrl"></param>
        /// <returns></returns>
        public static MAdPostion GetSogouAdPostion(MPreviewSemAd result, List<string> urls, bool isSecondUrl, List<string> contentRegex, bool isContentRegex, int regexType)
        {
            // A null list yields no position; an empty list still walks the ads, recording the
            // first five URLs and leaving Postion at None.
            if (urls == null) return new MAdPostion { Postion = EPostionType.None, Ranking = 0 };

            List<MPreviewSemAdItem> lstAdItem = new List<MPreviewSemAdItem>();
            int leftcount = 0;
            if (result.left != null)
            {
                lstAdItem.AddRange(result.left);
                leftcount = result.left.Count;
            }
            if (result.leftb != null)
            {
                lstAdItem.AddRange(result.leftb);
                leftcount += result.leftb.Count;
            }

            if (result.right != null)
                lstAdItem.AddRange(result.right);


            return GetPostion(lstAdItem, urls, isSecondUrl, leftcount, contentRegex, isContentRegex, regexType);
        }

        static MAdPostion GetPostion(List<MPreviewSemAdItem> lstAdItem, List<string> urls, bool isSecondUrl, int leftcount, List<string> contentRegex, bool isContentRegex, int regexType)
        {
            bool rivalIsExist = false;

            //全部广告右侧 还是 左侧 右侧加1 左侧是左侧排名
            int rightRanking = 0;
            int leftRanking = 0;

            MAdPostion adPostion = new MAdPostion { Postion = EPostionType.None };

            // An empty ad list returns None with no ad URLs filled in.
            if (0 == lstAdItem.Count) return adPostion;

            // The loop runs past the first match so the first five ad URLs are recorded; only
            // matching and rank counting stop.
            for (int i = 0; i < lstAdItem.Count;)
            {
                MPreviewSemAdItem adItem = lstAdItem[i];
                //0~4  获取前五  判断是为一级还是二级
                if (i <= 4) SetAdLink(i, adItem, ref adPostion);

                // After the first match the counters stop advancing, so Ranking stays the match's
                // rank within its block.
                if (rivalIsExist)
                {
                    //对所有排前5的 进行了清算                    
                    i++;
                    continue;
                }

                //排名
                if (i < leftcount)
                    rightRanking++;  //广告左侧
                else
                    leftRanking++;  //右侧

                // URLs are tried in list order; the first one that matches the ad, and passes the
                // content filter when it is enabled, becomes BidUrl.
                foreach (var item in urls)
                {
                    if (IsMatch(adItem.u, item, isSecondUrl) || CompareUrlEqual(adItem.cu, item, isSecondUrl))
                    {
                        if (isContentRegex && !IsMatchContentRegex(adItem.hd, adItem.ds, regexType, contentRegex)) continue;

                        rivalIsExist = true;
                        adPostion.BidUrl = item;

                        if (i < leftcount)
                        {
                            adPostion.Postion = EPostionType.AthwartLeft;
                            adPostion.Ranking = rightRanking;
                        }
                        else
                        {
                            adPostion.Postion = EPostionType.AthwartLeft_B;
                            adPostion.Ranking = leftRanking;
                        }

                        // Neighbour URLs come from the ads just before and after the match,
                        // preferring u and falling back to cu.
                        if (i == 0 && lstAdItem.Count > 1)
                            adPostion.LastAdUrl = string.IsNullOrEmpty(lstAdItem[i + 1].u) ? lstAdItem[i + 1].cu : lstAdItem[i + 1].u;
                        else if (i > 0)
                        {
                            adPostion.PreAdUrl = string.IsNullOrEmpty(lstAdItem[i - 1].u) ? lstAdItem[i - 1].cu : lstAdItem[i - 1].u;
                            if (lstAdItem.Count - 1 > i) adPostion.LastAdUrl = string.IsNullOrEmpty(lstAdItem[i + 1].u) ? lstAdItem[i + 1].cu : lstAdItem[i + 1].u;
                        }

                        break;
                    }
                }
                i++;
            }
            return adPostion;
        }

        /// <summary>
        /// Stores the ad's u, or cu when u is empty, in the slot for indexes 0 to 4; any other
        /// index changes nothing.
        /// </summary>
        static void SetAdLink(int index, MPreviewSemAdItem adItem, ref MAdPostion adPostion)
        {
            if (index == 0)
                adPostion.FirstAdUrl = string.IsNullOrEmpty(adItem.u) ? adItem.cu : adItem.u;
            if (index == 1)
                adPostion.SecAdUrl = string.IsNullOrEmpty(adItem.u) ? adItem.cu : adItem.u;
            if (index == 2)
                adPostion.ThdAdUrl = string.IsNullOrEmpty(adItem.u) ? adItem.cu : adItem.u;
            if (index == 3)
                adPostion.FourAdUrl = string.IsNullOrEmpty(adItem.u) ? adItem.cu : adItem.u;
            if (index == 4)
                adPostion.FifAdUrl = string.IsNullOrEmpty(adItem.u) ? adItem.cu : adItem.u;
        }
    }
}
