/*
 * Builds SQLite command objects for the keyword day conversion report table and runs select
 * queries against it through the DBSqliteManager base class. Each builder writes SQL text into a
 * string buffer, with column names from MKeywordDayConvReportBase.GetColumnString wrapped in
 * backticks, and collects SQLiteParameter values whose names match the @ placeholders in that
 * text. The result is an ICommand that carries the connection, text and parameter array, and the
 * caller executes it. Where, group, sort and limit text come from the MySQLTools helpers and are
 * appended after a literal WHERE. GetList and ExecuteScalar build the same kind of select but run
 * it at once, through the base reader and scalar methods.
 */
namespace Pro.BidShenma.Dal.BidReport
{
    using Pro.BidShenma.Model.BidReport;
    using Pro.BidShenma.Model.BidReport.ColumnName;
    using ColumnName = Pro.BidShenma.Model.BidReport.ColumnName;
    using Pro.BidSqlite;
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.SQLite;
    using System.Runtime.CompilerServices;
    using System.Text;

    /// <summary>
    /// DKeywordDayConvReport的Base实现类
    /// </summary>
    public class DKeywordDayConvReportBase : DBSqliteManager
    {
        #region 抽取的common内部方法
        /// <summary>
        /// Writes the select list for GetList into the buffer it is given. Column text comes from
        /// the enum's ToString, so it is the member name. For example, {KeywordID, Conv} gives
        /// "`KeywordID`, `Conv`".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void getColumnsStr(EKeywordDayConvReport[] columns, MySqlString sb)
        {
            // A null array and a zero-length array are handled the same way and both select every
            // column.
            if (columns == null || columns.Length == 0)
            {
                sb.Append("*");
            }
            else
            {
                foreach (EKeywordDayConvReport column in columns)
                {
                    sb.Append("`" + column.ToString() + "`, ");
                }
                // Removes the separator written after the last name, so the list ends on a column
                // name before FROM is appended.
                sb.RemoveLast(", ");
            }
        }

        #endregion


        #region 获取SqlCommand的方法

