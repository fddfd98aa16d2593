/*
 * Finds where a site appears in a parsed Shenma search result page, both among the ads and among
 * the organic results. GetShenmaAdPostion tries each candidate URL. For each one it records the
 * organic rank, then scans the ad lists in a fixed order through GetMADPostion. GetMADPostion
 * matches with IsMatch or IsChinaMatch and collects the neighbouring ad URLs through
 * GetAdPreOrLastUrl. GetRivalsShenmaAdPostion runs a looser substring search for a competitor's
 * URL. A miss is reported as EPostionType.OutPutNum with ranking 999.
 */
using Pro.Model.Bidding;
using Pro.ProBiddingAd.Common;
using Pro.PromotePlatformShenma;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Pro.ProBiddingAd.Shenma
{
    public class MyMADPostion
    {
        /// <summary>
        /// 是否可以获取趋势图第二方
        /// </summary>
        /// <returns></returns>
        private static bool IsSecond()
        {
            var filename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pro.ProBiddingAd.Shenma.Settings.xml");
            var doc = new XmlDocument();
            doc.Load(filename);
            var node = doc.SelectSingleNode("/Settings/IsSecond");
            return (node == null) ? false : Convert.ToBoolean(node.InnerText);
        }
        /// <summary>
        /// url是否匹配
        /// </summary>
        /// <param name="displayurl"></param>
        /// <param name="searchurl"></param>
        /// <returns></returns>
        private static bool IsMatch(string displayurl, string searchurl,bool ismobile,bool isSecondUrl)
        {
            if (searchurl.StartsWith("http://"))
            {
                searchurl = searchurl.Substring(7);
            }
            if (searchurl.StartsWith("https://"))
            {
                searchurl = searchurl.Substring(8);
            }
            return UrlAdValidation.GetHostUrl(displayurl, ismobile, isSecondUrl) == searchurl;
        }
        /// <summary>
        /// 国内url是否匹配
        /// </summary>
        /// <param name="chiandisplayurl"></param>
        /// <param name="searchurl"></param>
        /// <returns></returns>
        private static bool IsChinaMatch(string chiandisplayurl, string searchurl)
        {
            // An ad with no Chinese display URL never matches. Otherwise the raw search URL,
            // scheme included, must equal it exactly.
            if (String.IsNullOrEmpty(chiandisplayurl))
            {
                return false;
            }
            return chiandisplayurl==searchurl;
        }

        /// <summary>
        /// 搜索结果查找广告位置
        /// </summary>
        /// <param name="resultHtmlBean"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static MADPostion GetShenmaAdPostion(SearchResultHtmlBean resultHtmlBean, List<string> urls, bool ismobile, bool isSecondUrl)
        {
            if (urls == null)
            {
                // A null URL list gives the not-found result, and no organic rank is set.
                return new MADPostion { Postion = EPostionType.OutPutNum , Ranking = 999 ,PostionDisplay=EPostionDisplayType.OutPutNum};
            }
            // The value 999 means no organic hit. It is shared across all URLs, so a rank found
            // for an earlier URL stays unless a later URL's organic match overwrites it.
            int rankingSEO = 999;
            foreach (var _url in urls)
            {
                // URLs are tried in list order, and the first one with any ad match decides the
                // result; later URLs are not examined. Null or empty URLs are skipped.
                if (string.IsNullOrEmpty(_url) == false)
                {
                    //自然排名
                    if (resultHtmlBean.SearchContent != null)
                    {
                        foreach (var ad in resultHtmlBean.SearchContent)
                        {
                            // Only the first organic result that matches this URL sets the rank.
                            if (IsMatch(ad.DisplayUrl, _url, ismobile, isSecondUrl))
                            {
                                rankingSEO = ad.Position;
                                break;
                            }
                        }
                    }
                    //前置
                    MADPostion _pos = null;
                    // Ad lists are checked in the order top, bottom, inline, right. Top and inline
                    // report Front, while bottom and right report Back. The display type is what
                    // tells a top hit (FirstTop) from an inline one (Front).
                    if (resultHtmlBean.TopAds != null)
                    {
                        _pos = GetMADPostion(resultHtmlBean.TopAds, _url, ismobile, isSecondUrl,  rankingSEO, EPostionType.Front, EPostionDisplayType.FirstTop);
                        if (_pos != null)
                        {
                            return _pos;
                        }
                    }
                    //后置
                    if (resultHtmlBean.BottomAds != null)
                    {
                        _pos = GetMADPostion(resultHtmlBean.BottomAds, _url, ismobile, isSecondUrl,  rankingSEO, EPostionType.Back, EPostionDisplayType.Back);
                        if (_pos != null)
                        {
                            return _pos;
                        }
                    }
                    //前置
                    if (resultHtmlBean.InlineAds != null)
                    {
                        _pos = GetMADPostion(resultHtmlBean.InlineAds, _url, ismobile, isSecondUrl,  rankingSEO, EPostionType.Front, EPostionDisplayType.Front);
                        if (_pos != null)
                        {
                            return _pos;
                        }
                    }
                    //右侧
                    //后置
                    if (resultHtmlBean.RightAds != null)
                    {
                        _pos = GetMADPostion(resultHtmlBean.RightAds, _url, ismobile, isSecondUrl,  rankingSEO, EPostionType.Back, EPostionDisplayType.Back);
                        if (_pos != null)
                        {
                            return _pos;
                        }
                    }
                }
            }
            //到这里没有找到
            return new MADPostion { Postion = EPostionType.OutPutNum, Ranking = 999 ,RankingSEO=rankingSEO,PostionDisplay=EPostionDisplayType.OutPutNum};
        }
        /// <param name="_url"></param>
        /// <param name="rankingSEO"></param>
        /// <param name="postionType"></param>
        /// <param name="displayType"></param>
        /// <returns></returns>
        private static MADPostion GetMADPostion(List<SEMAd> semAdList, string _url, bool ismobile, bool isSecondUrl, int rankingSEO, EPostionType postionType, EPostionDisplayType displayType)
        {
            // Scans the list in order and returns the first ad whose display URL matches, either
            // by host or by Chinese display URL; both tests build the same result. A null return
            // means no ad in this list matched, which tells the caller to move on to the next
            // list.
            for (int i = 0; i < semAdList.Count; i++)
            {
                var ad = semAdList[i];
                if (IsMatch(ad.DisplayUrl, _url, ismobile, isSecondUrl))
                {                    
                    string BidAdurl, prevAdurl, nextAdurl;
                    GetAdPreOrLastUrl(semAdList, i, out BidAdurl, out prevAdurl, out nextAdurl);
                    return new MADPostion { Postion = postionType, Ranking = ad.Position, RankingSEO = rankingSEO, BidUrl = BidAdurl, PreAdUrl = prevAdurl, LastAdUrl = nextAdurl, PostionDisplay = displayType };
                }
                if (IsChinaMatch(ad.ChinaDisplayUrl, _url))
                {
                    string BidAdurl, prevAdurl, nextAdurl;
                    GetAdPreOrLastUrl(semAdList, i, out BidAdurl, out prevAdurl, out nextAdurl);
                    return new MADPostion { Postion = postionType, Ranking = ad.Position, RankingSEO = rankingSEO, BidUrl = BidAdurl, PreAdUrl = prevAdurl, LastAdUrl = nextAdurl, PostionDisplay = displayType };
                }
            }
            return null;
        }
        /// <summary>
        /// 获取预算URL和上一条和下一条URl
        /// </summary>
        /// <param name="curAdList"></param>
        /// <param name="curIndex"></param>
        /// <param name="bidAdUrl"></param>
        /// <param name="preAdUrl"></param>
        /// <param name="lastAdUrl"></param>
        private static void GetAdPreOrLastUrl(List<SEMAd> curAdList, int curIndex, out string bidAdUrl, out string preAdUrl, out string lastAdUrl)
        {
            // The neighbour URLs stay empty at the ends of the list. With three ads, index 0 gets
            // only a next URL (from index 1), index 2 gets only a previous one (from index 1), and
            // index 1 gets both. A single ad gets neither.
            bidAdUrl = curAdList[curIndex].DisplayUrl;
            preAdUrl = string.Empty;
            lastAdUrl = string.Empty;
            if (curIndex == 0)
            {
                if ((curIndex + 1) < curAdList.Count)
                {
                    lastAdUrl = curAdList[curIndex + 1].DisplayUrl;
                }
            }
            else if (curIndex == (curAdList.Count - 1))
            {
                if ((curIndex - 1) >= 0)
                {
                    preAdUrl = curAdList[curIndex - 1].DisplayUrl;
                }
            }
            else
            {
                preAdUrl = curAdList[curIndex - 1].DisplayUrl;
                lastAdUrl = curAdList[curIndex + 1].DisplayUrl;
            }
        }


        /// <summary>
        /// 查找对手搜索排名信息
        /// </summary>
        /// <param name="resultHtmlBean"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        internal static MADPostion GetRivalsShenmaAdPostion(SearchResultHtmlBean resultHtmlBean, string url)
        {
            // With no rival URL, the result is not found with ranking 999 and no organic rank.
            if (string.IsNullOrEmpty(url))
            {
                return new MADPostion { Postion = EPostionType.OutPutNum, Ranking = 999 };
            }            
            // The rival URL is first converted by UrlAdValidation.GetShenmaShowUrl. After that,
            // any ad whose display URL contains it counts as a match, which is a substring test
            // rather than the exact host comparison used for the site's own ads.
            url = UrlAdValidation.GetShenmaShowUrl(url);
            //前置
            if (resultHtmlBean.TopAds != null)
            {
                foreach (var ad in resultHtmlBean.TopAds)
                {
                    if (ad.DisplayUrl.IndexOf(url)!=-1)
                    {
                        return new MADPostion { Postion = EPostionType.Front, Ranking = ad.Position };
                    }
                }
            }
            //前置
            if (resultHtmlBean.InlineAds != null)
            {
                foreach (var ad in resultHtmlBean.InlineAds)
                {
                    if (ad.DisplayUrl.IndexOf(url) != -1)
                    {
                        return new MADPostion { Postion = EPostionType.Front, Ranking = ad.Position };
                    }
                }
            }
           
            //右侧
            //后置
            if (resultHtmlBean.RightAds != null)
            {
                foreach (var ad in resultHtmlBean.RightAds)
                {
                    if (ad.DisplayUrl.IndexOf(url) != -1)
                    {
                        return new MADPostion { Postion = EPostionType.Back, Ranking = ad.Position };
                    }
                }
            }
            return new MADPostion { Postion = EPostionType.OutPutNum, Ranking = 999 };
        }
    }
}
