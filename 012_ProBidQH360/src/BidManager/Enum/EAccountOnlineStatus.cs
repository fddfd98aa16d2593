/*
 * Account online states, each with a Chinese display label through AttachBinderData. Codes mix
 * signs: UnKnow is 0, 1 and 2 are positive, and -1 to -7 are negative, so parse the platform's
 * code as a signed number.
 */
using Pro.Common;
using System;

namespace Pro.BidQH360.BidManager.Enum
{
    public enum EAccountOnlineStatus
    {
        [AttachBinderData("未审核账户")]
        UnKnow = 0,

        [AttachBinderData("已审核")]
        AccountNoMoney = 1,

        [AttachBinderData("未填写信息")]
        AccountNormal = (-1),

       [AttachBinderData("余额不足")]
        AccountBalanceZero = 2,

       [AttachBinderData("被拒绝")]
        AccountUnaudit = (-3),

       [AttachBinderData("未充值")]
        AccountNoBalance = (-2),

       [AttachBinderData("账户关闭")]
        AccountDisenabled = (-4),

       [AttachBinderData("待分配审核")]
        AccountAuditing = (-5),

       [AttachBinderData("账户被删除")]
        AccountDelete = (-6),

       [AttachBinderData("待销售确认")]
        AccountNoSure = (-7)
    }
}
