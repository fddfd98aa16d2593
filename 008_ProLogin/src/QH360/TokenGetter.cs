using System;
using System.Net;
using System.Text;
using Pro.Common;
using MyHttpWebRequest = Pro.PromotePlatformSogou.MyHttpWebRequest;

namespace Pro.Login.QH360
{
    /// <summary>
    /// 获取token值的类
    /// </summary>
    class TokenGetter : ILoginState
    {
        /// <summary>
        /// 获取token
        /// </summary>
        /// <param name="context">登录窗口上下文</param>
        public void Login(LoginContext context)
        {
            // The random number goes into "rand" so that each token request has a different URL.
            Random rd = new Random();

            //获取请求主机
            string host = "https://login.360.cn";

            //获取请求地址
            string requestUrl = host
                + "/?o=sso&m=getToken"
                + "&func=QHPass.loginUtils.tokenCallback"
                + "&userName="
                + System.Web.HttpUtility.UrlEncode(context.UserName)
                + "&rand="
                + rd.NextDouble().ToString();

            // 获取状态响应码
            HttpStatusCode status = HttpStatusCode.NotFound;

            using (HttpWebResponse resp = MyHttpWebRequest.GetHttpWebResponse(context.Cookies, requestUrl, "GET", null))
            {
                status = resp.StatusCode;

                // The cookies are added to the existing collection, so context.Cookies must not be
                // null here.
                context.Cookies.Add(resp.Cookies);

                using (System.IO.StreamReader sr = new System.IO.StreamReader(resp.GetResponseStream(), System.Text.Encoding.UTF8))
                {
                    string result = sr.ReadToEnd();

                    // The body wraps a JSON object in a callback. The text from the first '{' to
                    // the first '}' is parsed, which assumes the object has no nested braces.
                    TokenResult resObj = MyJson.Deserialize<TokenResult>(result.Substring(result.IndexOf('{'), result.IndexOf('}') - result.IndexOf('{') + 1));
                    context.Token = resObj.token;


                }

            }

            // Both a token and an OK status are needed to move on. Otherwise State is unchanged
            // and Request runs this step again.
            if (context.Token != null && status == HttpStatusCode.OK)
            {
                context.State = new LoginInfoAdmitter();
            }
            context.Request();


        }

    }
}
