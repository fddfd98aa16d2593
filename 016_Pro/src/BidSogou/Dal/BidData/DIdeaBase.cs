using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MIdea = Pro.BidSogou.Model.BidData.MIdea;
using EIdea = Pro.BidSogou.Model.BidData.ColumnName.EIdea;

namespace Pro.BidSogou.Dal.BidData
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：Idea 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public class DIdeaBase : DBSqliteManager
    {
        /// <summary>
        /// 查询列：columns 为空时取全部列。
        /// </summary>
        protected void getColumnsStr(EIdea[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                foreach (EIdea column in columns)
                    sb.Append(" [" + column + "] ,");
                sb.RemoveLast(" ,");
            }
        }

        /// <summary>
        /// 获取一个 Insert 的Command（全部列）
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MIdea model)
        {
            SogouSchema.Ensure(connection);
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            string sqlText = "insert into [Idea]([IdeaID],[PlanID],[GroupID],[Title],[Description1],[Description2],[MobileVisitUrl],[VisitUrl],[MobileShowUrl],[ShowUrl],[Pause],[OnlineStatus],[CreateTime],[UpdateTime]) values (@IdeaID,@PlanID,@GroupID,@Title,@Description1,@Description2,@MobileVisitUrl,@VisitUrl,@MobileShowUrl,@ShowUrl,@Pause,@OnlineStatus,@CreateTime,@UpdateTime)";
            paramList.Add(new SQLiteParameter() { ParameterName = "IdeaID", Value = model.IdeaID });
            paramList.Add(new SQLiteParameter() { ParameterName = "PlanID", Value = model.PlanID });
            paramList.Add(new SQLiteParameter() { ParameterName = "GroupID", Value = model.GroupID });
            paramList.Add(new SQLiteParameter() { ParameterName = "Title", Value = model.Title });
            paramList.Add(new SQLiteParameter() { ParameterName = "Description1", Value = model.Description1 });
            paramList.Add(new SQLiteParameter() { ParameterName = "Description2", Value = model.Description2 });
            paramList.Add(new SQLiteParameter() { ParameterName = "MobileVisitUrl", Value = model.MobileVisitUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "VisitUrl", Value = model.VisitUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "MobileShowUrl", Value = model.MobileShowUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "ShowUrl", Value = model.ShowUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "Pause", Value = model.Pause });
            paramList.Add(new SQLiteParameter() { ParameterName = "OnlineStatus", Value = model.OnlineStatus });
            paramList.Add(new SQLiteParameter() { ParameterName = "CreateTime", Value = model.CreateTime });
            paramList.Add(new SQLiteParameter() { ParameterName = "UpdateTime", Value = model.UpdateTime });
            return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 获取一个 Update 的Command：只写 Is 标记为已赋值的列；wheres 为空时按 IdeaID 更新本行。
        /// 没有要写的列时返回一条不改动任何行的 select。
        /// </summary>
        public virtual ICommand GetUpdateCommand(DbConnection connection, MIdea model, List<SqlWhere> wheres)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString(2048);
            bool hasData = false;
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("update [Idea] set ");
            if (model.IsPlanID)
            {
                hasData = true;
                sqlText.Append(" [PlanID] =@PlanID ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "PlanID", Value = model.PlanID });
            }
            if (model.IsGroupID)
            {
                hasData = true;
                sqlText.Append(" [GroupID] =@GroupID ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "GroupID", Value = model.GroupID });
            }
            if (model.IsTitle)
            {
                hasData = true;
                sqlText.Append(" [Title] =@Title ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Title", Value = model.Title });
            }
            if (model.IsDescription1)
            {
                hasData = true;
                sqlText.Append(" [Description1] =@Description1 ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Description1", Value = model.Description1 });
            }
            if (model.IsDescription2)
            {
                hasData = true;
                sqlText.Append(" [Description2] =@Description2 ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Description2", Value = model.Description2 });
            }
            if (model.IsMobileVisitUrl)
            {
                hasData = true;
                sqlText.Append(" [MobileVisitUrl] =@MobileVisitUrl ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "MobileVisitUrl", Value = model.MobileVisitUrl });
            }
            if (model.IsVisitUrl)
            {
                hasData = true;
                sqlText.Append(" [VisitUrl] =@VisitUrl ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "VisitUrl", Value = model.VisitUrl });
            }
            if (model.IsMobileShowUrl)
            {
                hasData = true;
                sqlText.Append(" [MobileShowUrl] =@MobileShowUrl ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "MobileShowUrl", Value = model.MobileShowUrl });
            }
            if (model.IsShowUrl)
            {
                hasData = true;
                sqlText.Append(" [ShowUrl] =@ShowUrl ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "ShowUrl", Value = model.ShowUrl });
            }
            if (model.IsPause)
            {
                hasData = true;
                sqlText.Append(" [Pause] =@Pause ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Pause", Value = model.Pause });
            }
            if (model.IsOnlineStatus)
            {
                hasData = true;
                sqlText.Append(" [OnlineStatus] =@OnlineStatus ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "OnlineStatus", Value = model.OnlineStatus });
            }
            if (model.IsCreateTime)
            {
                hasData = true;
                sqlText.Append(" [CreateTime] =@CreateTime ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "CreateTime", Value = model.CreateTime });
            }
            if (model.IsUpdateTime)
            {
                hasData = true;
                sqlText.Append(" [UpdateTime] =@UpdateTime ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "UpdateTime", Value = model.UpdateTime });
            }
            if (!hasData)
                return new ICommand() { Connection = connection, SqlText = "select '0'" };
            sqlText.RemoveLast(" ,");
            if (wheres == null)
            {
                sqlText.Append(" where [IdeaID] =@key_IdeaID");
                paramList.Add(new SQLiteParameter() { ParameterName = "key_IdeaID", Value = model.IdeaID });
            }
            else
                MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 获取一个 Delete 的Command；wheres 为空时删除全部行。
        /// </summary>
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("delete from [Idea] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 查询并返回List；只读取所选的列，DBNull 的列保持新对象的初值。
        /// </summary>
        public List<MIdea> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EIdea[] columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [Idea] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            HashSet<EIdea> selected = new HashSet<EIdea>();
            foreach (EIdea name in (columns == null || columns.Length == 0) ? (EIdea[])System.Enum.GetValues(typeof(EIdea)) : columns)
                selected.Add(name);
            List<MIdea> list = new List<MIdea>();
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MIdea model = new MIdea();
                    object obj = null;
                    if (selected.Contains(EIdea.IdeaID))
                    {
                        obj = reader["IdeaID"];
                        if (obj != DBNull.Value) model.SetIdeaID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EIdea.PlanID))
                    {
                        obj = reader["PlanID"];
                        if (obj != DBNull.Value) model.SetPlanID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EIdea.GroupID))
                    {
                        obj = reader["GroupID"];
                        if (obj != DBNull.Value) model.SetGroupID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EIdea.Title))
                    {
                        obj = reader["Title"];
                        if (obj != DBNull.Value) model.SetTitle(Convert.ToString(obj));
                    }
                    if (selected.Contains(EIdea.Description1))
                    {
                        obj = reader["Description1"];
                        if (obj != DBNull.Value) model.SetDescription1(Convert.ToString(obj));
                    }
                    if (selected.Contains(EIdea.Description2))
                    {
                        obj = reader["Description2"];
                        if (obj != DBNull.Value) model.SetDescription2(Convert.ToString(obj));
                    }
                    if (selected.Contains(EIdea.MobileVisitUrl))
                    {
                        obj = reader["MobileVisitUrl"];
                        if (obj != DBNull.Value) model.SetMobileVisitUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EIdea.VisitUrl))
                    {
                        obj = reader["VisitUrl"];
                        if (obj != DBNull.Value) model.SetVisitUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EIdea.MobileShowUrl))
                    {
                        obj = reader["MobileShowUrl"];
                        if (obj != DBNull.Value) model.SetMobileShowUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EIdea.ShowUrl))
                    {
                        obj = reader["ShowUrl"];
                        if (obj != DBNull.Value) model.SetShowUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EIdea.Pause))
                    {
                        obj = reader["Pause"];
                        if (obj != DBNull.Value) model.SetPause(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EIdea.OnlineStatus))
                    {
                        obj = reader["OnlineStatus"];
                        if (obj != DBNull.Value) model.SetOnlineStatus(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EIdea.CreateTime))
                    {
                        obj = reader["CreateTime"];
                        if (obj != DBNull.Value) model.SetCreateTime(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EIdea.UpdateTime))
                    {
                        obj = reader["UpdateTime"];
                        if (obj != DBNull.Value) model.SetUpdateTime(Convert.ToDateTime(obj));
                    }
                    list.Add(model);
                }
            });
            return list;
        }

        /// <summary>
        /// ExecuteScalar调用：searchvalue 是 select 列表里的表达式，如 count(*)。
        /// </summary>
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select " + searchvalue + " from [Idea] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            return base.ExecuteScalar(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() });
        }

    }
}
