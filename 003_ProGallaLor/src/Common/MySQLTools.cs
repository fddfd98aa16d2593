/*
 * Builds pieces of SQLite statement text from small query objects: ORDER BY from SqlSort lists,
 * WHERE from SqlWhere trees, LIMIT from SqlLimit and GROUP BY from SqlGroup. It also writes
 * literal values for spliced inserts and derives table names from data-access types. WHERE
 * building appends to a caller's MySqlString and fills a caller's SQLiteParameter list in the same
 * pass, so each @name written has its parameter added beside it. Nested conditions recurse with a
 * growing suffix, which keeps parameter names distinct within one call. MySqlString collects
 * fragments and joins them only in ToString, so a trailing separator can be trimmed from the last
 * fragment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Data.SQLite;

namespace Pro.BidSqlite
{
    public static class MySQLTools
    {
        static object lockGuid = "common.mysqltools.lockguid";
        /// <summary>
        /// Returns the 32 hexadecimal digits of a new Guid with its dashes removed, in the
        /// lowercase that Guid.ToString gives.
        /// </summary>
        public static string NewGuid()
        {
            string str;
            lock (lockGuid)
            {
                str = Guid.NewGuid().ToString().Replace("-", "");
            }
            return str;
        }

        /// <summary>
        /// A sort's own TableName wins over the argument and drops any COLLATE. The value "null" in
        /// any case means no table prefix at all. Order and Collate are written as their SQL
        /// words (OrderText, CollateText).
        /// </summary>
        public static string SortToString(string tablename, SqlSort sort)
        {
            if (sort == null)
                return string.Empty;
            if (!string.IsNullOrEmpty(sort.TableName))
            {
                if (sort.TableName.ToLower().Equals("null"))
                    return sort.ColumnName + " " + OrderText(sort.Order);
                return "[" + sort.TableName + "]." + sort.ColumnName + " " + OrderText(sort.Order);
            }
            // The enum's zero value means no COLLATE clause. For example, column Name on table T
            // with Collate.PinYin and Order.Desc gives "[T].Name  COLLATE PinYin Desc", with two
            // spaces after the column.
            string pinyin = sort.Collate == default(Collate) ? "" : " COLLATE " + CollateText(sort.Collate);
            if (string.IsNullOrEmpty(tablename))
                return sort.ColumnName + " " + pinyin + " " + OrderText(sort.Order);
            return "[" + tablename + "]." + sort.ColumnName + " " + pinyin + " " + OrderText(sort.Order);
        }

        public static string SortToString(List<SqlSort> sorts)
        {
            return SortToString(string.Empty, sorts);
        }

        /// <summary>
        /// Appends each sort after " ORDER BY " as its own fragment ending in a comma. With the
        /// default Collate, Name Asc and Id Desc give " ORDER BY Name  Asc,Id  Desc ".
        /// </summary>
        public static string SortToString(string tablename, List<SqlSort> sorts)
        {
            if (sorts == null || sorts.Count == 0)
                return string.Empty;
            MySqlString order = new MySqlString();
            order.Append(" ORDER BY ");
            foreach (SqlSort sort in sorts)
            {
                order.Append(SortToString(tablename, sort) + ",");
            }
            // RemoveLast only edits the last fragment, which is why each sort and its comma are
            // appended as one fragment.
            order.RemoveLast(",");
            order.Append(" ");
            return order.ToString();
        }

        /// <summary>
        /// Quotes a value's ToString text as a SQL literal and doubles any embedded single quote,
        /// so O'Neil becomes 'O''Neil'. Null and DBNull give the bare word NULL.
        /// </summary>
        public static string ToSqlString(object value)
        {
            if (value == null || value == DBNull.Value)
                return "NULL";
            string temp = value.ToString().Replace("'", "''");
            return "'" + temp + "'";
        }
        /// <summary>
        /// Uses an empty tag and the " WHERE" prefix. A null or empty list appends nothing (but see
        /// the overload for text that already ends in "where"). The parameters list must not be null.
        /// </summary>
        public static void GetWhere(List<SqlWhere> where, ref MySqlString sql, ref List<SQLiteParameter> parameters)
        {
            GetWhere(string.Empty, where, ref sql, ref parameters);
        }
        /// <summary>
        /// Callers that have already written "... where " get the conditions without a second
        /// WHERE, and "1=1 " when there are none, so their text stays valid SQL.
        /// </summary>
        public static void GetWhere(string tablename, List<SqlWhere> where, ref MySqlString sql, ref List<SQLiteParameter> parameters)
        {
            if (sql.ToString().TrimEnd().EndsWith("where", StringComparison.OrdinalIgnoreCase))
            {
                if (where == null || where.Count == 0)
                    sql.Append("1=1 ");
                else
                    getWhere(string.Empty, tablename, where, ref sql, ref parameters, string.Empty);
                return;
            }
            // Text that already ends in "where 1=1" gets its conditions joined with AND.
            getWhere(string.Empty, tablename, where, ref sql, ref parameters, sql.ToString().TrimEnd().EndsWith("where 1=1", StringComparison.OrdinalIgnoreCase) ? " AND" : " WHERE");
        }

        private static void getWhere(string tag, string tablename, SqlWhere where, ref MySqlString sql, ref List<SQLiteParameter> parameters)
        {
            if (where == null)
                return;
            // The table prefix is bracketed, so Orders gives "[Orders].". It is empty when no
            // table name is known.
            string stablename = string.IsNullOrEmpty(tablename) ? string.Empty : "[" + tablename + "].";
            // With ValueIsColumn, Value is written as raw SQL text, such as another column, and no
            // parameter is added. Signs other than the six comparisons write nothing here.
            if (where.ValueIsColumn)
            {
                switch (where.Search)
                {
                    case SearchSign.Equal:
                        sql.Append(stablename + where.ColumnName + " = " + where.Value + " ");
                        break;
                    case SearchSign.UnEqual:
                        sql.Append(stablename + where.ColumnName + " != " + where.Value + " ");
                        break;
                    case SearchSign.Greater:
                        sql.Append(stablename + where.ColumnName + "  > " + where.Value + " ");
                        break;
                    case SearchSign.Lesser:
                        sql.Append(stablename + where.ColumnName + "  < " + where.Value + " ");
                        break;
                    case SearchSign.GreaterEqual:
                        sql.Append(stablename + where.ColumnName + "  >= " + where.Value + " ");
                        break;
                    case SearchSign.LesserEqual:
                        sql.Append(stablename + where.ColumnName + "  <= " + where.Value + " ");
                        break;
                }
                return;
            }
            switch (where.Search)
            {
                // Equal, UnEqual and the four comparisons bind Value as a parameter, so quotes
                // inside it need no escaping.
                case SearchSign.Equal:
                    sql.Append(stablename + where.ColumnName + " = @" + where.ColumnName + tag + " ");
                    parameters.Add(new SQLiteParameter { ParameterName = where.ColumnName + tag, Value = where.Value });
                    break;
                case SearchSign.UnEqual:
                    sql.Append(stablename + where.ColumnName + " != @" + where.ColumnName + tag + " ");
                    parameters.Add(new SQLiteParameter { ParameterName = where.ColumnName + tag, Value = where.Value });
                    break;
                // Like and NotLike inline the quoted value instead of binding it, so any % or _
                // wildcards must already be inside Value.
                case SearchSign.Like:
                    sql.Append(stablename + where.ColumnName + " LIKE " + ToSqlString(where.Value) + " ");
                    break;
                case SearchSign.NotLike:
                    sql.Append(stablename + where.ColumnName + " NOT LIKE " + ToSqlString(where.Value) + " ");
                    break;
                case SearchSign.Greater:
                    sql.Append(stablename + where.ColumnName + " > @" + where.ColumnName + tag + " ");
                    parameters.Add(new SQLiteParameter { ParameterName = where.ColumnName + tag, Value = where.Value });
                    break;
                case SearchSign.Lesser:
                    sql.Append(stablename + where.ColumnName + " < @" + where.ColumnName + tag + " ");
                    parameters.Add(new SQLiteParameter { ParameterName = where.ColumnName + tag, Value = where.Value });
                    break;
                case SearchSign.GreaterEqual:
                    sql.Append(stablename + where.ColumnName + " >= @" + where.ColumnName + tag + " ");
                    parameters.Add(new SQLiteParameter { ParameterName = where.ColumnName + tag, Value = where.Value });
                    break;
                case SearchSign.LesserEqual:
                    sql.Append(stablename + where.ColumnName + " <= @" + where.ColumnName + tag + " ");
                    parameters.Add(new SQLiteParameter { ParameterName = where.ColumnName + tag, Value = where.Value });
                    break;
                case SearchSign.BetweenAnd:
                    // Value must be a list (array, List ...) of exactly two items. Null, another
                    // length or a single value appends nothing.
                    object[] values = ToValues(where.Value);
                    if (values == null || values.Length != 2)
                        return;
                    // Column Age with tag _0 writes "Age BETWEEN @Age_01 AND @Age_02 " and binds
                    // the two items as Age_01 and Age_02.
                    sql.Append(stablename + where.ColumnName + " BETWEEN @" + where.ColumnName + tag + "1 AND @" + where.ColumnName + tag + "2 ");
                    parameters.Add(new SQLiteParameter { ParameterName = where.ColumnName + tag + "1", Value = values[0] });
                    parameters.Add(new SQLiteParameter { ParameterName = where.ColumnName + tag + "2", Value = values[1] });
                    break;
                case SearchSign.IsNull:
                    sql.Append(stablename + where.ColumnName + " is Null ");
                    break;
                case SearchSign.NotNull:
                    sql.Append(stablename + where.ColumnName + " Not Null ");
                    break;
                case SearchSign.Contain:
                    // Values are inlined as quoted literals rather than parameters. A value that is
                    // no list appends nothing.
                    object[] values1 = ToValues(where.Value);
                    if (values1 == null)
                        return;
                    MySqlString con = new MySqlString();
                    for (int i = 0; i < values1.Length; i++)
                    {
                        con.Append(ToSqlString(values1[i]) + ",");
                    }
                    con.RemoveLast(",");
                    con.Append(" ");
                    // Values 1 and a give "Col IN ('1','a' ) ". Every item is quoted as text,
                    // numbers included.
                    sql.Append(stablename + where.ColumnName + " IN (" + con.ToString() + ") ");
                    break;
                case SearchSign.NotContain:
                    // A non-empty Tag is written as the NOT IN list itself, such as a subquery,
                    // and Value is then ignored.
                    if (string.IsNullOrEmpty(where.Tag))
                    {
                        object[] values2 = ToValues(where.Value);
                        if (values2 == null) return;
                        MySqlString notCon = new MySqlString();
                        for (int i = 0; i < values2.Length; i++)
                        {
                            notCon.Append(ToSqlString(values2[i]) + ",");
                        }
                        notCon.RemoveLast(",");
                        notCon.Append(" ");
                        sql.Append(stablename + where.ColumnName + " NOT IN (" + notCon.ToString() + ") ");
                    }
                    else
                        sql.Append(stablename + where.ColumnName + " NOT IN ( " + where.Tag + ") ");
                    break;
                case SearchSign.NotExists:
                    // NotExists ignores ColumnName and the table prefix; Tag holds the whole
                    // subquery.
                    sql.Append(" NOT EXISTS ( " + where.Tag + ") ");
                    break;
                // None wraps the child Wheres in parentheses and passes the current tag down, so
                // nested parameter names stay distinct. The child list gets an empty prefix, so no
                // WHERE or AND is written inside.
                case SearchSign.None:
                    if (where.Wheres == null || where.Wheres.Count == 0)
                        return;
                    sql.Append(" (");
                    getWhere(tag, tablename, where.Wheres, ref sql, ref parameters, string.Empty);
                    sql.Append(") ");
                    break;
                case SearchSign.Custom:
                    // Tag is written verbatim as a whole condition.
                    sql.Append(" " + where.Tag + " ");
                    break;
            }
        }
        /// <summary>
        /// Writes the prefix, then each condition joined by the word of its own Connection; the
        /// first condition's Connection is never read. A condition's own TableName replaces the
        /// inherited one for it and for its children.
        /// </summary>
        private static void getWhere(string tag, string tablename, List<SqlWhere> where, ref MySqlString sql, ref List<SQLiteParameter> parameters, string prefix)
        {
            if (where == null || where.Count == 0)
                return;
            sql.Append(prefix + " ");
            for (int i = 0; i < where.Count; i++)
            {
                if (i > 0)
                    sql.Append(ConnectionText(where[i].Connection) + " ");
                string itableName = tablename;
                if (!string.IsNullOrEmpty(where[i].TableName))
                    itableName = where[i].TableName;
                // Adding _ and the index to the tag makes names depend on position: the third
                // top-level condition gets tag _2, and its first child gets _2_0.
                getWhere(tag + "_" + i.ToString(), itableName, where[i], ref sql, ref parameters);
            }
        }
        /// <summary>
        /// Joins the tags with CRLF and returns the string's hash, so the same tags in the same
        /// order give the same number within a process. A null or empty tag list gives 0.
        /// </summary>
        public static int GetRepeatTag(params string[] tags)
        {
            if (tags == null || tags.Length == 0)
                return 0;
            MySqlString str = new MySqlString();
            foreach (string tag in tags)
            {
                str.AppendLine(tag);
            }
            return str.ToString().GetHashCode();
        }
        /// <summary>
        /// 返回SQLITE LIMIT 语句
        /// </summary>
        /// <param name="limit"></param>
        /// <returns></returns>
        public static string LimitToString(SqlLimit limit)
        {
            // Index 0 with Length 0 means no LIMIT. Length 0 alone makes Index the row count, so
            // Index 10 gives "limit 10". Index 20 with Length 10 gives "limit 20,10", which SQLite
            // reads as offset 20 and count 10.
            if (limit == null)
                return string.Empty;
            if (limit.Index == 0 && limit.Length == 0)
                return string.Empty;
            if (limit.Length == 0)
                return "limit " + limit.Index;
            return "limit " + limit.Index + "," + limit.Length;
        }
        public static string GroupToString(SqlGroup group)
        {
            // Columns A and B give "GROUP BY A,B". A null or empty array gives empty text.
            if (group == null || group.ColumnName == null || group.ColumnName.Length == 0)
                return string.Empty;
            return "GROUP BY " + string.Join(",", group.ColumnName);
        }

        /// <summary>
        /// The items of a list value (object[], long[], List&lt;long&gt; ...) as objects; null for a
        /// string or a single value.
        /// </summary>
        static object[] ToValues(object value)
        {
            if (value is object[])
                return (object[])value;
            // A string is excluded because it would enumerate as single characters.
            if (value == null || value is string || !(value is System.Collections.IEnumerable))
                return null;
            return ((System.Collections.IEnumerable)value).Cast<object>().ToArray();
        }

        /// <summary>
        /// The SQL word of a join. The enum has several names per value, so its ToString can't be
        /// written into the text.
        /// </summary>
        static string ConnectionText(ConnectionSign connection)
        {
            return connection == ConnectionSign.OR ? "OR" : "AND";
        }

        static string OrderText(Order order)
        {
            // Any Order other than Desc is written as Asc.
            return order == Order.Desc ? "Desc" : "Asc";
        }

        /// <summary>
        /// The collation name SQLite or RegisterFunction knows for each value.
        /// </summary>
        static string CollateText(Collate collate)
        {
            switch (collate)
            {
                case Collate.NoCase: return "NOCASE";
                case Collate.RTrim: return "RTRIM";
                case Collate.Binary: return "BINARY";
                case Collate.Number: return "Number";
                case Collate.PinYin: return "PinYin";
                case Collate.Length: return "Length";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// A value written straight into the SQL text of a many-row insert: NULL, a number in the
        /// invariant culture, 1/0 for bool, an enum as its number, a date in the ISO text that
        /// System.Data.SQLite stores for a DateTime parameter, anything else quoted by ToSqlString.
        /// </summary>
        public static string GetSplicingStr(this object value)
        {
            if (value == null || value == DBNull.Value)
                return "NULL";
            if (value is bool)
                return (bool)value ? "1" : "0";
            if (value is Enum)
                return Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture);
            if (value is DateTime)
                return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture) + "'";
            // Numbers such as 1.5 are written with a dot whatever the current culture. A char is
            // left to ToSqlString, so it is quoted as text.
            if ((value.GetType().IsPrimitive && !(value is char)) || value is decimal)
                return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            return ToSqlString(value);
        }

        /// <summary>
        /// The opening words of an insert for the given pattern, with a space after them.
        /// </summary>
        public static string GetInsertPatternStr(this EInsertPattern pattern)
        {
            switch (pattern)
            {
                case EInsertPattern.InsertOrIgnore: return "INSERT OR IGNORE ";
                case EInsertPattern.InsertOrReplace: return "INSERT OR REPLACE ";
                default: return "INSERT ";
            }
        }

        /// <summary>
        /// The table a data-access class writes: its class name without the leading D and a
        /// trailing Base, so DBidKeywordRules gives BidKeywordRules.
        /// </summary>
        public static string GetTableName(Type dalType)
        {
            string name = dalType.Name;
            if (name.EndsWith("Base") && name.Length > 4)
                name = name.Substring(0, name.Length - 4);
            // The D is dropped only when another capital follows, so Data stays whole. Base is
            // dropped only when something is left, so a class named Base stays Base.
            if (name.Length > 1 && name[0] == 'D' && char.IsUpper(name[1]))
                name = name.Substring(1);
            return name;
        }

        /// <summary>
        /// Condition text put straight after " where " ahead of another condition; it matches every
        /// row and carries its own AND.
        /// </summary>
        public static string TimeWhere = " 1=1 AND ";
    }
    /// <summary>
    /// Collects text fragments in a list and concatenates them only in ToString; the RemoveLast
    /// variants edit only the last fragment.
    /// </summary>
    public class MySqlString
    {

        List<string> values = new List<string>();
        public MySqlString(int count)
        {
        }
        public MySqlString()
        {

        }
        public void Append(string value)
        {
            values.Add(value);
        }
        /// <summary>
        /// Puts CRLF before every value except the first, so A then B gives "A\r\nB" with no
        /// leading or trailing break.
        /// </summary>
        public void AppendLine(string value)
        {
            if (values.Count == 0)
            {
                values.Add(value);
                return;
            }
            values.Add("\r\n");
            values.Add(value);
        }
        /// <summary>
        /// Drops the final character of the last fragment.
        /// </summary>
        public void RemoveLast()
        {
            if (values.Count > 0)
            {
                string re = values[values.Count - 1];
                re = re.Remove(re.Length - 1, 1);
                values[values.Count - 1] = re;
            }
        }
        /// <summary>
        /// Strips value from the end of the last fragment only when that fragment ends with it;
        /// earlier fragments are never touched.
        /// </summary>
        public void RemoveLast(string value)
        {
            if (values.Count > 0)
            {
                string re = values[values.Count - 1];
                if (re.EndsWith(value))
                {
                    int index = re.Length - value.Length;
                    re = re.Remove(index, value.Length);
                }
                values[values.Count - 1] = re;
            }
        }
        /// <summary>
        /// With no fragments the result is an empty string.
        /// </summary>
        public override string ToString()
        {
            if (values.Count > 0)
            {
                return string.Concat(values.ToArray());
            }
            return "";
        }
    }
}
