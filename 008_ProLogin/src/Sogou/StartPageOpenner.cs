using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Pro.Common;
using System.Text.RegularExpressions;
using Pro.PromotePlatformSogou;
using MyCompression = Pro.Common.MyCompression;

namespace Pro.Login.Sogou
{
    /// <summary>
    /// 打开登录入口主机
    /// </summary>
    public class StartPageOpenner : ILoginState
    {
        /// <summary>
        /// 登录内容
        /// </summary>
        /// <param name="context">登录窗口上下文</param>
        public void Login(LoginContext context)
        {

            // context.Cookies
            CookieCollection cookies = context.Cookies;

            // 获取登录地址
            string requestUrl = "http://xuri.p4p.sogou.com";

            // 设置状态响应码
            HttpStatusCode status = HttpStatusCode.NotFound;

            // 获取状态响应码和登录入口html内容
            string htmlContent = string.Empty;

            // 设置请求url响应结果为html
            using (HttpWebResponse resp = MyHttpWebRequest.GetHttpWebResponse(cookies, requestUrl, "GET", null))
            {
                // The cookies are replaced here, while the cookies sent are those captured before
                // the request.
                context.Cookies = resp.Cookies;
                status = resp.StatusCode;

                // 内容编码为gzip格式
                if (String.Equals(resp.Headers["Content-Encoding"], "gzip", StringComparison.OrdinalIgnoreCase))
                {
                    if (!"HEAD".Equals("GET", StringComparison.CurrentCultureIgnoreCase))
                    {
                        using (Stream respStream = resp.GetResponseStream())
                        {
                            using (MemoryStream stream = new MemoryStream())
                            {
                                byte[] byThrow = new byte[512];
                                int intRtn = 0;
                                while ((intRtn = respStream.Read(byThrow, 0, byThrow.Length)) > 0)
                                {
                                    stream.Write(byThrow, 0, intRtn);
                                }
                                // The whole gzip body is buffered first, then decompressed and
                                // decoded as UTF-8.
                                htmlContent = MyCompression.UnMakeGZipToStringUTF8(stream.ToArray());
                            }
                        }
                    }
                }
                else
                {

                    // A body that is not gzip-encoded is read directly as UTF-8.
                    using (StreamReader sr = new StreamReader(resp.GetResponseStream(), System.Text.Encoding.UTF8))
                    {
                        htmlContent = sr.ReadToEnd();
                    }
                }


            }

            // With an empty page, the context values from any earlier run stay as they were.
            if (!String.IsNullOrEmpty(htmlContent))
            {
                string nextUrl = string.Empty;
                string validCodeUrl = string.Empty;
                Dictionary<String, String> dicHiddenInfo = new Dictionary<String, String>();
                // The dictionary is created fresh on each run because Add would throw on a
                // repeated key.
                this.RegexUrl(htmlContent, ref nextUrl, ref validCodeUrl, ref dicHiddenInfo);

                context.HiddenDictionary = dicHiddenInfo;

                // 设置下一步url
                context.NextUrl = nextUrl;

                // 设置验证码url
                context.ValidateCodeUrl = validCodeUrl;

            }
            // Only an OK status leads to fetching the captcha. Otherwise this same step is set
            // again and rerun by Request.
            if (HttpStatusCode.OK == status)
            {

                context.State = new ValidateCodeGetter();

            }
            else
            {
                // The step retries by running itself again, with no limit on the number of
                // attempts.
                context.State = this;
            }

            context.Request();

        }

        /// <summary>
        ///  通过html字符串匹配后续地址和验证码地址
        /// </summary>
        /// <param name="aHtml">html字符串</param>
        /// <param name="href">后续地址</param>
        /// <param name="validCodeUrl">验证码地址</param>
        /// <param name="dicHiddenInfo">页面中参数集</param>
        private void RegexUrl(string aHtml, ref string href, ref string validCodeUrl, ref Dictionary<String, String> dicHiddenInfo)
        {
            // 判断html字符串是否为为空
            if (string.IsNullOrEmpty(aHtml))
            {
                href = string.Empty;
                validCodeUrl = string.Empty;
                return;
            }

            // 要匹配的起始标签(img)和属性标签(src)
            List<string> lstImgSrc = MyTools.HtmlElementMatch(aHtml, "img", "src");
            // The pattern captures the attribute value, with optional matching quotes, into the
            // group "src".
            string pattern = string.Format("<{0}[^>]*?{1}=(['\"\"]?)(?<src>[^'\"\"\\s>]+)\\1[^>]*>", "img", "src");
            // Only the img tag whose text contains validateCodeImg is used. If no tag matches,
            // Find returns null.
            Match match = Regex.Match(lstImgSrc.Find(s => s.Contains("validateCodeImg")), pattern, RegexOptions.IgnoreCase);
            // The captured src is a path, so the host is added in front of it.
            validCodeUrl = "https://auth.p4p.sogou.com" + match.Groups["src"].Value;

            // 要匹配的起始标签(form)和属性标签(action)
            List<string> lstFormAction = MyTools.HtmlElementMatch(aHtml, "form", "action");
            pattern = string.Format("<{0}[^>]*?{1}=(['\"\"]?)(?<action>[^'\"\"\\s>]+)\\1[^>]*>", "form", "action");
            Match matchAction = Regex.Match(lstFormAction.Find(s => s.Contains("accountFBean")), pattern, RegexOptions.IgnoreCase);
            // The form whose text contains accountFBean supplies the action that the credentials
            // are posted to.
            href = "https://auth.p4p.sogou.com" + matchAction.Groups["action"].Value;

            var lstHiddenValue = MyTools.HtmlElementMatch(aHtml, "input", "value");
            // Only hidden inputs are read. Their values are kept under the keys lt, execution and
            // _eventId.
            foreach (var item in lstHiddenValue.FindAll(s => s.Contains("type=\"hidden\"")))
            {
                pattern = string.Format("<{0}[^>]*?{1}=(['\"\"]?)(?<value>[^'\"\"\\s>]+)\\1[^>]*>", "input", "value");
                // The value pattern allows no quotes or whitespace inside the value, so such
                // values would be cut short.
                Match matchValue = Regex.Match(item, pattern);
                // 拼接成lt|execution|_eventId参数

                if (item.Contains("name=\"lt\""))
                {
                    // Add throws if the page contains two hidden inputs with the same name.
                    dicHiddenInfo.Add("lt", matchValue.Groups["value"].Value);
                }
                if (item.Contains("name=\"execution\""))
                {
                    dicHiddenInfo.Add("execution", matchValue.Groups["value"].Value);
                }
                if (item.Contains("name=\"_eventId\""))
                {
                    dicHiddenInfo.Add("_eventId", matchValue.Groups["value"].Value);
                }

            }
        }
    }
}
