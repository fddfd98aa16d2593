using Pro.Common;

namespace Pro.BidQH360.Model.BidReport.ColumnName
{
    /// <summary>
    /// 关键词日报枚举
    /// </summary>
    public enum EKeywordDayReport
    {
        #region 注意:请不要减少以下枚举项

        /// <summary>
        /// 账户ID
        /// </summary>
        AccountID,

        /// <summary>
        /// 报告类型
        /// </summary>
        RType,

        /// <summary>
        /// 报告日期时间YYYYMMDD
        /// </summary>
        RDateTime,

        /// <summary>
        /// 计划ID
        /// </summary>
        PlanID,

        /// <summary>
        /// 组ID.{0,19}
        /// </summary>
        GroupID,

        /// <summary>
        /// 关键词ID
        /// </summary>
        KeywordID,

        /// <summary>
        /// 消费
        /// </summary>
        RCost,

        /// <summary>
        /// 点击均价
        /// </summary>
        RCpc,

        /// <summary>
        /// 点击量
        /// </summary>
        RClick,

        /// <summary>
        /// 展现量
        /// </summary>
        RImpression,

        /// <summary>
        /// 点击率
        /// </summary>
        RCtr,

        /// <summary>
        /// 设备类型
        /// </summary>
        DeviceType,

        /// <summary>
        /// 平均排名
        /// </summary>
        AvgRank

        #endregion
    };
}
