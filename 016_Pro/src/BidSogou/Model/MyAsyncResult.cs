/*
 * Implements IAsyncResult with a wait handle that is created only when a caller asks for it.
 * Completion is signaled by the internal Complete or CompleteWithError, which set the completed
 * flag and then set the handle if it exists. The AsyncWaitHandle getter creates a ManualResetEvent
 * that already matches the completed flag, and rechecks afterwards in case completion happened
 * during creation. Dispose closes the handle only if one was created.
 */
using System;
using System.Threading;

namespace Pro.BidSogou.Model
{
    /// <summary>
    /// 异步下载
    /// </summary>
    public class MyAsyncResult : IAsyncResult
    {
        private readonly Object mAsyncState;
        /// <summary>
        /// Stays null until AsyncWaitHandle is first read, so no event is allocated if no caller
        /// waits.
        /// </summary>
        private ManualResetEvent mAsyncWaitHandle;
        private bool bCompleted;
        private Exception mException;

        public MyAsyncResult(Object stateObj)
        {
            this.mAsyncState = stateObj;
        }

        /// <summary>
        /// 下载参数
        /// </summary>
        public object AsyncState
        {
            get { return mAsyncState; }
        }

        /// <summary>
        /// 手柄
        /// </summary>
        public WaitHandle AsyncWaitHandle
        {
            get
            {
                if (this.mAsyncWaitHandle == null)
                {
                    // Read before creating the event, so an operation that has already finished
                    // gets an event that starts signaled.
                    bool done = this.IsCompleted;
                    lock (this)
                    {
                        if (this.mAsyncWaitHandle == null)
                        {
                            this.mAsyncWaitHandle = new ManualResetEvent(done);
                        }
                    }
                    // Complete may have run while the event was being created, seen null and
                    // skipped Set; this signals the new event in that case.
                    if (!done && this.IsCompleted)
                    {
                        this.mAsyncWaitHandle.Set();
                    }
                }
                return this.mAsyncWaitHandle;
            }
        }

        /// <summary>
        /// 同步完成
        /// </summary>
        public bool CompletedSynchronously
        {
            get { return false; }
        }

        /// <summary>
        /// 异步操作已完成
        /// </summary>
        public bool IsCompleted
        {
            get { return this.bCompleted; }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 释放
        /// </summary>
        /// <param name="disposing"></param>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                var handle = mAsyncWaitHandle;
                if (handle != null) handle.Close();
            }
        }

        /// <summary>
        /// 完成
        /// </summary>
        internal void Complete()
        {
            // The flag is set before the handle is checked, so a getter racing with this call
            // still sees completion in its recheck.
            this.bCompleted = true;
            if (this.mAsyncWaitHandle != null)
            {
                this.mAsyncWaitHandle.Set();
            }
        }

        /// <summary>
        /// 异常
        /// </summary>
        /// <param name="ex"></param>
        internal void CompleteWithError(Exception ex)
        {
            // Stored before Complete signals waiters.
            this.mException = ex;
            this.Complete();
        }
    }
}
