using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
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
    }
}
