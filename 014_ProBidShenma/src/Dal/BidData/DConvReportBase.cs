/*
 * Builds SQLite commands for the ConvReport table and runs the select queries that turn rows back
 * into MConvReport models. Each builder puts together SQL text, collects its parameters in a list,
 * and wraps both in an ICommand bound to the caller's connection. Only GetList and ExecuteScalar
 * run anything, and they do so through the base class. Column names come from M.GetColumnString.
 * WHERE, GROUP, ORDER and LIMIT text comes from MySQLTools, always appended in that order. Update
 * writes only the fields whose Is* flags are set, and GetList fills only the columns it selected.
 */
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using ColumnsName = Pro.BidShenma.Model.BidData.ColumnName.EConvReport;
using M = Pro.BidShenma.Model.BidData.MConvReportBase;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// Holds no state of its own, so each call builds its SQL text and parameter list from scratch,
    /// and the same instance can be reused across tables' worth of calls on any connection.
    /// </summary>
    public class DConvReportBase : DBSqliteManager
    {
        #region GetColumnsStr
        /// <summary>
        /// sql语句获取指定的列 columns为null或为0个时 获取所有列
        /// 逐个添加指定列名，加逗号隔开
        /// </summary>
        /// <param name="columns">枚举</param>
        /// <param name="sb">sql语句</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void getColumnsStr(ColumnsName[] columns, MySqlString sb)
        {
            // With no requested columns the select falls back to "* ", which returns every column
            // of ConvReport.
            if (columns == null || columns.Length == 0)
            {
                sb.Append("* ");
            }
            else
            {
                foreach (var item in columns)
                {
                    // Each column name comes from the enum member's ToString, not from
                    // M.GetColumnString, so the text is the member name as declared.
                    sb.Append("" + item.ToString() + ",");
                }
                // The loop leaves a trailing comma, for example "PlanID,Conv,", and this step
                // trims it to "PlanID,Conv" so the FROM clause can follow.
                sb.RemoveLast(",");
            }
        }
        #endregion

        #region GetInsertCommand 单条插入
        /// <summary>
        /// 获取插入方法 ICommand
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="model">当前操作对象</param>
        /// <returns>返回iCommand</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertCommand(DbConnection connection, MConvReport model)
        {
            string sql = string.Empty;
            List<SQLiteParameter> lisPar = new List<SQLiteParameter>();
            // The column list and the values list name the same eight columns in the same order,
            // and each placeholder is "@" plus the column string, so every parameter added below
            // binds by that name.
            sql = $"INSERT INTO [ConvReport] ({M.GetColumnString(ColumnsName.KeywordID)},{M.GetColumnString(ColumnsName.PlanID)},{M.GetColumnString(ColumnsName.GroupID)},{M.GetColumnString(ColumnsName.IdeaID)},{M.GetColumnString(ColumnsName.ReportDate)},{M.GetColumnString(ColumnsName.DeviceType)},{M.GetColumnString(ColumnsName.Conv)},{M.GetColumnString(ColumnsName.LastUpdateTime)}) values (@{M.GetColumnString(ColumnsName.KeywordID)},@{M.GetColumnString(ColumnsName.PlanID)},@{M.GetColumnString(ColumnsName.GroupID)},@{M.GetColumnString(ColumnsName.IdeaID)},@{M.GetColumnString(ColumnsName.ReportDate)},@{M.GetColumnString(ColumnsName.DeviceType)},@{M.GetColumnString(ColumnsName.Conv)},@{M.GetColumnString(ColumnsName.LastUpdateTime)});";
            lisPar.Add(new SQLiteParameter { ParameterName = M.GetColumnString(ColumnsName.KeywordID), Value = model.KeywordID });
            lisPar.Add(new SQLiteParameter { ParameterName = M.GetColumnString(ColumnsName.PlanID), Value = model.PlanID });
            lisPar.Add(new SQLiteParameter { ParameterName = M.GetColumnString(ColumnsName.GroupID), Value = model.GroupID });
            lisPar.Add(new SQLiteParameter { ParameterName = M.GetColumnString(ColumnsName.IdeaID), Value = model.IdeaID });
            lisPar.Add(new SQLiteParameter { ParameterName = M.GetColumnString(ColumnsName.ReportDate), Value = model.ReportDate });
            // DeviceType is stored as its integer value, and GetList casts the stored value back
            // to the enum type when reading.
            lisPar.Add(new SQLiteParameter { ParameterName = M.GetColumnString(ColumnsName.DeviceType), Value = (int)model.DeviceType });
            lisPar.Add(new SQLiteParameter { ParameterName = M.GetColumnString(ColumnsName.Conv), Value = model.Conv });
            lisPar.Add(new SQLiteParameter { ParameterName = M.GetColumnString(ColumnsName.LastUpdateTime), Value = model.LastUpdateTime });
            // The command is returned without being executed, so the caller decides when and in
            // which transaction it runs.
            return new ICommand { Connection = connection, SqlText = sql, Parameters = lisPar.ToArray() };
        }
        #endregion

        #region GetInsertBySplicingCommand 集合插入 字符串拼接
        /// <summary>
        /// 获取插入方法 ICommand
        /// sql语句字符串拼接
        /// 批量插入数据
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="models">当前操作对象</param>
        /// <param name="pattern">插入模式</param>
        /// <returns>返回iCommand</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MConvReport> models, EInsertPattern pattern = EInsertPattern.Normal)
        {
            List<SQLiteParameter> lisPar = new List<SQLiteParameter>();
            StringBuilder sb = new StringBuilder();
            // The leading keyword comes from GetInsertPatternStr for the chosen pattern, with
            // Normal as the default, and "INTO" is appended straight after it, so that string must
            // end with a space.
            sb.Append(MySQLTools.GetInsertPatternStr(pattern) + "INTO [ConvReport] (");
            sb.Append("" + M.GetColumnString(ColumnsName.KeywordID) + ",");
            sb.Append("" + M.GetColumnString(ColumnsName.PlanID) + ",");
            sb.Append("" + M.GetColumnString(ColumnsName.GroupID) + ",");
            sb.Append("" + M.GetColumnString(ColumnsName.IdeaID) + ",");
            sb.Append("" + M.GetColumnString(ColumnsName.ReportDate) + ",");
            sb.Append("" + M.GetColumnString(ColumnsName.DeviceType) + ",");
            sb.Append("" + M.GetColumnString(ColumnsName.Conv) + ",");
            sb.Append("" + M.GetColumnString(ColumnsName.LastUpdateTime) + ")");
            sb.Append(" values");
            // Every model becomes one parenthesised tuple, with its values written into the text
            // by GetSplicingStr instead of as parameters. Two models give "values(...),(...),"
            // before the final trim.
            foreach (var model in models)
            {
                sb.Append("(");
                sb.Append(MySQLTools.GetSplicingStr(model.KeywordID) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.PlanID) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.GroupID) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.IdeaID) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.ReportDate) + ",");
                sb.Append(MySQLTools.GetSplicingStr((int)model.DeviceType) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.Conv) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.LastUpdateTime) + "),");
            }
            // Drops the comma left after the last tuple, so the statement ends with ")".
            sb.Remove(sb.Length - 1, 1);
            // The parameter list stays empty because every value is already in the SQL text.
            return new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = lisPar.ToArray() };
        }
        #endregion

        #region GetUpdateCommand
        /// <summary>
        /// 获取更新方法 ICommand
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="model">当前操作对象</param>
        /// <param name="wheres">更新条件，如果不填则根据ID更新</param>
        /// <returns>返回iCommand</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetUpdateCommand(DbConnection connection, MConvReport model, List<SqlWhere> wheres)
        {
            MySqlString sb = new MySqlString(2048);
            // Records whether at least one SET assignment was written, which decides below whether
            // a real UPDATE is returned at all.
            bool isExist = false;
            List<SQLiteParameter> lisPar = new List<SQLiteParameter>();
            sb.Append("UPDATE [ConvReport] SET ");

            // Only PlanID, GroupID, Conv and LastUpdateTime can be changed, and only when the
            // model's matching Is flag is set. KeywordID, IdeaID, ReportDate and DeviceType are
            // never written here, because they identify the row.
            if (model.IsPlanID)
            {
                isExist = true;
                sb.Append("" + M.GetColumnString(ColumnsName.PlanID) + " = @" + M.GetColumnString(ColumnsName.PlanID) + ",");
                lisPar.Add(new SQLiteParameter { ParameterName = M.GetColumnString(ColumnsName.PlanID), Value = model.PlanID });
            }
            if (model.IsGroupID)
            {
                isExist = true;
                sb.Append("" + M.GetColumnString(ColumnsName.GroupID) + " = @" + M.GetColumnString(ColumnsName.GroupID) + ",");
                lisPar.Add(new SQLiteParameter { ParameterName = M.GetColumnString(ColumnsName.GroupID), Value = model.GroupID });
            }
            if (model.IsConv)
            {
                isExist = true;
                sb.Append("" + M.GetColumnString(ColumnsName.Conv) + " = @" + M.GetColumnString(ColumnsName.Conv) + ",");
                lisPar.Add(new SQLiteParameter { ParameterName = M.GetColumnString(ColumnsName.Conv), Value = model.Conv });
            }
            if (model.IsLastUpdateTime)
            {
                isExist = true;
                sb.Append("" + M.GetColumnString(ColumnsName.LastUpdateTime) + " = @" + M.GetColumnString(ColumnsName.LastUpdateTime) + ",");
                lisPar.Add(new SQLiteParameter { ParameterName = M.GetColumnString(ColumnsName.LastUpdateTime), Value = model.LastUpdateTime });
            }
            // Each assignment ends with a comma, so the last one is trimmed before the WHERE
            // keyword is appended.
            sb.RemoveLast(",");
            sb.Append(" WHERE ");
            // When no flag was set, the built text is thrown away and a harmless "SELECT 1;" is
            // returned, so callers always get a command they can run.
            if (!isExist)
            {
                return new ICommand { Connection = connection, SqlText = "SELECT 1;" };
            }
            else
            {
                // With null conditions, the row is matched on KeywordID, IdeaID, ReportDate and
                // DeviceType from the model. Those four fields must therefore hold the target
                // row's values even though they are not updated.
                if (wheres == null)
                {
                    sb.Append(" ");
                    sb.Append("" + M.GetColumnString(ColumnsName.KeywordID) + " = @" + M.GetColumnString(ColumnsName.KeywordID));
                    // This parameter's name comes from the enum member's ToString, while the
                    // placeholder in the text uses M.GetColumnString.
                    lisPar.Add(new SQLiteParameter { ParameterName = ColumnsName.KeywordID.ToString(), Value = model.KeywordID });
                    sb.Append(" AND ");
                    sb.Append("" + M.GetColumnString(ColumnsName.IdeaID) + " = @" + M.GetColumnString(ColumnsName.IdeaID));
                    lisPar.Add(new SQLiteParameter { ParameterName = ColumnsName.IdeaID.ToString(), Value = model.IdeaID });
                    sb.Append(" AND ");
                    sb.Append("" + M.GetColumnString(ColumnsName.ReportDate) + " = @" + M.GetColumnString(ColumnsName.ReportDate));
                    lisPar.Add(new SQLiteParameter { ParameterName = ColumnsName.ReportDate.ToString(), Value = model.ReportDate });
                    sb.Append(" AND ");
                    sb.Append("" + M.GetColumnString(ColumnsName.DeviceType) + " = @" + M.GetColumnString(ColumnsName.DeviceType));
                    // DeviceType is compared as an integer, matching how both insert builders
                    // store it.
                    lisPar.Add(new SQLiteParameter { ParameterName = ColumnsName.DeviceType.ToString(), Value = (int)model.DeviceType });
                }
                else
                {
                    // Caller-supplied conditions are appended to the same builder, and their
                    // parameters are added to the same list, through the ref arguments.
                    MySQLTools.GetWhere(wheres, ref sb, ref lisPar);
                }
                // The parameter array holds the SET values first, followed by the WHERE values.
                return new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = lisPar.ToArray() };
            }


        }
        #endregion

        #region GetDeleteCommand
        /// <summary>
        /// 获取删除方法 ICommand
        /// 根据wheres构造删除sql语句
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">条件集合</param>
        /// <returns>返回iCommand</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            // Every delete goes through GetWhere, so what the wheres list contains decides which
            // rows are removed.
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> lisPar = new List<SQLiteParameter>();
            //构造删除sql语句  
            sb.Append("DELETE FROM [ConvReport]  WHERE ");
            // The WHERE keyword is always written before GetWhere runs, so the conditions text has
            // to follow it directly.
            MySQLTools.GetWhere(wheres, ref sb, ref lisPar);
            return new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = lisPar.ToArray() };
        }
        #endregion

        #region GetSelectCommand

        /// <summary>
        /// 不带泛型的获取Select方法
        /// 获取Select的CommonBase
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">条件集合</param>
        /// <param name="sorts">排序规则：sortType 1 顺序 2逆序</param>
        /// <param name="group">分组规则,如果不分组 忽略该参数</param>
        /// <param name="limit">筛选数量</param>
        /// <param name="column">筛选 字段 如 count(ID) 等库函数</param>
        /// <returns>返回iCommand</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> lisPar = new List<SQLiteParameter>();
            // The column text is inserted exactly as given, which lets callers pass expressions
            // such as count(KeywordID) instead of plain column names.
            sb.Append($"SELECT {column} FROM [ConvReport]  WHERE ");
            MySQLTools.GetWhere(wheres, ref sb, ref lisPar);
            // Group, sort and limit text are appended in this fixed order after the WHERE
            // conditions.
            sb.Append(MySQLTools.GroupToString(group));
            // The sort text follows the group text, so grouped queries are ordered after grouping.
            // The limit always comes last.
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            return new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = lisPar.ToArray() };
        }

        /// <summary>
        /// 不带泛型的获取Select方法
        /// 获取Select的CommonBase
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">条件集合</param>
        /// <param name="sorts">排序规则：sortType 1 顺序 2逆序</param>
        /// <param name="group">分组规则,如果不分组 忽略该参数</param>
        /// <param name="limit">筛选数量,如果不筛选数量  忽略该参数</param>
        /// <param name="columns">筛选返回字段名</param>
        /// <returns>返回iCommand</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnsName[] columns)
        {
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> lisPar = new List<SQLiteParameter>();
            sb.Append($"SELECT ");
            // Unlike getColumnsStr, this overload turns each requested column into text through
            // M.GetColumnString.
            if (columns == null || columns.Length == 0)
            {
                sb.Append($"* ");
            }
            else
            {
                foreach (var item in columns)
                {
                    sb.Append($"{M.GetColumnString(item)},");
                }
                // Removes the comma after the last requested column before FROM is appended.
                sb.RemoveLast(",");
            }
            sb.Append($" FROM [ConvReport]  WHERE ");
            MySQLTools.GetWhere(wheres, ref sb, ref lisPar);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            return new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = lisPar.ToArray() };
        }

        /// <summary>
        /// 获取对象集合
        /// 自动构造 wheres,sorts,limit,group信息
        /// 自动构造 model对象
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">条件集合</param>
        /// <param name="sorts">排序规则：sortType 1 顺序 2逆序</param>
        /// <param name="group">分组规则,如果不分组 忽略该参数</param>
        /// <param name="limit">筛选数量,如果不筛选数量  忽略该参数</param>
        /// <param name="columns">筛选返回字段名</param>
        /// <returns>返回对象集合</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<MConvReport> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnsName[] columns)
        {
            List<MConvReport> list = null;
            MySqlString sb = new MySqlString();
            var lisPar = new List<SQLiteParameter>();
            sb.Append($"SELECT ");
            // Writes either "* " or the requested column names, using the enum member names.
            getColumnsStr(columns, sb);
            sb.Append($" FROM [ConvReport]  WHERE ");

            MySQLTools.GetWhere(wheres, ref sb, ref lisPar);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            // Records, for each ConvReport column, whether the reader will contain it. Only those
            // columns are read back, because unselected ones are missing from the result.
            Dictionary<ColumnName.EConvReport, bool> dicBools = new Dictionary<ColumnName.EConvReport, bool>();
            foreach (ColumnName.EConvReport item in Enum.GetValues(typeof(ColumnName.EConvReport)))
            {
                // Every entry starts true for a "*" select and false otherwise. With columns
                // {Conv}, all entries start false and only Conv becomes true below.
                dicBools[item] = columns == null || columns.Length == 0;
            }
            // An empty columns array skips nothing here, since the loop simply does not run and
            // every entry keeps its value of true.
            if (columns != null)
            {
                foreach (var item in columns)
                {
                    dicBools[item] = true;
                }
            }
            // The list is created before the query runs, so it comes back empty, not null, when no
            // rows match.
            list = new List<MConvReport>();
            // The base class runs the command and hands the open reader to this callback, which
            // adds one model per row to the list.
            base.GetDataReader(connection, new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = lisPar.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MConvReport model = new MConvReport();
                    // Holds each raw column value in turn so it can be checked against DBNull
                    // before it is cast.
                    object value = null;//运送临时对象
                    // A DBNull value leaves the model's field unset instead of writing a default
                    // into it.
                    if (dicBools[ColumnName.EConvReport.KeywordID])
                    {
                        value = reader[M.GetColumnString(ColumnName.EConvReport.KeywordID)];
                        if (value != DBNull.Value)
                            model.SetKeywordID((Int64)value);
                    }
                    if (dicBools[ColumnName.EConvReport.PlanID])
                    {
                        value = reader[M.GetColumnString(ColumnName.EConvReport.PlanID)];
                        if (value != DBNull.Value)
                            model.SetPlanID((Int64)value);
                    }
                    if (dicBools[ColumnName.EConvReport.GroupID])
                    {
                        value = reader[M.GetColumnString(ColumnName.EConvReport.GroupID)];
                        if (value != DBNull.Value)
                            model.SetGroupID((Int64)value);
                    }
                    if (dicBools[ColumnName.EConvReport.IdeaID])
                    {
                        value = reader[M.GetColumnString(ColumnName.EConvReport.IdeaID)];
                        if (value != DBNull.Value)
                            model.SetIdeaID((Int64)value);
                    }
                    if (dicBools[ColumnName.EConvReport.ReportDate])
                    {
                        value = reader[M.GetColumnString(ColumnName.EConvReport.ReportDate)];
                        if (value != DBNull.Value)
                            model.SetReportDate((DateTime)value);
                    }
                    if (dicBools[ColumnName.EConvReport.DeviceType])
                    {
                        value = reader[M.GetColumnString(ColumnName.EConvReport.DeviceType)];
                        if (value != DBNull.Value)
                            model.SetDeviceType((Pro.Bidding.Enum.BidEnum.EDeviceType)value);
                    }
                    if (dicBools[ColumnName.EConvReport.Conv])
                    {
                        value = reader[M.GetColumnString(ColumnName.EConvReport.Conv)];
                        if (value != DBNull.Value)
                            model.SetConv((Int64)value);
                    }
                    if (dicBools[ColumnName.EConvReport.LastUpdateTime])
                    {
                        value = reader[M.GetColumnString(ColumnName.EConvReport.LastUpdateTime)];
                        if (value != DBNull.Value)
                            model.SetLastUpdateTime((DateTime)value);
                    }
                    // The model is added even when no flagged column was read, so the list has
                    // exactly one entry per returned row.
                    list.Add(model);
                }
            });
            // Returned after GetDataReader completes, and holds every model added inside the
            // callback.
            return list;

        }

        /// <summary>
        /// Sql查询获取首行首列
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">条件集合</param>
        /// <param name="sorts">排序规则：sortType 1 顺序 2逆序</param>
        /// <param name="group">分组规则,如果不分组 忽略该参数</param>
        /// <param name="limit">筛选数量,如果不筛选数量  忽略该参数</param>
        /// <param name="sarchvalue">类似Count(KeywordID),查询方法</param>
        /// <returns>首行首列的值 没值返回Null</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            MySqlString sql = new MySqlString();
            List<SQLiteParameter> lisPar = new List<SQLiteParameter>();
            sql.Append($"SELECT ");
            // The select expression is inserted verbatim, for example "count(KeywordID)", followed
            // by the usual WHERE, group, sort and limit text.
            sql.Append(sarchvalue);
            sql.Append($" FROM [ConvReport]  WHERE ");
            MySQLTools.GetWhere(wheres, ref sql, ref lisPar);
            sql.Append(MySQLTools.GroupToString(group));
            sql.Append(MySQLTools.SortToString(sorts));
            sql.Append(MySQLTools.LimitToString(limit));
            // Runs through the base class's ExecuteScalar, which returns the first column of the
            // first row.
            return base.ExecuteScalar(connection, new ICommand { Connection = connection, SqlText = sql.ToString(), Parameters = lisPar.ToArray() });
        }
        #endregion
    }
}
