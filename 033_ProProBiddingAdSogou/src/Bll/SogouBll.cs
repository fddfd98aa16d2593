using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pro.DalSqlite.Shenma;
using Pro.Model;
using Pro.Model.Sogou;
using ConnectionSign = Pro.Model.ConnectionSign;
using SearchSign = Pro.Model.SearchSign;

namespace Pro.Bll.Sogou
{
    /// <summary>
    /// The tables of the local Sogou database of an account (Sogou_Account, Sogou_Plan, Sogou_Group, Sogou_KeyWord, Sogou_Idea),
    /// read and written through the generic table of the desktop databases.
    /// </summary>
    internal static class SogouTables
    {
        /// <summary>
        /// The screens name an account's one Sogou database under several database types; all of them mean the account's
        /// Sogou database, found by the account id (Key) alone.
        /// </summary>
        public static DBKey AccountKey(DBKey key)
        {
            return key == null ? null : new DBKey { Type = DBType.Sogou, Key = key.Key, Tag = key.Tag };
        }

        public static DShenmaTable<T> Table<T, TColumn>(DBKey key, string name, string keyColumn) where T : class, new() where TColumn : struct
        {
            return new DShenmaTable<T>(AccountKey(key), name, keyColumn, Enum.GetNames(typeof(TColumn)));
        }

        public static SqlWhere Where(object column, object value)
        {
            return new SqlWhere { ColumnName = column.ToString(), Connection = ConnectionSign.And, Search = SearchSign.Equal, Value = value };
        }

        public static SqlWhere In(object column, object values)
        {
            return new SqlWhere { ColumnName = column.ToString(), Connection = ConnectionSign.And, Search = SearchSign.Contain, Value = values };
        }

        /// <summary>
        /// Writes the columns whose Is* flag is up on model to the rows the conditions select.
        /// </summary>
        public static int UpdateSet<T>(DShenmaTable<T> table, SogouModelBase model, List<SqlWhere> wheres) where T : class, new()
        {
            if (model == null) return 0;
            PropertyInfo[] props = model.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            int n = 0;
            foreach (PropertyInfo p in props)
            {
                PropertyInfo flag = props.FirstOrDefault(q => q.Name == "Is" + p.Name && q.PropertyType == typeof(bool));
                if (flag == null || !(bool)flag.GetValue(model, null)) continue;
                if (string.Equals(p.Name, table.KeyColumn, StringComparison.OrdinalIgnoreCase)) continue;
                object value = p.GetValue(model, null);
                if (value is Enum) value = Convert.ToInt64(value);
                n = Math.Max(n, table.UpdateColumn(p.Name, value, wheres));
            }
            return n;
        }
    }

    /// <summary>
    /// 搜狗账户（本地库）
    /// </summary>
    public static class BAccount
    {
        internal static DShenmaTable<MAccount> Table(DBKey key)
        {
            return SogouTables.Table<MAccount, EAccount>(key, "Sogou_Account", EAccount.Accountuuid.ToString());
        }

        /// <summary>
        /// The account of the database, or null when it holds none.
        /// </summary>
        public static MAccount GetMAccount(DBKey key)
        {
            return Table(key).GetList(null, null).FirstOrDefault();
        }

        public static int Update(DBKey key, MAccount model, List<SqlWhere> wheres)
        {
            return SogouTables.UpdateSet(Table(key), model, wheres);
        }

        /// <summary>
        /// How many plans, groups, ideas and keywords the account's database holds (the account
        /// manager's keyword count; the *Start counts stay 0).
        /// </summary>
        public static Pro.Model.Common.MAccountInfo GetAccountData(DBKey key)
        {
            return new Pro.Model.Common.MAccountInfo
            {
                PlanCount = BPlan.Table(key).Count(null),
                GroupCount = BGroup.Table(key).Count(null),
                IdeaCount = BIdea.Table(key).Count(null),
                KeywordCount = BKeyword.Table(key).Count(null)
            };
        }
    }

    /// <summary>
    /// 搜狗推广计划（本地库）
    /// </summary>
    public static class BPlan
    {
        internal static DShenmaTable<VPlan> Table(DBKey key)
        {
            return SogouTables.Table<VPlan, EPlan>(key, "Sogou_Plan", EPlan.Planuuid.ToString());
        }

