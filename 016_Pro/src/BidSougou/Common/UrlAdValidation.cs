/*
 * Derives host names from ad URLs. GetBaiduShowUrl chooses which host to display by comparing a
 * visit URL with a show URL. GetBaiduKBModeAwsHttpTreeKey reduces a URL to one short label used as
 * a tree key. GetBaiduHostUrl, used by the first, returns the main part of a host and reports its
 * first label through an out value. Parse failures are logged and give an empty string instead of
 * an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Pro.BidSogou.Common
{
    public class UrlAdValidation
    {
        /// <summary>
        /// 获取HOST
        /// </summary>
        /// <param name="url"></param>
        /// <param name="isKeepSecound"></param>
        /// <returns></returns>
        public static string GetHostUrl(string url, bool isKeepSecound)
        {
            return Pro.Bidding.Common.UrlValidationBase.GetHostUrl(url, isKeepSecound);
        }
        public static string GetBaiduShowUrl(string ideavisiturl, string ideashowurl)
        {
            try
            {
                // A scheme is prepended when missing so Uri can parse the text; a null argument
                // throws here and lands in the catch, giving an empty result.
                if (!ideavisiturl.StartsWith("http://") && !ideavisiturl.StartsWith("https://"))
                    ideavisiturl = "http://" + ideavisiturl;
                if (!ideashowurl.StartsWith("http://") && !ideashowurl.StartsWith("https://"))
                    ideashowurl = "http://" + ideashowurl;
                string visiturldomain = new Uri(ideavisiturl).Host;
                string showurldomain = new Uri(ideashowurl).Host;
                string visiturl, showurl;
                // Each call returns the host's main domain plus, through the out value, its first
                // label, which the branches below compare.
                string visithost = GetBaiduHostUrl(visiturldomain, out visiturl);
                string showhost = GetBaiduHostUrl(showurldomain, out showurl);
                //如果不是同一级域名，以展现域名为准
                if (visithost != showhost)
                {
                    return showurldomain;
                }
                else if (visithost == showhost)
                {
                    if (visiturl.Length > 7)
                    {
                        visiturl = "www.";
                    }
                    //两者互等，以展现域名为准
                    if (visiturl == showurl) return showurldomain;
                    //如果百度不以www开头则返回www域名
                    if (!Regex.IsMatch(visiturl, @"^(?<pre>http(s)*://)[^.]*(?<main>[.]*)(?<aff>/[^./]*){0,2}(?<target>[^?=]*)(?<params>[?][^=]*){0,1}$"))
                    {
                        return "www." + showurldomain.Substring(showurl.Length).TrimStart('.');
                    }
                }
                //百度二级域名用百度
                if (showurl != string.Empty)
                    return showurldomain.Replace(showurl, visiturl);
                return showurldomain;
            }
            catch (System.Exception err)
            {
                BidSogouLog.BidSogou.Print.Error("baiduurl:" + ideavisiturl + ",showurl" + ideashowurl, err);
                return string.Empty;
            }
        }
        /// <summary>
        /// 获取百度域名
        /// </summary>
        /// <returns></returns>
        private static string GetBaiduHostUrl(string host, out string yuming)
        {
            yuming = string.Empty;
            List<string> mains = new List<string>("com|cn|org|cc|edu|gov|mobi|info|tv|me".Split('|'));
            string[] arr = host.Split(ConstBidDef.DomainSplit.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (arr != null && arr.Length > 0)
                yuming = arr[0];
            if (arr.Length > 2)
            {
                int lastIndex = host.LastIndexOf('.');
                int preLastIndex = host.Substring(0, lastIndex).LastIndexOf('.');
                // domain keeps its leading dot, e.g. ".a.com"; its first label is checked against
                // mains, and if it is not listed this branch returns the last two labels.
                string domain = host.Substring(preLastIndex);
                if (!mains.Contains(domain.Split('.')[1]))
                {
                    return domain.TrimStart('.');
                }
                else
                {
                    if (arr.Length > 3)
                    {
                        return host.Substring(host.Substring(0, preLastIndex).LastIndexOf('.'));
                    }
                    else
                    {
                        return host.TrimStart('.');
                    }
                }
            }
            else if (arr.Length == 2)
            {
                // With two pieces the host is already the main domain, so no first label is
                // reported; fewer pieces give an empty domain.
                yuming = string.Empty;
                return host.TrimStart('.');
            }
            else
                return string.Empty;
        }
        /// <summary>
        /// 获取百度关键词营销最终页的db树键
        /// </summary>
        /// <param name="url"></param>
        internal static string GetBaiduKBModeAwsHttpTreeKey(string url)
        {
            string murl = url;
            if (string.IsNullOrEmpty(murl)) return string.Empty;
            string keyword = string.Empty;
            murl = murl.ToLower();
            // Contains rather than StartsWith, so a scheme anywhere in the text suppresses the
            // prefix.
            if (!murl.Contains("http://") && !murl.Contains("https://"))
                murl = "http://" + murl;
            Uri uri;
            try
            {
                uri = new Uri(murl);
                keyword = uri.Host;
            }
            catch (System.Exception err)
            {
                BidSogouLog.BidSogou.Print.Error("百度点击URL必须是http://www.baidu.com/u1.html", err);
                return string.Empty;
            }

            string[] ignorewords = new string[] { 
                "www.", "3g.", "m.", "wap.", "mobile.", "3gw.", 
                "3gmail.", "3gs.", "3gwap.", "52hutu.", "8ren8.", 
                "asia.", "baby.", 
                "baiditusou.", "blog.", 
                "bullog.", "cc.", 
                "cf.", "ch.", "chabe.", 
                "china.", "civ.", 
                "cnd.", "coc.", "cool.", "cq.", "digitaling.", 
                "dyskj.", "f.", "f5.", "forum.", "fw.", "fx.", "game.", 
                "gd.", "gg.", "gp.", "hw.", "iphonehao.", "jb.", 
                "job.", "k.", "km.", "kk.", "ks.", "ldd.", "leis.", "letwt.", 
                "lib.", "lol.", "looyu.", "ls.", "luysp.", "m5.", "manu.", "mf.", 
                "mqwjy.", "news.", "online.", "osw.", "paopao.", "p0.", "pl.", 
                "px.", "qh.", "qpj.", "qt.", "qz.", "r1.", "rs.", "ry.", "s1.", 
                "sc1.", "shen.", "sj.", "smdp.", "stgy.", "sy.", "szyz.", 
                "taofen5.", "tj.", "tour.", "tp.", "u.", "v.", "wlcb.", 
                "v128.", "wmt1.", "wx.", "wyx.", "xtg.", "y1.", "ym1.", 
                "youzi5.", "ytdj88.", "ytfg.", "ytvc99.", "ytwlw.", 
                "ytzlq.", "yt51.", "z.", "zh.", "blog."};
            foreach (string str in ignorewords)
            {
                // The first listed entry found anywhere in the host, not just at its start, is
                // removed wherever it occurs, and no later entries are tried.
                if (keyword.IndexOf(str) != -1)
                {
                    keyword = keyword.Replace(str, string.Empty);
                    break;
                }
            }
            // The last label is dropped and the last remaining one kept: m.x.abc.cn loses m. to
            // give x.abc.cn, then x.abc, then abc.
            int i = keyword.LastIndexOf(".");
            if (i != -1) keyword = keyword.Substring(0, i);
            i = keyword.LastIndexOf(".");
            keyword = keyword.Substring(i + 1);
            // Labels over 36 characters keep only their last 36.
            if (keyword.Length > 36)
                keyword = keyword.Substring(keyword.Length - 36);
            return keyword;
        }
    }
}
