/*
 * Builds SQLite statements for table tb_KeywordDayConvReport. Its rows hold keyword, plan, group
 * and idea ids, a report date, a device type, a Conv count and a last-update time. The
 * Get...Command methods only assemble SQL text and a SQLiteParameter array into an ICommand bound
 * to the caller's connection, and they leave execution to the caller. GetList and ExecuteScalar
 * build the same SELECT shape and run it themselves through methods inherited from
 * DBSqliteManager. Column names come from MKeywordDayConvReportBase.GetColumnString, and the
 * condition, group, sort and limit fragments come from MySQLTools. Every query except the insert
 * ends in the keyword WHERE before MySQLTools.GetWhere appends conditions and their parameters.
 */
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;

using Pro.BidQH360.Model.BidReport.ColumnName;
using Pro.BidQH360.Model.BidReport;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidQH360.Dal.BidReport
{
    /// <summary>
    /// The command builders are virtual so a subclass can replace a single statement, while
    /// GetList, ExecuteScalar and getColumnsStr are not virtual.
    /// </summary>
    public class DKeywordDayConvReportBase : DBSqliteManager
    {
        /// <summary>
        /// 获得选择列的字符
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="sb"></param>
        protected void getColumnsStr(EKeywordDayConvReport[] columns, MySqlString sb)
        {
            // A null or empty array selects every column with " *", which GetList relies on when
            // it marks every field as readable.
            if (columns == null || columns.Length == 0)
                sb.Append(" *");
            else
            {
                // Each column is written from the enum member's ToString with a leading space and
                // a trailing comma. RemoveLast is then given the final comma, so two columns
                // produce " A, B" before FROM is appended.
                foreach (EKeywordDayConvReport column in columns)
                    sb.Append(" " + column.ToString() + ",");
                sb.RemoveLast(",");
            }
        }

        /// <summary>
        /// 获得单条插入的命令
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public virtual ICommand GetInsertCommand(DbConnection connection, MKeywordDayConvReport model)
        {
            string sql = string.Empty;
            List<SQLiteParameter> ps = new List<SQLiteParameter>();
            // INSERT OR REPLACE makes SQLite delete any existing row that collides on a unique or
            // primary-key constraint and insert this one. Re-inserting the same key therefore
            // overwrites the row instead of failing. The eight columns and the eight @
            // placeholders are listed in the same order.
            sql = "INSERT OR REPLACE INTO tb_KeywordDayConvReport ("
                + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.KeywordID) + ","
                + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.PlanID) + ","
                + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.GroupID) + ","
                + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.IdeaID) + ","
                + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.ReportDate) + ","
                + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.DeviceType) + ","
                + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.Conv) + ","
                + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.LastUpdateTime)
            
                + ") VALUES ("
                + "@" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.KeywordID) + ","
                + "@" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.PlanID) + ","
                + "@" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.GroupID) + ","
                + "@" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.IdeaID) + ","
                + "@" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.ReportDate) + ","
                + "@" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.DeviceType) + ","
                + "@" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.Conv) + ","
                + "@" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.LastUpdateTime)
                + ");";

            // There is one parameter per placeholder, named with the bare column name, while the
            // SQL text carries the @ prefix.
            ps.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.KeywordID), Value = model.KeywordID });
            ps.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.PlanID), Value = model.PlanID });
            ps.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.GroupID), Value = model.GroupID });
            ps.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.IdeaID), Value = model.IdeaID });
            ps.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.ReportDate), Value = model.ReportDate });
            // DeviceType is stored as its integer value, the same conversion the spliced insert
            // and the update key use.
            ps.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.DeviceType), Value = (int)model.DeviceType });
            ps.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.Conv), Value = model.Conv });
            ps.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.LastUpdateTime), Value = model.LastUpdateTime });
            
            // The command is only built here, not executed; the caller's connection is attached
            // unchanged.
            return new ICommand()
            {
                Connection = connection,
                SqlText = sql,
                Parameters = ps.ToArray()
            };
        }

        /// <summary>
        /// 获得批量插入的命令通过拼接的方式
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="models"></param>
        /// <param name="pattern">插入模式</param>
        /// <returns></returns>
        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MKeywordDayConvReport> models, EInsertPattern pattern = EInsertPattern.Default)
        {
            // This list is never filled. Every value is spliced into the SQL text by
            // GetSplicingStr, so the returned Parameters array is always empty.
            List<SQLiteParameter> ps = new List<SQLiteParameter>();
            StringBuilder sb = new StringBuilder();
            // The leading verb comes from the insert pattern, which is Default when the caller
            // passes none.
            sb.Append(MySQLTools.GetInsertPatternStr(pattern) + " INTO tb_KeywordDayConvReport (");
            sb.Append(" " + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.KeywordID) + ",");
            sb.Append(" " + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.PlanID) + ",");
            sb.Append(" " + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.GroupID) + ",");
            sb.Append(" " + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.IdeaID) + ",");
            sb.Append(" " + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.ReportDate) + ",");
            sb.Append(" " + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.DeviceType) + ",");
            sb.Append(" " + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.Conv) + ",");
            sb.Append(" " + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.LastUpdateTime));
            sb.Append(") VALUES ");
            // Each model becomes one parenthesised tuple in the same column order as the header,
            // followed by a comma, so two models give "(...),(...),".
            foreach (MKeywordDayConvReport model in models)
            {
                sb.Append("(");
                sb.Append(MySQLTools.GetSplicingStr(model.KeywordID) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.PlanID) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.GroupID) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.IdeaID) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.ReportDate) + ",");
                sb.Append(MySQLTools.GetSplicingStr((int)model.DeviceType) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.Conv) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.LastUpdateTime));
                sb.Append("),");
            }
            // Drops the single character after the last tuple, turning "(...),(...)," into
            // "(...),(...)".
            sb.Remove(sb.Length - 1, 1);
            return new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = ps.ToArray()
            };
        }

        /// <summary>
        /// 获得更新命令
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="model"></param>
        /// <param name="wheres"></param>
        /// <returns></returns>
        public virtual ICommand GetUpdateCommand(DbConnection connection, MKeywordDayConvReport model, List<SqlWhere> wheres)
        {
            // Only PlanID, GroupID, Conv and LastUpdateTime can be set by this method. KeywordID,
            // IdeaID, ReportDate and DeviceType are never written here and serve as the default
            // match key below.
            MySqlString sql = new MySqlString(2048);
            bool isUpdate = false;
            List<SQLiteParameter> ps = new List<SQLiteParameter>();
            sql.Append("UPDATE tb_KeywordDayConvReport SET");

            // Each Is... flag on the model decides whether its column joins the SET list, so a
            // model with only IsConv true yields just the Conv assignment. isUpdate records
            // whether any column was added.
            if (model.IsPlanID)
            {
                isUpdate = true;
                sql.Append(" " + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.PlanID) + "=@" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.PlanID) + ",");
                ps.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.PlanID), Value = model.PlanID });
            }

            if (model.IsGroupID)
            {
                isUpdate = true;
                sql.Append(" " + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.GroupID) + "=@" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.GroupID) + ",");
                ps.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.GroupID), Value = model.GroupID });
            }

            if (model.IsConv)
            {
                isUpdate = true;
                sql.Append(" " + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.Conv) + "=@" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.Conv) + ",");
                ps.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.Conv), Value = model.Conv });
            }

            if (model.IsLastUpdateTime)
            {
                isUpdate = true;
                sql.Append(" " + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.LastUpdateTime) + "=@" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.LastUpdateTime) + ",");
                ps.Add(new SQLiteParameter() { ParameterName = MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.LastUpdateTime), Value = model.LastUpdateTime });
            }

            // RemoveLast is given the comma after the final assignment before the WHERE keyword
            // follows.
            sql.RemoveLast(",");
            sql.Append(" WHERE");

            // With no flagged column there is nothing to set, so the command carries the marker
            // text "NOUPDATE" with no parameters instead of a runnable statement. The text built
            // so far is discarded.
            if (!isUpdate) return new ICommand() { Connection = connection, SqlText = "NOUPDATE" };

            // With no conditions given, the row is matched on KeywordID, IdeaID, ReportDate and
            // DeviceType taken from the model itself, joined with and. The names of these
            // parameters come from the enum's ToString.
            if (wheres == null)
            {
                sql.Append(" ");
                sql.Append(" " + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.KeywordID) + "=@" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.KeywordID));
                ps.Add(new SQLiteParameter() { ParameterName = EKeywordDayConvReport.KeywordID.ToString(), Value = model.KeywordID });
                sql.Append(" and ");
                sql.Append(" " + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.IdeaID) + "=@" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.IdeaID));
                ps.Add(new SQLiteParameter() { ParameterName = EKeywordDayConvReport.IdeaID.ToString(), Value = model.IdeaID });
                sql.Append(" and ");
                sql.Append(" " + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.ReportDate) + "=@" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.ReportDate));
                ps.Add(new SQLiteParameter() { ParameterName = EKeywordDayConvReport.ReportDate.ToString(), Value = model.ReportDate });
                sql.Append(" and ");
                sql.Append(" " + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.DeviceType) + "=@" + MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.DeviceType));
                // DeviceType is compared as an int, matching how both insert methods store it.
                ps.Add(new SQLiteParameter() { ParameterName = EKeywordDayConvReport.DeviceType.ToString(), Value = (int)model.DeviceType });
            }
            else
                MySQLTools.GetWhere(wheres, ref sql, ref ps);

            // When wheres is supplied, the model's key fields are ignored and GetWhere alone
            // decides which rows change.
            return new ICommand()
            {
                Connection = connection,
                SqlText = sql.ToString(),
                Parameters = ps.ToArray()
            };
        }

        /// <summary>
        /// 获得删除命令
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <returns></returns>
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            // The statement always ends in WHERE, so the whole filter comes from GetWhere, and
            // which rows are deleted depends only on the wheres list.
            MySqlString sql = new MySqlString();
            List<SQLiteParameter> ps = new List<SQLiteParameter>();
            sql.Append("DELETE FROM tb_KeywordDayConvReport WHERE");
            MySQLTools.GetWhere(wheres, ref sql, ref ps);
            return new ICommand()
            {
                Connection = connection,
                SqlText = sql.ToString(),
                Parameters = ps.ToArray()
            };
        }

        /// <summary>
        /// 获得简单的查询命令
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="group"></param>
        /// <param name="limit"></param>
        /// <param name="column">示例 * ,KeywordID,IdeaID</param>
        /// <returns></returns>
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString sql = new MySqlString();
            List<SQLiteParameter> ps = new List<SQLiteParameter>();
            // column is appended directly after SELECT with no separator, so it must start with a
            // space. For example " *" gives "SELECT * FROM", and " KeywordID,IdeaID" selects those
            // two columns.
            sql.Append("SELECT" + column + " FROM tb_KeywordDayConvReport WHERE");
            MySQLTools.GetWhere(wheres, ref sql, ref ps);
            sql.Append(MySQLTools.GroupToString(group));
            sql.Append(MySQLTools.SortToString(sorts));
            sql.Append(MySQLTools.LimitToString(limit));
            return new ICommand()
            {
                Connection = connection,
                SqlText = sql.ToString(),
                Parameters = ps.ToArray()
            };
        }

        /// <summary>
        /// 获得简单的查询命令
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="group"></param>
        /// <param name="limit"></param>
        /// <param name="columns">示例 null,EKeywordDayConvReport.KeywordID,EKeywordDayConvReport.IdeaID</param>
        /// <returns></returns>
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKeywordDayConvReport[] columns)
        {
            MySqlString sql = new MySqlString();
            List<SQLiteParameter> ps = new List<SQLiteParameter>();
            sql.Append("SELECT");
            // Null or no columns select everything. Otherwise each column's mapped name is written
            // with a leading space and trailing comma, and the last comma is given to RemoveLast,
            // so KeywordID and IdeaID give "SELECT KeywordID-name, IdeaID-name".
            if (columns == null || columns.Length == 0)
                sql.Append(" *");
            else
            {
                foreach (EKeywordDayConvReport column in columns)
                    sql.Append(" " + MKeywordDayConvReportBase.GetColumnString(column) + ",");
                sql.RemoveLast(",");
            }
            sql.Append(" FROM tb_KeywordDayConvReport WHERE");
            MySQLTools.GetWhere(wheres, ref sql, ref ps);
            // Group, sort and limit clauses are appended in that order after the conditions.
            sql.Append(MySQLTools.GroupToString(group));
            sql.Append(MySQLTools.SortToString(sorts));
            sql.Append(MySQLTools.LimitToString(limit));
            return new ICommand()
            {
                Connection = connection,
                SqlText = sql.ToString(),
                Parameters = ps.ToArray()
            };
        }

        /// <summary>
        /// 获得数据的列表通过SELAT
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="group"></param>
        /// <param name="limit"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        public List<MKeywordDayConvReport> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKeywordDayConvReport[] columns)
        {
            // Builds the same SELECT shape as the enum-based GetSelectCommand, except the column
            // list is produced by getColumnsStr, and then executes it.
            MySqlString sql = new MySqlString();
            List<SQLiteParameter> ps = new List<SQLiteParameter>();
            sql.Append("SELECT");
            getColumnsStr(columns, sql);
            sql.Append(" FROM tb_KeywordDayConvReport WHERE");
            MySQLTools.GetWhere(wheres, ref sql, ref ps);
            sql.Append(MySQLTools.GroupToString(group));
            sql.Append(MySQLTools.SortToString(sorts));
            sql.Append(MySQLTools.LimitToString(limit));

            // dicBools tells the reader loop which fields exist in the result set. With no columns
            // requested every entry is true, because SELECT * returns them all. Otherwise every
            // entry starts false and only requested ones become true, so for {KeywordID, Conv}
            // only those two fields are read and every other bean field keeps its default.
            Dictionary<EKeywordDayConvReport, bool> dicBools = new Dictionary<EKeywordDayConvReport, bool>();
            foreach (EKeywordDayConvReport column in System.Enum.GetValues(typeof(EKeywordDayConvReport)))
                dicBools[column] = (columns == null || columns.Length == 0);
            // A repeated requested column just sets the same entry true again.
            if (columns != null)
            {
                foreach (EKeywordDayConvReport column in columns)
                    dicBools[column] = true;
            }

            List<MKeywordDayConvReport> list = new List<MKeywordDayConvReport>();

            // GetDataReader receives the command and a callback. list is filled inside the
            // callback and is returned once GetDataReader comes back.
            this.GetDataReader(connection, new ICommand()
            {
                Connection = connection,
                SqlText = sql.ToString(),
                Parameters = ps.ToArray()
            }, (DbDataReader reader) => 
            {
                // A fresh bean is created for every row, so rows never share an object.
                while (reader.Read())
                {
                    MKeywordDayConvReport bean = new MKeywordDayConvReport();
                    object obj = null;
                    // Each field is read by its mapped column name and set only when the value is
                    // not DBNull, so an SQL NULL leaves that bean field untouched. The boxed value
                    // is unboxed directly, so the stored runtime type must match the cast exactly:
                    // long, DateTime or EDeviceType.
                    if (dicBools[EKeywordDayConvReport.KeywordID])
                    {
                        obj = reader[MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.KeywordID)];
                        if (obj != DBNull.Value) bean.SetKeywordID((long)obj);
                    }
                    if (dicBools[EKeywordDayConvReport.PlanID])
                    {
                        obj = reader[MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.PlanID)];
                        if (obj != DBNull.Value) bean.SetPlanID((long)obj);
                    }
                    if (dicBools[EKeywordDayConvReport.GroupID])
                    {
                        obj = reader[MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.GroupID)];
                        if (obj != DBNull.Value) bean.SetGroupID((long)obj);
                    }
                    if (dicBools[EKeywordDayConvReport.IdeaID])
                    {
                        obj = reader[MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.IdeaID)];
                        if (obj != DBNull.Value) bean.SetIdeaID((long)obj);
                    }
                    if (dicBools[EKeywordDayConvReport.ReportDate])
                    {
                        obj = reader[MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.ReportDate)];
                        if (obj != DBNull.Value) bean.SetReportDate((DateTime)obj);
                    }
                    if (dicBools[EKeywordDayConvReport.DeviceType])
                    {
                        obj = reader[MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.DeviceType)];
                        // DeviceType is written as an int, but here the boxed value is unboxed
                        // straight to EDeviceType.
                        if (obj != DBNull.Value) bean.SetDeviceType((EDeviceType)obj);
                    }
                    if (dicBools[EKeywordDayConvReport.Conv])
                    {
                        obj = reader[MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.Conv)];
                        if (obj != DBNull.Value) bean.SetConv((long)obj);
                    }
                    if (dicBools[EKeywordDayConvReport.LastUpdateTime])
                    {
                        obj = reader[MKeywordDayConvReportBase.GetColumnString(EKeywordDayConvReport.LastUpdateTime)];
                        if (obj != DBNull.Value) bean.SetLastUpdateTime((DateTime)obj);
                    }
                    
                    // Rows are added in reader order, which follows any ORDER BY built from sorts.
                    list.Add(bean);
                }
            });

            // A query with no matching rows returns an empty list rather than null.
            return list;
        }

        /// <summary>
        /// 执行获得单个值的命令
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="group"></param>
        /// <param name="limit"></param>
        /// <param name="sarchvalue">示例：count(*)</param>
        /// <returns></returns>
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            // Assembles the same SELECT ... FROM ... WHERE shape as the queries above, but with a
            // caller-supplied expression in place of a column list.
            MySqlString sql = new MySqlString();
            List<SQLiteParameter> ps = new List<SQLiteParameter>();
            sql.Append("SELECT");
            // sarchvalue is appended right after SELECT without a space, so it needs its own
            // leading space. For example " count(*)" gives "SELECT count(*) FROM
            // tb_KeywordDayConvReport WHERE ...".
            sql.Append(sarchvalue);
            sql.Append(" FROM tb_KeywordDayConvReport WHERE");
            MySQLTools.GetWhere(wheres, ref sql, ref ps);
            sql.Append(MySQLTools.GroupToString(group));
            sql.Append(MySQLTools.SortToString(sorts));
            sql.Append(MySQLTools.LimitToString(limit));
            // Execution is delegated to the inherited ExecuteScalar that takes a prepared
            // ICommand, and its result object is returned as is.
            return base.ExecuteScalar(connection, new ICommand()
            {
                Connection = connection,
                SqlText = sql.ToString(),
                Parameters = ps.ToArray()
            });
        }

    }
}
