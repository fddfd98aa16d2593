using System.Net;
using Pro.Common;
using MyHttpWebRequest = Pro.PromotePlatformSogou.MyHttpWebRequest;

namespace Pro.Login.QH360
{
    /// <summary>
    /// 打开登录主机
    /// </summary>
    public class StartPageOpener : ILoginState
    {

        /// <summary>
        /// 登录账号
        /// </summary>
        /// <param name="context">登录窗口上下文</param>
        public void Login(LoginContext context)
        {
            // The first request only collects the cookies that the following steps send back.
            string requestUrl = "http://e.360.cn";

            HttpStatusCode httpStatusCode = HttpStatusCode.NotFound;

            using (HttpWebResponse resp = MyHttpWebRequest.GetHttpWebResponse(context.Cookies, requestUrl, "GET", null))
            {

                // The cookies are replaced with those returned by this response.
                context.Cookies = resp.Cookies;

                httpStatusCode = resp.StatusCode;

            }

            // Only an OK response moves on to fetching the token.
            if (httpStatusCode == HttpStatusCode.OK)
            {
                // The next step is chosen here and run by the Request call below.
                context.State = new TokenGetter();
            }

            // If the status was not OK, State is unchanged, so this call runs the same step again.
            context.Request();
        }

    }
}
