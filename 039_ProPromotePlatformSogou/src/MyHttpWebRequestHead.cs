using Pro.Common.HttpRequest;

namespace Pro.PromotePlatformSogou
{
    /// <summary>
    /// 访问搜狗推广平台网页时用的请求头（浏览器的 Accept、语言和 User-Agent）。
    /// </summary>
    public class MyHttpWebRequestHead
    {
        public string Accept { get; private set; }

        public string AcceptLanguage { get; private set; }

        public string UserAgent { get; private set; }

        /// <summary>
        /// 当前使用的请求头；User-Agent 取程序当前选用的电脑浏览器标识。
        /// </summary>
        public static MyHttpWebRequestHead GetHeader
        {
            get
            {
                return new MyHttpWebRequestHead
                {
                    Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8",
                    AcceptLanguage = "zh-CN,zh;q=0.8",
                    UserAgent = RequestHead.PCUserAgent
                };
            }
        }
    }
}
