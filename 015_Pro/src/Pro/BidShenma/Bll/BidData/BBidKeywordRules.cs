using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.Common;
using Pro.Bidding.Enum;
using Pro.Bidding.Model;
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.Common;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// 关键词竞价规则的读写：按关键词、文件夹、标签组合查规则，批量改规则与标签。
    /// </summary>
    public partial class BBidKeywordRules : BBidKeywordRulesBase
    {
        private static SqlWhere KeywordIn(IEnumerable<long> keywordIds)
        {
            return new SqlWhere { Connection = ConnectionSign.And, ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.In, Value = keywordIds.ToArray() };
        }

        private static SqlWhere KeywordIs(long keywordId)
        {
            return new SqlWhere { Connection = ConnectionSign.And, ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.Equal, Value = keywordId };
        }

        /// <summary>关键词的规则（没有为 null）。</summary>
        public static MBidKeywordRules GetMRule(DBKey key, long keywordId)
        {
            List<MBidKeywordRules> list = GetList(key, new List<SqlWhere> { KeywordIs(keywordId) });
            return list != null && list.Count > 0 ? list[0] : null;
        }

        /// <summary>一组关键词的规则。</summary>
        public static List<MBidKeywordRules> GetKeywordRulesWithFolder(DBKey key, List<long> keywordIds)
        {
            if (keywordIds == null || keywordIds.Count == 0) return new List<MBidKeywordRules>();
            return GetList(key, new List<SqlWhere> { KeywordIn(keywordIds) }) ?? new List<MBidKeywordRules>();
        }

        /// <summary>文件夹中的关键词的规则。</summary>
        public static List<MBidKeywordRules> GetKeywordRulesByFolder(DBKey key, string folderuuid)
        {
            return GetList(key, new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EBidKeywordRules.Folderuuid.ToString(), Search = SearchSign.Equal, Value = folderuuid ?? string.Empty }
            }) ?? new List<MBidKeywordRules>();
        }

        /// <summary>一组关键词的规则当前所带的标签组合（各一次，改标签前读出）。</summary>
        public static List<long> GetTabsList(DBKey key, List<long> keywordIds)
        {
            return GetKeywordRulesWithFolder(key, keywordIds).Select(r => r.Tabs).Distinct().ToList();
        }

        /// <summary>一组关键词的规则所带的标签组合（各一次；没有标签的规则略过）。</summary>
        public static List<long> GetHaveTabsRulesTabs(DBKey key, List<long> keywordIds)
        {
            return GetTabsList(key, keywordIds).Where(t => t > 0).ToList();
        }

        /// <summary>标签组合为 relationId 的规则。</summary>
        public static List<MBidKeywordRules> GetRuleByRel(DBKey key, long relationId)
        {
            return GetList(key, new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EBidKeywordRules.Tabs.ToString(), Search = SearchSign.Equal, Value = relationId }
            }) ?? new List<MBidKeywordRules>();
        }

        /// <summary>账户中规则的最高出价；账户没有规则时返回 false。</summary>
        public static bool GetMaxBid(DBKey key, out decimal maxPrice)
        {
            maxPrice = -1;
            List<MBidKeywordRules> list = GetList(key, null, null, null, null, EBidKeywordRules.KeyWordID, EBidKeywordRules.MaxBid);
            if (list == null || list.Count == 0) return false;
            maxPrice = (decimal)list.Max(r => r.MaxBid);
            return true;
        }

        /// <summary>当前列表的账户中，选中的关键词里设了出价上限的个数。</summary>
        public static long HaveRuleCount(List<long> keywordIds)
        {
            DBKey key = BBidKeyword.BindingDataIndex.indexKey;
            if (key == null || keywordIds == null || keywordIds.Count == 0) return 0;
            return GetKeywordRulesWithFolder(key, keywordIds).Count(r => r.MaxBid > 0);
        }

        /// <summary>关键词中打了标签的个数（最多数到 limit）。</summary>
        public static long HaveTabs(DBKey key, List<long> keywordIds, int limit)
        {
            if (keywordIds == null || keywordIds.Count == 0) return 0;
            long count = GetKeywordRulesWithFolder(key, keywordIds.Take(limit).ToList()).Count(r => r.Tabs > 0);
            return Math.Min(count, limit);
        }

        /// <summary>备份的一行转换成出价规则（只有关键词与规则的设置，不含出价进度）；null 得到默认规则。</summary>
        public static MBidKeywordRules ConvertToRules(MKRulesBackupDetail detail)
        {
            MBidKeywordRules rules = new MBidKeywordRules();
            rules.SetDefault();
            if (detail == null) return rules;
            try
            {
                rules = new MBidKeywordRules()
                {
                    KeyWordID = detail.KeywordID,
                    Device = detail.Device,
                    ReplaceKeyword = detail.ReplaceKeyword,
                    BiddingPause = detail.BiddingPause,
                    AdRankBegin = detail.AdRankBegin,
                    AdRankEnd = detail.AdRankEnd,
                    RankType = detail.RankType,
                    MaxBid = detail.MaxBid,
                    MaxBidType = detail.MaxBidType,
                    IsEnableEstimate = detail.IsEnableEstimate,
                    RegionType = detail.RegionType,
                    Region = detail.Region,
                    DefaultRegion = detail.DefaultRegion,
                    MinBid = detail.MinBid,
                    Ways = detail.Ways,
                    StartDate = detail.StartDate,
                    EndDate = detail.EndDate,
                    ScheduleInterval = detail.ScheduleInterval,
                    OptHours = detail.OptHours,
                    Priority = detail.Priority,
                    Strategy = detail.Strategy,
                    RestorePrice = detail.RestorePrice,
                    VirtualHeight = detail.VirtualHeight,
                    Type = detail.Type,
                    OutOfTimeInterval = detail.OutOfTimeInterval,
                    MinBidType = detail.MinBidType
                };
                // 分时规则在备份里是上传项的 JSON 列表，只在分时出价方式下转换。
                if (rules.Ways == BidEnum.EBiddingWays.TimeInterval && !string.IsNullOrEmpty(detail.TimeIntervalRules))
                {
                    rules.TimeIntervalRules = new List<MBidTimeIntervalRules>();
                    foreach (BidTimeIntervalUploadItem item in MyJson.Deserialize<List<BidTimeIntervalUploadItem>>(detail.TimeIntervalRules))
                        rules.TimeIntervalRules.Add(item.ConvertToIntervalRules());
                }
                // 最高价用默认规则时，不保留固定的 PC 与移动最高价。
                if (rules.MaxBidType == BidEnum.EFixedBidType.UseDefaultRule)
                    rules.MaxBidMBPrice = rules.MaxBidPCPrice = 0;
                return rules;
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error("BidKeywordRules:ConvertToRules", ex);
                return rules;
            }
        }

        public static bool UpdateRule(DBKey key, MBidKeywordRules rule, List<SqlWhere> wheres)
        {
            return Update(key, rule, wheres);
        }

        /// <summary>逐个按关键词更新规则。</summary>
        public static bool Update(DBKey key, List<MBidKeywordRules> rules)
        {
            if (rules == null) return false;
            bool ok = true;
            foreach (MBidKeywordRules rule in rules)
                ok &= Update(key, rule, new List<SqlWhere> { KeywordIs(rule.KeyWordID) });
            return ok;
        }

        /// <summary>给关键词设上标签组合 tabRelation（标签个数 tabNum）。</summary>
        public static bool UpdateKeywordsTabs(TaskCommand command, DBKey key, List<long> keywordIds, long tabRelation, int tabNum)
        {
            if (keywordIds == null || keywordIds.Count == 0) return false;
            int done = 0;
            foreach (List<long> part in Split(keywordIds, 5000))
            {
                if (command != null && command.IsCancel) return false;
                if (!Update(key, new MBidKeywordRules { Tabs = tabRelation, TabNum = tabNum }, new List<SqlWhere> { KeywordIn(part) })) return false;
                done += part.Count;
                command?.Report(done, keywordIds.Count);
            }
            return true;
        }

        /// <summary>
        /// 恢复标签备份：备份中的标签，同 id 同名的即现有的，否则建出（其 id 已被别的标签占用时取最大 id + 1）；标签组合取恰含这些标签的现有组合，没有才建；再把关键词的标签组合设为备份时的。
        /// </summary>
        public static bool UpdateKeywordsTabs(TaskCommand command, DBKey key, List<MKTabBackupDetail> tabs, List<MKTabRelationBackupDetail> relations, List<MKTabRuleBackupDetail> keywordTabs)
        {
            try
            {
                List<MTabs> held = BTabs.GetAllTabs(key) ?? new List<MTabs>();
                Dictionary<long, long> tabMap = new Dictionary<long, long>();
                foreach (MKTabBackupDetail tab in tabs ?? new List<MKTabBackupDetail>())
                {
                    if (held.Any(t => t.TabID == tab.TabID && t.TabName == tab.TabName)) continue;
                    MTabs restored = new MTabs { TabID = held.Any(t => t.TabID == tab.TabID) ? held.Max(t => t.TabID) + 1 : tab.TabID, TabName = tab.TabName, TabColor = tab.TabColor, IDType = tab.IDType };
                    BTabsBase.Insert(key, restored);
                    held.Add(restored);
                    tabMap[tab.TabID] = restored.TabID;
                }
                Dictionary<long, long> relationMap = new Dictionary<long, long>();
                foreach (IGrouping<long, MKTabRelationBackupDetail> relation in (relations ?? new List<MKTabRelationBackupDetail>()).GroupBy(r => r.TabRelationID))
                {
                    List<long> tabIds = relation.Select(r => tabMap.TryGetValue(r.TabID, out long mapped) ? mapped : r.TabID).ToList();
                    MTabRelation created = BTabRelation.GetTabRelationByTabs(key, tabIds);
                    if ((created != null && created.TabRelationID != -1) || (BTabRelation.CreateNewTabRelation(key, tabIds, out created) && created != null))
                        relationMap[relation.Key] = created.TabRelationID;
                }
                int done = 0;
                List<MKTabRuleBackupDetail> rows = keywordTabs ?? new List<MKTabRuleBackupDetail>();
                foreach (MKTabRuleBackupDetail row in rows)
                {
                    if (command != null && command.IsCancel) return false;
                    long relationId;
                    if (!relationMap.TryGetValue(row.Tabs, out relationId)) relationId = row.Tabs;
                    int tabNum = (relations ?? new List<MKTabRelationBackupDetail>()).Count(r => r.TabRelationID == row.Tabs);
                    Update(key, new MBidKeywordRules { Tabs = relationId, TabNum = tabNum }, new List<SqlWhere> { KeywordIs(row.KeywordID) });
                    command?.Report(++done, rows.Count);
                }
                return true;
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error("恢复标签备份出错", ex);
                return false;
            }
        }

        /// <summary>
        /// 关键词的出价规则：关键词（价格；它的出价系数已在价格里，不作移动比例）与它的竞价规则（排名目标、出价上下限、方式、地域、时段）合成；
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
                    int[,] hours = MyJson.Deserialize<int[,]>(rule.OptHours);
                    if (hours != null) run.OptHours = new MBidRunWayRange().GetScheduleRange(hours);
                }
                return run;
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error("读取关键词竞价规则失败：" + keywordId, ex);
                return null;
            }
        }

        private static IEnumerable<List<long>> Split(List<long> ids, int size)
        {
            for (int i = 0; i < ids.Count; i += size)
                yield return ids.GetRange(i, Math.Min(size, ids.Count - i));
        }
    }
}
