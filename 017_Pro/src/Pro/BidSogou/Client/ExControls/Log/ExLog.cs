using Pro.Common.Log;

namespace Pro.BidSogou.Client.ExControls.Log
{
    /// <summary>
    /// 扩展控件（窗口、弹层）自己的日志通道，首次读取时建立。
    /// </summary>
    public static class ExLog
    {
        private static MyLogParent _log;

        public static MyLogParent Log
        {
            get
            {
                if (_log == null) _log = new MyLogParent(MyLogParent.DefaultLogLevel, "excontrols");
                return _log;
            }
            set { _log = value; }
        }
    }
}
