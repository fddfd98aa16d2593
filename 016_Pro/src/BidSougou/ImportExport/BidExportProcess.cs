/*
 * Writes the bid settings of the chosen keywords to a comma-separated text file. Export builds a
 * header from the captions in BidExportColumnsAdapter.ExportColumns and loads one MBidExport per
 * keyword through BBidKeyword.GetExportList. It writes one line per record, turning region codes
 * and hour-based settings into display text.
 */
using Pro.Bidding.Enum;
using Pro.Bidding.ImportExport;
using Pro.Bidding.Model.Common;
using Pro.BidSogou.Bll.BidData;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Pro.Bidding.SQLite;
using Pro.Bidding.Common;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi;

namespace Pro.BidSogou.ImportExport
{
public class BidExportProcess
{
	// Methods
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool Export(DBKey _dbkey, List<long> keywordidList, string filename)
	{
		// Each caption, the last one included, is followed by ", ", so the header ends with a
		// trailing separator, as data rows do.
		string columnsLine = string.Empty;
		List<BidColumnItem> ExportColumns = BidExportColumnsAdapter.ExportColumns;
		foreach (BidColumnItem columnItem in ExportColumns)
		{
			columnsLine = columnsLine + columnItem.Caption + ", ";
		}
		// A null or empty id list returns true before the file is opened, so no file is created or
		// overwritten.
		if ((keywordidList == null) || !(keywordidList.Count > 0))
		{
			return true;
		}
		List<MBidExport> BidExportList = BBidKeyword.GetExportList(_dbkey, keywordidList);
		if (BidExportList == null)
		{
			throw new ImportException("");
		}
		// Overwrites any existing file and writes UTF-16 text.
		using (StreamWriter fs = new StreamWriter(filename, false, Encoding.Unicode))
		{
			fs.WriteLine(columnsLine);
			foreach (MBidExport bidExportMod in BidExportList)
			{
                string vregion = bidExportMod.VRegion;
				// Region 0 or an All region type is written as the shared "all" text; any other
				// code is looked up as a string, and its area name is written.
				if ((bidExportMod.RegionType == BidEnum.ERegionType.All) || (bidExportMod.Region == 0))
				{
                    vregion = SogouExStr.strall;
				}
                else
                {
					MRegionCodeItem region = RegionBiddingManager.GetRegionItemByCode(bidExportMod.Region.ToString());
					vregion = region.areaname;
                }
				string vbidminmax = string.Empty;
				if (bidExportMod.Ways == BidEnum.EBiddingWays.Hour)
				{
                    vbidminmax = ImportConvert.OptHoursToDisplay(bidExportMod.OptHours);
				}
				StringBuilder sb = new StringBuilder();
				sb.Append(bidExportMod.VAccountName + ", " + bidExportMod.VPlanName + ", " + bidExportMod.VGroupName + ", " + bidExportMod.keyword + ", " + bidExportMod.VDevice + ", ");
                // Invariant culture keeps a dot as the decimal separator (1.5, not 1,5), so bid
                // values never add commas.
                sb.Append(bidExportMod.VWays + ", " + bidExportMod.VBiddingPause + ", " + bidExportMod.VRank + ", " + bidExportMod.MinBid.ToString(CultureInfo.InvariantCulture) + ", " + bidExportMod.MaxBid.ToString(CultureInfo.InvariantCulture) + ", ");
				sb.Append(vregion + ", " +bidExportMod.VVirtualHeight + ", " + bidExportMod.VStrategy + ", ");
                // The restore price is written only for this strategy text; otherwise an empty
                // cell keeps the later fields in place.
                if(string.Equals(bidExportMod.VStrategy,"恢复电脑出价"))
				    sb.Append(bidExportMod.RestorePrice + ", ");
                else
                    sb.Append(", ");

				sb.Append(bidExportMod.VPriority + ", " + bidExportMod.VIsEnableEstimate + ", " + bidExportMod.VScheduleInterval + ", " +bidExportMod.VStartDate + ", " + bidExportMod.VEndDate + ", " + vbidminmax + ", " + bidExportMod.FolderName + ", ");
				fs.WriteLine(sb.ToString());
			}
		}
		return true;
	}

	}
}