        public static List<VPlan> GetListByPlanId(DBKey key, string[] planIds)
        {
            return Table(key).GetList(new List<SqlWhere> { SogouTables.In(EPlan.PlanId, (planIds ?? new string[0]).Select(long.Parse).ToArray()) }, null);
        }

        /// <summary>
        /// The plans of the account, by name (the account tree's plan nodes).
        /// </summary>
        public static List<MPlan> GetTreePlans(DBKey key)
        {
            return Table(key).GetList(null, new List<SqlSort> { new SqlSort { ColumnName = EPlan.PlanName.ToString() } }).Cast<MPlan>().ToList();
        }

        public static List<MPlan> GetMPlansByAccountID(DBKey key, long accountId)
        {
            return Table(key).GetList(new List<SqlWhere> { SogouTables.Where(EPlan.AccountID, accountId) },
                new List<SqlSort> { new SqlSort { ColumnName = EPlan.PlanName.ToString() } }).Cast<MPlan>().ToList();
        }

        public static List<MPlan> GetPlanRegionsByPlanids(DBKey key, string[] planIds)
        {
            return GetListByPlanId(key, planIds).Cast<MPlan>().ToList();
        }

        /// <summary>
        /// The plans of the keywords (with their regions).
        /// </summary>
        public static List<MPlan> GetPlanRegionsByKeywordids(DBKey key, string[] keywordIds)
        {
            string[] planIds = BKeyword.GetKeywordRows(key, keywordIds).Select(k => k.PlanID.ToString()).Distinct().ToArray();
            return GetPlanRegionsByPlanids(key, planIds);
        }

        public static int Update(DBKey key, MPlan model, List<SqlWhere> wheres)
        {
            return SogouTables.UpdateSet(Table(key), model, wheres);
        }
    }

    /// <summary>
    /// 搜狗推广组（本地库）
    /// </summary>
    public static class BGroup
    {
        internal static DShenmaTable<MGroup> Table(DBKey key)
        {
            return SogouTables.Table<MGroup, EGroup>(key, "Sogou_Group", EGroup.Groupuuid.ToString());
        }

        /// <summary>
        /// The groups of a plan (by the plan's id), by name.
        /// </summary>
        public static List<MGroup> GetTreeGroups(DBKey key, string planId)
        {
            return GetGroupByPlanId(key, long.Parse(planId));
        }

        public static List<MGroup> GetGroupByPlanId(DBKey key, long planId)
        {
            return Table(key).GetList(new List<SqlWhere> { SogouTables.Where(EGroup.PlanId, planId) },
                new List<SqlSort> { new SqlSort { ColumnName = EGroup.GroupName.ToString() } });
        }
    }

    /// <summary>
    /// 搜狗关键词（本地库）
    /// </summary>
    public static class BKeyword
    {
        internal static DShenmaTable<VKeyWord> Table(DBKey key)
        {
            return SogouTables.Table<VKeyWord, EKeyWord>(key, "Sogou_KeyWord", EKeyWord.keyworduuid.ToString());
        }

        private static long[] Ids(IEnumerable<string> ids)
        {
            return (ids ?? new string[0]).Select(long.Parse).ToArray();
        }

        /// <summary>
        /// The keywords of those platform ids with the names of their plans and groups.
        /// </summary>
        public static List<VKeyWord> GetBiddingList(DBKey key, List<string> keywordIds)
        {
            List<VKeyWord> keywords = Table(key).GetList(new List<SqlWhere> { SogouTables.In(EKeyWord.keywordId, Ids(keywordIds)) }, null);
            Dictionary<long, VPlan> plans = BPlan.Table(key).GetList(new List<SqlWhere> { SogouTables.In(EPlan.PlanId, keywords.Select(k => k.PlanID).Distinct().ToArray()) }, null)
                .GroupBy(p => p.PlanId).ToDictionary(g => g.Key, g => g.First());
            Dictionary<long, MGroup> groups = BGroup.Table(key).GetList(new List<SqlWhere> { SogouTables.In(EGroup.GroupId, keywords.Select(k => k.GroupID).Distinct().ToArray()) }, null)
                .GroupBy(g => g.GroupId).ToDictionary(g => g.Key, g => g.First());
            foreach (VKeyWord keyword in keywords)
            {
                VPlan plan;
                MGroup group;
                bool hasPlan = plans.TryGetValue(keyword.PlanID, out plan);
                bool hasGroup = groups.TryGetValue(keyword.GroupID, out group);
                keyword.VPlanName = hasPlan ? plan.PlanName : string.Empty;
                keyword.VGroupName = hasGroup ? group.GroupName : string.Empty;
                keyword.GroupPrice = hasGroup ? group.MaxPrice : 0;
                keyword.VPriceRate = hasPlan ? plan.PriceRate : 0;
                keyword.Planuuid = hasPlan ? plan.Planuuid : string.Empty;
                keyword.Regions = hasPlan ? plan.Regions : string.Empty;
                keyword.VMobilePrice = Math.Round(keyword.Price * keyword.VPriceRate, 2);
            }
            return keywords;
        }

