using Pro.Common;

namespace Pro.Bidding.BidEnum
{
    /// <summary>
    /// 菜单权限类型枚举
    /// </summary>
    public enum ERightType
    {
        /// <summary>
        /// 无效
        /// </summary>
        [AttachBinderDataAttribute("未知")]
        UnKnow = 0,
        /// <summary>
        /// 单次定时调价
        /// </summary>
        [AttachBinderDataAttribute("单次定时调价")]
        BidOnceTime = 1,
        /// <summary>
        /// 循环周期调价
        /// </summary>
        [AttachBinderDataAttribute("循环周期调价")]
        BidLoopTime = 2,
        /// <summary>
        /// 集团网址
        /// </summary>
        [AttachBinderDataAttribute("集团网址")]
        BidGroupURL = 3,

        /// <summary>
        /// 加速账户
        /// </summary>
        [AttachBinderDataAttribute("加速账户")]
        BidAddAccount = 4,
        /// <summary>
        /// 替换关键词
        /// </summary>
        [AttachBinderDataAttribute("替换关键词")]
        BidRepalceKeyword = 5,
        /// <summary>
        /// 调价文件夹
        /// </summary>
        [AttachBinderDataAttribute("调价文件夹")]
        BidFolder = 6,
        /// <summary>
        /// 调词过滤
        /// </summary>
        [AttachBinderDataAttribute("调词过滤")]
        BidFilterKeyword = 7,
        /// <summary>
        /// 出价备份
        /// </summary>
        [AttachBinderDataAttribute("出价备份/还原")]
        BidBackupRestore = 8,
        /// <summary>
        /// 分时竞价
        /// </summary>
        [AttachBinderDataAttribute("分时竞价")]
        BidTimeInterval = 9,
    }
}
