using System;
using Pro.Common;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// 关键词出价规则
    /// </summary>
    public partial class MBidKeywordRules : MBidKeywordRulesBase
    {
        /// <summary>
        /// Fills the rule with the defaults of a new rule: PC and mobile, bid once to rank 1 by
        /// price, nationwide, for one day from now.
        /// </summary>
        public MBidKeywordRules SetDefault()
        {
            Device = EDeviceType.Pc_And_Mobile;
            Ways = EBiddingWays.Default;
            Type = EBiddingRulesType.Price;
            Priority = EPriority.LocalBest;
            MinBid = 0.3;
            MaxBid = 0d;
            AdRankBegin = 1;
            AdRankEnd = 1;
            ScheduleInterval = 0;
            Strategy = EBiddingRulesStrategy.InAndOut_Medium;
            RestorePrice = 0d;
            RegionType = ERegionType.NationWide;
            Region = 0;
            VirtualHeightType = EVirtualType.SelfAssign;
            RankType = 0;
            StartDate = DateTime.Now;
            EndDate = DateTime.Now.AddDays(1d);
            IsEnableEstimate = 0;
            RuleDescript = "";
            ReplaceKeyword = string.Empty;
            UpdateTime = DateTime.Now;
            OrgMobilePostion = EPostionType.MoreThanFive;
            CurrentMobilePostion = EPostionType.MoreThanFive;
            CurrentPostion = EPostionType.MoreThanFive;
            OrgPostion = 50;
            PostionChange = 0;
            BiddingPause = EBiddingPause.Default;
            BiddingStatus = EBiddingStatus.Default;
            FinishDate = MyTools.StartDateTime;
            CompleteStatus = ECompleteStatus.Default;
            return this;
        }
    }
}