        /// <summary>
        /// 生成插入command，insert的插入顺序参考MKeywordDayConvReportBase.GetColumnString
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertCommand(DbConnection connection, MKeywordDayConvReport model)
        {
            // The text lists all eight columns, and each placeholder is named by the same column
            // string. The parameters added below must use those exact names so that each value
            // binds to its own placeholder.
            string sqlText = string.Empty;
            List<SQLiteParameter> sqlParameters = new List<SQLiteParameter>();
            sqlText = $"INSERT INTO `{ColumnName.TableName.KeywordDayConvReport}` (`{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.KeywordID)}`, `{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.PlanID)}`, `{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.GroupID)}`, `{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.IdeaID)}`, `{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.ReportDate)}`, `{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.DeviceType)}`, `{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.Conv)}`, `{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.LastUpdateTime)}`) VALUES (@{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.KeywordID)}, @{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.PlanID)}, @{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.GroupID)}, @{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.IdeaID)}, @{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.ReportDate)}, @{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.DeviceType)}, @{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.Conv)}, @{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.LastUpdateTime)})";

            // The parameters are added in the same order as the columns in the text. Every model
            // value is sent, whether or not its IsX flag is set.
            sqlParameters.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.KeywordID), Value = model.KeywordID });
            sqlParameters.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.PlanID), Value = model.PlanID });
            sqlParameters.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.GroupID), Value = model.GroupID });
            sqlParameters.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.IdeaID), Value = model.IdeaID });
            sqlParameters.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.ReportDate), Value = model.ReportDate });
            sqlParameters.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.DeviceType), Value = model.DeviceType });
            sqlParameters.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.Conv), Value = model.Conv });
            sqlParameters.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.LastUpdateTime), Value = model.LastUpdateTime });

            // Only builds the command. Nothing is executed here, and the connection is stored for
            // the caller to use.
            ICommand sqlCommand = new ICommand { Connection = connection, SqlText = sqlText, Parameters = sqlParameters.ToArray() };

            return sqlCommand;
        }

        /// <summary>
        /// 拼接insert语句
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="models"></param>
        /// <param name="pattern">INSERT语句插入模式(log尽量使用IGNORE, 遇到错误丢弃目标行, 不返回任何错误)</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MKeywordDayConvReport> models, EInsertPattern pattern = EInsertPattern.Default)
        {
            // This list is never filled. Values are written straight into the SQL text, so the
            // command carries an empty parameter array.
            List<SQLiteParameter> sqlParameters = new List<SQLiteParameter>();
            StringBuilder sb = new StringBuilder();
            // The leading keyword comes from the pattern. The parameter's doc comment describes
            // the IGNORE mode, which skips rows that fail.
            sb.Append(pattern.GetInsertPatternStr() + $" INTO `{ColumnName.TableName.KeywordDayConvReport}` (");
            sb.Append("`" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.KeywordID) + "`, ");
            sb.Append("`" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.PlanID) + "`, ");
            sb.Append("`" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.GroupID) + "`, ");
            sb.Append("`" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.IdeaID) + "`, ");
            sb.Append("`" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.ReportDate) + "`, ");
            sb.Append("`" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.DeviceType) + "`, ");
            sb.Append("`" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.Conv) + "`, ");
            sb.Append("`" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.LastUpdateTime) + "`");
            sb.Append($") VALUES ");
            // Writes one parenthesised tuple per model, in list order, with the eight values in
            // the same order as the column list. Two models give "VALUES (...), (...)".
            foreach (MKeywordDayConvReport model in models)
            {
                sb.Append("(");
                // GetSplicingStr turns each value into its literal SQL text. How a value is
                // formatted or quoted depends on that extension method.
                sb.Append(model.KeywordID.GetSplicingStr() + ", ");
                sb.Append(model.PlanID.GetSplicingStr() + ", ");
                sb.Append(model.GroupID.GetSplicingStr() + ", ");
                sb.Append(model.IdeaID.GetSplicingStr() + ", ");
                sb.Append(model.ReportDate.GetSplicingStr() + ", ");
                sb.Append(model.DeviceType.GetSplicingStr() + ", ");
                sb.Append(model.Conv.GetSplicingStr() + ", ");
                sb.Append(model.LastUpdateTime.GetSplicingStr() + "), ");
            }
            // Drops the trailing ", " left by the last tuple.
            sb.Remove(sb.Length - 2, 2);
            ICommand sqlCommand = new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = sqlParameters.ToArray() };

            return sqlCommand;
        }


        /// <summary>
        /// 获取更新的SqlCommand
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="model"></param>
        /// <param name="wheres">如果 wheres == null ，默认使用 model 的主键列做 where 条件</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetUpdateCommand(DbConnection connection, MKeywordDayConvReport model, List<SqlWhere> wheres)
        {
            // Starts with a 2048-character buffer. Only the columns flagged on the model go into
            // SET.
            MySqlString sqlText = new MySqlString(2048);
            bool hasSplicingStr = false; //标记 sql 语句是否匹配到了字段进行拼接
            List<SQLiteParameter> sqlParameters = new List<SQLiteParameter>();

            sqlText.Append($"UPDATE `{ColumnName.TableName.KeywordDayConvReport}` SET ");
            // Each IsX flag on the model decides whether that column is assigned. KeywordID,
            // IdeaID, ReportDate and DeviceType are never written here, because they form the
            // default key in the WHERE clause below. For example, if only IsConv and
            // IsLastUpdateTime are set, SET holds two assignments and the parameter list holds two
            // values before the key is added.
            if (model.IsPlanID)
            {
                hasSplicingStr = true;
                sqlText.Append($"`{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.PlanID)}`=@{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.PlanID)}, ");
                sqlParameters.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.PlanID), Value = model.PlanID });
            }
            if (model.IsGroupID)
            {
                hasSplicingStr = true;
                sqlText.Append($"`{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.GroupID)}`=@{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.GroupID)}, ");
                sqlParameters.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.GroupID), Value = model.GroupID });
            }
            if (model.IsConv)
            {
                hasSplicingStr = true;
                sqlText.Append($"`{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.Conv)}`=@{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.Conv)}, ");
                sqlParameters.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.Conv), Value = model.Conv });
            }
            if (model.IsLastUpdateTime)
            {
                hasSplicingStr = true;
                sqlText.Append($"`{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.LastUpdateTime)}`=@{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.LastUpdateTime)}, ");
                sqlParameters.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.LastUpdateTime), Value = model.LastUpdateTime });
            }
            // Drops the separator after the last assignment.
            sqlText.RemoveLast(", ");

            sqlText.Append(" WHERE ");
            // When no flag was set, the method returns a command with empty SqlText and no
            // parameters instead of the partly built statement. An empty SqlText therefore means
            // there was nothing to update.
            if (!hasSplicingStr)
            {
                return new ICommand { Connection = connection, SqlText = "" };
            }
            // With no custom conditions, the row is matched on the four key columns joined by AND,
            // with values taken from the same model.
            if (wheres == null)
            {
                sqlText.Append($"`{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.KeywordID)}`=@{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.KeywordID)}");
                sqlParameters.Add(new SQLiteParameter() { ParameterName = EKeywordDayConvReport.KeywordID.ToString(), Value = model.KeywordID });

                sqlText.Append(" AND ");
                sqlText.Append($"`{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.IdeaID)}`=@{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.IdeaID)}");
                sqlParameters.Add(new SQLiteParameter() { ParameterName = EKeywordDayConvReport.IdeaID.ToString(), Value = model.IdeaID });

                sqlText.Append(" AND ");
                sqlText.Append($"`{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.ReportDate)}`=@{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.ReportDate)}");
                sqlParameters.Add(new SQLiteParameter() { ParameterName = EKeywordDayConvReport.ReportDate.ToString(), Value = model.ReportDate });

                sqlText.Append(" AND ");
                sqlText.Append($"`{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.DeviceType)}`=@{MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.DeviceType)}");
                sqlParameters.Add(new SQLiteParameter() { ParameterName = EKeywordDayConvReport.DeviceType.ToString(), Value = model.DeviceType });
            }
            else
            {
                // GetWhere takes both the text and the parameter list by ref and appends the
                // condition text and its parameters to them.
                MySQLTools.GetWhere(wheres, ref sqlText, ref sqlParameters);
            }

            ICommand sqlCommand = new ICommand { Connection = connection, SqlText = sqlText.ToString(), Parameters = sqlParameters.ToArray() };

            return sqlCommand;
        }

        /// <summary>
        /// 生成delete语句
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres">必须要有where，要不然就使用DropTable</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            // The WHERE keyword is always written, so every condition comes from wheres. Per the
            // doc comment, callers must pass conditions here, and whole-table removal belongs to
            // DropTable.
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> sqlParameters = new List<SQLiteParameter>();

            sqlText.Append($"DELETE FROM `{ColumnName.TableName.KeywordDayConvReport}` WHERE ");

            // Any parameters for the conditions are added by GetWhere and are carried into the
            // command below.
            MySQLTools.GetWhere(wheres, ref sqlText, ref sqlParameters);

            ICommand sqlCommand = new ICommand { Connection = connection, SqlText = sqlText.ToString(), Parameters = sqlParameters.ToArray() };

            return sqlCommand;
        }


        /// <summary>
        /// SearchFunc sql语句生成
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="group"></param>
        /// <param name="limit"></param>
        /// <param name="column">必须调用 base.CreateSearchFunc 方法生成的值。防止 sql 注入</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            // The column text is placed between SELECT and FROM exactly as given. The doc comment
            // requires it to come from CreateSearchFunc.
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> sqlParameters = new List<SQLiteParameter>();

            // The trailing "WHERE " is followed directly by whatever GetWhere appends next.
            sqlText.Append("SELECT " + column + $" FROM `{ColumnName.TableName.KeywordDayConvReport}` WHERE ");

            MySQLTools.GetWhere(wheres, ref sqlText, ref sqlParameters);
            // The clauses are appended in the order group, sort, limit, and each helper's output
            // is placed directly after the WHERE text.
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));

            ICommand sqlCommand = new ICommand { Connection = connection, SqlText = sqlText.ToString(), Parameters = sqlParameters.ToArray() };

            return sqlCommand;
        }
        /// <summary>
        /// GetList, SearchList sql语句生成
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="group"></param>
        /// <param name="limit"></param>
        /// <param name="columns">要查询的列名(对应的实体类属性名)，如果为 null ，则是查询所有</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKeywordDayConvReport[] columns)
        {
            // Unlike getColumnsStr, this builds the select list from GetColumnString, so the names
            // match the ones the insert and update builders use.
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> sqlParameters = new List<SQLiteParameter>();

            sqlText.Append("SELECT ");
            // Null and empty arrays both produce "*".
            if (columns == null || columns.Length == 0)
            {
                sqlText.Append($"*");
            }
            else
            {
                foreach (EKeywordDayConvReport column in columns)
                {
                    // Each column is wrapped in backticks and followed by ", ". The last separator
                    // is removed before FROM is appended.
                    sqlText.Append($"`" + MKeywordDayConvReportBase.GetColumnString(column) + "`, ");
                }
                sqlText.RemoveLast(", ");
            }
            sqlText.Append($" FROM `{ColumnName.TableName.KeywordDayConvReport}` WHERE ");

            MySQLTools.GetWhere(wheres, ref sqlText, ref sqlParameters);
            // Group, sort and limit are appended in the same order as in the other select
            // builders.
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));

            ICommand sqlCommand = new ICommand { Connection = connection, SqlText = sqlText.ToString(), Parameters = sqlParameters.ToArray() };

            return sqlCommand;
        }
       
        #endregion
        
        

        /// <summary>
        /// GetList，SearchList方法的完整实现
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<MKeywordDayConvReport> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKeywordDayConvReport[] columns)
        {
            // Builds the same statement as the GetSelectCommand overload that takes enum columns,
            // then runs it and maps each row into a model.
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> sqlParameters = new List<SQLiteParameter>();
            sqlText.Append("SELECT ");
            // The select list text comes from the shared helper, which uses the enum member names.
            getColumnsStr(columns, sqlText);
            sqlText.Append($" FROM `{ColumnName.TableName.KeywordDayConvReport}` WHERE ");

            MySQLTools.GetWhere(wheres, ref sqlText, ref sqlParameters);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));

            #region 结果集变量声明
            // Records which columns the query selected, so the reader only indexes those columns.
            // With null or empty columns every entry is true. With {Conv}, only Conv is true and
            // the other seven are false.
            Dictionary<EKeywordDayConvReport, bool> DicBools = new Dictionary<EKeywordDayConvReport, bool>();
            // Enum.GetValues covers every member, so each lookup on DicBools below finds a key.
            foreach (EKeywordDayConvReport column in Enum.GetValues(typeof(EKeywordDayConvReport)))
            {
                DicBools[column] = (columns == null || columns.Length == 0);
            }
            // A zero-length array skips this loop. In that case every entry was already set to
            // true above.
            if (columns != null)
            {
                foreach (EKeywordDayConvReport column in columns)
                {
                    DicBools[column] = true;
                }
            }
            #endregion
            List<MKeywordDayConvReport> list = new List<MKeywordDayConvReport>();
            // The base GetDataReader passes the reader to this callback. The list is captured by
            // the lambda, filled inside it, and returned once the call comes back.
            base.GetDataReader(connection, new ICommand { Connection = connection, SqlText = sqlText.ToString(), Parameters = sqlParameters.ToArray() }, reader =>
            {
                // Reads until Read returns false, and creates one model for each row.
                while (reader.Read())
                {
                    MKeywordDayConvReport t = new MKeywordDayConvReport();

                    #region 设置实体类的属性值
                    // Holds each raw column value so it can be checked for DBNull before the typed
                    // cast.
                    object obj = null; //结果集
                    if (DicBools[EKeywordDayConvReport.KeywordID])
                    {
                        obj = reader[MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.KeywordID)];
                        // A database NULL leaves that property unset, because its setter is not
                        // called. The Set methods are the only path by which a value reaches the
                        // model here.
                        if (obj != DBNull.Value)
                            t.SetKeywordID((long)obj);
                    }
                    if (DicBools[EKeywordDayConvReport.PlanID])
                    {
                        obj = reader[MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.PlanID)];
                        if (obj != DBNull.Value)
                            t.SetPlanID((long)obj);
                    }
                    if (DicBools[EKeywordDayConvReport.GroupID])
                    {
                        obj = reader[MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.GroupID)];
                        if (obj != DBNull.Value)
                            t.SetGroupID((long)obj);
                    }
                    if (DicBools[EKeywordDayConvReport.IdeaID])
                    {
                        obj = reader[MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.IdeaID)];
                        if (obj != DBNull.Value)
                            t.SetIdeaID((long)obj);
                    }
                    if (DicBools[EKeywordDayConvReport.ReportDate])
                    {
                        obj = reader[MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.ReportDate)];
                        // ReportDate is unboxed as DateTime, so the reader must return a DateTime
                        // for this column.
                        if (obj != DBNull.Value)
                            t.SetReportDate((DateTime)obj);
                    }
                    if (DicBools[EKeywordDayConvReport.DeviceType])
                    {
                        obj = reader[MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.DeviceType)];
                        // DeviceType is the only column unboxed as int, so the reader must return
                        // an Int32 for it.
                        if (obj != DBNull.Value)
                            t.SetDeviceType((int)obj);
                    }
                    if (DicBools[EKeywordDayConvReport.Conv])
                    {
                        obj = reader[MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.Conv)];
                        if (obj != DBNull.Value)
                            t.SetConv((long)obj);
                    }
                    if (DicBools[EKeywordDayConvReport.LastUpdateTime])
                    {
                        obj = reader[MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.LastUpdateTime)];
                        // LastUpdateTime is unboxed as DateTime, in the same way as ReportDate.
                        if (obj != DBNull.Value)
                            t.SetLastUpdateTime((DateTime)obj);
                    }
                    #endregion

                    // Rows are added in the order the reader returns them, which follows the sort
                    // text if there is any.
                    list.Add(t);
                }
            });
            return list;
        }

        /// <summary>
        /// Returns only the first column of the first row. The value passed in is placed into the
        /// SELECT list as raw text, so it can be an expression such as an aggregate, with the same
        /// where, group, sort and limit handling as the other queries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            // The WHERE, group, sort and limit text is built the same way as in GetList.
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> sqlParameters = new List<SQLiteParameter>();
            sqlText.Append($"SELECT ");
            // For example, passing "COUNT(*)" gives "SELECT COUNT(*) FROM `...` WHERE " followed
            // by the condition text.
            sqlText.Append(sarchvalue);
            sqlText.Append($" FROM `{ColumnName.TableName.KeywordDayConvReport}` WHERE ");

            MySQLTools.GetWhere(wheres, ref sqlText, ref sqlParameters);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));

            // The value is returned as an untyped object, and the caller casts it to the type it
            // expects.
            return base.ExecuteScalar(connection, new ICommand { Connection = connection, SqlText = sqlText.ToString(), Parameters = sqlParameters.ToArray() });
        }
    }

}
