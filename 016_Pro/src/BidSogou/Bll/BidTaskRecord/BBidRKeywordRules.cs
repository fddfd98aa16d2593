using System.Collections.Generic;
using System.Linq;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using MBidRKeywordRules = Pro.BidSogou.Model.BidTaskRecord.MBidRKeywordRules;
using EBidRKeywordRules = Pro.BidSogou.Model.BidTaskRecord.ColumnName.EBidRKeywordRules;

namespace Pro.BidSogou.Bll.BidTaskRecord
{
    /// <summary>
    /// 竞价结束时留下的规则快照（任务记录库）。
    /// </summary>
    public class BBidRKeywordRules : BBidRKeywordRulesBase
    {
        /// <summary>
        /// 由这个任务结束时留下的规则；没有时为 null。
        /// </summary>
        public static MBidRKeywordRules GetMRuleByFinishTask(DBKey dbKey, string finishTaskuuid)
        {
            if (string.IsNullOrEmpty(finishTaskuuid)) return null;
            List<MBidRKeywordRules> list = GetList(dbKey, new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EBidRKeywordRules.FinishTaskuuid.ToString(), Search = SearchSign.Equal, Value = finishTaskuuid }
            });
            return list == null ? null : list.FirstOrDefault();
        }
    }
}
