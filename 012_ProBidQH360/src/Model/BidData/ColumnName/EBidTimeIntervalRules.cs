using System;
using Pro.Common;

namespace Pro.BidQH360.Model.BidData.ColumnName
{
    /// <summary>
    /// Columns of the time-interval rule table; order fixes the index of each column.
    /// </summary>
    public enum EBidTimeIntervalRules
    {
        #region 注意:请不要减少以下枚举项

        /// <summary>
        /// 时间段规则Id
        /// </summary>
        IntervalID,

        /// <summary>
        /// 关键字Id
        /// </summary>
        KeywordID,

        /// <summary>
        /// 设备
        /// </summary>
        Device,

        /// <summary>
        /// 排名开始
        /// </summary>
        AdRankBegin,

        /// <summary>
        /// 排名结束
        /// </summary>
        AdRankEnd,

        /// <summary>
        /// 规则排名类型（默认0,(1, 第一位:2第二位)
        /// </summary>
        Type,

        /// <summary>
        /// 目标排名类型
        /// </summary>
        RankType,

        /// <summary>
        /// 最高限价
        /// </summary>
        MaxBid,

        /// <summary>
        /// 最高限价类型
        /// </summary>
        MaxBidType,

        /// <summary>
        /// 调词速度（）
        /// </summary>
        IsEnableEstimate,

        /// <summary>
        /// Undocumented columns keep their places; MinBidType was appended last.
        /// </summary>
        RegionType,

        Region,

        DefaultRegion,

        /// <summary>
        /// 最低限价
        /// </summary>
        MinBid,

        Ways,

        Priority,

        Strategy,

        RestorePrice,

        IntervalStart,

        IntervalEnd,

        CreateTime,

        UpdateTime,

        /// <summary>
        /// 最低限价策略
        /// </summary>
        MinBidType


        #endregion
    }
}
