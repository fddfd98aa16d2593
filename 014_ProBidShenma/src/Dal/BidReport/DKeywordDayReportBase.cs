/*
 * Builds SQL commands for the KeywordDayReport table on SQLite and, for reads, runs them and turns
 * the rows into MKeywordDayReport models. Each builder appends text to a string builder and
 * collects SQLiteParameter objects named through MKeywordDayReportBase.GetColumnString. It then
 * wraps the text, the parameters and the caller's connection in an ICommand. MySQLTools turns
 * SqlWhere, SqlGroup, SqlSort and SqlLimit objects into clauses, and every select path here adds
 * them in the order conditions, group, sort, limit. Only GetList and ExecuteScalar execute
 * anything, through inherited DBSqliteManager methods; the other builders return commands for the
 * caller to run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pro.BidSqlite;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidShenma.Model.BidReport;
using System.Runtime.CompilerServices;
using ColumnName = Pro.BidShenma.Model.BidReport.ColumnName;

namespace Pro.BidShenma.Dal.BidReport
{
    /// <summary>
    /// Data-access base for the KeywordDayReport table, with virtual command builders that
    /// subclasses can override one by one. It declares no fields, so each method works only from
    /// its arguments and the inherited DBSqliteManager members.
    /// </summary>
    public class DKeywordDayReportBase : DBSqliteManager
    {
        #region SQL语句

        /// <summary>
        /// Writes the select list for GetList into the caller's builder. It writes a fixed literal
        /// when no columns are given, otherwise each enum member's ToString() name in the order
        /// given. These names come from ToString() rather than GetColumnString, so the text here
        /// only matches the names GetList reads back while those two produce the same text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void getColumnsStr(ColumnName.EKeywordDayReport[] columns, MySqlString sb)
        {
            // Null and a zero-length array are handled alike, and this is also the case in which
            // GetList reads back every column.
            if (columns == null || columns.Length == 0)
            {
                sb.Append("");
            }
            else
            {
                // Names are written in caller order, and duplicates are kept as given.
                foreach (var c in columns)
                {
                    sb.Append("" + c.ToString() + "");
                }
                // Called once after the loop so that the separator appended with the final name is
                // trimmed off.
                sb.RemoveLast("");
            }
        }

        /// <summary>
        /// 返回执行语句至数据库
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertCommand(DbConnection connection, MKeywordDayReport model)
        {
            string sql = string.Empty;
            var parameters = new List<SQLiteParameter>();
            // The statement lists the thirteen columns twice, in the same order, and the two runs
            // line up position by position. A new column must be added to both runs here and to
            // the parameter list below, or values shift into the wrong columns.
            sql = ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.AccountID) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RType) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RDateTime) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.PlanID) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.GroupID) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.KeywordID) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCost) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCpc) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RClick) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RImpression) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCtr) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.DeviceType) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.AvgRank) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.AccountID) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RType) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RDateTime) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.PlanID) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.GroupID) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.KeywordID) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCost) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCpc) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RClick) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RImpression) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCtr) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.DeviceType) + ""
                + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.AvgRank) + "";
            // One parameter per column, each named with the same GetColumnString text used in the
            // statement. A parameter name and its place in the text must therefore change
            // together.
            parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.AccountID), Value = model.AccountID });
            parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RType), Value = model.RType });
            parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RDateTime), Value = model.RDateTime });
            parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.PlanID), Value = model.PlanID });
            parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.GroupID), Value = model.GroupID });
            parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.KeywordID), Value = model.KeywordID });
            parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCost), Value = model.RCost });
            parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCpc), Value = model.RCpc });
            parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RClick), Value = model.RClick });
            parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RImpression), Value = model.RImpression });
            parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCtr), Value = model.RCtr });
            parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.DeviceType), Value = model.DeviceType });
            parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.AvgRank), Value = model.AvgRank });
            // Nothing is executed here; the caller runs the returned command on the connection it
            // passed in.
            return new ICommand
            {
                Connection = connection,
                SqlText = sql,
                Parameters = parameters.ToArray()
            };
        }


        /// <summary>
        /// 返回执行语句至数据库
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MKeywordDayReport> models, EInsertPattern pattern = EInsertPattern.NULL)
        {
            // The list stays empty because this variant writes every value into the statement text
            // itself, so the returned command has zero parameters.
            var parameters = new List<SQLiteParameter>();
            var sb = new StringBuilder();
            // The pattern argument picks the insert prefix through MySQLTools.GetInsertPatternStr.
            // The default EInsertPattern.NULL is passed to that helper like any other value.
            sb.Append(MySQLTools.GetInsertPatternStr(pattern) + "");
            sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.AccountID) + "");
            sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RType) + "");
            sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RDateTime) + "");
            sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.PlanID) + "");
            sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.GroupID) + "");
            sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.KeywordID) + "");
            sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCost) + "");
            sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCpc) + "");
            sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RClick) + "");
            sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RImpression) + "");
            sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCtr) + "");
            sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.DeviceType) + "");
            sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.AvgRank) + "");
            sb.Append("");
            // Each model adds one row of thirteen values, in the same order as the column names
            // above, and GetSplicingStr formats each value as statement text. For 3 models the
            // text carries 39 values and still no parameters.
            foreach (var model in models)
            {
                sb.Append("" + MySQLTools.GetSplicingStr(model.AccountID) + "");
                sb.Append(MySQLTools.GetSplicingStr(model.RType) + "");
                sb.Append(MySQLTools.GetSplicingStr(model.RDateTime) + "");
                sb.Append(MySQLTools.GetSplicingStr(model.PlanID) + "");
                sb.Append(MySQLTools.GetSplicingStr(model.GroupID) + "");
                sb.Append(MySQLTools.GetSplicingStr(model.KeywordID) + "");
                sb.Append(MySQLTools.GetSplicingStr(model.RCost) + "");
                sb.Append(MySQLTools.GetSplicingStr(model.RCpc) + "");
                sb.Append(MySQLTools.GetSplicingStr(model.RClick) + "");
                sb.Append(MySQLTools.GetSplicingStr(model.RImpression) + "");
                sb.Append(MySQLTools.GetSplicingStr(model.RCtr) + "");
                sb.Append(MySQLTools.GetSplicingStr(model.DeviceType) + "");
                sb.Append(MySQLTools.GetSplicingStr(model.AvgRank) + "");
            }
            // Drops the last character of the built text, the one left after the final row. With
            // an empty list no row text is written, so the removed character comes from the text
            // built before the loop.
            sb.Remove(sb.Length - 1, 1);
            return new ICommand
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parameters.ToArray()
            };
        }


        /// <summary>
        /// 返回执行语句至数据库
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetUpdateCommand(DbConnection connection, MKeywordDayReport model, List<SqlWhere> wheres = null)
        {
            // Only fields whose Is flag is set on the model are written, so a partly filled model
            // changes only those columns.
            var sb = new MySqlString(2048);
            // Records whether any assignment was added; with none there is nothing to update.
            bool hasSet = false;
            var parameters = new List<SQLiteParameter>();
            sb.Append("");
            // Each guarded block adds one assignment fragment, naming the column twice (column and
            // placeholder), plus a matching parameter. RType, RDateTime, KeywordID and DeviceType
            // have no block, so this method never changes them; they serve as the key in the
            // default condition below.
            if (model.IsAccountID)
            {
                hasSet = true;
                sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.AccountID) + "" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.AccountID) + "");
                parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.AccountID), Value = model.AccountID });
            }
            if (model.IsPlanID)
            {
                hasSet = true;
                sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.PlanID) + "" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.PlanID) + "");
                parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.PlanID), Value = model.PlanID });
            }
            if (model.IsGroupID)
            {
                hasSet = true;
                sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.GroupID) + "" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.GroupID) + "");
                parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.GroupID), Value = model.GroupID });
            }
            if (model.IsRCost)
            {
                hasSet = true;
                sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCost) + "" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCost) + "");
                parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCost), Value = model.RCost });
            }
            if (model.IsRCpc)
            {
                hasSet = true;
                sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCpc) + "" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCpc) + "");
                parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCpc), Value = model.RCpc });
            }
            if (model.IsRClick)
            {
                hasSet = true;
                sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RClick) + "" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RClick) + "");
                parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RClick), Value = model.RClick });
            }
            if (model.IsRImpression)
            {
                hasSet = true;
                sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RImpression) + "" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RImpression) + "");
                parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RImpression), Value = model.RImpression });
            }
            if (model.IsRCtr)
            {
                hasSet = true;
                sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCtr) + "" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCtr) + "");
                parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCtr), Value = model.RCtr });
            }
            if (model.IsAvgRank)
            {
                hasSet = true;
                sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.AvgRank) + "" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.AvgRank) + "");
                parameters.Add(new SQLiteParameter { ParameterName = MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.AvgRank), Value = model.AvgRank });
            }
            // Trims the separator after the final assignment before the condition part is
            // appended.
            sb.RemoveLast("");
            sb.Append("");
            // Returns before any condition or key parameter is built. This command leaves
            // Parameters unassigned, unlike every other return in this file.
            if (!hasSet)
            {
                return new ICommand
                {
                    Connection = connection,
                    SqlText = ""
                };
            }
            // With no explicit conditions, the row is matched on four key columns taken from the
            // model itself. The caller must therefore fill RType, RDateTime, KeywordID and
            // DeviceType even when it only wants to change, say, RCost.
            if (wheres == null)
            {
                sb.Append("");
                sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RType) + "" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RType));
                parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EKeywordDayReport.RType.ToString(), Value = model.RType });
                sb.Append("");
                sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RDateTime) + "" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RDateTime));
                parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EKeywordDayReport.RDateTime.ToString(), Value = model.RDateTime });
                sb.Append("");
                sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.KeywordID) + "" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.KeywordID));
                parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EKeywordDayReport.KeywordID.ToString(), Value = model.KeywordID });
                sb.Append("");
                sb.Append("" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.DeviceType) + "" + MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.DeviceType));
                parameters.Add(new SQLiteParameter { ParameterName = ColumnName.EKeywordDayReport.DeviceType.ToString(), Value = model.DeviceType });
            }
            else
            {
                // With explicit conditions the model's key columns are ignored. GetWhere appends
                // the condition text and adds its parameters to the same list through ref, after
                // the SET parameters.
                MySQLTools.GetWhere(wheres, ref sb, ref parameters);
            }
            return new ICommand
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parameters.ToArray()
            };
        }


        /// <summary>
        /// 返回执行语句至数据库
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            // The rows affected are decided entirely by wheres. MySQLTools.GetWhere appends the
            // condition text and its parameters through ref, so what a null or empty list produces
            // depends on that helper.
            var sb = new MySqlString();
            var parameters = new List<SQLiteParameter>();
            sb.Append("");
            MySQLTools.GetWhere(wheres, ref sb, ref parameters);
            return new ICommand
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parameters.ToArray()
            };
        }


        /// <summary>
        /// 返回执行语句至数据库
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            // The column argument is appended verbatim, so it may be any select-list text the
            // caller builds, such as a single column name or an expression.
            var sb = new MySqlString();
            var parameters = new List<SQLiteParameter>();
            sb.Append("SELECT " + column + " FROM KeywordDayReport ");
            // Clauses are appended in a fixed order: conditions, group, sort, then limit.
            MySQLTools.GetWhere(wheres, ref sb, ref parameters);
            // Group, sort and limit come back as plain text and add no parameters; only the
            // condition step adds to the parameter list.
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            return new ICommand
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parameters.ToArray()
            };
        }


        /// <summary>
        /// 返回执行语句至数据库
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EKeywordDayReport[] columns)
        {
            // Same query shape as the string overload, but the select list is built from enum
            // members via GetColumnString, in the order given.
            var sb = new MySqlString();
            var parameters = new List<SQLiteParameter>();
            sb.Append("SELECT ");
            // With no columns, a fixed literal stands in for the whole select list.
            if (columns == null || columns.Length == 0)
            {
                sb.Append("");
            }
            else
            {
                foreach (var c in columns)
                {
                    sb.Append("" + MKeywordDayReportBase.GetColumnString(c) + "");
                }
                // Trims the separator left after the last column name.
                sb.RemoveLast("");
            }
            sb.Append(" FROM KeywordDayReport ");
            MySQLTools.GetWhere(wheres, ref sb, ref parameters);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            return new ICommand
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parameters.ToArray()
            };
        }


        /// <summary>
        /// Builds the same query shape as GetSelectCommand, runs it through the inherited
        /// GetDataReader, and turns each row into a model, reading only the columns that were asked
        /// for.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<MKeywordDayReport> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EKeywordDayReport[] columns)
        {
            var sb = new MySqlString();
            var parameters = new List<SQLiteParameter>();
            sb.Append("SELECT ");
            getColumnsStr(columns, sb);
            sb.Append(" FROM KeywordDayReport ");
            MySQLTools.GetWhere(wheres, ref sb, ref parameters);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            // Maps every enum member to whether it is read back. With no columns, every entry
            // starts true; otherwise every entry starts false and only the listed ones flip to
            // true. For columns = {RCost, RClick}, those two are true and the rest false, so the
            // reader is never asked for a column the query did not select.
            var DicBools = new Dictionary<ColumnName.EKeywordDayReport, bool>();
            foreach (var c in Enum.GetValues(typeof(ColumnName.EKeywordDayReport)))
            {
                DicBools[(ColumnName.EKeywordDayReport)c] = columns == null || columns.Length == 0;
            }
            // A column listed twice just sets the same entry to true again, so duplicates are
            // harmless here.
            if (columns != null)
            {
                foreach (var c in columns)
                {
                    DicBools[c] = true;
                }
            }
            var list = new List<MKeywordDayReport>();
            // The callback gets the reader for the built command. The list is captured by the
            // closure and filled from that reader.
            GetDataReader(connection, new ICommand
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parameters.ToArray()
            }, delegate(DbDataReader reader)
            {
                while (reader.Read())
                {
                    MKeywordDayReport model = new MKeywordDayReport();
                    // Each value is unboxed with the exact type shown, so the reader must return
                    // that CLR type. A boxed Int32 cast to Int64, for instance, throws
                    // InvalidCastException.
                    Object ob = null;
                    if (DicBools[ColumnName.EKeywordDayReport.AccountID])
                    {
                        ob = reader[MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.AccountID)];
                        // A DBNull value skips the setter, so the model keeps whatever it had from
                        // construction for that field.
                        if (ob != DBNull.Value) model.SetAccountID((Int64)ob);
                    }
                    if (DicBools[ColumnName.EKeywordDayReport.RType])
                    {
                        ob = reader[MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RType)];
                        if (ob != DBNull.Value) model.SetRType((Int64)ob);
                    }
                    if (DicBools[ColumnName.EKeywordDayReport.RDateTime])
                    {
                        ob = reader[MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RDateTime)];
                        if (ob != DBNull.Value) model.SetRDateTime((DateTime)ob);
                    }
                    if (DicBools[ColumnName.EKeywordDayReport.PlanID])
                    {
                        ob = reader[MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.PlanID)];
                        if (ob != DBNull.Value) model.SetPlanID((Int64)ob);
                    }
                    if (DicBools[ColumnName.EKeywordDayReport.GroupID])
                    {
                        ob = reader[MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.GroupID)];
                        if (ob != DBNull.Value) model.SetGroupID((Int64)ob);
                    }
                    if (DicBools[ColumnName.EKeywordDayReport.KeywordID])
                    {
                        ob = reader[MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.KeywordID)];
                        if (ob != DBNull.Value) model.SetKeywordID((Int64)ob);
                    }
                    if (DicBools[ColumnName.EKeywordDayReport.RCost])
                    {
                        ob = reader[MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCost)];
                        if (ob != DBNull.Value) model.SetRCost((Double)ob);
                    }
                    if (DicBools[ColumnName.EKeywordDayReport.RCpc])
                    {
                        ob = reader[MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCpc)];
                        if (ob != DBNull.Value) model.SetRCpc((Double)ob);
                    }
                    if (DicBools[ColumnName.EKeywordDayReport.RClick])
                    {
                        ob = reader[MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RClick)];
                        if (ob != DBNull.Value) model.SetRClick((Int64)ob);
                    }
                    if (DicBools[ColumnName.EKeywordDayReport.RImpression])
                    {
                        ob = reader[MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RImpression)];
                        if (ob != DBNull.Value) model.SetRImpression((Int64)ob);
                    }
                    if (DicBools[ColumnName.EKeywordDayReport.RCtr])
                    {
                        ob = reader[MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.RCtr)];
                        if (ob != DBNull.Value) model.SetRCtr((Double)ob);
                    }
                    if (DicBools[ColumnName.EKeywordDayReport.DeviceType])
                    {
                        ob = reader[MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.DeviceType)];
                        // DeviceType alone is unboxed as Int32, while the other whole-number
                        // columns are unboxed as Int64.
                        if (ob != DBNull.Value) model.SetDeviceType((Int32)ob);
                    }
                    if (DicBools[ColumnName.EKeywordDayReport.AvgRank])
                    {
                        ob = reader[MKeywordDayReportBase.GetColumnString(ColumnName.EKeywordDayReport.AvgRank)];
                        if (ob != DBNull.Value) model.SetAvgRank((Double)ob);
                    }
                    // Each row yields one model. A query with no result rows leaves the list empty
                    // rather than null.
                    list.Add(model);
                }
            });
            return list;
        }

        #endregion

        /// <summary>
        /// 执行sql语句
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            // Builds a query of the same shape as GetSelectCommand, with sarchvalue appended
            // verbatim as the select list.
            var sb = new MySqlString();
            var parameters = new List<SQLiteParameter>();
            sb.Append("SELECT ");
            sb.Append(sarchvalue);
            sb.Append(" FROM KeywordDayReport ");
            MySQLTools.GetWhere(wheres, ref sb, ref parameters);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            // Hands the command to the inherited ExecuteScalar overload that takes a connection
            // and an ICommand, and returns its result unchanged as object.
            return ExecuteScalar(connection, new ICommand
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parameters.ToArray()
            });
        }
    }
}
