using Pro.GallaLor.Interface;
using System.Data;
using Pro.Common;
using Pro.GallaLor.Common;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using System.Collections.Generic;
using System.Data.SQLite;

namespace Pro.GallaLor.Dal
{
    /// <summary>
    /// 父级的接口
    /// </summary>
    public class DParentInterface:DBSqliteManager
    {
        /// <summary>
        /// 直接返回连接
        /// </summary>
        /// <returns></returns>
        public System.Data.Common.DbConnection GetDbConnection(DBKey key)
        {
            // The connection comes from ManagerConnection for the chosen database, not from this
            // instance.
            return ManagerConnection.GetSQLiteConnection(key);
           
        }
        /// <summary>
        /// 执行查询语句
        /// </summary>
        /// <param name="command"></param>
        
        public void GetDbDataReader(DBKey key,ICommand command, IDbDataReaderCallBack callback)
        {
            // The database is chosen by the enum's name string, so renaming a DBKey member changes
            // which database is used.
            GetSQLiteDataReader(key.ToString(), command, callback);
        }
        /// <summary>
        /// 执行查询语句
        /// </summary>
        /// <param name="command"></param>
        public void GetDbDataReader(ICommand command, IDbDataReaderCallBack callback)
        {
            // Without a key, the command's own connection is used.
            GetSQLiteDataReader(command, callback);
        }
       /// <summary>
       /// 执行查询语句并返回多条记录
       /// </summary>
       /// <param name="command"></param>
        public DataTable GetDataTable(ICommand command)
        {
            DataSet dataSet = base.GetDataSet(command);

            // Only the first result table is returned; later tables from a multi-statement command
            // are dropped. Returns null when the query produced no table, so callers must check
            // for null.
            if (dataSet.Tables.Count > 0)
                return dataSet.Tables[0];
            else
                return null;
        }

        /// <summary>
        /// UPDATE [table] SET every column of TColumn from the model's property of the same name,
        /// on the rows the wheres match (no wheres: every row).
        /// </summary>
        protected static ICommand GetUpdateCommand<TColumn>(System.Data.Common.DbConnection connection, string table, object model, List<SqlWhere> wheres) where TColumn : struct, System.Enum
        {
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            sb.Append("UPDATE [" + table + "] SET ");
            foreach (TColumn e in System.Enum.GetValues(typeof(TColumn)))
            {
                System.Reflection.PropertyInfo property = model.GetType().GetProperty(e.ToString());
                if (property == null)
                    continue;
                sb.Append("[" + e + "]=@set_" + e + ",");
                parms.Add(new SQLiteParameter() { ParameterName = "set_" + e, Value = property.GetValue(model) });
            }
            sb.RemoveLast(",");
            MySQLTools.GetWhere(wheres, ref sb, ref parms);
            return new ICommand() { Connection = connection, SqlText = sb.ToString(), Parameters = parms.ToArray() };
        }

        /// <summary>
        /// DELETE FROM [table] on the rows the wheres match (no wheres: every row).
        /// </summary>
        protected static ICommand GetDeleteCommand(System.Data.Common.DbConnection connection, string table, List<SqlWhere> wheres)
        {
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            sb.Append("DELETE FROM [" + table + "] ");
            MySQLTools.GetWhere(wheres, ref sb, ref parms);
            return new ICommand() { Connection = connection, SqlText = sb.ToString(), Parameters = parms.ToArray() };
        }

        /// <summary>
        /// Selects the table's rows (all or the given columns) with their plan's name and pause
        /// (PPause) and their group's name and pause (GPause), joined on Planuuid and Groupuuid.
        /// </summary>
        protected static ICommand GetSelectFullCommand<TColumn>(System.Data.Common.DbConnection connection, string table, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, TColumn[] columns)
        {
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            sb.Append("SELECT ");
            if (columns == null || columns.Length == 0)
                sb.Append("[" + table + "].*,");
            else
                foreach (TColumn e in columns)
                    sb.Append("[" + table + "]." + e + ",");
            sb.Append(" p.[PlanName],p.[Pause] as PPause,g.[GroupName],g.[Pause] as GPause FROM [" + table + "] ");
            sb.Append("INNER JOIN [Plan] as p ON [" + table + "].[Planuuid] = p.[Planuuid] ");
            sb.Append("INNER JOIN [Group] as g ON [" + table + "].[Groupuuid] = g.[Groupuuid] ");
            MySQLTools.GetWhere(table, wheres, ref sb, ref parms);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(table, sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            return new ICommand() { Connection = connection, SqlText = sb.ToString(), Parameters = parms.ToArray() };
        }

        /// <summary>
        /// Copies the row whose uuidColumn is suuid as a new row with uuid tuuid, with the parent
        /// columns given (e.g. Planuuid, PlanID) set to the given values; the other columns are copied.
        /// </summary>
        protected static ICommand GetInsertIntoSelectCommand<TColumn>(System.Data.Common.DbConnection connection, string table, string uuidColumn, string suuid, string tuuid, Dictionary<string, object> parents) where TColumn : struct, System.Enum
        {
            List<string> columns = new List<string>();
            List<string> values = new List<string>();
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            foreach (TColumn e in System.Enum.GetValues(typeof(TColumn)))
            {
                string column = e.ToString();
                columns.Add("[" + column + "]");
                if (column == uuidColumn)
                    values.Add("@tuuid");
                else if (parents.ContainsKey(column))
                {
                    values.Add("@" + column);
                    parms.Add(new SQLiteParameter() { ParameterName = column, Value = parents[column] });
                }
                else
                    values.Add("[" + column + "]");
            }
            parms.Add(new SQLiteParameter() { ParameterName = "tuuid", Value = tuuid });
            parms.Add(new SQLiteParameter() { ParameterName = "suuid", Value = suuid });
            string sqlText = "INSERT INTO [" + table + "] (" + string.Join(",", columns) + ") SELECT " + string.Join(",", values)
                + " FROM [" + table + "] WHERE [" + uuidColumn + "] = @suuid";
            return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = parms.ToArray() };
        }
    }
}
