/*
 * Adds two task-record helpers to the inherited base: deleting records that match a task id, and
 * queueing an asynchronous insert of one record. The insert is skipped when history saving is off
 * in MBidSystemConfig.
 */
namespace Pro.BidQH360.Bll.BidTaskRecord
{
    using Pro.BidQH360.Model.BidTaskRecord;
    using Pro.Bidding.SQLite;
    using Pro.BidSqlite;
    using Pro.Bll.ProConfig.BidQH360.BidSystemSetConfig;
    using System;
    using System.Collections.Generic;
    using Pro.BidSqlite.DBLog;

    public class BTaskRecord : BTaskRecordBase
    {
        public static bool DeleteRecByTaskuuid(DBKey key, string taskid)
        {
            // The filter has one equality condition on the Taskuuid column, whose name is taken
            // from the enum member's ToString text.
            List<SqlWhere> wheres = new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.ETaskRecord.Taskuuid.ToString(), Search = SearchSign.Equal, Value = taskid } };
            return BTaskRecordBase.Delete(key,wheres);
        }
        public static void AsynInsert(DBKey dbKey, MTaskRecord mTaskRecord, DBNonQueryCallBack callback = null)
        {
            try
            {
                // When history saving is off, this returns at once without invoking the callback.
                if (!MBidSystemConfig.SaveHistoryRecord)
                {
                    return;
                }
                if (null == mTaskRecord)
                {
                    // Because this is thrown inside the try, the catch below turns it into a log
                    // entry and a Fail callback.
                    throw new Exception("抓取数据添加到指定数据库出错:记录对象为NULL!");
                }

                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand icm = mDTaskRecord.GetInsertCommand(conn, mTaskRecord);
                mDTaskRecord.AsynchroExec(conn, icm, callback);
            }
            catch (Exception e)
            {
                if (null != callback)
                {
                    // Errors are reported only through this callback and the log, with AllCount 0;
                    // nothing is rethrown to the caller.
                    callback(new DBNonQueryEvent() { State = EQueryState.Fail, AllCount = 0 });
                }
                DBSqliteLog.BLL.Print.Error("MTaskRecordHelper:抓取数据添加到指定数据库出错!", e);
            }
        }
    }
}
