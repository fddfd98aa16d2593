using Pro.Common;

namespace Pro.BidQH360.Model.BidReport.ColumnName
{
    /// <summary>
    /// 关键词变现模型报告枚举类型
    /// </summary>
    public enum EKeywordDayCustomReport
    {
        #region 注意:请不要减少以下枚举项
        /// <summary>
        /// 关键词ID
        /// </summary>
        KeywordID,

        /// <summary>
        /// 计划ID
        /// </summary>
        PlanID,

        /// <summary>
        /// 组ID
        /// </summary>
        GroupID,

        /// <summary>
        /// 创意ID
        /// </summary>
        IdeaID,

        /// <summary>
        /// 日期
        /// </summary>
        ReportDate,

        /// <summary>
        /// 设备类型
        /// </summary>
        DeviceType,

        /// <summary>
        /// 有效对话
        /// </summary>
        UsefulConversation,

        /// <summary>
        /// 总对话数
        /// </summary>
        SumConversation,

        /// <summary>
        /// 有效客户量
        /// </summary>
        UsefulCustomer,

        /// <summary>
        /// 总有效客户量
        /// </summary>
        SumCustomer,

        /// <summary>
        /// 私信量
        /// </summary>
        Message,

        /// <summary>
        /// 总私信量
        /// </summary>
        SumMessage,

        /// <summary>
        /// 预留1
        /// </summary>
        Reserved1,

        /// <summary>
        /// 预留2
        /// </summary>
        Reserved2,

        /// <summary>
        /// 预留3
        /// </summary>
        Reserved3,

        /// <summary>
        /// 预留4
        /// </summary>
        Reserved4,

        /// <summary>
        /// 预留5
        /// </summary>
        Reserved5,

        /// <summary>
        /// 预留6
        /// </summary>
        Reserved6,

        /// <summary>
        /// 最后更新日期
        /// </summary>
        LastUpdateTime

        #endregion
    };
}
