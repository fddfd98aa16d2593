using System.Net;

namespace Pro.PromotePlatformSogou
{
    /// <summary>
    /// 一次搜狗推广平台（网页）登录或查询的上下文：账户、登录后拿到的 Cookie、状态，以及最后一次请求
    /// 跳转到的地址和返回的页面。
    /// </summary>
    public class LoginContext
    {
        public LogonState State { get; set; }

        public CookieCollection Cookies { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// 最后一次请求实际到达的地址（跳转之后）。
        /// </summary>
        public string Location { get; set; }

        public string HtmlContent { get; set; }
    }
}
