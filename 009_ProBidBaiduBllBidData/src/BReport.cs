/*
 * Declares BReport as a subclass adding no members, so everything comes from BReportBase.
 */
using Pro.DBSqlite;
using static Pro.BidBaidu.Common.Consts;

namespace Pro.BidBaidu.Bll.BidData
{
    public class BReport : BReportBase
    {
    }
}
