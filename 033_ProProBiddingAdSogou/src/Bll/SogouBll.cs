using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pro.Model;
using Pro.Model.Sogou;
using Store = Pro.Bidding.SQLite.DBKey;
using StoreType = Pro.Bidding.SQLite.DBType;
using StoreWhere = Pro.BidSqlite.SqlWhere;
using StoreSort = Pro.BidSqlite.SqlSort;
using SogouData = Pro.BidSogou.Bll.BidData;
using SogouModel = Pro.BidSogou.Model.BidData;

namespace Pro.Bll.Sogou
{
    /// <summary>
    /// An account's Sogou data (account, plans, groups, keywords, ideas) as the bidding pages read and write it: the rows of
    /// the account's Sogou bid database, which the account download (016 BAllAccountDown) fills, under the pages' names.
    /// </summary>
    internal static class SogouTables
    {
        /// <summary>
        /// The screens name an account's one Sogou database under several database types; all of them mean the account's
        /// Sogou bid database, found by the account id (Key) alone.
        /// </summary>
        public static Store AccountKey(DBKey key)
        {
            return new Store { Type = StoreType.User, Key = key == null ? null : key.Key };
        }

        /// <summary>
        /// The pages' names of the columns whose bid-database column is named otherwise (a page's uuid is the row's id;
        /// its platform-side "Backup" values are the stored ones).
        /// </summary>
        private static readonly Dictionary<Type, Dictionary<string, string>> Renamed = new Dictionary<Type, Dictionary<string, string>>
        {
            { typeof(SogouModel.MAccount), Names("Accountuuid=AccountID") },
            { typeof(SogouModel.MPlan), Names("Planuuid=PlanId PriceRate=PriceRatio PriceRatioBackup=PriceRatio RegionsBackup=Regions PauseBackup=Pause") },
            { typeof(SogouModel.MGroup), Names("Groupuuid=GroupID MaxPrice=Price PauseBackup=Pause") },
            { typeof(SogouModel.MBidKeyword), Names("KeyWorduuid=KeywordID Price=PCPrice PriceBackup=InitPCPrice InitPrice=InitPCPrice MatchTypeBackup=MatchType Quality=PCQuality MobilessQuality=MobileQuality PauseBackup=Pause") },
            { typeof(SogouModel.MIdea), Names("Ideauuid=IdeaID AdgroupId=GroupID") }
        };

        private static Dictionary<string, string> Names(string pairs)
        {
            return pairs.Split(' ').Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1], StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The bid-database property of a page column, or null when the database keeps no such column.
        /// </summary>
        private static PropertyInfo Column(Type stored, string name)
        {
            string renamed;
            if (name != null && Renamed[stored].TryGetValue(name, out renamed)) name = renamed;
            return name == null ? null : stored.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }

        private static object ConvertTo(object value, Type type)
        {
            if (value == null) return null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum) return Enum.ToObject(type, Convert.ToInt64(value));
            if (value is Enum) value = Convert.ToInt64(value);
            return Convert.ChangeType(value, type);
        }

        /// <summary>
        /// Rows of the bid database as page models: each page column takes its stored column's value, and a model
        /// built this way carries no change flags.
        /// </summary>
        public static List<T> Read<TStored, T>(IEnumerable<TStored> rows, long accountId) where T : SogouModelBase, new()
        {
            List<T> list = new List<T>();
            foreach (TStored row in rows ?? new List<TStored>())
            {
                T model = new T();
                foreach (PropertyInfo p in typeof(T).GetProperties().Where(p => p.CanWrite && p.GetIndexParameters().Length == 0))
                {
                    PropertyInfo stored = Column(typeof(TStored), p.Name);
                    if (stored != null)
                        p.SetValue(model, ConvertTo(stored.GetValue(row, null), p.PropertyType), null);
                    else if (string.Equals(p.Name, "AccountId", StringComparison.OrdinalIgnoreCase))
                        p.SetValue(model, accountId, null);
                }
                foreach (PropertyInfo flag in typeof(T).GetProperties().Where(f => f.Name.StartsWith("Is") && f.PropertyType == typeof(bool) && f.CanWrite))
                    flag.SetValue(model, false, null);
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// A bid-database row holding the columns whose Is* flag is up on model (those the database keeps; the row's
        /// id is never written).
        /// </summary>
        public static TStored Changes<TStored>(SogouModelBase model) where TStored : new()
        {
            TStored row = new TStored();
            PropertyInfo[] props = model.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo p in props)
            {
                PropertyInfo flag = props.FirstOrDefault(q => q.Name == "Is" + p.Name && q.PropertyType == typeof(bool));
                if (flag == null || !(bool)flag.GetValue(model, null) || p.Name.EndsWith("uuid", StringComparison.OrdinalIgnoreCase)) continue;
                PropertyInfo stored = Column(typeof(TStored), p.Name);
                if (stored != null && stored.CanWrite) stored.SetValue(row, ConvertTo(p.GetValue(model, null), stored.PropertyType), null);
            }
            return row;
        }

        /// <summary>
        /// The pages' conditions (and sorts) on the bid database's columns.
        /// </summary>
        public static List<StoreWhere> Wheres<TStored>(IEnumerable<SqlWhere> wheres)
        {
            if (wheres == null) return null;
            return wheres.Select(w => new StoreWhere
            {
                TableName = w.TableName, Value = w.Value, Tag = w.Tag, Wheres = Wheres<TStored>(w.Wheres),
                ColumnName = Column(typeof(TStored), w.ColumnName) == null ? w.ColumnName : Column(typeof(TStored), w.ColumnName).Name,
                Search = (Pro.BidSqlite.SearchSign)(int)w.Search,
                Connection = (Pro.BidSqlite.ConnectionSign)(int)w.Connection
            }).ToList();
        }

        public static List<StoreSort> Sorts<TStored>(IEnumerable<SqlSort> sorts)
        {
            if (sorts == null) return null;
            return sorts.Select(o => new StoreSort
            {
                ColumnName = Column(typeof(TStored), o.ColumnName) == null ? o.ColumnName : Column(typeof(TStored), o.ColumnName).Name,
                Order = (Pro.BidSqlite.Order)(int)o.Order
            }).ToList();
        }

        public static SqlWhere Where(object column, object value)
        {
            return new SqlWhere { ColumnName = column.ToString(), Connection = ConnectionSign.And, Search = SearchSign.Equal, Value = value };
        }

        public static SqlWhere In(object column, object values)
        {
            return new SqlWhere { ColumnName = column.ToString(), Connection = ConnectionSign.And, Search = SearchSign.Contain, Value = values };
        }

        public static long Id(DBKey key)
        {
            long id;
            return key != null && long.TryParse(key.Key, out id) ? id : 0;
        }
    }

