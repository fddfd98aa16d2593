/*
 * Keeps pools of open SQLite connections for each database and gives each pooled connection a
 * status of free, read or write. A pool is keyed by the token from the DBKey's ToString, and for
 * each token at most one thread holds the write right at a time. GetSQLiteConnection builds a
 * token's pool of 100 connections on first use, hands out the first free one or opens an extra
 * one, and marks it for reading or writing; ReleaseRead, ReleaseWrite or ReleaseSQLiteConnection
 * mark it free again. The shared state is four static dictionaries, each guarded by its own lock
 * object: connections by hash code, connection lists by token, semaphore pairs by token and the
 * write owner by token. A writer that finds another thread owning the token marks itself as
 * waiting on one semaphore and blocks for up to 30 seconds on the other, which ReleaseWrite
 * signals. Close and DeleteDataBase drop a whole pool, while ClearDataBase and Integrity_Check do
 * their work under the write right.
 */
using Pro.Common;
using Pro.Log;
using Pro.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using DBSqliteManager = Pro.BidSqlite.DBSqliteManager;
using ICommand = Pro.BidSqlite.ICommand;
using RegisterFunction = Pro.Bidding.SQLite.RegisterFunction;

namespace Pro.DalSqlite.Common
{
    /// <summary>
    /// SQLite连接器管理类
    /// </summary>
   public class ManagerConnection
    {
        /// <summary>
        /// 默认最大连接数量
        /// </summary>
        private static readonly int DefaultMaxCount = 100;

        /// <summary>
        /// 从连接池中获取连接失败的等待时间
        /// </summary>
        private static readonly int WaitConnTimeOut = 30 * 1000;

        /// <summary>
        /// 可用连接信号最大量
        /// </summary>
        private static readonly int ConnEventInitValue = 1;

        /// <summary>
        /// 非法连接信号最大量
        /// </summary>
        private static readonly int ConnSourceInitValue = 1;

        /// <summary>
        /// 从控制1，管理物理连接池
        /// </summary>
        private static Dictionary<long, ConnectionInfo> DicConnplus = new Dictionary<long, ConnectionInfo>();

        /// <summary>
        /// 从控制1，互斥锁
        /// </summary>
        private static readonly string mutexConnHashCode = MyTools.NewGuid();

        /// <summary>
        /// 从控制2，管理同entity连接池索引
        /// </summary>
        private static Dictionary<string, List<ConnectionInfo>> DicTokenToConns = new Dictionary<string, List<ConnectionInfo>>();

        /// <summary>
        /// 从控制2，互斥锁
        /// </summary>
        private static readonly string mutexDicToken = MyTools.NewGuid();

        /// <summary>
        /// 从控制3，管理信号 
        /// </summary>
        private static Dictionary<string, SemaphoreInfo> DicTokenToSemaphone = new Dictionary<string, SemaphoreInfo>();

        /// <summary>
        /// 从控制3，互斥锁
        /// </summary>
        private static readonly string mutexDicSemaphone = MyTools.NewGuid();

        /// <summary>
        /// 写连接专有主键
        /// </summary>
        private static Dictionary<string, ConnThreadTag> DicUniqueTokenToInfo = new Dictionary<string, ConnThreadTag>();

        /// <summary>
        /// 写连接主键互斥锁
        /// </summary>
        private static readonly string mutexDicUniqueToken = MyTools.NewGuid();

        #region 管理连接池

