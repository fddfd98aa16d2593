using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Dal.Config;
using Pro.BidShenma.DBFactory;
using MConfigDetails = Pro.BidShenma.Model.Config.MConfigDetails;
using EConfigDetails = Pro.BidShenma.Model.Config.ColumnName.EConfigDetails;

namespace Pro.BidShenma.Bll.Config
{
    /// <summary>
    /// ConfigDetails 表的业务层基类：静态方法，各自捕获并记录异常，失败时返回 null 或 false。
    /// </summary>
    public class BConfigDetailsBase
    {
        protected static DConfigDetails mDConfigDetails;

        public static List<MConfigDetails> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EConfigDetails[] columns)
        {
            try
            {
                DbConnection conn = BidDataSchema.Open(key);
                return mDConfigDetails.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("查询ConfigDetails失败！", e);
            }
            return null;
        }

        public static bool Insert(DBKey dbKey, MConfigDetails model)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = BidDataSchema.Open(dbKey);
                return mDConfigDetails.SynchroExec(conn, mDConfigDetails.GetInsertCommand(conn, model), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("插入ConfigDetails失败！", e);
            }
            return false;
        }

        public static bool Insert(DBKey dbKey, List<MConfigDetails> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (models == null || models.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Finish, AllCount = 0 });
                    return true;
                }
                List<ICommand> commands = new List<ICommand>();
                DbConnection conn = BidDataSchema.Open(dbKey);
                foreach (MConfigDetails model in models)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = models.Count });
                        return false;
                    }
                    commands.Add(mDConfigDetails.GetInsertCommand(conn, model));
                }
                return mDConfigDetails.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("插入ConfigDetails失败！", e);
            }
            return false;
        }

        public static bool Update(DBKey dbKey, MConfigDetails model, List<SqlWhere> wheres = null)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = BidDataSchema.Open(dbKey);
                return mDConfigDetails.SynchroExec(conn, mDConfigDetails.GetUpdateCommand(conn, model, wheres), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("修改ConfigDetails失败！", e);
            }
            return false;
        }

        public static bool Update(DBKey dbKey, List<MConfigDetails> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (models == null || models.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Finish, AllCount = 0 });
                    return true;
                }
                List<ICommand> commands = new List<ICommand>();
                DbConnection conn = BidDataSchema.Open(dbKey);
                foreach (MConfigDetails model in models)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = models.Count });
                        return false;
                    }
                    commands.Add(mDConfigDetails.GetUpdateCommand(conn, model, null));
                }
                return mDConfigDetails.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("修改ConfigDetails失败！", e);
            }
            return false;
        }

        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                DbConnection conn = BidDataSchema.Open(dbKey);
                return mDConfigDetails.SynchroExec(conn, mDConfigDetails.GetDeleteCommand(conn, wheres), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("删除ConfigDetails失败！", e);
            }
            return false;
        }

        static BConfigDetailsBase()
        {
            mDConfigDetails = new DConfigDetails();
        }
    }
}
