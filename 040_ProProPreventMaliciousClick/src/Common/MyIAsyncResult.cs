/*
 * Provides an IAsyncResult whose wait handle is created only when first asked for and is signalled
 * once Complete runs, optionally recording an exception. Complete sets the flag before checking
 * the event, and the getter re-reads the flag after creating it, so a completion racing with
 * handle creation still leaves the handle signalled.
 */
using System;
using System.Threading;

namespace Pro.ProPreventMaliciousClick.Common
{
    public class MyIAsyncResult : IAsyncResult
    {
        readonly object m_stateObj;
        System.Threading.ManualResetEvent m_event;
        bool m_isCompleted;
        Exception m_exception;

        public MyIAsyncResult(object stateObj)
        {
            m_stateObj = stateObj;
        }
        public object AsyncState
        {
            get { return m_stateObj; }
        }

        public System.Threading.WaitHandle AsyncWaitHandle
        {
            get
            {
                //检查m_event这个ManualResetEvent 是否已被创建，没有则自动创建
                if (m_event == null)
                {
                    // Snapshot taken before the event exists, compared again after creation to
                    // catch a Complete that ran in between.
                    bool completed = m_isCompleted;

                    //枷锁
                    lock (this)
                    {
                        //二次检查
                        if (m_event == null)
                        {
                            //按当前完成状态设置初始信号
                            m_event = new ManualResetEvent(completed);
                        }
                    }
                    // Complete may have run after the snapshot while m_event was still null and
                    // could not signal it, so it is set here.
                    if (!completed && m_isCompleted)
                    {
                        //信号
                        m_event.Set();
                    }
                }
                return m_event;
            }

        }

        public bool CompletedSynchronously
        {
            // Completion is always reported as asynchronous.
            get { return false; }
        }

        public bool IsCompleted
        {
            get { return m_isCompleted; }
        }
        /// <summary>
        /// dispose(true) 时，即确定时机释放，将会释放此 ManualResetEvent
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                IDisposable evt = m_event;
                if (evt != null)
                {
                    evt.Dispose();
                }
            }
        }
        internal void Complete()
        {
            this.m_isCompleted = true;
            //主动调用此方法则将 m_event 状态转为有信号。
            if (m_event != null)
            {
                m_event.Set();
            }
        }
        internal void Complete(Exception ex)
        {
            // Stored before marking completion, so it is in place when waiters wake.
            this.m_exception = ex;
            this.Complete();
        }
    }
}
