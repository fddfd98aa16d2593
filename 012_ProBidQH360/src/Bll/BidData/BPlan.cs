using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// 推广计划
    /// </summary>
    public partial class BPlan : BPlanBase
    {
        public static List<MPlan> GetListByPlanIds(DBKey key, long[] planIds)
        {
            if (planIds == null || planIds.Length == 0) return new List<MPlan>();
            return GetList(key, new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EPlan.PlanId.ToString(), Connection = ConnectionSign.And, Search = SearchSign.In, Value = planIds }
            }) ?? new List<MPlan>();
        }

        /// <summary>
        /// The plans the keywords belong to.
        /// </summary>
        public static List<MPlan> GetListByKeywordids(DBKey key, long[] keywordIds)
        {
            List<MBidKeyword> keywords = BBidKeyword.GetList(key, keywordIds == null ? null : keywordIds.ToList(), EBidKeyword.PlanID) ?? new List<MBidKeyword>();
            return GetListByPlanIds(key, keywords.Select(k => k.PlanID).Distinct().ToArray());
        }
    }
}
