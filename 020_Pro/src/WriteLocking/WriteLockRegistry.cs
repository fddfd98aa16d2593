using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using LockOwnership;
using static Pro.BidSqlite.DBLog.DBSqliteLog.DBSqlite;

namespace WriteLocking //DBSqlite
{
    /// <summary>
    /// Write side: one lock state per DataSource, keyed separately from the read guards, so reads
    /// and writes on the same file do not exclude each other through these two registries.
    /// </summary>
    internal class WriteLockRegistry
    {
        /// <summary>
        /// 加写入锁，可以重入。创建线程就放在这初始化。
        /// </summary>
        /// <param name="connection">database connection</param>
        /// <param name="name">lock owner name</param>
        /// <param name="millisecondsTimeout">timeout in milliseconds</param>
        /// <returns>锁定结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LockResult TryAcquireWriteLock(DbConnection connection, string name, int millisecondsTimeout)
        {
            // The owner thread id is fixed by whichever thread first creates the state for a file;
            // later callers reuse it, and each one that enters records its name for the release.
            ConnectionLockState state = new ConnectionLockState(name);
            bool isSucc = true;
            lock (syncRoot)
            {
                if (!writeLocks.TryGetValue(connection.DataSource, out state)) ///第二次获取失败
                {
                    state = new ConnectionLockState(name);
                    writeLocks.Add(connection.DataSource, state);
                }
            }

            try
            {
                //这个方法必须在线程功能块的顶层调用, 当线程采用PostDelegate来实现父子关系调用时，子线程会不阻塞地进入申请锁的代码
                if (state.GetOwnerThreadId() == Thread.CurrentThread.ManagedThreadId)
                {
                    // Reentry by the thread already holding the write lock returns at once without
                    // entering again, so only one release is needed.
                    if (state.GetLock().IsWriteLockHeld)
                    {
                        return LockResult.ENTER_IMMEDIATELY; ///由于WriteLock本身的特性可自动升级到ReadLock和WriteLock，自己锁自己不会阻塞自己。
                    }

                    // If this thread holds a read lock on the same state, the entry throws, and
                    // the catch reports ENTER_FAIL.
                    isSucc = state.GetLock().TryEnterWriteLock(millisecondsTimeout);
                    ///第一种情况: 父线程有读锁
                    ///读锁升级到写锁，会使线程阻塞等待自己, 不合实际使用，因为这时读锁是不能释放的因为可能正依赖写锁的数据, 父子线程执行顺序是先大后小.
                }
                else
                {
                    isSucc = state.GetLock().TryEnterWriteLock(millisecondsTimeout);
                    ///base on blocker thread, EnterWriteLock timeout
                }

                // A timeout is logged with the wait length and the current stack trace to show who
                // was waiting.
                if (!isSucc)
                {
                    Print.Error(WriteLockMessages.DBLockTimeOut + millisecondsTimeout + "\r\nat: " + (new StackTrace()).ToString());
                    return LockResult.ENTER_FAIL;
                }

                // Reassigns the same object already stored, under syncRoot, and names the holder so
                // that its release under the same name exits the lock.
                lock (syncRoot)
                {
                    state.SetName(name);
                    writeLocks[connection.DataSource] = state;
                }

                // Every successful wait reports ENTER_WAITED, even when the lock was free;
                // ENTER_IMMEDIATELY is only returned on reentry.
                return LockResult.ENTER_WAITED; ///显式标识获得锁但是不知道等待时间.
            }
            catch (Exception ex)
            {
                Print.Error(ex);
                return LockResult.ENTER_FAIL;
            }

            //这个方法必须在线程功能块的顶层调用, 当线程采用PostDelegate来实现父子关系调用时，子线程会不阻塞地进入申请锁的代码
            ///The lock enters and exits in a way that allows control of an associated thread. As a result, all locks associated with a given lock state must be released by the same thread that originally obtained them. 
        }

        /// <summary>
        /// 释放写入锁，只有名称与获取时一致才释放
        /// </summary>
        /// <param name="connection">database connection</param>
        /// <param name="name">lock owner name</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ReleaseWriteLock(DbConnection connection, string name)
        {
            try
            {
                if (connection == null)
                {
                    return;
                }

                ConnectionLockState state = new ConnectionLockState();
                bool found;
                lock (syncRoot)
                {
                    found = writeLocks.TryGetValue(connection.DataSource, out state);
                }
                if (found)
                {
                    // The name must match the one the holder acquired under; other names leave the
                    // lock held.
                    if (state.GetName() == name)
                    {
                        // ExitWriteLock must run on the acquiring thread; IsWriteLockHeld is per
                        // thread, so other threads skip the exit.
                        if (state.GetLock().IsWriteLockHeld)
                        {
                            state.GetLock().ExitWriteLock();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        ///<summary>
        /// lock object according the source, can avoid two database in one file.
        ///</summary>
        private static Dictionary<string /*DataSource*/, ConnectionLockState> writeLocks = new Dictionary<string, ConnectionLockState>();
        private static object syncRoot = new object();
    }
}
