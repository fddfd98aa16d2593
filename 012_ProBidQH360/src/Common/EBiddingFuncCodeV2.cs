namespace Pro.BidQH360.Common
{
    /// <summary>
    /// The ids of the bid client's function clicks reported with TrackBiddingManager.ClickV2Async
    /// under a module (EBiddingModuleCodeV2).
    /// </summary>
    public enum EBiddingFuncCodeV2 : long
    {
        /// <summary>关键词列表：设置报表属性（显示一段时间的统计数据）。</summary>
        投放管理_关键词列表_设置报表属性 = 1,
        /// <summary>关键词列表：不设置报表属性。</summary>
        投放管理_关键词列表_不设置报表属性 = 2
    }
}
