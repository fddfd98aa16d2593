/*
 * Builds and runs SQLite statements for the MKTabBackup table. The Get*Command methods assemble
 * SQL text and a parameter array into an ICommand bound to the caller's connection, without
 * executing it. GetList and ExecuteScalar build the same kind of SELECT and run it through methods
 * of the DBSqliteManager base. Filter, grouping, sort and limit text come from MySQLTools and are
 * appended after a fixed WHERE keyword, so the select, delete and scalar statements rely on
 * GetWhere to supply the condition. Column names come from MKTabBackup.GetColumnString, and model
 * properties flow into named parameters of the same names.
 */
namespace Pro.BidQH360.Dal.BidData
{
    using Pro.BidSqlite;
    using Pro.BidQH360.Model.BidData;
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite; 
    using System.Data.Common;
    using Pro.BidQH360.Model.BidData.ColumnName;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// MKTabBackup表的数据库访问操作
    /// </summary>
    public class DKTabBackupBase 
		: DBSqliteManager
    {
        /// <summary>
        /// Writes the select list into sb. With no columns given it writes *; otherwise it writes
        /// each column in brackets followed by a comma, then drops the trailing comma. Names come
        /// from the enum value's ToString rather than GetColumnString, so for {BackupName, Pinyin}
        /// it writes [BackupName],[Pinyin].
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected void getColumnsStr(EKTabBackup[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append("*");
            else
            {
                foreach (var v in columns)
                    sb.Append("[" + v.ToString() + "],");
                sb.RemoveLast(",");
            }
        }

        /// <summary>
        /// Builds an INSERT that writes all seven columns regardless of the model's Is* flags, so
        /// every property is stored with its current value.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertCommand(DbConnection connection, MKTabBackup model)
        {
            string sql = string.Empty;
            List<SQLiteParameter> sqlParameters = new List<SQLiteParameter>();
           // The column list and the @-prefixed placeholder list are built in the same column
           // order. The parameter names below match the placeholders without the @ sign.
           sql="INSERT INTO MKTabBackup (" + MKTabBackup.GetColumnString(EKTabBackup.Backupuuid) + "," + MKTabBackup.GetColumnString(EKTabBackup.BackupName) + "," + MKTabBackup.GetColumnString(EKTabBackup.Descript) + "," + MKTabBackup.GetColumnString(EKTabBackup.Pinyin) + "," + MKTabBackup.GetColumnString(EKTabBackup.BackupStatus) + "," + MKTabBackup.GetColumnString(EKTabBackup.CreateTime) + "," + MKTabBackup.GetColumnString(EKTabBackup.UpdateTime) + ") VALUES (@" + MKTabBackup.GetColumnString(EKTabBackup.Backupuuid) + ",@" + MKTabBackup.GetColumnString(EKTabBackup.BackupName) + ",@" + MKTabBackup.GetColumnString(EKTabBackup.Descript) + ",@" + MKTabBackup.GetColumnString(EKTabBackup.Pinyin) + ",@" + MKTabBackup.GetColumnString(EKTabBackup.BackupStatus) + ",@" + MKTabBackup.GetColumnString(EKTabBackup.CreateTime) + ",@" + MKTabBackup.GetColumnString(EKTabBackup.UpdateTime) + ")";

            sqlParameters.Add(new SQLiteParameter() { ParameterName = MKTabBackup.GetColumnString(EKTabBackup.Backupuuid), Value = model.Backupuuid });
            sqlParameters.Add(new SQLiteParameter() { ParameterName = MKTabBackup.GetColumnString(EKTabBackup.BackupName), Value = model.BackupName });
            sqlParameters.Add(new SQLiteParameter() { ParameterName = MKTabBackup.GetColumnString(EKTabBackup.Descript), Value = model.Descript });
            sqlParameters.Add(new SQLiteParameter() { ParameterName = MKTabBackup.GetColumnString(EKTabBackup.Pinyin), Value = model.Pinyin });
            // BackupStatus is an enum and is stored as its int value; the update command uses the
            // same conversion.
            sqlParameters.Add(new SQLiteParameter() { ParameterName = MKTabBackup.GetColumnString(EKTabBackup.BackupStatus), Value = ((int)model.BackupStatus) });
            sqlParameters.Add(new SQLiteParameter() { ParameterName = MKTabBackup.GetColumnString(EKTabBackup.CreateTime), Value = model.CreateTime });
            sqlParameters.Add(new SQLiteParameter() { ParameterName = MKTabBackup.GetColumnString(EKTabBackup.UpdateTime), Value = model.UpdateTime });

            return new ICommand() { Connection = connection, SqlText = sql, Parameters = sqlParameters.ToArray() };
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual ICommand GetUpdateCommand(DbConnection connection, MKTabBackup model, List<SqlWhere> wheres = null)
        {
            MySqlString sql = new MySqlString(2048);
            // Records whether any flag added an assignment; it is checked only after the WHERE
            // keyword has been appended.
            bool isSetValue = false;
            List<SQLiteParameter> sqlParameters = new List<SQLiteParameter>();
            sql.Append("UPDATE MKTabBackup SET ");
            if (model.IsBackupName) {
                isSetValue=true;
                sql.Append("["+MKTabBackup.GetColumnString(EKTabBackup.BackupName)+"]=@" + MKTabBackup.GetColumnString(EKTabBackup.BackupName)+",");
                sqlParameters.Add(new SQLiteParameter() { ParameterName = MKTabBackup.GetColumnString(EKTabBackup.BackupName), Value = model.BackupName });  
            }
            if (model.IsDescript) {
                isSetValue=true;
                sql.Append("["+MKTabBackup.GetColumnString(EKTabBackup.Descript)+"]=@" + MKTabBackup.GetColumnString(EKTabBackup.Descript)+",");
                sqlParameters.Add(new SQLiteParameter() { ParameterName = MKTabBackup.GetColumnString(EKTabBackup.Descript), Value = model.Descript });  
            }
            if (model.IsPinyin) {
                isSetValue=true;
                sql.Append("["+MKTabBackup.GetColumnString(EKTabBackup.Pinyin)+"]=@" + MKTabBackup.GetColumnString(EKTabBackup.Pinyin)+",");
                sqlParameters.Add(new SQLiteParameter() { ParameterName = MKTabBackup.GetColumnString(EKTabBackup.Pinyin), Value = model.Pinyin });  
            }
            if (model.IsBackupStatus) {
                isSetValue=true;
                sql.Append("["+MKTabBackup.GetColumnString(EKTabBackup.BackupStatus)+"]=@" + MKTabBackup.GetColumnString(EKTabBackup.BackupStatus)+",");
                sqlParameters.Add(new SQLiteParameter() { ParameterName = MKTabBackup.GetColumnString(EKTabBackup.BackupStatus), Value = ((int)model.BackupStatus) });  
            }
            if (model.IsCreateTime) {
                isSetValue=true;
                sql.Append("["+MKTabBackup.GetColumnString(EKTabBackup.CreateTime)+"]=@" + MKTabBackup.GetColumnString(EKTabBackup.CreateTime)+",");
                sqlParameters.Add(new SQLiteParameter() { ParameterName = MKTabBackup.GetColumnString(EKTabBackup.CreateTime), Value = model.CreateTime });  
            }
            if (model.IsUpdateTime) {
                isSetValue=true;
                sql.Append("["+MKTabBackup.GetColumnString(EKTabBackup.UpdateTime)+"]=@" + MKTabBackup.GetColumnString(EKTabBackup.UpdateTime)+",");
                sqlParameters.Add(new SQLiteParameter() { ParameterName = MKTabBackup.GetColumnString(EKTabBackup.UpdateTime), Value = model.UpdateTime });  
            }
            // Strips the comma left after the last assignment, since each flagged column appends
            // one.
            sql.RemoveLast(",");
            sql.Append(" WHERE ");
            // With no flagged columns the SET list would be empty, so this returns a select 1
            // command with no parameters and drops the built text.
            if (!isSetValue) return new ICommand() { Connection = connection, SqlText = "select 1" };
            // A null wheres filters on the model's Backupuuid. Passing a list replaces that key
            // filter entirely with the caller's conditions.
            if (wheres == null) 
            {
                sql.Append(" [Backupuuid]=@Backupuuid ");
                sqlParameters.Add(new SQLiteParameter() { ParameterName = EKTabBackup.Backupuuid.ToString(), Value= model.Backupuuid });
            }
            else 
                MySQLTools.GetWhere(wheres, ref sql, ref sqlParameters);
            return new ICommand() { Connection = connection, SqlText = sql.ToString(), Parameters = sqlParameters.ToArray() };
        }

        /// <summary>
        /// Builds a DELETE whose whole filter comes from wheres; this method adds no key condition
        /// of its own.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString sql = new MySqlString();
            List<SQLiteParameter> sqlParameters = new List<SQLiteParameter>();
            sql.Append("DELETE FROM MKTabBackup WHERE ");
            MySQLTools.GetWhere(wheres, ref sql, ref sqlParameters);
            return new ICommand() { Connection = connection, SqlText = sql.ToString(), Parameters = sqlParameters.ToArray() };
        }


        /// <summary>
        /// column is inserted verbatim as the select list, so it can be any expression such as
        /// COUNT(*) or a list of bracketed names; the caller supplies its exact text.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString sql = new MySqlString();
            List<SQLiteParameter> sqlParameters = new List<SQLiteParameter>();
            // Clauses follow in the fixed order where, group, sort, limit; each helper's text is
            // appended as returned.
            sql.Append("SELECT " + column + " FROM MKTabBackup WHERE ");
            MySQLTools.GetWhere(wheres, ref sql, ref sqlParameters);
            sql.Append(MySQLTools.GroupToString(group));
            sql.Append(MySQLTools.SortToString(sorts));
            sql.Append(MySQLTools.LimitToString(limit));
            return new ICommand() { Connection = connection, SqlText = sql.ToString(), Parameters = sqlParameters.ToArray() };
        }

        /// <summary>
        /// Builds the same statement as the string overload, but the select list comes from enum
        /// columns through GetColumnString. An empty or null params array selects *.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKTabBackup[] columns)
        {
            MySqlString sql = new MySqlString();
            List<SQLiteParameter> sqlParameters = new List<SQLiteParameter>();
            sql.Append("SELECT ");
            if(columns==null||columns.Length==0)
               sql.Append("*");
            else
            {
                foreach (var v in columns)
                    sql.Append("[" + MKTabBackup.GetColumnString(v) + "],");
                sql.RemoveLast(",");
            }
            sql.Append(" FROM MKTabBackup WHERE ");
            MySQLTools.GetWhere(wheres, ref sql, ref sqlParameters);
            sql.Append(MySQLTools.GroupToString(group));
            sql.Append(MySQLTools.SortToString(sorts));
            sql.Append(MySQLTools.LimitToString(limit));
            return new ICommand() { Connection = connection, SqlText = sql.ToString(), Parameters = sqlParameters.ToArray() };
        }


        /// <summary>
        /// Runs a SELECT and maps each row into a new MKTabBackup. Only the requested columns are
        /// read, so the reader is never asked for a field missing from the result.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public List<MKTabBackup> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKTabBackup[] columns)
        { 
            MySqlString sql = new MySqlString();
            List<SQLiteParameter> sqlParameters = new List<SQLiteParameter>();
            sql.Append("SELECT ");
            getColumnsStr(columns, sql);
            sql.Append(" FROM MKTabBackup WHERE ");
            MySQLTools.GetWhere(wheres, ref sql, ref sqlParameters);
            sql.Append(MySQLTools.GroupToString(group));
            sql.Append(MySQLTools.SortToString(sorts));
            sql.Append(MySQLTools.LimitToString(limit));
         
            // DicBools marks which columns to read. Every enum value starts true when no columns
            // were given (the SELECT * case) and false otherwise, then each requested column is
            // set to true. For columns {Pinyin}, only Pinyin maps to true.
            Dictionary<EKTabBackup, bool> DicBools = new Dictionary<EKTabBackup, bool>();
            foreach (EKTabBackup value in System.Enum.GetValues(typeof(EKTabBackup)))
                DicBools[value] = columns == null || columns.Length == 0;
            if (columns !=null)
            {
                foreach (var v in columns)
                    DicBools[v] = true;
            }

            var list = new List<MKTabBackup>();
            // The callback runs inside the base class's GetDataReader. It fills list, which is
            // returned after the call completes.
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sql.ToString(), Parameters = sqlParameters.ToArray() }, (reader) =>
            {
                while (reader.Read())
                {
                    MKTabBackup model = new MKTabBackup();
                    object ojb = null;
if(DicBools[EKTabBackup.Backupuuid])
{
ojb = reader[MKTabBackup.GetColumnString(EKTabBackup.Backupuuid)];
// DBNull values are skipped, so that model property is left unset; a value that is present is
// passed to the matching Set* method.
if (ojb != DBNull.Value) model.SetBackupuuid((System.String)ojb);
}
if(DicBools[EKTabBackup.BackupName])
{
ojb = reader[MKTabBackup.GetColumnString(EKTabBackup.BackupName)];
if (ojb != DBNull.Value) model.SetBackupName((System.String)ojb);
}
if(DicBools[EKTabBackup.Descript])
{
ojb = reader[MKTabBackup.GetColumnString(EKTabBackup.Descript)];
if (ojb != DBNull.Value) model.SetDescript((System.String)ojb);
}
if(DicBools[EKTabBackup.Pinyin])
{
ojb = reader[MKTabBackup.GetColumnString(EKTabBackup.Pinyin)];
if (ojb != DBNull.Value) model.SetPinyin((System.String)ojb);
}
if(DicBools[EKTabBackup.BackupStatus])
{
ojb = reader[MKTabBackup.GetColumnString(EKTabBackup.BackupStatus)];
// The stored value is cast straight to EBackupStatus, reversing the int conversion used when
// writing.
if (ojb != DBNull.Value) model.SetBackupStatus((Pro.BidQH360.BidManager.Enum.EBackupStatus)ojb);
}
if(DicBools[EKTabBackup.CreateTime])
{
ojb = reader[MKTabBackup.GetColumnString(EKTabBackup.CreateTime)];
if (ojb != DBNull.Value) model.SetCreateTime((DateTime)ojb);
}
if(DicBools[EKTabBackup.UpdateTime])
{
ojb = reader[MKTabBackup.GetColumnString(EKTabBackup.UpdateTime)];
if (ojb != DBNull.Value) model.SetUpdateTime((DateTime)ojb);
}


                    // Each row becomes one model, even when every column that was read was null.
                    list.Add(model);
                }
            });
            return list;
        }


        /// <summary>
        /// Builds a SELECT whose select expression is sarchvalue taken verbatim, with the same
        /// where, group, sort and limit order as the other selects. It then hands the command to
        /// the base class's ExecuteScalar overload and returns its single object result. An
        /// aggregate such as COUNT(*) fits this shape.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            MySqlString sql = new MySqlString();
            List<SQLiteParameter> sqlParameters = new List<SQLiteParameter>();
            sql.Append("SELECT ");
            sql.Append(sarchvalue);
            sql.Append(" FROM MKTabBackup WHERE ");
            MySQLTools.GetWhere(wheres, ref sql, ref sqlParameters);
            sql.Append(MySQLTools.GroupToString(group));
            sql.Append(MySQLTools.SortToString(sorts));
            sql.Append(MySQLTools.LimitToString(limit));

            return ExecuteScalar(connection, new ICommand() { Connection = connection, SqlText = sql.ToString(), Parameters = sqlParameters.ToArray() });
        }

    }
}
