/*
 * An IAsyncResult whose completion is flagged by the internal Complete methods, one of which also
 * stores an exception. The wait handle is created only on first request, so Complete and
 * AsyncWaitHandle coordinate through the completion flag and memory barriers so that the event
 * ends up set whichever runs first. CompletedSynchronously is always false.
 */
using System;
using System.Threading;

namespace Pro.GallaLor.Common
{
    /// <summary>
    /// 委托回调结果
    /// </summary>
    public class MyAsyncResult : IAsyncResult
    {
        readonly Object m_stateObj;
        ManualResetEvent m_event;
        bool m_isCompleted;
        Exception m_exception;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="stateObj"></param>
        public MyAsyncResult(Object stateObj)
        {
            m_stateObj = stateObj;
        }

        /// <summary>
        /// 状态
        /// </summary>
        public Object AsyncState { get { return m_stateObj; } }

        public WaitHandle AsyncWaitHandle
        {
            get
            {
                if (m_event == null)
                {
                    // 第一次调用这个属性时，分配内部event。这是一个创建延迟技巧，所有的代码都不使用这个属性，将可以节省操作系统资源
                    Boolean completed = m_isCompleted; // 读取一次结果加强结果
                    lock (this)
                    {
                        // 创建event
                        if (m_event == null)
                            m_event = new ManualResetEvent(completed);
                    }
                    Thread.MemoryBarrier();
                    // If Complete ran after the flag was first read here, the event may have been
                    // created unsignaled while Complete saw it as null, so it is set here; the
                    // barrier keeps this second read fresh.
                    if (!completed && m_isCompleted) m_event.Set();
                }
                return m_event;
            }
        }

        public Boolean CompletedSynchronously { get { return false; } }
        

        public Boolean IsCompleted { get { return m_isCompleted; } }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 释放资源。
        /// </summary>
        protected void Dispose(bool disposing)
        {
            // Disposing closes the event only if AsyncWaitHandle ever created it.
            if (disposing)
            {
                // 完成后，如果event存在，close掉
                var evt = m_event;
                if (evt != null)
                    evt.Dispose();
            }
        }

        internal void Complete(Exception ex)
        {
            m_exception = ex;
            Complete();
        }

        internal void Complete()
        {
            // 标记为已经完成，有需要的话，set event
            m_isCompleted = true;
            Thread.MemoryBarrier();
            if (m_event != null) m_event.Set();
        }
        
    }
}
