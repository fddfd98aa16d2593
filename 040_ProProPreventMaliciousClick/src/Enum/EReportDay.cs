using Pro.Common;
using Pro.Common.Attributes;

namespace Pro.ProPreventMaliciousClick.Enum
{
    /// <summary>
    /// Member order gives each field its ordinal, from ReportDayuuid at 0 to RPosition at 25;
    /// inserting or reordering members shifts every later value. Members marked as optional may be
    /// absent from a report row. RType is an int-coded level: 1 scope, 2 account, 3 plan, 4 group,
    /// 5 keyword, 6 creative.
    /// </summary>
    public enum EReportDay
    {
        /// <summary>
        /// *Report_Day表uuid
        /// </summary>
        ReportDayuuid,
        /// <summary>
        /// 账户ID
        /// </summary>
        Accountid,
        /// <summary>
        /// (可以无)
        /// 对应账户表PC-uuid
        /// </summary>
        Accountuuid,
        /// <summary>
        /// (可以无)
        /// 层级类型    1 scope    2account    3plan
        ///             4group    5keyword    6creative
        /// </summary>
        RType,
        /// <summary>
        /// 时间
        /// </summary>
        RDateTime,
        /// <summary>
        /// 计划ID
        /// </summary>
        PlanID,
        /// <summary>
        /// 组ID
        /// </summary>
        GroupID,
        /// <summary>
        /// 关键词ID
        /// </summary>
        KeywordID,
        /// <summary>
        /// 创意ID
        /// </summary>
        IdeaID,
        /// <summary>
        /// 当前点击花费
        /// </summary>
        RCost,
        /// <summary>
        /// 平均点击(平均CPC)
        /// </summary>
        RCpc,
        /// <summary>
        /// 点击量
        /// </summary>
        RClick,
        /// <summary>
        /// 曝光量(展现量)
        /// </summary>
        RImpression,
        /// <summary>
        /// 点击率
        /// </summary>
        RCtr,
        /// <summary>
        /// (可以无)
        /// </summary>
        AccountName,
        /// <summary>
        /// (可以无)
        /// </summary>
        PlanName,
        /// <summary>
        /// (可以无)
        /// </summary>
        GroupName,
        /// <summary>
        /// (可以无)
        /// </summary>
        KeywordName,
        /// <summary>
        /// (可以无)
        /// </summary>
        IdeaTitle,
        /// <summary>
        /// (可以无)
        /// </summary>
        IdeaDes1,
        /// <summary>
        /// (可以无)
        /// </summary>
        IdeaDes2,
        /// <summary>
        /// (可以无)
        /// </summary>
        IdeaVisitUrl,
        /// <summary>
        /// (可以无)
        /// </summary>
        IdeaShowUrl,
        /// <summary>
        /// 每千次展现的平均花费
        /// </summary>
        RCpm,
        /// <summary>
        /// 转化量(咨询量)
        /// </summary>
        RConversion,
        /// <summary>
        /// 排名
        /// </summary>
        RPosition
    }
    /// <summary>
    /// Open is 0, so a default or unset status reads as Open rather than Close.
    /// </summary>
    public enum PreventStatus
    {
        /// <summary>
        /// The attribute holds only a display label here, unlike NetWork, which also stores a code
        /// string.
        /// </summary>
        [AttachBinderDataAttribute("开启")]
        Open = 0,
        [AttachBinderDataAttribute("关闭")]
        Close = 1,
        [AttachBinderDataAttribute("暂停")]
        Pause = 2,
    }
}
