/*
 * Function kinds from None 0; MinPrice is declared last, so it is 8, not next to MaxPrice 3.
 */
namespace Pro.BidSogou.Common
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
