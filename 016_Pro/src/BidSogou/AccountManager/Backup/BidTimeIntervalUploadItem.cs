using System;
using Pro.BidSogou.Model.BidData;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidSogou.AccountManager.Backup
{
    /// <summary>
    /// 备份或导入文件里的一条分时段规则（JSON），转回本地的分时段规则时各列照抄。
    /// </summary>
    public class BidTimeIntervalUploadItem
    {
        public long IntervalID { get; set; }
        public long KeywordID { get; set; }
        public EDeviceType Device { get; set; }
        public int AdRankBegin { get; set; }
        public int AdRankEnd { get; set; }
        public EBiddingRulesType Type { get; set; }
        public int RankType { get; set; }
        public double MaxBid { get; set; }
        public EFixedBidType MaxBidType { get; set; }
        public int IsEnableEstimate { get; set; }
        public ERegionType RegionType { get; set; }
        public int Region { get; set; }
        public int DefaultRegion { get; set; }
        public double MinBid { get; set; }
        public EBiddingWays Ways { get; set; }
        public EPriority Priority { get; set; }
        public EBiddingRulesStrategy Strategy { get; set; }
        public double RestorePrice { get; set; }
        public long IntervalStart { get; set; }
        public long IntervalEnd { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime UpdateTime { get; set; }
        public EFixedBidType MinBidType { get; set; }

        public MBidTimeIntervalRules ConvertToIntervalRules()
        {
            return new MBidTimeIntervalRules
            {
                IntervalID = IntervalID,
                KeywordID = KeywordID,
                Device = Device,
                AdRankBegin = AdRankBegin,
                AdRankEnd = AdRankEnd,
                Type = Type,
                RankType = RankType,
                MaxBid = MaxBid,
                MaxBidType = MaxBidType,
                IsEnableEstimate = IsEnableEstimate,
                RegionType = RegionType,
                Region = Region,
                DefaultRegion = DefaultRegion,
                MinBid = MinBid,
                Ways = Ways,
                Priority = Priority,
                Strategy = Strategy,
                RestorePrice = RestorePrice,
                IntervalStart = IntervalStart,
                IntervalEnd = IntervalEnd,
                CreateTime = CreateTime,
                UpdateTime = UpdateTime,
                MinBidType = MinBidType,
            };
        }
    }
}
