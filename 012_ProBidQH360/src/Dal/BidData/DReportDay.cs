/*
 * Subclasses DReportDayBase, adding no members beyond an empty constructor.
 */
using Pro.Bidding;
using Pro.Common;
using Pro.Common.Config;
using System.Data.SQLite;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// DReportDay数据访问层
    /// </summary>
    public class DReportDay : DReportDayBase
    {
        /// <summary>
        /// Empty body, so construction just runs DReportDayBase's parameterless constructor.
        /// </summary>
        public DReportDay()
        {
        }
    }
}
