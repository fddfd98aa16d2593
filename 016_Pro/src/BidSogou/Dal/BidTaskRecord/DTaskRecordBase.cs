using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MTaskRecord = Pro.BidSogou.Model.BidTaskRecord.MTaskRecord;
using ETaskRecord = Pro.BidSogou.Model.BidTaskRecord.ColumnName.ETaskRecord;

namespace Pro.BidSogou.Dal.BidTaskRecord
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：TaskRecord 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public class DTaskRecordBase : DBSqliteManager
    {
        /// <summary>
        /// 获取一个 Insert 的Command（全部列）
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MTaskRecord model)
        {
            SogouSchema.Ensure(connection);
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            string sqlText = "insert into [TaskRecord]([Taskuuid],[KeywordId],[Keyword],[AccountId],[Priority],[BeginTime],[EndTime],[Status],[Count]) values (@Taskuuid,@KeywordId,@Keyword,@AccountId,@Priority,@BeginTime,@EndTime,@Status,@Count)";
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

    }
}
