/*
 * Builds SQL command objects for the DBVersion records, whose columns are listed by the EDBVersion
 * enum, and runs the select queries through the inherited GetDataReader and ExecuteScalar helpers.
 * Each method appends SQL fragments to a string buffer and collects SQLiteParameter values, then
 * packs the text, the parameters and the connection into an ICommand. The insert, update, delete
 * and GetSelectCommand builders only return that command and leave running it to the caller. Every
 * select-style method appends its parts in the order column list, FROM, the where text from
 * MySQLTools.GetWhere (which also adds parameters through its ref arguments), then group, sort and
 * limit. GetList maps each returned row into an MDBVersion, reading only the columns that were
 * asked for.
 */
using ColumnName = Pro.BidQH360.Model.BidReport.ColumnName;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Pro.BidQH360.Model.BidReport;
using System.Data.Common;

namespace Pro.BidQH360.Dal.BidReport
{
    public class DDBVersionBase : DBSqliteManager
    {
        /// <summary>
        /// Writes "*" when no columns are given, otherwise the enum names joined by commas. The
        /// names come from the enum's own ToString through string concatenation, not from
        /// MDBVersionBase.GetColumnString as in the other methods, so {DatabaseID, ProgramVer}
        /// gives "DatabaseID,ProgramVer".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		protected void getColumnsStr(ColumnName.EDBVersion[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append("*");
            else
            {
                foreach (ColumnName.EDBVersion column in columns)
                    sb.Append("" + column + ",");
                // The loop leaves a comma after every name, including the last, and this call is
                // made to drop that final one.
                sb.RemoveLast(",");
            }
        }

