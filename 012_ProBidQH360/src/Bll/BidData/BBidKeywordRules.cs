using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.Enum;
using Pro.Bidding.Model;
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// 关键词出价规则. A rule's Tabs holds the id of its keyword's tag combination (TabRelation).
    /// </summary>
    public partial class BBidKeywordRules : BBidKeywordRulesBase
    {
        /// <summary>
        /// The rules whose keyword carries the tag combination.
        /// </summary>
        public static List<MBidKeywordRules> GetRuleByRel(DBKey key, long tabRelationId)
        {
            return GetList(key, new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EBidKeywordRules.Tabs.ToString(), Connection = ConnectionSign.And, Search = SearchSign.Equal, Value = tabRelationId }
            }) ?? new List<MBidKeywordRules>();
        }

        /// <summary>
        /// The tag combinations the keywords' rules carry (each once).
        /// </summary>
        public static List<long> GetHaveTabsRulesTabs(DBKey key, List<long> keywordIds)
        {
            if (keywordIds == null || keywordIds.Count == 0) return new List<long>();
            List<MBidKeywordRules> rules = GetList(key, new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EBidKeywordRules.KeyWordID.ToString(), Connection = ConnectionSign.And, Search = SearchSign.In, Value = keywordIds.ToArray() },
                new SqlWhere { ColumnName = EBidKeywordRules.Tabs.ToString(), Connection = ConnectionSign.And, Search = SearchSign.Greater, Value = 0 }
            }, null, null, null, EBidKeywordRules.Tabs) ?? new List<MBidKeywordRules>();
            return rules.Select(r => r.Tabs).Distinct().ToList();
        }

        /// <summary>
        /// 关键词的出价规则：关键词（价格、降价比）与它的竞价规则（排名目标、出价上下限、方式、地域、时段）合成；
        /// 关键词或规则不存在时为 null。
        /// </summary>
        public static MBidRunRule GetMBidRunRule(DBKey key, long keywordId)
        {
            try
            {
                MBidKeywordRules rule = GetMRule(key, keywordId);
                if (rule == null) return null;
                MBidKeyword keyword = BBidKeyword.GetMKeyword(key, keywordId);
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
                    OutOfTimeInterval = (int)rule.OutOfTimeInterval,
                    DBIndex = rule.DBIndex,
                    CreateTime = rule.CreateTime,
                    UpdateTime = rule.UpdateTime,
                    AdRankBegin = rule.AdRankBegin,
                    AdRankEnd = rule.AdRankEnd
                };
                if (!string.IsNullOrEmpty(rule.OptHours))
                {
                    int[,] hours = Pro.Common.MyJson.Deserialize<int[,]>(rule.OptHours);
                    if (hours != null) run.OptHours = new MBidRunWayRange().GetScheduleRange(hours);
                }
                return run;
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error("读取关键词竞价规则失败：" + keywordId, ex);
                return null;
            }
        }
    }
}
