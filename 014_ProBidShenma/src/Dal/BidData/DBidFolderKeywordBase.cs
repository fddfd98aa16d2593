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
    /// Builds the SQL commands of the BidFolderKeyword table (竞价文件夹中的关键词) and reads its rows; running them is left to the caller.
    /// </summary>
    public class DBidFolderKeywordBase : DBSqliteManager
    {
        public virtual ICommand GetInsertCommand(DbConnection connection, MBidFolderKeyword model)
        {
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            StringBuilder names = new StringBuilder(), values = new StringBuilder();
            names.Append("[" + MBidFolderKeyword.GetColumnString(EBidFolderKeyword.Folderuuid) + "],"); values.Append("@" + MBidFolderKeyword.GetColumnString(EBidFolderKeyword.Folderuuid) + ","); plist.Add(new SQLiteParameter(MBidFolderKeyword.GetColumnString(EBidFolderKeyword.Folderuuid), model.Folderuuid));
            names.Append("[" + MBidFolderKeyword.GetColumnString(EBidFolderKeyword.KeywordID) + "],"); values.Append("@" + MBidFolderKeyword.GetColumnString(EBidFolderKeyword.KeywordID) + ","); plist.Add(new SQLiteParameter(MBidFolderKeyword.GetColumnString(EBidFolderKeyword.KeywordID), model.KeywordID));
            string sql = "Insert Into [" + MBidFolderKeyword.TableName + "](" + names.ToString().TrimEnd(',') + ") Values(" + values.ToString().TrimEnd(',') + ");";
            return new ICommand() { Connection = connection, SqlText = sql, Parameters = plist.ToArray() };
        }

        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MBidFolderKeyword> models, EInsertPattern pattern = EInsertPattern.Insert)
        {
            // One statement carries the whole batch; the rows' values go in as one parameter (see JsonRows).
            List<object[]> rows = new List<object[]>();
            StringBuilder sb = new StringBuilder();
            sb.Append(MySQLTools.GetInsertPatternStr(pattern) + " INTO [" + MBidFolderKeyword.TableName + "] (");
            sb.Append("[" + MBidFolderKeyword.GetColumnString(EBidFolderKeyword.Folderuuid) + "]" + "," + "[" + MBidFolderKeyword.GetColumnString(EBidFolderKeyword.KeywordID) + "]");
            sb.Append(")" + JsonRows.Select(2));
            foreach (MBidFolderKeyword model in models)
            {
                rows.Add(new object[] { model.Folderuuid, model.KeywordID });
            }
            return new ICommand() { Connection = connection, SqlText = sb.ToString(), Parameters = new SQLiteParameter[] { JsonRows.Parameter(rows) } };
        }

        public virtual ICommand GetUpdateCommand(DbConnection connection, MBidFolderKeyword model, List<SqlWhere> wheres)
        {
            MySqlString commandText = new MySqlString(2048);
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            bool isok = false;
            commandText.Append("Update [" + MBidFolderKeyword.TableName + "] set ");
            // Only the columns whose flag is set on the model are written.
            if (model.IsFolderuuid)
            {
                isok = true;
                commandText.Append("[" + MBidFolderKeyword.GetColumnString(EBidFolderKeyword.Folderuuid) + "]=@" + MBidFolderKeyword.GetColumnString(EBidFolderKeyword.Folderuuid) + ",");
                plist.Add(new SQLiteParameter(MBidFolderKeyword.GetColumnString(EBidFolderKeyword.Folderuuid), model.Folderuuid));
            }
            if (!isok) return new ICommand() { Connection = connection, SqlText = "Update [" + MBidFolderKeyword.TableName + "] set rowid=rowid where 1>2;" };
            commandText.RemoveLast(",");
            if (wheres == null)
            {
                // With no condition the row is matched by its own key.
                commandText.Append(" where [" + MBidFolderKeyword.GetColumnString(EBidFolderKeyword.KeywordID) + "]=@key_" + MBidFolderKeyword.GetColumnString(EBidFolderKeyword.KeywordID));
                plist.Add(new SQLiteParameter("key_" + MBidFolderKeyword.GetColumnString(EBidFolderKeyword.KeywordID), model.KeywordID));
            }
            else MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Delete From [" + MBidFolderKeyword.TableName + "]");
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Select " + column + " from [" + MBidFolderKeyword.TableName + "]");
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            commandText.Append(MySQLTools.GroupToString(group)); commandText.Append(MySQLTools.SortToString(sorts));
            commandText.Append(MySQLTools.LimitToString(limit));
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public List<MBidFolderKeyword> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EBidFolderKeyword[] columns)
        {
            StringBuilder names = new StringBuilder();
            // No column list selects every column.
            bool all = columns == null || columns.Length == 0;
            if (all) names.Append("*");
            else { foreach (EBidFolderKeyword c in columns) names.Append("[" + MBidFolderKeyword.GetColumnString(c) + "],"); names.Length--; }
            HashSet<EBidFolderKeyword> read = new HashSet<EBidFolderKeyword>(all ? (EBidFolderKeyword[])System.Enum.GetValues(typeof(EBidFolderKeyword)) : columns);
            List<MBidFolderKeyword> list = new List<MBidFolderKeyword>();
            GetDataReader(connection, GetSelectCommand(connection, wheres, sorts, group, limit, names.ToString()), delegate (DbDataReader reader)
            {
                while (reader.Read())
                {
                    MBidFolderKeyword model = new MBidFolderKeyword();
                    object o;
                    if (read.Contains(EBidFolderKeyword.Folderuuid) && (o = reader[MBidFolderKeyword.GetColumnString(EBidFolderKeyword.Folderuuid)]) != DBNull.Value) model.SetFolderuuid(Convert.ToString(o));
                    if (read.Contains(EBidFolderKeyword.KeywordID) && (o = reader[MBidFolderKeyword.GetColumnString(EBidFolderKeyword.KeywordID)]) != DBNull.Value) model.SetKeywordID(Convert.ToInt64(o));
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
