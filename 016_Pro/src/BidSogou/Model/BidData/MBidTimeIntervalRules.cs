using System.ComponentModel;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 数据实体类 MBidTimeIntervalRules（分时段出价规则）。
    /// </summary>
    public class MBidTimeIntervalRules : MBidTimeIntervalRulesBase, INotifyPropertyChanged
    {
        /// <summary>
        /// 各列都赋值过的副本。
        /// </summary>
        public MBidTimeIntervalRules Copy()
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
