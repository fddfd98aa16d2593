using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Text;
using Pro.DalSqlite.Common;
using Pro.Log;
using Pro.Model;

namespace Pro.DalSqlite.Shenma
{
    /// <summary>
    /// One table of a local desktop database, read into and written from its model class. A
    /// column maps to the model's public property of the same name (case is ignored, as SQLite
    /// ignores it); the table is created on first use with the key column, the given columns and
    /// every mapped property, and columns it lacks are added. All values go in as parameters.
    /// </summary>
    public class DShenmaTable<TModel> : DParentInterface where TModel : class, new()
    {
        private static readonly Dictionary<string, PropertyInfo> Props = StoredProperties();

        private static readonly HashSet<string> Ensured = new HashSet<string>();

        private readonly List<string> columns;

        public DShenmaTable(DBKey key, string tableName, string keyColumn, IEnumerable<string> tableColumns)
        {
            Key = key;
            TableName = tableName;
            KeyColumn = keyColumn;
            columns = new List<string> { keyColumn };
            foreach (string c in (tableColumns ?? new string[0]).Concat(Props.Keys))
            {
                if (!columns.Contains(c, StringComparer.OrdinalIgnoreCase)) columns.Add(c);
            }
        }

        /// <summary>
        /// The primary key column (a uuid text).
        /// </summary>
        public string KeyColumn { get; private set; }

        public IList<string> Columns { get { return columns; } }

        /// <summary>
        /// The stored values of a model: for a view model VX over a row model MX those of MX, without
        /// the Is* change flags.
        /// </summary>
        private static Dictionary<string, PropertyInfo> StoredProperties()
        {
            Type source = typeof(TModel);
            if (source.Name.StartsWith("V") && source.BaseType != null && source.BaseType.Name == "M" + source.Name.Substring(1)) source = source.BaseType;
            List<PropertyInfo> all = source.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && IsColumnType(p.PropertyType)).ToList();
            HashSet<string> names = new HashSet<string>(all.Select(p => p.Name));
            return all.Where(p => !(p.Name.StartsWith("Is") && names.Contains(p.Name.Substring(2))))
                .GroupBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
        }

        private static bool IsColumnType(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(DateTime) || t == typeof(decimal);
        }

        private static string SqlType(string column)
        {
            PropertyInfo p;
            if (!Props.TryGetValue(column, out p)) return "TEXT";
            Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
            if (t == typeof(string)) return "TEXT";
            if (t == typeof(double) || t == typeof(float) || t == typeof(decimal)) return "DOUBLE";
            if (t == typeof(DateTime)) return "DATETIME";
            return "INTEGER";
        }

        private object WriteLock
        {
            get
            {
                lock (WriteLocks)
                {
                    object o;
                    string name = Key.ToString();
                    if (!WriteLocks.TryGetValue(name, out o)) WriteLocks[name] = o = new object();
                    return o;
                }
            }
        }

        private SQLiteConnection Open(bool write)
        {
            SQLiteConnection connection = ManagerConnection.GetSQLiteConnection(Key, write ? AcquireType.Write : AcquireType.Read);
            if (connection == null) throw new InvalidOperationException("数据库连接失败:" + Key);
            try { EnsureTable(connection); }
            catch { ManagerConnection.ReleaseSQLiteConnection(connection); throw; }
            return connection;
        }

        private void EnsureTable(SQLiteConnection connection)
        {
            EnsureTable(connection, ManagerFile.GetDataBasePath(Key) + "|" + TableName);
        }

        /// <summary>
        /// Creates the table (or adds the columns it lacks) on a connection the caller holds.
        /// </summary>
        public void EnsureOn(SQLiteConnection connection)
        {
            EnsureTable(connection, (string.IsNullOrEmpty(connection.FileName) ? connection.ConnectionString : connection.FileName) + "|" + TableName);
        }

