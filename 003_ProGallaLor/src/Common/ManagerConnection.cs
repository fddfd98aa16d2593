/*
 * Keeps one cached, open SQLite connection per DBKey and serializes writes to each database
 * through a lock per data source. GetSQLiteConnection looks up or creates the shared connection.
 * It asks ManagerFile for the file path, and for a new file when that path has none.
 * GetSQLiteConnectionOnce opens a separate connection that is not cached. Clearing tables,
 * deleting the file and the integrity check each get the shared connection first. They then do
 * their work inside AcquireWrite, which takes the writer lock for that connection's DataSource,
 * runs the callback and releases the lock. ConnectionDictionary is read and filled under diclock
 * in GetSQLiteConnection, and LockDictionary entries are added and removed under Lockerlock.
 */
using Pro.Common;
using Pro.GallaLor.Log;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Threading;

namespace Pro.Bidding.SQLite
{
    /// <summary>
    /// 方法管理
    /// </summary>
    public partial class ManagerConnection
    {
        // 字符串类型的连接名称字典
        public static Dictionary<string, SQLiteConnection> ConnectionDictionary = new Dictionary<string, SQLiteConnection>();

        /// <summary>
        /// 数据库锁字典
        /// </summary>
        public static Dictionary<string, LockInfo> LockDictionary = new Dictionary<string, LockInfo>();
        /// <summary>
        /// 锁超时时间
        /// </summary>
        static readonly int Timeout = 10000;

        /// <summary>
        /// Lock object for the lookup-or-create step on ConnectionDictionary, so two threads asking
        /// for the same key end up with one connection rather than two.
        /// </summary>
        static object diclock = "pro.dalsqlite.common.ManagerConnection.dicconnections";
        /// <summary>
        /// Lock object for adding and removing LockDictionary entries, kept apart from diclock so
        /// taking a write lock doesn't wait on connection lookup.
        /// </summary>
        static object Lockerlock = MyTools.NewGuid();

        // SQLite 连接字符串
        static string DBString = @"data source={0};synchronous=OFF;Pooling=false;cache size=20000;page size=" + 16384 + @";";

