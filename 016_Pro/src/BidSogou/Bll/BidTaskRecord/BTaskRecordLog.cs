using System.Collections.Generic;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using MTaskRecordLog = Pro.BidSogou.Model.BidTaskRecord.MTaskRecordLog;
using ETaskRecordLog = Pro.BidSogou.Model.BidTaskRecord.ColumnName.ETaskRecordLog;

namespace Pro.BidSogou.Bll.BidTaskRecord
{
    /// <summary>
    /// 竞价任务每一次出价的记录。
    /// </summary>
    public class BTaskRecordLog : BTaskRecordLogBase
    {
        /// <summary>
        /// 一个任务的出价记录，按记录时间先后排列；没有时为空表，读库失败时为 null。
        /// </summary>
        public static List<MTaskRecordLog> GetTaskLog(string taskuuid, DBKey dbKey)
        {
            if (string.IsNullOrEmpty(taskuuid)) return new List<MTaskRecordLog>();
            return GetList(dbKey, new List<SqlWhere>
            {
                new SqlWhere { ColumnName = ETaskRecordLog.Taskuuid.ToString(), Search = SearchSign.Equal, Value = taskuuid }
            }, new List<SqlSort>
            {
                new SqlSort { ColumnName = ETaskRecordLog.CreateTime.ToString(), Order = Order.Asc }
            });
        }
    }
}
