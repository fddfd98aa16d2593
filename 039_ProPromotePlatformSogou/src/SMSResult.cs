/*
 * Holds the data for an SMS verification step: the session cookies, credentials and code, plus the
 * page, form URL, hidden fields and captcha image gathered along the way, with SmsResultState as
 * the outcome. SmsResultData is a loosely typed shape for deserialized replies.
 */
using System;
using System.Collections.Generic;

namespace Pro.PromotePlatformSogou
{
    public class SMSResult
    {
        /// <summary>
        /// Login copies this session, with UserName and Password, into its context only when
        /// SmsResultState is SMSSuccess.
        /// </summary>
        public System.Net.CookieCollection cookieLogon { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string ValidateCode { get; set; }

        /// <summary>
        /// 发送验证码后的页面
        /// </summary>
        public string ResultHtml { get; set; }

        /// <summary>
        /// 提交表单
        /// </summary>
        public string NextUrl { get; set; }
        public Dictionary<string, string> HiddenDictionary { get; set; }
        public string ValidateCodeUrl { get; set; }
        public byte[] ValidateCodeImage { get; set; }

        public SMSState SmsResultState { get; set; }
    }

    /// <summary>
    /// 反序列化结果数据
    /// </summary>
    [Serializable]
    public class SmsResultData
    {
        public object data { get; set; }
        public string status { get; set; }
        public object msg { get; set; }
    }
}
