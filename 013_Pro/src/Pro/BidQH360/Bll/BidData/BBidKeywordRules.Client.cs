using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// 竞价客户端的规则读写：按关键词、文件夹查规则，数有规则、有标签的关键词，备份行转换成规则，批量改标签。
    /// </summary>
    public partial class BBidKeywordRules
    {
        private static SqlWhere KeywordIn(IEnumerable<long> keywordIds)
        {
            return new SqlWhere { Connection = ConnectionSign.And, ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.In, Value = keywordIds.ToArray() };
        }

        /// <summary>关键词的规则（没有为 null）。</summary>
        public static MBidKeywordRules GetMRule(DBKey key, long keywordId)
        {
            List<MBidKeywordRules> list = GetKeywordRulesWithFolder(key, new List<long> { keywordId });
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>一组关键词的规则（含文件夹）。</summary>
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

        /// <summary>选中的关键词中有规则的个数。</summary>
        public static long HaveRuleCount(DBKey key, List<long> keywordIds)
        {
            return GetKeywordRulesWithFolder(key, keywordIds).Count;
        }

        /// <summary>选中的关键词中打了标签的个数。</summary>
        public static long HaveTabs(DBKey key, List<long> keywordIds)
        {
            return GetKeywordRulesWithFolder(key, keywordIds).Count(r => r.Tabs > 0);
        }

        public static bool UpdateRule(DBKey key, MBidKeywordRules rule, List<SqlWhere> wheres)
        {
            return Update(key, rule, wheres);
        }

        /// <summary>
        /// 备份中的规则能否恢复：出价方式要在允许的方式中（dicBiddingWay 中为 true），有替换关键词的规则还要有替换关键词的权限。
        /// </summary>
        public static bool VerRule(Dictionary<EBiddingWays, bool> dicBiddingWay, bool isContainReplaceKeyword, MKRulesBackupDetail rule)
        {
            if (rule == null) return false;
            bool allowed;
            if (dicBiddingWay == null || !dicBiddingWay.TryGetValue(rule.Ways, out allowed) || !allowed) return false;
            return isContainReplaceKeyword || string.IsNullOrEmpty(rule.ReplaceKeyword);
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
                // 最高价用默认规则时，不保留固定的 PC 与移动最高价。
                if (rules.MaxBidType == EFixedBidType.UseDefaultRule)
                    rules.MaxBidMBPrice = rules.MaxBidPCPrice = 0;
                return rules;
            }
            catch (Exception ex)
            {
                BidQH360Log.Common.Print.Error("BidKeywordRules:ConvertToRules", ex);
                return rules;
            }
        }

        /// <summary>
        /// 给关键词的规则设上标签组合 tabRelation（标签个数 tabNum），每 5000 个一批；下载的关键词没有规则，先各得一条默认规则（已有的不动）。
        /// </summary>
        public static bool UpdateKeywordsTabs(TaskCommand command, DBKey key, List<long> keywordIds, long tabRelation, int tabNum)
        {
            if (keywordIds == null || keywordIds.Count == 0) return false;
            System.Data.Common.DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
            int done = 0;
            for (int i = 0; i < keywordIds.Count; i += 5000)
            {
                if (command != null && command.IsCancel) return false;
                List<long> part = keywordIds.Skip(i).Take(5000).ToList();
                if (!mDBidKeywordRules.SynchroExec(connection, part.Select(id => mDBidKeywordRules.GenerateSql(connection, id, 0)).ToList())) return false;
                if (!Update(key, new MBidKeywordRules { Tabs = tabRelation, TabNum = tabNum }, new List<SqlWhere> { KeywordIn(part) })) return false;
                done += part.Count;
                command?.Report(done, keywordIds.Count);
            }
            return true;
        }

        /// <summary>
        /// 恢复标签备份：备份中的标签，同 id 同名的即现有的，否则建出（其 id 已被别的标签占用时取最大 id + 1）；标签组合取恰含这些标签的现有组合，没有才建；再把关键词规则的标签组合设为备份时的。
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
                List<MKTabRelationBackupDetail> allRelations = relations ?? new List<MKTabRelationBackupDetail>();
                Dictionary<long, long> relationMap = new Dictionary<long, long>();
                foreach (IGrouping<long, MKTabRelationBackupDetail> relation in allRelations.GroupBy(r => r.TabRelationID))
                {
                    List<long> tabIds = relation.Select(r => tabMap.TryGetValue(r.TabID, out long mapped) ? mapped : r.TabID).ToList();
                    long found = BidKeywordTabs.TabTaskRunner.GetOrCreateTabRelation(key, tabIds);
                    if (found != -1) relationMap[relation.Key] = found;
                }
                int done = 0;
                List<MKTabRuleBackupDetail> rows = keywordTabs ?? new List<MKTabRuleBackupDetail>();
                foreach (MKTabRuleBackupDetail row in rows)
                {
                    if (command != null && command.IsCancel) return false;
                    long relationId;
                    if (!relationMap.TryGetValue(row.Tabs, out relationId)) relationId = row.Tabs;
                    int tabNum = allRelations.Count(r => r.TabRelationID == row.Tabs);
                    Update(key, new MBidKeywordRules { Tabs = relationId, TabNum = tabNum }, new List<SqlWhere> { KeywordIn(new[] { row.KeywordID }) });
                    command?.Report(++done, rows.Count);
                }
                return true;
            }
            catch (Exception ex)
            {
                BidQH360Log.Common.Print.Error("恢复标签备份出错", ex);
                return false;
            }
        }
    }

    /// <summary>
    /// 竞价客户端的关键词读写：列表要重读的标记，关键词的标签组合。
    /// </summary>
    public partial class BBidKeyword
    {
        /// <summary>关键词列表要重读（文件夹或规则在别处改过）。</summary>
        public static bool NeedReload = false;

        /// <summary>一组关键词的规则当前的标签组合（各一次）。</summary>
        public static List<long> GetTabsList(DBKey key, List<long> keywordIds)
        {
            return BBidKeywordRules.GetKeywordRulesWithFolder(key, keywordIds).Select(r => r.Tabs).Distinct().ToList();
        }

        /// <summary>给关键词的规则设上标签组合 tabRelation（标签个数 tabNum），标签的读者都读规则的。</summary>
        public static bool UpdateKeywordsTabs(DBKey key, List<long> keywordIds, long tabRelation, int tabNum)
        {
            return BBidKeywordRules.UpdateKeywordsTabs(null, key, keywordIds, tabRelation, tabNum);
        }
    }
}
