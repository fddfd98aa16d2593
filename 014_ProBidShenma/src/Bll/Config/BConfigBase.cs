using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Dal.Config;
using Pro.BidShenma.DBFactory;
using MConfig = Pro.BidShenma.Model.Config.MConfig;
using EConfig = Pro.BidShenma.Model.Config.ColumnName.EConfig;

namespace Pro.BidShenma.Bll.Config
{
    /// <summary>
    /// Config 表的业务层基类：静态方法，各自捕获并记录异常，失败时返回 null 或 false。
    /// </summary>
    public class BConfigBase
    {
        protected static DConfig mDConfig;

        public static List<MConfig> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EConfig[] columns)
        {
            try
            {
                DbConnection conn = BidDataSchema.Open(key);
                return mDConfig.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("查询Config失败！", e);
            }
            return null;
        }

        public static bool Insert(DBKey dbKey, MConfig model)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = BidDataSchema.Open(dbKey);
                return mDConfig.SynchroExec(conn, mDConfig.GetInsertCommand(conn, model), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("插入Config失败！", e);
            }
            return false;
        }

        public static bool Insert(DBKey dbKey, List<MConfig> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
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
                foreach (MConfig model in models)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = models.Count });
                        return false;
                    }
                    commands.Add(mDConfig.GetInsertCommand(conn, model));
                }
                return mDConfig.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("插入Config失败！", e);
            }
            return false;
        }

        public static bool Update(DBKey dbKey, MConfig model, List<SqlWhere> wheres = null)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = BidDataSchema.Open(dbKey);
                return mDConfig.SynchroExec(conn, mDConfig.GetUpdateCommand(conn, model, wheres), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("修改Config失败！", e);
            }
            return false;
        }

        public static bool Update(DBKey dbKey, List<MConfig> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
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
                foreach (MConfig model in models)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = models.Count });
                        return false;
                    }
                    commands.Add(mDConfig.GetUpdateCommand(conn, model, null));
                }
                return mDConfig.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("修改Config失败！", e);
            }
            return false;
        }

        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                DbConnection conn = BidDataSchema.Open(dbKey);
                return mDConfig.SynchroExec(conn, mDConfig.GetDeleteCommand(conn, wheres), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("删除Config失败！", e);
            }
            return false;
        }

        static BConfigBase()
        {
            mDConfig = new DConfig();
        }
    }
}