        /// <summary>
        /// 获得SQLite 连接
        /// </summary>
        /// <returns></returns>
        public static SQLiteConnection GetSQLiteConnection(DBKey key)
        {
            // The null check sits outside the try block, so a null key throws to the caller, while
            // every later failure is logged and turns into a null result.
            if (key == null)
            {
                MyLog.GallaLor.Print.Error("DBKey 不能为空");
                throw new SQLiteException(SQLiteErrorCode.Error, "DBKey 不能为空");
            }
            try
            {
                RegisterFunction.DoRegister();
                lock (diclock)
                {
                    // The key's string form is the cache key, so two DBKey objects with the same
                    // ToString share one connection.
                    string keystr = key.ToString();

                    SQLiteConnection contemp = null;
                    // 使用完整连接字符串查找
                    if (ConnectionDictionary.TryGetValue(keystr, out contemp) == true)
                    {
                        contemp = ConnectionDictionary[keystr];
                        // A key mapped to null falls through to the creation path below, which
                        // overwrites the entry.
                        if (contemp != null)
                        {
                            // A cached connection is repaired in place: Broken is closed and
                            // reopened, Closed is reopened, and any other state is returned as is;
                            // an exception from Open is caught below and gives null.
                            switch (contemp.State)
                            {
                                case ConnectionState.Broken:
                                    contemp.Close();
                                    contemp.Open();
                                    break;
                                case ConnectionState.Closed:
                                    contemp.Open();
                                    break;
                                default:
                                    break;
                            }
                            return contemp;
                        }
                    }
                    // 判断物理数据库文件是否存在或者需要初始化
                    string databasepath = ManagerFile.GetDataBasePath(key);
                    // A missing file is first created from the bundled template (or empty). The result is
                    // null when the copy fails.
                    if (File.Exists(databasepath) == false &&
                        ManagerFile.InitDataBase(key) == false)
                    {
                        return null;
                    }

                    // DBString turns off synchronous writes, disables pooling and asks for a
                    // 20000-page cache with 16384-byte pages; SQLite only applies a page size to a
                    // database that has no tables yet.
                    contemp = new SQLiteConnection(string.Format(DBString, databasepath)); //连接数据库
                    // The entry is stored before Open, so if Open throws, a closed connection
                    // stays cached and the next call for this key reopens it through the Closed
                    // case above.
                    ConnectionDictionary[keystr] = contemp;
                    contemp.Open();
                    return contemp;
                }
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("连接数据库失败:" + ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Only the file path is set here, so SQLite and provider defaults apply instead of the
        /// settings in DBString used for shared connections.
        /// </summary>
        static string DBStringOnce = @"data source={0};";

        /// <summary>
        /// 获得SQLite 连接
        /// </summary>
        /// <returns></returns>
        public static SQLiteConnection GetSQLiteConnectionOnce(DBKey key)
        {
            if (key == null)
            {
                MyLog.GallaLor.Print.Error("DBKey 不能为空");
                throw new SQLiteException(SQLiteErrorCode.Error, "DBKey 不能为空");
            }
            try
            {
                string keystr = key.ToString();

                SQLiteConnection contemp = null;

                // 判断物理数据库文件是否存在或者需要初始化
                string databasepath = ManagerFile.GetDataBasePath(key);
                if (File.Exists(databasepath) == false &&
                    ManagerFile.InitDataBase(key) == false)
                {
                    return null;
                }
                // This connection is not put in ConnectionDictionary, so nothing in this class
                // closes it: the caller owns it and must close and dispose it.
                contemp = new SQLiteConnection(string.Format(DBStringOnce, databasepath)); //连接数据库
                contemp.Open();
                return contemp;
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("连接数据库失败:" + ex.Message, ex);
                return null;
            }

        }

        /// <summary>
        /// 关闭数据库连接
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        static bool Close(DBKey key)
        {
            // Closes and disposes the cached connection for a key, then handles its lock entry; a
            // key with no cached connection returns true, and any exception is logged and gives
            // false.
            try
            {
                SQLiteConnection contemp;
                if (ConnectionDictionary.TryGetValue(key.ToString(), out contemp) == true)
                {
                    contemp = ConnectionDictionary[key.ToString()];
                    if (contemp != null && contemp.State != ConnectionState.Closed)
                    {
                        contemp.Close();
                    }

                    contemp.Dispose();
                    SQLiteConnection.ClearPool(contemp);

                    GC.Collect();
                    System.Threading.Thread.Sleep(50);//休眠

                    lock (Lockerlock)
                    {
                        LockInfo info = new LockInfo();
                        if (!LockDictionary.TryGetValue(contemp.DataSource, out info))
                        {
                            LockDictionary.Remove(contemp.DataSource);
                        }
                    }
                    contemp = null;
                    return true;
                }
                return true;
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("关闭数据库连接失败" + ex);
                return false;
            }
        }

        /// <summary>
        /// 删除数据库时执行全部的清空操作
        /// </summary>
        /// <returns></returns>
        public static bool DeleteDataBase(DBKey key)
        {
            // The shared connection is closed under the write lock and then the file is deleted;
            // when the file can't be deleted the database is reopened and emptied instead. The
            // result is true when the file was deleted or no connection could be obtained, and
            // false otherwise or on an exception.
            try
            {
                Action callback = null;
                DbConnection conn = GetSQLiteConnection(key);
                bool delSuc = false;
                bool closeSuccess = false;
                if (conn != null)
                {
                    if (callback == null)
                    {
                        // The callback runs inside AcquireWrite; closeSuccess becomes true only if
                        // it actually closed an open connection, so an already closed cached
                        // connection, or a lock that timed out, skips the delete and goes to
                        // ClearDataBase.
                        callback = () =>
                        {
                            if (conn != null && conn.State != ConnectionState.Closed)
                            {
                                conn.Close();
                                closeSuccess = true;
                            }
                        };
                    }
                    AcquireWrite(ref conn, callback);
                    if (closeSuccess)
                    {
                        string databasepath = ManagerFile.GetDataBasePath(key);
                        bool isdeleted = true;
                        // One retry: a first IOException waits 10 ms and tries again; a second
                        // one, or any other exception, leaves delSuc false. A file that no longer
                        // exists counts as deleted.
                        while (true)
                        {
                            try
                            {
                                if (File.Exists(databasepath))
                                {
                                    File.Delete(databasepath);
                                }
                                delSuc = true;
                                break;
                            }
                            catch (Exception ioex)
                            {
                                if (ioex is IOException)
                                {
                                    if (isdeleted)
                                    {
                                        Thread.Sleep(10);
                                        isdeleted = false;
                                        continue;
                                    }
                                    else
                                    {
                                        delSuc = false;
                                    }
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // The connection closed in the callback is reopened and every table except
                    // dbversion is emptied, so the database ends up empty even though the file
                    // stays.
                    if (!delSuc)
                    {
                        if (conn != null && conn.State != ConnectionState.Open)
                        {
                            conn.Open();
                        }
                        ClearDataBase(key);
                    }

                    if (delSuc)
                    {
                        lock (Lockerlock)
                        {
                            var info = new LockInfo();
                            if (!LockDictionary.TryGetValue(conn.DataSource, out info))
                            {
                                LockDictionary.Remove(conn.DataSource);
                            }
                        }

                        // Dropping the cache entry makes the next GetSQLiteConnection for this key
                        // create the file again through ManagerFile.InitDataBase.
                        ConnectionDictionary.Remove(key.ToString());
                    }
                    return delSuc;
                }
                return true;
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("删除数据库失败:" + ex.Message, ex);
                return false;
            }
        }

        /// <summary>
        /// 清空数据库表
        /// </summary>
        /// <param name="key"></param>
        public static void ClearDataBase(DBKey key)
        {
            // Deletes all rows from every table of the key's database, except one named dbversion
            // in any letter case, in one transaction under the write lock; on failure the
            // transaction is rolled back, the error logged, and nothing reaches the caller.
            DbConnection conn = GetSQLiteConnection(key);
            AcquireWrite(ref conn, () =>
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    var tra = conn.BeginTransaction();
                    try
                    {
                        var alltables = conn.GetSchema("TABLES");
                        if (alltables == null)
                        {
                            return;
                        }
                        List<string> tablenames = new List<string>();
                        foreach (DataRow row in alltables.Rows)
                        {
                            // Only schema rows whose TABLE_TYPE reads "table" in any letter case
                            // are kept, so other kinds of entry in the listing are skipped.
                            if (row["TABLE_TYPE"].ToString().ToLower().Equals("table"))
                            {
                                tablenames.Add(row["TABLE_NAME"].ToString());
                            }
                        }

                        // FindIndex and RemoveAt take out the first name equal to dbversion
                        // ignoring case, so that table keeps its rows.
                        int dbversionindex = tablenames.FindIndex(b =>
                        {
                            return b.ToLower().Equals("dbversion");
                        });
                        if (dbversionindex != -1)
                        {
                            tablenames.RemoveAt(dbversionindex);
                        }

                        using (var cmd = new SQLiteCommand())
                        {
                            cmd.Connection = (SQLiteConnection)conn;
                            if (conn != null && conn.State == ConnectionState.Open)
                            {
                                foreach (var tablename in tablenames)
                                {
                                    // Brackets let names with spaces or reserved words parse; a
                                    // table named Order Items gives DELETE FROM [Order Items];.
                                    var sqltext = @"DELETE FROM [" + tablename + "];";
                                    cmd.CommandText = sqltext;
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                        tra.Commit();
                    }
                    catch (Exception er)
                    {
                        MyLog.GallaLor.Print.Error("清空数据库表失败，" + er);
                        tra.Rollback();
                    }
                }
            });
        }

        /// <summary>
        /// 数据库完整性检查
        /// </summary>
        /// <param name="key"></param>
        public static object Integrity_Check(DBKey key)
        {
            DbConnection conn = GetSQLiteConnection(key);
            object resu = null;
            AcquireWrite(ref conn, () =>
            {
                try
                {
                    ICommand command = new ICommand();
                    command.Connection = conn;
                    command.SqlText = "PRAGMA integrity_check;";

                    DBSqliteManager ms = new DBSqliteManager();
                    resu = ms.ExecuteScalar(command);
                }
                catch (Exception er)
                {
                    MyLog.GallaLor.Print.Error("Integrity_Check", er);
                    resu = null;
                }
            });
            return resu;
        }

        /// <summary>
        /// 获取读锁（不加锁，始终成功）
        /// </summary>
        /// <param name="oldconn"></param>
        /// <returns>始终返回 true</returns>
        public static bool AcquireRead(ref DbConnection oldconn)
        {
            // Readers take no lock, so they never wait for a writer and a writer never waits for
            // them; only AcquireWrite calls exclude each other.
            return true;
        }

        /// <summary>
        /// 获取写锁后执行回调操作，完成后释放写锁。
        /// </summary>
        /// <param name="oldconn"></param>
        /// <param name="callback">回调操作</param>
        public static void AcquireWrite(ref DbConnection oldconn, Action callback)
        {
            // If the lock can't be taken within Timeout the callback is skipped silently. Callback
            // exceptions are logged at debug level and not rethrown, and finally releases the lock
            // either way, so callers can't tell a failed callback from a successful one.
            if (AcquireWrite(ref oldconn) == true)
            {
                try
                {
                    if (callback != null)
                    {
                        callback();
                    }
                }
                catch (Exception er)
                {
                    MyLog.GallaLor.Print.Debug("AcquireWrite error:" + er);
                }
                finally
                {
                    ReleaseWrite(ref oldconn);
                }
                return;
            }
        }

        /// <summary>
        /// 获取写锁
        /// </summary>
        /// <param name="oldconn"></param>
        /// <returns>是否成功获取写锁</returns>
        public static bool AcquireWrite(ref DbConnection oldconn)
        {
            // Lock entries are keyed by the connection's DataSource and created on first use under
            // Lockerlock; connections with the same DataSource share one entry, and the waiting
            // below happens outside Lockerlock so other databases aren't held up.
            LockInfo info = new LockInfo();
            lock (Lockerlock)
            {
                if (!LockDictionary.TryGetValue(oldconn.DataSource, out info))
                {
                    info = new LockInfo();
                    LockDictionary.Add(oldconn.DataSource, info);
                }
            }
            try
            {
                // When the entry's ThreadID is the current thread and a reader lock is held, the
                // lock is upgraded rather than requested anew; any other case waits for the writer
                // lock up to Timeout (10000 ms). A timeout or other exception is logged at debug
                // level and gives false.
                if (info.ThreadID == Thread.CurrentThread.ManagedThreadId)
                {
                    if (info.locker.IsReaderLockHeld)
                    {
                        info.locker.UpgradeToWriterLock(Timeout);
                        return true;
                    }
                    else
                    {
                        info.locker.AcquireWriterLock(Timeout);
                    }
                }
                else
                {
                    info.locker.AcquireWriterLock(Timeout);
                }
            }
            catch (Exception er)
            {
                MyLog.GallaLor.Print.Debug("AcquireWrite error:" + er);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 释放写锁
        /// </summary>
        /// <param name="oldconn"></param>
        public static void ReleaseWrite(ref DbConnection oldconn)
        {
            try
            {
                LockInfo info = new LockInfo();
                // Releases only when IsWriterLockHeld reports the lock held, so a call after a
                // failed acquire does nothing; exceptions are swallowed.
                if (LockDictionary.TryGetValue(oldconn.DataSource, out info))
                {
                    if (info.locker.IsWriterLockHeld)
                    {
                        info.locker.ReleaseWriterLock();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 释放读写锁
        /// </summary>
        /// <param name="oldconn"></param>
        public static void ReleaseAcquire(ref DbConnection oldconn, AcquireType status)
        {
            try
            {
                LockInfo info = new LockInfo();
                if (LockDictionary.TryGetValue(oldconn.DataSource, out info))
                {
                    // Only Write releases anything, matching AcquireRead, which takes no lock;
                    // None and Read do nothing, and a data source with no entry is ignored.
                    switch (status)
                    {
                        case AcquireType.None:
                            break;
                        case AcquireType.Read:
                            break;
                        case AcquireType.Write:
                            {
                                if (info.locker.IsWriterLockHeld)
                                {
                                    info.locker.ReleaseWriterLock();
                                }
                                break;
                            }

                        default:
                            break;
                    }
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
