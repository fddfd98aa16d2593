using Pro.BidSqlite;
using Pro.BidQH360.Model.BidData;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// 数据数据访问类:DNotBidKeywordPrice
    /// </summary>
    public class DNotBidKeywordPrice : DNotBidKeywordPriceBase
    {
    }
}
