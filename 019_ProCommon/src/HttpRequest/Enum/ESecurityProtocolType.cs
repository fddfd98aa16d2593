using System;

namespace Pro.Common.HttpRequest.Enum
{
    /// <summary>
    /// 安全协议枚举
    /// </summary>
    public enum ESecurityProtocolType
    {
        /// <summary>
        /// 支持 SSL 3.0、TLS 1.2、TLS 1.1 和 TLS 1.0 安全性协议。兼容低版本.Net 3.5和4.0
        /// </summary>
        TLS_SSL = 0,

        /// <summary>
        /// SSL 3.0
        /// </summary>
        SSL = 1,

        /// <summary>
        /// TLS 1.0
        /// </summary>
        TLS = 2,

        /// <summary>
        /// TLS 1.2
        /// </summary>
        TLS12 = 3,

        /// <summary>
        /// 不适用安全性协议,表示不设置
        /// </summary>
        NoSecurity = 4
    }
}
