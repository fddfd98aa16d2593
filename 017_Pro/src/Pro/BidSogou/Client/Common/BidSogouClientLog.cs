using Pro.Common.Log;

namespace Pro.BidSogou.Client.Common
{
    /// <summary>
    /// 搜狗竞价客户端的日志通道，各自在首次读取时建立。
    /// </summary>
    public class BidSogouClientLog
    {
        private static MyLogParent _client;
        private static MyLogParent _bidKeyword;

        /// <summary>
        /// 客户端（窗口、账户、下载）
        /// </summary>
        public static MyLogParent Client
        {
            get { if (_client == null) _client = new MyLogParent(MyLogParent.DefaultLogLevel, "sogouclient"); return _client; }
            set { _client = value; }
        }

        /// <summary>
        /// 关键词竞价编辑
        /// </summary>
        public static MyLogParent BidKeyword
        {
            get { if (_bidKeyword == null) _bidKeyword = new MyLogParent(MyLogParent.DefaultLogLevel, "sogoubidkeyword"); return _bidKeyword; }
            set { _bidKeyword = value; }
        }
    }
}
