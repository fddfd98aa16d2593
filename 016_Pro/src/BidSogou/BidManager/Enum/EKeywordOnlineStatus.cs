using Pro.Common;

namespace Pro.BidSogou.BidManager.Enum
{
    /// <summary>
    /// 关键词状态枚举
    /// </summary>
    public enum EKeywordOnlineStatus
    {
        /// <summary>
        /// 无效属性
        /// </summary>
        [AttachBinderData("无效属性")]
        Sougou_OnlineStatus_0 = 0,
        /// <summary>
        /// 审核未通过
        /// </summary>
        [AttachBinderData("审核未通过")]
        Sougou_KeyWord_UnAuditing = 31,
        /// <summary>
        /// 暂停
        /// </summary>
        [AttachBinderData("暂停")]
        Sougou_KeyWord_Pause = 32,
        /// <summary>
        /// 审核中
        /// </summary>
        [AttachBinderData("审核中")]
        Sougou_KeyWord_Auditing = 33,
        /// <summary>
        /// 搜索无效
        /// </summary>
        [AttachBinderData("搜索无效")]
        Sougou_KeyWord_Searchinvalid = 34,
        /// <summary>
        /// 正常
        /// </summary>
        [AttachBinderData("正常")]
        Sougou_KeyWord_Effective = 35,
        /// <summary>
        /// PC搜索无效
        /// </summary>
        [AttachBinderData("PC搜索无效")]
        Sougou_KeyWord_PCSearchinvalid = 36,
        /// <summary>
        /// 移动搜索无效
        /// </summary>
        [AttachBinderData("移动搜索无效")]
        Sougou_KeyWord_MOSearchinvalid = 37
    }
}
