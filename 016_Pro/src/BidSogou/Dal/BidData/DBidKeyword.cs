using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using Pro.Bidding.ImportExport;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.BidSogou.Model.BidData;
using PriceRatioType = Pro.BidSogou.Enum.SogouEnum.PriceRatioType;

namespace Pro.BidSogou.Dal.BidData
{
    /// <summary>
    /// 关键词 数据访问类；查询与写入都来自 DBidKeywordBase。这里是关键词列表、导出和竞价启动要的联表查询：
    /// 关键词表记为 l，它的竞价规则表（m_BidKeywordRules）记为 r。
    /// </summary>
    public class DBidKeyword : DBidKeywordBase
    {
        private const string KeywordJoinRules = " from [BidKeyword] l inner join [m_BidKeywordRules] r on r.[KeyWordID] = l.[KeywordID] ";

        /// <summary>
        /// 关键词列表一行要的列：关键词的全部列，加上规则里列表要显示的几列（以同名读入 MBidKeywordView）。
        /// </summary>
        public static string[] BidAllColumns()
        {
            return new[] { "l.*", "r.[Device] as Device", "r.[RegionType] as RegionType", "r.[Region] as Region", "r.[DefaultRegion] as DefaultRegion",
                "r.[Type] as Type", "r.[Ways] as Ways", "r.[MinBid] as MinBid", "r.[MaxBid] as MaxBid", "r.[AdRankBegin] as AdRankBegin",
                "r.[AdRankEnd] as AdRankEnd", "r.[RuleDescript] as RuleDescript" };
        }

        /// <summary>
        /// 关键词列表的行（关键词连同它的规则）；没有规则的关键词不在其中。
        /// </summary>
        public List<MBidKeywordView> GetBidKeywordViews(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string[] columns)
        {
            DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("select " + string.Join(",", columns == null || columns.Length == 0 ? BidAllColumns() : columns));
            sqlText.Append(KeywordJoinRules);
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString("l", sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            List<MBidKeywordView> list = new List<MBidKeywordView>();
            GetDataReader(connection, new ICommand { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MBidKeywordView view = new MBidKeywordView();
                    Fill(view, reader);
                    view.SetRuleDescript();
                    list.Add(view);
                }
            });
            return list;
        }

        /// <summary>
        /// 关键词列表按条件载入时的命令：每行给出关键词内码（Uuid）、计划与单元，以及列表按之分组、筛选的规则值。
        /// </summary>
        public ICommand GetSelectBidKeyCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("select l.[KeywordID] as Uuid, l.[GroupID] as BidGroupID, l.[PlanID] as BidPlanID, r.[Device] as BidType, r.[Region] as Province, 0 as City,");
            sqlText.Append(" r.[IsEnableEstimate] as EnableSpeedUp, r.[RankType] as EnableBidMode, r.[Priority] as Level, r.[Ways] as Channel, r.[Type] as RankTargetType,");
            sqlText.Append(" r.[AdRankBegin] as RankFrom, r.[AdRankEnd] as RankTo, r.[MaxBid] as Price, r.[MinBid] as MinPrice, r.[MaxBidType] as EnableOverTop,");
            sqlText.Append(" r.[RestorePrice] as RestoreBidPrice, r.[BiddingPause] as EnableBidPause");
            sqlText.Append(KeywordJoinRules);
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.SortToString("l", sorts));
            return new ICommand { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 带报表列的载入：报表数字就在关键词表里，所以与 GetSelectBidKeyCommand 是同一个查询。
        /// </summary>
        public ICommand GetReportCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts)
        {
            return GetSelectBidKeyCommand(connection, wheres, sorts);
        }

        /// <summary>
        /// 条件选中的关键词的字面。
        /// </summary>
        public List<string> GetBidKeywordName(DbConnection connection, List<SqlWhere> wheres)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("select [Keyword] from [BidKeyword] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            List<string> names = new List<string>();
            GetDataReader(connection, new ICommand { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                    if (!reader.IsDBNull(0)) names.Add(Convert.ToString(reader.GetValue(0)));
            });
            return names;
        }

        /// <summary>
        /// 单元下所有关键词的出价比例。
        /// </summary>
        public ICommand GetUpdateGroupPriceRatioCommand(DbConnection connection, long groupid, double priceRatio, PriceRatioType ratioType)
        {
            return UpdatePriceRatio(connection, "GroupID", groupid, priceRatio, ratioType);
        }

        /// <summary>
        /// 计划下所有关键词的出价比例。
        /// </summary>
        public ICommand GetUpdatePlanPriceRatioCommand(DbConnection connection, long planid, double priceRatio, PriceRatioType ratioType)
        {
            return UpdatePriceRatio(connection, "PlanID", planid, priceRatio, ratioType);
        }

