using Pro.Bidding.Log;

namespace Pro.Log
{
    /// <summary>
    /// A log channel of the desktop program: the bidding log parent under the name callers use.
    /// </summary>
    public class MyLogParent : Pro.Bidding.Log.MyLogParent
    {
        public MyLogParent(LogLevel level, string aAppenderName)
            : base(level, null, aAppenderName)
        { }
    }

    /// <summary>
    /// The program's log channels. Each is made on first read with the level MyLogLevel has then
    /// and writes to its own folder Log\&lt;name&gt;\ beside the program.
    /// </summary>
    public class MyLog
    {
        private static LogLevel myloglevel = Pro.Bidding.Log.MyLogParent.DefaultLogLevel;
        public static LogLevel MyLogLevel
        {
            get { return myloglevel; }
            set { myloglevel = value; }
        }

        static MyLogParent baidu, baiduAPI, bidding, biddingBaidu, biddingQH360, biddingShenma, biddingSogou, bll,
            dalSqlite, deskTop, ideaSearch, myAgainstServer, myTime, proReportCenterQH360, promotePlatformBaidu,
            promotePlatformQH360, promotePlatformShenma, promotePlatformSogou, qH360, serviceAPI, shenma,
            shenmaAPI, sogouAPI, webService, windows;

        static MyLogParent Get(ref MyLogParent log, string name)
        {
            if (log == null)
                log = new MyLogParent(myloglevel, name);
            return log;
        }

        public static MyLogParent Baidu { get { return Get(ref baidu, "Baidu"); } }
        public static MyLogParent BaiduAPI { get { return Get(ref baiduAPI, "BaiduAPI"); } }
        public static MyLogParent Bidding { get { return Get(ref bidding, "Bidding"); } }
        public static MyLogParent BiddingBaidu { get { return Get(ref biddingBaidu, "BiddingBaidu"); } }
        public static MyLogParent BiddingQH360 { get { return Get(ref biddingQH360, "BiddingQH360"); } }
        public static MyLogParent BiddingShenma { get { return Get(ref biddingShenma, "BiddingShenma"); } }
        public static MyLogParent BiddingSogou { get { return Get(ref biddingSogou, "BiddingSogou"); } }
        public static MyLogParent Bll { get { return Get(ref bll, "Bll"); } }
        public static MyLogParent DalSqlite { get { return Get(ref dalSqlite, "DalSqlite"); } }
        public static MyLogParent DeskTop { get { return Get(ref deskTop, "DeskTop"); } }
        public static MyLogParent IdeaSearch { get { return Get(ref ideaSearch, "IdeaSearch"); } }
        public static MyLogParent MyAgainstServer { get { return Get(ref myAgainstServer, "MyAgainstServer"); } }
        public static MyLogParent MyTime { get { return Get(ref myTime, "MyTime"); } }
        public static MyLogParent ProReportCenterQH360 { get { return Get(ref proReportCenterQH360, "ProReportCenterQH360"); } }
        public static MyLogParent PromotePlatformBaidu { get { return Get(ref promotePlatformBaidu, "PromotePlatformBaidu"); } }
        public static MyLogParent PromotePlatformQH360 { get { return Get(ref promotePlatformQH360, "PromotePlatformQH360"); } }
        public static MyLogParent PromotePlatformShenma { get { return Get(ref promotePlatformShenma, "PromotePlatformShenma"); } }
        public static MyLogParent PromotePlatformSogou { get { return Get(ref promotePlatformSogou, "PromotePlatformSogou"); } }
        public static MyLogParent QH360 { get { return Get(ref qH360, "QH360"); } }
        public static MyLogParent ServiceAPI { get { return Get(ref serviceAPI, "ServiceAPI"); } }
        public static MyLogParent Shenma { get { return Get(ref shenma, "Shenma"); } }
        public static MyLogParent ShenmaAPI { get { return Get(ref shenmaAPI, "ShenmaAPI"); } }
        public static MyLogParent SogouAPI { get { return Get(ref sogouAPI, "SogouAPI"); } }
        public static MyLogParent WebService { get { return Get(ref webService, "WebService"); } }
        public static MyLogParent Windows { get { return Get(ref windows, "Windows"); } }
    }
}
