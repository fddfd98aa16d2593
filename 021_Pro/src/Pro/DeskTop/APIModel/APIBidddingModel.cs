/*
 * Groups settings as plain auto-properties with no logic or defaults, so every int starts at 0 and
 * every bool at false until set. Marking the class Serializable lets the runtime's serializers
 * persist the object.
 */
using System;

namespace Pro.DeskTop.APIModel
{
    [Serializable]
    public class APIBidddingModel
    {
        /// <summary>
        /// 全局线程数
        /// </summary>
        public int ThreadCount { get; set; }
        /// <summary>
        /// 一批次 关键词数量
        /// </summary>
        public int KeywordCount { get; set; }
        /// <summary>
        /// API 出价数据源
        /// </summary>
        public bool IsApi { get; set; }
        /// <summary>
        /// 预估接口
        /// </summary>
        public bool IsPreview { get; set; }
        /// <summary>
        /// 搜索词API
        /// </summary>
        public bool IsSearch { get; set; }
        /// <summary>
        /// 搜索词额度
        /// </summary>
        public int Quota { get; set; }

        public bool ShowTopBid { get; set; }

        public bool ShowCpcBid { get; set; }

        public bool EnableGroupUnit { get; set; }

        public int SUAC { get; set; }

        public bool BidPaused { get; set; }

        public bool RankKeywordEnabled { get; set; }

        public bool BidFixed { get; set; }

        public bool BidFixedLimit { get; set; }

        /// <summary>
        /// ClickCount has no bounds check, so any int, including a negative one, is accepted as
        /// set.
        /// </summary>
        public int ClickCount { get; set; }
    }
}
