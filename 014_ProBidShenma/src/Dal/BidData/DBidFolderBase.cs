using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;
using Pro.BidSqlite;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// Builds the SQL commands of the BidFolder table (竞价文件夹) and reads its rows; running them is left to the caller.
    /// </summary>
    public class DBidFolderBase : DBSqliteManager
    {
        public virtual ICommand GetInsertCommand(DbConnection connection, MBidFolder model)
        {
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            StringBuilder names = new StringBuilder(), values = new StringBuilder();
            names.Append("[" + MBidFolder.GetColumnString(EBidFolder.Folderuuid) + "],"); values.Append("@" + MBidFolder.GetColumnString(EBidFolder.Folderuuid) + ","); plist.Add(new SQLiteParameter(MBidFolder.GetColumnString(EBidFolder.Folderuuid), model.Folderuuid));
            names.Append("[" + MBidFolder.GetColumnString(EBidFolder.FolderType) + "],"); values.Append("@" + MBidFolder.GetColumnString(EBidFolder.FolderType) + ","); plist.Add(new SQLiteParameter(MBidFolder.GetColumnString(EBidFolder.FolderType), model.FolderType));
            names.Append("[" + MBidFolder.GetColumnString(EBidFolder.Serverid) + "],"); values.Append("@" + MBidFolder.GetColumnString(EBidFolder.Serverid) + ","); plist.Add(new SQLiteParameter(MBidFolder.GetColumnString(EBidFolder.Serverid), model.Serverid));
            names.Append("[" + MBidFolder.GetColumnString(EBidFolder.Name) + "],"); values.Append("@" + MBidFolder.GetColumnString(EBidFolder.Name) + ","); plist.Add(new SQLiteParameter(MBidFolder.GetColumnString(EBidFolder.Name), model.Name));
            names.Append("[" + MBidFolder.GetColumnString(EBidFolder.Pause) + "],"); values.Append("@" + MBidFolder.GetColumnString(EBidFolder.Pause) + ","); plist.Add(new SQLiteParameter(MBidFolder.GetColumnString(EBidFolder.Pause), model.Pause));
            names.Append("[" + MBidFolder.GetColumnString(EBidFolder.BiddingRules) + "],"); values.Append("@" + MBidFolder.GetColumnString(EBidFolder.BiddingRules) + ","); plist.Add(new SQLiteParameter(MBidFolder.GetColumnString(EBidFolder.BiddingRules), model.BiddingRules));
            names.Append("[" + MBidFolder.GetColumnString(EBidFolder.Pinyin) + "],"); values.Append("@" + MBidFolder.GetColumnString(EBidFolder.Pinyin) + ","); plist.Add(new SQLiteParameter(MBidFolder.GetColumnString(EBidFolder.Pinyin), model.Pinyin));
            names.Append("[" + MBidFolder.GetColumnString(EBidFolder.CreateTime) + "],"); values.Append("@" + MBidFolder.GetColumnString(EBidFolder.CreateTime) + ","); plist.Add(new SQLiteParameter(MBidFolder.GetColumnString(EBidFolder.CreateTime), model.CreateTime));
            names.Append("[" + MBidFolder.GetColumnString(EBidFolder.UpdateTime) + "],"); values.Append("@" + MBidFolder.GetColumnString(EBidFolder.UpdateTime) + ","); plist.Add(new SQLiteParameter(MBidFolder.GetColumnString(EBidFolder.UpdateTime), model.UpdateTime));
            string sql = "Insert Into [" + MBidFolder.TableName + "](" + names.ToString().TrimEnd(',') + ") Values(" + values.ToString().TrimEnd(',') + ");";
            return new ICommand() { Connection = connection, SqlText = sql, Parameters = plist.ToArray() };
        }

        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MBidFolder> models, EInsertPattern pattern = EInsertPattern.Insert)
        {
            // One statement carries the whole batch; the rows' values go in as one parameter (see JsonRows).
            List<object[]> rows = new List<object[]>();
            StringBuilder sb = new StringBuilder();
            sb.Append(MySQLTools.GetInsertPatternStr(pattern) + " INTO [" + MBidFolder.TableName + "] (");
            sb.Append("[" + MBidFolder.GetColumnString(EBidFolder.Folderuuid) + "]" + "," + "[" + MBidFolder.GetColumnString(EBidFolder.FolderType) + "]" + "," + "[" + MBidFolder.GetColumnString(EBidFolder.Serverid) + "]" + "," + "[" + MBidFolder.GetColumnString(EBidFolder.Name) + "]" + "," + "[" + MBidFolder.GetColumnString(EBidFolder.Pause) + "]" + "," + "[" + MBidFolder.GetColumnString(EBidFolder.BiddingRules) + "]" + "," + "[" + MBidFolder.GetColumnString(EBidFolder.Pinyin) + "]" + "," + "[" + MBidFolder.GetColumnString(EBidFolder.CreateTime) + "]" + "," + "[" + MBidFolder.GetColumnString(EBidFolder.UpdateTime) + "]");
            sb.Append(")" + JsonRows.Select(9));
            foreach (MBidFolder model in models)
            {
                rows.Add(new object[] { model.Folderuuid, model.FolderType, model.Serverid, model.Name, model.Pause, model.BiddingRules, model.Pinyin, model.CreateTime, model.UpdateTime });
            }
            return new ICommand() { Connection = connection, SqlText = sb.ToString(), Parameters = new SQLiteParameter[] { JsonRows.Parameter(rows) } };
        }

        public virtual ICommand GetUpdateCommand(DbConnection connection, MBidFolder model, List<SqlWhere> wheres)
        {
            MySqlString commandText = new MySqlString(2048);
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            bool isok = false;
            commandText.Append("Update [" + MBidFolder.TableName + "] set ");
            // Only the columns whose flag is set on the model are written.
            if (model.IsFolderType)
            {
                isok = true;
                commandText.Append("[" + MBidFolder.GetColumnString(EBidFolder.FolderType) + "]=@" + MBidFolder.GetColumnString(EBidFolder.FolderType) + ",");
                plist.Add(new SQLiteParameter(MBidFolder.GetColumnString(EBidFolder.FolderType), model.FolderType));
            }
            if (model.IsServerid)
            {
                isok = true;
                commandText.Append("[" + MBidFolder.GetColumnString(EBidFolder.Serverid) + "]=@" + MBidFolder.GetColumnString(EBidFolder.Serverid) + ",");
                plist.Add(new SQLiteParameter(MBidFolder.GetColumnString(EBidFolder.Serverid), model.Serverid));
            }
            if (model.IsName)
            {
                isok = true;
                commandText.Append("[" + MBidFolder.GetColumnString(EBidFolder.Name) + "]=@" + MBidFolder.GetColumnString(EBidFolder.Name) + ",");
                plist.Add(new SQLiteParameter(MBidFolder.GetColumnString(EBidFolder.Name), model.Name));
            }
            if (model.IsPause)
            {
                isok = true;
                commandText.Append("[" + MBidFolder.GetColumnString(EBidFolder.Pause) + "]=@" + MBidFolder.GetColumnString(EBidFolder.Pause) + ",");
                plist.Add(new SQLiteParameter(MBidFolder.GetColumnString(EBidFolder.Pause), model.Pause));
            }
            if (model.IsBiddingRules)
            {
                isok = true;
                commandText.Append("[" + MBidFolder.GetColumnString(EBidFolder.BiddingRules) + "]=@" + MBidFolder.GetColumnString(EBidFolder.BiddingRules) + ",");
                plist.Add(new SQLiteParameter(MBidFolder.GetColumnString(EBidFolder.BiddingRules), model.BiddingRules));
            }
            if (model.IsPinyin)
            {
                isok = true;
                commandText.Append("[" + MBidFolder.GetColumnString(EBidFolder.Pinyin) + "]=@" + MBidFolder.GetColumnString(EBidFolder.Pinyin) + ",");
                plist.Add(new SQLiteParameter(MBidFolder.GetColumnString(EBidFolder.Pinyin), model.Pinyin));
            }
            if (model.IsCreateTime)
            {
                isok = true;
                commandText.Append("[" + MBidFolder.GetColumnString(EBidFolder.CreateTime) + "]=@" + MBidFolder.GetColumnString(EBidFolder.CreateTime) + ",");
                plist.Add(new SQLiteParameter(MBidFolder.GetColumnString(EBidFolder.CreateTime), model.CreateTime));
            }
            if (model.IsUpdateTime)
            {
                isok = true;
                commandText.Append("[" + MBidFolder.GetColumnString(EBidFolder.UpdateTime) + "]=@" + MBidFolder.GetColumnString(EBidFolder.UpdateTime) + ",");
                plist.Add(new SQLiteParameter(MBidFolder.GetColumnString(EBidFolder.UpdateTime), model.UpdateTime));
            }
            if (!isok) return new ICommand() { Connection = connection, SqlText = "Update [" + MBidFolder.TableName + "] set rowid=rowid where 1>2;" };
            commandText.RemoveLast(",");
            if (wheres == null)
            {
                // With no condition the row is matched by its own key.
                commandText.Append(" where [" + MBidFolder.GetColumnString(EBidFolder.Folderuuid) + "]=@key_" + MBidFolder.GetColumnString(EBidFolder.Folderuuid));
                plist.Add(new SQLiteParameter("key_" + MBidFolder.GetColumnString(EBidFolder.Folderuuid), model.Folderuuid));
            }
            else MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Delete From [" + MBidFolder.TableName + "]");
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Select " + column + " from [" + MBidFolder.TableName + "]");
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            commandText.Append(MySQLTools.GroupToString(group)); commandText.Append(MySQLTools.SortToString(sorts));
            commandText.Append(MySQLTools.LimitToString(limit));
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public List<MBidFolder> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EBidFolder[] columns)
        {
            StringBuilder names = new StringBuilder();
            // No column list selects every column.
            bool all = columns == null || columns.Length == 0;
            if (all) names.Append("*");
            else { foreach (EBidFolder c in columns) names.Append("[" + MBidFolder.GetColumnString(c) + "],"); names.Length--; }
            HashSet<EBidFolder> read = new HashSet<EBidFolder>(all ? (EBidFolder[])System.Enum.GetValues(typeof(EBidFolder)) : columns);
            List<MBidFolder> list = new List<MBidFolder>();
            GetDataReader(connection, GetSelectCommand(connection, wheres, sorts, group, limit, names.ToString()), delegate (DbDataReader reader)
            {
                while (reader.Read())
                {
                    MBidFolder model = new MBidFolder();
                    object o;
                    if (read.Contains(EBidFolder.Folderuuid) && (o = reader[MBidFolder.GetColumnString(EBidFolder.Folderuuid)]) != DBNull.Value) model.SetFolderuuid(Convert.ToString(o));
                    if (read.Contains(EBidFolder.FolderType) && (o = reader[MBidFolder.GetColumnString(EBidFolder.FolderType)]) != DBNull.Value) model.SetFolderType(Convert.ToInt32(o));
                    if (read.Contains(EBidFolder.Serverid) && (o = reader[MBidFolder.GetColumnString(EBidFolder.Serverid)]) != DBNull.Value) model.SetServerid(Convert.ToInt64(o));
                    if (read.Contains(EBidFolder.Name) && (o = reader[MBidFolder.GetColumnString(EBidFolder.Name)]) != DBNull.Value) model.SetName(Convert.ToString(o));
                    if (read.Contains(EBidFolder.Pause) && (o = reader[MBidFolder.GetColumnString(EBidFolder.Pause)]) != DBNull.Value) model.SetPause(Convert.ToInt32(o));
                    if (read.Contains(EBidFolder.BiddingRules) && (o = reader[MBidFolder.GetColumnString(EBidFolder.BiddingRules)]) != DBNull.Value) model.SetBiddingRules(Convert.ToString(o));
                    if (read.Contains(EBidFolder.Pinyin) && (o = reader[MBidFolder.GetColumnString(EBidFolder.Pinyin)]) != DBNull.Value) model.SetPinyin(Convert.ToString(o));
                    if (read.Contains(EBidFolder.CreateTime) && (o = reader[MBidFolder.GetColumnString(EBidFolder.CreateTime)]) != DBNull.Value) model.SetCreateTime(Convert.ToDateTime(o));
                    if (read.Contains(EBidFolder.UpdateTime) && (o = reader[MBidFolder.GetColumnString(EBidFolder.UpdateTime)]) != DBNull.Value) model.SetUpdateTime(Convert.ToDateTime(o));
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