        /// <summary>
        /// The INSERT OR REPLACE of one row (text with @v0.. and its parameters), to run on a
        /// connection the caller holds.
        /// </summary>
        public string InsertStatement(TModel row, IDictionary<string, object> extra, List<SQLiteParameter> parameters)
        {
            List<string> cols = columns.Where(c => Props.ContainsKey(c)).ToList();
            List<object> values = cols.Select(c => ToDb(Value(row, c))).ToList();
            if (extra != null)
            {
                foreach (KeyValuePair<string, object> e in extra)
                {
                    string c = columns.FirstOrDefault(x => string.Equals(x, e.Key, StringComparison.OrdinalIgnoreCase));
                    if (c == null || cols.Contains(c)) continue;
                    cols.Add(c);
                    values.Add(ToDb(e.Value));
                }
            }
            for (int i = 0; i < values.Count; i++) parameters.Add(new SQLiteParameter("@v" + i, values[i]));
            return "INSERT OR REPLACE INTO [" + TableName + "] (" + string.Join(", ", cols.Select(c => "[" + c + "]")) + ") VALUES ("
                + string.Join(", ", cols.Select((c, i) => "@v" + i)) + ")";
        }

        private void EnsureTable(SQLiteConnection connection, string id)
        {
            lock (Ensured)
            {
                if (Ensured.Contains(id)) return;
                StringBuilder create = new StringBuilder("CREATE TABLE IF NOT EXISTS [" + TableName + "] ([" + KeyColumn + "] TEXT PRIMARY KEY");
                foreach (string c in columns.Skip(1)) create.Append(", [" + c + "] " + SqlType(c));
                create.Append(")");
                Execute(connection, create.ToString(), null);
                HashSet<string> have = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                using (SQLiteCommand info = new SQLiteCommand("PRAGMA table_info([" + TableName + "])", connection))
                using (SQLiteDataReader reader = info.ExecuteReader())
                {
                    while (reader.Read()) have.Add(Convert.ToString(reader["name"]));
                }
                foreach (string c in columns.Where(c => !have.Contains(c)))
                {
                    Execute(connection, "ALTER TABLE [" + TableName + "] ADD COLUMN [" + c + "] " + SqlType(c), null);
                }
                Ensured.Add(id);
            }
        }

        private static int Execute(SQLiteConnection connection, string text, List<SQLiteParameter> parameters)
        {
            using (SQLiteCommand command = new SQLiteCommand(text, connection))
            {
                if (parameters != null) command.Parameters.AddRange(parameters.ToArray());
                return command.ExecuteNonQuery();
            }
        }

        #region where / order

        private string Column(string name)
        {
            string c = columns.FirstOrDefault(x => string.Equals(x, name, StringComparison.OrdinalIgnoreCase));
            if (c == null) throw new ArgumentException("表" + TableName + "没有列" + name);
            return "[" + c + "]";
        }

        /// <summary>
        /// The WHERE clause of the conditions (empty text for none); values become parameters.
        /// </summary>
        public string WhereText(List<SqlWhere> wheres, List<SQLiteParameter> parameters)
        {
            string body = Conditions(wheres, parameters);
            return string.IsNullOrWhiteSpace(body) ? string.Empty : " WHERE " + body;
        }

        private string Conditions(List<SqlWhere> wheres, List<SQLiteParameter> parameters)
        {
            if (wheres == null) return string.Empty;
            StringBuilder sb = new StringBuilder();
            foreach (SqlWhere w in wheres)
            {
                string one = Condition(w, parameters);
                if (string.IsNullOrWhiteSpace(one)) continue;
                if (sb.Length > 0) sb.Append(w.Connection == ConnectionSign.OR ? " OR " : " AND ");
                sb.Append(one);
            }
            return sb.ToString();
        }

        private string Param(List<SQLiteParameter> parameters, object value)
        {
            string name = "@p" + parameters.Count;
            parameters.Add(new SQLiteParameter(name, ToDb(value)));
            return name;
        }

        private static IEnumerable<object> Values(object value)
        {
            if (value == null) return new object[0];
            if (value is string || !(value is IEnumerable)) return new[] { value };
            return ((IEnumerable)value).Cast<object>();
        }