    /// <summary>
    /// 搜狗账户（本地库）
    /// </summary>
    public static class BAccount
    {
        /// <summary>
        /// The account of the database, or null when it holds none.
        /// </summary>
        public static MAccount GetMAccount(DBKey key)
        {
            return SogouTables.Read<SogouModel.MAccount, MAccount>(SogouData.BAccountBase.GetList(SogouTables.AccountKey(key), null), SogouTables.Id(key)).FirstOrDefault();
        }

        public static int Update(DBKey key, MAccount model, List<SqlWhere> wheres)
        {
            if (model == null) return 0;
            return SogouData.BAccountBase.Update(SogouTables.AccountKey(key), SogouTables.Changes<SogouModel.MAccount>(model), SogouTables.Wheres<SogouModel.MAccount>(wheres)) ? 1 : 0;
        }

        /// <summary>
        /// How many plans, groups, ideas and keywords the account's database holds (the account
        /// manager's keyword count; the *Start counts stay 0).
        /// </summary>
        public static Pro.Model.Common.MAccountInfo GetAccountData(DBKey key)
        {
            Store store = SogouTables.AccountKey(key);
            return new Pro.Model.Common.MAccountInfo
            {
                PlanCount = (SogouData.BPlanBase.GetList(store, null) ?? new List<SogouModel.MPlan>()).Count,
                GroupCount = (SogouData.BGroupBase.GetList(store, null) ?? new List<SogouModel.MGroup>()).Count,
                IdeaCount = (SogouData.BIdeaBase.GetList(store, null) ?? new List<SogouModel.MIdea>()).Count,
                KeywordCount = (SogouData.BBidKeywordBase.GetList(store, null) ?? new List<SogouModel.MBidKeyword>()).Count
            };
        }
    }

    /// <summary>
    /// 搜狗推广计划（本地库）
    /// </summary>
    public static class BPlan
    {
        internal static List<VPlan> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null)
        {
            return SogouTables.Read<SogouModel.MPlan, VPlan>(SogouData.BPlanBase.GetList(SogouTables.AccountKey(key),
                SogouTables.Wheres<SogouModel.MPlan>(wheres), SogouTables.Sorts<SogouModel.MPlan>(sorts)), SogouTables.Id(key));
        }

        public static List<VPlan> GetListByPlanId(DBKey key, string[] planIds)
        {
            return GetList(key, new List<SqlWhere> { SogouTables.In(EPlan.PlanId, (planIds ?? new string[0]).Select(long.Parse).ToArray()) });
        }

        /// <summary>
        /// The plans of the account, by name (the account tree's plan nodes).
        /// </summary>
        public static List<MPlan> GetTreePlans(DBKey key)
        {
            return GetList(key, null, new List<SqlSort> { new SqlSort { ColumnName = EPlan.PlanName.ToString() } }).Cast<MPlan>().ToList();
        }

        public static List<MPlan> GetMPlansByAccountID(DBKey key, long accountId)
        {
            return GetList(key, new List<SqlWhere> { SogouTables.Where(EPlan.AccountID, accountId) },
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
            if (model == null) return 0;
            return SogouData.BPlanBase.Update(SogouTables.AccountKey(key), SogouTables.Changes<SogouModel.MPlan>(model), SogouTables.Wheres<SogouModel.MPlan>(wheres)) ? 1 : 0;
        }
    }

