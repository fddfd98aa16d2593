namespace Pro.BidShenma.Common
{
    /// <summary>关键词竞价页的埋点点击编号。</summary>
    public enum EBidKeywordClickV2
    {
        Button_OpenCompetition = 1001,
        Button_OpenKeywordPC = 1002,
        Button_OpenKeywordMB = 1003
    }
}
