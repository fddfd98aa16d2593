using Pro.Bidding.Enum;

namespace Pro.Bidding.Model.Algorithm
{
    using BidEnum = Pro.Bidding.Enum.BidEnum;
    /// <summary>
    /// 缓存竞价参数
    /// 当自动控制进场备用竞价队列器的时候。该选项生效
    /// </summary>
    public class MCacheBid
    {
        /// <summary>
        /// 开启AI竞价缓存 EBidMemory
        /// </summary>
        public EBidMemory BidMemoryOpenState { get; set; } = EBidMemory.Ignore;

        /// <summary>
        /// 记忆竞价uuid
        /// </summary>
        public string MemoryTaskuuid { get; set; } = string.Empty;

        /// <summary>
        /// 记忆竞价广告位置
        /// </summary>
        public MAdPostion BidMemoryPostion { get; set; } = null;

        /// <summary>
        /// 记忆开启时间戳
        /// </summary>
        public long MemoryFlag { get; set; } = 0;

        /// <summary>
        /// 记忆关键词竞价完成状态
        /// </summary>
        public BidEnum.ECompleteStatus BidMemoryCompleteStatus { get; set; } = BidEnum.ECompleteStatus.None;        //完成中止原因

    }

}
