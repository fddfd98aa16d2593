/*
 * Runs a date-bounded query over TaskRecordLog for one keyword and maps each returned row to an
 * MTaskRecordLog. GetHistoryRecordCommand only puts the SQL text, the parameters and the
 * connection together into an ICommand. GetHistoryRecordList builds that command and passes it,
 * with the same connection, to the inherited GetDataReader. It then fills a list inside the reader
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidQH360.Model.BidTaskRecord;
using Pro.BidSqlite;

namespace Pro.BidQH360.Dal.BidTaskRecord
    {
    public class DTaskRecordLog : DTaskRecordLogBase
        {
        /// <summary>
        /// 获取命令
        /// </summary>
        /// <param name="keywordid">关键词id</param>
        /// <returns></returns>
        public ICommand GetHistoryRecordCommand(DbConnection connection, long keywordid, DateTime startDate,DateTime endDate)
            {
            // Both dates are reduced to yyyy-MM-dd text, so any time of day on startDate is
            // dropped and the range starts at midnight of that day.
            SQLiteParameter[] parameters = new SQLiteParameter[]
                {
                new SQLiteParameter("@KeywordId", keywordid),
                new SQLiteParameter("@StartDate", startDate.ToString("yyyy-MM-dd")),
                new SQLiteParameter("@EndDate", endDate.Date.AddDays(1).ToString("yyyy-MM-dd"))
                };
            // The start bound is inclusive and the end bound is the day after the end date,
            // exclusive, so every time of day on the end day is included. ORDER BY DESC puts the
            // newest rows first.
            var sqltext = "SELECT * FROM TaskRecordLog WHERE KeywordId=@KeywordId AND CreateTime >= @StartDate AND CreateTime < @EndDate ORDER BY CreateTime DESC;";
            // The command is returned without being executed; GetHistoryRecordList is what runs it
            // through GetDataReader.
            ICommand command = new ICommand()
                {
                Connection = connection
                };
            command.Parameters = parameters;
            command.SqlText = sqltext;
            return command;
            }

        /// <summary>
        /// keywrodid, startDate and endDate are passed unchanged to GetHistoryRecordCommand. When
        /// no rows match, the result is an empty list, not null.
        /// </summary>
        public List<MTaskRecordLog> GetHistoryRecordList(DbConnection connection, long keywrodid, DateTime startDate, DateTime endDate)
            {
            ICommand command = GetHistoryRecordCommand(connection, keywrodid, startDate, endDate);
            List<MTaskRecordLog> list = new List<MTaskRecordLog>();
            // The list is filled inside this callback, so it is complete only after GetDataReader
            // has returned.
            GetDataReader(connection, command, delegate (System.Data.Common.DbDataReader reader)
            {
                // Each row in the result set becomes one model, read column by column under the
                // names that MTaskRecordLog.GetColumnString returns.
                while (reader.Read())
                {
                    MTaskRecordLog m = new MTaskRecordLog();
                    object value = null;
                    value = reader[MTaskRecordLog.GetColumnString(ColumnName.ETaskRecordLog.Loguuid)];
                    // A DBNull column skips its setter, so that property keeps whatever value a
                    // new MTaskRecordLog starts with.
                    if (value != DBNull.Value)
                        m.SetLoguuid((string)value);
                    value = reader[MTaskRecordLog.GetColumnString(ColumnName.ETaskRecordLog.Taskuuid)];
                    if (value != DBNull.Value)
                        m.SetTaskuuid((string)value);
                    value = reader[MTaskRecordLog.GetColumnString(ColumnName.ETaskRecordLog.Biddinguuid)];
                    if (value != DBNull.Value)
                        m.SetBiddinguuid((string)value);
                    value = reader[MTaskRecordLog.GetColumnString(ColumnName.ETaskRecordLog.AccountId)];
                    // These casts are unboxing conversions, so each stored value must already have
                    // exactly the named type (Int64, Double, Int32, String or DateTime).
                    if (value != DBNull.Value)
                        m.SetAccountId((Int64)value);
                    value = reader[MTaskRecordLog.GetColumnString(ColumnName.ETaskRecordLog.KeywordId)];
                    if (value != DBNull.Value)
                        m.SetKeywordId((Int64)value);
                    value = reader[MTaskRecordLog.GetColumnString(ColumnName.ETaskRecordLog.CurrentPrice)];
                    if (value != DBNull.Value)
                        m.SetCurrentPrice((Double)value);
                    value = reader[MTaskRecordLog.GetColumnString(ColumnName.ETaskRecordLog.CurrentPostion)];
                    if (value != DBNull.Value)
                        m.SetCurrentPostion((Int32)value);
                    value = reader[MTaskRecordLog.GetColumnString(ColumnName.ETaskRecordLog.CurrentRank)];
                    if (value != DBNull.Value)
                        m.SetCurrentRank((Int32)value);
                    value = reader[MTaskRecordLog.GetColumnString(ColumnName.ETaskRecordLog.HistoryPrice)];
                    if (value != DBNull.Value)
                        m.SetHistoryPrice((Double)value);
                    value = reader[MTaskRecordLog.GetColumnString(ColumnName.ETaskRecordLog.HistoryPostion)];
                    if (value != DBNull.Value)
                        m.SetHistoryPostion((Int32)value);
                    value = reader[MTaskRecordLog.GetColumnString(ColumnName.ETaskRecordLog.HistoryRank)];
                    if (value != DBNull.Value)
                        m.SetHistoryRank((Int32)value);
                    value = reader[MTaskRecordLog.GetColumnString(ColumnName.ETaskRecordLog.DValue)];
                    if (value != DBNull.Value)
                        m.SetDValue((Double)value);
                    value = reader[MTaskRecordLog.GetColumnString(ColumnName.ETaskRecordLog.StatusKeyword)];
                    if (value != DBNull.Value)
                        m.SetStatusKeyword((Int32)value);
                    value = reader[MTaskRecordLog.GetColumnString(ColumnName.ETaskRecordLog.ServiceTaskId)];
                    if (value != DBNull.Value)
                        m.SetServiceTaskId((String)value);
                    value = reader[MTaskRecordLog.GetColumnString(ColumnName.ETaskRecordLog.CreateTime)];
                    if (value != DBNull.Value)
                        m.SetCreateTime((DateTime)value);
                    // Rows are appended in reader order, so the list stays newest first, as ORDER
                    // BY CreateTime DESC returns them.
                    list.Add(m);
                }
            });
            return list;
            }
        }
    }
