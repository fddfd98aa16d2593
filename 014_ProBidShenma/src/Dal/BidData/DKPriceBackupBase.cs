using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;
using Pro.BidSqlite;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidShenma.BidManager.Enum;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// Builds the SQL commands of the KPriceBackup table (关键词出价备份) and reads its rows; running them is left to the caller.
    /// </summary>
    public class DKPriceBackupBase : DBSqliteManager
    {
        public virtual ICommand GetInsertCommand(DbConnection connection, MKPriceBackup model)
        {
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            StringBuilder names = new StringBuilder(), values = new StringBuilder();
            names.Append("[" + MKPriceBackup.GetColumnString(EKPriceBackup.Backupuuid) + "],"); values.Append("@" + MKPriceBackup.GetColumnString(EKPriceBackup.Backupuuid) + ","); plist.Add(new SQLiteParameter(MKPriceBackup.GetColumnString(EKPriceBackup.Backupuuid), model.Backupuuid));
            names.Append("[" + MKPriceBackup.GetColumnString(EKPriceBackup.BackupName) + "],"); values.Append("@" + MKPriceBackup.GetColumnString(EKPriceBackup.BackupName) + ","); plist.Add(new SQLiteParameter(MKPriceBackup.GetColumnString(EKPriceBackup.BackupName), model.BackupName));
            names.Append("[" + MKPriceBackup.GetColumnString(EKPriceBackup.Descript) + "],"); values.Append("@" + MKPriceBackup.GetColumnString(EKPriceBackup.Descript) + ","); plist.Add(new SQLiteParameter(MKPriceBackup.GetColumnString(EKPriceBackup.Descript), model.Descript));
            names.Append("[" + MKPriceBackup.GetColumnString(EKPriceBackup.Pinyin) + "],"); values.Append("@" + MKPriceBackup.GetColumnString(EKPriceBackup.Pinyin) + ","); plist.Add(new SQLiteParameter(MKPriceBackup.GetColumnString(EKPriceBackup.Pinyin), model.Pinyin));
            names.Append("[" + MKPriceBackup.GetColumnString(EKPriceBackup.BackupStatus) + "],"); values.Append("@" + MKPriceBackup.GetColumnString(EKPriceBackup.BackupStatus) + ","); plist.Add(new SQLiteParameter(MKPriceBackup.GetColumnString(EKPriceBackup.BackupStatus), (int)model.BackupStatus));
            names.Append("[" + MKPriceBackup.GetColumnString(EKPriceBackup.CreateTime) + "],"); values.Append("@" + MKPriceBackup.GetColumnString(EKPriceBackup.CreateTime) + ","); plist.Add(new SQLiteParameter(MKPriceBackup.GetColumnString(EKPriceBackup.CreateTime), model.CreateTime));
            names.Append("[" + MKPriceBackup.GetColumnString(EKPriceBackup.UpdateTime) + "],"); values.Append("@" + MKPriceBackup.GetColumnString(EKPriceBackup.UpdateTime) + ","); plist.Add(new SQLiteParameter(MKPriceBackup.GetColumnString(EKPriceBackup.UpdateTime), model.UpdateTime));
            string sql = "Insert Into [" + MKPriceBackup.TableName + "](" + names.ToString().TrimEnd(',') + ") Values(" + values.ToString().TrimEnd(',') + ");";
            return new ICommand() { Connection = connection, SqlText = sql, Parameters = plist.ToArray() };
        }

        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MKPriceBackup> models, EInsertPattern pattern = EInsertPattern.Insert)
        {
            // One statement carries the whole batch; the rows' values go in as one parameter (see JsonRows).
            List<object[]> rows = new List<object[]>();
            StringBuilder sb = new StringBuilder();
            sb.Append(MySQLTools.GetInsertPatternStr(pattern) + " INTO [" + MKPriceBackup.TableName + "] (");
            sb.Append("[" + MKPriceBackup.GetColumnString(EKPriceBackup.Backupuuid) + "]" + "," + "[" + MKPriceBackup.GetColumnString(EKPriceBackup.BackupName) + "]" + "," + "[" + MKPriceBackup.GetColumnString(EKPriceBackup.Descript) + "]" + "," + "[" + MKPriceBackup.GetColumnString(EKPriceBackup.Pinyin) + "]" + "," + "[" + MKPriceBackup.GetColumnString(EKPriceBackup.BackupStatus) + "]" + "," + "[" + MKPriceBackup.GetColumnString(EKPriceBackup.CreateTime) + "]" + "," + "[" + MKPriceBackup.GetColumnString(EKPriceBackup.UpdateTime) + "]");
            sb.Append(")" + JsonRows.Select(7));
            foreach (MKPriceBackup model in models)
            {
                rows.Add(new object[] { model.Backupuuid, model.BackupName, model.Descript, model.Pinyin, model.BackupStatus, model.CreateTime, model.UpdateTime });
            }
            return new ICommand() { Connection = connection, SqlText = sb.ToString(), Parameters = new SQLiteParameter[] { JsonRows.Parameter(rows) } };
        }

        public virtual ICommand GetUpdateCommand(DbConnection connection, MKPriceBackup model, List<SqlWhere> wheres)
        {
            MySqlString commandText = new MySqlString(2048);
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            bool isok = false;
            commandText.Append("Update [" + MKPriceBackup.TableName + "] set ");
            // Only the columns whose flag is set on the model are written.
            if (model.IsBackupName)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackup.GetColumnString(EKPriceBackup.BackupName) + "]=@" + MKPriceBackup.GetColumnString(EKPriceBackup.BackupName) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackup.GetColumnString(EKPriceBackup.BackupName), model.BackupName));
            }
            if (model.IsDescript)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackup.GetColumnString(EKPriceBackup.Descript) + "]=@" + MKPriceBackup.GetColumnString(EKPriceBackup.Descript) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackup.GetColumnString(EKPriceBackup.Descript), model.Descript));
            }
            if (model.IsPinyin)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackup.GetColumnString(EKPriceBackup.Pinyin) + "]=@" + MKPriceBackup.GetColumnString(EKPriceBackup.Pinyin) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackup.GetColumnString(EKPriceBackup.Pinyin), model.Pinyin));
            }
            if (model.IsBackupStatus)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackup.GetColumnString(EKPriceBackup.BackupStatus) + "]=@" + MKPriceBackup.GetColumnString(EKPriceBackup.BackupStatus) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackup.GetColumnString(EKPriceBackup.BackupStatus), (int)model.BackupStatus));
            }
            if (model.IsCreateTime)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackup.GetColumnString(EKPriceBackup.CreateTime) + "]=@" + MKPriceBackup.GetColumnString(EKPriceBackup.CreateTime) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackup.GetColumnString(EKPriceBackup.CreateTime), model.CreateTime));
            }
            if (model.IsUpdateTime)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackup.GetColumnString(EKPriceBackup.UpdateTime) + "]=@" + MKPriceBackup.GetColumnString(EKPriceBackup.UpdateTime) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackup.GetColumnString(EKPriceBackup.UpdateTime), model.UpdateTime));
            }
            if (!isok) return new ICommand() { Connection = connection, SqlText = "Update [" + MKPriceBackup.TableName + "] set rowid=rowid where 1>2;" };
            commandText.RemoveLast(",");
            if (wheres == null)
            {
                // With no condition the row is matched by its own key.
                commandText.Append(" where [" + MKPriceBackup.GetColumnString(EKPriceBackup.Backupuuid) + "]=@key_" + MKPriceBackup.GetColumnString(EKPriceBackup.Backupuuid));
                plist.Add(new SQLiteParameter("key_" + MKPriceBackup.GetColumnString(EKPriceBackup.Backupuuid), model.Backupuuid));
            }
            else MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Delete From [" + MKPriceBackup.TableName + "]");
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Select " + column + " from [" + MKPriceBackup.TableName + "]");
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            commandText.Append(MySQLTools.GroupToString(group)); commandText.Append(MySQLTools.SortToString(sorts));
            commandText.Append(MySQLTools.LimitToString(limit));
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public List<MKPriceBackup> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKPriceBackup[] columns)
        {
            StringBuilder names = new StringBuilder();
            // No column list selects every column.
            bool all = columns == null || columns.Length == 0;
            if (all) names.Append("*");
            else { foreach (EKPriceBackup c in columns) names.Append("[" + MKPriceBackup.GetColumnString(c) + "],"); names.Length--; }
            HashSet<EKPriceBackup> read = new HashSet<EKPriceBackup>(all ? (EKPriceBackup[])System.Enum.GetValues(typeof(EKPriceBackup)) : columns);
            List<MKPriceBackup> list = new List<MKPriceBackup>();
            GetDataReader(connection, GetSelectCommand(connection, wheres, sorts, group, limit, names.ToString()), delegate (DbDataReader reader)
            {
                while (reader.Read())
                {
                    MKPriceBackup model = new MKPriceBackup();
                    object o;
                    if (read.Contains(EKPriceBackup.Backupuuid) && (o = reader[MKPriceBackup.GetColumnString(EKPriceBackup.Backupuuid)]) != DBNull.Value) model.SetBackupuuid(Convert.ToString(o));
                    if (read.Contains(EKPriceBackup.BackupName) && (o = reader[MKPriceBackup.GetColumnString(EKPriceBackup.BackupName)]) != DBNull.Value) model.SetBackupName(Convert.ToString(o));
                    if (read.Contains(EKPriceBackup.Descript) && (o = reader[MKPriceBackup.GetColumnString(EKPriceBackup.Descript)]) != DBNull.Value) model.SetDescript(Convert.ToString(o));
                    if (read.Contains(EKPriceBackup.Pinyin) && (o = reader[MKPriceBackup.GetColumnString(EKPriceBackup.Pinyin)]) != DBNull.Value) model.SetPinyin(Convert.ToString(o));
                    if (read.Contains(EKPriceBackup.BackupStatus) && (o = reader[MKPriceBackup.GetColumnString(EKPriceBackup.BackupStatus)]) != DBNull.Value) model.SetBackupStatus((EBackupStatus)Convert.ToInt32(o));
                    if (read.Contains(EKPriceBackup.CreateTime) && (o = reader[MKPriceBackup.GetColumnString(EKPriceBackup.CreateTime)]) != DBNull.Value) model.SetCreateTime(Convert.ToDateTime(o));
                    if (read.Contains(EKPriceBackup.UpdateTime) && (o = reader[MKPriceBackup.GetColumnString(EKPriceBackup.UpdateTime)]) != DBNull.Value) model.SetUpdateTime(Convert.ToDateTime(o));
                    list.Add(model);
                }
            });
            return list;
        }

        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            return base.ExecuteScalar(connection, GetSelectCommand(connection, wheres, sorts, group, limit, searchvalue));
        }
    }
}
