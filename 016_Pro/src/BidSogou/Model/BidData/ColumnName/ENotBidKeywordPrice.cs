/*
 * Eight price fields, KeyWordID 0 to UpdateTime 7, with Device at 1 and PType at 2.
 */
namespace Pro.BidSogou.Model.BidData.ColumnName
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
