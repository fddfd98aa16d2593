using System;
using System.Collections.Generic;
using Pro.Model.Bidding;

namespace Pro.PromotePlatformSogou
{
    /// <summary>
    /// 在解析好的搜狗搜索结果页里找自己的广告：按显示网址（或链接）匹配给出的网址，得出所在区域与名次。
    /// 左栏（顶部广告接着底部广告）记为 Left、名次连续往下数，右栏记为 Right；手机版只有左栏。没有匹配时
    /// Postion 为 None、Ranking 为 0。
    /// </summary>
    public static class PostionAdOperator
    {
        public static MADPostion GetSogouAdPostion(SearchResultHtmlBean result, List<string> ideaUrls)
        {
            return Find(result, ideaUrls, true);
        }

        public static MADPostion GetSogouAdPostionMobile(SearchResultHtmlBean result, List<string> ideaUrls)
        {
            return Find(result, ideaUrls, false);
        }

        private static MADPostion Find(SearchResultHtmlBean result, List<string> ideaUrls, bool withRight)
        {
            MADPostion postion = new MADPostion { Postion = EPostionType.None, Ranking = 0 };
            if (result == null || ideaUrls == null || ideaUrls.Count == 0) return postion;

            if (Match(result.TopAds, ideaUrls, EPostionType.Left, 0, postion)) return postion;
            int topCount = result.TopAds == null ? 0 : result.TopAds.Count;
            if (Match(result.BottomAds, ideaUrls, EPostionType.Left, topCount, postion)) return postion;
            if (withRight && Match(result.RightAds, ideaUrls, EPostionType.Right, 0, postion)) return postion;
            return postion;
        }

        private static bool Match(List<SEMAd> ads, List<string> ideaUrls, EPostionType area, int before, MADPostion postion)
        {
            if (ads == null) return false;
            for (int i = 0; i < ads.Count; i++)
            {
                foreach (string url in ideaUrls)
                {
                    if (SameSite(ads[i].Adcite, url) || SameSite(ads[i].Adhref, url))
                    {
                        postion.Postion = area;
                        postion.Ranking = before + i + 1;
                        postion.BidUrl = url;
                        if (i > 0) postion.PreAdUrl = ads[i - 1].Adcite;
                        if (i + 1 < ads.Count) postion.LastAdUrl = ads[i + 1].Adcite;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 两个网址的主机名相同（不计协议、www. 和路径，不分大小写）。
        /// </summary>
        private static bool SameSite(string shown, string url)
        {
            string a = Host(shown), b = Host(url);
            return a.Length > 0 && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static string Host(string url)
        {
            if (string.IsNullOrWhiteSpace(url)) return string.Empty;
            string s = url.Trim();
            int scheme = s.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0) s = s.Substring(scheme + 3);
            int cut = s.IndexOfAny(new[] { '/', '?', '#', ' ' });
            if (cut >= 0) s = s.Substring(0, cut);
            if (s.StartsWith("www.", StringComparison.OrdinalIgnoreCase)) s = s.Substring(4);
            return s;
        }
    }
}
