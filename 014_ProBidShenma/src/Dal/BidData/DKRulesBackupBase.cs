/*
 * Builds parameterized SQLite commands for the RulesBackup table and runs reads against it. Each
 * builder writes SQL text into a MySqlString, collects SQLiteParameter values named after the
 * model's columns, and returns both in an ICommand bound to the caller's connection. The insert,
 * update and delete builders only build commands, and the caller runs them. Every SELECT here
 * renders its clauses through MySQLTools in the order WHERE, group, sort, limit. GetList and
 * ExecuteScalar build the same kind of SELECT and run it through inherited DBSqliteManager
 * helpers, and GetList maps the rows back into MKRulesBackup objects.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Linq;
using Microsoft.SqlServer.Server;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.BidShenma.BidManager.Enum;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// The four command builders are virtual, so subclasses can change the SQL they produce.
    /// GetList, ExecuteScalar and the relation members are not virtual.
    /// </summary>
    public class DKRulesBackupBase : DBSqliteManager
    {
		/// <summary>
		/// Writes the SELECT column list into sb. Null or empty input gives *. Otherwise each enum
		/// member's name is written in brackets with a comma after it. Names come from
		/// item.ToString(), whereas the enum-based GetSelectCommand uses
		/// MKRulesBackup.GetColumnString.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void getColumnsStr(EKRulesBackup[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0) 
            {
                sb.Append("*");
            }
            else
            {
                foreach (var item in columns)
                {
                    sb.Append("[" + item.ToString() + "],");
                }
                // Drops the comma after the final column. For example, {BackupName, Descript} ends
                // as [BackupName],[Descript].
                sb.RemoveLast(",");
            }
        }
		/// <summary>
		/// This attribute applies to GetInsertCommand below. The region directives between them do
		/// not change what it is attached to.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        #region ========insert========
        
        public virtual ICommand GetInsertCommand(DbConnection connection, MKRulesBackup model)
        {
            var sqlText = "";
            var parameters = new List<SQLiteParameter>();
            sqlText = "";
            		// Lists all seven columns, including Backupuuid, so an insert writes every
            		// field whatever the model's Is* flags say. Each @name placeholder must match
            		// a parameter added below with the same GetColumnString name.
            		sqlText += "INSERT INTO RulesBackup(["+MKRulesBackup.GetColumnString(EKRulesBackup.Backupuuid) + "],["+MKRulesBackup.GetColumnString(EKRulesBackup.BackupName) + "],["+MKRulesBackup.GetColumnString(EKRulesBackup.Descript) + "],["+MKRulesBackup.GetColumnString(EKRulesBackup.pinyin) + "],["+MKRulesBackup.GetColumnString(EKRulesBackup.BackupStatus) + "],["+MKRulesBackup.GetColumnString(EKRulesBackup.CreateTime) + "],["+MKRulesBackup.GetColumnString(EKRulesBackup.UpdateTime) + "])"+
		" VALUES (@"+MKRulesBackup.GetColumnString(EKRulesBackup.Backupuuid) + ",@"+MKRulesBackup.GetColumnString(EKRulesBackup.BackupName) + ",@"+MKRulesBackup.GetColumnString(EKRulesBackup.Descript) + ",@"+MKRulesBackup.GetColumnString(EKRulesBackup.pinyin) + ",@"+MKRulesBackup.GetColumnString(EKRulesBackup.BackupStatus) + ",@"+MKRulesBackup.GetColumnString(EKRulesBackup.CreateTime) + ",@"+MKRulesBackup.GetColumnString(EKRulesBackup.UpdateTime) + ")"+
		"";

#region ==========values==========
                    parameters.Add(new SQLiteParameter() { ParameterName = MKRulesBackup.GetColumnString(EKRulesBackup.Backupuuid), Value = model.Backupuuid });
                    parameters.Add(new SQLiteParameter() { ParameterName = MKRulesBackup.GetColumnString(EKRulesBackup.BackupName), Value = model.BackupName });
                    parameters.Add(new SQLiteParameter() { ParameterName = MKRulesBackup.GetColumnString(EKRulesBackup.Descript), Value = model.Descript });
                    parameters.Add(new SQLiteParameter() { ParameterName = MKRulesBackup.GetColumnString(EKRulesBackup.pinyin), Value = model.pinyin });
                    // The status is stored as its integer value, and GetList casts it back to
                    // EBackupStatus when reading.
                    parameters.Add(new SQLiteParameter() { ParameterName = MKRulesBackup.GetColumnString(EKRulesBackup.BackupStatus), Value = (int)model.BackupStatus });
                    parameters.Add(new SQLiteParameter() { ParameterName = MKRulesBackup.GetColumnString(EKRulesBackup.CreateTime), Value = model.CreateTime });
                    parameters.Add(new SQLiteParameter() { ParameterName = MKRulesBackup.GetColumnString(EKRulesBackup.UpdateTime), Value = model.UpdateTime });
#endregion ==========values==========

            // The command is only assembled here; the caller decides when and how it runs.
            return new ICommand
            {
                Connection = connection,
                SqlText = sqlText,
                Parameters = parameters.ToArray(),
            };
        }

        #endregion ========insert========
        #region ========update========
        
        /// <summary>
        /// Builds an UPDATE that sets only the fields whose Is* flag is true on the model.
        /// Backupuuid is never in the SET list; it only picks the row when no conditions are
        /// passed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ICommand GetUpdateCommand(DbConnection connection, MKRulesBackup model, List<SqlWhere> wheres)
        {
            MySqlString sqlText = new MySqlString(2048);
            // Records whether any assignment was written. Without one, the text would read "UPDATE
            // RulesBackup SET WHERE", which is not valid SQL.
            var isAppend = false;
            var parameters = new List<SQLiteParameter>();
            sqlText.Append("UPDATE RulesBackup SET");
            
            if (model.IsBackupName) { isAppend = true; sqlText.Append(" " + "["+MKRulesBackup.GetColumnString(EKRulesBackup.BackupName) + "]=@" + MKRulesBackup.GetColumnString(EKRulesBackup.BackupName) + ","); parameters.Add(new SQLiteParameter() { ParameterName = MKRulesBackup.GetColumnString(EKRulesBackup.BackupName), Value = model.BackupName }); }
            
            if (model.IsDescript) { isAppend = true; sqlText.Append(" " + "["+MKRulesBackup.GetColumnString(EKRulesBackup.Descript) + "]=@" + MKRulesBackup.GetColumnString(EKRulesBackup.Descript) + ","); parameters.Add(new SQLiteParameter() { ParameterName = MKRulesBackup.GetColumnString(EKRulesBackup.Descript), Value = model.Descript }); }
            
            if (model.Ispinyin) { isAppend = true; sqlText.Append(" " + "["+MKRulesBackup.GetColumnString(EKRulesBackup.pinyin) + "]=@" + MKRulesBackup.GetColumnString(EKRulesBackup.pinyin) + ","); parameters.Add(new SQLiteParameter() { ParameterName = MKRulesBackup.GetColumnString(EKRulesBackup.pinyin), Value = model.pinyin }); }
            
            if (model.IsBackupStatus) { isAppend = true; sqlText.Append(" " + "["+MKRulesBackup.GetColumnString(EKRulesBackup.BackupStatus) + "]=@" + MKRulesBackup.GetColumnString(EKRulesBackup.BackupStatus) + ","); parameters.Add(new SQLiteParameter() { ParameterName = MKRulesBackup.GetColumnString(EKRulesBackup.BackupStatus), Value = (int)model.BackupStatus }); }
            
            if (model.IsCreateTime) { isAppend = true; sqlText.Append(" " + "["+MKRulesBackup.GetColumnString(EKRulesBackup.CreateTime) + "]=@" + MKRulesBackup.GetColumnString(EKRulesBackup.CreateTime) + ","); parameters.Add(new SQLiteParameter() { ParameterName = MKRulesBackup.GetColumnString(EKRulesBackup.CreateTime), Value = model.CreateTime }); }
            
            if (model.IsUpdateTime) { isAppend = true; sqlText.Append(" " + "["+MKRulesBackup.GetColumnString(EKRulesBackup.UpdateTime) + "]=@" + MKRulesBackup.GetColumnString(EKRulesBackup.UpdateTime) + ","); parameters.Add(new SQLiteParameter() { ParameterName = MKRulesBackup.GetColumnString(EKRulesBackup.UpdateTime), Value = model.UpdateTime }); }
            
            // Removes the comma after the last assignment. For example, with only IsBackupName and
            // IsUpdateTime set, the text becomes UPDATE RulesBackup SET [n1]=@n1, [n2]=@n2, where
            // n1 and n2 are whatever GetColumnString returns for those two fields.
            sqlText.RemoveLast(",");
            sqlText.Append(" WHERE ");
            // The WHERE text appended just above is discarded on this path.
            if (!isAppend)
            {
                // When no field is flagged, the result has empty SqlText and no Parameters.
                // Callers must treat this as "nothing to update", not as a runnable statement.
                return new ICommand { Connection = connection, SqlText = "" };
            }
            // A null condition list falls back to matching the model's own Backupuuid. The leading
            // 1=1 lets that key condition begin with AND.
            if (wheres == null)
            {
                sqlText.Append(" 1=1 ");
                sqlText.Append(" AND ["+MKRulesBackup.GetColumnString(EKRulesBackup.Backupuuid) + "] = @" + MKRulesBackup.GetColumnString(EKRulesBackup.Backupuuid));
                parameters.Add(new SQLiteParameter() { ParameterName = EKRulesBackup.Backupuuid.ToString(), Value = model.Backupuuid });
            }
            else
            {
                // Any non-null list, even an empty one, replaces the Backupuuid default entirely.
                // The rows changed are then whatever GetWhere's conditions select.
                MySQLTools.GetWhere(wheres, ref sqlText, ref parameters);
            }

            return new ICommand
            {
                Connection = connection,
                SqlText = sqlText.ToString(),
                Parameters = parameters.ToArray(),
            };
        }

        #endregion ========update========
        #region ========delete========
        
        /// <summary>
        /// Builds a DELETE whose rows are chosen only by the conditions GetWhere writes after
        /// WHERE. Unlike GetUpdateCommand, there is no default key condition to fall back on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString sqlText = new MySqlString();
            var parameters = new List<SQLiteParameter>();
            sqlText.Append("DELETE FROM RulesBackup WHERE ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref parameters);

            return new ICommand
            {
                Connection = connection,
                SqlText = sqlText.ToString(),
                Parameters = parameters.ToArray(),
            };
        }

        #endregion ========delete========
        #region ========select========
        
        /// <summary>
        /// The column argument is pasted into the SELECT exactly as given, such as * or a
        /// comma-separated list, with no bracketing or checking. Callers must pass valid SQL there.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString sqlText = new MySqlString();
            var parameters = new List<SQLiteParameter>();
            sqlText.Append($"SELECT {column} FROM RulesBackup WHERE ");
            // Only the WHERE conditions become parameters. Group, sort and limit are appended as
            // text in that order after the conditions.
            MySQLTools.GetWhere(wheres, ref sqlText, ref parameters);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            return new ICommand
            {
                Connection = connection,
                SqlText = sqlText.ToString(),
                Parameters = parameters.ToArray(),
            };
        }

        /// <summary>
        /// Same query shape as the string overload, but the column list is built from enum values
        /// through MKRulesBackup.GetColumnString, each in brackets. Passing no values selects *.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKRulesBackup[] columns)
        {
            MySqlString sqlText = new MySqlString();
            var parameters = new List<SQLiteParameter>();
            sqlText.Append("SELECT ");
            if (columns == null || columns.Length==0)
            {
                sqlText.Append("*");
            }
            else
            {
                foreach (var item in columns)
                {
                    // Each column gets a trailing comma, and RemoveLast strips the final one after
                    // the loop.
                    sqlText.Append("[" +MKRulesBackup.GetColumnString( item) + "],");
                }
                sqlText.RemoveLast(",");
            }
            sqlText.Append(" FROM RulesBackup WHERE ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref parameters);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            return new ICommand
            {
                Connection = connection,
                SqlText = sqlText.ToString(),
                Parameters = parameters.ToArray(),
            };
        }

        /// <summary>
        /// Runs a SELECT built like GetSelectCommand and turns each returned row into a new
        /// MKRulesBackup. Only fields that were selected and are not NULL are set on it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<MKRulesBackup> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKRulesBackup[] columns)
        {
            MySqlString sqlText = new MySqlString();
            var parameters = new List<SQLiteParameter>();
            sqlText.Append("SELECT ");
            // Uses getColumnsStr, so the column names written here are the enum member names.
            getColumnsStr(columns, sqlText);
            sqlText.Append(" FROM RulesBackup WHERE ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref parameters);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            // Maps each field to whether it was selected, so the reader below only asks for
            // columns that are in the result set.
            Dictionary<EKRulesBackup, bool> DicBools = new Dictionary<EKRulesBackup, bool>();
            // Example: for columns {BackupName, CreateTime}, this line sets every entry false, and
            // the loop below turns those two true. For null or empty columns, every enum value is
            // set true, because the query used *.
            foreach (EKRulesBackup val in Enum.GetValues(typeof(EKRulesBackup))) DicBools[val] = ((columns == null) || (columns.Length == 0));
            if (columns != null)
            {
                // A column listed twice just sets the same entry true again.
                foreach (EKRulesBackup val in columns) DicBools[val] = true;
            }
            var list = new List<MKRulesBackup>();
            // The rows are read inside the callback handed to GetDataReader, which adds each
            // mapped model to list.
            GetDataReader(connection, new ICommand
            {
                Connection = connection,
                SqlText = sqlText.ToString(),
                Parameters = parameters.ToArray(),
            }, (reader) =>
            {
                // Every row yields its own model object, even when all of its selected columns are
                // NULL.
                while (reader.Read())
                {
                    var mod = new MKRulesBackup();
                    object value = null;
                    if (DicBools[EKRulesBackup.Backupuuid])
                    {
                        value= reader[MKRulesBackup.GetColumnString( EKRulesBackup.Backupuuid)];
                        // A NULL value skips the setter, so the field keeps whatever a new
                        // MKRulesBackup holds by default.
                        if (value != DBNull.Value) mod.SetBackupuuid((string)value);
                    }
                    if (DicBools[EKRulesBackup.BackupName])
                    {
                        value= reader[MKRulesBackup.GetColumnString( EKRulesBackup.BackupName)];
                        if (value != DBNull.Value) mod.SetBackupName((string)value);
                    }
                    if (DicBools[EKRulesBackup.Descript])
                    {
                        value= reader[MKRulesBackup.GetColumnString( EKRulesBackup.Descript)];
                        if (value != DBNull.Value) mod.SetDescript((string)value);
                    }
                    if (DicBools[EKRulesBackup.pinyin])
                    {
                        value= reader[MKRulesBackup.GetColumnString( EKRulesBackup.pinyin)];
                        if (value != DBNull.Value) mod.Setpinyin((string)value);
                    }
                    if (DicBools[EKRulesBackup.BackupStatus])
                    {
                        value= reader[MKRulesBackup.GetColumnString( EKRulesBackup.BackupStatus)];
                        // Converts the stored integer back to EBackupStatus, the reverse of the
                        // (int) conversion in the insert and update builders.
                        if (value != DBNull.Value) mod.SetBackupStatus((EBackupStatus)value);
                    }
                    if (DicBools[EKRulesBackup.CreateTime])
                    {
                        value= reader[MKRulesBackup.GetColumnString( EKRulesBackup.CreateTime)];
                        // The value is cast straight to DateTime, so the reader must return the
                        // column as a DateTime object.
                        if (value != DBNull.Value) mod.SetCreateTime((DateTime)value);
                    }
                    if (DicBools[EKRulesBackup.UpdateTime])
                    {
                        value= reader[MKRulesBackup.GetColumnString( EKRulesBackup.UpdateTime)];
                        if (value != DBNull.Value) mod.SetUpdateTime((DateTime)value);
                    }
                    list.Add(mod);
                }
            });

            // Holds one entry per row read, and is empty when no row matched.
            return list;
        }
		
		/// <summary>
		/// Places sarchvalue verbatim as the select expression. For example, COUNT(*) counts the
		/// rows matching wheres. The value comes back from the inherited ExecuteScalar overload
		/// that takes an ICommand.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            MySqlString sqlText = new MySqlString();
            var parameters = new List<SQLiteParameter>();
            sqlText.Append("SELECT ");
            // The text is not bracketed or checked, so it may be any SQL expression valid after
            // SELECT.
            sqlText.Append(sarchvalue);
            sqlText.Append(" FROM RulesBackup WHERE ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref parameters);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            return  ExecuteScalar(connection, new ICommand
            {
                Connection = connection,
                SqlText = sqlText.ToString(),
                Parameters = parameters.ToArray(),
            });
        }

        #endregion ========select========

        /// <summary>
        /// The view a backup's rules are written into (GetInsertCommandDetails): the backup id, update and
        /// create time, then the rule table's columns; its insert trigger keeps each row in RulesBackupDetail
        /// with the keyword's names.
        /// </summary>
        public string RelationName
        {
            get { return "RulesBackupRelation"; }
        }

        /// <summary>
        /// The columns read from the backed-up rules.
        /// </summary>
        public string GetRelationGroupColumn()
        {
            // Returning * means every column of the detail table is read.
            return "*";
        }

        /// <summary>
        /// The table the backed-up rules are read from.
        /// </summary>
        public string GetRelationGroupName()
        {
            // The name comes from a static member of MKRulesBackupBase rather than a literal in
            // this class.
            return MKRulesBackupBase.GKRulesBackupDetailNmae;
        }
    }
}
