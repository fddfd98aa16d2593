/*
 * Adds no members; all behavior comes from BDBVersionBase.
 */
using Pro.BidShenma.Bll.BidReport;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite.DBLog;
namespace Pro.BidShenma.Bll.BidData
{
    public class BDBVersion : BDBVersionBase
    {
    }
}
