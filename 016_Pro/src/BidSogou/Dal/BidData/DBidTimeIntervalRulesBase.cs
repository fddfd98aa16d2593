using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MBidTimeIntervalRules = Pro.BidSogou.Model.BidData.MBidTimeIntervalRules;
using EBidTimeIntervalRules = Pro.BidSogou.Model.BidData.ColumnName.EBidTimeIntervalRules;

namespace Pro.BidSogou.Dal.BidData
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：BidTimeIntervalRules 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public class DBidTimeIntervalRulesBase : DBSqliteManager
    {
        /// <summary>
        /// 查询列：columns 为空时取全部列。
        /// </summary>
        protected void getColumnsStr(EBidTimeIntervalRules[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                foreach (EBidTimeIntervalRules column in columns)
                    sb.Append(" [" + column + "] ,");
                sb.RemoveLast(" ,");
            }
        }

        /// <summary>
        /// 获取一个 Insert 的Command（全部列）
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MBidTimeIntervalRules model)
        {
            SogouSchema.Ensure(connection);
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            string sqlText = "insert into [BidTimeIntervalRules]([IntervalID],[KeywordID],[Device],[AdRankBegin],[AdRankEnd],[Type],[RankType],[MaxBid],[MaxBidType],[IsEnableEstimate],[RegionType],[Region],[DefaultRegion],[MinBid],[Ways],[Priority],[Strategy],[RestorePrice],[IntervalStart],[IntervalEnd],[CreateTime],[UpdateTime],[MinBidType]) values (@IntervalID,@KeywordID,@Device,@AdRankBegin,@AdRankEnd,@Type,@RankType,@MaxBid,@MaxBidType,@IsEnableEstimate,@RegionType,@Region,@DefaultRegion,@MinBid,@Ways,@Priority,@Strategy,@RestorePrice,@IntervalStart,@IntervalEnd,@CreateTime,@UpdateTime,@MinBidType)";
            paramList.Add(new SQLiteParameter() { ParameterName = "IntervalID", Value = model.IntervalID });
            paramList.Add(new SQLiteParameter() { ParameterName = "KeywordID", Value = model.KeywordID });
            paramList.Add(new SQLiteParameter() { ParameterName = "Device", Value = (int)model.Device });
            paramList.Add(new SQLiteParameter() { ParameterName = "AdRankBegin", Value = model.AdRankBegin });
            paramList.Add(new SQLiteParameter() { ParameterName = "AdRankEnd", Value = model.AdRankEnd });
            paramList.Add(new SQLiteParameter() { ParameterName = "Type", Value = (int)model.Type });
            paramList.Add(new SQLiteParameter() { ParameterName = "RankType", Value = model.RankType });
            paramList.Add(new SQLiteParameter() { ParameterName = "MaxBid", Value = model.MaxBid });
            paramList.Add(new SQLiteParameter() { ParameterName = "MaxBidType", Value = (int)model.MaxBidType });
            paramList.Add(new SQLiteParameter() { ParameterName = "IsEnableEstimate", Value = model.IsEnableEstimate });
            paramList.Add(new SQLiteParameter() { ParameterName = "RegionType", Value = (int)model.RegionType });
            paramList.Add(new SQLiteParameter() { ParameterName = "Region", Value = model.Region });
            paramList.Add(new SQLiteParameter() { ParameterName = "DefaultRegion", Value = model.DefaultRegion });
            paramList.Add(new SQLiteParameter() { ParameterName = "MinBid", Value = model.MinBid });
            paramList.Add(new SQLiteParameter() { ParameterName = "Ways", Value = (int)model.Ways });
            paramList.Add(new SQLiteParameter() { ParameterName = "Priority", Value = (int)model.Priority });
            paramList.Add(new SQLiteParameter() { ParameterName = "Strategy", Value = (int)model.Strategy });
            paramList.Add(new SQLiteParameter() { ParameterName = "RestorePrice", Value = model.RestorePrice });
            paramList.Add(new SQLiteParameter() { ParameterName = "IntervalStart", Value = model.IntervalStart });
            paramList.Add(new SQLiteParameter() { ParameterName = "IntervalEnd", Value = model.IntervalEnd });
            paramList.Add(new SQLiteParameter() { ParameterName = "CreateTime", Value = model.CreateTime });
            paramList.Add(new SQLiteParameter() { ParameterName = "UpdateTime", Value = model.UpdateTime });
            paramList.Add(new SQLiteParameter() { ParameterName = "MinBidType", Value = (int)model.MinBidType });
            return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 获取一个 Delete 的Command；wheres 为空时删除全部行。
        /// </summary>
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("delete from [BidTimeIntervalRules] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 查询并返回List；只读取所选的列，DBNull 的列保持新对象的初值。
        /// </summary>
        public List<MBidTimeIntervalRules> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EBidTimeIntervalRules[] columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [BidTimeIntervalRules] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            HashSet<EBidTimeIntervalRules> selected = new HashSet<EBidTimeIntervalRules>();
            foreach (EBidTimeIntervalRules name in (columns == null || columns.Length == 0) ? (EBidTimeIntervalRules[])System.Enum.GetValues(typeof(EBidTimeIntervalRules)) : columns)
                selected.Add(name);
            List<MBidTimeIntervalRules> list = new List<MBidTimeIntervalRules>();
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MBidTimeIntervalRules model = new MBidTimeIntervalRules();
                    object obj = null;
                    if (selected.Contains(EBidTimeIntervalRules.IntervalID))
                    {
                        obj = reader["IntervalID"];
                        if (obj != DBNull.Value) model.SetIntervalID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.KeywordID))
                    {
                        obj = reader["KeywordID"];
                        if (obj != DBNull.Value) model.SetKeywordID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.Device))
                    {
                        obj = reader["Device"];
                        if (obj != DBNull.Value) model.SetDevice((BidEnum.EDeviceType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.AdRankBegin))
                    {
                        obj = reader["AdRankBegin"];
                        if (obj != DBNull.Value) model.SetAdRankBegin(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.AdRankEnd))
                    {
                        obj = reader["AdRankEnd"];
                        if (obj != DBNull.Value) model.SetAdRankEnd(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.Type))
                    {
                        obj = reader["Type"];
                        if (obj != DBNull.Value) model.SetType((BidEnum.EBiddingRulesType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.RankType))
                    {
                        obj = reader["RankType"];
                        if (obj != DBNull.Value) model.SetRankType(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.MaxBid))
                    {
                        obj = reader["MaxBid"];
                        if (obj != DBNull.Value) model.SetMaxBid(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.MaxBidType))
                    {
                        obj = reader["MaxBidType"];
                        if (obj != DBNull.Value) model.SetMaxBidType((BidEnum.EFixedBidType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.IsEnableEstimate))
                    {
                        obj = reader["IsEnableEstimate"];
                        if (obj != DBNull.Value) model.SetIsEnableEstimate(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.RegionType))
                    {
                        obj = reader["RegionType"];
                        if (obj != DBNull.Value) model.SetRegionType((BidEnum.ERegionType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.Region))
                    {
                        obj = reader["Region"];
                        if (obj != DBNull.Value) model.SetRegion(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.DefaultRegion))
                    {
                        obj = reader["DefaultRegion"];
                        if (obj != DBNull.Value) model.SetDefaultRegion(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.MinBid))
                    {
                        obj = reader["MinBid"];
                        if (obj != DBNull.Value) model.SetMinBid(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.Ways))
                    {
                        obj = reader["Ways"];
                        if (obj != DBNull.Value) model.SetWays((BidEnum.EBiddingWays)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.Priority))
                    {
                        obj = reader["Priority"];
                        if (obj != DBNull.Value) model.SetPriority((BidEnum.EPriority)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.Strategy))
                    {
                        obj = reader["Strategy"];
                        if (obj != DBNull.Value) model.SetStrategy((BidEnum.EBiddingRulesStrategy)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.RestorePrice))
                    {
                        obj = reader["RestorePrice"];
                        if (obj != DBNull.Value) model.SetRestorePrice(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.IntervalStart))
                    {
                        obj = reader["IntervalStart"];
                        if (obj != DBNull.Value) model.SetIntervalStart(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.IntervalEnd))
                    {
                        obj = reader["IntervalEnd"];
                        if (obj != DBNull.Value) model.SetIntervalEnd(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.CreateTime))
                    {
                        obj = reader["CreateTime"];
                        if (obj != DBNull.Value) model.SetCreateTime(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.UpdateTime))
                    {
                        obj = reader["UpdateTime"];
                        if (obj != DBNull.Value) model.SetUpdateTime(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EBidTimeIntervalRules.MinBidType))
                    {
                        obj = reader["MinBidType"];
                        if (obj != DBNull.Value) model.SetMinBidType((BidEnum.EFixedBidType)Convert.ToInt32(obj));
                    }
                    list.Add(model);
                }
            });
            return list;
        }

    }
}
