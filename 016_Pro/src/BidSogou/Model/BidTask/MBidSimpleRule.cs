using System;
using Pro.Bidding.Enum;
using Pro.Bidding.Model.Common;

namespace Pro.BidSogou.Model.BidTask
{
    /// <summary>
    /// 竞价启动时读的规则摘要：哪个关键词、是否暂停、竞价方式与时段、优先级——够生成它的竞价任务。
    /// </summary>
    public class MBidSimpleRule
    {
        public long KeywordId { get; set; }
        public string Keyword { get; set; }
        public long AccountId { get; set; }
        public BidEnum.EBiddingPause BiddingPause { get; set; }
        public BidEnum.EBiddingWays Ways { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        /// <summary>
        /// 分时段竞价的时段表；没有时为 null。
        /// </summary>
        public MScheduleRange OptHours { get; set; }

        public BidEnum.EPriority Priority { get; set; }
    }
}
