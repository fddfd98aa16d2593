using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.Enum;
using Pro.Bidding.Model;
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.Common;
using Pro.BidSogou.Model.BidData;
using Pro.Common;
using EBidKeyword = Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword;

namespace Pro.BidSogou.Bll.BidData
{
    public partial class BBidKeywordRules
    {
        /// <summary>
        /// 关键词的竞价规则连同关键词此刻的价格，交给竞价引擎的形式；关键词没有规则（或已不在本地）时为 null。
        /// </summary>
        public static MBidRunRule GetMBidRunRule(DBKey dbKey, long keywordId)
        {
            try
            {
                MBidKeywordRules rule = GetMRule(dbKey, keywordId);
                if (rule == null) return null;
                MBidKeyword keyword = (BBidKeywordBase.GetList(dbKey, new List<SqlWhere>
                {
                    new SqlWhere { ColumnName = EBidKeyword.KeywordID.ToString(), Search = SearchSign.Equal, Value = keywordId }
                }) ?? new List<MBidKeyword>()).FirstOrDefault();
                if (keyword == null) return null;

                MBidRunRule run = new MBidRunRule
                {
                    AccountId = keyword.AccountID,
                    PlanId = keyword.PlanID,
                    GroupId = keyword.GroupID,
                    KeywordId = keyword.KeywordID,
                    Keyword = keyword.Keyword,
                    RepeatTag = rule.RepeatTag,
                    ReplaceKeyword = rule.ReplaceKeyword,
                    Device = rule.Device,
                    Type = rule.Type,
                    Strategy = rule.Strategy,
                    Ways = rule.Ways,
                    BiddingWays = rule.Ways,
                    Priority = rule.Priority,
                    BidEstimateMode = (BidEnum.EEnableEstimate)rule.IsEnableEstimate,
                    RankType = (BidEnum.ERankTypeState)rule.RankType,
                    MaxBid = (decimal)rule.MaxBid,
                    MinBid = (decimal)rule.MinBid,
                    MaxBidType = rule.MaxBidType,
                    MinBidType = rule.MinBidType,
                    MaxBidPCPrice = (decimal)rule.MaxBidPCPrice,
                    MaxBidMBPrice = (decimal)rule.MaxBidMBPrice,
                    RestorePrice = (decimal)rule.RestorePrice,
                    VirtualHeightType = rule.VirtualHeightType,
                    VirtualHeight = (decimal)rule.VirtualHeight,
                    PriceRatioType = (BidEnum.EPriceRatioType)(int)keyword.PriceRatioType,
                    MobileRatio = (decimal)keyword.PriceRatio,
                    InitPcPrice = (decimal)keyword.InitPCPrice,
                    InitMobilePrice = (decimal)keyword.InitMobilePrice,
                    PcPrice = (decimal)keyword.PCPrice,
                    MbPrice = (decimal)keyword.MobilePrice,
                    RCurrentPostion = rule.CurrentPostion,
                    RCurrentRank = rule.CurrentRank,
                    RCurrentMobilePostion = rule.CurrentMobilePostion,
                    RCurrentMobileRank = rule.CurrentMobileRank,
                    RegionType = rule.RegionType,
                    Region = rule.Region,
                    DefaultRegion = rule.DefaultRegion,
                    StartDate = rule.StartDate,
                    EndDate = rule.EndDate,
                    ScheduleInterval = rule.ScheduleInterval,
                    OutOfTimeInterval = rule.OutOfTimeInterval,
                    DBIndex = rule.DBIndex,
                    CreateTime = rule.CreateTime,
                    UpdateTime = rule.UpdateTime,
                    AdRankBegin = rule.AdRankBegin,
                    AdRankEnd = rule.AdRankEnd
                };
                if (!string.IsNullOrEmpty(rule.OptHours))
                {
                    int[,] hours = MyJson.Deserialize<int[,]>(rule.OptHours);
                    if (hours != null) run.OptHours = new MBidRunWayRange().GetScheduleRange(hours);
                }
                return run;
            }
            catch (Exception ex)
            {
                BidSogouLog.Bll.Print.Error("读取关键词竞价规则失败：" + keywordId, ex);
                return null;
            }
        }

        /// <summary>
        /// 关键词规则上记下的暂停标记；没有规则时按已暂停（KeywordPause）。
        /// </summary>
        public static BidEnum.EBiddingPause GetPauseField(DBKey dbKey, long keywordId)
        {
            MBidKeywordRules rule = GetMRule(dbKey, keywordId);
            return rule == null ? BidEnum.EBiddingPause.KeywordPause : rule.BiddingPause;
        }
    }
}
