using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MPlan = Pro.BidSogou.Model.BidData.MPlan;
using EPlan = Pro.BidSogou.Model.BidData.ColumnName.EPlan;

namespace Pro.BidSogou.Dal.BidData
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：Plan 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public class DPlanBase : DBSqliteManager
    {
        /// <summary>
        /// 查询列：columns 为空时取全部列。
        /// </summary>
        protected void getColumnsStr(EPlan[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                foreach (EPlan column in columns)
                    sb.Append(" [" + column + "] ,");
                sb.RemoveLast(" ,");
            }
        }

        /// <summary>
        /// 获取一个 Insert 的Command（全部列）
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MPlan model)
        {
            SogouSchema.Ensure(connection);
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            string sqlText = "insert into [Plan]([PlanId],[AccountID],[PlanName],[Budget],[Pause],[OnlineStatus],[IsAccountRegions],[Regions],[DefaultRegion],[Groupcount],[Ideacount],[Keywordcount],[PriceRatioType],[PriceRatio],[Pinyin],[UpdateTime],[CreateTime]) values (@PlanId,@AccountID,@PlanName,@Budget,@Pause,@OnlineStatus,@IsAccountRegions,@Regions,@DefaultRegion,@Groupcount,@Ideacount,@Keywordcount,@PriceRatioType,@PriceRatio,@Pinyin,@UpdateTime,@CreateTime)";
            paramList.Add(new SQLiteParameter() { ParameterName = "PlanId", Value = model.PlanId });
            paramList.Add(new SQLiteParameter() { ParameterName = "AccountID", Value = model.AccountID });
            paramList.Add(new SQLiteParameter() { ParameterName = "PlanName", Value = model.PlanName });
            paramList.Add(new SQLiteParameter() { ParameterName = "Budget", Value = model.Budget });
            paramList.Add(new SQLiteParameter() { ParameterName = "Pause", Value = model.Pause });
            paramList.Add(new SQLiteParameter() { ParameterName = "OnlineStatus", Value = model.OnlineStatus });
            paramList.Add(new SQLiteParameter() { ParameterName = "IsAccountRegions", Value = model.IsAccountRegions });
            paramList.Add(new SQLiteParameter() { ParameterName = "Regions", Value = model.Regions });
            paramList.Add(new SQLiteParameter() { ParameterName = "DefaultRegion", Value = model.DefaultRegion });
            paramList.Add(new SQLiteParameter() { ParameterName = "Groupcount", Value = model.Groupcount });
            paramList.Add(new SQLiteParameter() { ParameterName = "Ideacount", Value = model.Ideacount });
            paramList.Add(new SQLiteParameter() { ParameterName = "Keywordcount", Value = model.Keywordcount });
            paramList.Add(new SQLiteParameter() { ParameterName = "PriceRatioType", Value = model.PriceRatioType });
            paramList.Add(new SQLiteParameter() { ParameterName = "PriceRatio", Value = model.PriceRatio });
            paramList.Add(new SQLiteParameter() { ParameterName = "Pinyin", Value = model.Pinyin });
            paramList.Add(new SQLiteParameter() { ParameterName = "UpdateTime", Value = model.UpdateTime });
            paramList.Add(new SQLiteParameter() { ParameterName = "CreateTime", Value = model.CreateTime });
            return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 获取一个 Update 的Command：只写 Is 标记为已赋值的列；wheres 为空时按 PlanId 更新本行。
        /// 没有要写的列时返回一条不改动任何行的 select。
        /// </summary>
        public virtual ICommand GetUpdateCommand(DbConnection connection, MPlan model, List<SqlWhere> wheres)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString(2048);
            bool hasData = false;
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("update [Plan] set ");
            if (model.IsAccountID)
            {
                hasData = true;
                sqlText.Append(" [AccountID] =@AccountID ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "AccountID", Value = model.AccountID });
            }
            if (model.IsPlanName)
            {
                hasData = true;
                sqlText.Append(" [PlanName] =@PlanName ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "PlanName", Value = model.PlanName });
            }
            if (model.IsBudget)
            {
                hasData = true;
                sqlText.Append(" [Budget] =@Budget ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Budget", Value = model.Budget });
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
            if (model.IsIsAccountRegions)
            {
                hasData = true;
                sqlText.Append(" [IsAccountRegions] =@IsAccountRegions ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "IsAccountRegions", Value = model.IsAccountRegions });
            }
            if (model.IsRegions)
            {
                hasData = true;
                sqlText.Append(" [Regions] =@Regions ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Regions", Value = model.Regions });
            }
            if (model.IsDefaultRegion)
            {
                hasData = true;
                sqlText.Append(" [DefaultRegion] =@DefaultRegion ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "DefaultRegion", Value = model.DefaultRegion });
            }
            if (model.IsGroupcount)
            {
                hasData = true;
                sqlText.Append(" [Groupcount] =@Groupcount ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Groupcount", Value = model.Groupcount });
            }
            if (model.IsIdeacount)
            {
                hasData = true;
                sqlText.Append(" [Ideacount] =@Ideacount ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Ideacount", Value = model.Ideacount });
            }
            if (model.IsKeywordcount)
            {
                hasData = true;
                sqlText.Append(" [Keywordcount] =@Keywordcount ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Keywordcount", Value = model.Keywordcount });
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
                sqlText.Append(" where [PlanId] =@key_PlanId");
                paramList.Add(new SQLiteParameter() { ParameterName = "key_PlanId", Value = model.PlanId });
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
            sqlText.Append("delete from [Plan] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 查询并返回List；只读取所选的列，DBNull 的列保持新对象的初值。
        /// </summary>
        public List<MPlan> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EPlan[] columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [Plan] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            HashSet<EPlan> selected = new HashSet<EPlan>();
            foreach (EPlan name in (columns == null || columns.Length == 0) ? (EPlan[])System.Enum.GetValues(typeof(EPlan)) : columns)
                selected.Add(name);
            List<MPlan> list = new List<MPlan>();
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MPlan model = new MPlan();
                    object obj = null;
                    if (selected.Contains(EPlan.PlanId))
                    {
                        obj = reader["PlanId"];
                        if (obj != DBNull.Value) model.SetPlanId(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EPlan.AccountID))
                    {
                        obj = reader["AccountID"];
                        if (obj != DBNull.Value) model.SetAccountID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EPlan.PlanName))
                    {
                        obj = reader["PlanName"];
                        if (obj != DBNull.Value) model.SetPlanName(Convert.ToString(obj));
                    }
                    if (selected.Contains(EPlan.Budget))
                    {
                        obj = reader["Budget"];
                        if (obj != DBNull.Value) model.SetBudget(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EPlan.Pause))
                    {
                        obj = reader["Pause"];
                        if (obj != DBNull.Value) model.SetPause(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EPlan.OnlineStatus))
                    {
                        obj = reader["OnlineStatus"];
                        if (obj != DBNull.Value) model.SetOnlineStatus(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EPlan.IsAccountRegions))
                    {
                        obj = reader["IsAccountRegions"];
                        if (obj != DBNull.Value) model.SetIsAccountRegions(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EPlan.Regions))
                    {
                        obj = reader["Regions"];
                        if (obj != DBNull.Value) model.SetRegions(Convert.ToString(obj));
                    }
                    if (selected.Contains(EPlan.DefaultRegion))
                    {
                        obj = reader["DefaultRegion"];
                        if (obj != DBNull.Value) model.SetDefaultRegion(Convert.ToString(obj));
                    }
                    if (selected.Contains(EPlan.Groupcount))
                    {
                        obj = reader["Groupcount"];
                        if (obj != DBNull.Value) model.SetGroupcount(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EPlan.Ideacount))
                    {
                        obj = reader["Ideacount"];
                        if (obj != DBNull.Value) model.SetIdeacount(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EPlan.Keywordcount))
                    {
                        obj = reader["Keywordcount"];
                        if (obj != DBNull.Value) model.SetKeywordcount(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EPlan.PriceRatioType))
                    {
                        obj = reader["PriceRatioType"];
                        if (obj != DBNull.Value) model.SetPriceRatioType(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EPlan.PriceRatio))
                    {
                        obj = reader["PriceRatio"];
                        if (obj != DBNull.Value) model.SetPriceRatio(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EPlan.Pinyin))
                    {
                        obj = reader["Pinyin"];
                        if (obj != DBNull.Value) model.SetPinyin(Convert.ToString(obj));
                    }
                    if (selected.Contains(EPlan.UpdateTime))
                    {
                        obj = reader["UpdateTime"];
                        if (obj != DBNull.Value) model.SetUpdateTime(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EPlan.CreateTime))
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
