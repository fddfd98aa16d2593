/*
 * Builds SQLite command objects for the ConvReport table and, for reads, runs them and maps the
 * rows back into MConvReport models. Column names come from MConvReportBase.GetColumnString, and
 * MySQLTools supplies the WHERE, GROUP, sort and limit text. Insert, update, delete and the two
 * select builders only return an ICommand holding the connection, SQL text and parameters, so the
 * caller runs it. GetList and ExecuteScalar run their query through the DBSqliteManager base
 * class. The class holds no fields, and each call works on its own local builders, so calls need
 * no particular order.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using System;
using System.Collections.Generic;
using System.Text;
using Pro.BidQH360.Model.BidData;
using System.Data.SQLite;
using System.Data.Common;
using Pro.BidSqlite;
namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// sqlite基础 dal
    /// </summary>
    public class DConvReportBase : DBSqliteManager
    {
        /// <summary>
        /// 获取ColumnEnum 字符串
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="sb"></param>
        protected void getColumnsStr(ColumnName.EConvReport[] columns,MySqlString sb)
        {
            // A null or empty array selects every column with "*", so callers can pass nothing to
            // mean the whole row.
            if (columns == null || columns.Length == 0)
                sb.Append("*");
            else
            {
              // Each column is written as "$Name$," using the enum member's own name from
              // ToString, not GetColumnString. For KeywordID and Conv the text is
              // "$KeywordID$,$Conv$," before the trailing comma is removed.
              foreach(ColumnName.EConvReport col in columns)
            	  sb.Append("$" + col.ToString() + "$,");
              // Drops the comma left after the last column so the list ends cleanly before "
              // FROM".
              sb.RemoveLast(",");
            }
        }

        /// <summary>
        /// 获取插入命令
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="model">要插入的数据</param>
        /// <returns>执行命令</returns>
        public virtual ICommand GetInsertCommand(DbConnection connection, MConvReport model)
        {
            // The initial empty value is always replaced by the full INSERT text below.
            string commandText = string.Empty;
            // Parameters are added in the same order as the columns and placeholders in the
            // statement, one for each of the eight columns.
            List<SQLiteParameter> list = new List<SQLiteParameter>();

            // Column list and VALUES placeholders are built from the same GetColumnString calls in
            // the same order, so the n-th placeholder always names the n-th column. Each
            // placeholder is the column string with an "@" prefix, and the parameters below use
            // the bare column string as their name.
            commandText = @"INSERT INTO ConvReport (" +MConvReportBase.GetColumnString(ColumnName.EConvReport.KeywordID) + "," + MConvReportBase.GetColumnString(ColumnName.EConvReport.PlanID) + "," + MConvReportBase.GetColumnString(ColumnName.EConvReport.GroupID) + "," + MConvReportBase.GetColumnString(ColumnName.EConvReport.IdeaID) + "," + MConvReportBase.GetColumnString(ColumnName.EConvReport.ReportDate) + "," + MConvReportBase.GetColumnString(ColumnName.EConvReport.DeviceType) + "," + MConvReportBase.GetColumnString(ColumnName.EConvReport.Conv) + "," + MConvReportBase.GetColumnString(ColumnName.EConvReport.LastUpdateTime) + @") VALUES (@" + MConvReportBase.GetColumnString(ColumnName.EConvReport.KeywordID) + ",@" + MConvReportBase.GetColumnString(ColumnName.EConvReport.PlanID) + ",@" + MConvReportBase.GetColumnString(ColumnName.EConvReport.GroupID) + ",@" + MConvReportBase.GetColumnString(ColumnName.EConvReport.IdeaID) + ",@" + MConvReportBase.GetColumnString(ColumnName.EConvReport.ReportDate) + ",@" + MConvReportBase.GetColumnString(ColumnName.EConvReport.DeviceType) + ",@" + MConvReportBase.GetColumnString(ColumnName.EConvReport.Conv) + ",@" + MConvReportBase.GetColumnString(ColumnName.EConvReport.LastUpdateTime) + @")";
            list.Add(new SQLiteParameter() { ParameterName = MConvReportBase.GetColumnString(ColumnName.EConvReport.KeywordID), Value = model.KeywordID });
            list.Add(new SQLiteParameter() { ParameterName = MConvReportBase.GetColumnString(ColumnName.EConvReport.PlanID), Value = model.PlanID });
            list.Add(new SQLiteParameter() { ParameterName = MConvReportBase.GetColumnString(ColumnName.EConvReport.GroupID), Value = model.GroupID });
            list.Add(new SQLiteParameter() { ParameterName = MConvReportBase.GetColumnString(ColumnName.EConvReport.IdeaID), Value = model.IdeaID });
            list.Add(new SQLiteParameter() { ParameterName = MConvReportBase.GetColumnString(ColumnName.EConvReport.ReportDate), Value = model.ReportDate });
            // DeviceType is stored as its integer value, not as the enum, here and in every other
            // builder that writes it.
            list.Add(new SQLiteParameter() { ParameterName = MConvReportBase.GetColumnString(ColumnName.EConvReport.DeviceType), Value = (int)model.DeviceType });
            list.Add(new SQLiteParameter() { ParameterName = MConvReportBase.GetColumnString(ColumnName.EConvReport.Conv), Value = model.Conv });
            list.Add(new SQLiteParameter() { ParameterName = MConvReportBase.GetColumnString(ColumnName.EConvReport.LastUpdateTime), Value = model.LastUpdateTime });

            // The command is not executed here; the caller receives connection, text and
            // parameters together and runs them.
            return new ICommand { Connection = connection, SqlText = commandText, Parameters = list.ToArray() };
        }
        /// <summary>
        /// 获取插入命令
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="models">要插入的数据</param>
        /// <param name="pattern">插入模式，默认替换插入</param>
        /// <returns>返回执行命令</returns>
        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MConvReport> models, EInsertPattern pattern = EInsertPattern.REPLACE)
        {
            // This list is never filled, because every value is written into the SQL text, so the
            // command carries an empty parameter array.
            List<SQLiteParameter> list = new List<SQLiteParameter>();
            StringBuilder sb = new StringBuilder();
            // The leading keyword comes from the insert pattern, REPLACE by default, followed by
            // INTO and the $-wrapped table name.
            sb.Append(MySQLTools.GetInsertPatternStr(pattern) + " INTO $ConvReport$ (");
            // The column order set here must match the value order written for each model in the
            // loop below.
            sb.Append("$" + MConvReportBase.GetColumnString(ColumnName.EConvReport.KeywordID) + "$,");
            sb.Append("$" + MConvReportBase.GetColumnString(ColumnName.EConvReport.PlanID) + "$,");
            sb.Append("$" + MConvReportBase.GetColumnString(ColumnName.EConvReport.GroupID) + "$,");
            sb.Append("$" + MConvReportBase.GetColumnString(ColumnName.EConvReport.IdeaID) + "$,");
            sb.Append("$" + MConvReportBase.GetColumnString(ColumnName.EConvReport.ReportDate) + "$,");
            sb.Append("$" + MConvReportBase.GetColumnString(ColumnName.EConvReport.DeviceType) + "$,");
            sb.Append("$" + MConvReportBase.GetColumnString(ColumnName.EConvReport.Conv) + "$,");
            // The last column closes the list without a comma and is followed directly by " VALUES
            // ".
            sb.Append("$" + MConvReportBase.GetColumnString(ColumnName.EConvReport.LastUpdateTime) + "$" + ") VALUES ");

            // Each model becomes one parenthesised row tuple followed by a comma. A null list
            // throws in the foreach.
            foreach (MConvReport model in models)
            {
                sb.Append("(");
                // Values are turned into SQL literals by MySQLTools.GetSplicingStr, not bound as
                // parameters.
                sb.Append(MySQLTools.GetSplicingStr(model.KeywordID) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.PlanID) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.GroupID) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.IdeaID) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.ReportDate) + ",");
                // DeviceType is spliced as its integer value, the same value GetInsertCommand
                // binds.
                sb.Append(MySQLTools.GetSplicingStr((int)model.DeviceType) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.Conv) + ",");
                // The last value closes the tuple and adds the comma that separates it from the
                // next row.
                sb.Append(MySQLTools.GetSplicingStr(model.LastUpdateTime) + "),");
            }
            // Removes the final character. With two models, "(...),(...)," becomes "(...),(...)".
            // With an empty list no tuple was written, so the removed character is the space after
            // VALUES.
            sb.Remove(sb.Length - 1, 1);

            return new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = list.ToArray() };
        }
        /// <summary>
        /// 获取更新命令
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="model">修改的值</param>
        /// <param name="wheres">更新条件</param>
        /// <returns>返回执行命令</returns>
        public virtual ICommand GetUpdateCommand(DbConnection connection, MConvReport model, List<SqlWhere> wheres)
        {
            // The builder is created with an initial size of 2048.
            MySqlString commandText = new MySqlString(2048);
            // Set when at least one column is added to SET. It decides between a real UPDATE and
            // the placeholder command returned further down.
            bool hasColumn=false;
            List<SQLiteParameter> list = new List<SQLiteParameter>();

            // Only PlanID, GroupID, Conv and LastUpdateTime can appear in SET. KeywordID, IdeaID,
            // ReportDate and DeviceType are never changed here and serve as the default row key.
            commandText.Append("UPDATE $ConvReport$ SET");
            // A column is written only when the model's matching Is flag is true, so unset fields
            // keep their stored value.
            if (model.IsPlanID)
            {
                hasColumn = true;
                commandText.Append(" $" + MConvReportBase.GetColumnString(ColumnName.EConvReport.PlanID) + "$" + "=@" + MConvReportBase.GetColumnString(ColumnName.EConvReport.PlanID) + ",");
                list.Add(new SQLiteParameter() { ParameterName = MConvReportBase.GetColumnString(ColumnName.EConvReport.PlanID), Value = model.PlanID });
            }
            if (model.IsGroupID)
            {
                hasColumn = true;
                commandText.Append(" $" + MConvReportBase.GetColumnString(ColumnName.EConvReport.GroupID) + "$" + "=@" + MConvReportBase.GetColumnString(ColumnName.EConvReport.GroupID) + ",");
                list.Add(new SQLiteParameter() { ParameterName = MConvReportBase.GetColumnString(ColumnName.EConvReport.GroupID), Value = model.GroupID });
            }
            if (model.IsConv)
            {
                hasColumn = true;
                commandText.Append(" $" + MConvReportBase.GetColumnString(ColumnName.EConvReport.Conv) + "$" + "=@" + MConvReportBase.GetColumnString(ColumnName.EConvReport.Conv) + ",");
                list.Add(new SQLiteParameter() { ParameterName = MConvReportBase.GetColumnString(ColumnName.EConvReport.Conv), Value = model.Conv });
            }
            if (model.IsLastUpdateTime)
            {
                hasColumn = true;
                commandText.Append(" $" + MConvReportBase.GetColumnString(ColumnName.EConvReport.LastUpdateTime) + "$" + "=@" + MConvReportBase.GetColumnString(ColumnName.EConvReport.LastUpdateTime) + ",");
                list.Add(new SQLiteParameter() { ParameterName = MConvReportBase.GetColumnString(ColumnName.EConvReport.LastUpdateTime), Value = model.LastUpdateTime });
            }
            // Removes the comma after the last assignment. Each assignment starts with a space,
            // which separates it from SET or from the previous comma.
            commandText.RemoveLast(",");
            // The WHERE keyword is written here only for the default-key path. With a
            // caller-supplied list, the text after SET comes from MySQLTools.GetWhere.
            if (wheres == null)
                commandText.Append(" WHERE ");
            // When no Is flag is set there is nothing to update, so a SELECT on a $#NoColumn#$
            // table name with no parameters is returned instead of an UPDATE.
            if (!hasColumn)
                return new ICommand { Connection = connection, SqlText = "SELECT * FROM $#NoColumn#$" };
            // With no conditions given, the row is matched on the four key columns taken from the
            // model. If only IsConv is set, the command carries one SET parameter plus these four
            // key parameters, five in all.
            if (wheres == null)
            {
                commandText.Append(" ");
                // The key parameters are named with the enum member's ToString, while their
                // placeholders use GetColumnString.
                commandText.Append(" $" + MConvReportBase.GetColumnString(ColumnName.EConvReport.KeywordID) + "$" + "=@" + MConvReportBase.GetColumnString(ColumnName.EConvReport.KeywordID));
                list.Add(new SQLiteParameter() { ParameterName = ColumnName.EConvReport.KeywordID.ToString(), Value = model.KeywordID });
                commandText.Append(" AND ");
                commandText.Append(" $" + MConvReportBase.GetColumnString(ColumnName.EConvReport.IdeaID) + "$" + "=@" + MConvReportBase.GetColumnString(ColumnName.EConvReport.IdeaID));
                list.Add(new SQLiteParameter() { ParameterName = ColumnName.EConvReport.IdeaID.ToString(), Value = model.IdeaID });
                commandText.Append(" AND ");
                commandText.Append(" $" + MConvReportBase.GetColumnString(ColumnName.EConvReport.ReportDate) + "$" + "=@" + MConvReportBase.GetColumnString(ColumnName.EConvReport.ReportDate));
                list.Add(new SQLiteParameter() { ParameterName = ColumnName.EConvReport.ReportDate.ToString(), Value = model.ReportDate });
                commandText.Append(" AND ");
                commandText.Append(" $" + MConvReportBase.GetColumnString(ColumnName.EConvReport.DeviceType) + "$" + "=@" + MConvReportBase.GetColumnString(ColumnName.EConvReport.DeviceType));
                // DeviceType is compared as its integer value, matching how it is stored by the
                // insert builders.
                list.Add(new SQLiteParameter() { ParameterName = ColumnName.EConvReport.DeviceType.ToString(), Value = (int)model.DeviceType });

            }
            else
               MySQLTools.GetWhere(wheres, ref commandText, ref list);
            // GetWhere may have appended both text and parameters through its ref arguments, so
            // the list is converted only after that call.
            return new ICommand { Connection = connection, SqlText = commandText.ToString(), Parameters = list.ToArray() };
        }
        /// <summary>
        /// 获取删除命令
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">删除条件</param>
        /// <returns>返回执行命令</returns>
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            // The statement text is only the table name; which rows are deleted depends entirely
            // on what MySQLTools.GetWhere adds for the given conditions.
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> list = new List<SQLiteParameter>();

            commandText.Append("DELETE FROM $ConvReport$");
            // The builder and parameter list are passed by ref so GetWhere can append both the
            // condition text and its bound values.
            MySQLTools.GetWhere(wheres, ref commandText, ref list);
            return new ICommand { Connection = connection, SqlText = commandText.ToString(), Parameters = list.ToArray() };
        }

        /// <summary>
        /// 获取查询数据库的命令
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">查询条件</param>
        /// <param name="sorts">排序</param>
        /// <param name="group">分组</param>
        /// <param name="limit">分页</param>
        /// <param name="column">查询字段</param>
        /// <returns>执行命令</returns>
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> parameterList = new List<SQLiteParameter>();

            // The column text is inserted exactly as given, so it can hold expressions as well as
            // names. An empty string leaves nothing between SELECT and FROM.
            commandText.Append("SELECT " + column + " FROM $ConvReport$");
            
            // Clauses are added in this order: WHERE conditions, then group, sort and limit text
            // from MySQLTools.
            MySQLTools.GetWhere(wheres, ref commandText, ref parameterList);
            commandText.Append(MySQLTools.GroupToString(group));
            commandText.Append(MySQLTools.SortToString(sorts));
            commandText.Append(MySQLTools.LimitToString(limit));

            return new ICommand { Connection = connection, SqlText = commandText.ToString(), Parameters = parameterList.ToArray() };
        }
       /// <summary>
        /// 获取查询数据库的命令
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">查询条件</param>
        /// <param name="sorts">排序</param>
        /// <param name="group">分组</param>
        /// <param name="limit">分页</param>
        /// <param name="columns">查询ColumnName集</param>
        /// <returns>执行命令</returns>
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EConvReport[] columns)
        {
            // Same clause order as the string overload, but the column list is built from enum
            // values.
            MySqlString commandText = new MySqlString();
            List<System.Data.SQLite.SQLiteParameter> parameterList = new List<System.Data.SQLite.SQLiteParameter>();
            commandText.Append("SELECT ");
            // No columns means "*". Otherwise each column is written as "$...$," from
            // GetColumnString and the last comma is removed.
            if (columns == null || columns.Length == 0)
                commandText.Append("*");
            else
            {
                // A column listed twice is selected twice.
                foreach (var f in columns)
                    commandText.Append("$" + MConvReportBase.GetColumnString(f) + "$,");
                commandText.RemoveLast(",");
            }
            commandText.Append(" FROM $ConvReport$");
            MySQLTools.GetWhere(wheres, ref commandText, ref parameterList);
            commandText.Append(MySQLTools.GroupToString(group));
            commandText.Append(MySQLTools.SortToString(sorts));
            commandText.Append(MySQLTools.LimitToString(limit));

            return new ICommand { Connection = connection, SqlText = commandText.ToString(), Parameters = parameterList.ToArray() };
        }
        /// <summary>
        /// 获取O对象集合
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">查询条件</param>
        /// <param name="sorts">排序</param>
        /// <param name="group">分组</param>
        /// <param name="limit">分页</param>
        /// <param name="columns">ColumnName集</param>
        /// <returns> O对象集</returns>
        public List<MConvReport> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EConvReport[] columns)
        {
            // The query is assembled the same way as GetSelectCommand, but getColumnsStr writes
            // the column names from the enum's ToString.
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> parameterList = new List<SQLiteParameter>();

            commandText.Append("SELECT ");
            getColumnsStr(columns, commandText);
            commandText.Append(" FROM $ConvReport$");
            
            MySQLTools.GetWhere(wheres, ref commandText, ref parameterList);
            commandText.Append(MySQLTools.GroupToString(group));
            commandText.Append(MySQLTools.SortToString(sorts));
            commandText.Append(MySQLTools.LimitToString(limit));

            //委托bool 类型为true 赋值
            Dictionary<ColumnName.EConvReport, bool> dicBools = new Dictionary<ColumnName.EConvReport, bool>();
            // Marks which enum columns are present in the result. Every member starts as true when
            // no columns were requested (the query used "*") and false otherwise.
            foreach (ColumnName.EConvReport col in System.Enum.GetValues(typeof(ColumnName.EConvReport)))
                dicBools[col] = (columns == null || columns.Length == 0);
            // The listed columns are then switched on, so only those are read from the reader.
            // Reading an unselected column by name would fail.
            if (columns != null)
            {
                foreach (ColumnName.EConvReport col in columns)
                    dicBools[col] = true;
            }

            // The list is filled by the callback handed to GetDataReader and returned once that
            // call has finished.
            List<MConvReport> list = new List<MConvReport>();
            GetDataReader(connection, new ICommand { Connection = connection, SqlText = commandText.ToString(), Parameters = parameterList.ToArray() }, reader =>
            {


                // Each row read yields exactly one new model, which is added even if every
                // selected value was NULL.
                while (reader.Read())
                {
                    MConvReport model = new MConvReport();
                    object ojb = null;
                    // Each column is read by its GetColumnString name. A database NULL skips the
                    // setter, so that field keeps the default from the MConvReport constructor.
                    if (dicBools[ColumnName.EConvReport.KeywordID])
                    {
                        ojb = reader[MConvReportBase.GetColumnString(ColumnName.EConvReport.KeywordID)];
                        // The cast below is an unboxing, so the reader's value must box a long, or
                        // an InvalidCastException is thrown.
                        if (ojb != DBNull.Value)
                            model.SetKeywordID((long)ojb);
                    }

                    if (dicBools[ColumnName.EConvReport.PlanID])
                    {
                        ojb = reader[MConvReportBase.GetColumnString(ColumnName.EConvReport.PlanID)];
                        if (ojb != DBNull.Value)
                            model.SetPlanID((long)ojb);
                    }

                    if (dicBools[ColumnName.EConvReport.GroupID])
                    {
                        ojb = reader[MConvReportBase.GetColumnString(ColumnName.EConvReport.GroupID)];
                        if (ojb != DBNull.Value)
                            model.SetGroupID((long)ojb);
                    }

                    if (dicBools[ColumnName.EConvReport.IdeaID])
                    {
                        ojb = reader[MConvReportBase.GetColumnString(ColumnName.EConvReport.IdeaID)];
                        if (ojb != DBNull.Value)
                            model.SetIdeaID((long)ojb);
                    }

                    if (dicBools[ColumnName.EConvReport.ReportDate])
                    {
                        ojb = reader[MConvReportBase.GetColumnString(ColumnName.EConvReport.ReportDate)];
                        // ReportDate and LastUpdateTime unbox to DateTime, so the reader must
                        // return a DateTime object for these columns.
                        if (ojb != DBNull.Value)
                            model.SetReportDate((DateTime)ojb);
                    }

                    if (dicBools[ColumnName.EConvReport.DeviceType])
                    {
                        ojb = reader[MConvReportBase.GetColumnString(ColumnName.EConvReport.DeviceType)];
                        // The stored integer is unboxed straight into the device-type enum, which
                        // needs the boxed value to match the enum's underlying type.
                        if (ojb != DBNull.Value)
                            model.SetDeviceType((Bidding.Enum.BidEnum.EDeviceType)ojb);
                    }

                    if (dicBools[ColumnName.EConvReport.Conv])
                    {
                        ojb = reader[MConvReportBase.GetColumnString(ColumnName.EConvReport.Conv)];
                        if (ojb != DBNull.Value)
                            model.SetConv((long)ojb);
                    }

                    if (dicBools[ColumnName.EConvReport.LastUpdateTime])
                    {
                        ojb = reader[MConvReportBase.GetColumnString(ColumnName.EConvReport.LastUpdateTime)];
                        if (ojb != DBNull.Value)
                            model.SetLastUpdateTime((DateTime)ojb);
                    }

                    // Models are added in reader order, which follows the sort text from
                    // MySQLTools.SortToString when one is given.
                    list.Add(model);
                }
            });

            return list;
        }

    
        /// <summary>
        /// 获取第一个sarchvalue
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">查询条件</param>
        /// <param name="sorts">排序</param>
        /// <param name="group">分组</param>
        /// <param name="limit">分页</param>
        /// <param name="sarchvalue">获取值字段（如count(*)）</param>
        /// <returns>执行命令</returns>
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            // Builds the same SELECT as GetSelectCommand, with sarchvalue as raw select text, for
            // example count(*).
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> parameterList = new List<SQLiteParameter>();

            commandText.Append("SELECT ");
            commandText.Append(sarchvalue);
            commandText.Append(" FROM $ConvReport$");
            MySQLTools.GetWhere(wheres, ref commandText, ref parameterList);
            commandText.Append(MySQLTools.GroupToString(group));
            commandText.Append(MySQLTools.SortToString(sorts));
            commandText.Append(MySQLTools.LimitToString(limit));
            // Runs the query through the base class ExecuteScalar and returns its object result
            // unchanged, so the caller converts it to the expected type.
            return base.ExecuteScalar(connection, new ICommand { Connection = connection, SqlText = commandText.ToString(), Parameters = parameterList.ToArray() });

        }
    }
}
