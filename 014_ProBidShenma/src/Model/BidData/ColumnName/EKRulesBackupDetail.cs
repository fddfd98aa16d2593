using System;

namespace Pro.BidShenma.Model.BidData.ColumnName
{
    /// <summary>
    /// Column names for one keyword's rule inside a rule backup, linked to the header by
    /// Backupuuid.
    /// </summary>
    public enum EKRulesBackupDetail
    {
        /// <summary>
        /// 备份UUID
        /// </summary>
        Backupuuid,
        /// <summary>
        /// 关键词ID
        /// </summary>
        KeywordID,
        /// <summary>
        /// 关键词
        /// </summary>
        Keyword,
        /// <summary>
        /// 账户ID
        /// </summary>
        AccountID,
        /// <summary>
        /// 账户名称
        /// </summary>
        AccountName,
        /// <summary>
        /// 计划ID
        /// </summary>
        PlanID,
        /// <summary>
        /// 计划名称
        /// </summary>
        PlanName,
        /// <summary>
        /// 组ID
        /// </summary>
        GroupID,
        /// <summary>
        /// 组名称
        /// </summary>
        GroupName,
        /// <summary>
        /// 设备类型
        /// </summary>
        Device,
        /// <summary>
        /// 替词
        /// </summary>
        ReplaceKeyword,
        /// <summary>
        /// 暂停调价
        /// </summary>
        BiddingPause = 11,

        /// <summary>
        /// 目标排名开始
        /// </summary>
        AdRankBegin = 12,
        /// <summary>
        /// 目标排名结束
        /// </summary>
        AdRankEnd,
        /// <summary>
        /// 排名类型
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
        /// 调词速度
        /// </summary>
        IsEnableEstimate,
        /// <summary>
        /// 地域类型
        /// </summary>
        RegionType,
        /// <summary>
        /// 地域
        /// </summary>
        Region,
        /// <summary>
        /// 默认地域
        /// </summary>
        DefaultRegion,
        /// <summary>
        /// 最低限价
        /// </summary>
        MinBid = 21,
        /// <summary>
        /// 运行方式
        /// </summary>
        Ways,
        /// <summary>
        /// 开始时间
        /// </summary>
        StartDate,
        /// <summary>
        /// 结束时间
        /// </summary>
        EndDate,
        /// <summary>
        /// 时间规则历史
        /// </summary>
        ScheduleInterval,
        /// <summary>
        /// 选择时间带历史
        /// </summary>
        OptHours,
        /// <summary>
        /// 调价优先等级
        /// </summary>
        Priority,
        /// <summary>
        /// 调价超出限价
        /// </summary>
        Strategy,
        /// <summary>
        /// 恢复原价方式
        /// </summary>
        RestorePrice,
        //添加虚拟地域高度值
        VirtualHeight = 30,
        /// <summary>
        /// 规则类型
        /// </summary>
        Type = 31,
        /// <summary>
        /// 创建时间
        /// </summary>
        CreateTime = 32,
        /// <summary>
        /// 更新时间
        /// </summary>
        UpdateTime = 33,
        /// <summary>
        /// 调价时区规则
        /// </summary>
        TimeIntervalRules = 34,
        /// <summary>
        /// 超出时区范围
        /// </summary>
        OutOfTimeInterval = 35,

        /// <summary>
        /// 调低方式
        /// </summary>
        MinBidType = 36
    }
}
