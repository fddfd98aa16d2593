/*
 * Builds parameterized SQLite statements for the MTabs table, using the ETabs enum to name
 * columns. The insert, update, delete and select builders only return an ICommand that bundles the
 * connection, the SQL text and the parameter array, so the caller runs it. GetList and
 * ExecuteScalar run their query at once, through the base GetDataReader and ExecuteScalar. Every
 * statement except the insert ends its fixed text with " where " and then relies on
 * MySQLTools.GetWhere to append the condition and its parameters. The selects then add the group,
 * sort and limit strings.
 */
using static Pro.Model.Enum.ShenmaEnum;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Runtime.CompilerServices;

namespace Pro.BidShenma.Dal.BidData
{
    public class DTabsBase : DBSqliteManager
    {
        /// <summary>
        /// A null or empty column array selects "*". Otherwise each column is written by its enum
        /// name in brackets, for example {TabID, TabName} gives "[TabID],[TabName]", and RemoveLast
        /// is called with the comma that follows the last name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void getColumnsStr(ETabs[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0) sb.Append("*");
            else { foreach (ETabs c in columns) sb.Append("[" + c.ToString() + "],"); sb.RemoveLast(","); }
        }

        /// <summary>
        /// The insert always writes all four columns, whatever the model's Is flags say, so unset
        /// fields are stored with whatever values the model holds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertCommand(DbConnection connection, MTabs model)
        {
            string commandText = string.Empty;
            List<SQLiteParameter> plist = new List<SQLiteParameter>();

            commandText = "Insert Into [" + MTabs.TableName + "](" +
                MTabs.GetColumnString(ETabs.TabID) + "," + MTabs.GetColumnString(ETabs.TabName) + "," + MTabs.GetColumnString(ETabs.IDType) + "," + MTabs.GetColumnString(ETabs.TabColor) + ")" +
 " Values(" + "@" + MTabs.GetColumnString(ETabs.TabID) + ",@" + MTabs.GetColumnString(ETabs.TabName) + ",@" + MTabs.GetColumnString(ETabs.IDType) + ",@" + MTabs.GetColumnString(ETabs.TabColor) + ");";

            // Parameter names are the bare column strings, matching the placeholders that follow
            // each "@" in the insert text.
            plist.Add(new SQLiteParameter() { ParameterName = MTabs.GetColumnString(ETabs.TabID), Value = model.TabID });
            plist.Add(new SQLiteParameter() { ParameterName = MTabs.GetColumnString(ETabs.TabName), Value = model.TabName });
            plist.Add(new SQLiteParameter() { ParameterName = MTabs.GetColumnString(ETabs.IDType), Value = model.IDType });
            plist.Add(new SQLiteParameter() { ParameterName = MTabs.GetColumnString(ETabs.TabColor), Value = model.TabColor });

            return new ICommand() { Connection = connection, SqlText = commandText, Parameters = plist.ToArray() };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetUpdateCommand(DbConnection connection, MTabs model, List<SqlWhere> wheres)
        {
            // The builder is created with 2048 as its argument because the set list grows with
            // each flagged field.
            MySqlString commandText = new MySqlString(2048);
            bool Isok = false;
            List<SQLiteParameter> plist = new List<SQLiteParameter>();

            commandText.Append("Update [" + MTabs.TableName + "] set ");

            // Only fields whose Is flag is set are assigned. Each assignment ends in a comma, for
            // example "[TabName]=@TabName,", so a model with only IsTabColor set yields a single
            // assignment.
            if (model.IsTabName)
            {
                Isok = true;
                commandText.Append("[" + MTabs.GetColumnString(ETabs.TabName) + "]=@" + MTabs.GetColumnString(ETabs.TabName) + ",");
                plist.Add(new SQLiteParameter() { ParameterName = MTabs.GetColumnString(ETabs.TabName), Value = model.TabName });
            }

            if (model.IsIDType)
            {
                Isok = true;
                commandText.Append("[" + MTabs.GetColumnString(ETabs.IDType) + "]=@" + MTabs.GetColumnString(ETabs.IDType) + ",");
                plist.Add(new SQLiteParameter() { ParameterName = MTabs.GetColumnString(ETabs.IDType), Value = model.IDType });
            }

            if (model.IsTabColor)
            {
                Isok = true;
                commandText.Append("[" + MTabs.GetColumnString(ETabs.TabColor) + "]=@" + MTabs.GetColumnString(ETabs.TabColor) + ",");
                plist.Add(new SQLiteParameter() { ParameterName = MTabs.GetColumnString(ETabs.TabColor), Value = model.TabColor });
            }




            // Drops the comma after the last assignment before the where clause starts.
            commandText.RemoveLast(","); 
            commandText.Append(" where ");
            // With nothing to update, the returned text is an update whose where clause matches no
            // rows. It carries no parameters, so the caller gets an
            // inert command instead of malformed SQL.
            if (!Isok)
            {
                return new ICommand() { Connection = connection, SqlText = "Update [" + MTabs.TableName + "] set [" + MTabs.GetColumnString(ETabs.TabID) + "]=[" + MTabs.GetColumnString(ETabs.TabID) + "] where 1>2;" };
            }
            // With no conditions given, the update targets the row whose TabID equals model.TabID.
            if (wheres == null)
            {
                commandText.Append(" ");
                commandText.Append("[" + MTabs.GetColumnString(ETabs.TabID) + "]=@" + MTabs.GetColumnString(ETabs.TabID));
                plist.Add(new SQLiteParameter() { ParameterName = ETabs.TabID.ToString(), Value = model.TabID });
            }
            else
            {
                // Caller conditions replace the TabID match completely, so model.TabID plays no
                // part in this branch.
                MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            }
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            // The delete text has no guard of its own, so whatever GetWhere appends for the given
            // list is the whole condition that picks the rows to remove.
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Delete From [" + MTabs.TableName + "] where ");
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);

            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();

            // The column text is inserted verbatim, so a caller can pass an expression such as
            // "count(*)" as well as a column list.
            commandText.Append("Select " + column + " from [" + MTabs.TableName + "] where ");

            MySQLTools.GetWhere(wheres, ref commandText, ref plist);

            // Clauses are appended in the order group, sort, then limit, exactly as the helpers
            // return them.
            commandText.Append(MySQLTools.GroupToString(group)); commandText.Append(MySQLTools.SortToString(sorts));
            commandText.Append(MySQLTools.LimitToString(limit));

            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ETabs[] columns)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();