        /// <summary>
        /// 创建一个新连接并加入连接池
        /// </summary>
        private static bool GetConnection(DBKey key, out ConnectionInfo connInfo)
        {
            // Opens one extra connection when every pooled one is busy. Unlike
            // InitAvableConnections, it needs the database file to exist already and always runs
            // InitDataBase. A false from either check ends the method with no connection.
            bool result = false;
            connInfo = null;
            try
            {
                RegisterFunction.DoRegister();

                string strDataBasePath = ManagerFile.GetDataBasePath(key);
                if (!File.Exists(strDataBasePath))
                {
                    return false;
                }

                if (!ManagerFile.InitDataBase(key))
                {
                    return false;
                }

                SQLiteConnection conn = null;
                conn = new SQLiteConnection(string.Format("data source={0}", strDataBasePath));
                conn.Open();
                ConnectionInfo tempConnInfo = new ConnectionInfo();
                lock (mutexConnHashCode)
                {
                    // Connections are identified everywhere by the GetHashCode of the connection
                    // object. The acquire and release methods therefore find a connection only
                    // when handed the very object that GetSQLiteConnection returned.
                    var tempHashCode = conn.GetHashCode();
                    tempConnInfo.Conn = conn;
                    tempConnInfo.ConnHashCode = tempHashCode;
                    tempConnInfo.Status = AcquireType.Read; // in use by its caller before it is listed
                    // The key is copied into a new DBKey, so the pool keeps its own instance
                    // instead of the caller's object.
                    tempConnInfo.Key = new DBKey() { Key = key.Key, Type = key.Type, Tag = key.Tag };
                    DicConnplus[tempHashCode] = tempConnInfo;
                }

                //信号初始化
                var token = key.ToString();
                // The list and the semaphore pair are created if missing, for example when Close
                // removed the token between GetSQLiteConnection's checks and this call. Both
                // semaphores start at 0 with a maximum of 1.
                lock (mutexDicToken)
                {
                    if (!DicTokenToConns.ContainsKey(token))
                    {
                        DicTokenToConns[token] = new List<ConnectionInfo>();
                    }
                    if (!DicTokenToSemaphone.ContainsKey(token))
                    {
                        DicTokenToSemaphone[token] = new SemaphoreInfo();
                        DicTokenToSemaphone[token].Event = new Semaphore(0, ConnEventInitValue);
                        DicTokenToSemaphone[token].Source = new Semaphore(0, ConnSourceInitValue);
                    }

                    //连接有两个索引，分别是物理连接新创建成功后，向token添加
                    DicTokenToConns[token].Add(tempConnInfo);
                }

                connInfo = tempConnInfo;
                result = true;

                return result;
            }
            catch (Exception ex)
            {
                // Any failure, including one from Open, is logged and reported as false with
                // connInfo set to null.
                connInfo = null;
                MyLog.DalSqlite.Print.Error("获取数据库错误", ex);
                return false;
            }
        }

