/*
 * Fields of a time-interval rule, IntervalID 0 to MinBidType 22. IntervalStart (18) and
 * IntervalEnd (19) bound the interval, and most others repeat keyword rule field names under
 * different numbers.
 */
using System;

namespace Pro.BidSogou.Model.BidData.ColumnName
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
