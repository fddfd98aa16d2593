using System;
using System.Collections.Generic;
using Pro.Bidding.Model.Algorithm;

namespace Pro.Bidding.Model
{
    using BidEnum = Pro.Bidding.Enum.BidEnum;

    /// <summary>
    /// One keyword's bid run: its rule, the prices it started from and has reached, and the
    /// positions seen on the way. Prices here are bid prices of the rule's device; GetPcPrice and
    /// GetMobilePrice turn them into the keyword's PC and mobile prices through the mobile ratio.
    /// </summary>
    public class MBidRunTask
    {
        public MBidRunTask()
        {
            Rule = new MBidRunRule();
            MCancle = new MCancelToken();
            AdPriceTime = DateTime.Now;
        }

        /// <param name="task">The platform's task record the run was made from.</param>
        public MBidRunTask(object task, MBidRunRule rule) : this()
        {
            Task = task;
            Rule = rule ?? new MBidRunRule();
            SetMobileRatio(Rule.MobileRatio);
            EPriceRatioType = Rule.PriceRatioType;
        }

        /// <summary>
        /// The platform's task record (its own type, so kept as object).
        /// </summary>
        public object Task { get; set; }

        public MBidRunRule Rule { get; set; }

        public MCancelToken MCancle { get; set; }

        public MNotBid NotBid { get; set; }

        /// <summary>
        /// The keyword's and rule's values this run has changed, for the record of the run.
        /// </summary>
        public MBidRuleCurrent MCurrentRule { get; set; } = new MBidRuleCurrent();

        /// <summary>
        /// Price (or, at 1 and below, share of the price) under which the keyword stops showing.
        /// </summary>
        public decimal NotBidAtomPrice { get; set; }

        /// <summary>
        /// Price at which probing for the not-shown price stops.
        /// </summary>
        public decimal NotBidStopPrice { get; set; }

        public bool AutoIgnore { get; set; }

        public int KeywordStatus { get; set; }

        public BidEnum.ECompleteStatus CurrentBidStatus { get; set; }

        public BidEnum.ECompleteStatus CompleteStatus { get; set; }

        public BidEnum.EBiddingStatus BiddingStatus { get; set; }

        public BidEnum.EBiddingPause BiddingPause { get; set; }

        public int DefaultRegion { get; set; }

        public int BidRegion { get; set; }

        public bool UsedGroupRule { get; set; }

        public string KeywordUrl { get; set; }

        public List<string> CmpGroupUrls { get; set; }

        public BidEnum.ECmpGroupBidType CmpGroupBidType { get; set; }

        /// <summary>
        /// When the keyword's price last changed.
        /// </summary>
        public DateTime AdPriceTime { get; set; }

        #region 比例

        public BidEnum.EPriceRatioType EPriceRatioType { get; set; }

        public decimal GroupMobileRatio { get; set; }

        public decimal PlanMobileRatio { get; set; }

        private decimal mobileRatio;

        /// <summary>
        /// Mobile price = PC price × MobileRatio.
        /// </summary>
        public decimal MobileRatio => mobileRatio;

        public void SetMobileRatio(decimal ratio)
        {
            mobileRatio = ratio;
        }

        private bool IsMobile => Rule != null && Rule.Device == BidEnum.EDeviceType.Mobile;

        /// <summary>
        /// The keyword's PC price for a bid price.
        /// </summary>
        public decimal GetPcPrice(decimal bidPrice)
        {
            if (IsMobile && mobileRatio > 0) return Math.Round(bidPrice / mobileRatio, 2, MidpointRounding.AwayFromZero);
            return bidPrice;
        }

        /// <summary>
        /// The keyword's mobile price for a bid price.
        /// </summary>
        public decimal GetMobilePrice(decimal bidPrice)
        {
            if (IsMobile) return bidPrice;
            return Math.Round(bidPrice * mobileRatio, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// The bid price of the rule's device for the keyword's PC price.
        /// </summary>
        public decimal GetBidPrice(decimal pcPrice)
        {
            if (IsMobile && mobileRatio > 0) return Math.Round(pcPrice * mobileRatio, 2, MidpointRounding.AwayFromZero);
            return pcPrice;
        }

        /// <summary>
        /// The not-shown price for a new price: a share (at 1 and below) is taken of the new price,
        /// a price above 1 stays as it is.
        /// </summary>
        public decimal GetNotBidAtomPrice(decimal newPrice, decimal orgAtomPrice)
        {
            if (orgAtomPrice > 0 && orgAtomPrice <= 1) return Math.Round(newPrice * orgAtomPrice, 4, MidpointRounding.AwayFromZero);
            return orgAtomPrice;
        }

        #endregion

        #region 价格

        private decimal keywordOrgBidPrice;
        private decimal keywordCurrentBidPrice;
        private decimal keywordPreBidPrice;

        /// <summary>
        /// Bid price the run started from; restores go back to it.
        /// </summary>
        public decimal KeywordOrgBidPrice => keywordOrgBidPrice;

        public decimal KeywordCurrentBidPrice => keywordCurrentBidPrice;

        public decimal KeywordPreBidPrice => keywordPreBidPrice;

        public void SetKeywordOrgBidPrice(decimal price)
        {
            keywordOrgBidPrice = price;
        }

        public void SetCurrentKeywordBidPrice(decimal price)
        {
            keywordCurrentBidPrice = price;
        }

        public void SetKeywordPreBidPrice(decimal price)
        {
            keywordPreBidPrice = price;
        }

        public decimal KeywordOrgPCPrice => GetPcPrice(keywordOrgBidPrice);

        public decimal KeywordOrgMobilePrice => GetMobilePrice(keywordOrgBidPrice);

        public decimal KeywordCurrentPCPrice => GetPcPrice(keywordCurrentBidPrice);

        public decimal KeywordCurrentMbPrice => GetMobilePrice(keywordCurrentBidPrice);

        #endregion

        #region 位置

        private MAdPostion currentADPostion;
        private int stepIndex;

        /// <summary>
        /// Position at the current price. Each new position counts one step of the run; clearing
        /// it starts the count again.
        /// </summary>
        public MAdPostion CurrentADPostion
        {
            get { return currentADPostion; }
            set
            {
                currentADPostion = value;
                stepIndex = value == null ? 0 : stepIndex + 1;
            }
        }

        public MAdPostion TheFirstADPostion { get; set; }

        public MAdPostion ThePreADPostion { get; set; }

        /// <summary>
        /// Stands for what the rule asks of a device (target, range, limits), so a position
        /// remembered from an earlier run is reused only under the same rule.
        /// </summary>
        public long GetBidRuleFlag(int device)
        {
            return Pro.Common.MyTools.GetRepeatTag(device.ToString(), Rule.Type.ToString(), Rule.Strategy.ToString(),
                Rule.AdRankBegin.ToString(), Rule.AdRankEnd.ToString(), Rule.MinBid.ToString(), Rule.MaxBid.ToString());
        }

        /// <summary>
        /// Positions taken so far in this run.
        /// </summary>
        public int GetStepIndex()
        {
            return stepIndex;
        }

        #endregion
    }
}
