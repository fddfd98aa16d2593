/*
 * Declares BReportDay as a subclass adding no members, so everything comes from BReportDayBase.
 */
using Pro.DBSqlite;
using static Pro.BidBaidu.Common.Consts;

namespace Pro.BidBaidu.Bll.BidData
{
    public class BReportDay : BReportDayBase
    {
    }
}
