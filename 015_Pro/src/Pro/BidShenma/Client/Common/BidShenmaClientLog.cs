using Pro.Common.Log;

namespace Pro.BidShenma.Client.Common
{
    /// <summary>
    /// Named log channels of the Shenma bid client, each created on first read with the level taken
    /// when the class loads.
    /// </summary>
    public class BidShenmaClientLog
    {
        private static LogLevel CurrentLogLevel = MyLogParent.DefaultLogLevel;
        private static MyLogParent _BidKeyword, _Client, _Controls;

        /// <summary>
        /// 关键词竞价界面
        /// </summary>
        public static MyLogParent BidKeyword
        {
            get { if (_BidKeyword == null) _BidKeyword = new MyLogParent(CurrentLogLevel, "shenma_bidkeyword"); return _BidKeyword; }
        }

        /// <summary>
        /// 客户端
        /// </summary>
        public static MyLogParent Client
        {
            get { if (_Client == null) _Client = new MyLogParent(CurrentLogLevel, "shenma_client"); return _Client; }
        }

        /// <summary>
        /// 控件
        /// </summary>
        public static MyLogParent Controls
        {
            get { if (_Controls == null) _Controls = new MyLogParent(CurrentLogLevel, "shenma_controls"); return _Controls; }
        }
    }
}
