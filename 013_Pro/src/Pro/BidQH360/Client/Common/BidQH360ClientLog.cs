using log4net;
using Pro.Common.Log;

namespace Pro.BidQH360.Client.Common
{
    /// <summary>
    /// Named log channels of the 360 bid client, each created on first read.
    /// </summary>
    public class BidQH360ClientLog
    {
        private static LogLevel CurrentLogLevel = MyLogParent.DefaultLogLevel;
        private static ClientLogParent _Client;
        private static MyLogParent _BidKeyword;
        private static MyLogParent _Controls;

        /// <summary>
        /// 客户端
        /// </summary>
        public static ClientLogParent Client
        {
            get { if (_Client == null) _Client = new ClientLogParent(CurrentLogLevel, "client"); return _Client; }
            set { _Client = value; }
        }

        /// <summary>
        /// 搜索架（关键词竞价）
        /// </summary>
        public static MyLogParent BidKeyword
        {
            get { if (_BidKeyword == null) _BidKeyword = new MyLogParent(CurrentLogLevel, "bidkeyword"); return _BidKeyword; }
            set { _BidKeyword = value; }
        }

        /// <summary>
        /// 控件
        /// </summary>
        public static MyLogParent Controls
        {
            get { if (_Controls == null) _Controls = new MyLogParent(CurrentLogLevel, "controls"); return _Controls; }
            set { _Controls = value; }
        }

        /// <summary>
        /// The client's log, with a second log of its own for bid events no other log takes.
        /// </summary>
        public class ClientLogParent : MyLogParent
        {
            public ClientLogParent(LogLevel level, string aAppenderName) : base(level, aAppenderName)
            {
                BidEvent = new MyLogParent(level, aAppenderName + "_bidevent").Print;
            }

            public ILog BidEvent { get; set; }
        }
    }
}
