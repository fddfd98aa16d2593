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
    /// Builds the SQL commands of the Group table (推广单元) and reads its rows; running them is left to the caller.
    /// </summary>
    public class DGroupBase : DBSqliteManager
    {
        public virtual ICommand GetInsertCommand(DbConnection connection, MGroup model)
        {
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            StringBuilder names = new StringBuilder(), values = new StringBuilder();
            names.Append("[" + MGroup.GetColumnString(EGroup.GroupID) + "],"); values.Append("@" + MGroup.GetColumnString(EGroup.GroupID) + ","); plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.GroupID), model.GroupID));
            names.Append("[" + MGroup.GetColumnString(EGroup.PlanID) + "],"); values.Append("@" + MGroup.GetColumnString(EGroup.PlanID) + ","); plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.PlanID), model.PlanID));
            names.Append("[" + MGroup.GetColumnString(EGroup.GroupName) + "],"); values.Append("@" + MGroup.GetColumnString(EGroup.GroupName) + ","); plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.GroupName), model.GroupName));
            names.Append("[" + MGroup.GetColumnString(EGroup.Price) + "],"); values.Append("@" + MGroup.GetColumnString(EGroup.Price) + ","); plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.Price), model.Price));
            names.Append("[" + MGroup.GetColumnString(EGroup.Pause) + "],"); values.Append("@" + MGroup.GetColumnString(EGroup.Pause) + ","); plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.Pause), model.Pause));
            names.Append("[" + MGroup.GetColumnString(EGroup.OnlineStatus) + "],"); values.Append("@" + MGroup.GetColumnString(EGroup.OnlineStatus) + ","); plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.OnlineStatus), model.OnlineStatus));
            names.Append("[" + MGroup.GetColumnString(EGroup.IdeaCount) + "],"); values.Append("@" + MGroup.GetColumnString(EGroup.IdeaCount) + ","); plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.IdeaCount), model.IdeaCount));
            names.Append("[" + MGroup.GetColumnString(EGroup.KeywordCount) + "],"); values.Append("@" + MGroup.GetColumnString(EGroup.KeywordCount) + ","); plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.KeywordCount), model.KeywordCount));
            names.Append("[" + MGroup.GetColumnString(EGroup.PriceRatio) + "],"); values.Append("@" + MGroup.GetColumnString(EGroup.PriceRatio) + ","); plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.PriceRatio), model.PriceRatio));
            names.Append("[" + MGroup.GetColumnString(EGroup.Pinyin) + "],"); values.Append("@" + MGroup.GetColumnString(EGroup.Pinyin) + ","); plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.Pinyin), model.Pinyin));
            names.Append("[" + MGroup.GetColumnString(EGroup.UpdateTime) + "],"); values.Append("@" + MGroup.GetColumnString(EGroup.UpdateTime) + ","); plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.UpdateTime), model.UpdateTime));
            names.Append("[" + MGroup.GetColumnString(EGroup.CreateTime) + "],"); values.Append("@" + MGroup.GetColumnString(EGroup.CreateTime) + ","); plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.CreateTime), model.CreateTime));
            string sql = "Insert Into [" + MGroup.TableName + "](" + names.ToString().TrimEnd(',') + ") Values(" + values.ToString().TrimEnd(',') + ");";
            return new ICommand() { Connection = connection, SqlText = sql, Parameters = plist.ToArray() };
        }

        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MGroup> models, EInsertPattern pattern = EInsertPattern.Insert)
        {
            // One statement carries the whole batch; the rows' values go in as one parameter (see JsonRows).
            List<object[]> rows = new List<object[]>();
            StringBuilder sb = new StringBuilder();
            sb.Append(MySQLTools.GetInsertPatternStr(pattern) + " INTO [" + MGroup.TableName + "] (");
            sb.Append("[" + MGroup.GetColumnString(EGroup.GroupID) + "]" + "," + "[" + MGroup.GetColumnString(EGroup.PlanID) + "]" + "," + "[" + MGroup.GetColumnString(EGroup.GroupName) + "]" + "," + "[" + MGroup.GetColumnString(EGroup.Price) + "]" + "," + "[" + MGroup.GetColumnString(EGroup.Pause) + "]" + "," + "[" + MGroup.GetColumnString(EGroup.OnlineStatus) + "]" + "," + "[" + MGroup.GetColumnString(EGroup.IdeaCount) + "]" + "," + "[" + MGroup.GetColumnString(EGroup.KeywordCount) + "]" + "," + "[" + MGroup.GetColumnString(EGroup.PriceRatio) + "]" + "," + "[" + MGroup.GetColumnString(EGroup.Pinyin) + "]" + "," + "[" + MGroup.GetColumnString(EGroup.UpdateTime) + "]" + "," + "[" + MGroup.GetColumnString(EGroup.CreateTime) + "]");
            sb.Append(")" + JsonRows.Select(12));
            foreach (MGroup model in models)
            {
                rows.Add(new object[] { model.GroupID, model.PlanID, model.GroupName, model.Price, model.Pause, model.OnlineStatus, model.IdeaCount, model.KeywordCount, model.PriceRatio, model.Pinyin, model.UpdateTime, model.CreateTime });
            }
            return new ICommand() { Connection = connection, SqlText = sb.ToString(), Parameters = new SQLiteParameter[] { JsonRows.Parameter(rows) } };
        }

        public virtual ICommand GetUpdateCommand(DbConnection connection, MGroup model, List<SqlWhere> wheres)
        {
            MySqlString commandText = new MySqlString(2048);
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            bool isok = false;
            commandText.Append("Update [" + MGroup.TableName + "] set ");
            // Only the columns whose flag is set on the model are written.
            if (model.IsPlanID)
            {
                isok = true;
                commandText.Append("[" + MGroup.GetColumnString(EGroup.PlanID) + "]=@" + MGroup.GetColumnString(EGroup.PlanID) + ",");
                plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.PlanID), model.PlanID));
            }
            if (model.IsGroupName)
            {
                isok = true;
                commandText.Append("[" + MGroup.GetColumnString(EGroup.GroupName) + "]=@" + MGroup.GetColumnString(EGroup.GroupName) + ",");
                plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.GroupName), model.GroupName));
            }
            if (model.IsPrice)
            {
                isok = true;
                commandText.Append("[" + MGroup.GetColumnString(EGroup.Price) + "]=@" + MGroup.GetColumnString(EGroup.Price) + ",");
                plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.Price), model.Price));
            }
            if (model.IsPause)
            {
                isok = true;
                commandText.Append("[" + MGroup.GetColumnString(EGroup.Pause) + "]=@" + MGroup.GetColumnString(EGroup.Pause) + ",");
                plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.Pause), model.Pause));
            }
            if (model.IsOnlineStatus)
            {
                isok = true;
                commandText.Append("[" + MGroup.GetColumnString(EGroup.OnlineStatus) + "]=@" + MGroup.GetColumnString(EGroup.OnlineStatus) + ",");
                plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.OnlineStatus), model.OnlineStatus));
            }
            if (model.IsIdeaCount)
            {
                isok = true;
                commandText.Append("[" + MGroup.GetColumnString(EGroup.IdeaCount) + "]=@" + MGroup.GetColumnString(EGroup.IdeaCount) + ",");
                plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.IdeaCount), model.IdeaCount));
            }
            if (model.IsKeywordCount)
            {
                isok = true;
                commandText.Append("[" + MGroup.GetColumnString(EGroup.KeywordCount) + "]=@" + MGroup.GetColumnString(EGroup.KeywordCount) + ",");
                plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.KeywordCount), model.KeywordCount));
            }
            if (model.IsPriceRatio)
            {
                isok = true;
                commandText.Append("[" + MGroup.GetColumnString(EGroup.PriceRatio) + "]=@" + MGroup.GetColumnString(EGroup.PriceRatio) + ",");
                plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.PriceRatio), model.PriceRatio));
            }
            if (model.IsPinyin)
            {
                isok = true;
                commandText.Append("[" + MGroup.GetColumnString(EGroup.Pinyin) + "]=@" + MGroup.GetColumnString(EGroup.Pinyin) + ",");
                plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.Pinyin), model.Pinyin));
            }
            if (model.IsUpdateTime)
            {
                isok = true;
                commandText.Append("[" + MGroup.GetColumnString(EGroup.UpdateTime) + "]=@" + MGroup.GetColumnString(EGroup.UpdateTime) + ",");
                plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.UpdateTime), model.UpdateTime));
            }
            if (model.IsCreateTime)
            {
                isok = true;
                commandText.Append("[" + MGroup.GetColumnString(EGroup.CreateTime) + "]=@" + MGroup.GetColumnString(EGroup.CreateTime) + ",");
                plist.Add(new SQLiteParameter(MGroup.GetColumnString(EGroup.CreateTime), model.CreateTime));
            }
            if (!isok) return new ICommand() { Connection = connection, SqlText = "Update [" + MGroup.TableName + "] set rowid=rowid where 1>2;" };
            commandText.RemoveLast(",");
            if (wheres == null)
            {
                // With no condition the row is matched by its own key.
                commandText.Append(" where [" + MGroup.GetColumnString(EGroup.GroupID) + "]=@key_" + MGroup.GetColumnString(EGroup.GroupID));
                plist.Add(new SQLiteParameter("key_" + MGroup.GetColumnString(EGroup.GroupID), model.GroupID));
            }
            else MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Delete From [" + MGroup.TableName + "]");
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Select " + column + " from [" + MGroup.TableName + "]");
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            commandText.Append(MySQLTools.GroupToString(group)); commandText.Append(MySQLTools.SortToString(sorts));
            commandText.Append(MySQLTools.LimitToString(limit));
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public List<MGroup> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EGroup[] columns)
        {
            StringBuilder names = new StringBuilder();
            // No column list selects every column.
            bool all = columns == null || columns.Length == 0;
            if (all) names.Append("*");
            else { foreach (EGroup c in columns) names.Append("[" + MGroup.GetColumnString(c) + "],"); names.Length--; }
            HashSet<EGroup> read = new HashSet<EGroup>(all ? (EGroup[])System.Enum.GetValues(typeof(EGroup)) : columns);
            List<MGroup> list = new List<MGroup>();
            GetDataReader(connection, GetSelectCommand(connection, wheres, sorts, group, limit, names.ToString()), delegate (DbDataReader reader)
            {
                while (reader.Read())
                {
                    MGroup model = new MGroup();
                    object o;
                    if (read.Contains(EGroup.GroupID) && (o = reader[MGroup.GetColumnString(EGroup.GroupID)]) != DBNull.Value) model.SetGroupID(Convert.ToInt64(o));
                    if (read.Contains(EGroup.PlanID) && (o = reader[MGroup.GetColumnString(EGroup.PlanID)]) != DBNull.Value) model.SetPlanID(Convert.ToInt64(o));
                    if (read.Contains(EGroup.GroupName) && (o = reader[MGroup.GetColumnString(EGroup.GroupName)]) != DBNull.Value) model.SetGroupName(Convert.ToString(o));
                    if (read.Contains(EGroup.Price) && (o = reader[MGroup.GetColumnString(EGroup.Price)]) != DBNull.Value) model.SetPrice(Convert.ToDouble(o));
                    if (read.Contains(EGroup.Pause) && (o = reader[MGroup.GetColumnString(EGroup.Pause)]) != DBNull.Value) model.SetPause(Convert.ToInt32(o));
                    if (read.Contains(EGroup.OnlineStatus) && (o = reader[MGroup.GetColumnString(EGroup.OnlineStatus)]) != DBNull.Value) model.SetOnlineStatus(Convert.ToInt32(o));
                    if (read.Contains(EGroup.IdeaCount) && (o = reader[MGroup.GetColumnString(EGroup.IdeaCount)]) != DBNull.Value) model.SetIdeaCount(Convert.ToInt64(o));
                    if (read.Contains(EGroup.KeywordCount) && (o = reader[MGroup.GetColumnString(EGroup.KeywordCount)]) != DBNull.Value) model.SetKeywordCount(Convert.ToInt64(o));
                    if (read.Contains(EGroup.PriceRatio) && (o = reader[MGroup.GetColumnString(EGroup.PriceRatio)]) != DBNull.Value) model.SetPriceRatio(Convert.ToDouble(o));
                    if (read.Contains(EGroup.Pinyin) && (o = reader[MGroup.GetColumnString(EGroup.Pinyin)]) != DBNull.Value) model.SetPinyin(Convert.ToString(o));
                    if (read.Contains(EGroup.UpdateTime) && (o = reader[MGroup.GetColumnString(EGroup.UpdateTime)]) != DBNull.Value) model.SetUpdateTime(Convert.ToDateTime(o));
                    if (read.Contains(EGroup.CreateTime) && (o = reader[MGroup.GetColumnString(EGroup.CreateTime)]) != DBNull.Value) model.SetCreateTime(Convert.ToDateTime(o));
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
