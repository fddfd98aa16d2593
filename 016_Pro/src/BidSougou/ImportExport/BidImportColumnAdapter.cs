/*
 * Builds the list of columns an import expects, in a fixed order. The static constructor sets that
 * order in impheader. On first read, ImportColumns turns it into BidColumnItem objects through
 * BidColumnAdapter, then returns the same cached list on later reads.
 */
using Pro.Bidding.ImportExport;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Pro.BidSogou.ImportExport
{
public class BidImportColumnAdapter
{
	// Fields
	private static List<BidColumnItem> importcolumns;
	private static List<EBidAdapterColumn> impheader;

	// Properties
	public static List<BidColumnItem> ImportColumns
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			// Built only once, so every caller gets the same list instance.
			if (BidImportColumnAdapter.importcolumns == null)
			{
				BidImportColumnAdapter.importcolumns = new List<BidColumnItem>();
				foreach (EBidAdapterColumn header in BidImportColumnAdapter.impheader)
				{
					BidImportColumnAdapter.importcolumns.Add(BidColumnAdapter.GetNewColumnItem(header));
				}
			}
			return BidImportColumnAdapter.importcolumns;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static BidImportColumnAdapter()
	{
		importcolumns = null;
		// This order differs from the export row: the restore and opt-hour columns come right
		// after strategy, and region comes last.
		impheader = new List<EBidAdapterColumn> { EBidAdapterColumn.btnAccount, EBidAdapterColumn.btnPlan, EBidAdapterColumn.btnGroup, EBidAdapterColumn.btnKeyword, EBidAdapterColumn.btnDevice, EBidAdapterColumn.btnWays, EBidAdapterColumn.btnBiddingPause, EBidAdapterColumn.btnRank, EBidAdapterColumn.btnMinBid, EBidAdapterColumn.btnMaxBid, EBidAdapterColumn.btnVirtualHeight, EBidAdapterColumn.btnStrategy, EBidAdapterColumn.btnRestoreOnBid, EBidAdapterColumn.btnOptHour, EBidAdapterColumn.btnPriority, EBidAdapterColumn.btnIsEnableEstimate, EBidAdapterColumn.btnScheduleInterval, EBidAdapterColumn.btnStrategyStartDate, EBidAdapterColumn.btnStrategyEndDate, EBidAdapterColumn.btnFolder, EBidAdapterColumn.btnRegion};
	}

	}
}
