/*
 * Runs pending dispatcher work on the calling thread by queueing a Background-priority callback
 * that ends a nested frame, then pushing that frame until the callback fires. The lambda is
 * invoked directly with null, so everything runs on the caller's thread.
 */
using System;
using System.Threading;
using System.Windows.Threading;
namespace Pro.BidQH360.Common
{ 
    public class DoEventHelper
    {
        public static void DoEventPro()
        {
            ((WaitCallback)(o =>
            {
                DispatcherFrame f = new DispatcherFrame();
                // Background priority lets operations of higher priority that are already queued
                // run before the callback that stops the frame.
                DispatcherOperation res = Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, exitFrameCallback, f);
                Dispatcher.PushFrame(f);
                // If the frame ended before the exit callback completed, that operation is aborted
                // so it does not stay queued.
                if (!(res.Status == DispatcherOperationStatus.Completed))
                {
                    res.Abort();
                }
            }
            ))(null);

        }

        /// <summary>
        /// 退出UI线程事件列表
        /// </summary>
        private static DispatcherOperationCallback exitFrameCallback = delegate(Object c)
        {
            ((DispatcherFrame)c).Continue = false;//结束循环
            return null;
        };
    }
}
