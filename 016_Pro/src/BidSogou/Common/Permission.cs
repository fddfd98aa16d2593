namespace Pro.BidSogou.Common
{
    /// <summary>
    /// 当前用户在搜狗竞价里的权限（来自服务端的竞价权限明细）：关键词数、线程数、可用的取排名方式等。
    /// </summary>
    public class Permission
    {
        /// <summary>
        /// 可竞价的关键词数。
        /// </summary>
        public int KeywordAdCount { get; set; }

        /// <summary>
        /// 竞价线程数。
        /// </summary>
        public int ThreadCount { get; set; }

        /// <summary>
        /// API 取排名的通道数。
        /// </summary>
        public int ApichanelCount { get; set; }

        public bool IsSearch { get; set; }

        /// <summary>
        /// 可用 API 取排名。
        /// </summary>
        public bool IsAPI { get; set; }

        /// <summary>
        /// 可用推广平台（网页预览）取排名。
        /// </summary>
        public bool IsView { get; set; }

        public bool IsMemory { get; set; }

        public bool IsDecode { get; set; }

        public bool IsNoRAd { get; set; }

        public bool IsNoTipAd { get; set; }

        public bool IsDisNotBid { get; set; }
    }
}
