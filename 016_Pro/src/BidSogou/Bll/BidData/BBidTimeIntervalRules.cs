using System.Collections.Generic;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.Model.BidData;
using ColumnName = Pro.BidSogou.Model.BidData.ColumnName;

namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// 分时段出价规则的业务层。
    /// </summary>
    public class BBidTimeIntervalRules : BBidTimeIntervalRulesBase
    {
        /// <summary>
        /// 用 rules 替换这些关键词的全部时段：先删掉它们原有的时段，再给每个关键词各写一份 rules 的副本。
        /// rules 为 null 时不动；为空列表时只删除。
        /// </summary>
        public static bool UpdateBidTimeIntervalRules(DBKey key, List<long> keywordIds, List<MBidTimeIntervalRules> rules)
        {
            if (rules == null || keywordIds == null) return false;
            bool deleted = Delete(key, new List<SqlWhere>
            {
                new SqlWhere { ColumnName = ColumnName.EBidTimeIntervalRules.KeywordID.ToString(), Search = SearchSign.In, Value = keywordIds.ToArray() }
            });
            if (!deleted) return false;
            List<MBidTimeIntervalRules> rows = new List<MBidTimeIntervalRules>();
            foreach (MBidTimeIntervalRules rule in rules)
            {
                foreach (long keywordId in keywordIds)
                {
                    MBidTimeIntervalRules row = rule.Copy();
                    row.KeywordID = keywordId;
                    rows.Add(row);
                }
            }
            return Insert(key, rows);
        }
    }
}
