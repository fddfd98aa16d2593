using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using Pro.BidSqlite;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// SQL of one table of the 360 bid database, built from its model (TModel) and column enum
    /// (TColumn): each column is a property of the model with an Is flag and a Set method, named
    /// as the enum member. Values always go in as parameters.
    /// </summary>
    public interface ITableAccess<TModel, TColumn>
        where TColumn : struct, System.Enum
    {
        ICommand GetInsertCommand(DbConnection connection, TModel model, EInsertPattern pattern = EInsertPattern.Insert);
        ICommand GetUpdateCommand(DbConnection connection, TModel model, List<SqlWhere> wheres);
        ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres);
        List<TModel> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params TColumn[] columns);
        object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue);
        bool SynchroExec(DbConnection connection, ICommand command, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null);
        bool SynchroExec(DbConnection connection, List<ICommand> commands, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null);
        string GetCreateTableSql();
    }

    public class DTableBase<TModel, TColumn> : DBSqliteManager, ITableAccess<TModel, TColumn>
        where TModel : new()
        where TColumn : struct, System.Enum
    {
        private readonly string tableName;
        private readonly TColumn[] keyColumns;

        public DTableBase(string tableName, params TColumn[] keyColumns)
        {
            this.tableName = tableName;
            this.keyColumns = keyColumns;
        }

        /// <summary>
        /// Name of the table.
        /// </summary>
        public string TableName
        {
            get { return tableName; }
        }

        /// <summary>
        /// Columns that identify a row; an update of a model without conditions matches on them.
        /// </summary>
        public TColumn[] KeyColumns
        {
            get { return keyColumns; }
        }

        /// <summary>
        /// The enum's members that are columns of the model (a closing count member is not).
        /// </summary>
        private static readonly TColumn[] allColumns = ((TColumn[])System.Enum.GetValues(typeof(TColumn)))
            .Where(c => typeof(TModel).GetProperty(c.ToString()) != null).ToArray();

        public static TColumn[] AllColumns
        {
            get { return allColumns; }
        }

        private static PropertyInfo Property(TColumn column)
        {
            return typeof(TModel).GetProperty(column.ToString());
        }

        /// <summary>
        /// The property's value as the database stores it: enums as their number.
        /// </summary>
        public static object GetValue(TModel model, TColumn column)
        {
            object value = Property(column).GetValue(model);
            if (value is System.Enum) return Convert.ToInt64(value);
            return value ?? DBNull.Value;
        }

        private static bool IsSet(TModel model, TColumn column)
        {
            PropertyInfo flag = typeof(TModel).GetProperty("Is" + column);
            return flag != null && (bool)flag.GetValue(model);
        }

        /// <summary>
        /// Stores a value read from the database through the model's Set method, so no Is flag is
        /// raised.
        /// </summary>
        public static void SetValue(TModel model, TColumn column, object value)
        {
            if (value == null || value == DBNull.Value) return;
            Type type = Property(column).PropertyType;
            object converted;
            if (type.IsEnum) converted = System.Enum.ToObject(type, Convert.ToInt64(value));
            else if (type == typeof(DateTime) && value is string) converted = DateTime.Parse((string)value);
            else converted = Convert.ChangeType(value, type);
            typeof(TModel).GetMethod("Set" + column, new[] { type }).Invoke(model, new[] { converted });
        }

        private static SQLiteParameter Parameter(string name, object value)
        {
            return new SQLiteParameter { ParameterName = name, Value = value };
        }

        private string Columns(TColumn[] columns)
        {
            if (columns == null || columns.Length == 0) return "*";
            return string.Join(",", columns.Select(c => "`" + c + "`"));
        }

        public virtual ICommand GetInsertCommand(DbConnection connection, TModel model, EInsertPattern pattern = EInsertPattern.Insert)
        {
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            foreach (TColumn column in allColumns)
                parameters.Add(Parameter(column.ToString(), GetValue(model, column)));
            string sql = MySQLTools.GetInsertPatternStr(pattern) + " INTO `" + TableName + "` (" + Columns(allColumns) + ") values ("
                         + string.Join(",", allColumns.Select(c => "@" + c)) + ")";
            return new ICommand { Connection = connection, SqlText = sql, Parameters = parameters.ToArray() };
        }

        /// <summary>
        /// Writes the columns whose Is flag is set; without conditions the row is found by the key
        /// columns. With nothing set the command is a harmless "Select 1;".
        /// </summary>
        public virtual ICommand GetUpdateCommand(DbConnection connection, TModel model, List<SqlWhere> wheres)
        {
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            MySqlString sql = new MySqlString();
            sql.Append("Update `" + TableName + "` Set ");
            bool any = false;
            foreach (TColumn column in allColumns)
            {
                if (!IsSet(model, column) || (wheres == null && KeyColumns.Contains(column))) continue;
                any = true;
                sql.Append(" `" + column + "`= @" + column + " ,");
                parameters.Add(Parameter(column.ToString(), GetValue(model, column)));
            }
            if (!any) return new ICommand { Connection = connection, SqlText = "Select 1;" };
            sql.RemoveLast(",");
            sql.Append(" ");
            if (wheres == null)
            {
                sql.Append("Where " + string.Join(" and ", KeyColumns.Select(c => "`" + c + "`= @key_" + c)));
                foreach (TColumn column in KeyColumns)
                    parameters.Add(Parameter("key_" + column, GetValue(model, column)));
            }
            else
            {
                MySQLTools.GetWhere(wheres, ref sql, ref parameters);
            }
            return new ICommand { Connection = connection, SqlText = sql.ToString(), Parameters = parameters.ToArray() };
        }

        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString sql = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            sql.Append("Delete From `" + TableName + "` ");
            MySQLTools.GetWhere(wheres, ref sql, ref parameters);
            return new ICommand { Connection = connection, SqlText = sql.ToString(), Parameters = parameters.ToArray() };
        }

        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString sql = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            sql.Append(" select " + column + " from `" + TableName + "` ");
            MySQLTools.GetWhere(wheres, ref sql, ref parameters);
            sql.Append(MySQLTools.GroupToString(group));
            sql.Append(MySQLTools.SortToString(sorts));
            sql.Append(MySQLTools.LimitToString(limit));
            return new ICommand { Connection = connection, SqlText = sql.ToString(), Parameters = parameters.ToArray() };
        }

        /// <summary>
        /// Rows matching the conditions; only the given columns are read (all when none given).
        /// </summary>
        public List<TModel> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params TColumn[] columns)
        {
            List<TModel> list = new List<TModel>();
            TColumn[] read = columns == null || columns.Length == 0 ? allColumns : columns;
            ICommand command = GetSelectCommand(connection, wheres, sorts, group, limit, Columns(read));
            GetDataReader(connection, command, delegate (DbDataReader reader)
            {
                while (reader.Read())
                {
                    TModel model = new TModel();
                    foreach (TColumn column in read)
                        SetValue(model, column, reader[column.ToString()]);
                    list.Add(model);
                }
            });
            return list;
        }

        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            return base.ExecuteScalar(connection, GetSelectCommand(connection, wheres, sorts, group, limit, searchvalue));
        }

        /// <summary>
        /// The CREATE TABLE statement, column types from the model's property types.
        /// </summary>
        public string GetCreateTableSql()
        {
            List<string> columns = new List<string>();
            foreach (TColumn column in allColumns)
            {
                Type type = Property(column).PropertyType;
                if (type.IsEnum) type = System.Enum.GetUnderlyingType(type);
                string sqlType = type == typeof(long) ? "INTEGER" : type == typeof(int) ? "INT" : type == typeof(double) ? "DOUBLE"
                               : type == typeof(DateTime) ? "DATETIME" : type == typeof(bool) ? "BOOLEAN" : "TEXT";
                columns.Add("`" + column + "` " + sqlType);
            }
            columns.Add("PRIMARY KEY (" + string.Join(",", KeyColumns.Select(c => "`" + c + "`")) + ")");
            return "CREATE TABLE IF NOT EXISTS `" + TableName + "` (" + string.Join(", ", columns) + ")";
        }
    }
}