        private static ICommand UpdatePriceRatio(DbConnection connection, string column, long id, double priceRatio, PriceRatioType ratioType)
        {
            SogouSchema.Ensure(connection);
            return new ICommand
            {
                Connection = connection,
                SqlText = "update [BidKeyword] set [PriceRatio]=@PriceRatio, [PriceRatioType]=@PriceRatioType where [" + column + "]=@Id",
                Parameters = new[]
                {
                    new SQLiteParameter { ParameterName = "PriceRatio", Value = priceRatio },
                    new SQLiteParameter { ParameterName = "PriceRatioType", Value = (int)ratioType },
                    new SQLiteParameter { ParameterName = "Id", Value = id }
                }
            };
        }

        /// <summary>
        /// 把关键词从一个标签移到另一个标签。
        /// </summary>
        public ICommand GetUpdateTabsCommand(DbConnection connection, long oldTab, long newTab)
        {
            SogouSchema.Ensure(connection);
            return new ICommand
            {
                Connection = connection,
                SqlText = "update [BidKeyword] set [Tabs]=@NewTab where [Tabs]=@OldTab",
                Parameters = new[]
                {
                    new SQLiteParameter { ParameterName = "NewTab", Value = newTab },
                    new SQLiteParameter { ParameterName = "OldTab", Value = oldTab }
                }
            };
        }

        /// <summary>
        /// 清掉没有托管竞价（规则的设备为 -1）的关键词的效果数据。
        /// </summary>
        public ICommand GetDeleteNotBidRuleCommand(DbConnection connection)
        {
            SogouSchema.Ensure(connection);
            return new ICommand
            {
                Connection = connection,
                SqlText = "update [BidKeyword] set [RCost]=0, [RCpc]=0, [RClick]=0, [RImpression]=0, [RCtr]=0 where [KeywordID] in (select [KeyWordID] from [m_BidKeywordRules] where [Device]=-1)"
            };
        }

        /// <summary>
        /// 竞价启动读规则的命令：columns 是调用方要的列（规则表记为 t_bid_keyword_rules，任务记为 t_bid_task），再加上
        /// 关键词的内码、字面与账户；任务在另一个库里，这里 t_bid_task 的列为空。
        /// </summary>
        public static ICommand GetSelectRunBidCommand(DbConnection connection, List<SqlWhere> wheres, MySqlString columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("select " + columns + ", t_bid_keyword.[KeywordID] as KeywordId, t_bid_keyword.[Keyword] as Keyword, t_bid_keyword.[AccountID] as AccountId");
            sqlText.Append(" from [m_BidKeywordRules] t_bid_keyword_rules inner join [BidKeyword] t_bid_keyword on t_bid_keyword.[KeywordID] = t_bid_keyword_rules.[KeyWordID]");
            sqlText.Append(" left join (select null as t_bid_task_id) t_bid_task on 1=0 ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 导出的行：有竞价规则的关键词，连同它的规则和所在账户、计划、单元的名字。
        /// </summary>
        public List<MBidExport> GetExportList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("select r.*, l.[Keyword] as keyword, l.[AccountName] as VAccountName, l.[PlanName] as VPlanName, l.[GroupName] as VGroupName");
            sqlText.Append(KeywordJoinRules);
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString("l", sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            List<MBidExport> list = new List<MBidExport>();
            GetDataReader(connection, new ICommand { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MBidExport row = new MBidExport();
                    Fill(row, reader);
                    list.Add(row);
                }
            });
            return list;
        }

        /// <summary>
        /// 按列名把一行读进对象的同名可写属性（不分大小写；枚举按数值，DBNull 跳过）。
        /// </summary>
        private static void Fill(object target, DbDataReader reader)
        {
            Dictionary<string, PropertyInfo> props = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (PropertyInfo p in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (p.CanWrite && p.GetIndexParameters().Length == 0 && !props.ContainsKey(p.Name)) props[p.Name] = p;
            for (int i = 0; i < reader.FieldCount; i++)
            {
                PropertyInfo p;
                if (reader.IsDBNull(i) || !props.TryGetValue(reader.GetName(i), out p)) continue;
                object value = reader.GetValue(i);
                try
                {
                    Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    if (t.IsEnum) value = System.Enum.ToObject(t, Convert.ToInt64(value));
                    else if (t == typeof(string)) value = Convert.ToString(value);
                    else value = Convert.ChangeType(value, t);
                    p.SetValue(target, value);
                }
                catch (Exception)
                {
                    // A column whose value does not fit the property is left at the object's own value.
                }
            }
        }
    }
}
