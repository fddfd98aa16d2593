using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MTaskRecordLog = Pro.BidSogou.Model.BidTaskRecord.MTaskRecordLog;
using ETaskRecordLog = Pro.BidSogou.Model.BidTaskRecord.ColumnName.ETaskRecordLog;

namespace Pro.BidSogou.Dal.BidTaskRecord
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：TaskRecordLog 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public class DTaskRecordLogBase : DBSqliteManager
    {
        /// <summary>
        /// 获取一个 Insert 的Command（全部列）
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MTaskRecordLog model)
        {
            SogouSchema.Ensure(connection);
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            string sqlText = "insert into [TaskRecordLog]([Loguuid],[Taskuuid],[Biddinguuid],[AccountId],[KeywordId],[CurrentPrice],[CurrentPostion],[CurrentRank],[HistoryPrice],[HistoryPostion],[HistoryRank],[DValue],[StatusKeyword],[ServiceTaskId],[CreateTime]) values (@Loguuid,@Taskuuid,@Biddinguuid,@AccountId,@KeywordId,@CurrentPrice,@CurrentPostion,@CurrentRank,@HistoryPrice,@HistoryPostion,@HistoryRank,@DValue,@StatusKeyword,@ServiceTaskId,@CreateTime)";
            paramList.Add(new SQLiteParameter() { ParameterName = "Loguuid", Value = model.Loguuid });
            paramList.Add(new SQLiteParameter() { ParameterName = "Taskuuid", Value = model.Taskuuid });
            paramList.Add(new SQLiteParameter() { ParameterName = "Biddinguuid", Value = model.Biddinguuid });
            paramList.Add(new SQLiteParameter() { ParameterName = "AccountId", Value = model.AccountId });
            paramList.Add(new SQLiteParameter() { ParameterName = "KeywordId", Value = model.KeywordId });
            paramList.Add(new SQLiteParameter() { ParameterName = "CurrentPrice", Value = model.CurrentPrice });
            paramList.Add(new SQLiteParameter() { ParameterName = "CurrentPostion", Value = model.CurrentPostion });
            paramList.Add(new SQLiteParameter() { ParameterName = "CurrentRank", Value = model.CurrentRank });
            paramList.Add(new SQLiteParameter() { ParameterName = "HistoryPrice", Value = model.HistoryPrice });
            paramList.Add(new SQLiteParameter() { ParameterName = "HistoryPostion", Value = model.HistoryPostion });
            paramList.Add(new SQLiteParameter() { ParameterName = "HistoryRank", Value = model.HistoryRank });
            paramList.Add(new SQLiteParameter() { ParameterName = "DValue", Value = model.DValue });
            paramList.Add(new SQLiteParameter() { ParameterName = "StatusKeyword", Value = model.StatusKeyword });
            paramList.Add(new SQLiteParameter() { ParameterName = "ServiceTaskId", Value = model.ServiceTaskId });
            paramList.Add(new SQLiteParameter() { ParameterName = "CreateTime", Value = model.CreateTime });
            return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = paramList.ToArray() };
        }

    }
}
