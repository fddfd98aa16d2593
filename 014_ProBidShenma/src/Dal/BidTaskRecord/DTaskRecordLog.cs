/*
 * Reads one keyword's task log rows from SQLite within a time window and maps them into
 * MTaskRecordLog objects. GetHistoryRecordCommand builds a parameterised query, and
 * GetHistoryRecordList runs it through the inherited GetDataReader, copying each non-null column
 * into a new model with that model's setters. Both methods take the same caller-owned connection,
 * which is stored on the command and also passed to GetDataReader.
 */
using System;
using System.Collections.Generic;
using Pro.BidShenma.Model.BidTaskRecord;
using Pro.BidShenma.Model.BidTaskRecord.ColumnName;
using System.Data.Common;

using Pro.BidSqlite;
using System.Data.SQLite;



namespace Pro.BidShenma.Dal.BidTaskRecord
{
    public class DTaskRecordLog:Pro.BidShenma.Dal.BidTaskRecord.DTaskRecordLogBase
    {

        /// <summary>
        /// Only builds the command and does not run it; the caller's connection is attached as is.
        /// </summary>
        public Pro.BidSqlite.ICommand GetHistoryRecordCommand(DbConnection connection,long keywordid,DateTime startDate,DateTime endDate)
        {
            // Both dates are sent as text in a fixed-width, zero-padded, most-significant-first
            // format, so plain string comparison against CreateTime orders them by time, provided
            // CreateTime is stored as text in the same format.
            SQLiteParameter[] sQLiteParameters = new SQLiteParameter[] {
                new SQLiteParameter("@KeywordId", keywordid),
                new SQLiteParameter("@StartDate", startDate.ToString("yyyy-MM-dd HH:mm:ss")),
                new SQLiteParameter("@EndDate", endDate.ToString("yyyy-MM-dd HH:mm:ss"))
            };

            // Both bounds are inclusive, so a row whose CreateTime exactly equals startDate or
            // endDate is returned; with seconds precision, any fraction of a second on the inputs
            // is dropped by the formatting above.
            string sqlText= @"SELECT* FROM TaskRecordLog WHERE KeywordId=@KeywordId 
 AND CreateTime>=@StartDate AND CreateTime<=@EndDate";

            ICommand cmd = new ICommand() { Connection = connection, Parameters = sQLiteParameters, SqlText = sqlText };

            return cmd;
        }

        /// <summary>
        /// Returns an empty list rather than null when no rows match, because the list is created
        /// before the query runs.
        /// </summary>
        public List<MTaskRecordLog> GetHistoryRecordList(DbConnection connection, long keywrodid, DateTime startDate, DateTime endDate)
        {

            List< MTaskRecordLog> list = new List<MTaskRecordLog>();
            ICommand cmd = GetHistoryRecordCommand( connection, keywrodid,  startDate,  endDate);
            // Rows are read and converted inside the callback passed to GetDataReader from the
            // base class, which receives the open reader.
            this.GetDataReader(connection, cmd, (DbDataReader reader) =>
            {
                while (reader.Read())
                {
                    MTaskRecordLog item = new MTaskRecordLog();

                    // For every column, a DBNull value skips the setter, so that property keeps
                    // whatever default the new MTaskRecordLog gives it.
                    object value = null;

                    // Column names come from MTaskRecordLog.GetColumnString for each
                    // ETaskRecordLog member, so a renamed column only needs that mapping updated.
                    value = reader[MTaskRecordLog.GetColumnString(ETaskRecordLog.Loguuid)];
                    if (value != DBNull.Value)
                    {
                        item.SetLoguuid((string)value);
                    }

                    value = reader[MTaskRecordLog.GetColumnString(ETaskRecordLog.Taskuuid)];
                    if (value != DBNull.Value)
                    {
                        item.SetTaskuuid((string)value);
                    }

                    value = reader[MTaskRecordLog.GetColumnString(ETaskRecordLog.Biddinguuid)];
                    if (value != DBNull.Value)
                    {
                        item.SetBiddinguuid((string)value);
                    }

                    // The casts below are unboxing casts, so each column's value must already be
                    // exactly long, double, int, string or DateTime as written, or an
                    // InvalidCastException is thrown.
                    value = reader[MTaskRecordLog.GetColumnString(ETaskRecordLog.AccountId)];
                    if (value != DBNull.Value)
                    {
                        item.SetAccountId((long)value);
                    }

                    value = reader[MTaskRecordLog.GetColumnString(ETaskRecordLog.KeywordId)];
                    if (value != DBNull.Value)
                    {
                        item.SetKeywordId((long)value);
                    }

                    value = reader[MTaskRecordLog.GetColumnString(ETaskRecordLog.CurrentPrice)];
                    if (value != DBNull.Value)
                    {
                        item.SetCurrentPrice((double)value);
                    }

                    value = reader[MTaskRecordLog.GetColumnString(ETaskRecordLog.CurrentPostion)];
                    if (value != DBNull.Value)
                    {
                        item.SetCurrentPostion((int)value);
                    }

                    value = reader[MTaskRecordLog.GetColumnString(ETaskRecordLog.CurrentRank)];
                    if (value != DBNull.Value)
                    {
                        item.SetCurrentRank((int)value);
                    }

                    value = reader[MTaskRecordLog.GetColumnString(ETaskRecordLog.HistoryPrice)];
                    if (value != DBNull.Value)
                    {
                        item.SetHistoryPrice((double)value);
                    }

                    value = reader[MTaskRecordLog.GetColumnString(ETaskRecordLog.HistoryPostion)];
                    if (value != DBNull.Value)
                    {
                        item.SetHistoryPostion((int)value);
                    }

                    value = reader[MTaskRecordLog.GetColumnString(ETaskRecordLog.HistoryRank)];
                    if (value != DBNull.Value)
                    {
                        item.SetHistoryRank((int)value);
                    }

                    value = reader[MTaskRecordLog.GetColumnString(ETaskRecordLog.DValue)];
                    if (value != DBNull.Value)
                    {
                        item.SetDValue((double)value);
                    }

                    value = reader[MTaskRecordLog.GetColumnString(ETaskRecordLog.StatusKeyword)];
                    if (value != DBNull.Value)
                    {
                        item.SetStatusKeyword((int)value);
                    }

                    value = reader[MTaskRecordLog.GetColumnString(ETaskRecordLog.ServiceTaskId)];
                    if (value != DBNull.Value)
                    {
                        item.SetServiceTaskId((string)value);
                    }

                    // Filled from the stored column value directly, not from the formatted string
                    // used in the WHERE clause.
                    value = reader[MTaskRecordLog.GetColumnString(ETaskRecordLog.CreateTime)];
                    if (value != DBNull.Value)
                    {
                        item.SetCreateTime((DateTime)value);
                    }
                    // One model per row, added in the order the reader returns rows; the query has
                    // no ORDER BY.
                    list.Add(item);

                }
            });


            return list;
        }

    }
}