        /// <summary>
        /// 初始化一个可用连接池
        /// </summary>
        private static bool InitAvableConnections(DBKey key)
        {
            // Builds a token's pool. It creates the database through InitDataBase only when the
            // file is missing, then opens DefaultMaxCount (100) connections. Each is marked None
            // and entered in both the hash-code index and the token's list, and the semaphore pair
            // is created once. It takes no lock itself; its one caller holds mutexDicToken around
            // it.
            bool result = false;
            try
            {
                RegisterFunction.DoRegister();

                string strDataBasePath = ManagerFile.GetDataBasePath(key);
                //1首先检测，数据库文件是否存在
                if (!File.Exists(strDataBasePath))
                {
                    //不存在的，需要创建
                    if (!ManagerFile.InitDataBase(key))
                    {
                        return false;
                    }
                }

                //2连接数据库
                for (int i = 0; i < DefaultMaxCount; i++)
                {
                    // Each pass opens its own connection. If, say, the 40th Open throws, the 39
                    // already opened stay indexed and the method returns false; the next
                    // GetSQLiteConnection then finds a non-empty list and uses those 39.
                    SQLiteConnection conn = null;
                    conn = new SQLiteConnection(string.Format("data source={0}", strDataBasePath));
                    conn.Open();
                    ConnectionInfo connInfo = new ConnectionInfo();
                    var tempHashCode = conn.GetHashCode();
                    connInfo.Conn = conn;
                    connInfo.ConnHashCode = tempHashCode;
                    // None marks the connection free, so GetSQLiteConnection can pick it.
                    connInfo.Status = AcquireType.None;
                    connInfo.Key = new DBKey() { Key = key.Key, Type = key.Type, Tag = key.Tag };
                    DicConnplus[tempHashCode] = connInfo;

                    var token = key.ToString();
                    if (!DicTokenToConns.ContainsKey(token))
                    {
                        DicTokenToConns[token] = new List<ConnectionInfo>();
                    }
                    DicTokenToConns[token].Add(connInfo);

                    //信号初始化
                    if (!DicTokenToSemaphone.ContainsKey(token))
                    {
                        DicTokenToSemaphone[token] = new SemaphoreInfo();
                        DicTokenToSemaphone[token].Event = new Semaphore(0, ConnEventInitValue);
                        DicTokenToSemaphone[token].Source = new Semaphore(0, ConnSourceInitValue);
                    }

                }

                result = true;

                return result;
            }
            catch (Exception ex)
            {
                MyLog.DalSqlite.Print.Error("初始化基础连接池", ex);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// 获取可用连接
        /// </summary>
        public static SQLiteConnection GetSQLiteConnection(DBKey key, AcquireType    atype = AcquireType.None)
        {
            // Returns an open pooled connection already marked for the requested use, or null on
            // any failure, which is logged. Read and None both end in AcquireRead, so None still
            // hands back a connection marked Read. Write goes through AcquireWrite and may block
            // for up to 30 seconds while another thread holds the write right. The caller must
            // give the connection back through a release method, or it stays out of the pool.
            try
            {
                if (key == null)
                {
                    MyLog.DalSqlite.Print.Error("种子不能为空");
                    return null;
                }
                List<ConnectionInfo> tempconns = new List<ConnectionInfo>();
                ConnectionInfo connInfo = null;

                bool result = false;
                var tempKey = key.ToString();
       

                //0判断是否存在种子
                lock (mutexDicToken)
                {
                    // An absent or empty list triggers a full pool build. The check and the build
                    // happen under one hold of mutexDicToken, so two threads asking for a new
                    // token at once build its pool only once.
                    if (DicTokenToConns.TryGetValue(tempKey, out tempconns))
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }

                    if (!result || tempconns == null || tempconns.Count == 0)
                    {
                        //初始化一个连接池
                        if (!InitAvableConnections(key))
                        {
                            MyLog.DalSqlite.Print.Error("初始化一个连接池错误");
                            return null;
                        }
                    }
                }
              

                //1从连接池中获取可用的连接
                connInfo = null;
                // The pick is made in a second hold of the lock. If Close removed the token in
                // between, the lookup fails and null is returned.
                lock (mutexDicToken)
                {
                    if (DicTokenToConns.TryGetValue(tempKey, out tempconns))
                    {
                        for (int i = 0; i < tempconns.Count; i++)
                        {
                            var tempConnInfo = tempconns[i];
                            // The first connection whose status is None is picked and marked in
                            // use inside this lock, so no other thread picks it too.
                            if (tempConnInfo.Status == AcquireType.None) //未使用
                            {
                                connInfo = tempConnInfo;
                                connInfo.Status = AcquireType.Read;
                                break;
                            }
                        }
                    }
                    else
                    {
                        MyLog.DalSqlite.Print.Error("未找到对应种子的连接池");
                        return null;
                    }
                }

                //2存在可用连接
                if (connInfo == null)
                {
                    // Every pooled connection is busy, so a new one is opened and added. The pool
                    // therefore grows past 100 under load and shrinks only through Close.
                    if (!GetConnection(key, out connInfo))
                    {
                        MyLog.DalSqlite.Print.Error("获取一个可用的连接错误");
                        return null;
                    }
                    if (connInfo == null)
                    {
                        MyLog.DalSqlite.Print.Error("获取一个可用的连接为空");
                        return null;
                    }
                }
                var tempConn = connInfo.Conn;

                // Whether picked or new, the connection is already marked Read here. AcquireRead
                // only confirms that mark, and AcquireWrite turns it into Write once the write
                // right is held.
                switch (atype)
                { 
                    case AcquireType.Read:
                        if (AcquireRead(tempConn))
                        {
                            return tempConn;
                        }
                        break; 
                    case AcquireType.Write:
                        if (AcquireWrite(tempConn))
                        {
                            return tempConn;
                        }
                        break;
                    default:
                        if (AcquireRead(tempConn))
                        {
                            return tempConn;
                        }
                        break;
                }
                // When acquiring fails, the connection is marked None so it returns to the pool
                // instead of staying taken.
                AcquireNone(tempConn);
                return null;
            }
            catch (Exception ex)
            {
                MyLog.DalSqlite.Print.Error("获取数据库连接", ex);
                return null;
            }
        }
         

        /// <summary>
        /// 释放SQLite连接对象
        /// </summary>
        public static void ReleaseSQLiteConnection(DbConnection oldconn)
        {
            // The connection is found by its hash code; one that is unknown to the pool or already
            // marked None is left alone. The whole release runs under mutexConnHashCode, which
            // ReleaseRead and ReleaseWrite take again. Monitor locks are reentrant, so the same
            // thread does not block on them.
            var key = oldconn.GetHashCode();
            ConnectionInfo connInfo = new ConnectionInfo();
            lock (mutexConnHashCode)
            {
                if (DicConnplus.TryGetValue(key, out connInfo))
                {
                    switch (connInfo.Status)
                    {
                        case AcquireType.Read:
                            ReleaseRead(connInfo.Conn);
                            break;
                        case AcquireType.Write:
                            ReleaseWrite(connInfo.Conn);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 无效化连接
        /// </summary>
        public static bool AcquireNone(DbConnection oldconn)
        {
            // Marks the connection free whatever its current status. It returns false, with the
            // failure logged, when the connection is null or no longer in the pool.
            if (oldconn == null)
            {
                return false;
            }

            try
            {
                if (SetConnType(oldconn, AcquireType.None))
                {
                    return true;
                }
                throw new Exception();
            }
            catch (Exception ex)
            {
                MyLog.DalSqlite.Print.Error("无效化连接错误", ex);
                return false;
            }
        }
        #region 申请登记 连接类型

        /// <summary>
        /// 读连接后的回调
        /// </summary>
        public static void AcquireRead(DbConnection oldconn, Action callback)
        {
            // The callback runs only when the read mark was set. The connection is set back to
            // None after the callback returns, so it is free for other callers from then on.
            if (AcquireRead(oldconn))
            {
                if (callback != null)
                {
                    callback();
                }
                ReleaseRead(oldconn);
            }
        }

        /// <summary>
        /// 申请读连接
        /// </summary>
        public static bool AcquireRead(DbConnection oldconn)
        {
            // AcquireRead never waits, and any number of connections on a token may be marked Read
            // at once. Any current status, Write included, is replaced by Read, while the token's
            // write owner entry is left untouched. False means the connection is null or no longer
            // in the pool.
            if (oldconn == null)
            {
                return false;
            }

            try
            {
                if (SetConnType(oldconn, AcquireType.Read))
                {
                    return true;
                }
                throw new Exception();
            }
            catch (Exception ex)
            {
                MyLog.DalSqlite.Print.Error("申请读连接错误", ex);
                return false;
            }
        }

        /// <summary>
        /// 写连接后的回调
        /// </summary>
        public static void AcquireWrite(DbConnection oldconn, Action callback)
        {
            // The callback runs only once the write right is held. Afterwards ReleaseWrite frees
            // the connection, drops the token's owner entry and wakes one queued writer.
            if (AcquireWrite(oldconn))
            {
                if (callback != null)
                {
                    callback();
                }
                ReleaseWrite(oldconn);
            }
        }

        /// <summary>
        /// The same, in the form the BLL calls it (the connection passed by reference; it is not
        /// replaced).
        /// </summary>
        public static void AcquireWrite(ref DbConnection oldconn, Action callback)
        {
            AcquireWrite(oldconn, callback);
        }

        /// <summary>
        /// 申请写连接
        /// </summary>
        public static bool AcquireWrite(DbConnection oldconn)
        {
            // Grants the write right for the connection's whole token, not just for this
            // connection. At most one thread owns that right per token, recorded with its thread
            // id in DicUniqueTokenToInfo. The owning thread may acquire again without waiting,
            // even on another connection of the same token. Ownership is not counted, so the first
            // ReleaseWrite drops it.
            if (oldconn == null)
            {
                return false;
            }

            try
            {
                // A connection unknown to the pool throws at once and so returns false.
                var key = oldconn.GetHashCode();
                ConnectionInfo connInfo = new ConnectionInfo();
                DBKey tempKey = new DBKey();

                lock (mutexConnHashCode)
                {
                    if (DicConnplus.TryGetValue(key, out connInfo))
                    {
                        tempKey = connInfo.Key;
                    }
                    else
                    {
                        throw new Exception();
                    }
                }


                var tempKeyStr = tempKey.ToString();

                // Example: thread A on a free token finds no entry, adds one for itself and takes
                // the last branch below. Thread B then finds A's entry, raises Source from 0 to 1
                // and waits on Event. When A calls ReleaseWrite, SetRelease takes Source back to 0
                // and raises Event to 1. B wakes, takes Event to 0 and records itself as owner. If
                // A holds on for more than 30 seconds, B takes Source back and gets false.
                bool isOwner = false;
                lock (mutexDicUniqueToken)
                {
                    ConnThreadTag tempPThreadTag = new ConnThreadTag();
                    if (DicUniqueTokenToInfo.TryGetValue(tempKeyStr, out tempPThreadTag))
                    {
                        var tempCurrentThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
                        if (tempPThreadTag.ThreadID == tempCurrentThreadId)
                        {
                            // SetConnType takes mutexConnHashCode, which ReleaseWrite holds while it
                            // takes mutexDicUniqueToken, so it runs after this lock is left.
                            isOwner = true;
                        }
                        else
                        {
                            // A different thread holds the write right, so clearing connInfo sends
                            // this caller down the semaphore-wait path below. It is marked as waiting
                            // here, under the lock ReleaseWrite takes to drop the owner, so a release
                            // before the wait still hands the write right over.
                            connInfo = null; 
                            DicTokenToSemaphone[tempKeyStr].Source.Release();
                        }
                    } 
                    else
                    {
                        // No thread holds the write right: it is claimed here, under the same lock
                        // as the check, so a second thread asking at once finds this owner and waits.
                        DicUniqueTokenToInfo.Add(tempKeyStr, new ConnThreadTag() { ConnHashcode = key, ThreadID = System.Threading.Thread.CurrentThread.ManagedThreadId });
                    }
                } 
                if (isOwner)
                {
                    // A repeat by the owner keeps the existing owner entry as it is, including the
                    // connection hash recorded the first time.
                    if (SetConnType(oldconn, AcquireType.Write))
                    {
                        return true;
                    }
                    throw new Exception();
                }

                // connInfo is null here only when another thread holds the write right.
                if (connInfo == null)
                {
                    //约等30秒，申请写连接
                    if (DoReadWrite(tempKeyStr, WaitConnTimeOut))
                    {
                        // After the wait, the owner entry is written whether or not one appeared
                        // meanwhile. Any other thread's entry is replaced by this thread's.
                        if (SetConnType(oldconn, AcquireType.Write))
                        {
                            var tempConnThrId = new ConnThreadTag();
                            tempConnThrId.ConnHashcode = oldconn.GetHashCode();
                            tempConnThrId.ThreadID = System.Threading.Thread.CurrentThread.ManagedThreadId;
                            lock (mutexDicUniqueToken)
                            {
                                if (!DicUniqueTokenToInfo.TryGetValue(tempKeyStr, out tempConnThrId))
                                {
                                    tempConnThrId = new ConnThreadTag();
                                    tempConnThrId.ConnHashcode = oldconn.GetHashCode();
                                    tempConnThrId.ThreadID = System.Threading.Thread.CurrentThread.ManagedThreadId;
                                    DicUniqueTokenToInfo.Add(tempKeyStr, tempConnThrId);
                                }
                                else
                                {
                                    tempConnThrId = new ConnThreadTag();
                                    tempConnThrId.ConnHashcode = oldconn.GetHashCode();
                                    tempConnThrId.ThreadID = System.Threading.Thread.CurrentThread.ManagedThreadId;
                                    DicUniqueTokenToInfo[tempKeyStr] = tempConnThrId;
                                }
                            }

                            return true;
                        }
                        throw new Exception();
                    }
                    // A timeout, or a token whose semaphores are gone, ends in this throw and a
                    // logged false.
                    throw new Exception();
                }

                // connInfo is non-null here only if no owner entry existed for the token and this
                // thread claimed it above, so the write right is taken without touching the
                // semaphores.
                if (SetConnType(oldconn, AcquireType.Write))
                {
                    // The entry added above is replaced by an equal one for this thread and
                    // connection.
                    var tempConnThrId = new ConnThreadTag();
                    tempConnThrId.ConnHashcode = connInfo.Conn.GetHashCode();
                    tempConnThrId.ThreadID = System.Threading.Thread.CurrentThread.ManagedThreadId;
                    lock (mutexDicUniqueToken)
                    {
                        if (!DicUniqueTokenToInfo.TryGetValue(tempKeyStr, out tempConnThrId))
                        {
                            tempConnThrId = new ConnThreadTag();
                            tempConnThrId.ConnHashcode = connInfo.Conn.GetHashCode();
                            tempConnThrId.ThreadID = System.Threading.Thread.CurrentThread.ManagedThreadId;
                            DicUniqueTokenToInfo.Add(tempKeyStr, tempConnThrId);
                        }
                        else
                        {
                            tempConnThrId = new ConnThreadTag();
                            tempConnThrId.ConnHashcode = connInfo.Conn.GetHashCode();
                            tempConnThrId.ThreadID = System.Threading.Thread.CurrentThread.ManagedThreadId;
                            DicUniqueTokenToInfo[tempKeyStr] = tempConnThrId;
                        }
                    }
                    return true;
                }
                // The status could not be set (the pool was closed meanwhile): the claim is given back.
                lock (mutexDicUniqueToken)
                {
                    DicUniqueTokenToInfo.Remove(tempKeyStr);
                }
                throw new Exception();
            }
            catch (Exception ex)
            {
                // Every false result leaves the connection's status unchanged. A caller coming
                // from GetSQLiteConnection therefore still holds the connection as Read until
                // AcquireNone or a release.
                MyLog.DalSqlite.Print.Error("申请写连接错误", ex);
                return false;
            }
        }


        /// <summary>
        /// 申请读连接完成后释放连接
        /// </summary>
        public static void ReleaseRead(DbConnection oldconn)
        {
            if (oldconn == null)
            {
                return;
            }
            // Only a None or Read status is changed to None. A connection marked Write keeps its
            // mark, so ReleaseRead cannot drop a write right.
            SetConnType(oldconn, AcquireType.None, AcquireType.None, AcquireType.Read);
        }

        /// <summary>
        /// 申请写连接完成后释放连接
        /// </summary>
        public static void ReleaseWrite(DbConnection oldconn)
        {
            if (oldconn == null)
            {
                return;
            }
            // Any status is first set to None. Only if that succeeds is the token's owner entry
            // removed, whichever thread recorded it, and one waiting writer woken. A connection no
            // longer in the pool therefore releases nothing.
            if (SetConnType(oldconn, AcquireType.None))
            {
                //释放写权限
                var key = oldconn.GetHashCode();
                ConnectionInfo connInfo = new ConnectionInfo();
                DBKey tempkey = new DBKey();

                lock (mutexConnHashCode)
                {
                    if (DicConnplus.TryGetValue(key, out connInfo))
                    {
                        tempkey = connInfo.Key;
                        lock (mutexDicUniqueToken)
                        {
                            ConnThreadTag tempThreadTag = new ConnThreadTag();
                            if (DicUniqueTokenToInfo.TryGetValue(tempkey.ToString(), out tempThreadTag))
                            {
                                DicUniqueTokenToInfo.Remove(tempkey.ToString());
                            }
                        } 
                        //连接和写锁是同一个业务token
                        SetRelease(connInfo.Key.ToString());
                    }
                }
            }
        }
        #endregion
        #region 连接池相关


        /// <summary>
        /// 设置连接状态，成功返回true;失败返回false；有内埋处理，不通了destype
        /// </summary>
        private static bool SetConnType(DbConnection o, AcquireType acqType, params AcquireType[] sourcetypes)
        {
            // Looks the connection up by hash code and sets its status to acqType when the current
            // status is one of sourcetypes (all three if none are given). A status outside
            // sourcetypes stays unchanged but the call still returns true, so the result shows
            // whether the connection and its pool exist, not whether the status moved. Example:
            // ReleaseRead on a Write connection passes None and Read, so the status stays Write
            // and the call returns true.
            if (o == null)
            {
                return false;
            }

            try
            {
                if (sourcetypes == null || sourcetypes.Length == 0)
                {
                    sourcetypes = new AcquireType[] { AcquireType.None, AcquireType.Read, AcquireType.Write };
                }

                var tempkey = o.GetHashCode();
                ConnectionInfo connInfo = new ConnectionInfo();
                DBKey tempkeyvalue = new DBKey();
                lock (mutexConnHashCode)
                {
                    if (DicConnplus.TryGetValue(tempkey, out connInfo))
                    {
                        tempkeyvalue = connInfo.Key;
                        if (sourcetypes.Contains(connInfo.Status))
                        {
                            connInfo.Status = acqType;
                        }
                    }
                    else
                    {
                        MyLog.DalSqlite.Print.Error("数据库连接不存在");
                        return false;
                    }
                }

                // This second check fails once Close has removed the token's list, even when the
                // connection is still in the hash index. The status change made above stays in
                // place either way.
                var tempToken = tempkeyvalue.ToString();
                List<ConnectionInfo> temps=new List<ConnectionInfo>();
                lock (mutexDicToken)
                { 
                    if (DicTokenToConns.TryGetValue(tempToken, out temps))
                    {
                        for (int i = 0; i < temps.Count; i++)
                        {
                            var tempval = temps[i];
                            if (tempval.ConnHashCode == tempkey)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        MyLog.DalSqlite.Print.Error("当前种子连接池不存在");
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                MyLog.DalSqlite.Print.Error("写入连接状态错误", ex);
                return false;
            }
        }
        #endregion
        #region 斥他锁

        /// <summary>
        ///释放阻塞例程
        /// </summary>
        private static void SetRelease(string token)
        {
            // Wakes a writer only when Source shows that one is queued. The zero-timeout WaitOne
            // takes that mark without blocking, and only then is Event raised. With no writer
            // queued, Event stays at 0, so a later writer waits for a release that comes after it
            // queued.
            SemaphoreInfo semaInfo = null;
            if (DicTokenToSemaphone.TryGetValue(token, out semaInfo))
            {
                //没有释放的，需要释放
                if (semaInfo.Source.WaitOne(0))
                {
                    semaInfo.Event.Release();
                } 
            }
        }

        /// <summary>
        /// 申请连接处理（申请/排队/异常）
        /// </summary>
        private static bool DoReadWrite(string token, int t)
        {
            SemaphoreInfo semaInfo = null;
            if (DicTokenToSemaphone.TryGetValue(token, out semaInfo))
            {
                // AcquireWrite released Source when it found the owner, so a later SetRelease can
                // see that a writer is queued. With both maximums at 1, at most one waiter is
                // recorded at a time; a second Release while the count is already 1 throws
                // SemaphoreFullException.
                if (semaInfo.Event.WaitOne(t))
                {
                    return true;
                }
                else
                {
                    // On timeout, the waiter takes back the mark it left on Source, so a later
                    // SetRelease does not raise Event for a writer that has gone.
                    semaInfo.Source.WaitOne(0);
                    return false;
                }
            } 
            // A token with no semaphore pair, as after Close, counts as a failed wait without
            // blocking.
            return false;
        }
        #endregion
         


        #region 关闭所有连接

        /// <summary>
        /// 关闭种子下所有连接
        /// </summary>
        public static bool Close(DBKey key)
        {
            // The key must not be null; its ToString token selects the pool to close.
            return SetCloseAll(key.ToString());
        }

        /// <summary>
        /// 关闭连接
        /// </summary>
        /// <returns>true="成功" false="失败"</returns>
        private static bool SetCloseAll(string token)
        {
            // Removes the token's list and semaphore pair under mutexDicToken first, so
            // GetSQLiteConnection and SetConnType stop finding the pool. It then closes and
            // unindexes each listed connection and finally drops the write owner entry.
            // Connections still held by callers are closed too, and their later releases fail the
            // hash lookup. The next GetSQLiteConnection for the token builds a fresh pool.
            try
            {
                List<ConnectionInfo> temps = new List<ConnectionInfo>();
                //关闭池物理连接
                lock (mutexDicToken)
                {
                    //关闭物理连接
                    if (DicTokenToConns.TryGetValue(token, out temps))
                    {
                        DicTokenToConns.Remove(token);
                    }

                    SemaphoreInfo semainfo = new SemaphoreInfo();
                    if (DicTokenToSemaphone.TryGetValue(token, out semainfo))
                    {
                        //关闭逻辑信号
                        semainfo.Event.Close();
                        semainfo.Source.Close();

                        DicTokenToSemaphone.Remove(token);
                    }
                }

                ConnectionInfo tempConnInfo = null;
                ConnectionInfo tempPoolConnInfo = null;
                long tempkey = 0;
                for (int i = 0; i < temps.Count; i++)
                {
                    tempConnInfo = temps[i];
                    tempPoolConnInfo = null;
                    tempkey = tempConnInfo.Conn.GetHashCode();

                    lock (mutexConnHashCode)
                    {
                        if (DicConnplus.TryGetValue(tempkey, out tempPoolConnInfo))
                        {
                            // A connection that is already closed is not closed again; either way
                            // it is removed from the hash index.
                            if (tempPoolConnInfo.Conn.State != System.Data.ConnectionState.Closed)
                            {
                                tempConnInfo.Conn.Close();
                            }
                            DicConnplus.Remove(tempkey);
                        }
                    }
                }

                lock (mutexDicUniqueToken)
                {
                    ConnThreadTag tempPThreadTag = new ConnThreadTag();
                    if (DicUniqueTokenToInfo.TryGetValue(token, out tempPThreadTag))
                    {
                        DicUniqueTokenToInfo.Remove(token);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                MyLog.DalSqlite.Print.Error("关闭数据库所有连接池中的连接异常" + ex);
                return false;
            }
        }
        #endregion

        #region 删除【清理】数据库

        /// <summary>
        /// 关闭所有连接，删除数据库文件
        /// </summary>
        public static bool DeleteDataBase(DBKey key)
        {
            try
            {
                // The file deletion through ManagerFile runs whatever Close returns; only an
                // exception makes this method return false.
                Close(key);
                ManagerFile.DeletaDataBase(key);
                return true;
            }
            catch (Exception ex)
            {
                MyLog.DalSqlite.Print.Error("删除数据库异常" + ex.Message, ex);
                return false;
            }
        }

        /// <summary>
        /// Empties every ordinary table of the database in one transaction under the token's write
        /// right, keeping the table structure. The connection from GetSQLiteConnection arrives
        /// marked Read. If it is null, AcquireWrite fails and nothing is cleared. Errors inside are
        /// logged without detail and are not reported to the caller.
        /// </summary>
        public static void ClearDataBase(DBKey key)
        {
            var conn = GetSQLiteConnection(key,   AcquireType.None);
            AcquireWrite(conn, () =>
            {
                try
                {
                    using (var DataTable = conn.GetSchema("Tables"))
                    {
                        if (DataTable == null) return;
                        List<string> _tableName = new List<string>();
                        foreach (DataRow dr in DataTable.Rows)
                        {
                            // Only rows whose TABLE_TYPE is "table", ignoring case, are kept, so
                            // other kinds of entry that the schema lists are left out.
                            if (dr["TABLE_TYPE"].ToString().ToLower().Equals("table"))
                                _tableName.Add(dr["TABLE_NAME"].ToString());
                        }

                        // The table named __zql_zql, matched ignoring case, is kept out of the
                        // wipe and keeps its rows. FindIndex removes only its first match.
                        int index = _tableName.FindIndex(name => name.ToLower().Equals("__zql_zql"));
                        if (index != -1)
                        {
                            _tableName.RemoveAt(index);
                        }

                        //然后清除数据库
                        using (var myTrans = conn.BeginTransaction())
                        {
                            foreach (var t in _tableName)
                            {
                                // The name is wrapped in double quotes with any inner quotes
                                // doubled, so a name with spaces or quotes becomes one identifier.
                                // For example, a table named my"t becomes "my""t".
                                var sql = "delete from \"" + t.Replace("\"", "\"\"") + "\"";
                                using (var cmd = new SQLiteCommand())
                                {
                                    cmd.CommandText = sql;
                                    cmd.Connection = conn;
                                    cmd.ExecuteNonQuery();
                                }
                            }
                            // All deletes commit together. If one throws, the transaction is
                            // disposed without a commit, which rolls back the deletes already run.
                            myTrans.Commit();
                        }
                    }
                }
                catch (Exception)
                {
                    MyLog.DalSqlite.Print.Error("清理数据库异常");
                }
                finally
                {
                    // The connection, now marked Write, goes back through ReleaseSQLiteConnection
                    // to ReleaseWrite inside the callback. AcquireWrite then calls ReleaseWrite
                    // once more after the callback returns.
                    ReleaseSQLiteConnection(conn);
                }
            });
        }

        #endregion

        #region 检测数据库完整性

        public static object Integrity_Check(DBKey key)
        {
            var conn = GetSQLiteConnection(key,   AcquireType.None);
            object resu = null;
            AcquireWrite(conn, () =>
            {
                try
                {
                    ICommand command = new ICommand { Connection = conn, SqlText = "PRAGMA integrity_check" };
                    var dal = new DBSqliteManager();
                    resu = dal.ExecuteScalar(command);
                }
                catch (Exception ex)
                {
                    MyLog.DalSqlite.Print.Error("检测数据库完整性失败", ex);
                    resu = null;
                }
                finally
                {
                    ReleaseSQLiteConnection(conn);
                }
            });
            // resu is set only inside the callback, which runs before AcquireWrite returns, so it
            // already holds the result here.
            return resu;
        }
        #endregion 
    }
}
