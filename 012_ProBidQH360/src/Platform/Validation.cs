/*
 * Static text helpers: IsUrl reports whether a string contains something URL-shaped, GetHostUrl
 * reduces an address to its host or to the domain below a known suffix, and NotHtml strips tags
 * and line breaks. Each one absorbs its own failures: IsUrl returns false, GetHostUrl logs and
 * hands back the original input, and NotHtml returns null or empty input as given.
 */
using BidQH360Log = Pro.BidQH360.Common.BidQH360Log.BidQH360;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Pro.BidQH360.Platform
{
    public class Validation
    {
        public Validation()
        {
        }


        /// <summary>
        /// 验证是否是url
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static bool IsUrl(string url)
        {
            try
            {
                bool result = false;
                string pattern = @"((http|ftp|https)://)(([a-zA-Z0-9\._-]+\.[a-zA-Z]{2,6})|([0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}))(:[0-9]{1,4})*(/[a-zA-Z0-9\&%_\./-~-]*)?";
                Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
                result = regex.IsMatch(url);
                return result;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 根据网址 获取域名
        /// </summary>
        /// <param name="url"></param>
        /// <param name="IsKeepSecound">是否保留第二级域名</param>
        /// <returns></returns>
        public static string GetHostUrl(string url,bool IsKeepSecound)
        {

            // The untouched input is what the method returns whenever parsing fails.
            string strHost = url;
            try
            {
                if (string.IsNullOrEmpty(url))
                    return string.Empty;

                string showHosturl = string.Empty;
                url = url.ToLower();
                //百度域名太特殊
                if (!url.Contains("http://") && !url.Contains("https://"))
                    url = "http://" + url;

                Uri uri;

                try
                {
                    uri = new Uri(url);
                    showHosturl = uri.Host;
                    if (IsKeepSecound)
                        return showHosturl;
                }
                catch (Exception ex)
                {
                    BidQH360Log.Print.Error("解析域名异常：" + url, ex);
                    return strHost;
                }



                // Order matters because the scan stops at the first match, so compound suffixes
                // such as ".com.cn" come before ".com" and ".cn", and repeated entries further
                // down never change the result.
                string[] needReplace = new string[]
                {
                    ".com.cn",
                    ".net.cn",
                    ".org.cn",
                    ".co.cn",
                    ".gov.cn",
                    ".china.cn",
                    ".网站",
                    ".添加微信",
                    ".com",
                    ".cn",
                    ".net",
                    ".org",
                    ".中国",
                    ".info",
                    ".asia",
                    ".biz",
                    ".tv",
                    ".me",
                    ".top",
                    ".red",
                    ".wang",
                    ".cc",
                    ".শ",               //网站巴基斯坦
                    ".vn",              //越南
                    ".pk",              //巴基斯坦
                    ".org.cn",
                    ".gov.cn",
                    ".info",
                    ".com",
                    ".com.cn",
                    ".cn",
                    ".cc",
                    ".mobi",
                    ".me",
                    ".co",
                    ".link",
                    ".tk",
                    ".cab",
                    ".in",
                    ".company",
                    ".us",
                    ".xyz",
                    ".work",
                    ".org",
                    ".site",
                    ".club",
                    ".top",
                    ".asia",
                    ".net",
                    ".tw",
                    ".app",
                    ".weebly",
                    ".fit",
                    ".tv",
                    ".wang",
                    ".zone",
                    ".编程网",
                    ".网页",
                    ".在线",
                    ".ml",
                    ".name",
                    ".today",
                    ".red",
                    ".net.in",
                    ".fr",
                    ".net.cn",
                    ".集团",
                    ".网址",
                    ".pro",
                    ".café",
                    ".click",
                    ".unlockscreen",
                    ".cl",
                    ".im",
                    ".goto",
                    ".vc",
                    ".cm",
                    ".app"
                };


                foreach (var str in needReplace)
                {
                    // EndsWith with ignoreCase true and a null culture compares using the current
                    // culture.
                    if (showHosturl.EndsWith(str, true, null))
                    {
                        showHosturl = showHosturl.Substring(0, showHosturl.Length - str.Length);
                        break;
                    }
                }


                int lder = showHosturl.LastIndexOf('.');
                showHosturl = uri.Host.Substring(lder + 1);

                return showHosturl;
            }
            catch (Exception ex)
            {
                BidQH360Log.Print.Error("解析域名异常：" + url, ex);
                return strHost;
            }
        }

        /// <summary>
        /// 不匹配里面的html
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static String NotHtml(String content)
        {
            if (String.IsNullOrEmpty(content))
                return content;

            // Anything from < to the next > is removed, so tags that span lines go too; the
            // replacements after it then drop the listed characters and line breaks, leaving one
            // unbroken line.
            content = Regex.Replace(content, @"(?is)<[^>]+>", "", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            content = content.Replace(" ", "");//&nbsp空格符
            content = content.Replace("\n", "");//换行
            content = content.Replace("\r", "");//换行

            return content;
        }
    }
}
