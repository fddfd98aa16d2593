/*
 * Builds SQLite commands for the table that MKTabRuleBackupDetailBase.GetTableName names, whose
 * four columns are Backupuuid, KeywordID, Keyword and Tabs. The Get*Command methods only assemble
 * an ICommand (connection, SQL text, parameter array) for the caller to run. GetList and
 * ExecuteScalar build the same kind of query and run it through the inherited DBSqliteManager
 * helpers. Every query passes one text builder and one parameter list into MySQLTools.GetWhere, so
 * WHERE text and its parameters stay in step. GetList hands a nested ListReader to the base
 * reader; ListReader records which columns were selected, so only those are read back into models.
 */
namespace Pro.BidQH360.Dal.BidData
{
    using Pro.BidQH360.Model.BidData;
    using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
    using Pro.BidSqlite;
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.SQLite;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 数据表DKTabRuleBackupDetail 操作类
    /// </summary>
    public class DKTabRuleBackupDetailBase : DBSqliteManager
    {
        /// <summary>
        /// Writes the select list into sb: " * " when columns is null or empty, otherwise each enum
        /// member's own name in brackets, separated by commas.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void getColumnsStr(ColumnName.EKTabRuleBackupDetail[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                // Each column adds a trailing comma, so the final one is dropped after the loop;
                // for {Keyword, Tabs} the text becomes "[Keyword],[Tabs]".
                foreach (ColumnName.EKTabRuleBackupDetail columnName in columns)
                    sb.Append("[" + columnName + "],");
                sb.RemoveLast(",");
            }
        }

        /// <summary>
        /// Returns an INSERT that always writes all four columns, whatever the model's Is* flags
        /// say, with one named parameter per column carrying the model's current value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertCommand(DbConnection connection, MKTabRuleBackupDetail model)
        {
            string sql = string.Empty;
            List<SQLiteParameter> list = new List<SQLiteParameter>();
            // Placeholders are the column strings prefixed with ':', while the parameters below
            // use the bare column string as their name, so both must come from GetColumnString to
            // stay matched.
            sql = "INSERT INTO " + MKTabRuleBackupDetailBase.GetTableName() + " ( " +
                MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Backupuuid) + "," +
                MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.KeywordID) + "," +
                MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Keyword) + "," +
                MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Tabs) + ")" +
                " VALUES (:" + MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Backupuuid) + ",:" +
                MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.KeywordID) + ",:" +
                MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Keyword) + ",:" +
                MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Tabs) + ");";
            list.Add(new SQLiteParameter
            {
                ParameterName = MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Backupuuid),
                Value = model.Backupuuid
            });
            list.Add(new SQLiteParameter
            {
                ParameterName = MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.KeywordID),
                Value = model.KeywordID
            });
            list.Add(new SQLiteParameter
            {
                ParameterName = MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Keyword),
                Value = model.Keyword
            });
            list.Add(new SQLiteParameter
            {
                ParameterName = MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Tabs),
                Value = model.Tabs
            });
            // The command is only built here; the caller supplies the connection and decides when
            // to execute it.
            return new ICommand
            {
                Connection = connection,
                SqlText = sql,
                Parameters = list.ToArray()
            };
        }

        /// <summary>
        /// Builds an UPDATE that sets only the columns whose model Is* flag is true, so a partially
        /// filled model changes only those fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetUpdateCommand(DbConnection connection, MKTabRuleBackupDetail model,
            List<SqlWhere> wheres)
        {
            // One builder and one parameter list collect both the SET part and, later, the WHERE
            // part, so the parameter order follows the text order.
            MySqlString sb = new MySqlString(2048);
            bool haveSets = false;
            List<SQLiteParameter> list = new List<SQLiteParameter>();
            // No space follows SET, so the first assignment is joined directly, as in
            // "SET[Keyword] = :Keyword".
            sb.Append("UPDATE " + MKTabRuleBackupDetailBase.GetTableName() + " SET");
            // Each flagged column adds "[col] = :col," and a matching parameter, boxed to object;
            // with only IsKeyword and IsTabs set, two assignments and two parameters result.
            if (model.IsBackupuuid)
            {
                haveSets = true;
                sb.Append("[" + MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Backupuuid) + "] = :" + MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Backupuuid) + ",");
                list.Add(new SQLiteParameter
                {
                    ParameterName = MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Backupuuid),
                    Value = (object)model.Backupuuid
                });
            }
            if (model.IsKeywordID)
            {
                haveSets = true;
                sb.Append("[" + MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.KeywordID) + "] = :" + MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.KeywordID) + ",");
                list.Add(new SQLiteParameter
                {
                    ParameterName = MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.KeywordID),
                    Value = (object)model.KeywordID
                });
            }
            if (model.IsKeyword)
            {
                haveSets = true;
                sb.Append("[" + MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Keyword) + "] = :" + MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Keyword) + ",");
                list.Add(new SQLiteParameter
                {
                    ParameterName = MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Keyword),
                    Value = (object)model.Keyword
                });
            }
            if (model.IsTabs)
            {
                haveSets = true;
                sb.Append("[" + MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Tabs) + "] = :" + MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Tabs) + ",");
                list.Add(new SQLiteParameter
                {
                    ParameterName = MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Tabs),
                    Value = (object)model.Tabs
                });
            }
            // Drops the comma left by the last assignment and adds a space before the WHERE text
            // that GetWhere may append.
            sb.RemoveLast(",");
            sb.Append(" ");
            // With no flagged columns there is nothing to SET, so a statement whose condition 1<>1
            // is never true is returned instead; it matches no rows and carries no parameters.
            if (!haveSets)
                return new ICommand
                {
                    Connection = connection,
                    SqlText = "DELETE from DKTabRuleBackupDetail WHERE 1<>1"
                };
            // Both branches make the same call, so GetWhere receives wheres whether or not it is
            // null.
            if (wheres != null)
                MySQLTools.GetWhere(wheres, ref sb, ref list);
            else
            {
                MySQLTools.GetWhere(wheres, ref sb, ref list);
            }
            return new ICommand
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = list.ToArray()
            };
        }

        /// <summary>
        /// Builds a DELETE for this table, restricted by whatever WHERE text and parameters
        /// GetWhere adds from wheres.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> list = new List<SQLiteParameter>();
            sb.Append("DELETE FROM " + MKTabRuleBackupDetailBase.GetTableName() + " ");
            MySQLTools.GetWhere(wheres, ref sb, ref list);
            return new ICommand
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = list.ToArray()
            };
        }

        /// <summary>
        /// The column argument is copied into the SQL text as given, so it can be any select-list
        /// text such as an expression; it is not bracketed or turned into a parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts,
            SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> list = new List<SQLiteParameter>();
            sb.Append("SELECT " + column + " FROM " + MKTabRuleBackupDetailBase.GetTableName() + " ");
            MySQLTools.GetWhere(wheres, ref sb, ref list);
            // Parts are appended in the order where, group, sort, limit; each helper supplies its
            // own clause text.
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            return new ICommand
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = list.ToArray()
            };
        }

        /// <summary>
        /// Same query shape as the string overload, except the select list is built from enum
        /// columns, each bracketed through GetColumnString; passing no columns selects all with *.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts,
            SqlGroup group, SqlLimit limit, params ColumnName.EKTabRuleBackupDetail[] columns)
        {
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> list = new List<SQLiteParameter>();
            sb.Append("SELECT ");
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                foreach (ColumnName.EKTabRuleBackupDetail column in columns)
                    sb.Append("[" + MKTabRuleBackupDetailBase.GetColumnString(column) + "],");
                sb.RemoveLast(",");
            }
            sb.Append(" FROM " + MKTabRuleBackupDetailBase.GetTableName() + " ");
            MySQLTools.GetWhere(wheres, ref sb, ref list);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            return new ICommand
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = list.ToArray()
            };
        }

        /// <summary>
        /// Runs a SELECT and maps each row to an MKTabRuleBackupDetail, filling only the selected
        /// columns; unselected or NULL columns are left unset on the model.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<MKTabRuleBackupDetail> GetList(DbConnection connection, List<SqlWhere> wheres,
            List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EKTabRuleBackupDetail[] columns)
        {
            ListReader reader = new ListReader();
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> list = new List<SQLiteParameter>();
            sb.Append("SELECT ");
            // Unlike GetSelectCommand, the bracketed names here come from the enum member names
            // themselves, not from GetColumnString.
            this.getColumnsStr(columns, sb);
            sb.Append(" FROM " + MKTabRuleBackupDetailBase.GetTableName() + " ");
            MySQLTools.GetWhere(wheres, ref sb, ref list);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            // Every enum member starts at true when no columns were given (matching SELECT *),
            // otherwise at false.
            reader.DicBools = new Dictionary<ColumnName.EKTabRuleBackupDetail, bool>();
            foreach (ColumnName.EKTabRuleBackupDetail key in System.Enum.GetValues(typeof(ColumnName.EKTabRuleBackupDetail)))
                reader.DicBools[key] = columns == null || columns.Length == 0;
            // Marks requested columns as readable; for columns {Keyword}, only Keyword is true, so
            // ReadRows reads only reader["Keyword"], which is the only column the query returns.
            if (columns != null)
            {
                foreach (ColumnName.EKTabRuleBackupDetail column in columns)
                    reader.DicBools[column] = true;
            }
            // The list must exist before the read, because ReadRows appends to it while rows are
            // processed.
            reader.list = new List<MKTabRuleBackupDetail>();
            DbConnection dbConnection = connection;
            ICommand command = new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = list.ToArray()
            };
            // ReadRows is passed as the callback; reader.list is returned after GetDataReader
            // returns, holding whatever rows ReadRows added.
            base.GetDataReader(dbConnection, command, new DBDataReaderCallBack(reader.ReadRows));
            return reader.list;
        }

        /// <summary>
        /// Builds a SELECT of sarchvalue with the usual where, group, sort and limit parts, then
        /// returns the single value the inherited ExecuteScalar yields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts,
            SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> list = new List<SQLiteParameter>();
            sb.Append("SELECT ");
            // sarchvalue is inserted as raw SQL text, typically an aggregate or one column name.
            sb.Append(sarchvalue);
            sb.Append(" FROM " + MKTabRuleBackupDetailBase.GetTableName() + " ");
            MySQLTools.GetWhere(wheres, ref sb, ref list);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            DbConnection connection1 = connection;
            ICommand command1 = new ICommand();
            command1.Connection = connection;
            command1.SqlText = sb.ToString();
            command1.Parameters = list.ToArray();
            return base.ExecuteScalar(connection1, command1);
        }

        /// <summary>
        /// Carries the state that GetList prepares and ReadRows consumes: which columns to read,
        /// and the list that receives the rows.
        /// </summary>
        private sealed class ListReader
        {
            /// <summary>
            /// Keyed by every enum member; ReadRows indexes it by all four columns, so each member
            /// must have an entry before reading starts.
            /// </summary>
            public Dictionary<ColumnName.EKTabRuleBackupDetail, bool> DicBools;
            public List<MKTabRuleBackupDetail> list;

            /// <summary>
            /// Reads rows until the reader is exhausted, making one model per row; an empty result
            /// leaves the list empty.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ReadRows(DbDataReader reader)
            {
                while (reader.Read())
                {
                    MKTabRuleBackupDetail model = new MKTabRuleBackupDetail();
                    // Columns flagged false are never accessed on the reader, so asking for a
                    // column absent from the SELECT list is avoided.
                    object value = null;
                    if (DicBools[ColumnName.EKTabRuleBackupDetail.Backupuuid])
                    {
                        value = reader[MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Backupuuid)];
                        // DBNull is skipped, so a NULL column leaves the model's field unset
                        // rather than setting it to null.
                        if (value != DBNull.Value)
                            model.SetBackupuuid((string)value);
                    }
                    if (DicBools[ColumnName.EKTabRuleBackupDetail.KeywordID])
                    {
                        value = reader[MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.KeywordID)];
                        // The value is unboxed straight to long, so the provider must return an
                        // Int64 for KeywordID; any other boxed type throws InvalidCastException.
                        // Tabs below is read the same way.
                        if (value != DBNull.Value)
                            model.SetKeywordID((long)value);
                    }
                    if (DicBools[ColumnName.EKTabRuleBackupDetail.Keyword])
                    {
                        value = reader[MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Keyword)];
                        if (value != DBNull.Value)
                            model.SetKeyword((string)value);
                    }
                    if (DicBools[ColumnName.EKTabRuleBackupDetail.Tabs])
                    {
                        value = reader[MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Tabs)];
                        if (value != DBNull.Value)
                            model.SetTabs((long)value);
                    }
                    // Each row's model is added in reader order, so the list keeps the query's
                    // sort order.
                    list.Add(model);
                }
            }
        }
    }
}
