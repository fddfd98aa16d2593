using Pro.Common;
using System;

namespace Pro.BidQH360.BidManager.Enum
{
    /// <summary>
    /// 规则模式
    /// </summary>
    public enum ERuleMode
    {
        /// <summary>
        /// Zero, the default, keeps the keyword's own rule.
        /// </summary>
        [AttachBinderData("使用默认规则")]
        UseSelfRule = 0,

        [AttachBinderData("使用文件夹规则")]
        UseFolderRule = 1,

        /// <summary>The names the bid client (013) uses: Normal keeps the keyword's own rule, Both takes the folder's.</summary>
        Normal = UseSelfRule,
        Both = UseFolderRule,

    }
}
