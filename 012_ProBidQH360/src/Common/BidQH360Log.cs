using log4net;
using Pro.Common.Log;

namespace Pro.BidQH360.Common
{
    /// <summary>
    /// Named log channels of the 360 bid core; each channel's printer is made on first use. The
    /// channels are classes so that a file may alias one (using X = BidQH360Log.BidQH360).
    /// </summary>
    public class BidQH360Log
    {
        private static ILog Create(string name)
        {
            return new MyLogParent(MyLogParent.DefaultLogLevel, name).Print;
        }

        /// <summary>
        /// 360竞价
        /// </summary>
        public class BidQH360
        {
            private static ILog print;
            public static ILog Print => print ??= Create("qh360");
        }

        /// <summary>
        /// 通用
        /// </summary>
        public class Common
        {
            private static ILog print;
            public static ILog Print => print ??= Create("common");
        }

        /// <summary>
        /// 业务层
        /// </summary>
        public class Bll
        {
            private static ILog print;
            public static ILog Print => print ??= Create("bll");
        }

        /// <summary>
        /// 竞价动作
        /// </summary>
        public class BidInstance
        {
            private static ILog print;
            public static ILog Print => print ??= Create("bidadinfo");
        }

        /// <summary>
        /// 排名查询任务
        /// </summary>
        public class BidQH360Task
        {
            private static ILog print;
            public static ILog Print => print ??= Create("qh360task");
        }

        /// <summary>
        /// 平台（登录、地域、域名解析）
        /// </summary>
        public class Platform
        {
            private static ILog print;
            public static ILog Print => print ??= Create("platform");
        }
    }
}
