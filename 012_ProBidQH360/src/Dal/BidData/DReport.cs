/*
 * Subclasses DReportBase, adding no members beyond an empty constructor.
 */
using Pro.Bidding;
using Pro.Common;
using Pro.Common.Config;
using System.Data.SQLite;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// DReport数据访问层
    /// </summary>
    public class DReport : DReportBase
    {
        /// <summary>
        /// Empty body, so construction just runs DReportBase's parameterless constructor.
        /// </summary>
        public DReport()
        {
        }

    }
}
