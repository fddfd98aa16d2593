namespace Pro.ProBiddingAd.Shenma
{
    /// <summary>
    /// The kinds of the bidding log's lines (BidTemplate.DisplayBiddingLog_Event); the bidding
    /// screen shows the lines of kind 操作 (4).
    /// </summary>
    public static class BiddingOperateType
    {
        public const byte 查询 = 1;
        public const byte 调价 = 2;
        public const byte 异常 = 3;
        public const byte 操作 = 4;
    }
}
