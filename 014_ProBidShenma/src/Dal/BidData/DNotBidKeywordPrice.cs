/*
 * Data access class that adds no members and relies wholly on DNotBidKeywordPriceBase.
 */
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;

namespace Pro.BidShenma.Dal.BidData
{
    public class DNotBidKeywordPrice : DNotBidKeywordPriceBase
    {  
    }
}
