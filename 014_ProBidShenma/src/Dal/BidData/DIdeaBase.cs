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
    /// Builds the SQL commands of the Idea table (推广创意) and reads its rows; running them is left to the caller.
    /// </summary>
    public class DIdeaBase : DBSqliteManager
    {
        public virtual ICommand GetInsertCommand(DbConnection connection, MIdea model)
        {
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            StringBuilder names = new StringBuilder(), values = new StringBuilder();
            names.Append("[" + MIdea.GetColumnString(EIdea.IdeaID) + "],"); values.Append("@" + MIdea.GetColumnString(EIdea.IdeaID) + ","); plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.IdeaID), model.IdeaID));
            names.Append("[" + MIdea.GetColumnString(EIdea.PlanID) + "],"); values.Append("@" + MIdea.GetColumnString(EIdea.PlanID) + ","); plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.PlanID), model.PlanID));
            names.Append("[" + MIdea.GetColumnString(EIdea.GroupID) + "],"); values.Append("@" + MIdea.GetColumnString(EIdea.GroupID) + ","); plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.GroupID), model.GroupID));
            names.Append("[" + MIdea.GetColumnString(EIdea.Title) + "],"); values.Append("@" + MIdea.GetColumnString(EIdea.Title) + ","); plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.Title), model.Title));
            names.Append("[" + MIdea.GetColumnString(EIdea.Description1) + "],"); values.Append("@" + MIdea.GetColumnString(EIdea.Description1) + ","); plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.Description1), model.Description1));
            names.Append("[" + MIdea.GetColumnString(EIdea.Description2) + "],"); values.Append("@" + MIdea.GetColumnString(EIdea.Description2) + ","); plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.Description2), model.Description2));
            names.Append("[" + MIdea.GetColumnString(EIdea.MobileVisitUrl) + "],"); values.Append("@" + MIdea.GetColumnString(EIdea.MobileVisitUrl) + ","); plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.MobileVisitUrl), model.MobileVisitUrl));
            names.Append("[" + MIdea.GetColumnString(EIdea.VisitUrl) + "],"); values.Append("@" + MIdea.GetColumnString(EIdea.VisitUrl) + ","); plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.VisitUrl), model.VisitUrl));
            names.Append("[" + MIdea.GetColumnString(EIdea.MobileShowUrl) + "],"); values.Append("@" + MIdea.GetColumnString(EIdea.MobileShowUrl) + ","); plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.MobileShowUrl), model.MobileShowUrl));
            names.Append("[" + MIdea.GetColumnString(EIdea.ShowUrl) + "],"); values.Append("@" + MIdea.GetColumnString(EIdea.ShowUrl) + ","); plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.ShowUrl), model.ShowUrl));
            names.Append("[" + MIdea.GetColumnString(EIdea.Pause) + "],"); values.Append("@" + MIdea.GetColumnString(EIdea.Pause) + ","); plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.Pause), model.Pause));
            names.Append("[" + MIdea.GetColumnString(EIdea.OnlineStatus) + "],"); values.Append("@" + MIdea.GetColumnString(EIdea.OnlineStatus) + ","); plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.OnlineStatus), model.OnlineStatus));
            names.Append("[" + MIdea.GetColumnString(EIdea.CreateTime) + "],"); values.Append("@" + MIdea.GetColumnString(EIdea.CreateTime) + ","); plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.CreateTime), model.CreateTime));
            names.Append("[" + MIdea.GetColumnString(EIdea.UpdateTime) + "],"); values.Append("@" + MIdea.GetColumnString(EIdea.UpdateTime) + ","); plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.UpdateTime), model.UpdateTime));
            string sql = "Insert Into [" + MIdea.TableName + "](" + names.ToString().TrimEnd(',') + ") Values(" + values.ToString().TrimEnd(',') + ");";
            return new ICommand() { Connection = connection, SqlText = sql, Parameters = plist.ToArray() };
        }

        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MIdea> models, EInsertPattern pattern = EInsertPattern.Insert)
        {
            // One statement carries the whole batch; the rows' values go in as one parameter (see JsonRows).
            List<object[]> rows = new List<object[]>();
            StringBuilder sb = new StringBuilder();
            sb.Append(MySQLTools.GetInsertPatternStr(pattern) + " INTO [" + MIdea.TableName + "] (");
            sb.Append("[" + MIdea.GetColumnString(EIdea.IdeaID) + "]" + "," + "[" + MIdea.GetColumnString(EIdea.PlanID) + "]" + "," + "[" + MIdea.GetColumnString(EIdea.GroupID) + "]" + "," + "[" + MIdea.GetColumnString(EIdea.Title) + "]" + "," + "[" + MIdea.GetColumnString(EIdea.Description1) + "]" + "," + "[" + MIdea.GetColumnString(EIdea.Description2) + "]" + "," + "[" + MIdea.GetColumnString(EIdea.MobileVisitUrl) + "]" + "," + "[" + MIdea.GetColumnString(EIdea.VisitUrl) + "]" + "," + "[" + MIdea.GetColumnString(EIdea.MobileShowUrl) + "]" + "," + "[" + MIdea.GetColumnString(EIdea.ShowUrl) + "]" + "," + "[" + MIdea.GetColumnString(EIdea.Pause) + "]" + "," + "[" + MIdea.GetColumnString(EIdea.OnlineStatus) + "]" + "," + "[" + MIdea.GetColumnString(EIdea.CreateTime) + "]" + "," + "[" + MIdea.GetColumnString(EIdea.UpdateTime) + "]");
            sb.Append(")" + JsonRows.Select(14));
            foreach (MIdea model in models)
            {
                rows.Add(new object[] { model.IdeaID, model.PlanID, model.GroupID, model.Title, model.Description1, model.Description2, model.MobileVisitUrl, model.VisitUrl, model.MobileShowUrl, model.ShowUrl, model.Pause, model.OnlineStatus, model.CreateTime, model.UpdateTime });
            }
            return new ICommand() { Connection = connection, SqlText = sb.ToString(), Parameters = new SQLiteParameter[] { JsonRows.Parameter(rows) } };
        }

        public virtual ICommand GetUpdateCommand(DbConnection connection, MIdea model, List<SqlWhere> wheres)
        {
            MySqlString commandText = new MySqlString(2048);
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            bool isok = false;
            commandText.Append("Update [" + MIdea.TableName + "] set ");
            // Only the columns whose flag is set on the model are written.
            if (model.IsPlanID)
            {
                isok = true;
                commandText.Append("[" + MIdea.GetColumnString(EIdea.PlanID) + "]=@" + MIdea.GetColumnString(EIdea.PlanID) + ",");
                plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.PlanID), model.PlanID));
            }
            if (model.IsGroupID)
            {
                isok = true;
                commandText.Append("[" + MIdea.GetColumnString(EIdea.GroupID) + "]=@" + MIdea.GetColumnString(EIdea.GroupID) + ",");
                plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.GroupID), model.GroupID));
            }
            if (model.IsTitle)
            {
                isok = true;
                commandText.Append("[" + MIdea.GetColumnString(EIdea.Title) + "]=@" + MIdea.GetColumnString(EIdea.Title) + ",");
                plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.Title), model.Title));
            }
            if (model.IsDescription1)
            {
                isok = true;
                commandText.Append("[" + MIdea.GetColumnString(EIdea.Description1) + "]=@" + MIdea.GetColumnString(EIdea.Description1) + ",");
                plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.Description1), model.Description1));
            }
            if (model.IsDescription2)
            {
                isok = true;
                commandText.Append("[" + MIdea.GetColumnString(EIdea.Description2) + "]=@" + MIdea.GetColumnString(EIdea.Description2) + ",");
                plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.Description2), model.Description2));
            }
            if (model.IsMobileVisitUrl)
            {
                isok = true;
                commandText.Append("[" + MIdea.GetColumnString(EIdea.MobileVisitUrl) + "]=@" + MIdea.GetColumnString(EIdea.MobileVisitUrl) + ",");
                plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.MobileVisitUrl), model.MobileVisitUrl));
            }
            if (model.IsVisitUrl)
            {
                isok = true;
                commandText.Append("[" + MIdea.GetColumnString(EIdea.VisitUrl) + "]=@" + MIdea.GetColumnString(EIdea.VisitUrl) + ",");
                plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.VisitUrl), model.VisitUrl));
            }
            if (model.IsMobileShowUrl)
            {
                isok = true;
                commandText.Append("[" + MIdea.GetColumnString(EIdea.MobileShowUrl) + "]=@" + MIdea.GetColumnString(EIdea.MobileShowUrl) + ",");
                plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.MobileShowUrl), model.MobileShowUrl));
            }
            if (model.IsShowUrl)
            {
                isok = true;
                commandText.Append("[" + MIdea.GetColumnString(EIdea.ShowUrl) + "]=@" + MIdea.GetColumnString(EIdea.ShowUrl) + ",");
                plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.ShowUrl), model.ShowUrl));
            }
            if (model.IsPause)
            {
                isok = true;
                commandText.Append("[" + MIdea.GetColumnString(EIdea.Pause) + "]=@" + MIdea.GetColumnString(EIdea.Pause) + ",");
                plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.Pause), model.Pause));
            }
            if (model.IsOnlineStatus)
            {
                isok = true;
                commandText.Append("[" + MIdea.GetColumnString(EIdea.OnlineStatus) + "]=@" + MIdea.GetColumnString(EIdea.OnlineStatus) + ",");
                plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.OnlineStatus), model.OnlineStatus));
            }
            if (model.IsCreateTime)
            {
                isok = true;
                commandText.Append("[" + MIdea.GetColumnString(EIdea.CreateTime) + "]=@" + MIdea.GetColumnString(EIdea.CreateTime) + ",");
                plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.CreateTime), model.CreateTime));
            }
            if (model.IsUpdateTime)
            {
                isok = true;
                commandText.Append("[" + MIdea.GetColumnString(EIdea.UpdateTime) + "]=@" + MIdea.GetColumnString(EIdea.UpdateTime) + ",");
                plist.Add(new SQLiteParameter(MIdea.GetColumnString(EIdea.UpdateTime), model.UpdateTime));
            }
            if (!isok) return new ICommand() { Connection = connection, SqlText = "Update [" + MIdea.TableName + "] set rowid=rowid where 1>2;" };
            commandText.RemoveLast(",");
            if (wheres == null)
            {
                // With no condition the row is matched by its own key.
                commandText.Append(" where [" + MIdea.GetColumnString(EIdea.IdeaID) + "]=@key_" + MIdea.GetColumnString(EIdea.IdeaID));
                plist.Add(new SQLiteParameter("key_" + MIdea.GetColumnString(EIdea.IdeaID), model.IdeaID));
            }
            else MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Delete From [" + MIdea.TableName + "]");
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Select " + column + " from [" + MIdea.TableName + "]");
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            commandText.Append(MySQLTools.GroupToString(group)); commandText.Append(MySQLTools.SortToString(sorts));
            commandText.Append(MySQLTools.LimitToString(limit));
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public List<MIdea> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EIdea[] columns)
        {
            StringBuilder names = new StringBuilder();
            // No column list selects every column.
            bool all = columns == null || columns.Length == 0;
            if (all) names.Append("*");
            else { foreach (EIdea c in columns) names.Append("[" + MIdea.GetColumnString(c) + "],"); names.Length--; }
            HashSet<EIdea> read = new HashSet<EIdea>(all ? (EIdea[])System.Enum.GetValues(typeof(EIdea)) : columns);
            List<MIdea> list = new List<MIdea>();
            GetDataReader(connection, GetSelectCommand(connection, wheres, sorts, group, limit, names.ToString()), delegate (DbDataReader reader)
            {
                while (reader.Read())
                {
                    MIdea model = new MIdea();
                    object o;
                    if (read.Contains(EIdea.IdeaID) && (o = reader[MIdea.GetColumnString(EIdea.IdeaID)]) != DBNull.Value) model.SetIdeaID(Convert.ToInt64(o));
                    if (read.Contains(EIdea.PlanID) && (o = reader[MIdea.GetColumnString(EIdea.PlanID)]) != DBNull.Value) model.SetPlanID(Convert.ToInt64(o));
                    if (read.Contains(EIdea.GroupID) && (o = reader[MIdea.GetColumnString(EIdea.GroupID)]) != DBNull.Value) model.SetGroupID(Convert.ToInt64(o));
                    if (read.Contains(EIdea.Title) && (o = reader[MIdea.GetColumnString(EIdea.Title)]) != DBNull.Value) model.SetTitle(Convert.ToString(o));
                    if (read.Contains(EIdea.Description1) && (o = reader[MIdea.GetColumnString(EIdea.Description1)]) != DBNull.Value) model.SetDescription1(Convert.ToString(o));
                    if (read.Contains(EIdea.Description2) && (o = reader[MIdea.GetColumnString(EIdea.Description2)]) != DBNull.Value) model.SetDescription2(Convert.ToString(o));
                    if (read.Contains(EIdea.MobileVisitUrl) && (o = reader[MIdea.GetColumnString(EIdea.MobileVisitUrl)]) != DBNull.Value) model.SetMobileVisitUrl(Convert.ToString(o));
                    if (read.Contains(EIdea.VisitUrl) && (o = reader[MIdea.GetColumnString(EIdea.VisitUrl)]) != DBNull.Value) model.SetVisitUrl(Convert.ToString(o));
                    if (read.Contains(EIdea.MobileShowUrl) && (o = reader[MIdea.GetColumnString(EIdea.MobileShowUrl)]) != DBNull.Value) model.SetMobileShowUrl(Convert.ToString(o));
                    if (read.Contains(EIdea.ShowUrl) && (o = reader[MIdea.GetColumnString(EIdea.ShowUrl)]) != DBNull.Value) model.SetShowUrl(Convert.ToString(o));
                    if (read.Contains(EIdea.Pause) && (o = reader[MIdea.GetColumnString(EIdea.Pause)]) != DBNull.Value) model.SetPause(Convert.ToInt32(o));
                    if (read.Contains(EIdea.OnlineStatus) && (o = reader[MIdea.GetColumnString(EIdea.OnlineStatus)]) != DBNull.Value) model.SetOnlineStatus(Convert.ToInt32(o));
                    if (read.Contains(EIdea.CreateTime) && (o = reader[MIdea.GetColumnString(EIdea.CreateTime)]) != DBNull.Value) model.SetCreateTime(Convert.ToDateTime(o));
                    if (read.Contains(EIdea.UpdateTime) && (o = reader[MIdea.GetColumnString(EIdea.UpdateTime)]) != DBNull.Value) model.SetUpdateTime(Convert.ToDateTime(o));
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
