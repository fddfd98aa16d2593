using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MBidRankMemory = Pro.BidSogou.Model.BidData.MBidRankMemory;
using EBidRankMemory = Pro.BidSogou.Model.BidData.ColumnName.EBidRankMemory;

namespace Pro.BidSogou.Dal.BidData
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：BidRankMemory 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public class DBidRankMemoryBase : DBSqliteManager
    {
        /// <summary>
        /// 查询列：columns 为空时取全部列。
        /// </summary>
        protected void getColumnsStr(EBidRankMemory[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                foreach (EBidRankMemory column in columns)
                    sb.Append(" [" + column + "] ,");
                sb.RemoveLast(" ,");
            }
        }

        /// <summary>
        /// 获取一个 Insert 的Command（全部列）
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MBidRankMemory model)
        {
            SogouSchema.Ensure(connection);
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            string sqlText = "insert into [BidRankMemory]([KeywordId],[Device],[Region],[AccountId],[Keyword],[RuleFlag],[Price],[Postion],[Rank],[FinishTaskuuid],[RankState],[UpdateDate]) values (@KeywordId,@Device,@Region,@AccountId,@Keyword,@RuleFlag,@Price,@Postion,@Rank,@FinishTaskuuid,@RankState,@UpdateDate)";
            paramList.Add(new SQLiteParameter() { ParameterName = "KeywordId", Value = model.KeywordId });
            paramList.Add(new SQLiteParameter() { ParameterName = "Device", Value = model.Device });
            paramList.Add(new SQLiteParameter() { ParameterName = "Region", Value = model.Region });
            paramList.Add(new SQLiteParameter() { ParameterName = "AccountId", Value = model.AccountId });
            paramList.Add(new SQLiteParameter() { ParameterName = "Keyword", Value = model.Keyword });
            paramList.Add(new SQLiteParameter() { ParameterName = "RuleFlag", Value = model.RuleFlag });
            paramList.Add(new SQLiteParameter() { ParameterName = "Price", Value = model.Price });
            paramList.Add(new SQLiteParameter() { ParameterName = "Postion", Value = model.Postion });
            paramList.Add(new SQLiteParameter() { ParameterName = "Rank", Value = model.Rank });
            paramList.Add(new SQLiteParameter() { ParameterName = "FinishTaskuuid", Value = model.FinishTaskuuid });
            paramList.Add(new SQLiteParameter() { ParameterName = "RankState", Value = model.RankState });
            paramList.Add(new SQLiteParameter() { ParameterName = "UpdateDate", Value = model.UpdateDate });
            return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 获取一个 Update 的Command：只写 Is 标记为已赋值的列；wheres 为空时按 KeywordId 更新本行。
        /// 没有要写的列时返回一条不改动任何行的 select。
        /// </summary>
        public virtual ICommand GetUpdateCommand(DbConnection connection, MBidRankMemory model, List<SqlWhere> wheres)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString(2048);
            bool hasData = false;
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("update [BidRankMemory] set ");
            if (model.IsDevice)
            {
                hasData = true;
                sqlText.Append(" [Device] =@Device ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Device", Value = model.Device });
            }
            if (model.IsRegion)
            {
                hasData = true;
                sqlText.Append(" [Region] =@Region ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Region", Value = model.Region });
            }
            if (model.IsAccountId)
            {
                hasData = true;
                sqlText.Append(" [AccountId] =@AccountId ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "AccountId", Value = model.AccountId });
            }
            if (model.IsKeyword)
            {
                hasData = true;
                sqlText.Append(" [Keyword] =@Keyword ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Keyword", Value = model.Keyword });
            }
            if (model.IsRuleFlag)
            {
                hasData = true;
                sqlText.Append(" [RuleFlag] =@RuleFlag ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "RuleFlag", Value = model.RuleFlag });
            }
            if (model.IsPrice)
            {
                hasData = true;
                sqlText.Append(" [Price] =@Price ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Price", Value = model.Price });
            }
            if (model.IsPostion)
            {
                hasData = true;
                sqlText.Append(" [Postion] =@Postion ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Postion", Value = model.Postion });
            }
            if (model.IsRank)
            {
                hasData = true;
                sqlText.Append(" [Rank] =@Rank ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Rank", Value = model.Rank });
            }
            if (model.IsFinishTaskuuid)
            {
                hasData = true;
                sqlText.Append(" [FinishTaskuuid] =@FinishTaskuuid ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "FinishTaskuuid", Value = model.FinishTaskuuid });
            }
            if (model.IsRankState)
            {
                hasData = true;
                sqlText.Append(" [RankState] =@RankState ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "RankState", Value = model.RankState });
            }
            if (model.IsUpdateDate)
            {
                hasData = true;
                sqlText.Append(" [UpdateDate] =@UpdateDate ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "UpdateDate", Value = model.UpdateDate });
            }
            if (!hasData)
                return new ICommand() { Connection = connection, SqlText = "select '0'" };
            sqlText.RemoveLast(" ,");
            if (wheres == null)
            {
                sqlText.Append(" where [KeywordId] =@key_KeywordId");
                paramList.Add(new SQLiteParameter() { ParameterName = "key_KeywordId", Value = model.KeywordId });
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
            sqlText.Append("delete from [BidRankMemory] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 查询并返回List；只读取所选的列，DBNull 的列保持新对象的初值。
        /// </summary>
        public List<MBidRankMemory> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EBidRankMemory[] columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [BidRankMemory] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            HashSet<EBidRankMemory> selected = new HashSet<EBidRankMemory>();
            foreach (EBidRankMemory name in (columns == null || columns.Length == 0) ? (EBidRankMemory[])System.Enum.GetValues(typeof(EBidRankMemory)) : columns)
                selected.Add(name);
            List<MBidRankMemory> list = new List<MBidRankMemory>();
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MBidRankMemory model = new MBidRankMemory();
                    object obj = null;
                    if (selected.Contains(EBidRankMemory.KeywordId))
                    {
                        obj = reader["KeywordId"];
                        if (obj != DBNull.Value) model.SetKeywordId(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidRankMemory.Device))
                    {
                        obj = reader["Device"];
                        if (obj != DBNull.Value) model.SetDevice(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRankMemory.Region))
                    {
                        obj = reader["Region"];
                        if (obj != DBNull.Value) model.SetRegion(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRankMemory.AccountId))
                    {
                        obj = reader["AccountId"];
                        if (obj != DBNull.Value) model.SetAccountId(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidRankMemory.Keyword))
                    {
                        obj = reader["Keyword"];
                        if (obj != DBNull.Value) model.SetKeyword(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidRankMemory.RuleFlag))
                    {
                        obj = reader["RuleFlag"];
                        if (obj != DBNull.Value) model.SetRuleFlag(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidRankMemory.Price))
                    {
                        obj = reader["Price"];
                        if (obj != DBNull.Value) model.SetPrice(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidRankMemory.Postion))
                    {
                        obj = reader["Postion"];
                        if (obj != DBNull.Value) model.SetPostion(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRankMemory.Rank))
                    {
                        obj = reader["Rank"];
                        if (obj != DBNull.Value) model.SetRank(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRankMemory.FinishTaskuuid))
                    {
                        obj = reader["FinishTaskuuid"];
                        if (obj != DBNull.Value) model.SetFinishTaskuuid(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidRankMemory.RankState))
                    {
                        obj = reader["RankState"];
                        if (obj != DBNull.Value) model.SetRankState(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRankMemory.UpdateDate))
                    {
                        obj = reader["UpdateDate"];
                        if (obj != DBNull.Value) model.SetUpdateDate(Convert.ToDateTime(obj));
                    }
                    list.Add(model);
                }
            });
            return list;
        }

    }
}
