using Pro.Common;

namespace Pro.BidQH360.Model.BidReport.ColumnName
{
    /// <summary>
    /// 关键词转化日报
    /// </summary>
    public enum EKeywordDayConvReport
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
        /// 转化
        /// </summary>
        Conv,

        /// <summary>
        /// 最后更新日期
        /// </summary>
        LastUpdateTime

        #endregion
    };
}
