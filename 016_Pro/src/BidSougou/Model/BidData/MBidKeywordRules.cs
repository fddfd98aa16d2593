/*
 * Keyword bidding rule model with two operations. SetDefault resets a fixed set of fields to
 * starting values and returns the same object. Convert copies the rule into a new
 * MBidRKeywordRules record in the same way as MBidKeyword.Convert: most fields pass through
 * unchanged, while current position, rank and position change come from the passed MBidRuleCurrent
 * when its Is flags are set.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Pro.BidSogou.Model.BidTaskRecord;
using Pro.Bidding.Enum;
using Pro.Bidding.Model.Algorithm;
using Pro.Common;

namespace Pro.BidSogou.Model.BidData
{
    public class MBidKeywordRules : MBidKeywordRulesBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Returning this lets a caller write new MBidKeywordRules().SetDefault() in one
        /// expression. Fields not assigned here, such as Step, BidStepSize, RivalUrl, KeywordLevel
        /// and OptHours, keep whatever values they already had.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MBidKeywordRules SetDefault()
        {
            Device = BidEnum.EDeviceType.Pc_And_Mobile;
            Ways = BidEnum.EBiddingWays.Default;
            Type = BidEnum.EBiddingRulesType.Price;
            Priority = BidEnum.EPriority.LocalBest;
            // The default bid limits are MinBid 0.3 and MaxBid 0, and AdRankBegin and AdRankEnd
            // are both 1.
            MinBid = 0.3;
            MaxBid = 0d;
            AdRankBegin = 1;
            AdRankEnd = 1;
            ScheduleInterval = 0;
            Strategy = BidEnum.EBiddingRulesStrategy.InAndOut_Medium;
            RestorePrice = 0d;
            RegionType = BidEnum.ERegionType.NationWide;
            Region = 0;
            VirtualHeightType = BidEnum.EVirtualType.SelfAssign;
            RankType = 0;
            // StartDate and EndDate each read DateTime.Now separately, so EndDate falls one day
            // plus a few ticks after StartDate.
            StartDate = DateTime.Now;
            EndDate = DateTime.Now.AddDays(1d);
            IsEnableEstimate = 0;
            RuleDescript = "";
            ReplaceKeyword = string.Empty;
            UpdateTime = DateTime.Now;
            OrgMobilePostion = BidEnum.EPostionType.MoreThanFive;
            CurrentMobilePostion = BidEnum.EPostionType.MoreThanFive;
            CurrentPostion = BidEnum.EPostionType.MoreThanFive;
            // OrgPostion takes a plain number here rather than an EPostionType like its
            // neighbours. Convert casts it, so this 50 reaches the record as (EPostionType)50.
            OrgPostion = 50;
            PostionChange = 0;
            BiddingPause = BidEnum.EBiddingPause.Default;
            BiddingStatus = BidEnum.EBiddingStatus.Default;
            // FinishDate takes MyTools.StartDateTime rather than the current time.
            FinishDate = MyTools.StartDateTime;
            CompleteStatus = BidEnum.ECompleteStatus.Default;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MBidRKeywordRules Convert(string keywordUID, MBidRuleCurrent MCurrentRule)
        {
            MBidRKeywordRules rules = new MBidRKeywordRules();
            // Unlike MBidKeyword.Convert, no new UID is generated here. The caller's keywordUID is
            // used instead, so a rules record can carry the same UID as its keyword record.
            rules.UID = keywordUID;
            rules.KeyWordID = KeyWordID;
            rules.FinishDate = FinishDate;
            rules.Device = Device;
            rules.Ways = Ways;
            rules.Step = Step;
            rules.BidStepSize = BidStepSize;
            rules.Type = Type;
            rules.Priority = Priority;
            rules.MinBid = MinBid;
            rules.MaxBid = MaxBid;
            rules.AdRankBegin = AdRankBegin;
            rules.AdRankEnd = AdRankEnd;
            rules.RivalUrl = RivalUrl;
            rules.RivalType = RivalType;
            rules.ScheduleInterval = ScheduleInterval;
            rules.Strategy = Strategy;
            rules.Region = Region;
            rules.KeywordLevel = KeywordLevel;
            rules.VirtualHeight = VirtualHeight;
            rules.VirtualHeightType = VirtualHeightType;
            rules.BiddingPause = BiddingPause;
            rules.CompleteStatus = CompleteStatus;
            rules.BiddingStatus = BiddingStatus;
            // The numeric OrgPostion is cast to EPostionType without a range check.
            rules.OrgPostion = (BidEnum.EPostionType)OrgPostion;
            rules.OrgRank = OrgRank;

            // Only the current fields can be overridden. With IsCurrentRank true and rule
            // CurrentRank 3, the record gets 3, while OrgRank and the other Org fields always come
            // from this object.
            rules.CurrentPostion = MCurrentRule.IsCurrentPostion ? MCurrentRule.CurrentPostion : CurrentPostion;
            rules.CurrentRank = MCurrentRule.IsCurrentRank ? MCurrentRule.CurrentRank : CurrentRank;
            rules.OrgMobilePostion = OrgMobilePostion;
            rules.OrgMobileRank = OrgMobileRank;
            rules.CurrentMobilePostion = MCurrentRule.IsCurrentMobilePostion ? MCurrentRule.CurrentMobilePostion : CurrentMobilePostion;
            rules.CurrentMobileRank = MCurrentRule.IsCurrentMobileRank ? MCurrentRule.CurrentMobileRank : CurrentMobileRank;
            rules.PostionChange = MCurrentRule.IsPostionChange ? MCurrentRule.PostionChange : PostionChange;

            rules.PreAdUrl = PreAdUrl;
            rules.LastAdUrl = LastAdUrl;
            rules.FirstAdUrl = FirstAdUrl;
            rules.SecAdUrl = SecAdUrl;
            rules.ThdAdUrl = ThdAdUrl;
            rules.BidUrl = BidUrl;
            rules.PCSnapShotPath = PCSnapShotPath;
            rules.MBSnapShotPath = MBSnapShotPath;
            rules.SeoDomains = SeoDomains;
            rules.SeoPosition = SeoPosition;
            rules.SeoStrategy = SeoStrategy;
            rules.RegionType = RegionType;
            rules.RankType = RankType;
            rules.StartDate = StartDate;
            rules.EndDate = EndDate;
            rules.OptHours = OptHours;
            rules.IsEnableEstimate = IsEnableEstimate;
            rules.RuleDescript = RuleDescript;
            rules.RepeatTag = RepeatTag;
            rules.Folderuuid = Folderuuid;
            rules.FinishTaskuuid = FinishTaskuuid;
            // Both times are fresh reads of DateTime.Now, so the record never keeps this object's
            // UpdateTime.
            rules.CreateTime = DateTime.Now;
            rules.UpdateTime = DateTime.Now;
            rules.DefaultRegion = DefaultRegion;
            return rules;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MBidKeywordRules()
        {
        }
    }
}
