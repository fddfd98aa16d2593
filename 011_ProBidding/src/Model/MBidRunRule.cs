using System;

namespace Pro.Bidding.Model
{
    using BidEnum = Pro.Bidding.Enum.BidEnum;

    /// <summary>
    /// The rule one keyword is bid by during a run: the price limits, the wanted rank range and
    /// what to do when it cannot be reached, with the keyword's prices when the run began.
    /// </summary>
    public class MBidRunRule
    {
        public long AccountId { get; set; }
        public long PlanId { get; set; }
        public long GroupId { get; set; }
        public long KeywordId { get; set; }
        public string Keyword { get; set; }
        public long RepeatTag { get; set; }
        public string ReplaceKeyword { get; set; }
        public string Rulesuuid { get; set; }
        public string Biddinguuid { get; set; }

        public BidEnum.EDeviceType Device { get; set; }
        public BidEnum.EBiddingRulesType Type { get; set; }
        public BidEnum.EBiddingRulesStrategy Strategy { get; set; }
        public BidEnum.EBiddingWays Ways { get; set; }
        public BidEnum.EBiddingWays BiddingWays { get; set; }
        public BidEnum.EPriority Priority { get; set; }
        public BidEnum.EEnableEstimate BidEstimateMode { get; set; }
        public BidEnum.ERankTypeState RankType { get; set; }

        public decimal MaxBid { get; set; }
        public decimal MinBid { get; set; }
        public BidEnum.EFixedBidType MaxBidType { get; set; }
        public BidEnum.EFixedBidType MinBidType { get; set; }
        public decimal MaxBidPCPrice { get; set; }
        public decimal MaxBidMBPrice { get; set; }

        /// <summary>
        /// Price set back when the target cannot be reached and the rule says to restore.
        /// </summary>
        public decimal RestorePrice { get; set; }

        /// <summary>
        /// Smallest price step the run moves by.
        /// </summary>
        public decimal FixMininterval { get; set; }

        /// <summary>
        /// 0: the alarm price is worked out from the prices (setAutoAlarmPrice); 3: no alarm;
        /// otherwise AlarmPrice is given.
        /// </summary>
        public int BidAlarmType { get; set; }
        public decimal AlarmPrice { get; set; }

        public BidEnum.EVirtualType VirtualHeightType { get; set; }
        public decimal VirtualHeight { get; set; }

        public BidEnum.EPriceRatioType PriceRatioType { get; set; }
        public decimal MobileRatio { get; set; }

        public decimal InitPcPrice { get; set; }
        public decimal InitMobilePrice { get; set; }
        public decimal PcPrice { get; set; }
        public decimal MbPrice { get; set; }

        public BidEnum.EPostionType RCurrentPostion { get; set; }
        public int RCurrentRank { get; set; }
        public BidEnum.EPostionType RCurrentMobilePostion { get; set; }
        public int RCurrentMobileRank { get; set; }

        public BidEnum.ERegionType RegionType { get; set; }
        public int Region { get; set; }
        public int DefaultRegion { get; set; }

        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        /// <summary>
        /// The hours of the week a loop task may run in; null runs at any hour.
        /// </summary>
        public Common.MScheduleRange OptHours { get; set; }

        /// <summary>
        /// Minutes between two runs of a loop task.
        /// </summary>
        public int ScheduleInterval { get; set; }
        public int OutOfTimeInterval { get; set; }

        public string DBIndex { get; set; }
        public string DBCurrentIndex { get; set; }

        public DateTime CreateTime { get; set; }
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// Best rank wanted (1 is first).
        /// </summary>
        public int AdRankBegin { get; set; }

        /// <summary>
        /// Worst rank still accepted.
        /// </summary>
        public int AdRankEnd { get; set; }

        private MAdPostion ruleMinTargetPostion;
        private MAdPostion ruleMaxTargetPostion;

        /// <summary>
        /// The worst position that still meets the rule.
        /// </summary>
        public MAdPostion RuleMinTargetPostion
        {
            get
            {
                if (ruleMinTargetPostion == null) ResetMinTargetPostion();
                return ruleMinTargetPostion;
            }
            set { ruleMinTargetPostion = value; }
        }

        /// <summary>
        /// The best position the rule asks for; a better one costs more than needed.
        /// </summary>
        public MAdPostion RuleMaxTargetPostion
        {
            get
            {
                if (ruleMaxTargetPostion == null) ResetMinTargetPostion();
                return ruleMaxTargetPostion;
            }
            set { ruleMaxTargetPostion = value; }
        }

        /// <summary>
        /// Sets both target positions back to the rule's rank range, in the top area.
        /// </summary>
        public void ResetMinTargetPostion()
        {
            int begin = Math.Min(AdRankBegin, AdRankEnd);
            int end = Math.Max(AdRankBegin, AdRankEnd);
            ruleMaxTargetPostion = new MAdPostion { Postion = BidEnum.EPostionType.Top, Ranking = begin, Keyword = Keyword };
            ruleMinTargetPostion = new MAdPostion { Postion = BidEnum.EPostionType.Top, Ranking = end, Keyword = Keyword };
        }

        /// <summary>
        /// The alarm price becomes the highest of the two start prices and the maximum price, so a
        /// price change never goes above what the rule or the keyword already allowed.
        /// </summary>
        public void setAutoAlarmPrice(decimal pcPrice, decimal mobilePrice, decimal maxBid)
        {
            AlarmPrice = Math.Max(maxBid, Math.Max(pcPrice, mobilePrice));
        }
    }
}
