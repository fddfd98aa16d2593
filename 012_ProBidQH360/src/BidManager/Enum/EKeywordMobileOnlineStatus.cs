/*
 * Mobile delivery states of a keyword, labelled through AttachBinderData. Codes 26 to 29 continue
 * after the 20 to 25 of EKeywordOnlineStatus, and 9999 shows a dash.
 */
using Pro.Common;
using System;

namespace Pro.BidQH360.BidManager.Enum
{
    /// <summary>
    /// 关键词移动投放状态
    /// </summary>
    public enum EKeywordMobileOnlineStatus
    {

        [AttachBinderData("有效")]
        QH360_KeyWordMobile_Pass = 26,

        [AttachBinderData("移动审核拒绝")]
        QH360_KeyWordMobile_Reject = 27,

        [AttachBinderData("移动待审核")]
        QH360_KeyWordMobile_Pending = 28,

        [AttachBinderData("移动搜索无效")]
        QH360_KeyWordMobile_InEffective = 29,

        [AttachBinderData("-")]
        QH360_All_NoValue = 9999,
    }
}
