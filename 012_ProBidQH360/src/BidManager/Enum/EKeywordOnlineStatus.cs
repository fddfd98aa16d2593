/*
 * PC delivery states of a keyword, labelled through AttachBinderData. Code 0 marks an invalid
 * attribute, and 20 to 25 are the real states. QH360_All_NoValue is 9999 and shows a dash when no
 * value exists.
 */
using Pro.Common;
using System;

namespace Pro.BidQH360.BidManager.Enum
{
    public enum EKeywordOnlineStatus
    {
        [AttachBinderData("无效属性")]
        QH360_OnlineStatus_0 = 0,

        [AttachBinderData("有效")]
        QH360_KeyWord_Effective = 20,

        [AttachBinderData("暂停投放")]
        QH360_KeyWord_Pause = 21,

        [AttachBinderData("待审核")]
        QH360_KeyWord_Pending = 22,

        [AttachBinderData("审核中")]
        QH360_KeyWord_Auditing = 23,

        [AttachBinderData("审核拒绝")]
        QH360_KeyWord_Reject = 24,

        [AttachBinderData("搜索无效")]
        QH360_KeyWord_Searchinvalid = 25,

        [AttachBinderData("-")]
        QH360_All_NoValue = 9999,
    }
}
