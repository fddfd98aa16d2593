/*
 * Holds the fixed addresses the client calls: an authentication host for login and security codes,
 * and an advertising host for account and ad preview pages.
 */
namespace AdvertisingClient
{
    internal class EndpointUrls
    {
        internal const string BaseUrl = "http://xuri.p4p.sogou.com";
        internal const string AuthBaseUrl = "https://auth.p4p.sogou.com";
        internal const string LoginUrl = "https://auth.p4p.sogou.com/login";
        /// <summary>
        /// Ends open after t=, so callers append the value themselves.
        /// </summary>
        internal const string SecurityCodeUrl = "https://auth.p4p.sogou.com/getSecurityCode.json?t=";
        internal const string AccountIndexUrl = "http://xuri.p4p.sogou.com/accountindex/initAccIndexPage.action";
        /// <summary>
        /// Placeholders take ad key, province and city, in that order; page stays 1.
        /// </summary>
        internal const string PagePreviewUrlFormat = "http://xuri.p4p.sogou.com/tool/adlive/previewPage.action?adKey={0}&page=1&province={1}&city={2}";
        internal const string MobilePagePreviewUrlFormat = "http://xuri.p4p.sogou.com/tool/adlive/previewMobilePage.action?adKey={0}&page=1&province={1}&city={2}";
        internal const string LoginServiceUrl = "https://auth.p4p.sogou.com/login?service=http://xuri.p4p.sogou.com";
    }
}