            commandText.Append("Select ");
            // Unlike getColumnsStr, this overload names the columns through MTabs.GetColumnString
            // instead of the enum name.
            if (columns == null || columns.Length == 0) commandText.Append("*");
            else { foreach (ETabs c in columns) commandText.Append("[" + MTabs.GetColumnString(c) + "],"); commandText.RemoveLast(","); }
            commandText.Append(" from [" + MTabs.TableName + "] where ");

            MySQLTools.GetWhere(wheres, ref commandText, ref plist);

            commandText.Append(MySQLTools.GroupToString(group)); commandText.Append(MySQLTools.SortToString(sorts));
            commandText.Append(MySQLTools.LimitToString(limit));

            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<MTabs> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ETabs[] columns)
        {
            List<MTabs> list = null;
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Select ");
            // GetList builds its column list with getColumnsStr, so the names come from
            // ETabs.ToString().
            getColumnsStr(columns, commandText);
            commandText.Append(" from [" + MTabs.TableName + "] where ");

            MySQLTools.GetWhere(wheres, ref commandText, ref plist);

            commandText.Append(MySQLTools.GroupToString(group)); commandText.Append(MySQLTools.SortToString(sorts));
            commandText.Append(MySQLTools.LimitToString(limit));

            // DicBools marks which columns are read back from each row. When no columns are given,
            // every ETabs value starts true to match "*". Otherwise every value starts false and
            // only the requested ones are set true, so {TabName} reads TabName alone.
            Dictionary<ETabs, bool> DicBools = new Dictionary<ETabs, bool>();
            foreach (ETabs v in System.Enum.GetValues(typeof(ETabs)))
                DicBools[v] = (columns == null || columns.Length == 0);

            // A null array is skipped here, while an empty array simply loops zero times. Both
            // cases have already been marked true above.
            if (columns != null)
            {
                foreach (ETabs v in columns) DicBools[v] = true;
            }
            // The list is created before the query runs, so a query with no rows returns an empty
            // list rather than null. The delegate adds to this same list.
            list = new List<MTabs>();
            base.GetDataReader(connection, new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() }, delegate (DbDataReader reader)
            {

                    // Each row becomes a new MTabs. A column that was not selected, or that holds
                    // NULL, leaves its setter uncalled on that model.
                    while (reader.Read())
                    {
                        MTabs model = new MTabs();
                        Object o = null;

                        if (DicBools[ETabs.TabID])
                        {
                            o = reader[MTabs.GetColumnString(ETabs.TabID)];
                            // The reader value is unboxed straight to long, so the stored value
                            // must come back as a boxed long or the cast throws.
                            if (o != DBNull.Value) model.SetTabID((long)o);
                        }

                        if (DicBools[ETabs.TabName])
                        {
                            o = reader[MTabs.GetColumnString(ETabs.TabName)];
                            if (o != DBNull.Value) model.SetTabName((string)o);
                        }

                        if (DicBools[ETabs.IDType])
                        {
                            o = reader[MTabs.GetColumnString(ETabs.IDType)];
                            // Unboxing to TabType succeeds only when the boxed value's type is the
                            // enum's underlying type.
                            if (o != DBNull.Value) model.SetIDType((TabType)o);
                        }

                        if (DicBools[ETabs.TabColor])
                        {
                            o = reader[MTabs.GetColumnString(ETabs.TabColor)];
                            if (o != DBNull.Value) model.SetTabColor((string)o);
                        }

                        list.Add(model);
                    }

            });

            // Rows come back in reader order, each partly filled according to DicBools.
            return list;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Select ");

            // sarchvalue is appended unchanged, so "count(*)" yields "Select count(*) from [...]
            // where " followed by the conditions.
            commandText.Append(sarchvalue);

            commandText.Append(" from [" + MTabs.TableName + "]" + " where ");

            MySQLTools.GetWhere(wheres, ref commandText, ref plist);

            commandText.Append(MySQLTools.GroupToString(group)); commandText.Append(MySQLTools.SortToString(sorts));
            commandText.Append(MySQLTools.LimitToString(limit));

            // The scalar comes back as the base ExecuteScalar returns it, uncast, leaving the
            // caller to convert it.
            return base.ExecuteScalar(connection, new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() });
        }
    }
}
