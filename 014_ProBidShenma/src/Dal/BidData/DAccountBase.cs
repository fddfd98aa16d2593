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
    /// Builds the SQL commands of the Account table (推广账户) and reads its rows; running them is left to the caller.
    /// </summary>
    public class DAccountBase : DBSqliteManager
    {
        public virtual ICommand GetInsertCommand(DbConnection connection, MAccount model)
        {
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            StringBuilder names = new StringBuilder(), values = new StringBuilder();
            names.Append("[" + MAccount.GetColumnString(EAccount.AccountID) + "],"); values.Append("@" + MAccount.GetColumnString(EAccount.AccountID) + ","); plist.Add(new SQLiteParameter(MAccount.GetColumnString(EAccount.AccountID), model.AccountID));
            names.Append("[" + MAccount.GetColumnString(EAccount.AccountName) + "],"); values.Append("@" + MAccount.GetColumnString(EAccount.AccountName) + ","); plist.Add(new SQLiteParameter(MAccount.GetColumnString(EAccount.AccountName), model.AccountName));
            names.Append("[" + MAccount.GetColumnString(EAccount.Balance) + "],"); values.Append("@" + MAccount.GetColumnString(EAccount.Balance) + ","); plist.Add(new SQLiteParameter(MAccount.GetColumnString(EAccount.Balance), model.Balance));
            names.Append("[" + MAccount.GetColumnString(EAccount.Budget) + "],"); values.Append("@" + MAccount.GetColumnString(EAccount.Budget) + ","); plist.Add(new SQLiteParameter(MAccount.GetColumnString(EAccount.Budget), model.Budget));
            names.Append("[" + MAccount.GetColumnString(EAccount.Regions) + "],"); values.Append("@" + MAccount.GetColumnString(EAccount.Regions) + ","); plist.Add(new SQLiteParameter(MAccount.GetColumnString(EAccount.Regions), model.Regions));
            names.Append("[" + MAccount.GetColumnString(EAccount.ExcludeIps) + "],"); values.Append("@" + MAccount.GetColumnString(EAccount.ExcludeIps) + ","); plist.Add(new SQLiteParameter(MAccount.GetColumnString(EAccount.ExcludeIps), model.ExcludeIps));
            names.Append("[" + MAccount.GetColumnString(EAccount.domains) + "],"); values.Append("@" + MAccount.GetColumnString(EAccount.domains) + ","); plist.Add(new SQLiteParameter(MAccount.GetColumnString(EAccount.domains), model.domains));
            names.Append("[" + MAccount.GetColumnString(EAccount.UpdateTime) + "],"); values.Append("@" + MAccount.GetColumnString(EAccount.UpdateTime) + ","); plist.Add(new SQLiteParameter(MAccount.GetColumnString(EAccount.UpdateTime), model.UpdateTime));
            names.Append("[" + MAccount.GetColumnString(EAccount.CreateTime) + "],"); values.Append("@" + MAccount.GetColumnString(EAccount.CreateTime) + ","); plist.Add(new SQLiteParameter(MAccount.GetColumnString(EAccount.CreateTime), model.CreateTime));
            string sql = "Insert Into [" + MAccount.TableName + "](" + names.ToString().TrimEnd(',') + ") Values(" + values.ToString().TrimEnd(',') + ");";
            return new ICommand() { Connection = connection, SqlText = sql, Parameters = plist.ToArray() };
        }

        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MAccount> models, EInsertPattern pattern = EInsertPattern.Insert)
        {
            // One statement carries the whole batch; the rows' values go in as one parameter (see JsonRows).
            List<object[]> rows = new List<object[]>();
            StringBuilder sb = new StringBuilder();
            sb.Append(MySQLTools.GetInsertPatternStr(pattern) + " INTO [" + MAccount.TableName + "] (");
            sb.Append("[" + MAccount.GetColumnString(EAccount.AccountID) + "]" + "," + "[" + MAccount.GetColumnString(EAccount.AccountName) + "]" + "," + "[" + MAccount.GetColumnString(EAccount.Balance) + "]" + "," + "[" + MAccount.GetColumnString(EAccount.Budget) + "]" + "," + "[" + MAccount.GetColumnString(EAccount.Regions) + "]" + "," + "[" + MAccount.GetColumnString(EAccount.ExcludeIps) + "]" + "," + "[" + MAccount.GetColumnString(EAccount.domains) + "]" + "," + "[" + MAccount.GetColumnString(EAccount.UpdateTime) + "]" + "," + "[" + MAccount.GetColumnString(EAccount.CreateTime) + "]");
            sb.Append(")" + JsonRows.Select(9));
            foreach (MAccount model in models)
            {
                rows.Add(new object[] { model.AccountID, model.AccountName, model.Balance, model.Budget, model.Regions, model.ExcludeIps, model.domains, model.UpdateTime, model.CreateTime });
            }
            return new ICommand() { Connection = connection, SqlText = sb.ToString(), Parameters = new SQLiteParameter[] { JsonRows.Parameter(rows) } };
        }

        public virtual ICommand GetUpdateCommand(DbConnection connection, MAccount model, List<SqlWhere> wheres)
        {
            MySqlString commandText = new MySqlString(2048);
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            bool isok = false;
            commandText.Append("Update [" + MAccount.TableName + "] set ");
            // Only the columns whose flag is set on the model are written.
            if (model.IsAccountName)
            {
                isok = true;
                commandText.Append("[" + MAccount.GetColumnString(EAccount.AccountName) + "]=@" + MAccount.GetColumnString(EAccount.AccountName) + ",");
                plist.Add(new SQLiteParameter(MAccount.GetColumnString(EAccount.AccountName), model.AccountName));
            }
            if (model.IsBalance)
            {
                isok = true;
                commandText.Append("[" + MAccount.GetColumnString(EAccount.Balance) + "]=@" + MAccount.GetColumnString(EAccount.Balance) + ",");
                plist.Add(new SQLiteParameter(MAccount.GetColumnString(EAccount.Balance), model.Balance));
            }
            if (model.IsBudget)
            {
                isok = true;
                commandText.Append("[" + MAccount.GetColumnString(EAccount.Budget) + "]=@" + MAccount.GetColumnString(EAccount.Budget) + ",");
                plist.Add(new SQLiteParameter(MAccount.GetColumnString(EAccount.Budget), model.Budget));
            }
            if (model.IsRegions)
            {
                isok = true;
                commandText.Append("[" + MAccount.GetColumnString(EAccount.Regions) + "]=@" + MAccount.GetColumnString(EAccount.Regions) + ",");
                plist.Add(new SQLiteParameter(MAccount.GetColumnString(EAccount.Regions), model.Regions));
            }
            if (model.IsExcludeIps)
            {
                isok = true;
                commandText.Append("[" + MAccount.GetColumnString(EAccount.ExcludeIps) + "]=@" + MAccount.GetColumnString(EAccount.ExcludeIps) + ",");
                plist.Add(new SQLiteParameter(MAccount.GetColumnString(EAccount.ExcludeIps), model.ExcludeIps));
            }
            if (model.Isdomains)
            {
                isok = true;
                commandText.Append("[" + MAccount.GetColumnString(EAccount.domains) + "]=@" + MAccount.GetColumnString(EAccount.domains) + ",");
                plist.Add(new SQLiteParameter(MAccount.GetColumnString(EAccount.domains), model.domains));
            }
            if (model.IsUpdateTime)
            {
                isok = true;
                commandText.Append("[" + MAccount.GetColumnString(EAccount.UpdateTime) + "]=@" + MAccount.GetColumnString(EAccount.UpdateTime) + ",");
                plist.Add(new SQLiteParameter(MAccount.GetColumnString(EAccount.UpdateTime), model.UpdateTime));
            }
            if (model.IsCreateTime)
            {
                isok = true;
                commandText.Append("[" + MAccount.GetColumnString(EAccount.CreateTime) + "]=@" + MAccount.GetColumnString(EAccount.CreateTime) + ",");
                plist.Add(new SQLiteParameter(MAccount.GetColumnString(EAccount.CreateTime), model.CreateTime));
            }
            if (!isok) return new ICommand() { Connection = connection, SqlText = "Update [" + MAccount.TableName + "] set rowid=rowid where 1>2;" };
            commandText.RemoveLast(",");
            if (wheres == null)
            {
                // With no condition the row is matched by its own key.
                commandText.Append(" where [" + MAccount.GetColumnString(EAccount.AccountID) + "]=@key_" + MAccount.GetColumnString(EAccount.AccountID));
                plist.Add(new SQLiteParameter("key_" + MAccount.GetColumnString(EAccount.AccountID), model.AccountID));
            }
            else MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Delete From [" + MAccount.TableName + "]");
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Select " + column + " from [" + MAccount.TableName + "]");
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            commandText.Append(MySQLTools.GroupToString(group)); commandText.Append(MySQLTools.SortToString(sorts));
            commandText.Append(MySQLTools.LimitToString(limit));
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public List<MAccount> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EAccount[] columns)
        {
            StringBuilder names = new StringBuilder();
            // No column list selects every column.
            bool all = columns == null || columns.Length == 0;
            if (all) names.Append("*");
            else { foreach (EAccount c in columns) names.Append("[" + MAccount.GetColumnString(c) + "],"); names.Length--; }
            HashSet<EAccount> read = new HashSet<EAccount>(all ? (EAccount[])System.Enum.GetValues(typeof(EAccount)) : columns);
            List<MAccount> list = new List<MAccount>();
            GetDataReader(connection, GetSelectCommand(connection, wheres, sorts, group, limit, names.ToString()), delegate (DbDataReader reader)
            {
                while (reader.Read())
                {
                    MAccount model = new MAccount();
                    object o;
                    if (read.Contains(EAccount.AccountID) && (o = reader[MAccount.GetColumnString(EAccount.AccountID)]) != DBNull.Value) model.SetAccountID(Convert.ToInt64(o));
                    if (read.Contains(EAccount.AccountName) && (o = reader[MAccount.GetColumnString(EAccount.AccountName)]) != DBNull.Value) model.SetAccountName(Convert.ToString(o));
                    if (read.Contains(EAccount.Balance) && (o = reader[MAccount.GetColumnString(EAccount.Balance)]) != DBNull.Value) model.SetBalance(Convert.ToDouble(o));
                    if (read.Contains(EAccount.Budget) && (o = reader[MAccount.GetColumnString(EAccount.Budget)]) != DBNull.Value) model.SetBudget(Convert.ToDouble(o));
                    if (read.Contains(EAccount.Regions) && (o = reader[MAccount.GetColumnString(EAccount.Regions)]) != DBNull.Value) model.SetRegions(Convert.ToString(o));
                    if (read.Contains(EAccount.ExcludeIps) && (o = reader[MAccount.GetColumnString(EAccount.ExcludeIps)]) != DBNull.Value) model.SetExcludeIps(Convert.ToString(o));
                    if (read.Contains(EAccount.domains) && (o = reader[MAccount.GetColumnString(EAccount.domains)]) != DBNull.Value) model.Setdomains(Convert.ToString(o));
                    if (read.Contains(EAccount.UpdateTime) && (o = reader[MAccount.GetColumnString(EAccount.UpdateTime)]) != DBNull.Value) model.SetUpdateTime(Convert.ToDateTime(o));
                    if (read.Contains(EAccount.CreateTime) && (o = reader[MAccount.GetColumnString(EAccount.CreateTime)]) != DBNull.Value) model.SetCreateTime(Convert.ToDateTime(o));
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
