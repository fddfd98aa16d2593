namespace Pro.BidQH360.Common
{
    /// <summary>
    /// The ids of the bid client's clicks reported with TrackBiddingManager.ClickV2Async (module, id, name, remark).
    /// </summary>
    public enum EClickIdV2 : long
    {
        KeywordPage_关键词规则快照窗口_保存按钮 = 1
    }

    /// <summary>
    /// The ids of the bid client's actions reported with TrackBiddingManager.ClickV2Async.
    /// </summary>
    public enum EBidActionCodeV2 : long
    {
        /// <summary>出价保留确认</summary>
        SRetentionConfirm = 1
    }
}