        /// <summary>
        /// Builds a single-row insert of all four columns with named placeholders. A null model
        /// throws NullReferenceException as soon as model.DatabaseID is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertCommand(DbConnection connection, MDBVersion model)
        {
            string InsertCommandText = string.Empty;
            var par = new List<SQLiteParameter>();
            // Both the column list and the placeholders come from GetColumnString, so each "@name"
            // matches the ParameterName of one of the four parameters added below.
            InsertCommandText = "INSERT INTO DBVersion (" + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.DatabaseID) + ", " + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.DataBaseVer) + ", " + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.ProgramVer) + ", " + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.UpdateTime) + ") VALUES(@" + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.DatabaseID) + ", @" + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.DataBaseVer) + ", @" + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.ProgramVer) + ", @" + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.UpdateTime) + ");";
            par.Add(new SQLiteParameter() { ParameterName = MDBVersionBase.GetColumnString(ColumnName.EDBVersion.DatabaseID), Value = model.DatabaseID });
            par.Add(new SQLiteParameter() { ParameterName = MDBVersionBase.GetColumnString(ColumnName.EDBVersion.DataBaseVer), Value = model.DataBaseVer });
            par.Add(new SQLiteParameter() { ParameterName = MDBVersionBase.GetColumnString(ColumnName.EDBVersion.ProgramVer), Value = model.ProgramVer });
            par.Add(new SQLiteParameter() { ParameterName = MDBVersionBase.GetColumnString(ColumnName.EDBVersion.UpdateTime), Value = model.UpdateTime });
            return new ICommand
            {
                Connection = connection,
                SqlText = InsertCommandText,
                Parameters = par.ToArray()
            };
        }

        /// <summary>
        /// Writes the values straight into the SQL text through GetSplicingStr instead of binding
        /// them, so par is never filled and the command carries an empty parameter array. The
        /// pattern argument picks the leading verb through GetInsertPatternStr.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MDBVersion> models, EInsertPattern pattern = default(EInsertPattern))
        {
            List<SQLiteParameter> par = new List<SQLiteParameter>();
            StringBuilder SqlText = new StringBuilder();
            SqlText.Append(MySQLTools.GetInsertPatternStr(pattern) + " INTO VALUES");
            SqlText.Append("" + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.DatabaseID) + ",");
            SqlText.Append("" + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.DataBaseVer) + ",");
            SqlText.Append("" + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.ProgramVer) + ",");
            SqlText.Append("" + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.UpdateTime) + ")");
            SqlText.Append("VALUES ");
            // Each model adds one "(a,b,c,d)," group, so two models give "(...),(...),". A null
            // list throws when the loop starts.
            foreach (MDBVersion model in models)
            {
                SqlText.Append("(" + MySQLTools.GetSplicingStr(model.DatabaseID) + ",");
                SqlText.Append("" + MySQLTools.GetSplicingStr(model.DataBaseVer) + ",");
                SqlText.Append("" + MySQLTools.GetSplicingStr(model.ProgramVer) + ",");
                SqlText.Append("" + MySQLTools.GetSplicingStr(model.UpdateTime) + "),");
            }
            // Drops the comma after the last group. With an empty list it removes the trailing
            // space of "VALUES " instead.
            SqlText.Remove(SqlText.Length - 1, 1);
            return new ICommand
            {
                Connection = connection,
                SqlText = SqlText.ToString(),
                Parameters = par.ToArray()
            };
        }

        /// <summary>
        /// Sets only the columns whose Is* flag is true on the model. DatabaseID is never in the
        /// SET list and serves as the default key when no conditions are given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetUpdateCommand(DbConnection connection, MDBVersion model, List<SqlWhere> wheres = null)
        {
            MySqlString SqlText = new MySqlString(2048);
            bool IsExeSql = false;
            List<SQLiteParameter> par = new List<SQLiteParameter>();
            SqlText.Append("UPDATE ");
            // For example, if only IsProgramVer is true, the text gets "ProgramVer=@ProgramVer,"
            // (taking GetColumnString to return the enum name), and the trailing comma is trimmed
            // below.
            if (model.IsDataBaseVer)
            {
                IsExeSql = true;
                SqlText.Append("" + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.DataBaseVer) + "=@" + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.DataBaseVer) + ",");
                par.Add(new SQLiteParameter() { ParameterName = MDBVersionBase.GetColumnString(ColumnName.EDBVersion.DataBaseVer), Value = model.DataBaseVer });
            }
            if (model.IsProgramVer)
            {
                IsExeSql = true;
                SqlText.Append("" + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.ProgramVer) + "=@" + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.ProgramVer) + ",");
                par.Add(new SQLiteParameter() { ParameterName = MDBVersionBase.GetColumnString(ColumnName.EDBVersion.ProgramVer), Value = model.ProgramVer });
            }
            if (model.IsUpdateTime)
            {
                IsExeSql = true;
                SqlText.Append("" + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.UpdateTime) + "=@" + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.UpdateTime) + ",");
                par.Add(new SQLiteParameter() { ParameterName = MDBVersionBase.GetColumnString(ColumnName.EDBVersion.UpdateTime), Value = model.UpdateTime });
            }
            SqlText.RemoveLast(",");
            SqlText.Append(" ");
            // When no flag was set, this returns a command that only selects a constant string,
            // with no parameters, so running it changes no rows.
            if (!IsExeSql)
                return new ICommand
                {
                    Connection = connection,
                    SqlText = "SELECT '未修改'"
                };
            // A null list means "match this model's own row" through DatabaseID. The parameter
            // name here comes from the enum's ToString while the placeholder uses GetColumnString,
            // so the two must produce the same text.
            if (wheres == null)
            {
                SqlText.Append(" WHERE ");
                SqlText.Append("" + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.DatabaseID) + "=@" + MDBVersionBase.GetColumnString(ColumnName.EDBVersion.DatabaseID) + "");
                par.Add(new SQLiteParameter() { ParameterName = ColumnName.EDBVersion.DatabaseID.ToString(), Value = model.DatabaseID });
            }
            else
                MySQLTools.GetWhere(wheres, ref SqlText, ref par);
            return new ICommand
            {
                Connection = connection,
                SqlText = SqlText.ToString(),
                Parameters = par.ToArray()
            };
        }

        /// <summary>
        /// The whole condition comes from GetWhere, and par holds only the parameters that it adds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString SqlText = new MySqlString();
            List<SQLiteParameter> par = new List<SQLiteParameter>();
            SqlText.Append("DELETE  FROM ");
            MySQLTools.GetWhere(wheres, ref SqlText, ref par);
            return new ICommand
            {
                Connection = connection,
                SqlText = SqlText.ToString(),
                Parameters = par.ToArray()
            };
        }


        /// <summary>
        /// The column argument is put into the SQL unchanged, so it can be any select expression
        /// such as "COUNT(*)".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString SqlText = new MySqlString();
            List<SQLiteParameter> par = new List<SQLiteParameter>();
            SqlText.Append("SELECT " + column + " FROM ");
            // Clauses are appended in the fixed order where, group, sort, limit.
            MySQLTools.GetWhere(wheres, ref SqlText, ref par);
            SqlText.Append(MySQLTools.GroupToString(group));
            SqlText.Append(MySQLTools.SortToString(sorts));
            SqlText.Append(MySQLTools.LimitToString(limit));
            return new ICommand
            {
                Connection = connection,
                SqlText = SqlText.ToString(),
                Parameters = par.ToArray()
            };
        }

        /// <summary>
        /// Same query shape as the string overload, but the column names come from GetColumnString.
        /// A null or empty array selects "*".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EDBVersion[] columns)
        {
            MySqlString SqlText = new MySqlString();
            List<SQLiteParameter> par = new List<SQLiteParameter>();
            SqlText.Append("SELECT ");
            // The names are joined with commas and the last comma is trimmed, so {DataBaseVer,
            // UpdateTime} yields "DataBaseVer,UpdateTime".
            if (columns == null || columns.Length == 0)
                SqlText.Append("* ");
            else
            {
                foreach (ColumnName.EDBVersion column in columns)
                    SqlText.Append("" + MDBVersionBase.GetColumnString(column) + ",");
                SqlText.RemoveLast(",");
            }
            SqlText.Append(" FROM ");
            MySQLTools.GetWhere(wheres, ref SqlText, ref par);
            SqlText.Append(MySQLTools.GroupToString(group));
            SqlText.Append(MySQLTools.SortToString(sorts));
            SqlText.Append(MySQLTools.LimitToString(limit));
            return new ICommand
            {
                Connection = connection,
                SqlText = SqlText.ToString(),
                Parameters = par.ToArray()
            };
        }

        /// <summary>
        /// Builds the select through getColumnsStr, runs it with GetDataReader, and turns each row
        /// into an MDBVersion in the delegate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<MDBVersion> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EDBVersion[] columns)
        {
            List<MDBVersion> list = null;

            MySqlString SqlText = new MySqlString();
            List<SQLiteParameter> par = new List<SQLiteParameter>();
            SqlText.Append("SELECT ");
            getColumnsStr(columns, SqlText);
            SqlText.Append(" FROM ");
            MySQLTools.GetWhere(wheres, ref SqlText, ref par);
            SqlText.Append(MySQLTools.GroupToString(group));
            SqlText.Append(MySQLTools.SortToString(sorts));
            SqlText.Append(MySQLTools.LimitToString(limit));
            //结果判断字典集合
            Dictionary<ColumnName.EDBVersion, bool> DicBools = new Dictionary<ColumnName.EDBVersion, bool>();
            // Every enum value starts as true when no columns were requested, because "*" returns
            // them all, and as false otherwise. The requested ones are then set to true. So for
            // {ProgramVer} only ProgramVer is read, and the reader is never asked for a column
            // missing from the result set, which would throw.
            foreach (ColumnName.EDBVersion columnName in System.Enum.GetValues(typeof(ColumnName.EDBVersion)))
            {
                DicBools[columnName] = (columns == null || columns.Length == 0);
            }
            if (columns != null)
            {
                foreach (ColumnName.EDBVersion column in columns)
                    DicBools[column] = true;
            }
            // The delegate adds to this list while it reads, so the returned list is empty when
            // the query matches no rows.
            list = new List<MDBVersion>();
            GetDataReader(connection, new ICommand
            {
                Connection = connection,
                SqlText = SqlText.ToString(),
                Parameters = par.ToArray()
            }, delegate (DbDataReader reader)
            {
                while (reader.Read())
                {
                    MDBVersion t = new MDBVersion();
                    object o = null;
                    if (DicBools[ColumnName.EDBVersion.DatabaseID])
                    {
                        o = reader[MDBVersionBase.GetColumnString(ColumnName.EDBVersion.DatabaseID)];
                        // DBNull values are skipped, so that property keeps the default of a new
                        // MDBVersion. The casts below throw InvalidCastException if the stored
                        // value has another type.
                        if (!o.Equals(DBNull.Value))
                            t.SetDatabaseID((System.String)o);
                    }
                    if (DicBools[ColumnName.EDBVersion.DataBaseVer])
                    {
                        o = reader[MDBVersionBase.GetColumnString(ColumnName.EDBVersion.DataBaseVer)];
                        if (!o.Equals(DBNull.Value))
                            t.SetDataBaseVer((System.String)o);
                    }
                    if (DicBools[ColumnName.EDBVersion.ProgramVer])
                    {
                        o = reader[MDBVersionBase.GetColumnString(ColumnName.EDBVersion.ProgramVer)];
                        if (!o.Equals(DBNull.Value))
                            t.SetProgramVer((System.String)o);
                    }
                    if (DicBools[ColumnName.EDBVersion.UpdateTime])
                    {
                        o = reader[MDBVersionBase.GetColumnString(ColumnName.EDBVersion.UpdateTime)];
                        if (!o.Equals(DBNull.Value))
                            t.SetUpdateTime((System.DateTime)o);
                    }
                    list.Add(t);
                }
            });
            return list;
        }
        /// <summary>
        /// Puts sarchvalue into the SQL as the select expression unchanged and hands the command to
        /// the inherited ExecuteScalar overload that takes an ICommand, returning its result as is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            object model = null;
            MySqlString SqlText = new MySqlString();
            List<SQLiteParameter> par = new List<SQLiteParameter>();
            SqlText.Append("SELECT ");
            SqlText.Append(sarchvalue);
            SqlText.Append(" FROM ");
            MySQLTools.GetWhere(wheres, ref SqlText, ref par);
            SqlText.Append(MySQLTools.GroupToString(group));
            SqlText.Append(MySQLTools.SortToString(sorts));
            SqlText.Append(MySQLTools.LimitToString(limit));
            model = ExecuteScalar(connection, new ICommand
            {
                Connection = connection,
                SqlText = SqlText.ToString(),
                Parameters = par.ToArray(),
            });
            return model;
        }

    }
}
