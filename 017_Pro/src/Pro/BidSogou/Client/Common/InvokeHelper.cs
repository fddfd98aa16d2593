using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;

namespace Pro.BidSogou.Client.Common
{
    /// <summary>
    /// 在界面线程上执行：没给控件时用应用程序的调度器，没有应用程序时在当前线程执行；动作抛出的异常记入日志，不外抛。
    /// </summary>
    public class InvokeHelper
    {
        public static void Invoke(DispatcherObject aControl, Action aAction, [CallerMemberName] string aMethodName = "")
        {
            try
            {
                if (aControl == null) { aControl = Application.Current; }
                if (aControl != null && !aControl.Dispatcher.CheckAccess())
                    aControl.Dispatcher.Invoke(aAction);
                else
                    aAction();
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error("Invoke - error:" + aMethodName, ex);
            }
        }
    }
}