        private string Condition(SqlWhere w, List<SQLiteParameter> parameters)
        {
            if (w == null) return string.Empty;
            switch (w.Search)
            {
                case SearchSign.None:
                    string inner = Conditions(w.Wheres, parameters);
                    return string.IsNullOrWhiteSpace(inner) ? string.Empty : "(" + inner + ")";
                case SearchSign.Custom:
                    return string.IsNullOrWhiteSpace(w.Tag) ? string.Empty : "(" + w.Tag + ")";
                case SearchSign.Exists:
                    return "EXISTS (" + w.Tag + ")";
                case SearchSign.NotExists:
                    return "NOT EXISTS (" + w.Tag + ")";
            }
            string col = Column(w.ColumnName);
            switch (w.Search)
            {
                case SearchSign.Equal: return col + " = " + Param(parameters, w.Value);
                case SearchSign.UnEqual: return col + " != " + Param(parameters, w.Value);
                case SearchSign.Greater: return col + " > " + Param(parameters, w.Value);
                case SearchSign.Lesser: return col + " < " + Param(parameters, w.Value);
                case SearchSign.GreaterEqual: return col + " >= " + Param(parameters, w.Value);
                case SearchSign.LesserEqual: return col + " <= " + Param(parameters, w.Value);
                case SearchSign.Like: return col + " LIKE " + Param(parameters, w.Value);
                case SearchSign.NotLike: return col + " NOT LIKE " + Param(parameters, w.Value);
                case SearchSign.IsNull: return col + " IS NULL";
                case SearchSign.NotNull: return col + " IS NOT NULL";
                case SearchSign.BetweenAnd:
                    object[] range = Values(w.Value).ToArray();
                    if (range.Length != 2) return string.Empty;
                    return col + " BETWEEN " + Param(parameters, range[0]) + " AND " + Param(parameters, range[1]);
                case SearchSign.Contain:
                case SearchSign.NotContain:
                    string not = w.Search == SearchSign.NotContain ? " NOT" : string.Empty;
                    if (!string.IsNullOrEmpty(w.Tag) && w.Value == null) return col + not + " IN (" + w.Tag + ")";
                    List<string> names = Values(w.Value).Select(v => Param(parameters, v)).ToList();
                    if (names.Count == 0) return w.Search == SearchSign.Contain ? "0=1" : string.Empty;
                    return col + not + " IN (" + string.Join(",", names) + ")";
            }
            return string.Empty;
        }

        private string OrderText(List<SqlSort> sorts)
        {
            if (sorts == null || sorts.Count == 0) return string.Empty;
            List<string> parts = sorts.Where(s => s != null && !string.IsNullOrEmpty(s.ColumnName) && columns.Contains(s.ColumnName, StringComparer.OrdinalIgnoreCase))
                .Select(s => Column(s.ColumnName) + (s.Order == Order.Desc ? " DESC" : " ASC")).ToList();
            return parts.Count == 0 ? string.Empty : " ORDER BY " + string.Join(", ", parts);
        }

        private string SelectList(IEnumerable<string> wanted)
        {
            List<string> list = (wanted ?? new string[0]).Where(c => !string.IsNullOrEmpty(c)).Select(Column).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            return list.Count == 0 ? "*" : string.Join(", ", list);
        }

        #endregion

        #region values

