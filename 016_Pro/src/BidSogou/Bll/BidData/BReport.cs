/*
 * Empty class, so all its behaviour comes from BReportBase.
 */
using Pro.BidSogou.Model.BidData.ColumnName;

namespace Pro.BidSogou.Bll.BidData
{
    public class BReport : BReportBase
    {
    }
}
