/*
 * Builds parameterized SQL for the tbTabRelation table, with its two columns TabRelationID and
 * TabID, and runs the read queries against SQLite. The insert, update, delete and GetSelectCommand
 * methods only assemble an ICommand holding connection, text and parameters, and leave execution
 * to the caller. GetList and ExecuteScalar build the same kind of SELECT and run it through
 * DBSqliteManager's GetDataReader and ExecuteScalar. In each method MySQLTools.GetWhere appends
 * the conditions and fills the parameter list alongside them, so the text and parameters leave
 * together in one ICommand.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;
namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// Inherits GetDataReader and ExecuteScalar from DBSqliteManager, which GetList and
    /// ExecuteScalar below use to run their queries.
    /// </summary>
    public class DTabRelationBase : DBSqliteManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void getColumnsStr(ColumnName.ETabRelation[] columns, MySqlString sb)
        {
            // A null or empty column array selects every column with "*".
            if (columns == null || columns.Length == 0)
                sb.Append("*");
            else
            {
                foreach (ColumnName.ETabRelation str in columns)
                    sb.Append("`" + str.ToString() + "`,");
                // Drops the comma left after the last column, so two columns give
                // "`TabRelationID`,`TabID`".
                sb.RemoveLast(",");
            }
        }

        /// <summary>
        /// 获取添加语句
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertCommand(DbConnection connection, MTabRelation model)
        {
            string sql = string.Empty;
            List<SQLiteParameter> parasList = new List<SQLiteParameter>();
            //插入操作
            sql = "INSERT INTO tbTabRelation " +
                   "(" + MTabRelation.GetColumnString(ColumnName.ETabRelation.TabRelationID) + ", " +
                    MTabRelation.GetColumnString(ColumnName.ETabRelation.TabID) + ") " +
                    "VALUES (@" + MTabRelation.GetColumnString(ColumnName.ETabRelation.TabRelationID) + ", @" +
                    MTabRelation.GetColumnString(ColumnName.ETabRelation.TabID) + ")";

            // Parameter names carry no "@" even though the text uses "@name" placeholders. Both
            // columns are always inserted, whether or not the model's Is flags are set.
            parasList.Add(new SQLiteParameter() { ParameterName = MTabRelation.GetColumnString(ColumnName.ETabRelation.TabRelationID), Value = model.TabRelationID });
            parasList.Add(new SQLiteParameter() { ParameterName = MTabRelation.GetColumnString(ColumnName.ETabRelation.TabID), Value = model.TabID });
            // The command is only built here, and the caller must execute it.
            return new ICommand()
            {
                Connection = connection,
                SqlText = sql,
                Parameters = parasList.ToArray()
            };
        }


        /// <summary>
        /// 拼写修改数据内容
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetUpdateCommand(DbConnection connection, MTabRelation model, List<SqlWhere> wheres)
        {
            // Starts the buffer with a capacity of 2048 characters, ample for two SET clauses plus
            // the conditions.
            MySqlString sb = new MySqlString(2048);
            bool isNeedUpdate = false;
            List<SQLiteParameter> parasList = new List<SQLiteParameter>();
            sb.Append("UPDATE tbTabRelation SET ");
            // Only columns whose Is flag is set on the model are written. With just IsTabID set,
            // only the TabID assignment and its parameter are added.
            if (model.IsTabRelationID)
            {
                isNeedUpdate = true;
                sb.Append("`" + MTabRelation.GetColumnString(ColumnName.ETabRelation.TabRelationID) + "` =@" + MTabRelation.GetColumnString(ColumnName.ETabRelation.TabRelationID) + ",");
                parasList.Add(new SQLiteParameter() { ParameterName = MTabRelation.GetColumnString(ColumnName.ETabRelation.TabRelationID), Value = model.TabRelationID });
            }
            if (model.IsTabID)
            {
                isNeedUpdate = true;
                sb.Append("`" + MTabRelation.GetColumnString(ColumnName.ETabRelation.TabID) + "` =@" + MTabRelation.GetColumnString(ColumnName.ETabRelation.TabID) + ",");
                parasList.Add(new SQLiteParameter() { ParameterName = MTabRelation.GetColumnString(ColumnName.ETabRelation.TabID), Value = model.TabID });
            }
            // Removes the comma after the last "column =@column" pair before the condition clause
            // begins.
            sb.RemoveLast(",");
            sb.Append(" WHERE ");
            // With no flagged column the returned text is only an SQL comment with no parameters,
            // so executing it changes nothing.
            if (!isNeedUpdate)
            {
                return new ICommand()
                {
                    Connection = connection,
                    SqlText = "--没有更新的字段！"
                };
            }
            else
            {
                if (wheres == null)

                    MySQLTools.GetWhere(wheres, ref sb, ref parasList);
                else
                    MySQLTools.GetWhere(wheres, ref sb, ref parasList);
                // " WHERE " was already appended above, and GetWhere adds the conditions after it.
                // The parameters it collects are returned next to the SET parameters.
                return new ICommand()
                {
                    Connection = connection,
                    SqlText = sb.ToString(),
                    Parameters = parasList.ToArray()
                };
            }
        }


        /// <summary>
        /// 获取删除命令
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parasList = new List<SQLiteParameter>();
            // The conditions that GetWhere appends next are the only thing that narrows which rows
            // this statement removes.
            sb.Append("DELETE FROM tbTabRelation ");

            MySQLTools.GetWhere(wheres, ref sb, ref parasList);
            return new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parasList.ToArray()
            };
        }


        /// <summary>
        /// 拼写查询命令
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="group"></param>
        /// <param name="limit"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres,
            List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parasList = new List<SQLiteParameter>();
            // The column argument goes into the text exactly as given, so it can be a list of
            // names or an expression such as COUNT(*).
            sb.Append(string.Format("SELECT {0} FROM tbTabRelation ", column));

            // The clauses are appended in this fixed order: conditions, then group, then sort,
            // then limit. The parameters collected by GetWhere must stay paired with this text.
            MySQLTools.GetWhere(wheres, ref sb, ref parasList);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));

            return new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parasList.ToArray()
            };
        }
        /// <summary>
        /// 获取相应的查询语句
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres,
            List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.ETabRelation[] columns)
        {
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parasList = new List<SQLiteParameter>();
            sb.Append("SELECT ");

            // Same column rule as getColumnsStr, but each name comes from
            // MTabRelation.GetColumnString.
            if (columns == null || columns.Length == 0)
                sb.Append("*");
            else
            {
                foreach (ColumnName.ETabRelation str in columns)
                    sb.Append("`" + MTabRelation.GetColumnString(str) + "`,");
                sb.RemoveLast(",");
            }

            // The leading and trailing spaces keep the column list and the clauses GetWhere
            // appends from running together.
            sb.Append(" FROM tbTabRelation ");

            MySQLTools.GetWhere(wheres, ref sb, ref parasList);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));

            return new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parasList.ToArray()
            };
        }
        /// <summary>
        /// 返回数据对象的列表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<MTabRelation> GetList(DbConnection connection, List<SqlWhere> wheres,
             List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.ETabRelation[] columns)
        {
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parasList = new List<SQLiteParameter>();
            sb.Append("SELECT ");

            // Writes "*" or the quoted column list straight into sb.
            getColumnsStr(columns, sb);

            sb.Append(" FROM tbTabRelation ");

            MySQLTools.GetWhere(wheres, ref sb, ref parasList);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            // DicBools records which columns the result set will contain, so the reader loop only
            // asks for those. With no columns every enum value maps to true; with only TabID
            // requested, TabRelationID maps to false and is never read.
            Dictionary<ColumnName.ETabRelation, bool> DicBools = new Dictionary<ColumnName.ETabRelation, bool>();
            foreach (ColumnName.ETabRelation value in System.Enum.GetValues(typeof(ColumnName.ETabRelation)))
                DicBools[value] = columns == null || columns.Length == 0;
            // Marks each requested column true, and the null check keeps the loop from running on
            // a null array.
            if (columns != null)
            {
                foreach (ColumnName.ETabRelation value1 in columns)
                    DicBools[value1] = true;
            }
            List<MTabRelation> list = new List<MTabRelation>();
            // The callback receives the reader that GetDataReader opens for this command and
            // copies every row into list.
            GetDataReader(connection, new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parasList.ToArray()
            }, (DBDataReaderCallBack)(reader =>
            {
                while (reader.Read())
                {
                    MTabRelation data = new MTabRelation();
                    object obj = null;
                    if (DicBools[ColumnName.ETabRelation.TabRelationID])
                    {
                        // The (long) cast expects the column value as an Int64, which is how
                        // System.Data.SQLite returns INTEGER columns; any other stored type throws
                        // InvalidCastException.
                        obj = reader[MTabRelation.GetColumnString(ColumnName.ETabRelation.TabRelationID)];
                        // A DBNull value skips the setter, so that property keeps its value from a
                        // newly constructed MTabRelation.
                        if (obj != System.DBNull.Value)
                            data.SetTabRelationID((long)obj);
                    }
                    if (DicBools[ColumnName.ETabRelation.TabID])
                    {
                        obj = reader[MTabRelation.GetColumnString(ColumnName.ETabRelation.TabID)];
                        if (obj != System.DBNull.Value)
                            data.SetTabID((long)obj);
                    }

                    // A row is added even when none of its columns were read or all were NULL.
                    list.Add(data);
                }
            }));
            return list;
        }
        /// <summary>
        /// 获取相应的查询语句
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres,
            List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            // The sarchvalue argument is placed verbatim after SELECT, so the caller supplies the
            // whole select expression, for example COUNT(*).
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parasList = new List<SQLiteParameter>();
            sb.Append("SELECT ");
            sb.Append(sarchvalue);
            sb.Append(" FROM tbTabRelation ");

            MySQLTools.GetWhere(wheres, ref sb, ref parasList);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            // Calls base.ExecuteScalar to reach DBSqliteManager's two-argument overload rather
            // than this method, and passes along whatever object it returns.
            return base.ExecuteScalar(connection, new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parasList.ToArray()
            });
        }
    }
}
