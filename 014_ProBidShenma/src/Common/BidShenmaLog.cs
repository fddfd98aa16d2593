using Pro.Common.Log;

namespace Pro.BidShenma.Common
{
    /// <summary>
    /// Named log channels of the Shenma bid tool, each created on first read with the level taken
    /// when the class loads.
    /// </summary>
    public class BidShenmaLog
    {
        private static LogLevel CurrentLogLevel = MyLogParent.DefaultLogLevel;
        private static MyLogParent _BidShenma, _Common, _BidShenmaTask, _Bll, _BidInstance;

        /// <summary>
        /// 神马竞价
        /// </summary>
        public static MyLogParent BidShenma
        {
            get { if (_BidShenma == null) _BidShenma = new MyLogParent(CurrentLogLevel, "shenma"); return _BidShenma; }
            set { _BidShenma = value; }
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
        /// 普通任务逻辑
        /// </summary>
        public static MyLogParent BidShenmaTask
        {
            get { if (_BidShenmaTask == null) _BidShenmaTask = new MyLogParent(CurrentLogLevel, "shenmatask"); return _BidShenmaTask; }
            set { _BidShenmaTask = value; }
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
        /// 竞价实例
        /// </summary>
        public static MyLogParent BidInstance
        {
            get { if (_BidInstance == null) _BidInstance = new MyLogParent(CurrentLogLevel, "bidinstance"); return _BidInstance; }
            set { _BidInstance = value; }
        }
    }
}
