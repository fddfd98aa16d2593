using Pro.Bidding.Enum;
using System;

namespace Pro.Bidding.Model.Algorithm
{
    using BidEnum = Pro.Bidding.Enum.BidEnum;
    /// <summary>
    /// The class checks no values, so callers must set Taskuuid and KeywordId, which are marked
    /// required, and CreateTime, which otherwise stays DateTime.MinValue. Unset prices, ranks and
    /// DValue stay 0, so a zero cannot be told apart from a value never set.
    /// </summary>
    public class MRecordLog
    {
        /// <summary>
        /// 没意义的log主键，仅作避免重复insert
        /// </summary>
        public string Loguuid { get; set; }
        /// <summary>
        /// 任务UUID（必填）
        /// </summary>
        public string Taskuuid { get; set; }
        /// <summary>
        /// 出价UUID
        /// </summary>
        public string Biddinguuid { get; set; }
        /// <summary>
        /// 账户ID
        /// </summary>
        public long AccountId { get; set; }
        /// <summary>
        /// 关键词ID（必填）
        /// </summary>
        public long KeywordId { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public decimal CurrentPrice { get; set; }
        /// <summary>
        /// 当前位置 展示位置 1、首位 2、首页 3 掉出前三页
        /// </summary>
        public BidEnum.EPostionType CurrentPostion { get; set; }
        /// <summary>
        /// 当前排名
        /// </summary>
        public int CurrentRank { get; set; }= 0;
        /// <summary>
        /// 历史价格
        /// </summary>
        public decimal HistoryPrice { get; set; }
        /// <summary>
        /// 历史位置 展示位置 1、首位 2、首页 3 掉出前三页
        /// </summary>
        public BidEnum.EPostionType HistoryPostion { get; set; }
        /// <summary>
        /// 历史排名
        /// </summary>
        public int HistoryRank { get; set; }
        /// <summary>
        /// 比较结果
        /// </summary>
        public decimal DValue { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }
    }
}
