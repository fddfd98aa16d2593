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
        /// 查询列：columns 为空时取全部列。
        /// </summary>
        protected void getColumnsStr(ETaskRecordLog[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                foreach (ETaskRecordLog column in columns)
                    sb.Append(" [" + column + "] ,");
                sb.RemoveLast(" ,");
            }
        }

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

        /// <summary>
        /// 查询并返回List；只读取所选的列，DBNull 的列保持新对象的初值。
        /// </summary>
        public List<MTaskRecordLog> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ETaskRecordLog[] columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [TaskRecordLog] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            HashSet<ETaskRecordLog> selected = new HashSet<ETaskRecordLog>();
            foreach (ETaskRecordLog name in (columns == null || columns.Length == 0) ? (ETaskRecordLog[])System.Enum.GetValues(typeof(ETaskRecordLog)) : columns)
                selected.Add(name);
            List<MTaskRecordLog> list = new List<MTaskRecordLog>();
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MTaskRecordLog model = new MTaskRecordLog();
                    object obj = null;
                    if (selected.Contains(ETaskRecordLog.Loguuid))
                    {
                        obj = reader["Loguuid"];
                        if (obj != DBNull.Value) model.SetLoguuid(Convert.ToString(obj));
                    }
                    if (selected.Contains(ETaskRecordLog.Taskuuid))
                    {
                        obj = reader["Taskuuid"];
                        if (obj != DBNull.Value) model.SetTaskuuid(Convert.ToString(obj));
                    }
                    if (selected.Contains(ETaskRecordLog.Biddinguuid))
                    {
                        obj = reader["Biddinguuid"];
                        if (obj != DBNull.Value) model.SetBiddinguuid(Convert.ToString(obj));
                    }
                    if (selected.Contains(ETaskRecordLog.AccountId))
                    {
                        obj = reader["AccountId"];
                        if (obj != DBNull.Value) model.SetAccountId(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(ETaskRecordLog.KeywordId))
                    {
                        obj = reader["KeywordId"];
                        if (obj != DBNull.Value) model.SetKeywordId(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(ETaskRecordLog.CurrentPrice))
                    {
                        obj = reader["CurrentPrice"];
                        if (obj != DBNull.Value) model.SetCurrentPrice(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(ETaskRecordLog.CurrentPostion))
                    {
                        obj = reader["CurrentPostion"];
                        if (obj != DBNull.Value) model.SetCurrentPostion(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(ETaskRecordLog.CurrentRank))
                    {
                        obj = reader["CurrentRank"];
                        if (obj != DBNull.Value) model.SetCurrentRank(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(ETaskRecordLog.HistoryPrice))
                    {
                        obj = reader["HistoryPrice"];
                        if (obj != DBNull.Value) model.SetHistoryPrice(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(ETaskRecordLog.HistoryPostion))
                    {
                        obj = reader["HistoryPostion"];
                        if (obj != DBNull.Value) model.SetHistoryPostion(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(ETaskRecordLog.HistoryRank))
                    {
                        obj = reader["HistoryRank"];
                        if (obj != DBNull.Value) model.SetHistoryRank(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(ETaskRecordLog.DValue))
                    {
                        obj = reader["DValue"];
                        if (obj != DBNull.Value) model.SetDValue(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(ETaskRecordLog.StatusKeyword))
                    {
                        obj = reader["StatusKeyword"];
                        if (obj != DBNull.Value) model.SetStatusKeyword(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(ETaskRecordLog.ServiceTaskId))
                    {
                        obj = reader["ServiceTaskId"];
                        if (obj != DBNull.Value) model.SetServiceTaskId(Convert.ToString(obj));
                    }
                    if (selected.Contains(ETaskRecordLog.CreateTime))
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
