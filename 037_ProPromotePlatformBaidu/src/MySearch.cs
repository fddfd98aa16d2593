using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using Pro.PlatformBaidu;
using RequestResult = Pro.ProBiddingAd.Common.RequestResult;

namespace Pro.PromotePlatformBaidu
{
    /// <summary>
    /// 取百度搜索页面
    /// </summary>
    public static class MySearch
    {
        /// <summary>
        /// PC 端搜索页面
        /// </summary>
        public static RequestResult SearchHtmlPc(string word)
        {
            return Get(DicURLSetting.RequestGetPCSearchUrl + "wd=" + HttpUtility.UrlEncode(word) + "&ie=utf-8");
        }

        internal static RequestResult Get(string url)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                request.Timeout = 1000 * 60;
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    return new RequestResult() { State = WebExceptionStatus.Success, Html = reader.ReadToEnd() };
                }
            }
            catch (WebException ex)
            {
                return new RequestResult() { State = ex.Status == WebExceptionStatus.Success ? WebExceptionStatus.UnknownError : ex.Status };
            }
        }
    }
}
