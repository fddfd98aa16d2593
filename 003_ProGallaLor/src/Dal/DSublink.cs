/*
 * Builds SQLite commands for the [Sublink] table and maps its rows to MSublink models. Insert and
 * select SQL is assembled from ESublink enum names, so each enum name serves as both a column name
 * and a parameter name. Select text gets its where, group, sort and limit clauses from MySQLTools,
 * in that order. GetList runs its own query through the inherited reader helper and copies only
 * the selected columns into new models. Update, delete, full-select and row-copy commands pass the
 * table name and the ESublink enum to inherited generic builders. The builders written out here
 * only assemble an ICommand from a connection, SQL text and parameters.
 */
using ColumnName = Pro.GallaLor.DalModel.Baidu.ColumnName;
using Pro.GallaLor.Common;
using Pro.GallaLor.DalModel.Baidu;

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Windows;
using Pro.BidSqlite;

namespace Pro.GallaLor.Dal
{
    /// <summary>
    /// Inherits reader and generic command helpers from DParentInterface and implements the
    /// ISublink members for the one table it names, [Sublink].
    /// </summary>
    public class DSublink : DParentInterface, Pro.GallaLor.Interface.ISublink
    {
        /// <summary>
        /// Writes the select list into sb. A null or empty columns gives a lone *, and otherwise
        /// the enum names are joined by commas, e.g. {PlanID, Status} gives "PlanID,Status". Names
        /// are not table-qualified here.
        /// </summary>
        private void getColumnsStr(ColumnName.ESublink[] columns, MySqlString sb)
        {
            // An empty array is treated like null, so GetList called with no column arguments
            // selects every column.
            if (columns == null || columns.Length == 0)
            {
                sb.Append("*");
                return;
            }
            foreach (var item in columns)
            {
                // Enum names go in directly as column names, so the enum values must match the
                // table's columns.
                sb.Append(item.ToString() + ",");
            }
            // The loop leaves a comma after the last name, and RemoveLast is given that separator
            // to strip it so the list ends on a column name.
            sb.RemoveLast(",");
        }

