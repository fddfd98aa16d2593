/*
 * Holds the fixed web addresses the platform code uses to sign in and to send requests after
 * sign-in. They are grouped as host names, login steps, post-login request endpoints, search pages
 * and preview pages. All are compile-time constants, so callers get their values built in when
 * compiled. Several are format strings with {0} or {1} placeholders, or end in an open query
 * parameter that callers fill in.
 */
using System;

namespace Pro.PlatformBaidu
{
    /*这是平台地址引用配置器--编辑设置*/

    /// <summary>
    /// 字典：URL
    /// </summary>
    public static class DicURLSetting
    {
        /// <summary>
        /// 获取百度顶级域名
        /// </summary>
        public const String BaiduFengchaoHost = "http://fengchao.baidu.com";
        /// <summary>
        /// Host is the https sign-in server, while BaiduFengchaoHost above uses plain http.
        /// </summary>
        public const String Host = "https://cas.baidu.com";
        /// <summary>
        /// 登录所需URL集合
        /// </summary>
        public const String BaiduLogOnUrl = "https://cas.baidu.com/?tpl=www2";
        /// <summary>
        /// Both image-code addresses end in an empty key= parameter, so the caller must append the
        /// key value. The New variant also fixes appid to 3 and uses action image2.
        /// </summary>
        public const String BaiduLogOnImageVCodeUrl = "https://cas.baidu.com/?action=image&key=";
        public const String BaiduLogOnImageVCodeUrlNew = "https://cas.baidu.com/?action=image2&appid=3&key=";
        public const String BaiduLogOnPostUrl = "https://cas.baidu.com/?action=login";
        /// <summary>
        /// The fromu value here is already percent-encoded; encoding it again would double-escape
        /// the % signs.
        /// </summary>
        public const String BaiduLogOnErrorUrl = "https://cas.baidu.com/?tpl=www2&fromu=http%3A%2F%2Ffengchao.baidu.com%2Fmain.html";
        public const String BaiduLogonCastkReferUrl = "http://cas.baidu.com/?tpl=www2&fromu=http%3A%2F%2Fwww2.baidu.com%2F";
        public const String BaiduLogonBaseInfoReferUrl = "http://fengchao.baidu.com/nirvana/request.ajax?path=vega/GET/basicInfo";
        /// <summary>
        /// This is a verbatim format string whose {0} takes the castk value; string.Format with
        /// "abc" ends the address in castk=abc.
        /// </summary>
        public const String BaiduLogonCastkRequestUrl = @"http://www2.baidu.com/?castk={0}";

        public const String RequestPostUrl = "http://fengchao.baidu.com/nirvana/request.ajax";
        /// <summary>
        /// Both referer prefixes end in userid=, so the caller appends the user id straight after
        /// them.
        /// </summary>
        public const String RefererUrl = "http://fengchao.baidu.com/nirvana/nirvana.html?userid=";
        public const String RefererHomeUrl = "http://tuiguang.baidu.com/home.html?userid=";

        /// <summary>
        /// 登录之后URL集合
        /// </summary>
        public const String RequestHomeUrl = "http://fengchao.baidu.com/request.ajax";
        /// <summary>
        /// Unlike RequestHomeUrl, the balance and live addresses already carry their path query
        /// parameter.
        /// </summary>
        public const String RequestBalanceUrl = "http://fengchao.baidu.com/request.ajax?path=GET/user/balance";
        public const String RequestGetLiveUrl = "http://fengchao.baidu.com/nirvana/request.ajax?path=live/GET/Live";
        /// <summary>
        /// 平台搜索地址：PC与移动
        /// 移动为：http://www.baidu.com/from=844b/s?
        /// </summary>
        public const String RequestGetPCSearchUrl = @"http://www.baidu.com/s?";
        /// <summary>
        /// The mobile search address adds one path segment before s?. Like the PC address, it ends
        /// in ?, so query pairs are appended directly.
        /// </summary>
        public const String RequestGetMBSearchUrl = @"http://www.baidu.com/from=844b/s?";

        /// <summary>
        /// 这是搜索Host头
        /// </summary>
        public const String RequestSearchHostUrl = @"http://www.baidu.com/";

        public const String GetMobileSms = "https://aq.baidu.com/hold/logincheck/smssend";
        /// <summary>
        /// 这里验证完毕之后跳转到www2.baidu.com
        /// http://cas.baidu.com/?action=check&appid=3&u=http%3A%2F%2Fwww2.baidu.com%2F
        /// </summary>
        public const String GetMobileSmsSucess = @"http://cas.baidu.com/?action=check&appid=3&u=http%3A%2F%2Fwww2.baidu.com%2F";


        /// <summary>
        /// {0} is the user id and {1} the t value; the main.do address on the next line takes the
        /// same two arguments.
        /// </summary>
        public const String BaiduLogonCompleteMainUrl = "http://fengchao.baidu.com/nirvana/main.html?userid={0}&t={1}";
        public const String BaiduLogonCompleteMaindoUrl = "http://fengchao.baidu.com/nirvana/main.do?userid={0}&t={1}";
        public const String BaiduLogonfclogimgUrl = "http://fclog.baidu.com/nirvana/log/fclogimg.gif";

        /// <summary>
        /// 这下面是Pzoom相关地址
        /// </summary>
        public const String RequestMiredorPreviewUrl = "http://203.0.113.8/";
    }
}
