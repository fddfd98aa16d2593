using System;
using Pro.Common;

namespace Pro.BidQH360.Model.BidData.ColumnName
{
    /// <summary>
    /// One row per keyword and device in a rules backup; new fields such as MinBidType go at the
    /// end.
    /// </summary>
    public enum EKRulesBackupDetail
    {
        #region 注意:请不要减少以下枚举项
        //备份uuid
        Backupuuid,

        //关键字Id
        KeywordID,

        //关键词
        Keyword,

        //账户ID
        AccountID,

        //账户名称
        AccountName,

        //计划ID
        PlanID,

        //计划名称
        PlanName,

        //组ID
        GroupID,

        //组名称
        GroupName,

        //设备:0：PC端1：移动端
        Device,

        //名称替换
        ReplaceKeyword,

        /// <summary>
        /// BiddingPause and the later undocumented fields keep their positions.
        /// </summary>
        BiddingPause,

        //排名开始
        AdRankBegin,

        //排名结束
        AdRankEnd,

        //调价操作的目标排名类型（1, 第一位:2第二位)
        RankType,

        //最高限价
        MaxBid,

        //最高限价类型
        MaxBidType,

        //调词速度（0表示极速(一分钟),1表示标准(五分钟))
        IsEnableEstimate,

        RegionType,

        Region,

        //DefaultRegion
        DefaultRegion,

        //最低限价
        MinBid,

        //Ways
        Ways,

        //开始日期
        StartDate,

        //结束日期
        EndDate,

        //日程表
        ScheduleInterval,

        //优化时间
        OptHours,

        //优先等级
        Priority,

        /// <summary>
        /// Strategy and RestorePrice are undocumented columns kept in place.
        /// </summary>
        Strategy,

        RestorePrice,

        //VirtualHeight
        VirtualHeight,

        //Type
        Type,

        //创建时间
        CreateTime,

        //更新时间
        UpdateTime,

        //TimeIntervalRules
        TimeIntervalRules,

        //超出限价外的时间区间规则
        OutOfTimeInterval,

        //最低限价策略
        MinBidType


        #endregion
    }
}
