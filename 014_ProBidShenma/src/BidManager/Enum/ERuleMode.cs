/*
 * Whether a keyword uses its own rule or its folder's; Group aliases UseFolderRule, 1.
 */
using System;
using Pro.Common;

namespace Pro.BidShenma.BidManager.Enum
{
    public enum ERuleMode
    {
        [AttachBinderData("使用默认规则")]
        UseSelfRule,
        [AttachBinderData("使用文件夹规则")]
        UseFolderRule,
        /// <summary>用文件夹（组）的规则。</summary>
        Group = UseFolderRule
    }
}