        private static object ToDb(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is Enum) return Convert.ToInt64(value);
            if (value is bool) return (bool)value ? 1L : 0L;
            return value;
        }

        /// <summary>
        /// A database value as a value of the given type (DBNull gives the type's default).
        /// </summary>
        public static object FromDb(object value, Type type)
        {
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value == DBNull.Value) return t.IsValueType && t == type ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(value)) return value;
            if (t.IsEnum)
            {
                if (value is string && !((string)value).All(ch => char.IsDigit(ch) || ch == '-')) return Enum.Parse(t, (string)value, true);
                return Enum.ToObject(t, Convert.ToInt64(value));
            }
            if (t == typeof(bool)) return value is string ? ((string)value == "1" || string.Equals((string)value, "true", StringComparison.OrdinalIgnoreCase)) : Convert.ToInt64(value) != 0;
            if (t == typeof(DateTime)) return value is string ? DateTime.Parse((string)value) : Convert.ToDateTime(value);
            if (t == typeof(string)) return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Fills a model from the current row: every column of the row that maps to a property.
        /// </summary>
        public static TModel Read(DbDataReader reader)
        {
            TModel model = new TModel();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                PropertyInfo p;
                if (Props.TryGetValue(reader.GetName(i), out p))
                {
                    p.SetValue(model, FromDb(reader.GetValue(i), p.PropertyType), null);
                }
            }
            return model;
        }

        private object Value(TModel model, string column)
        {
            PropertyInfo p;
            return Props.TryGetValue(column, out p) ? p.GetValue(model, null) : null;
        }

        #endregion

        #region queries

        /// <summary>
        /// Runs the SELECT and hands the open reader to the callback.
        /// </summary>
        public void GetDataReader(List<SqlWhere> wheres, List<SqlSort> sorts, int offset, int limit, Action<DbDataReader> callback, params string[] wanted)
        {
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            string text = "SELECT " + SelectList(wanted) + " FROM [" + TableName + "]" + WhereText(wheres, parameters) + OrderText(sorts)
                + (limit > 0 ? " LIMIT " + limit + " OFFSET " + Math.Max(0, offset) : string.Empty);
            SQLiteConnection connection = Open(false);
            try
            {
                using (SQLiteCommand command = new SQLiteCommand(text, connection))
                {
                    command.Parameters.AddRange(parameters.ToArray());
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        callback(reader);
                    }
                }
            }
            finally
            {
                ManagerConnection.ReleaseSQLiteConnection(connection);
            }
        }

        public List<TModel> GetList(List<SqlWhere> wheres, List<SqlSort> sorts, params string[] wanted)
        {
            return GetList(wheres, sorts, 0, 0, wanted);
        }

        public List<TModel> GetList(List<SqlWhere> wheres, List<SqlSort> sorts, int offset, int limit, params string[] wanted)
        {
            List<TModel> list = new List<TModel>();
            GetDataReader(wheres, sorts, offset, limit, reader =>
            {
                while (reader.Read()) list.Add(Read(reader));
            }, wanted);
            return list;
        }

        /// <summary>
        /// The rows whose key is in the list, in the list's order (missing keys are skipped).
        /// </summary>
        public List<TModel> GetByKeys(IEnumerable<string> keys, params string[] wanted)
        {
            List<string> all = (keys ?? new string[0]).Where(k => k != null).ToList();
            Dictionary<string, TModel> found = new Dictionary<string, TModel>();
            for (int i = 0; i < all.Count; i += 500)
            {
                List<string> part = all.Skip(i).Take(500).ToList();
                List<string> select = wanted == null || wanted.Length == 0 ? null : new List<string>(wanted) { KeyColumn };
                foreach (TModel m in GetList(new List<SqlWhere> { new SqlWhere { ColumnName = KeyColumn, Search = SearchSign.Contain, Value = part } }, null, select == null ? null : select.ToArray()))
                {
                    found[Convert.ToString(Value(m, KeyColumn))] = m;
                }
            }
            List<TModel> result = new List<TModel>();
            foreach (string k in all)
            {
                TModel m;
                if (found.TryGetValue(k, out m)) result.Add(m);
            }
            return result;
        }

        public List<string> GetKeys(List<SqlWhere> wheres, List<SqlSort> sorts)
        {
            List<string> keys = new List<string>();
            GetDataReader(wheres, sorts, 0, 0, reader =>
            {
                while (reader.Read()) keys.Add(Convert.ToString(reader.GetValue(0)));
            }, KeyColumn);
            return keys;
        }

        public object ExecuteScalar(string column, List<SqlWhere> wheres)
        {
            object result = null;
            GetDataReader(wheres, null, 0, 1, reader =>
            {
                if (reader.Read()) result = reader.GetValue(0);
            }, column);
            return result == DBNull.Value ? null : result;
        }

        public int Count(List<SqlWhere> wheres)
        {
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            string text = "SELECT COUNT(*) FROM [" + TableName + "]" + WhereText(wheres, parameters);
            SQLiteConnection connection = Open(false);
            try
            {
                using (SQLiteCommand command = new SQLiteCommand(text, connection))
                {
                    command.Parameters.AddRange(parameters.ToArray());
                    return Convert.ToInt32(command.ExecuteScalar());
                }
            }
            finally
            {
                ManagerConnection.ReleaseSQLiteConnection(connection);
            }
        }

        #endregion

        #region writes

        private int Write(Func<SQLiteConnection, int> work)
        {
            lock (WriteLock)
            {
                SQLiteConnection connection = Open(true);
                try
                {
                    using (SQLiteTransaction transaction = connection.BeginTransaction())
                    {
                        int n = work(connection);
                        transaction.Commit();
                        return n;
                    }
                }
                catch (Exception ex)
                {
                    MyLog.DalSqlite.Print.Error("写入" + TableName + "失败", ex);
                    throw;
                }
                finally
                {
                    ManagerConnection.ReleaseSQLiteConnection(connection);
                }
            }
        }

        /// <summary>
        /// Inserts the rows, replacing a stored row of the same key.
        /// </summary>
        public int Insert(IEnumerable<TModel> rows)
        {
            List<string> cols = columns.Where(c => Props.ContainsKey(c)).ToList();
            string text = "INSERT OR REPLACE INTO [" + TableName + "] (" + string.Join(", ", cols.Select(c => "[" + c + "]")) + ") VALUES ("
                + string.Join(", ", cols.Select((c, i) => "@v" + i)) + ")";
            return Write(connection =>
            {
                int n = 0;
                foreach (TModel row in rows)
                {
                    n += Execute(connection, text, cols.Select((c, i) => new SQLiteParameter("@v" + i, ToDb(Value(row, c)))).ToList());
                }
                return n;
            });
        }

        /// <summary>
        /// Inserts (or replaces) the rows on a connection the caller holds, inside the caller's
        /// transaction.
        /// </summary>
        public int InsertOn(SQLiteConnection connection, IEnumerable<TModel> rows)
        {
            EnsureTable(connection);
            List<string> cols = columns.Where(c => Props.ContainsKey(c)).ToList();
            string text = "INSERT OR REPLACE INTO [" + TableName + "] (" + string.Join(", ", cols.Select(c => "[" + c + "]")) + ") VALUES ("
                + string.Join(", ", cols.Select((c, i) => "@v" + i)) + ")";
            int n = 0;
            foreach (TModel row in rows)
            {
                n += Execute(connection, text, cols.Select((c, i) => new SQLiteParameter("@v" + i, ToDb(Value(row, c)))).ToList());
            }
            return n;
        }

        /// <summary>
        /// Writes the given columns (all mapped columns when none are given) of each row to the row
        /// of its key.
        /// </summary>
        public int Update(IEnumerable<TModel> rows, params string[] only)
        {
            List<string> cols = (only != null && only.Length > 0 ? only.Select(c => columns.First(x => string.Equals(x, c, StringComparison.OrdinalIgnoreCase))) : columns)
                .Where(c => Props.ContainsKey(c) && !string.Equals(c, KeyColumn, StringComparison.OrdinalIgnoreCase)).Distinct().ToList();
            if (cols.Count == 0) return 0;
            string text = "UPDATE [" + TableName + "] SET " + string.Join(", ", cols.Select((c, i) => "[" + c + "] = @v" + i)) + " WHERE [" + KeyColumn + "] = @key";
            return Write(connection =>
            {
                int n = 0;
                foreach (TModel row in rows)
                {
                    List<SQLiteParameter> parameters = cols.Select((c, i) => new SQLiteParameter("@v" + i, ToDb(Value(row, c)))).ToList();
                    parameters.Add(new SQLiteParameter("@key", ToDb(Value(row, KeyColumn))));
                    n += Execute(connection, text, parameters);
                }
                return n;
            });
        }

        /// <summary>
        /// Sets one column to one value on every row the conditions select.
        /// </summary>
        public int UpdateColumn(string column, object value, List<SqlWhere> wheres)
        {
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            string set = Column(column) + " = " + Param(parameters, value);
            string text = "UPDATE [" + TableName + "] SET " + set + WhereText(wheres, parameters);
            return Write(connection => Execute(connection, text, parameters));
        }

        public int Delete(List<SqlWhere> wheres)
        {
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            string text = "DELETE FROM [" + TableName + "]" + WhereText(wheres, parameters);
            return Write(connection => Execute(connection, text, parameters));
        }

        public int DeleteByKeys(IEnumerable<string> keys)
        {
            List<string> all = (keys ?? new string[0]).ToList();
            int n = 0;
            for (int i = 0; i < all.Count; i += 500)
            {
                n += Delete(new List<SqlWhere> { new SqlWhere { ColumnName = KeyColumn, Search = SearchSign.Contain, Value = all.Skip(i).Take(500).ToList() } });
            }
            return n;
        }

        #endregion
    }
}
