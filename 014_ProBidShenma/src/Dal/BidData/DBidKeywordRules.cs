/*
 * Builds SQLite command objects for the BidKeywordRules table, and runs two operations directly.
 * Each builder follows the same path: a local MySqlString collects the SQL text and a local
 * parameter list collects values; MySQLTools.GetWhere appends the filter after FROM and adds its
 * parameters; the group, sort and limit fragments follow; and the text and parameter array are
 * wrapped in an ICommand bound to the given connection. These builders return the command without
 * running it, so the caller decides when and how to execute it. GetOneBidPriceByKeywordId reads
 * the OneBid table through the inherited GetDataReader. SyncUpdateRules opens a connection for a
 * DBKey and executes the base class's update command through SynchroExec.
 */
using Pro.Bidding.SQLite;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// 关键词规则数据库
    /// 数据表： BidKeywordRules.
    /// </summary>
    public class DBidKeywordRules : DBidKeywordRulesBase
    {
        /// <summary>
        /// 获取指定字段数据命令
        /// </summary>
        /// <param name="connection">连接对象</param>
        /// <param name="wheres">查询条件</param>
        /// <param name="sorts">排序条件</param>
        /// <param name="group">分组条件</param>
        /// <param name="limit">限制</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICommand GetSelectFullCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit,string column)
        {
            // The builder and the parameter list are created fresh on every call, so one command's
            // text or parameters never leak into another.
            MySqlString mysqlString = new MySqlString();
            List<SQLiteParameter> sQLiteParameters = new List<SQLiteParameter>();

            // column is spliced into the text exactly as given, so the caller passes a ready SQL
            // column list such as "KeyWordID,Ways" or "*"; only the filter values from wheres
            // become parameters.
            mysqlString.Append("SELECT "+ column + " FROM BidKeywordRules ");
            // Both arguments are passed by ref because GetWhere writes the filter text into the
            // builder and adds one parameter per value to the list. It must run right after the
            // FROM clause so that any grouping, sorting or limit text lands after the filter.
            MySQLTools.GetWhere(wheres, ref mysqlString, ref sQLiteParameters);
            // The fragments are appended in the order group, sort, limit, so the generated text
            // follows that sequence.
            mysqlString.Append(MySQLTools.GroupToString(group));
            mysqlString.Append(MySQLTools.SortToString(sorts));
            mysqlString.Append(MySQLTools.LimitToString(limit));
            // ToString is taken only after every fragment is appended, so the command text is
            // complete at this point.
            var iCommand = new ICommand { Connection = connection, SqlText = mysqlString.ToString() };
            // ToArray copies the list into a new array, so the command keeps its own set of
            // parameters once this method returns.
            iCommand.Parameters = sQLiteParameters.ToArray();
            return iCommand;
        }

        /// <summary>
        /// 获取指定字段数据命令
        /// </summary>
        /// <param name="connection">连接对象</param>
        /// <param name="wheres">查询条件</param>
        /// <param name="sorts">排序条件</param>
        /// <param name="group">分组条件</param>
        /// <param name="limit">限制</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICommand GetSelectFullCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EBidKeywordRules[] columns)
        {
            // This overload has the same shape as the string version, but it takes typed column
            // names instead of raw text.
            MySqlString mysqlString = new MySqlString();
            List<SQLiteParameter> sQLiteParameters = new List<SQLiteParameter>();

            mysqlString.Append("SELECT ");
            // A null or empty params array falls back to all columns. For example, calling with no
            // columns gives "SELECT * FROM BidKeywordRules " plus whatever filter text follows.
            if (columns == null || columns.Length == 0)
                mysqlString.Append("* ");
            else
            {
                // Each enum member's name is written out as a column name followed by a comma.
                // With KeyWordID and Ways the loop gives "SELECT  KeyWordID, Ways,", and
                // RemoveLast(",") drops that trailing comma before FROM. The enum member names
                // must therefore match the table's column names.
                foreach (var item in columns)
                    mysqlString.Append(" " + item.ToString() + ",");
                mysqlString.RemoveLast(",");
            }
            // The leading space keeps FROM apart from the last column name or the "* ".
            mysqlString.Append(" FROM BidKeywordRules ");
            MySQLTools.GetWhere(wheres, ref mysqlString, ref sQLiteParameters);
            mysqlString.Append(MySQLTools.GroupToString(group));
            mysqlString.Append(MySQLTools.SortToString(sorts));
            mysqlString.Append(MySQLTools.LimitToString(limit));
            var iCommand = new ICommand { Connection = connection, SqlText = mysqlString.ToString() };
            iCommand.Parameters = sQLiteParameters.ToArray();
            return iCommand;
        }

        /// <summary>
        /// 获取指定字段数据命令-关联任务表BidTask
        /// </summary>
        /// <param name="connection">连接对象</param>
        /// <param name="wheres">查询条件</param>
        /// <param name="sorts">排序条件</param>
        /// <param name="group">分组条件</param>
        /// <param name="limit">限制</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICommand GetBidRuleSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            // The builder joins BidTask so that each rule's row can carry data from the task whose
            // TaskId equals the rule's RepeatTag.
            MySqlString mysqlString = new MySqlString();
            List<SQLiteParameter> sQLiteParameters = new List<SQLiteParameter>();

            // The aliases t1 and t2 let the column text and the filters name a table explicitly.
            // Names that exist in both tables should be written with the alias, or SQLite will not
            // know which table is meant.
            mysqlString.Append("SELECT " + column + " FROM BidKeywordRules t1 ");
            // Because this is a LEFT JOIN, a rule with no matching task is still returned, and its
            // t2 columns come back NULL. If several BidTask rows share one TaskId, the rule
            // appears once for each of them.
            mysqlString.Append(" LEFT JOIN BidTask t2 ON t1.RepeatTag=t2.TaskId ");
            MySQLTools.GetWhere(wheres, ref mysqlString, ref sQLiteParameters);
            mysqlString.Append(MySQLTools.GroupToString(group));
            mysqlString.Append(MySQLTools.SortToString(sorts));
            mysqlString.Append(MySQLTools.LimitToString(limit));
            var iCommand = new ICommand { Connection = connection, SqlText = mysqlString.ToString() };
            iCommand.Parameters = sQLiteParameters.ToArray();
            return iCommand;
        }
        /// <summary>
        /// 获取指定字段数据命令-关联任务表BidTask，BidTaskBack
        /// </summary>
        /// <param name="connection">连接对象</param>
        /// <param name="wheres">查询条件</param>
        /// <param name="sorts">排序条件</param>
        /// <param name="group">分组条件</param>
        /// <param name="limit">限制</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICommand GetBidTaskRuleSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            // The builder works like GetBidRuleSelectCommand, but it matches RepeatTag against
            // both BidTask and BidTaskBack.
            MySqlString mysqlString = new MySqlString();
            List<SQLiteParameter> sQLiteParameters = new List<SQLiteParameter>();

            mysqlString.Append("SELECT " + column + " FROM BidKeywordRules t1 ");
            mysqlString.Append(" LEFT JOIN BidTask t2 ON t1.RepeatTag=t2.TaskId ");
            // Both joins use the same RepeatTag, so a rule can match in t2, in t3, in both or in
            // neither. A table with no match gives NULLs for its columns. When several rows match,
            // the result holds every combination; for example, two t2 matches and three t3 matches
            // give six rows for one rule.
            mysqlString.Append(" LEFT JOIN BidTaskBack t3 ON t1.RepeatTag=t3.TaskId ");
            MySQLTools.GetWhere(wheres, ref mysqlString, ref sQLiteParameters);
            mysqlString.Append(MySQLTools.GroupToString(group));
            mysqlString.Append(MySQLTools.SortToString(sorts));
            mysqlString.Append(MySQLTools.LimitToString(limit));
            var iCommand = new ICommand { Connection = connection, SqlText = mysqlString.ToString() };
            iCommand.Parameters = sQLiteParameters.ToArray();
            return iCommand;
        }

        #region 重写插入实体
        /// <summary>
        /// 新增数据
        /// </summary>
        /// <param name="connection">连接对象</param>
        /// <param name="keyWordId">关键词Id</param>
        /// <param name="region">默认地域</param>
        /// <returns>插入命令</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ICommand GetKeyWordInsertCommand(DbConnection connection, long keyWordId, int region)
        {
            // The method builds a parameterized upsert that creates a default rule row for one
            // keyword.
            MySqlString mysqlString = new MySqlString();
            // SetDefault fills every property with its default. Only CreateTime, KeyWordID and
            // DefaultRegion are overwritten next, so every other column of a new row gets the
            // value SetDefault gave it.
            var name = new MBidKeywordRules();
            name.SetDefault();
            // DateTime.Now uses local time, not UTC.
            name.CreateTime = DateTime.Now;
            name.KeyWordID = keyWordId;
            name.DefaultRegion = region;

            List<SQLiteParameter> sQLiteParameters = new List<SQLiteParameter>();

            // The table name comes from MySQLTools.GetTableName for this class's runtime type, not
            // from the literal used by the select builders.
            mysqlString.Append("INSERT INTO " + MySQLTools.GetTableName(this.GetType()) + " (");
            // The column list, the "@" value list below and the parameter list must stay in the
            // same order and hold the same members. Adding a column means adding an entry to all
            // three, or values shift into the wrong columns.
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.KeyWordID) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Device) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Ways) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Step) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BidStepSize) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Type) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Priority) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MinBid) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBid) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.AdRankBegin) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.AdRankEnd) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RivalUrl) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RivalType) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ScheduleInterval) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Strategy) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Region) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.KeywordLevel) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeight) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeightType) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoDomains) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoPosition) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoStrategy) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RegionType) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RankType) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.StartDate) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.EndDate) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OptHours) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.IsEnableEstimate) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RuleDescript) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RepeatTag) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Folderuuid) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FinishTaskuuid) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FinishDate) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.DefaultRegion) + ",");
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CreateTime) + ",");
            // The last column closes the list with ") " and has no trailing comma.
            mysqlString.Append(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.UpdateTime) + ") ");
            // INSERT ... SELECT with parameters and no FROM inserts exactly one row built from the
            // parameter values.
            mysqlString.Append("select ");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.KeyWordID) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Device) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Ways) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Step) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BidStepSize) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Type) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Priority) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MinBid) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBid) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.AdRankBegin) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.AdRankEnd) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RivalUrl) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RivalType) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ScheduleInterval) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Strategy) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Region) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.KeywordLevel) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeight) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeightType) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoDomains) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoPosition) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoStrategy) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RegionType) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RankType) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.StartDate) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.EndDate) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OptHours) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.IsEnableEstimate) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RuleDescript) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RepeatTag) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Folderuuid) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FinishTaskuuid) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FinishDate) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.DefaultRegion) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CreateTime) + ",");
            mysqlString.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.UpdateTime));
            // ON CONFLICT(KeyWordID) needs a unique index or primary key on KeyWordID. When a row
            // for that keyword already exists, only UpdateTime is overwritten and every other
            // column, including CreateTime, is kept. For example, running the command twice for
            // keyword 42 inserts the row once, and the second run only sets UpdateTime.
            mysqlString.Append(@" ON CONFLICT(" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.KeyWordID) + @") DO UPDATE SET
 " + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.UpdateTime) + @"=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.UpdateTime) + @"");
            // Each parameter name is the same column string used in its "@" placeholder above, so
            // every placeholder has exactly one value.
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.KeyWordID), Value = name.KeyWordID });
            // Device, Ways, Type, Priority, Strategy, VirtualHeightType and RegionType are cast to
            // int so that they are stored as integers. The other properties are passed exactly as
            // SetDefault left them.
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Device), Value = (int)name.Device });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Ways), Value = (int)name.Ways });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Step), Value = name.Step });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BidStepSize), Value = name.BidStepSize });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Type), Value = (int)name.Type });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Priority), Value = (int)name.Priority });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MinBid), Value = name.MinBid });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBid), Value = name.MaxBid });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.AdRankBegin), Value = name.AdRankBegin });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.AdRankEnd), Value = name.AdRankEnd });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RivalUrl), Value = name.RivalUrl });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RivalType), Value = name.RivalType });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ScheduleInterval), Value = name.ScheduleInterval });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Strategy), Value = (int)name.Strategy });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Region), Value = name.Region });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.KeywordLevel), Value = name.KeywordLevel });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeight), Value = name.VirtualHeight });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeightType), Value = (int)name.VirtualHeightType });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoDomains), Value = name.SeoDomains });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoPosition), Value = name.SeoPosition });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoStrategy), Value = name.SeoStrategy });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RegionType), Value = (int)name.RegionType });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RankType), Value = name.RankType });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.StartDate), Value = name.StartDate });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.EndDate), Value = name.EndDate });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OptHours), Value = name.OptHours });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.IsEnableEstimate), Value = name.IsEnableEstimate });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RuleDescript), Value = name.RuleDescript });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RepeatTag), Value = name.RepeatTag });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Folderuuid), Value = name.Folderuuid });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FinishTaskuuid), Value = name.FinishTaskuuid });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FinishDate), Value = name.FinishDate });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.DefaultRegion), Value = name.DefaultRegion });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CreateTime), Value = name.CreateTime });
            sQLiteParameters.Add(new SQLiteParameter { ParameterName = MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.UpdateTime), Value = name.UpdateTime });

            // Like the select builders, this one returns the command without running it.
            var iCommand = new ICommand { Connection = connection, SqlText = mysqlString.ToString() };
            iCommand.Parameters = sQLiteParameters.ToArray();
            return iCommand;
        }
        #endregion

        #region 获取单次出价及是否存在
        /// <summary>
        /// 获取单次出价
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="price"></param>
        /// <returns>是否存在</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool GetOneBidPriceByKeywordId(DbConnection connection, out decimal price)
        {
            // -1 marks "no price read"; the return value at the end depends on whether this marker
            // is still in place.
            decimal tmpPrice = -1;

            MySqlString mysqlString = new MySqlString();
            // The query has no filter, so every row of OneBid is read.
            mysqlString.Append("SELECT Price FROM OneBid");
            var iCommand = new ICommand { Connection = connection, SqlText = mysqlString.ToString() };

            // The read goes through GetDataReader on a new instance of this class. The lambda
            // captures tmpPrice, so whatever it assigns is what this method sees afterwards.
            DBidKeywordRules dBidOneBid = new DBidKeywordRules();

            dBidOneBid.GetDataReader(connection, iCommand, (reader) =>
            {
                // The loop overwrites tmpPrice for each row, so the last row with a non-NULL price
                // decides the result.
                while (reader.Read())
                {
                    try
                    {
                        object obj = null;
                        obj = reader["Price"];

                        // A NULL price is skipped and leaves the earlier value untouched.
                        if (obj != System.DBNull.Value)
                        {
                            // Convert.ToDecimal raises an error if the stored value cannot be
                            // turned into a decimal.
                            tmpPrice = Convert.ToDecimal(obj);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A conversion error stops the loop and passes up to the caller of this
                        // method.
                        throw ex;
                    }
                }
            });
            price = tmpPrice;
            // The method returns false when no row gave a price. That happens when OneBid is
            // empty, when every Price is NULL, or when the last stored price is exactly -1. For
            // example, rows 3.5 then NULL give price 3.5 and true.
            if (tmpPrice == -1)
                return false;
            else
                return true;
        }
        #endregion

        /// <summary>
        /// 获取计划拥有规则的数量
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICommand GetHaveRuleCount(DbConnection connection, List<SqlWhere> wheres)
        {
            // The builder wraps count(*) with the caller's filter. With no GROUP BY it yields
            // exactly one row holding one number, which is 0 when nothing matches.
            MySqlString mysqlString = new MySqlString();
            mysqlString.Append("select count(*) from BidKeywordRules ");
            List<SQLiteParameter> sQLiteParameters = new List<SQLiteParameter>();

            MySQLTools.GetWhere(wheres, ref mysqlString, ref sQLiteParameters);
            var iCommand = new ICommand { Connection = connection, SqlText = mysqlString.ToString() };
            iCommand.Parameters = sQLiteParameters.ToArray();
            return iCommand;
        }

        #region 获取暂停时段规则（分账户获取）

        /// <summary>
        /// 查询暂停时段规则
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICommand GetWaysRuleCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            // The builder selects only KeyWordID, Ways and OutOfTimeInterval for the rows the
            // filter matches. It has no group, sort or limit.
            MySqlString mysqlString = new MySqlString();
            mysqlString.Append("select ");
            // The column names come from the enum member names, so renaming an enum member changes
            // the SQL.
            mysqlString.Append(ColumnName.EBidKeywordRules.KeyWordID.ToString());
            mysqlString.Append("," + ColumnName.EBidKeywordRules.Ways.ToString());
            mysqlString.Append("," + ColumnName.EBidKeywordRules.OutOfTimeInterval.ToString());
            mysqlString.Append(" from BidKeywordRules ");
            List<SQLiteParameter> sQLiteParameters = new List<SQLiteParameter>();

            MySQLTools.GetWhere(wheres, ref mysqlString, ref sQLiteParameters);
            var iCommand = new ICommand { Connection = connection, SqlText = mysqlString.ToString() };
            iCommand.Parameters = sQLiteParameters.ToArray();
            return iCommand;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICommand GetKeywordIdCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            // Although the name mentions an id, this command returns a row count, the same as
            // GetHaveRuleCount.
            MySqlString mysqlString = new MySqlString();
            List<SQLiteParameter> sQLiteParameters = new List<SQLiteParameter>();

            // The text differs from GetHaveRuleCount only in letter case, and SQLite keywords do
            // not depend on case.
            mysqlString.Append("SELECT count(*) FROM BidKeywordRules ");
            MySQLTools.GetWhere(wheres, ref mysqlString, ref sQLiteParameters);
            var iCommand = new ICommand { Connection = connection, SqlText = mysqlString.ToString() };
            iCommand.Parameters = sQLiteParameters.ToArray();
            return iCommand;
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SyncUpdateRules(DBKey dbKey, MBidKeywordRules rules, List<SqlWhere> wheres)
        {
            // The connection is looked up through ManagerConnection for the given dbKey.
            var c = ManagerConnection.GetSQLiteConnection(dbKey);

            // GetUpdateCommand comes from the base class and is given the rule values and the
            // filter that picks the rows to update.
            var iCommand = GetUpdateCommand(c, rules, wheres);

            // The method returns the result of base.SynchroExec as it is. The null callback and
            // null cancel token are cast to their types so the call resolves to one overload.
            return base.SynchroExec(c, iCommand, (DBNonQueryCallBack)null, (MDBTaskCancle)null);
        }
    }
}
