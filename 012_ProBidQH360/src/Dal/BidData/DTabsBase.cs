/*
 * Builds parameterized SQLite statements for the Tabs table and runs reads against it, using the
 * helpers inherited from DBSqliteManager. Each builder puts the SQL text in a MySqlString and
 * collects SQLiteParameter objects in a list. MySQLTools supplies the WHERE, GROUP, ORDER and
 * LIMIT fragments, which are appended in that order. The text and parameters are then wrapped in
 * an ICommand together with the caller's connection. The Get*Command methods only return commands.
 * GetList and ExecuteScalar build the same kind of select and execute it through the inherited
 * GetDataReader and ExecuteScalar.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidQH360.Model.BidData;
using System.Data.SQLite;
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;

namespace Pro.BidQH360.Dal.BidData
{
    public class DTabsBase : DBSqliteManager
    {

        #region 获取ColumnsStr
        /// <summary>
        /// 获取ColumnsStr
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="sb"></param>
        protected void getColumnsStr(ColumnName.ETabs[] columns, MySqlString sb)
        {
            // A null or empty array yields '*'. Otherwise each enum member's ToString name is
            // written with a leading space and a trailing comma, so {TabID, TabName} becomes '
            // TabID, TabName,' before the final comma is trimmed.
            if (columns == null || columns.Length == 0)
            {
                sb.Append("*");

                return;
            }
            else
            {
                foreach (ColumnName.ETabs column in columns)
                {
                    sb.Append(" " + column.ToString() + ",");
                }
                // Drops the comma left after the last column, so the list can be followed directly
                // by ' from Tabs '.
                sb.RemoveLast(",");
            }
        }
        #endregion

        #region 获取插入数据的SqlCommand--GetInsertCommand
        /// <summary>
        /// 获取插入数据的SqlCommand
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="model">要插入的数据</param>
        /// <returns>SqlCommand</returns>
        public virtual ICommand GetInsertCommand(DbConnection connection, MTabs model)
        {
            // All four columns, including TabID, are written on every insert. Each placeholder is
            // the column name prefixed with @, and the parameters below use the same names without
            // the prefix, so both lists must name the same columns.
            string commandText = string.Empty;
            List<SQLiteParameter> ls_SqlParameter = new List<SQLiteParameter>();

            commandText = " Insert Into Tabs(" + MTabsBase.GetColumnString(ColumnName.ETabs.TabID)
                                              + " ," + MTabsBase.GetColumnString(ColumnName.ETabs.TabName)
                                              + " ," + MTabsBase.GetColumnString(ColumnName.ETabs.IDType)
                                              + " ," + MTabsBase.GetColumnString(ColumnName.ETabs.TabColor)
                                              + " )" + " values ( @" + MTabsBase.GetColumnString(ColumnName.ETabs.TabID)
                                                     + " , @" + MTabsBase.GetColumnString(ColumnName.ETabs.TabName)
                                                     + " , @" + MTabsBase.GetColumnString(ColumnName.ETabs.IDType)
                                                     + " , @" + MTabsBase.GetColumnString(ColumnName.ETabs.TabColor)
                                                     + " )";

            ls_SqlParameter.Add(new SQLiteParameter() { ParameterName = MTabsBase.GetColumnString(ColumnName.ETabs.TabID),              Value = model.TabID });
            ls_SqlParameter.Add(new SQLiteParameter() { ParameterName = MTabsBase.GetColumnString(ColumnName.ETabs.TabName),            Value = model.TabName });
            // IDType is an enum on the model and is stored as its int value. GetList reads it back
            // by casting the stored value to TabType.
            ls_SqlParameter.Add(new SQLiteParameter() { ParameterName = MTabsBase.GetColumnString(ColumnName.ETabs.IDType),             Value = (int)model.IDType });
            ls_SqlParameter.Add(new SQLiteParameter() { ParameterName = MTabsBase.GetColumnString(ColumnName.ETabs.TabColor),           Value = model.TabColor });

            return new ICommand() { Connection = connection, SqlText = commandText, Parameters = ls_SqlParameter.ToArray() };
        }


        #endregion

        #region 获取修改数据的SqlCommand--GetUpdateCommand
        /// <summary>
        /// 获取修改数据的SqlCommand
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="model">被修改的数据</param>
        /// <param name="wheres">过滤条件</param>
        /// <returns>SqlCommand</returns>
        public virtual ICommand GetUpdateCommand(DbConnection connection, MTabs model, List<SqlWhere> wheres)
        {

            // Only columns whose Is* flag is set on the model go into the SET clause. A model with
            // only IsTabColor true produces 'Update Tabs Set  TabColor= @TabColor ' followed by
            // the filter. TabID is never in the SET list.
            MySqlString msb = new MySqlString(2048);

            // Set to true as soon as any column is added. It decides whether the statement has
            // anything to set.
            bool isullSave = false;

            List<SQLiteParameter> ls_SqlParameter = new List<SQLiteParameter>();
            msb.Append("Update Tabs Set ");

            

            if (model.IsTabName)
            {
                isullSave = true;
                msb.Append(" " + MTabsBase.GetColumnString(ColumnName.ETabs.TabName) + "= @" + MTabsBase.GetColumnString(ColumnName.ETabs.TabName) + " ,");

                ls_SqlParameter.Add(new SQLiteParameter() { ParameterName = MTabsBase.GetColumnString(ColumnName.ETabs.TabName), Value = model.TabName });
            }

            if (model.IsIDType)
            {
                isullSave = true;
                msb.Append(" " + MTabsBase.GetColumnString(ColumnName.ETabs.IDType) + "= @" + MTabsBase.GetColumnString(ColumnName.ETabs.IDType) + " ,");

                ls_SqlParameter.Add(new SQLiteParameter() { ParameterName = MTabsBase.GetColumnString(ColumnName.ETabs.IDType), Value = (int)model.IDType });
            }

            if (model.IsTabColor)
            {
                isullSave = true;
                msb.Append(" " + MTabsBase.GetColumnString(ColumnName.ETabs.TabColor) + "= @" + MTabsBase.GetColumnString(ColumnName.ETabs.TabColor) + " ,");

                ls_SqlParameter.Add(new SQLiteParameter() { ParameterName = MTabsBase.GetColumnString(ColumnName.ETabs.TabColor), Value = model.TabColor });
            }

            // Drops the comma after the last SET assignment, so the filter can follow directly.
            msb.RemoveLast(",");

            msb.Append(" ");
            // With no flagged columns the SET clause would be empty. A 'Select 1;' command with no
            // parameters is returned instead, so callers can execute the result without a special
            // case.
            if (!isullSave) return new ICommand() { Connection = connection, SqlText = "Select 1;" };


            // A null filter list matches the row on the model's TabID. That value is added as one
            // more parameter after the SET parameters.
            if (wheres == null)
            {
                msb.Append("Where ");
                msb.Append(" " + MTabsBase.GetColumnString(ColumnName.ETabs.TabID) + "= @" + MTabsBase.GetColumnString(ColumnName.ETabs.TabID));

                ls_SqlParameter.Add(new SQLiteParameter() { ParameterName = ColumnName.ETabs.TabID.ToString(), Value = model.TabID });
            }
            else
            {
                // Otherwise the caller's conditions replace the TabID match entirely. GetWhere
                // appends both the WHERE text and its parameters to the shared builder and list
                // passed by ref.
                MySQLTools.GetWhere(wheres, ref msb, ref ls_SqlParameter);
            }


            return new ICommand() { Connection = connection, SqlText = msb.ToString(), Parameters = ls_SqlParameter.ToArray() };
        }


        #endregion

        #region 获取删除数据的SqlCommand--GetDeleteCommand
        /// <summary>
        /// 获取删除数据的SqlCommand
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">过滤条件</param>
        /// <returns>SqlCommand</returns>
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            // Builds 'Delete From Tabs ' followed by whatever filter GetWhere produces from
            // wheres. The command is only built here and is not executed.
            MySqlString msb = new MySqlString();
            List<SQLiteParameter> ls_SqlParameter = new List<SQLiteParameter>();
            msb.Append("Delete From ");
            msb.Append("Tabs ");

            MySQLTools.GetWhere(wheres, ref msb, ref ls_SqlParameter);

            return new ICommand() { Connection = connection, SqlText = msb.ToString(), Parameters = ls_SqlParameter.ToArray() };
        }
        #endregion

        #region 获取查询数据的SqlCommand--GetSelectCommand
        /// <summary>
        /// 获取查询数据的SqlCommand
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">过滤条件</param>
        /// <param name="sorts">排序</param>
        /// <param name="group">分组</param>
        /// <param name="limit">分页</param>
        /// <param name="column">查询字段</param>
        /// <returns>SqlCommand</returns>
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            // The column argument is inserted into the SQL verbatim, so it can hold any select
            // expression, such as 'TabID, TabName' or '*'.
            MySqlString msb = new MySqlString();
            List<SQLiteParameter> ls_SqlParameter = new List<SQLiteParameter>();

            msb.Append(" select " + column + " from Tabs ");
            

            MySQLTools.GetWhere(wheres, ref msb, ref ls_SqlParameter);

            // Group, sort and limit text is appended in this fixed order after the WHERE clause.
            msb.Append(MySQLTools.GroupToString(group));

            msb.Append(MySQLTools.SortToString(sorts));

            msb.Append(MySQLTools.LimitToString(limit));

            return new ICommand() { Connection = connection, SqlText = msb.ToString(), Parameters = ls_SqlParameter.ToArray() };
        }


        /// <summary>
        /// 获取查询数据的SqlCommand
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">过滤条件</param>
        /// <param name="sorts">排序</param>
        /// <param name="group">分组</param>
        /// <param name="limit">分页</param>
        /// <param name="columns">查询字段</param>
        /// <returns>SqlCommand</returns>
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.ETabs[] columns)
        {
            // Builds the same statement as the string overload, but the select list comes from
            // enum members mapped through GetColumnString. A null or empty array selects every
            // column with '*'.
            MySqlString msb = new MySqlString();
            List<SQLiteParameter> ls_SqlParameter = new List<SQLiteParameter>();

            msb.Append(" select ");

            if (columns == null || columns.Length == 0)
                msb.Append(" * ");
            else
            {
                foreach (ColumnName.ETabs column in columns)
                    msb.Append(" " + MTabsBase.GetColumnString(column) + ",");
                // Removes the comma after the last column name before ' from Tabs ' is appended.
                msb.RemoveLast(",");
            }
            msb.Append(" from Tabs ");

            MySQLTools.GetWhere(wheres, ref msb, ref ls_SqlParameter);

            msb.Append(MySQLTools.GroupToString(group));

            msb.Append(MySQLTools.SortToString(sorts));

            msb.Append(MySQLTools.LimitToString(limit));

            return new ICommand() { Connection = connection, SqlText = msb.ToString(), Parameters = ls_SqlParameter.ToArray() };
        }
        #endregion

        #region 查询数据--List<MTabs> GetList(...)

        /// <summary>
        /// 数据查询
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">过滤条件</param>
        /// <param name="sorts">排序</param>
        /// <param name="group">分组</param>
        /// <param name="limit">分页</param>
        /// <param name="columns">查询字段</param>
        /// <returns>数据列表</returns>
        public List<MTabs> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.ETabs[] columns)
        {
            // Runs the select built from the arguments and maps each row into an MTabs. The
            // returned list is empty when no rows come back.
            List<MTabs> ls = new List<MTabs>();

            /**
                SELECT Column1 [, Column2] 
               FROM Table1 [, Table2]
               [WHERE "conditions"]
               [GROUP BY "column-list"]
               [HAVING "conditions"]
               ORDER BY column1 [, column2]
               LIMIT [no. of rows] OFFSET [row num]
            */

            MySqlString msb = new MySqlString();
            List<SQLiteParameter> ls_SqlParameter = new List<SQLiteParameter>();

            msb.Append(" select ");
            // getColumnsStr writes the select list, so the columns read below must match what it
            // emits.
            getColumnsStr(columns, msb);
            msb.Append(" from Tabs ");

            MySQLTools.GetWhere(wheres, ref msb, ref ls_SqlParameter);

            msb.Append(MySQLTools.GroupToString(group));

            msb.Append(MySQLTools.SortToString(sorts));

            msb.Append(MySQLTools.LimitToString(limit));

            // Records which columns the select actually returns, so the reader only asks for those
            // by name. With no columns requested, every entry is true. Otherwise all entries start
            // false and only the listed ones are set: {TabName} reads just TabName and leaves the
            // other properties of each MTabs unset.
            Dictionary<ColumnName.ETabs, bool> dicBools = new Dictionary<ColumnName.ETabs, bool>();
            foreach (ColumnName.ETabs item in System.Enum.GetValues(typeof(ColumnName.ETabs)))
            {
                dicBools[item] = (columns == null || columns.Length == 0);
            }
            if (columns != null)
            {
                foreach (ColumnName.ETabs item in columns)
                {
                    dicBools[item] = true;
                }
            }
            // The list is recreated just before reading. The callback captures this variable, so
            // rows it adds appear in the list returned at the end.
            ls = new List<MTabs>();


            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = msb.ToString(), Parameters = ls_SqlParameter.ToArray() }, delegate (DbDataReader reader)
            {
                // Walks every row the reader yields and builds one MTabs per row.
                while (reader.Read())
                {
                    MTabs tempMTabs = new MTabs();

                    // Each column is read only if it was selected, and DBNull values are skipped,
                    // so properties for null columns keep the MTabs defaults.
                    object tempValue = null;
                    if (dicBools[ColumnName.ETabs.TabID])
                    {
                        tempValue = reader[MTabsBase.GetColumnString(ColumnName.ETabs.TabID)];
                        // The value is unboxed as long, so the TabID column must come back as a
                        // 64-bit integer or the cast throws.
                        if (tempValue != DBNull.Value)
                            tempMTabs.SetTabID((long)tempValue);
                    }
                    if (dicBools[ColumnName.ETabs.TabName])
                    {
                        tempValue = reader[MTabsBase.GetColumnString(ColumnName.ETabs.TabName)];
                        if (tempValue != DBNull.Value)
                            tempMTabs.SetTabName((string)tempValue);
                    }
                    if (dicBools[ColumnName.ETabs.IDType])
                    {
                        tempValue = reader[MTabsBase.GetColumnString(ColumnName.ETabs.IDType)];
                        // The stored value is cast straight to TabType, mirroring the int written
                        // by GetInsertCommand and GetUpdateCommand.
                        if (tempValue != DBNull.Value)
                            tempMTabs.SetIDType((Enum.QH360Enum.TabType)tempValue);
                    }
                    if (dicBools[ColumnName.ETabs.TabColor])
                    {
                        tempValue = reader[MTabsBase.GetColumnString(ColumnName.ETabs.TabColor)];
                        if (tempValue != DBNull.Value)
                            tempMTabs.SetTabColor((string)tempValue);
                    }
                    ls.Add(tempMTabs);
                }
            });

            return ls;
        }

        #endregion

        /// <summary>
        /// Builds a select whose expression list is the raw sarchvalue text, such as 'count(*)'. It
        /// adds the usual filter, group, sort and limit, then returns the single value produced by
        /// the inherited ExecuteScalar.
        /// </summary>
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {

            /**
                SELECT Column1 [, Column2] 
               FROM Table1 [, Table2]
               [WHERE "conditions"]
               [GROUP BY "column-list"]
               [HAVING "conditions"]
               ORDER BY column1 [, column2]
               LIMIT [no. of rows] OFFSET [row num]
            */

            MySqlString msb = new MySqlString();
            List<SQLiteParameter> ls_SqlParameter = new List<SQLiteParameter>();

            msb.Append(" select ");
            // sarchvalue is appended unchanged, so it must already be valid SQL for the select
            // list.
            msb.Append(sarchvalue);
            msb.Append(" from Tabs ");

            MySQLTools.GetWhere(wheres, ref msb, ref ls_SqlParameter);

            msb.Append(MySQLTools.GroupToString(group));

            msb.Append(MySQLTools.SortToString(sorts));

            msb.Append(MySQLTools.LimitToString(limit));

            // The base prefix sends the call to the inherited ExecuteScalar that takes an
            // ICommand, rather than to this method of the same name.
            return base.ExecuteScalar(connection, new ICommand() { Connection = connection, SqlText = msb.ToString(), Parameters = ls_SqlParameter.ToArray() });
        }
    }
}
