namespace Pro.BidQH360.Common
{
    public enum FuncType
    {
        /// <summary>
        /// None is zero; MinPrice is 9, added after the others rather than next to MaxPrice.
        /// </summary>
        None = 0,
        RuleManager = 1,
        PriceManager = 2,
        MaxPrice = 3,
        Folder = 4,
        Tab = 5,
        Keyword = 6,
        Ways = 7,
        BidFolder = 8,
        MinPrice = 9,
        // The name the keyword page gives the minimum-price box's new-feature marker.
        决标信息 = MinPrice
    }
}
