/*
 * Locates a target site on a captured search result page and returns a MADPostion with the
 * placement type and rank. FindPositionByUrls tries each URL in turn and records the organic rank
 * along the way. It returns at the first paid-ad match, checking top, then inline, then right ads.
 * FindPositionByUrl first reduces one URL with UrlAdValidation.GetMatchDomain and checks only paid
 * ads. When nothing matches, both return NotShow with rank 999.
 */
using Pro.Model.Bidding;
using Pro.ProBiddingAd.QH360;
using Pro.PromotePlatformQH360;
using System.Collections.Generic;

namespace AdRanking
{
    /// <summary>
    /// 抓取数据中是否包含指定Urls
    /// </summary>
    internal class AdPositionFinder
    {
        internal static MADPostion FindPositionByUrls(SearchResultBean c, List<string> urls)
        {

            // A null list returns NotShow without setting RankingSEO.
            if (urls == null )
            {
                return new MADPostion { Postion = EPostionType.NotShow, Ranking = 999 };
            }
            // The 999 sentinel is shared across all URLs, so a later URL's organic hit overwrites
            // an earlier one. For example, with urls ["a.com","b.com"], a.com organic at 3 and
            // b.com organic at 5 and no ads, the result is RankingSEO 5.
            int rankingSEO = 999;
            foreach (string url in urls)
            {
                // Null or empty entries are skipped, because an empty string would match every
                // DisplayUrl through IndexOf.
                if (!string.IsNullOrEmpty(url))
                {
                    // 有机
                    if (c.SearchContent != null)
                    {
                        foreach (SEOAd seo in c.SearchContent)
                        {
                            if (seo.DisplayUrl.IndexOf(url) != -1)
                            {
                                rankingSEO = seo.Position;
                                // Only the first organic hit for this URL counts, but the outer
                                // loop still goes on to the ad lists.
                                break;
                            }
                        }
                    }
                    // 顶部竞价
                    if (c.TopAds != null)
                    {
                        foreach (SEMAd top in c.TopAds)
                        {
                            if (top.DisplayUrl.IndexOf(url) != -1)
                            {
                                // Returning here stops the search, so RankingSEO reflects only the
                                // URLs examined up to this one.
                                return new MADPostion { Postion = EPostionType.Top, Ranking = top.Position,RankingSEO=rankingSEO };
                            }
                        }
                    }
                    //有机中竞价广告
                    if (c.InlineAds != null)
                    {
                        foreach (SEMAd inline in c.InlineAds)
                        {
                            if (inline.DisplayUrl.IndexOf(url) != -1)
                            {
                                // Inline ads are reported with the Top placement type.
                                return new MADPostion { Postion = EPostionType.Top, Ranking = inline.Position, RankingSEO = rankingSEO };
                            }
                        }
                    }
                    // 右侧竞价
                    if (c.RightAds != null)
                    {
                        foreach (SEMAd right in c.RightAds)
                        {
                            if (right.DisplayUrl.IndexOf(url) != -1)
                            {
                                return new MADPostion { Postion = EPostionType.Right, Ranking = right.Position,RankingSEO=rankingSEO };
                            }
                        }
                    }
                }
            }

            // No paid match for any URL, but the organic rank found, if any, is still reported.
            return new MADPostion { Postion = EPostionType.NotShow, Ranking = 999,RankingSEO=rankingSEO };
        }

        internal static MADPostion FindPositionByUrl(SearchResultBean c, string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return new MADPostion { Postion = EPostionType.NotShow, Ranking = 999 };
            }
            // The matching uses the reduced domain string from GetMatchDomain, not the raw URL.
            url = UrlAdValidation.GetMatchDomain(url);
            // 顶部竞价
            if (c.TopAds != null)
            {
                foreach (SEMAd top in c.TopAds)
                {
                    if (top.DisplayUrl.IndexOf(url) != -1)
                    {
                        return new MADPostion { Postion = EPostionType.Top, Ranking = top.Position };
                    }
                }
            }
            // Inline ads are checked only after every top ad has failed to match.
            if (c.InlineAds != null)
            {
                foreach (SEMAd inLine in c.InlineAds)
                {
                    if (inLine.DisplayUrl.IndexOf(url) != -1)
                    {
                        return new MADPostion { Postion = EPostionType.Top, Ranking = inLine.Position };
                    }
                }
            }
            // 右侧竞价
            if (c.RightAds != null)
            {
                foreach (SEMAd right in c.RightAds)
                {
                    if (right.DisplayUrl.IndexOf(url) != -1)
                    {
                        return new MADPostion { Postion = EPostionType.Right, Ranking = right.Position };
                    }
                }
            }

            // Organic results are never examined here, so RankingSEO is left unset.
            return new MADPostion { Postion = EPostionType.NotShow, Ranking = 999 };
        }
    }
}
