using System;
using System.Collections.Generic;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.BidShenma.DBFactory;
using Pro.BidShenma.Dal.BidData;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// Facade over one shared DKPriceBackupDetail: each method takes its connection from the DBKey (关键词出价备份明细).
    /// Failures are logged and come back as null or false, never as an exception.
    /// </summary>
    public class BKPriceBackupDetailBase
    {
        protected static DKPriceBackupDetail mDKPriceBackupDetail = new DKPriceBackupDetail();

        public static List<MKPriceBackupDetail> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EKPriceBackupDetail[] columns)
        {
            try
            {
                var conn = BidDataSchema.Open(key);
                return mDKPriceBackupDetail.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("读到指定的集合失败！", error);
                return null;
            }
        }

        public static bool Insert(DBKey dbKey, MKPriceBackupDetail model)
        {
            try
            {
                if (model == null) throw new Exception("异常数据！");
                var conn = BidDataSchema.Open(dbKey);
                return mDKPriceBackupDetail.SynchroExec(conn, mDKPriceBackupDetail.GetInsertCommand(conn, model));
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("同步增失败！", error);
                return false;
            }
        }

        public static bool InsertBySplicing(DBKey dbKey, List<MKPriceBackupDetail> models, EInsertPattern pattern = EInsertPattern.Insert, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (models == null || models.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.EmptyData, AllCount = 0 });
                    return true;
                }
                var conn = BidDataSchema.Open(dbKey);
                return mDKPriceBackupDetail.SynchroExec(conn, mDKPriceBackupDetail.GetInsertBySplicingCommand(conn, models, pattern), callback, cancle);
            }
            catch (Exception error)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("批量增失败！", error);
                return false;
            }
        }

        public static bool Update(DBKey dbKey, MKPriceBackupDetail model, List<SqlWhere> wheres = null)
        {
            try
            {
                if (model == null) throw new Exception("异常数据！");
                var conn = BidDataSchema.Open(dbKey);
                return mDKPriceBackupDetail.SynchroExec(conn, mDKPriceBackupDetail.GetUpdateCommand(conn, model, wheres));
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("同步改失败！", error);
                return false;
            }
        }

        /// <summary>Inserts several detail rows in one run.</summary>
        public static bool Insert(DBKey dbKey, List<MKPriceBackupDetail> models)
        {
            return InsertBySplicing(dbKey, models);
        }

        /// <summary>Updates several detail rows, each by its backup and keyword, in one run.</summary>
        public static bool Update(DBKey dbKey, List<MKPriceBackupDetail> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (models == null || models.Count <= 0) return true;
                var conn = BidDataSchema.Open(dbKey);
                List<ICommand> commands = new List<ICommand>();
                foreach (MKPriceBackupDetail model in models)
                {
                    commands.Add(mDKPriceBackupDetail.GetUpdateCommand(conn, model, new List<SqlWhere>
                    {
                        new SqlWhere { Connection = ConnectionSign.And, ColumnName = EKPriceBackupDetail.Backupuuid.ToString(), Search = SearchSign.Equal, Value = model.Backupuuid },
                        new SqlWhere { Connection = ConnectionSign.And, ColumnName = EKPriceBackupDetail.KeywordID.ToString(), Search = SearchSign.Equal, Value = model.KeywordID }
                    }));
                }
                return mDKPriceBackupDetail.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("批量改失败！", error);
                return false;
            }
        }

        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                var conn = BidDataSchema.Open(dbKey);
                return mDKPriceBackupDetail.SynchroExec(conn, mDKPriceBackupDetail.GetDeleteCommand(conn, wheres));
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("同步删失败！", error);
                return false;
            }
        }
    }
}
