/*
 * Names the columns of a time-interval bid rule row, one member per column, starting at IntervalID
 * with 0. MinBidType comes last, at 22, after the two timestamps.
 */
using System;

namespace Pro.BidShenma.Model.BidData.ColumnName
{
    public enum EBidTimeIntervalRules
    {
        IntervalID,
        KeywordID,
        Device,
        AdRankBegin,
        AdRankEnd,
        Type,
        RankType,
        MaxBid,
        MaxBidType,
        IsEnableEstimate,
        RegionType,
        Region,
        DefaultRegion,
        MinBid,
        Ways,
        Priority,
        Strategy,
        RestorePrice,
        IntervalStart,
        IntervalEnd,
        CreateTime,
        UpdateTime,
        MinBidType
    }
}