        /// <summary>
        /// The keywords of those platform ids with their prices.
        /// </summary>
        public static List<MKeyWord> GetListPrice(DBKey key, List<string> keywordIds)
        {
            return Table(key).GetList(new List<SqlWhere> { SogouTables.In(EKeyWord.keywordId, Ids(keywordIds)) }, null).Cast<MKeyWord>().ToList();
        }

        /// <summary>
        /// The keyword texts of those platform ids (what the pages copy to the clipboard).
        /// </summary>
        public static List<string> GetKeyword(DBKey key, string[] keywordIds)
        {
            return GetKeywordRows(key, keywordIds).Select(k => k.KeyWord).ToList();
        }

        internal static List<VKeyWord> GetKeywordRows(DBKey key, string[] keywordIds)
        {
            return Table(key).GetList(new List<SqlWhere> { SogouTables.In(EKeyWord.keywordId, Ids(keywordIds)) }, null);
        }

        /// <summary>
        /// The platform ids of the keywords the conditions select, in the sort's order.
        /// </summary>
        public static List<string> GetKeywordIds(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts)
        {
            return Table(key).GetList(wheres, sorts, EKeyWord.keywordId.ToString()).Select(k => k.KeyWordID.ToString()).ToList();
        }

        public static string GetKeyworduuidById(DBKey key, long keywordId)
        {
            VKeyWord keyword = Table(key).GetList(new List<SqlWhere> { SogouTables.Where(EKeyWord.keywordId, keywordId) }, null).FirstOrDefault();
            return keyword == null ? null : keyword.KeyWorduuid;
        }

        /// <summary>
        /// Writes the columns set on model to its row (by uuid).
        /// </summary>
        public static int Update(DBKey key, MKeyWord model)
        {
            return SogouTables.UpdateSet(Table(key), model, new List<SqlWhere> { SogouTables.Where(EKeyWord.keyworduuid, model.KeyWorduuid) });
        }

        /// <summary>
        /// Writes the columns set on model to the rows the conditions select (to its row by uuid when there are none).
        /// </summary>
        public static int Update(DBKey key, MKeyWord model, List<SqlWhere> wheres)
        {
            return wheres == null || wheres.Count == 0 ? Update(key, model) : SogouTables.UpdateSet(Table(key), model, wheres);
        }

        /// <summary>
        /// Writes the columns set on each model to the row of its platform id.
        /// </summary>
        public static int UpdateByKeywordid<T>(DBKey key, List<T> models) where T : MKeyWord
        {
            int n = 0;
            foreach (T model in models ?? new List<T>())
            {
                n += SogouTables.UpdateSet(Table(key), model, new List<SqlWhere> { SogouTables.Where(EKeyWord.keywordId, model.KeyWordID) });
            }
            return n;
        }
    }

    /// <summary>
    /// 搜狗创意（本地库）
    /// </summary>
    public static class BIdea
    {
        internal static DShenmaTable<MIdea> Table(DBKey key)
        {
            return SogouTables.Table<MIdea, EIdea>(key, "Sogou_Idea", EIdea.Ideauuid.ToString());
        }

        public static List<MIdea> GetList(DBKey key, List<SqlWhere> wheres)
        {
            return Table(key).GetList(wheres, null);
        }

        /// <summary>
        /// The visit addresses of a group's ideas (PC first, then mobile), without blanks or repeats.
        /// </summary>
        public static List<string> GetUrlListByAdgroupId(DBKey key, long groupId)
        {
            return GetList(key, new List<SqlWhere> { SogouTables.Where(EIdea.AdgroupId, groupId) })
                .SelectMany(i => new[] { i.VisitUrl, i.MobileVisitUrl })
                .Where(u => !string.IsNullOrEmpty(u)).Distinct().ToList();
        }
    }
}
