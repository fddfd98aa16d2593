using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MTask = Pro.BidSogou.Model.BidTask.MTask;
using ETask = Pro.BidSogou.Model.BidTask.ColumnName.ETask;

namespace Pro.BidSogou.Dal.BidTask
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：Task 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public class DTaskBase : DBSqliteManager
    {
        /// <summary>
        /// 查询列：columns 为空时取全部列。
        /// </summary>
        protected void getColumnsStr(ETask[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                foreach (ETask column in columns)
                    sb.Append(" [" + column + "] ,");
                sb.RemoveLast(" ,");
            }
        }

        /// <summary>
        /// 获取一个 Insert 的Command（全部列）
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MTask model)
        {
            SogouSchema.Ensure(connection);
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            string sqlText = "insert into [Task]([Taskuuid],[KeywordId],[Keyword],[AccountId],[Priority],[BeginTime],[EndTime],[Status],[Count]) values (@Taskuuid,@KeywordId,@Keyword,@AccountId,@Priority,@BeginTime,@EndTime,@Status,@Count)";
            paramList.Add(new SQLiteParameter() { ParameterName = "Taskuuid", Value = model.Taskuuid });
            paramList.Add(new SQLiteParameter() { ParameterName = "KeywordId", Value = model.KeywordId });
            paramList.Add(new SQLiteParameter() { ParameterName = "Keyword", Value = model.Keyword });
            paramList.Add(new SQLiteParameter() { ParameterName = "AccountId", Value = model.AccountId });
            paramList.Add(new SQLiteParameter() { ParameterName = "Priority", Value = (int)model.Priority });
            paramList.Add(new SQLiteParameter() { ParameterName = "BeginTime", Value = model.BeginTime });
            paramList.Add(new SQLiteParameter() { ParameterName = "EndTime", Value = model.EndTime });
            paramList.Add(new SQLiteParameter() { ParameterName = "Status", Value = (int)model.Status });
            paramList.Add(new SQLiteParameter() { ParameterName = "Count", Value = model.Count });
            return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 获取一个 Update 的Command：只写 Is 标记为已赋值的列；wheres 为空时按 Taskuuid 更新本行。
        /// 没有要写的列时返回一条不改动任何行的 select。
        /// </summary>
        public virtual ICommand GetUpdateCommand(DbConnection connection, MTask model, List<SqlWhere> wheres)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString(2048);
            bool hasData = false;
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("update [Task] set ");
            if (model.IsKeywordId)
            {
                hasData = true;
                sqlText.Append(" [KeywordId] =@KeywordId ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "KeywordId", Value = model.KeywordId });
            }
            if (model.IsKeyword)
            {
                hasData = true;
                sqlText.Append(" [Keyword] =@Keyword ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Keyword", Value = model.Keyword });
            }
            if (model.IsAccountId)
            {
                hasData = true;
                sqlText.Append(" [AccountId] =@AccountId ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "AccountId", Value = model.AccountId });
            }
            if (model.IsPriority)
            {
                hasData = true;
                sqlText.Append(" [Priority] =@Priority ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Priority", Value = (int)model.Priority });
            }
            if (model.IsBeginTime)
            {
                hasData = true;
                sqlText.Append(" [BeginTime] =@BeginTime ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "BeginTime", Value = model.BeginTime });
            }
            if (model.IsEndTime)
            {
                hasData = true;
                sqlText.Append(" [EndTime] =@EndTime ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "EndTime", Value = model.EndTime });
            }
            if (model.IsStatus)
            {
                hasData = true;
                sqlText.Append(" [Status] =@Status ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Status", Value = (int)model.Status });
            }
            if (model.IsCount)
            {
                hasData = true;
                sqlText.Append(" [Count] =@Count ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Count", Value = model.Count });
            }
            if (!hasData)
                return new ICommand() { Connection = connection, SqlText = "select '0'" };
            sqlText.RemoveLast(" ,");
            if (wheres == null)
            {
                sqlText.Append(" where [Taskuuid] =@key_Taskuuid");
                paramList.Add(new SQLiteParameter() { ParameterName = "key_Taskuuid", Value = model.Taskuuid });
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
            sqlText.Append("delete from [Task] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 查询并返回List；只读取所选的列，DBNull 的列保持新对象的初值。
        /// </summary>
        public List<MTask> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ETask[] columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [Task] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            HashSet<ETask> selected = new HashSet<ETask>();
            foreach (ETask name in (columns == null || columns.Length == 0) ? (ETask[])System.Enum.GetValues(typeof(ETask)) : columns)
                selected.Add(name);
            List<MTask> list = new List<MTask>();
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MTask model = new MTask();
                    object obj = null;
                    if (selected.Contains(ETask.Taskuuid))
                    {
                        obj = reader["Taskuuid"];
                        if (obj != DBNull.Value) model.SetTaskuuid(Convert.ToString(obj));
                    }
                    if (selected.Contains(ETask.KeywordId))
                    {
                        obj = reader["KeywordId"];
                        if (obj != DBNull.Value) model.SetKeywordId(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(ETask.Keyword))
                    {
                        obj = reader["Keyword"];
                        if (obj != DBNull.Value) model.SetKeyword(Convert.ToString(obj));
                    }
                    if (selected.Contains(ETask.AccountId))
                    {
                        obj = reader["AccountId"];
                        if (obj != DBNull.Value) model.SetAccountId(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(ETask.Priority))
                    {
                        obj = reader["Priority"];
                        if (obj != DBNull.Value) model.SetPriority((BidEnum.EPriority)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(ETask.BeginTime))
                    {
                        obj = reader["BeginTime"];
                        if (obj != DBNull.Value) model.SetBeginTime(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(ETask.EndTime))
                    {
                        obj = reader["EndTime"];
                        if (obj != DBNull.Value) model.SetEndTime(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(ETask.Status))
                    {
                        obj = reader["Status"];
                        if (obj != DBNull.Value) model.SetStatus((BidEnum.ECompleteStatus)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(ETask.Count))
                    {
                        obj = reader["Count"];
                        if (obj != DBNull.Value) model.SetCount(Convert.ToInt32(obj));
                    }
                    list.Add(model);
                }
            });
            return list;
        }

    }
}
