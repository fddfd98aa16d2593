/*
 * Column names of the stored price record for keywords without bidding, with KeyWordID first.
 */
namespace Pro.BidShenma.Model.BidData.ColumnName
{
    public enum ENotBidKeywordPrice
    {
        KeyWordID,
        Device,
        PType,
        KPrice,
        KStopPrice,
        Descript,
        CreateTime,
        UpdateTime
    }
}
