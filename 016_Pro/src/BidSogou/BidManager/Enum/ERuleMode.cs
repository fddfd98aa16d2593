using System;
using Pro.Common;

namespace Pro.BidSogou.BidManager.Enum
{
    /// <summary>
    /// 规则模式
    /// </summary>
    public enum ERuleMode
    {
        /// <summary>
        /// 使用默认规则
        /// </summary>
        [AttachBinderData("使用默认规则")]
        UseSelfRule,


        /// <summary>
        /// 使用文件夹规则
        /// </summary>
        [AttachBinderData("使用文件夹规则")]
        UseFolderRule
    }
}
