using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Pro.PromotePlatformBaidu
{
    /// <summary>
    /// 解析百度搜索结果页面。推广块是 id 为 300N（上方）、400N（右侧）、500N（正文中）的 div，
    /// N 即名次；块内 h3 为标题，class 含 ec_desc 或 c-abstract 的元素为描述，
    /// class 含 ec_url 或 c-showurl 的元素为显示网址，第一个链接为推广链接。
    /// </summary>
    public static class HtmlParsing
    {
        private static readonly Regex AdBlock = new Regex("<div[^>]*\\bid=\"(?<id>[345]0\\d\\d)\"[^>]*>(?<body>.*?)(?=<div[^>]*\\bid=\"[345]0\\d\\d\"|</body>|$)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Title = new Regex("<h3[^>]*>(?<v>.*?)</h3>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Href = new Regex("<a[^>]*\\bhref=\"(?<v>[^\"]*)\"", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Desc = new Regex("class=\"[^\"]*\\b(ec_desc|c-abstract)\\b[^\"]*\"[^>]*>(?<v>.*?)</(div|span|p)>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex ShowUrl = new Regex("class=\"[^\"]*\\b(ec_url|c-showurl)\\b[^\"]*\"[^>]*>(?<v>.*?)</(span|a|div)>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Tag = new Regex("<[^>]*>", RegexOptions.Singleline);

        private static string Text(Regex regex, string html)
        {
            Match m = regex.Match(html);
            return m.Success ? Tag.Replace(m.Groups["v"].Value, string.Empty).Trim() : string.Empty;
        }

        /// <summary>
        /// 页面上的推广结果
        /// </summary>
        public static SearchResultBean GetSearchResultBean(string keyword, string html)
        {
            SearchResultBean bean = new SearchResultBean() { Keyword = keyword };
            if (string.IsNullOrEmpty(html))
            {
                return bean;
            }
            foreach (Match block in AdBlock.Matches(html))
            {
                string id = block.Groups["id"].Value;
                string body = block.Groups["body"].Value;
                SEMAd ad = new SEMAd()
                {
                    HeadLine = Text(Title, body),
                    Description = Text(Desc, body),
                    DisplayUrl = Text(ShowUrl, body),
                    Adhref = Href.Match(body).Success ? Href.Match(body).Groups["v"].Value : string.Empty,
                    Position = int.Parse(id.Substring(2))
                };
                List<SEMAd> list = id[0] == '3' ? bean.TopAds : id[0] == '4' ? bean.RightAds : bean.InlineAds;
                list.Add(ad);
            }
            return bean;
        }

        /// <summary>
        /// 页面应答的状态：空页为错误，登录页为未登录，频繁请求提示为繁忙
        /// </summary>
        public static BaiduRequestState VerificationReturnHtml(string html, string userName)
        {
            if (string.IsNullOrEmpty(html))
            {
                return BaiduRequestState.Error;
            }
            if (html.Contains("cas.baidu.com/?tpl=") || html.Contains("passport.baidu.com"))
            {
                return BaiduRequestState.UnLogin;
            }
            if (html.Contains("请求过于频繁") || html.Contains("系统繁忙"))
            {
                return BaiduRequestState.Busy;
            }
            return BaiduRequestState.Success;
        }
    }
}
