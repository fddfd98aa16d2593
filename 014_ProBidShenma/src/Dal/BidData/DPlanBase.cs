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
    /// Builds the SQL commands of the Plan table (推广计划) and reads its rows; running them is left to the caller.
    /// </summary>
    public class DPlanBase : DBSqliteManager
    {
        public virtual ICommand GetInsertCommand(DbConnection connection, MPlan model)
        {
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            StringBuilder names = new StringBuilder(), values = new StringBuilder();
            names.Append("[" + MPlan.GetColumnString(EPlan.PlanId) + "],"); values.Append("@" + MPlan.GetColumnString(EPlan.PlanId) + ","); plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.PlanId), model.PlanId));
            names.Append("[" + MPlan.GetColumnString(EPlan.AccountID) + "],"); values.Append("@" + MPlan.GetColumnString(EPlan.AccountID) + ","); plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.AccountID), model.AccountID));
            names.Append("[" + MPlan.GetColumnString(EPlan.PlanName) + "],"); values.Append("@" + MPlan.GetColumnString(EPlan.PlanName) + ","); plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.PlanName), model.PlanName));
            names.Append("[" + MPlan.GetColumnString(EPlan.Budget) + "],"); values.Append("@" + MPlan.GetColumnString(EPlan.Budget) + ","); plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.Budget), model.Budget));
            names.Append("[" + MPlan.GetColumnString(EPlan.Pause) + "],"); values.Append("@" + MPlan.GetColumnString(EPlan.Pause) + ","); plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.Pause), model.Pause));
            names.Append("[" + MPlan.GetColumnString(EPlan.OnlineStatus) + "],"); values.Append("@" + MPlan.GetColumnString(EPlan.OnlineStatus) + ","); plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.OnlineStatus), model.OnlineStatus));
            names.Append("[" + MPlan.GetColumnString(EPlan.IsAccountRegions) + "],"); values.Append("@" + MPlan.GetColumnString(EPlan.IsAccountRegions) + ","); plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.IsAccountRegions), model.IsAccountRegions));
            names.Append("[" + MPlan.GetColumnString(EPlan.Regions) + "],"); values.Append("@" + MPlan.GetColumnString(EPlan.Regions) + ","); plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.Regions), model.Regions));
            names.Append("[" + MPlan.GetColumnString(EPlan.DefaultRegion) + "],"); values.Append("@" + MPlan.GetColumnString(EPlan.DefaultRegion) + ","); plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.DefaultRegion), model.DefaultRegion));
            names.Append("[" + MPlan.GetColumnString(EPlan.Groupcount) + "],"); values.Append("@" + MPlan.GetColumnString(EPlan.Groupcount) + ","); plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.Groupcount), model.Groupcount));
            names.Append("[" + MPlan.GetColumnString(EPlan.Ideacount) + "],"); values.Append("@" + MPlan.GetColumnString(EPlan.Ideacount) + ","); plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.Ideacount), model.Ideacount));
            names.Append("[" + MPlan.GetColumnString(EPlan.Keywordcount) + "],"); values.Append("@" + MPlan.GetColumnString(EPlan.Keywordcount) + ","); plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.Keywordcount), model.Keywordcount));
            names.Append("[" + MPlan.GetColumnString(EPlan.PriceRatio) + "],"); values.Append("@" + MPlan.GetColumnString(EPlan.PriceRatio) + ","); plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.PriceRatio), model.PriceRatio));
            names.Append("[" + MPlan.GetColumnString(EPlan.Pinyin) + "],"); values.Append("@" + MPlan.GetColumnString(EPlan.Pinyin) + ","); plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.Pinyin), model.Pinyin));
            names.Append("[" + MPlan.GetColumnString(EPlan.UpdateTime) + "],"); values.Append("@" + MPlan.GetColumnString(EPlan.UpdateTime) + ","); plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.UpdateTime), model.UpdateTime));
            names.Append("[" + MPlan.GetColumnString(EPlan.CreateTime) + "],"); values.Append("@" + MPlan.GetColumnString(EPlan.CreateTime) + ","); plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.CreateTime), model.CreateTime));
            string sql = "Insert Into [" + MPlan.TableName + "](" + names.ToString().TrimEnd(',') + ") Values(" + values.ToString().TrimEnd(',') + ");";
            return new ICommand() { Connection = connection, SqlText = sql, Parameters = plist.ToArray() };
        }

        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MPlan> models, EInsertPattern pattern = EInsertPattern.Insert)
        {
            // One statement carries the whole batch; the rows' values go in as one parameter (see JsonRows).
            List<object[]> rows = new List<object[]>();
            StringBuilder sb = new StringBuilder();
            sb.Append(MySQLTools.GetInsertPatternStr(pattern) + " INTO [" + MPlan.TableName + "] (");
            sb.Append("[" + MPlan.GetColumnString(EPlan.PlanId) + "]" + "," + "[" + MPlan.GetColumnString(EPlan.AccountID) + "]" + "," + "[" + MPlan.GetColumnString(EPlan.PlanName) + "]" + "," + "[" + MPlan.GetColumnString(EPlan.Budget) + "]" + "," + "[" + MPlan.GetColumnString(EPlan.Pause) + "]" + "," + "[" + MPlan.GetColumnString(EPlan.OnlineStatus) + "]" + "," + "[" + MPlan.GetColumnString(EPlan.IsAccountRegions) + "]" + "," + "[" + MPlan.GetColumnString(EPlan.Regions) + "]" + "," + "[" + MPlan.GetColumnString(EPlan.DefaultRegion) + "]" + "," + "[" + MPlan.GetColumnString(EPlan.Groupcount) + "]" + "," + "[" + MPlan.GetColumnString(EPlan.Ideacount) + "]" + "," + "[" + MPlan.GetColumnString(EPlan.Keywordcount) + "]" + "," + "[" + MPlan.GetColumnString(EPlan.PriceRatio) + "]" + "," + "[" + MPlan.GetColumnString(EPlan.Pinyin) + "]" + "," + "[" + MPlan.GetColumnString(EPlan.UpdateTime) + "]" + "," + "[" + MPlan.GetColumnString(EPlan.CreateTime) + "]");
            sb.Append(")" + JsonRows.Select(16));
            foreach (MPlan model in models)
            {
                rows.Add(new object[] { model.PlanId, model.AccountID, model.PlanName, model.Budget, model.Pause, model.OnlineStatus, model.IsAccountRegions, model.Regions, model.DefaultRegion, model.Groupcount, model.Ideacount, model.Keywordcount, model.PriceRatio, model.Pinyin, model.UpdateTime, model.CreateTime });
            }
            return new ICommand() { Connection = connection, SqlText = sb.ToString(), Parameters = new SQLiteParameter[] { JsonRows.Parameter(rows) } };
        }

        public virtual ICommand GetUpdateCommand(DbConnection connection, MPlan model, List<SqlWhere> wheres)
        {
            MySqlString commandText = new MySqlString(2048);
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            bool isok = false;
            commandText.Append("Update [" + MPlan.TableName + "] set ");
            // Only the columns whose flag is set on the model are written.
            if (model.IsAccountID)
            {
                isok = true;
                commandText.Append("[" + MPlan.GetColumnString(EPlan.AccountID) + "]=@" + MPlan.GetColumnString(EPlan.AccountID) + ",");
                plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.AccountID), model.AccountID));
            }
            if (model.IsPlanName)
            {
                isok = true;
                commandText.Append("[" + MPlan.GetColumnString(EPlan.PlanName) + "]=@" + MPlan.GetColumnString(EPlan.PlanName) + ",");
                plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.PlanName), model.PlanName));
            }
            if (model.IsBudget)
            {
                isok = true;
                commandText.Append("[" + MPlan.GetColumnString(EPlan.Budget) + "]=@" + MPlan.GetColumnString(EPlan.Budget) + ",");
                plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.Budget), model.Budget));
            }
            if (model.IsPause)
            {
                isok = true;
                commandText.Append("[" + MPlan.GetColumnString(EPlan.Pause) + "]=@" + MPlan.GetColumnString(EPlan.Pause) + ",");
                plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.Pause), model.Pause));
            }
            if (model.IsOnlineStatus)
            {
                isok = true;
                commandText.Append("[" + MPlan.GetColumnString(EPlan.OnlineStatus) + "]=@" + MPlan.GetColumnString(EPlan.OnlineStatus) + ",");
                plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.OnlineStatus), model.OnlineStatus));
            }
            if (model.IsIsAccountRegions)
            {
                isok = true;
                commandText.Append("[" + MPlan.GetColumnString(EPlan.IsAccountRegions) + "]=@" + MPlan.GetColumnString(EPlan.IsAccountRegions) + ",");
                plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.IsAccountRegions), model.IsAccountRegions));
            }
            if (model.IsRegions)
            {
                isok = true;
                commandText.Append("[" + MPlan.GetColumnString(EPlan.Regions) + "]=@" + MPlan.GetColumnString(EPlan.Regions) + ",");
                plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.Regions), model.Regions));
            }
            if (model.IsDefaultRegion)
            {
                isok = true;
                commandText.Append("[" + MPlan.GetColumnString(EPlan.DefaultRegion) + "]=@" + MPlan.GetColumnString(EPlan.DefaultRegion) + ",");
                plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.DefaultRegion), model.DefaultRegion));
            }
            if (model.IsGroupcount)
            {
                isok = true;
                commandText.Append("[" + MPlan.GetColumnString(EPlan.Groupcount) + "]=@" + MPlan.GetColumnString(EPlan.Groupcount) + ",");
                plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.Groupcount), model.Groupcount));
            }
            if (model.IsIdeacount)
            {
                isok = true;
                commandText.Append("[" + MPlan.GetColumnString(EPlan.Ideacount) + "]=@" + MPlan.GetColumnString(EPlan.Ideacount) + ",");
                plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.Ideacount), model.Ideacount));
            }
            if (model.IsKeywordcount)
            {
                isok = true;
                commandText.Append("[" + MPlan.GetColumnString(EPlan.Keywordcount) + "]=@" + MPlan.GetColumnString(EPlan.Keywordcount) + ",");
                plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.Keywordcount), model.Keywordcount));
            }
            if (model.IsPriceRatio)
            {
                isok = true;
                commandText.Append("[" + MPlan.GetColumnString(EPlan.PriceRatio) + "]=@" + MPlan.GetColumnString(EPlan.PriceRatio) + ",");
                plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.PriceRatio), model.PriceRatio));
            }
            if (model.IsPinyin)
            {
                isok = true;
                commandText.Append("[" + MPlan.GetColumnString(EPlan.Pinyin) + "]=@" + MPlan.GetColumnString(EPlan.Pinyin) + ",");
                plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.Pinyin), model.Pinyin));
            }
            if (model.IsUpdateTime)
            {
                isok = true;
                commandText.Append("[" + MPlan.GetColumnString(EPlan.UpdateTime) + "]=@" + MPlan.GetColumnString(EPlan.UpdateTime) + ",");
                plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.UpdateTime), model.UpdateTime));
            }
            if (model.IsCreateTime)
            {
                isok = true;
                commandText.Append("[" + MPlan.GetColumnString(EPlan.CreateTime) + "]=@" + MPlan.GetColumnString(EPlan.CreateTime) + ",");
                plist.Add(new SQLiteParameter(MPlan.GetColumnString(EPlan.CreateTime), model.CreateTime));
            }
            if (!isok) return new ICommand() { Connection = connection, SqlText = "Update [" + MPlan.TableName + "] set rowid=rowid where 1>2;" };
            commandText.RemoveLast(",");
            if (wheres == null)
            {
                // With no condition the row is matched by its own key.
                commandText.Append(" where [" + MPlan.GetColumnString(EPlan.PlanId) + "]=@key_" + MPlan.GetColumnString(EPlan.PlanId));
                plist.Add(new SQLiteParameter("key_" + MPlan.GetColumnString(EPlan.PlanId), model.PlanId));
            }
            else MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Delete From [" + MPlan.TableName + "]");
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Select " + column + " from [" + MPlan.TableName + "]");
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            commandText.Append(MySQLTools.GroupToString(group)); commandText.Append(MySQLTools.SortToString(sorts));
            commandText.Append(MySQLTools.LimitToString(limit));
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public List<MPlan> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EPlan[] columns)
        {
            StringBuilder names = new StringBuilder();
            // No column list selects every column.
            bool all = columns == null || columns.Length == 0;
            if (all) names.Append("*");
            else { foreach (EPlan c in columns) names.Append("[" + MPlan.GetColumnString(c) + "],"); names.Length--; }
            HashSet<EPlan> read = new HashSet<EPlan>(all ? (EPlan[])System.Enum.GetValues(typeof(EPlan)) : columns);
            List<MPlan> list = new List<MPlan>();
            GetDataReader(connection, GetSelectCommand(connection, wheres, sorts, group, limit, names.ToString()), delegate (DbDataReader reader)
            {
                while (reader.Read())
                {
                    MPlan model = new MPlan();
                    object o;
                    if (read.Contains(EPlan.PlanId) && (o = reader[MPlan.GetColumnString(EPlan.PlanId)]) != DBNull.Value) model.SetPlanId(Convert.ToInt64(o));
                    if (read.Contains(EPlan.AccountID) && (o = reader[MPlan.GetColumnString(EPlan.AccountID)]) != DBNull.Value) model.SetAccountID(Convert.ToInt64(o));
                    if (read.Contains(EPlan.PlanName) && (o = reader[MPlan.GetColumnString(EPlan.PlanName)]) != DBNull.Value) model.SetPlanName(Convert.ToString(o));
                    if (read.Contains(EPlan.Budget) && (o = reader[MPlan.GetColumnString(EPlan.Budget)]) != DBNull.Value) model.SetBudget(Convert.ToDouble(o));
                    if (read.Contains(EPlan.Pause) && (o = reader[MPlan.GetColumnString(EPlan.Pause)]) != DBNull.Value) model.SetPause(Convert.ToInt32(o));
                    if (read.Contains(EPlan.OnlineStatus) && (o = reader[MPlan.GetColumnString(EPlan.OnlineStatus)]) != DBNull.Value) model.SetOnlineStatus(Convert.ToInt32(o));
                    if (read.Contains(EPlan.IsAccountRegions) && (o = reader[MPlan.GetColumnString(EPlan.IsAccountRegions)]) != DBNull.Value) model.SetIsAccountRegions(Convert.ToInt32(o));
                    if (read.Contains(EPlan.Regions) && (o = reader[MPlan.GetColumnString(EPlan.Regions)]) != DBNull.Value) model.SetRegions(Convert.ToString(o));
                    if (read.Contains(EPlan.DefaultRegion) && (o = reader[MPlan.GetColumnString(EPlan.DefaultRegion)]) != DBNull.Value) model.SetDefaultRegion(Convert.ToString(o));
                    if (read.Contains(EPlan.Groupcount) && (o = reader[MPlan.GetColumnString(EPlan.Groupcount)]) != DBNull.Value) model.SetGroupcount(Convert.ToInt64(o));
                    if (read.Contains(EPlan.Ideacount) && (o = reader[MPlan.GetColumnString(EPlan.Ideacount)]) != DBNull.Value) model.SetIdeacount(Convert.ToInt64(o));
                    if (read.Contains(EPlan.Keywordcount) && (o = reader[MPlan.GetColumnString(EPlan.Keywordcount)]) != DBNull.Value) model.SetKeywordcount(Convert.ToInt64(o));
                    if (read.Contains(EPlan.PriceRatio) && (o = reader[MPlan.GetColumnString(EPlan.PriceRatio)]) != DBNull.Value) model.SetPriceRatio(Convert.ToDouble(o));
                    if (read.Contains(EPlan.Pinyin) && (o = reader[MPlan.GetColumnString(EPlan.Pinyin)]) != DBNull.Value) model.SetPinyin(Convert.ToString(o));
                    if (read.Contains(EPlan.UpdateTime) && (o = reader[MPlan.GetColumnString(EPlan.UpdateTime)]) != DBNull.Value) model.SetUpdateTime(Convert.ToDateTime(o));
                    if (read.Contains(EPlan.CreateTime) && (o = reader[MPlan.GetColumnString(EPlan.CreateTime)]) != DBNull.Value) model.SetCreateTime(Convert.ToDateTime(o));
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
