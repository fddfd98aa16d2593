/*
 * Function kinds, with None at 0 as the default and MinPrice last at 8.
 */
namespace Pro.BidShenma.Common
{
    public enum FuncType
    {
        None,
        RuleManager,
        PriceManager,
        MaxPrice,
        Folder,
        Tab,
        Keyword,
        Ways,
        MinPrice
    }
}
