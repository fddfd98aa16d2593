using System;
using System.Linq;
using System.Net;
using Pro.Common;
using MyHttpWebRequest = Pro.PromotePlatformSogou.MyHttpWebRequest;

namespace Pro.Login.QH360
{
    /// <summary>
    /// 登录360推广后台
    /// </summary>
    class LoginInfoAdmitter : ILoginState
    {
        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="context">登录窗口上下文</param>
        public void Login(LoginContext context)
        {
            // 获取登录账号登录主机
            String host = "https://login.360.cn";

            // 获取登录请求url
            String requestUrl = host
                + "/?o=sso&m=login&from=pcw_adsystem&rtype=data"
                + "&func=QHPass.loginUtils.loginCallback"
                + "&userName="
                + System.Web.HttpUtility.UrlEncode(context.UserName)
                + "&pwdmethod=1&isKeepAlive=1"
                + "&token=" + context.Token
                + "&captFlag=1&captId=i360&captCode="
                + System.Web.HttpUtility.UrlEncode(context.ValidateCode)
                + "&lm=0&validatelm=1&password="
                + MyEncryptor.MD5Encrypt(context.Password)
                + "&r=" + this.GetTime().ToString();

            // 设置请求url响应结果为html
            using (HttpWebResponse resp = MyHttpWebRequest.GetHttpWebResponse(context.Cookies, requestUrl, "GET", null))
            {

                // 获取响应http状态码
                HttpStatusCode status = resp.StatusCode;

                // The cookies are replaced with those of this response rather than merged.
                context.Cookies = resp.Cookies;

            }

        }

        /// <summary>
        /// 获取从“1970年1月1日”开始到现在的毫秒数，即请求地址最后面的参数"r"
        /// </summary>
        /// <returns></returns>
        private Int64 GetTime()
        {

            // Milliseconds since 1970-01-01 UTC, used as the "r" value in the login URL.
            Int64 calculateTime = 0;

            // 获取“1970年1月1日”

            var oriTime = new DateTime(1970, 1, 1);

            // The current time is converted to UTC before subtracting, so the result does not
            // depend on the local time zone.
            var toTime = DateTime.Now.ToUniversalTime() - oriTime;

            // Adding 0.5 before the cast rounds to the nearest millisecond instead of truncating,
            // e.g. 1.6 becomes 2.
            calculateTime = (Int64)(toTime.TotalMilliseconds + 0.5);

            return calculateTime;


        }

    }
}
