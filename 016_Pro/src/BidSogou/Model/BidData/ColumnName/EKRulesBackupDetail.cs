/*
 * Per-keyword rule backup fields, Backupuuid 0 to MinBidType 36. Keyword, account, plan and group
 * ids with their names come first, then the rule's fields. TimeIntervalRules (34) and
 * OutOfTimeInterval (35) follow the timestamps.
 */
using System;

namespace Pro.BidSogou.Model.BidData.ColumnName
{
    public enum EKRulesBackupDetail
    {
        Backupuuid,
        KeywordID,
        Keyword,
        AccountID,
        AccountName,
        PlanID,
        PlanName,
        GroupID,
        GroupName,
        Device,
        ReplaceKeyword,
        BiddingPause,
        AdRankBegin,
        AdRankEnd,
        RankType,
        MaxBid,
        MaxBidType,
        IsEnableEstimate,
        RegionType,
        Region,
        DefaultRegion,
        MinBid,
        Ways,
        StartDate,
        EndDate,
        ScheduleInterval,
        OptHours,
        Priority,
        Strategy,
        RestorePrice,
        VirtualHeight,
        Type,
        CreateTime,
        UpdateTime,
        TimeIntervalRules,
        OutOfTimeInterval,
        MinBidType
    }
}
