using System;
using System.IO;
using System.Linq;
using System.Net;
using Pro.Common;
using Pro.PromotePlatformSogou;

namespace Pro.Login.Sogou
{
    /// <summary>
    /// 获取验证码
    /// </summary>
    class ValidateCodeGetter : ILoginState
    {
        /// <summary>
        /// 登录并获取验证码
        /// </summary>
        /// <param name="context">登录窗口上下文</param>
        public void Login(LoginContext context)
        {
            // The captcha is fetched with the start page cookies so that the image matches this
            // session.
            context.ValidateCodeImage = GetValidateCodeImage(context.ValidateCodeUrl, context.Cookies);

            // This step always moves on to posting the login, whatever the captcha download
            // returned.
            context.State = new LoginInfoPoster();

            context.Request();
        }

        /// <summary>
        /// Reads the whole response body into a byte array. The result is empty when the body is
        /// empty.
        /// </summary>
        private byte[] GetValidateCodeImage(String validUrl, CookieCollection cookies)
        {
            byte[] valid = new byte[0];
            using (HttpWebResponse resp = MyHttpWebRequest.GetHttpWebResponse(cookies, validUrl, "GET", null))
            {
                using (Stream respStream = resp.GetResponseStream())
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        // The body is copied in 512-byte chunks until Read returns 0.
                        byte[] byThrow = new byte[512];
                        int intRtn = 0;
                        while ((intRtn = respStream.Read(byThrow, 0, byThrow.Length)) > 0)
                        {
                            stream.Write(byThrow, 0, intRtn);
                        }
                        valid = stream.ToArray();
                    }
                }
            }
            return valid;
        }



    }
}
