using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Dal.BidData;
using MKPriceBackupDetail = Pro.BidSogou.Model.BidData.MKPriceBackupDetail;
using EKPriceBackupDetail = Pro.BidSogou.Model.BidData.ColumnName.EKPriceBackupDetail;

namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// KPriceBackupDetail 表的业务层基类：静态方法，各自捕获并记录异常，失败时返回 null 或 false。
    /// </summary>
    public class BKPriceBackupDetailBase
    {
        protected static DKPriceBackupDetail mDKPriceBackupDetail;

        public static List<MKPriceBackupDetail> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EKPriceBackupDetail[] columns)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                return mDKPriceBackupDetail.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("查询KPriceBackupDetail失败！", e);
            }
            return null;
        }

        public static bool Insert(DBKey dbKey, MKPriceBackupDetail model)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDKPriceBackupDetail.SynchroExec(conn, mDKPriceBackupDetail.GetInsertCommand(conn, model), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("插入KPriceBackupDetail失败！", e);
            }
            return false;
        }

        public static bool Insert(DBKey dbKey, List<MKPriceBackupDetail> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (models == null || models.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Finish, AllCount = 0 });
                    return true;
                }
                List<ICommand> commands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MKPriceBackupDetail model in models)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = models.Count });
                        return false;
                    }
                    commands.Add(mDKPriceBackupDetail.GetInsertCommand(conn, model));
                }
                return mDKPriceBackupDetail.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("插入KPriceBackupDetail失败！", e);
            }
            return false;
        }

        static BKPriceBackupDetailBase()
        {
            mDKPriceBackupDetail = new DKPriceBackupDetail();
        }
    }
}
