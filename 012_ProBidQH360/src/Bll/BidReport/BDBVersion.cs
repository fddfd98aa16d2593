/*
 * Declares BDBVersion as a subclass of BDBVersionBase that adds no members, so it keeps only
 * inherited behaviour.
 */
using System.Data.Common;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidQH360.Model.BidReport;
using Pro.BidSqlite.DBLog;
using Pro.BidQH360.Model.BidReport.ColumnName;
using Pro.BidQH360.Dal.BidReport;
using Pro.BidQH360.Common;

namespace Pro.BidQH360.Bll.BidReport
{
	public class BDBVersion : BDBVersionBase
	{
	}
}
