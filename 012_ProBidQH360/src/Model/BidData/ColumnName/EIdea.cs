using Pro.Common;

namespace Pro.BidQH360.Model.BidData.ColumnName
{
    /// <summary>
    /// 创意列名枚举
    /// </summary>
    public enum EIdea
    {
        #region 注意:请不要减少以下枚举项

        /// <summary>
        /// 创意ID
        /// </summary>
        IdeaID,

        /// <summary>
        /// 计划ID
        /// </summary>
        PlanID,

        /// <summary>
        /// 组ID
        /// </summary>
        GroupID,

        /// <summary>
        /// 创意标题.{0,1024}
        /// </summary>
        Title,

        /// <summary>
        /// 创意客户端描述1.{0,1024}
        /// </summary>
        Description1,

        /// <summary>
        /// 创意客户端描述2.{0,1024}
        /// </summary>
        Description2,

        /// <summary>
        /// URL columns sit between the descriptions and Pause, in mobile then PC order.
        /// </summary>
        MobileVisitUrl,

        VisitUrl,

        MobileShowUrl,

        ShowUrl,

        /// <summary>
        /// 是否启用(true为启用)
        /// </summary>
        Pause,

        /// <summary>
        /// 状态:{“0”：无效属性"QH360_OnlineStatus_0",“20”：有效"QH360_Idea_0",“21”：暂停投放"QH360_Idea_Pause",“22”：待审核"QH360_Idea_Pending",“23”：审核中"QH360_Idea_Auditing",“24”：审核不通过"QH360_Idea_Reject"
        /// </summary>
        OnlineStatus,

        /// <summary>
        /// 创建时间{YYYY-MM-DD HH:mm:ss}
        /// </summary>
        CreateTime,

        /// <summary>
        /// 更新时间{YYYY-MM-DD HH:mm:ss}
        /// </summary>
        UpdateTime

        #endregion
    };
}
