using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MBidRKeyword = Pro.BidSogou.Model.BidTaskRecord.MBidRKeyword;
using EBidRKeyword = Pro.BidSogou.Model.BidTaskRecord.ColumnName.EBidRKeyword;

namespace Pro.BidSogou.Dal.BidTaskRecord
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：BidRKeyword 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public class DBidRKeywordBase : DBSqliteManager
    {
        /// <summary>
        /// 获取一个 Insert 的Command（全部列）
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MBidRKeyword model)
        {
            SogouSchema.Ensure(connection);
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            string sqlText = "insert into [BidRKeyword]([UID],[KeywordID],[AccountID],[PlanID],[GroupID],[Keyword],[KRepeatTag],[Pause],[OnlineStatus],[MobileQuality],[PCQuality],[MatchType],[InitPCPrice],[PCPrice],[InitMobilePrice],[MobilePrice],[PriceChange],[PriceRatioType],[PriceRatio],[RCost],[RCpc],[RClick],[RImpression],[RCtr],[AccountName],[PlanName],[GroupName],[Visiturl],[Pinyin],[CreateTime],[UpdateTime]) values (@UID,@KeywordID,@AccountID,@PlanID,@GroupID,@Keyword,@KRepeatTag,@Pause,@OnlineStatus,@MobileQuality,@PCQuality,@MatchType,@InitPCPrice,@PCPrice,@InitMobilePrice,@MobilePrice,@PriceChange,@PriceRatioType,@PriceRatio,@RCost,@RCpc,@RClick,@RImpression,@RCtr,@AccountName,@PlanName,@GroupName,@Visiturl,@Pinyin,@CreateTime,@UpdateTime)";
            paramList.Add(new SQLiteParameter() { ParameterName = "UID", Value = model.UID });
            paramList.Add(new SQLiteParameter() { ParameterName = "KeywordID", Value = model.KeywordID });
            paramList.Add(new SQLiteParameter() { ParameterName = "AccountID", Value = model.AccountID });
            paramList.Add(new SQLiteParameter() { ParameterName = "PlanID", Value = model.PlanID });
            paramList.Add(new SQLiteParameter() { ParameterName = "GroupID", Value = model.GroupID });
            paramList.Add(new SQLiteParameter() { ParameterName = "Keyword", Value = model.Keyword });
            paramList.Add(new SQLiteParameter() { ParameterName = "KRepeatTag", Value = model.KRepeatTag });
            paramList.Add(new SQLiteParameter() { ParameterName = "Pause", Value = (int)model.Pause });
            paramList.Add(new SQLiteParameter() { ParameterName = "OnlineStatus", Value = (int)model.OnlineStatus });
            paramList.Add(new SQLiteParameter() { ParameterName = "MobileQuality", Value = model.MobileQuality });
            paramList.Add(new SQLiteParameter() { ParameterName = "PCQuality", Value = model.PCQuality });
            paramList.Add(new SQLiteParameter() { ParameterName = "MatchType", Value = (int)model.MatchType });
            paramList.Add(new SQLiteParameter() { ParameterName = "InitPCPrice", Value = model.InitPCPrice });
            paramList.Add(new SQLiteParameter() { ParameterName = "PCPrice", Value = model.PCPrice });
            paramList.Add(new SQLiteParameter() { ParameterName = "InitMobilePrice", Value = model.InitMobilePrice });
            paramList.Add(new SQLiteParameter() { ParameterName = "MobilePrice", Value = model.MobilePrice });
            paramList.Add(new SQLiteParameter() { ParameterName = "PriceChange", Value = model.PriceChange });
            paramList.Add(new SQLiteParameter() { ParameterName = "PriceRatioType", Value = (int)model.PriceRatioType });
            paramList.Add(new SQLiteParameter() { ParameterName = "PriceRatio", Value = model.PriceRatio });
            paramList.Add(new SQLiteParameter() { ParameterName = "RCost", Value = model.RCost });
            paramList.Add(new SQLiteParameter() { ParameterName = "RCpc", Value = model.RCpc });
            paramList.Add(new SQLiteParameter() { ParameterName = "RClick", Value = model.RClick });
            paramList.Add(new SQLiteParameter() { ParameterName = "RImpression", Value = model.RImpression });
            paramList.Add(new SQLiteParameter() { ParameterName = "RCtr", Value = model.RCtr });
            paramList.Add(new SQLiteParameter() { ParameterName = "AccountName", Value = model.AccountName });
            paramList.Add(new SQLiteParameter() { ParameterName = "PlanName", Value = model.PlanName });
            paramList.Add(new SQLiteParameter() { ParameterName = "GroupName", Value = model.GroupName });
            paramList.Add(new SQLiteParameter() { ParameterName = "Visiturl", Value = model.Visiturl });
            paramList.Add(new SQLiteParameter() { ParameterName = "Pinyin", Value = model.Pinyin });
            paramList.Add(new SQLiteParameter() { ParameterName = "CreateTime", Value = model.CreateTime });
            paramList.Add(new SQLiteParameter() { ParameterName = "UpdateTime", Value = model.UpdateTime });
            return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = paramList.ToArray() };
        }

    }
}
