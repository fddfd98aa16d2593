using System.Collections.Generic;
using System.Net;

namespace Pro.PromotePlatformSogou
{
    /// <summary>
    /// 根据屏幕截图返回验证码信息到外部
    /// 用于界面开发做输入验证码，传入验证码，验证是否成功的逻辑处理
    /// </summary>
    public class LogonResult
    {
        /// <summary>
        /// 获取cookie属性
        /// </summary>
        public CookieCollection cookieLogon { get; set; }

        /// <summary>
        /// 获取状态属性
        /// </summary>
        public System.Net.HttpStatusCode state { get; set; }

        /// <summary>
        /// 获取登录下一个页面地址
        /// </summary>
        public string NextUrl { get; set; }

        /// <summary>
        /// 获取隐藏内容字典
        /// </summary>
        public Dictionary<string, string> HiddenDictionary { get; set; }

        /// <summary>
        /// 获取验证码地址
        /// </summary>
        public string ValidateCodeUrl { get; set; }

        /// <summary>
        /// 获取验证码图片
        /// </summary>
        public byte[] ValidateCodeImage { get; set; }

        /// <summary>
        /// 获取用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 获取密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 获取验证码
        /// </summary>
        public string ValidateCode { get; set; }

        /// <summary>
        /// 获取登录状况码
        /// </summary>
        public LogonState logon_State { get; set; }

        /// <summary>
        /// 判断当前操作是否做修改
        /// </summary>
        public bool IsChange { get; set; }

        ///<summary>
        ///判断当前连接是否取消
        ///</summary>
        public bool IsCancel { get; set; }

        /// <summary>
        /// 获取页面返回内容
        /// </summary>
        public string ResultHtml { get; set; }

    }
}
