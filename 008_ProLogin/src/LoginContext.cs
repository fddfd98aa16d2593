using System;
using System.Collections.Generic;
using System.Net;

namespace Pro.Login
{
    /// <summary>
    ///  登录上下文
    /// </summary>
    public class LoginContext
    {
        /// <summary>
        /// 登录状态接口
        /// </summary>
        public ILoginState State { get; set; }

        /// <summary>
        /// 登录
        /// </summary>
        public void Request()
        {
            // 验证登录状态是否为空,不为空是登录,否则无操作
            if (this.State != null)
            {

                // The step runs synchronously, so the whole chain of steps finishes inside this
                // call.
                this.State.Login(this);
            }
        }

        /// <summary>
        /// cookies
        /// </summary>
        public CookieCollection Cookies { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public String UserName { get; set; }

        /// <summary>
        /// 登录密码
        /// </summary>
        public String Password { get; set; }

        /// <summary>
        /// 转换参数token
        /// </summary>
        public String Token { get; set; }

        /// <summary>
        /// 记录下一步URL
        /// </summary>
        public String NextUrl { get; set; }


        /// <summary>
        /// 记录html源码中隐藏参数
        /// </summary>

        public Dictionary<String, String> HiddenDictionary { get; set; }

        /// <summary>
        /// 验证码图像url
        /// </summary>
        public String ValidateCodeUrl { get; set; }

        /// <summary>
        /// 验证码图像
        /// </summary>
        public Byte[] ValidateCodeImage { get; set; }

        /// <summary>
        /// 验证码
        /// </summary>
        public String ValidateCode { get; set; }

        /// <summary>
        /// html文件源码
        /// </summary>
        public String HtmlContent { get; set; }
    }
}
