using log4net;
using Pro.Common.Log;

namespace Pro.BidQH360.Common
{
    /// <summary>
    /// Named log channels of the 360 bid core, each created on first read.
    /// </summary>
    public class BidQH360Log
    {
        private static LogLevel CurrentLogLevel = MyLogParent.DefaultLogLevel;
        private static MyLogParent _BidQH360;
        private static MyLogParent _Common;
        private static MyLogParent _Bll;
        private static MyLogParent _BidInstance;
        private static MyLogParent _Platform;

        /// <summary>
        /// 360竞价
        /// </summary>
        public static MyLogParent BidQH360
        {
            get { if (_BidQH360 == null) _BidQH360 = new MyLogParent(CurrentLogLevel, "qh360"); return _BidQH360; }
            set { _BidQH360 = value; }
        }

        /// <summary>
        /// 通用
        /// </summary>
        public static MyLogParent Common
        {
            get { if (_Common == null) _Common = new MyLogParent(CurrentLogLevel, "common"); return _Common; }
            set { _Common = value; }
        }

        /// <summary>
        /// 业务层
        /// </summary>
        public static MyLogParent Bll
        {
            get { if (_Bll == null) _Bll = new MyLogParent(CurrentLogLevel, "bll"); return _Bll; }
            set { _Bll = value; }
        }

        /// <summary>
        /// 竞价动作
        /// </summary>
        public static MyLogParent BidInstance
        {
            get { if (_BidInstance == null) _BidInstance = new MyLogParent(CurrentLogLevel, "bidadinfo"); return _BidInstance; }
            set { _BidInstance = value; }
        }

        /// <summary>
        /// 平台（登录、地域、域名解析）
        /// </summary>
        public static MyLogParent Platform
        {
            get { if (_Platform == null) _Platform = new MyLogParent(CurrentLogLevel, "platform"); return _Platform; }
            set { _Platform = value; }
        }

        /// <summary>
        /// The platform channel's printer, for callers that print without naming a channel.
        /// </summary>
        public static ILog Print
        {
            get { return Platform.Print; }
        }
    }
}
