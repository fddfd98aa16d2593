using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// 推广计划: lookups by plan and by keyword. Like the base, a failed read comes back as null.
    /// </summary>
    public class BPlan : BPlanBase
    {
        /// <summary>
        /// 按计划ID取计划
        /// </summary>
        public static List<MPlan> GetListByPlanIds(DBKey key, List<long> planIds, params EPlan[] columns)
        {
            if (planIds == null || planIds.Count == 0) return new List<MPlan>();
            return GetList(key, new List<SqlWhere>()
            {
                new SqlWhere() { ColumnName = EPlan.PlanId.ToString(), Search = SearchSign.In, Value = planIds.Cast<object>().ToArray() }
            }, null, null, null, columns);
        }

        /// <summary>
        /// 按计划ID取计划（全部列）
        /// </summary>
        public static List<MPlan> GetRepeatByPlanIds(DBKey key, long[] planIds)
        {
            return GetListByPlanIds(key, planIds == null ? null : planIds.ToList());
        }

        /// <summary>
        /// 取一个计划
        /// </summary>
        public static MPlan GetListByPlanId(DBKey key, long planId)
        {
            return GetListByPlanIds(key, new List<long>() { planId })?.FirstOrDefault();
        }

        /// <summary>
        /// 取关键词所在的计划
        /// </summary>
        public static List<MPlan> GetListByIds(DBKey key, long[] keywordIds)
        {
            if (keywordIds == null || keywordIds.Length == 0) return new List<MPlan>();
            var keywords = BBidKeywordBase.GetList(key, new List<SqlWhere>()
            {
                new SqlWhere() { ColumnName = EBidKeyword.KeywordID.ToString(), Search = SearchSign.In, Value = keywordIds.Cast<object>().ToArray() }
            }, null, null, null, EBidKeyword.PlanID);
            if (keywords == null) return null;
            return GetListByPlanIds(key, keywords.Select(k => k.PlanID).Distinct().ToList());
        }

        /// <summary>
        /// 取关键词所在的计划
        /// </summary>
        public static List<MPlan> GetListByKeywordIds(DBKey key, List<string> keywordIds)
        {
            return GetListByIds(key, keywordIds?.Select(id => Pro.Common.MyConvert.ToLong(id)).ToArray());
        }
    }
}