    /// <summary>
    /// 搜狗推广组（本地库）
    /// </summary>
    public static class BGroup
    {
        internal static List<MGroup> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null)
        {
            return SogouTables.Read<SogouModel.MGroup, MGroup>(SogouData.BGroupBase.GetList(SogouTables.AccountKey(key),
                SogouTables.Wheres<SogouModel.MGroup>(wheres), SogouTables.Sorts<SogouModel.MGroup>(sorts)), SogouTables.Id(key));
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
            return GetList(key, new List<SqlWhere> { SogouTables.Where(EGroup.PlanId, planId) },
                new List<SqlSort> { new SqlSort { ColumnName = EGroup.GroupName.ToString() } });
        }
    }

    /// <summary>
    /// 搜狗关键词（本地库）
    /// </summary>
    public static class BKeyword
    {
        internal static List<VKeyWord> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null)
        {
            return SogouTables.Read<SogouModel.MBidKeyword, VKeyWord>(SogouData.BBidKeywordBase.GetList(SogouTables.AccountKey(key),
                SogouTables.Wheres<SogouModel.MBidKeyword>(wheres), SogouTables.Sorts<SogouModel.MBidKeyword>(sorts)), SogouTables.Id(key));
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
            List<VKeyWord> keywords = GetList(key, new List<SqlWhere> { SogouTables.In(EKeyWord.keywordId, Ids(keywordIds)) });
            Dictionary<long, VPlan> plans = BPlan.GetList(key, new List<SqlWhere> { SogouTables.In(EPlan.PlanId, keywords.Select(k => k.PlanID).Distinct().ToArray()) })
                .GroupBy(p => p.PlanId).ToDictionary(g => g.Key, g => g.First());
            Dictionary<long, MGroup> groups = BGroup.GetList(key, new List<SqlWhere> { SogouTables.In(EGroup.GroupId, keywords.Select(k => k.GroupID).Distinct().ToArray()) })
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
                keyword.VMobilePrice = Math.Round(keyword.Price * keyword.VPriceRate, 2, MidpointRounding.AwayFromZero);
            }
            return keywords;
        }

        /// <summary>
        /// The keywords of those platform ids with their prices.
        /// </summary>
        public static List<MKeyWord> GetListPrice(DBKey key, List<string> keywordIds)
        {
            return GetKeywordRows(key, keywordIds.ToArray()).Cast<MKeyWord>().ToList();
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
            return GetList(key, new List<SqlWhere> { SogouTables.In(EKeyWord.keywordId, Ids(keywordIds)) });
        }

        /// <summary>
        /// The platform ids of the keywords the conditions select, in the sort's order.
        /// </summary>
        public static List<string> GetKeywordIds(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts)
        {
            return GetList(key, wheres, sorts).Select(k => k.KeyWordID.ToString()).ToList();
        }

        public static string GetKeyworduuidById(DBKey key, long keywordId)
        {
            VKeyWord keyword = GetList(key, new List<SqlWhere> { SogouTables.Where(EKeyWord.keywordId, keywordId) }).FirstOrDefault();
            return keyword == null ? null : keyword.KeyWorduuid;
        }

        /// <summary>
        /// Writes the columns set on model to its row (by uuid), the snapshot paths too. Columns the bid database keeps no
        /// place for (the bidding state and exception, the change tags) are not written.
        /// </summary>
        public static int Update(DBKey key, MKeyWord model)
        {
            return Update(key, model, new List<SqlWhere> { SogouTables.Where(EKeyWord.keyworduuid, model.KeyWorduuid) });
        }

        /// <summary>
        /// Writes the columns set on model to the rows the conditions select (to its row by uuid when there are none).
        /// </summary>
        public static int Update(DBKey key, MKeyWord model, List<SqlWhere> wheres)
        {
            if (wheres == null || wheres.Count == 0) return Update(key, model);
            SogouModel.MBidKeyword changes = SogouTables.Changes<SogouModel.MBidKeyword>(model);
            return SogouData.BBidKeywordBase.Update(SogouTables.AccountKey(key), changes, SogouTables.Wheres<SogouModel.MBidKeyword>(wheres)) ? 1 : 0;
        }

        /// <summary>
        /// Writes the columns set on each model to the row of its platform id.
        /// </summary>
        public static int UpdateByKeywordid<T>(DBKey key, List<T> models) where T : MKeyWord
        {
            int n = 0;
            foreach (T model in models ?? new List<T>())
            {
                n += Update(key, model, new List<SqlWhere> { SogouTables.Where(EKeyWord.keywordId, model.KeyWordID) });
            }
            return n;
        }
    }

    /// <summary>
    /// 搜狗创意（本地库）
    /// </summary>
    public static class BIdea
    {
        public static List<MIdea> GetList(DBKey key, List<SqlWhere> wheres)
        {
            return SogouTables.Read<SogouModel.MIdea, MIdea>(SogouData.BIdeaBase.GetList(SogouTables.AccountKey(key), SogouTables.Wheres<SogouModel.MIdea>(wheres)), SogouTables.Id(key));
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
