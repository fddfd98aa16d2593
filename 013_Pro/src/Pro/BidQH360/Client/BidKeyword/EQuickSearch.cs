/*
 * Quick-filter flags with explicit values from None = 0 to SearchTemplate = 14, so any stored or
 * compared numbers stay the same if the members are reordered.
 */
namespace Pro.BidQH360.Client.BidKeyword
{
    /// <summary>
    /// 快速筛选标记
    /// </summary>
    public enum EQuickSearch
    {
        /// <summary>
        /// As 0, None is also the enum's default, so an unset field means no quick filter.
        /// </summary>
        None = 0,

        HaveBid = 1,

        NotBid = 2,

        BiddingPause = 3,

        BiddingStatus = 4,

        BiddingWay = 5,

        BiddingCompleteStatus = 6,

        Quality = 7,

        MatchType = 8,

        RankOrder = 9,

        PriceOrder = 10,

        BiddingDevice = 11,

        PauseTask = 12,

        RemoveDuplication = 13,

        SearchTemplate = 14
    }
}
