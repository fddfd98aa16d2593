/*
 * Names the fields of a keyword's bidding rule: device and region, bid limits, rank targets,
 * rivals, schedule, original and current positions, snapshots, and folder and task links. Values
 * are implicit, from KeyWordID 0 through MinBidType 67, so inserting a member renumbers all that
 * follow.
 */
using System;

namespace Pro.BidSogou.Model.BidData.ColumnName
{
    public enum EBidKeywordRules
    {
        KeyWordID,
        /// <summary>
        /// Device is 1 here but 2 in EBidTimeIntervalRules and 9 in EKRulesBackupDetail, so only
        /// the name, not the number, carries across these lists.
        /// </summary>
        Device,
        RegionType,
        Region,
        DefaultRegion,
        Ways,
        Step,
        BidStepSize,
        Type,
        Priority,
        MinBid,
        MaxBid,
        AdRankBegin,
        AdRankEnd,
        RankType,
        RivalUrl,
        RivalType,
        ScheduleInterval,
        Strategy,
        MaxBidType,
        MaxBidPCPrice,
        RestorePrice,
        KeywordLevel,
        VirtualHeight,
        VirtualHeightType,
        BiddingPause,
        CompleteStatus,

        BiddingStatus,
        OrgPostion,
        OrgRank,
        CurrentPostion,
        CurrentRank,
        OrgMobilePostion,
        MaxBidMBPrice,
        OrgMobileRank,
        CurrentMobilePostion,
        CurrentMobileRank,

        PreAdUrl,
        LastAdUrl,
        BidUrl,
        PostionChange,
        PCSnapShotPath,
        MBSnapShotPath,
        SeoDomains,
        SeoPosition,
        SeoStrategy,
        StartDate,

        EndDate,
        OptHours,
        IsEnableEstimate,
        ReplaceKeyword,
        RuleDescript,
        RepeatTag,
        Folderuuid,
        FinishTaskuuid,
        FinishDate,
        DBIndex,

        FirstAdUrl,
        SecAdUrl,
        ThdAdUrl,
        FourAdUrl,
        FifAdUrl,
        OtherAdUrl,
        CreateTime,
        UpdateTime,
        OutOfTimeInterval,
        RuleMode,
        MinBidType
    }
}
