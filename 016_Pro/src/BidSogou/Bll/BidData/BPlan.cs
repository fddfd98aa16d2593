using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.Common;
using MPlan = Pro.BidSogou.Model.BidData.MPlan;
using MBidKeyword = Pro.BidSogou.Model.BidData.MBidKeyword;
using EPlan = Pro.BidSogou.Model.BidData.ColumnName.EPlan;
using EBidKeyword = Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword;

namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// 本地计划表的查询：按计划 ID，或按关键词找它所在的计划。
    /// </summary>
    public class BPlan : BPlanBase
    {
        /// <summary>
        /// 地域相关的列（计划地域、默认出价地域、是否用账户地域）。
        /// </summary>
        private static readonly EPlan[] RegionColumns = { EPlan.PlanId, EPlan.AccountID, EPlan.Regions, EPlan.DefaultRegion, EPlan.IsAccountRegions };

        public static List<MPlan> GetListByPlanIds(DBKey dbKey, List<string> planIds, params EPlan[] columns)
        {
            if (planIds == null || planIds.Count == 0) return new List<MPlan>();
            List<SqlWhere> wheres = new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EPlan.PlanId.ToString(), Search = SearchSign.Contain, Value = planIds.Select(p => (object)p.ToLong()).ToArray() }
            };
            return GetList(dbKey, wheres, null, null, null, columns) ?? new List<MPlan>();
        }

        /// <summary>
        /// 一个计划；本地没有时为 null。
        /// </summary>
        public static MPlan GetListByPlanId(DBKey dbKey, long planId)
        {
            return GetListByPlanIds(dbKey, new List<string> { planId.ToString() }).FirstOrDefault();
        }

        /// <summary>
        /// 关键词所在的计划（每个计划一次）。
        /// </summary>
        public static List<MPlan> GetListByKeywordIds(DBKey dbKey, List<string> keywordIds, params EPlan[] columns)
        {
            List<string> planIds = PlanIdsOfKeywords(dbKey, keywordIds == null ? null : keywordIds.Select(k => k.ToLong()));
            return GetListByPlanIds(dbKey, planIds, columns);
        }

        /// <summary>
        /// 关键词所在计划的地域列。
        /// </summary>
        public static List<MPlan> GetListByKeyIdIdsFilter(DBKey dbKey, long[] keywordIds)
        {
            return GetListByPlanIds(dbKey, PlanIdsOfKeywords(dbKey, keywordIds), RegionColumns);
        }

        /// <summary>
        /// 计划的地域列。
        /// </summary>
        public static List<MPlan> GetListByPlanidFilter(DBKey dbKey, long[] planIds)
        {
            if (planIds == null) return new List<MPlan>();
            return GetListByPlanIds(dbKey, planIds.Select(p => p.ToString()).ToList(), RegionColumns);
        }

        private static List<string> PlanIdsOfKeywords(DBKey dbKey, IEnumerable<long> keywordIds)
        {
            if (keywordIds == null) return new List<string>();
            object[] ids = keywordIds.Distinct().Select(k => (object)k).ToArray();
            if (ids.Length == 0) return new List<string>();
            List<MBidKeyword> keywords = BBidKeywordBase.GetList(dbKey, new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EBidKeyword.KeywordID.ToString(), Search = SearchSign.Contain, Value = ids }
            }, null, null, null, EBidKeyword.KeywordID, EBidKeyword.PlanID) ?? new List<MBidKeyword>();
            return keywords.Select(k => k.PlanID.ToString()).Distinct().ToList();
        }
    }
}
