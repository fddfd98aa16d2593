using System;
using System.Net;
using System.Text;
using Pro.Common;
using System.Windows.Forms;
using Pro.PromotePlatformSogou;

namespace Pro.Login.Sogou
{
    /// <summary>
    /// 用户登录
    /// </summary>
    class LoginInfoPoster : ILoginState
    {
        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="context">登录窗口上下文</param>
        public void Login(LoginContext context)
        {
            // 初始化验证码窗口
            formValidateCode fvc = new formValidateCode(context.ValidateCodeImage);
            // 获取验证码
            if (DialogResult.OK == fvc.ShowDialog())
            {
                // If the dialog is closed without OK, ValidateCode keeps its previous value.
                context.ValidateCode = fvc.ValidateCode;
            }

            // 拼接请求内容
            String param = "lt=" + Uri.EscapeDataString(context.HiddenDictionary["lt"]);
            // The indexer throws KeyNotFoundException if the start page did not yield all three
            // hidden fields.
            param += "&execution=" + Uri.EscapeDataString(context.HiddenDictionary["execution"]);
            param += "&_eventId=" + Uri.EscapeDataString(context.HiddenDictionary["_eventId"]);
            // The hidden and entered values are URL-encoded, so characters such as '+', '&' or
            // '=' do not split or change the fields.
            param += "&username=" + Uri.EscapeDataString(context.UserName ?? String.Empty);
            param += "&password=" + Uri.EscapeDataString(context.Password ?? String.Empty);
            param += "&validateCode=" + Uri.EscapeDataString(context.ValidateCode ?? String.Empty);

            // The form body is sent as UTF-8 bytes.
            Byte[] bytes = System.Text.Encoding.UTF8.GetBytes(param);

            // 请求登录并获取登录成功跳转页面
            context.NextUrl = GetXuriAuthedUrl(context, bytes);

        }

        /// <summary>
        /// 获取认证地址
        /// </summary>
        /// <param name="context">登录窗口上下文</param>
        /// <param name="data">请求体内容</param>
        /// <returns>获取认证地址</returns>
        private String GetXuriAuthedUrl(LoginContext context, Byte[] data)
        {
            String location = String.Empty;
            // The post goes to the form action found on the start page.
            using (HttpWebResponse resp = MyHttpWebRequest.GetHttpWebResponse(context.Cookies, context.NextUrl, "POST", data))
            {
                context.Cookies.Add(resp.Cookies);

                // ResponseUri is the final address after any redirects, which records the page
                // reached after login.
                location = resp.ResponseUri.ToString();

            }
            return location;
        }
    }
}
