using System;
using Jwsem.MainSDK.Models;

namespace Pro.Launcher.Model
{
    /// <summary>
    /// 平台的启动参数
    /// </summary>
    public class MPlatStartInfo
    {
        /// <summary>
        /// 登录的token
        /// </summary>
        [Serializable]
        public class LoginToken
        {
            /// <summary>
            /// 会话信息
            /// </summary>
            public ResSessionDescript Session;
            /// <summary>
            /// 用户初始化信息
            /// </summary>
            public ResGetInfo UserInfo;
        }
    }
}