        /// <summary>
        /// Builds a parameterized INSERT over twenty columns. The model's values travel only as
        /// parameters, never inside the SQL text.
        /// </summary>
        public ICommand GetInsertCommand(DbConnection connection, MSublink model)
        {
            string sqlString = string.Empty;
            List<SQLiteParameter> paras = new List<SQLiteParameter>();

            // The column list and the @-placeholder list must keep the same order and length,
            // since SQL pairs them by position. Adding a column means editing both lists and the
            // parameters below.
            sqlString = "INSERT INTO [Sublink] (" +
                ColumnName.ESublink.PlanID.ToString() + "," +
                ColumnName.ESublink.GroupID.ToString() + "," +
                ColumnName.ESublink.Planuuid.ToString() + "," +
                ColumnName.ESublink.Groupuuid.ToString() + "," +
                ColumnName.ESublink.Sublinkuuid.ToString() + "," +
                ColumnName.ESublink.SublinkID.ToString() + "," +
                ColumnName.ESublink.Pause.ToString() + "," +
                ColumnName.ESublink.Status.ToString() + "," +
                ColumnName.ESublink.Temp.ToString() + "," +
                ColumnName.ESublink.DescriptionUrl5.ToString() + "," +
                ColumnName.ESublink.DescriptionUrl4.ToString() + "," +
                ColumnName.ESublink.DescriptionUrl3.ToString() + "," +
                ColumnName.ESublink.DescriptionUrl2.ToString() + "," +
                ColumnName.ESublink.DescriptionUrl1.ToString() + "," +
                ColumnName.ESublink.Description5.ToString() + "," +
                ColumnName.ESublink.Description4.ToString() + "," +
                ColumnName.ESublink.Description3.ToString() + "," +
                ColumnName.ESublink.Description2.ToString() + "," +
                ColumnName.ESublink.Description1.ToString() + "," +
                ColumnName.ESublink.CreateDate.ToString() +
                ") VALUES (" +
                "@" + ColumnName.ESublink.PlanID.ToString() + "," +
                "@" + ColumnName.ESublink.GroupID.ToString() + "," +
                "@" + ColumnName.ESublink.Planuuid.ToString() + "," +
                "@" + ColumnName.ESublink.Groupuuid.ToString() + "," +
                "@" + ColumnName.ESublink.Sublinkuuid.ToString() + "," +
                "@" + ColumnName.ESublink.SublinkID.ToString() + "," +
                "@" + ColumnName.ESublink.Pause.ToString() + "," +
                "@" + ColumnName.ESublink.Status.ToString() + "," +
                "@" + ColumnName.ESublink.Temp.ToString() + "," +
                "@" + ColumnName.ESublink.DescriptionUrl5.ToString() + "," +
                "@" + ColumnName.ESublink.DescriptionUrl4.ToString() + "," +
                "@" + ColumnName.ESublink.DescriptionUrl3.ToString() + "," +
                "@" + ColumnName.ESublink.DescriptionUrl2.ToString() + "," +
                "@" + ColumnName.ESublink.DescriptionUrl1.ToString() + "," +
                "@" + ColumnName.ESublink.Description5.ToString() + "," +
                "@" + ColumnName.ESublink.Description4.ToString() + "," +
                "@" + ColumnName.ESublink.Description3.ToString() + "," +
                "@" + ColumnName.ESublink.Description2.ToString() + "," +
                "@" + ColumnName.ESublink.Description1.ToString() + "," +
                "@" + ColumnName.ESublink.CreateDate.ToString() +
                ")";

            // Parameters are added in a different order from the column list, so pairing them with
            // placeholders rests on names, not position. Each name comes from the same enum
            // value's ToString as its placeholder.
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.Sublinkuuid.ToString(), Value = model.Sublinkuuid });
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.SublinkID.ToString(), Value = model.SublinkID });
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.PlanID.ToString(), Value = model.PlanID });
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.GroupID.ToString(), Value = model.GroupID });
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.Planuuid.ToString(), Value = model.Planuuid });
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.Groupuuid.ToString(), Value = model.Groupuuid });
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.Pause.ToString(), Value = model.Pause });
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.Status.ToString(), Value = model.Status });
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.Temp.ToString(), Value = model.Temp });
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.DescriptionUrl5.ToString(), Value = model.DescriptionUrl5 });
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.DescriptionUrl4.ToString(), Value = model.DescriptionUrl4 });
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.DescriptionUrl3.ToString(), Value = model.DescriptionUrl3 });
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.DescriptionUrl2.ToString(), Value = model.DescriptionUrl2 });
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.DescriptionUrl1.ToString(), Value = model.DescriptionUrl1 });
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.Description5.ToString(), Value = model.Description5 });
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.Description4.ToString(), Value = model.Description4 });
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.Description3.ToString(), Value = model.Description3 });
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.Description2.ToString(), Value = model.Description2 });
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.Description1.ToString(), Value = model.Description1 });
            paras.Add(new SQLiteParameter() { ParameterName = ColumnName.ESublink.CreateDate.ToString(), Value = model.CreateDate });
            // Nothing runs here; the caller executes the returned command on the given connection.
            return new ICommand() { Connection = connection, SqlText = sqlString, Parameters = paras.ToArray() };
        }

        /// <summary>
        /// The column argument is placed into the SELECT text unchanged, so it may be a list, * or
        /// an expression such as COUNT(*).
        /// </summary>
        public ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString sqlString = new MySqlString();
            List<SQLiteParameter> paras = new List<SQLiteParameter>();

            // The trailing space after the table name keeps the where text appended next from
            // running into it.
            sqlString.Append("SELECT " + column + " FROM [Sublink] ");
            // GetWhere gets the table name and writes into both the SQL text and the parameter
            // list through ref, so the where parameters end up in paras.
            MySQLTools.GetWhere("Sublink", wheres, ref sqlString, ref paras);

            // The clauses are appended in the order where, group, sort, limit. Each helper returns
            // only text, so the final SQL is that concatenation in that order.
            sqlString.Append(MySQLTools.GroupToString(group));

            sqlString.Append(MySQLTools.SortToString("Sublink", sorts));

            sqlString.Append(MySQLTools.LimitToString(limit));

            return new ICommand() { Connection = connection, SqlText = sqlString.ToString(), Parameters = paras.ToArray() };
        }

        /// <summary>
        /// Builds the same clauses as the string overload, but the select list comes from enum
        /// values, each prefixed with the table. For example, {PlanID, Status} gives "SELECT
        /// [Sublink].PlanID,[Sublink].Status FROM [Sublink] ". No values gives [Sublink].*.
        /// </summary>
        public ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.ESublink[] columns)
        {
            MySqlString sqlString = new MySqlString();
            List<SQLiteParameter> paras = new List<SQLiteParameter>();
            sqlString.Append("SELECT ");
            // Null and empty are handled alike, as in getColumnsStr, except that the star here is
            // table-qualified.
            if (columns == null || columns.Length == 0)
            {
                sqlString.Append("[Sublink].*");
            }
            else
            {
                foreach (var item in columns)
                {
                    sqlString.Append("[Sublink]." + item.ToString() + ",");
                }
                sqlString.RemoveLast(",");
            }
            // The spaces around FROM [Sublink] separate it from the select list and from the
            // clause text appended next.
            sqlString.Append(" FROM [Sublink] ");
            MySQLTools.GetWhere("Sublink", wheres, ref sqlString, ref paras);

            sqlString.Append(MySQLTools.GroupToString(group));
            sqlString.Append(MySQLTools.SortToString("Sublink", sorts));
            sqlString.Append(MySQLTools.LimitToString(limit));
            return new ICommand() { Connection = connection, SqlText = sqlString.ToString(), Parameters = paras.ToArray() };
        }


        /// <summary>
        /// Runs a select and turns each row into an MSublink, copying only the requested columns.
        /// Null or empty columns selects * and copies all twenty fields read below.
        /// </summary>
        public List<MSublink> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.ESublink[] columns)
        {
            MySqlString sqlString = new MySqlString();
            List<SQLiteParameter> paras = new List<SQLiteParameter>();
            sqlString.Append("SELECT ");
            // Unlike the enum overload of GetSelectCommand, this select list is not prefixed with
            // [Sublink].
            getColumnsStr(columns, sqlString);
            sqlString.Append(" FROM [Sublink] ");
            // This GetWhere overload takes no table name, whereas both GetSelectCommand overloads
            // pass "Sublink".
            MySQLTools.GetWhere(wheres, ref sqlString, ref paras);
            sqlString.Append(MySQLTools.GroupToString(group));
            sqlString.Append(MySQLTools.SortToString("Sublink", sorts));
            sqlString.Append(MySQLTools.LimitToString(limit));
            // DicBools records, per enum value, whether that column is in the result, so the
            // reader below touches only selected columns.
            Dictionary<ColumnName.ESublink, bool> DicBools = new Dictionary<ColumnName.ESublink, bool>();
            foreach (var item in Enum.GetValues(typeof(ColumnName.ESublink)))
            {
                // Every value starts true when no columns were given (the query used *) and false
                // otherwise. For example, columns {PlanID} leaves all false here, and the loop
                // below then sets PlanID true.
                DicBools[(ColumnName.ESublink)item] = columns == null || columns.Length == 0;
            }
            // Null columns skips this loop. Duplicate entries just set the same key true again.
            if (columns != null)
            {
                foreach (var item in columns)
                {
                    DicBools[item] = true;
                }
            }
            List<MSublink> list = new List<MSublink>();
            // Rows are added to list inside the callback passed to the inherited
            // GetSQLiteDataReader, and list is returned after that call. It stays empty when no
            // row matches.
            GetSQLiteDataReader(new ICommand() { Connection = connection, SqlText = sqlString.ToString(), Parameters = paras.ToArray() },
                (reader) =>
                {
                    // Read advances one row per pass and returns false after the last, so each row
                    // produces exactly one model.
                    while (reader.Read())
                    {
                        // Fields that are not selected or that hold NULL keep the values a new
                        // MSublink starts with.
                        MSublink model = new MSublink();
                        // obj is reused for every field; each block overwrites it before testing
                        // it.
                        object obj = null;
                        // Reading a column name the result does not contain would throw, which is
                        // why each read is guarded by its DicBools flag.
                        if (DicBools[ColumnName.ESublink.Sublinkuuid])
                        {
                            obj = reader[ColumnName.ESublink.Sublinkuuid.ToString()];
                            // DBNull marks a SQL NULL. Skipping the assignment leaves the property
                            // at its initial value instead of failing on the cast.
                            if (obj != DBNull.Value)
                            {
                                model.Sublinkuuid = (string)obj;
                            }
                        }
                        if (DicBools[ColumnName.ESublink.SublinkID])
                        {
                            obj = reader[ColumnName.ESublink.SublinkID.ToString()];
                            if (obj != DBNull.Value)
                            {
                                // The casts unbox, so the reader must hand back exactly a boxed
                                // long here; a differently typed box throws InvalidCastException
                                // rather than converting.
                                model.SublinkID = (long)obj;
                            }
                        }
                        if (DicBools[ColumnName.ESublink.PlanID])
                        {
                            obj = reader[ColumnName.ESublink.PlanID.ToString()];
                            if (obj != DBNull.Value)
                            {
                                model.PlanID = (long)obj;
                            }
                        }
                        if (DicBools[ColumnName.ESublink.GroupID])
                        {
                            obj = reader[ColumnName.ESublink.GroupID.ToString()];
                            if (obj != DBNull.Value)
                            {
                                model.GroupID = (long)obj;
                            }
                        }
                        if (DicBools[ColumnName.ESublink.Planuuid])
                        {
                            obj = reader[ColumnName.ESublink.Planuuid.ToString()];
                            if (obj != DBNull.Value)
                            {
                                model.Planuuid = (string)obj;
                            }
                        }
                        if (DicBools[ColumnName.ESublink.Groupuuid])
                        {
                            obj = reader[ColumnName.ESublink.Groupuuid.ToString()];
                            if (obj != DBNull.Value)
                            {
                                model.Groupuuid = (string)obj;
                            }
                        }
                        if (DicBools[ColumnName.ESublink.Pause])
                        {
                            obj = reader[ColumnName.ESublink.Pause.ToString()];
                            if (obj != DBNull.Value)
                            {
                                // Pause and Status unbox as short and Temp as int, so their stored
                                // values must come back as exactly those boxed types.
                                model.Pause = (short)obj;
                            }
                        }
                        if (DicBools[ColumnName.ESublink.Status])
                        {
                            obj = reader[ColumnName.ESublink.Status.ToString()];
                            if (obj != DBNull.Value)
                            {
                                model.Status = (short)obj;
                            }
                        }
                        if (DicBools[ColumnName.ESublink.Temp])
                        {
                            obj = reader[ColumnName.ESublink.Temp.ToString()];
                            if (obj != DBNull.Value)
                            {
                                model.Temp = (int)obj;
                            }
                        }
                        if (DicBools[ColumnName.ESublink.DescriptionUrl5])
                        {
                            obj = reader[ColumnName.ESublink.DescriptionUrl5.ToString()];
                            if (obj != DBNull.Value)
                            {
                                // Text columns unbox as string, so any non-string value in them
                                // would throw.
                                model.DescriptionUrl5 = (string)obj;
                            }
                        }
                        if (DicBools[ColumnName.ESublink.DescriptionUrl4])
                        {
                            obj = reader[ColumnName.ESublink.DescriptionUrl4.ToString()];
                            if (obj != DBNull.Value)
                            {
                                model.DescriptionUrl4 = (string)obj;
                            }
                        }
                        if (DicBools[ColumnName.ESublink.DescriptionUrl3])
                        {
                            obj = reader[ColumnName.ESublink.DescriptionUrl3.ToString()];
                            if (obj != DBNull.Value)
                            {
                                model.DescriptionUrl3 = (string)obj;
                            }
                        }
                        if (DicBools[ColumnName.ESublink.DescriptionUrl2])
                        {
                            obj = reader[ColumnName.ESublink.DescriptionUrl2.ToString()];
                            if (obj != DBNull.Value)
                            {
                                model.DescriptionUrl2 = (string)obj;
                            }
                        }
                        if (DicBools[ColumnName.ESublink.DescriptionUrl1])
                        {
                            obj = reader[ColumnName.ESublink.DescriptionUrl1.ToString()];
                            if (obj != DBNull.Value)
                            {
                                model.DescriptionUrl1 = (string)obj;
                            }
                        }
                        if (DicBools[ColumnName.ESublink.Description5])
                        {
                            obj = reader[ColumnName.ESublink.Description5.ToString()];
                            if (obj != DBNull.Value)
                            {
                                model.Description5 = (string)obj;
                            }
                        }
                        if (DicBools[ColumnName.ESublink.Description4])
                        {
                            obj = reader[ColumnName.ESublink.Description4.ToString()];
                            if (obj != DBNull.Value)
                            {
                                model.Description4 = (string)obj;
                            }
                        }
                        if (DicBools[ColumnName.ESublink.Description3])
                        {
                            obj = reader[ColumnName.ESublink.Description3.ToString()];
                            if (obj != DBNull.Value)
                            {
                                model.Description3 = (string)obj;
                            }
                        }
                        if (DicBools[ColumnName.ESublink.Description2])
                        {
                            obj = reader[ColumnName.ESublink.Description2.ToString()];
                            if (obj != DBNull.Value)
                            {
                                model.Description2 = (string)obj;
                            }
                        }
                        if (DicBools[ColumnName.ESublink.Description1])
                        {
                            obj = reader[ColumnName.ESublink.Description1.ToString()];
                            if (obj != DBNull.Value)
                            {
                                model.Description1 = (string)obj;
                            }
                        }
                        if (DicBools[ColumnName.ESublink.CreateDate])
                        {
                            obj = reader[ColumnName.ESublink.CreateDate.ToString()];
                            if (obj != DBNull.Value)
                            {
                                // CreateDate must come back from the reader as a boxed DateTime
                                // for this cast to succeed.
                                model.CreateDate = (DateTime)obj;
                            }
                        }
                        list.Add(model);
                    }
                });
            // Models appear in reader order, which follows the sort clause when sorts were given.
            return list;
        }

        /// <summary>
        /// Updates the [Sublink] rows the wheres match with every column of the model.
        /// </summary>
        public ICommand GetUpdateCommand(System.Data.Common.DbConnection connection, MSublink mbidding, List<SqlWhere> wheres)
        {
            // The generic argument gives the inherited builder the ESublink column set, and the
            // string names the table.
            return GetUpdateCommand<Pro.GallaLor.DalModel.Baidu.ColumnName.ESublink>(connection, "Sublink", mbidding, wheres);
        }

        public ICommand GetDeleteCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres)
        {
            // Only the table name is added; the where list goes to the inherited builder as given.
            return GetDeleteCommand(connection, "Sublink", wheres);
        }

        public ICommand GetSelectFullCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params Pro.GallaLor.DalModel.Baidu.ColumnName.ESublink[] columns)
        {
            // Passes the table name and the enum column list straight on. When called with no
            // columns, the params array arrives empty, not null.
            return GetSelectFullCommand(connection, "Sublink", wheres, sorts, group, limit, columns);
        }

        /// <summary>
        /// Copies the [Sublink] row suuid as row tuuid under the given parents.
        /// </summary>
        public ICommand GetInsertIntoSelectCommand(System.Data.Common.DbConnection connection, string planuuid, long planid, string groupuuid, long groupid, string suuid, string tuuid)
        {
            // Sublinkuuid names the key column that identifies the source row suuid and the new
            // row tuuid. The dictionary maps four parent column names, written as plain strings,
            // to their new values, so those strings must match the ESublink names.
            return GetInsertIntoSelectCommand<Pro.GallaLor.DalModel.Baidu.ColumnName.ESublink>(connection, "Sublink", "Sublinkuuid", suuid, tuuid, new Dictionary<string, object>() { { "Planuuid", planuuid }, { "PlanID", planid }, { "Groupuuid", groupuuid }, { "GroupID", groupid } });
        }
    }
}
