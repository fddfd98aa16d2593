/*
 * Shares one reader-writer lock per database file among all connections to it. Entries are keyed
 * by the connection's DataSource string and are added under syncRoot on the first read request.
 * They are never removed here. EnterReadLock finds or adds the guard and then waits on its read
 * lock outside syncRoot. ExitReadLock releases only a read lock the calling thread holds.
 * GetReadCount reports the current reader count. Null connections are ignored.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.CompilerServices;
using Locking;
using static Pro.BidSqlite.DBLog.DBSqliteLog.DBSqlite;

namespace ConnectionLocking //DBSqlite
{
    internal class ReadLockRegistry
    {
        /// <summary>
        /// 加读取锁
        /// </summary>
        /// <param name="connection">database connection</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EnterReadLock(DbConnection connection)
        {
            // A null connection takes no lock, so the matching ExitReadLock call with null is also
            // a no-op.
            if (connection == null)
            {
                return;
            }

            ReaderWriterGuard guard = new ReaderWriterGuard();
            lock (syncRoot)
            {
                // Two connections with the same DataSource, such as two handles on one file,
                // receive the same guard and therefore contend on one lock.
                if (!locks.TryGetValue(connection.DataSource, out guard)) ///第二次获取失败
                {
                    guard = new ReaderWriterGuard();
                    locks.Add(connection.DataSource, guard);
                }
            }

            try
            {
                // Waits after leaving syncRoot, so a blocked reader does not stop other threads
                // from looking up or adding guards.
                guard.GetLock().EnterReadLock();
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller continues without an
                // error from this method.
                Print.Error(ex);
            }
        }

        /// <summary>
        /// 释放读取锁
        /// 因为获得读锁后不再丢弃，所以测试先前的读锁确实被自己持有后再释放
        /// </summary>
        /// <param name="connection">database connection</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExitReadLock(DbConnection connection)
        {
            try
            {
                if (connection == null)
                {
                    return;
                }

                ReaderWriterGuard guard = new ReaderWriterGuard();
                // Reads the dictionary under syncRoot and never removes entries, so a guard
                // found here stays valid.
                bool found;
                lock (syncRoot)
                {
                    found = locks.TryGetValue(connection.DataSource, out guard);
                }
                if (found)
                {
                    if (guard.GetLock().IsReadLockHeld)
                    {
                        guard.GetLock().ExitReadLock();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 当前读锁数量
        /// </summary>
        /// <param name="connection">database connection</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetReadCount(DbConnection connection)
        {
            try
            {
                int count = 0;
                if (connection == null)
                {
                    return count;
                }

                ReaderWriterGuard guard = new ReaderWriterGuard();
                bool found;
                lock (syncRoot)
                {
                    found = locks.TryGetValue(connection.DataSource, out guard);
                }
                if (found)
                {
                    // When no guard exists yet for this DataSource, count stays 0.
                    count = guard.GetLock().CurrentReadCount;
                }

                return count;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        ///<summary>
        /// lock object according the source, can avoid two database in one file.
        ///</summary>
        private static Dictionary<string /*DataSource*/, ReaderWriterGuard> locks = new Dictionary<string, ReaderWriterGuard>();
        /// <summary>
        /// Serialises every lookup and insert on the locks dictionary, because a plain Dictionary
        /// is not thread-safe.
        /// </summary>
        private static object syncRoot = new object();
    }
}
