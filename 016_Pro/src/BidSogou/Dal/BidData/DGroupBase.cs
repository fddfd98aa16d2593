using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MGroup = Pro.BidSogou.Model.BidData.MGroup;
using EGroup = Pro.BidSogou.Model.BidData.ColumnName.EGroup;

namespace Pro.BidSogou.Dal.BidData
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：Group 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public class DGroupBase : DBSqliteManager
    {
        /// <summary>
        /// 查询列：columns 为空时取全部列。
        /// </summary>
        protected void getColumnsStr(EGroup[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                foreach (EGroup column in columns)
                    sb.Append(" [" + column + "] ,");
                sb.RemoveLast(" ,");
            }
        }

        /// <summary>
        /// 获取一个 Insert 的Command（全部列）
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MGroup model)
        {
            SogouSchema.Ensure(connection);
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            string sqlText = "insert into [Group]([GroupID],[PlanID],[GroupName],[Price],[Pause],[OnlineStatus],[IdeaCount],[KeywordCount],[PriceRatioType],[PriceRatio],[Pinyin],[UpdateTime],[CreateTime]) values (@GroupID,@PlanID,@GroupName,@Price,@Pause,@OnlineStatus,@IdeaCount,@KeywordCount,@PriceRatioType,@PriceRatio,@Pinyin,@UpdateTime,@CreateTime)";
            paramList.Add(new SQLiteParameter() { ParameterName = "GroupID", Value = model.GroupID });
            paramList.Add(new SQLiteParameter() { ParameterName = "PlanID", Value = model.PlanID });
            paramList.Add(new SQLiteParameter() { ParameterName = "GroupName", Value = model.GroupName });
            paramList.Add(new SQLiteParameter() { ParameterName = "Price", Value = model.Price });
            paramList.Add(new SQLiteParameter() { ParameterName = "Pause", Value = model.Pause });
            paramList.Add(new SQLiteParameter() { ParameterName = "OnlineStatus", Value = model.OnlineStatus });
            paramList.Add(new SQLiteParameter() { ParameterName = "IdeaCount", Value = model.IdeaCount });
            paramList.Add(new SQLiteParameter() { ParameterName = "KeywordCount", Value = model.KeywordCount });
            paramList.Add(new SQLiteParameter() { ParameterName = "PriceRatioType", Value = model.PriceRatioType });
            paramList.Add(new SQLiteParameter() { ParameterName = "PriceRatio", Value = model.PriceRatio });
            paramList.Add(new SQLiteParameter() { ParameterName = "Pinyin", Value = model.Pinyin });
            paramList.Add(new SQLiteParameter() { ParameterName = "UpdateTime", Value = model.UpdateTime });
            paramList.Add(new SQLiteParameter() { ParameterName = "CreateTime", Value = model.CreateTime });
            return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 获取一个 Update 的Command：只写 Is 标记为已赋值的列；wheres 为空时按 GroupID 更新本行。
        /// 没有要写的列时返回一条不改动任何行的 select。
        /// </summary>
        public virtual ICommand GetUpdateCommand(DbConnection connection, MGroup model, List<SqlWhere> wheres)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString(2048);
            bool hasData = false;
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("update [Group] set ");
            if (model.IsPlanID)
            {
                hasData = true;
                sqlText.Append(" [PlanID] =@PlanID ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "PlanID", Value = model.PlanID });
            }
            if (model.IsGroupName)
            {
                hasData = true;
                sqlText.Append(" [GroupName] =@GroupName ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "GroupName", Value = model.GroupName });
            }
            if (model.IsPrice)
            {
                hasData = true;
                sqlText.Append(" [Price] =@Price ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Price", Value = model.Price });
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
            if (model.IsIdeaCount)
            {
                hasData = true;
                sqlText.Append(" [IdeaCount] =@IdeaCount ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "IdeaCount", Value = model.IdeaCount });
            }
            if (model.IsKeywordCount)
            {
                hasData = true;
                sqlText.Append(" [KeywordCount] =@KeywordCount ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "KeywordCount", Value = model.KeywordCount });
            }
            if (model.IsPriceRatioType)
            {
                hasData = true;
                sqlText.Append(" [PriceRatioType] =@PriceRatioType ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "PriceRatioType", Value = model.PriceRatioType });
            }
            if (model.IsPriceRatio)
            {
                hasData = true;
                sqlText.Append(" [PriceRatio] =@PriceRatio ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "PriceRatio", Value = model.PriceRatio });
            }
            if (model.IsPinyin)
            {
                hasData = true;
                sqlText.Append(" [Pinyin] =@Pinyin ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Pinyin", Value = model.Pinyin });
            }
            if (model.IsUpdateTime)
            {
                hasData = true;
                sqlText.Append(" [UpdateTime] =@UpdateTime ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "UpdateTime", Value = model.UpdateTime });
            }
            if (model.IsCreateTime)
            {
                hasData = true;
                sqlText.Append(" [CreateTime] =@CreateTime ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "CreateTime", Value = model.CreateTime });
            }
            if (!hasData)
                return new ICommand() { Connection = connection, SqlText = "select '0'" };
            sqlText.RemoveLast(" ,");
            if (wheres == null)
            {
                sqlText.Append(" where [GroupID] =@key_GroupID");
                paramList.Add(new SQLiteParameter() { ParameterName = "key_GroupID", Value = model.GroupID });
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
            sqlText.Append("delete from [Group] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 查询并返回List；只读取所选的列，DBNull 的列保持新对象的初值。
        /// </summary>
        public List<MGroup> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EGroup[] columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [Group] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            HashSet<EGroup> selected = new HashSet<EGroup>();
            foreach (EGroup name in (columns == null || columns.Length == 0) ? (EGroup[])System.Enum.GetValues(typeof(EGroup)) : columns)
                selected.Add(name);
            List<MGroup> list = new List<MGroup>();
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MGroup model = new MGroup();
                    object obj = null;
                    if (selected.Contains(EGroup.GroupID))
                    {
                        obj = reader["GroupID"];
                        if (obj != DBNull.Value) model.SetGroupID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EGroup.PlanID))
                    {
                        obj = reader["PlanID"];
                        if (obj != DBNull.Value) model.SetPlanID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EGroup.GroupName))
                    {
                        obj = reader["GroupName"];
                        if (obj != DBNull.Value) model.SetGroupName(Convert.ToString(obj));
                    }
                    if (selected.Contains(EGroup.Price))
                    {
                        obj = reader["Price"];
                        if (obj != DBNull.Value) model.SetPrice(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EGroup.Pause))
                    {
                        obj = reader["Pause"];
                        if (obj != DBNull.Value) model.SetPause(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EGroup.OnlineStatus))
                    {
                        obj = reader["OnlineStatus"];
                        if (obj != DBNull.Value) model.SetOnlineStatus(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EGroup.IdeaCount))
                    {
                        obj = reader["IdeaCount"];
                        if (obj != DBNull.Value) model.SetIdeaCount(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EGroup.KeywordCount))
                    {
                        obj = reader["KeywordCount"];
                        if (obj != DBNull.Value) model.SetKeywordCount(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EGroup.PriceRatioType))
                    {
                        obj = reader["PriceRatioType"];
                        if (obj != DBNull.Value) model.SetPriceRatioType(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EGroup.PriceRatio))
                    {
                        obj = reader["PriceRatio"];
                        if (obj != DBNull.Value) model.SetPriceRatio(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EGroup.Pinyin))
                    {
                        obj = reader["Pinyin"];
                        if (obj != DBNull.Value) model.SetPinyin(Convert.ToString(obj));
                    }
                    if (selected.Contains(EGroup.UpdateTime))
                    {
                        obj = reader["UpdateTime"];
                        if (obj != DBNull.Value) model.SetUpdateTime(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EGroup.CreateTime))
                    {
                        obj = reader["CreateTime"];
                        if (obj != DBNull.Value) model.SetCreateTime(Convert.ToDateTime(obj));
                    }
                    list.Add(model);
                }
            });
            return list;
        }

    }
}
