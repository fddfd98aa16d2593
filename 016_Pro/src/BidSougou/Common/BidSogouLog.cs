/*
 * Holds one lazily built MyLogParent per logging channel, each behind a static property that
 * creates it on first read with a fixed channel name and the shared log level.
 */
using Pro.Common.Log;
namespace Pro.BidSogou.Common
{
    public class BidSogouLog
    {
        /// <summary>
        /// Read once from MyLogParent.DefaultLogLevel at class initialisation; each channel built
        /// later uses this level.
        /// </summary>
        private static LogLevel CurrentLogLevel = MyLogParent.DefaultLogLevel;
        private static MyLogParent _BidSogou;
        /// <summary>
        /// 搜狗竞价
        /// </summary>
        public static MyLogParent BidSogou
        {
            // The first get builds the "sogou" channel; the setter replaces it, and setting null
            // makes the next get build a new one.
            get { if (_BidSogou == null) _BidSogou = new MyLogParent(CurrentLogLevel, "sogou"); return BidSogouLog._BidSogou; }
            set { _BidSogou = value; }
        }
        private static MyLogParent _Common;
        /// <summary>
        /// 通用
        /// </summary>
        public static MyLogParent Common
        {
            get { if (_Common == null) _Common = new MyLogParent(CurrentLogLevel, "common"); return BidSogouLog._Common; }
            set { _Common = value; }
        }
        private static MyLogParent _BidSogouTask;
        /// <summary>
        /// 普通任务逻辑
        /// </summary>
        public static MyLogParent BidSogouTask
        {
            get { if (null == _BidSogouTask) _BidSogouTask = new MyLogParent(CurrentLogLevel, "sogoutask"); return BidSogouLog._BidSogouTask; }
            set { _BidSogouTask = value; }
        }
        private static MyLogParent _Bll;
        /// <summary>
        /// 业务层
        /// </summary>
        public static MyLogParent Bll
        {
            get { if (null == _Bll) _Bll = new MyLogParent(CurrentLogLevel, "bll"); return BidSogouLog._Bll; }
            set { _Bll = value; }
        }
        private static MyLogParent _BidDataDBTask;
        /// <summary>
        /// db数据库处理任务
        /// </summary>
        public static MyLogParent BidDataDBTask
        {
            get { if (null == _BidDataDBTask) _BidDataDBTask = new MyLogParent(CurrentLogLevel, "dbtask"); return BidSogouLog._BidDataDBTask; }
            set { _BidDataDBTask = value; }
        }
        private static MyLogParent _LogInstance;
        /// <summary>
        /// 竞价动作
        /// </summary>
        public static MyLogParent BidInstance
        {
            // This property keeps its instance in _LogInstance and names its channel "bidadinfo",
            // unlike the others, whose field names match their property names.
            get { if (null == _LogInstance) _LogInstance = new MyLogParent(CurrentLogLevel, "bidadinfo"); return BidSogouLog._LogInstance; }
            set { _LogInstance = value; }
        }
    }
}
