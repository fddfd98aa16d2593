/*
 * Turns a keyword model into a new MBidRKeyword record. Identity, status, quality and report
 * fields are copied as they are. Each price field comes from the passed MBidRuleCurrent when that
 * rule's matching Is flag is set, and from this keyword otherwise.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Pro.BidSogou.Enum;
using Pro.BidSogou.Model.BidTaskRecord;
using Pro.Bidding.Model.Algorithm;
using Pro.Common;

namespace Pro.BidSogou.Model.BidData
{
    public class MBidKeyword : MBidKeywordBase, INotifyPropertyChanged
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MBidRKeyword Convert(MBidRuleCurrent MCurrentRule)
        {
            // Each call builds a new record; this keyword is only read, never changed.
            MBidRKeyword record = new MBidRKeyword();
            record.UID = MyTools.NewGuid();
            record.KeywordID = KeywordID;
            record.AccountID = AccountID;
            record.PlanID = PlanID;
            record.GroupID = GroupID;
            record.Keyword = Keyword;
            record.KRepeatTag = KRepeatTag;
            record.Pause = Pause;
            record.OnlineStatus = OnlineStatus;
            record.MobileQuality = MobileQuality;
            record.PCQuality = PCQuality;
            record.MatchType = MatchType;

            // Each price field has its own flag, so a rule can override some prices and leave
            // others alone. For example, with IsPCPrice true, rule PCPrice 1.5 and keyword PCPrice
            // 2.0, the record gets 1.5, while MobilePrice still comes from the keyword.
            record.InitPCPrice = MCurrentRule.IsInitPCPrice ? MCurrentRule.InitPCPrice : InitPCPrice;
            record.PCPrice = MCurrentRule.IsPCPrice ? MCurrentRule.PCPrice : PCPrice;
            record.InitMobilePrice = MCurrentRule.IsInitMobilePrice ? MCurrentRule.InitMobilePrice : InitMobilePrice;
            record.MobilePrice = MCurrentRule.IsMobilePrice ? MCurrentRule.MobilePrice : MobilePrice;
            record.PriceChange = MCurrentRule.IsPriceChange ? MCurrentRule.PriceChange : PriceChange;
            // The cast accepts any numeric value from the rule without checking it against the
            // enum.
            record.PriceRatioType = MCurrentRule.IsPriceRatioType
                ? (SogouEnum.PriceRatioType)MCurrentRule.PriceRatioType
                : PriceRatioType;
            record.PriceRatio = MCurrentRule.IsPriceRatio ? MCurrentRule.PriceRatio : PriceRatio;

            record.RCost = RCost;
            record.RCpc = RCpc;
            record.RClick = RClick;
            record.RImpression = RImpression;
            record.RCtr = RCtr;
            record.AccountName = AccountName;
            record.PlanName = PlanName;
            record.GroupName = GroupName;
            record.Visiturl = Visiturl;
            record.Pinyin = Pinyin;
            // DateTime.Now is read twice, so the two times can differ by a few ticks.
            record.CreateTime = DateTime.Now;
            record.UpdateTime = DateTime.Now;
            return record;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MBidKeyword()
        {
        }
    }
}
