using Pro.BidSogou.BidManager.Enum;

namespace Pro.BidSogou.Platform
{
    public partial class HtmlParsingPC
    {
        /// <summary>
        /// 预览页说明登录是否还有效（IsVaildOfLogin）。
        /// </summary>
        internal static AccountState CheckLoginStatus(string username, string html)
        {
            return IsVaildOfLogin(username, html);
        }
    }
}
