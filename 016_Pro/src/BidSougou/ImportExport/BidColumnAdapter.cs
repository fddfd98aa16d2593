/*
 * Maps each adapter column enum to its display caption and builds column descriptors from that
 * map. The static constructor fills the shared dictionary before any member is used. GetColumnText
 * reads the dictionary, and GetNewColumnItem combines that caption with the enum's name to
 * describe one column; the import column list below builds its items this way.
 */
using Pro.Bidding.ImportExport;
using Pro.Bidding.Model.Common;
using Pro.BidSogou.Bll.BidData;
using System.Collections.Generic;
using Pro.Bidding.SQLite;
using Pro.Bidding.Common;
using System.Runtime.CompilerServices;

namespace Pro.BidSogou.ImportExport
{
public class BidColumnAdapter
{
	// Properties
	public static Dictionary<EBidAdapterColumn, string> DicAdapterColumnHeaderMapping;

	// Methods
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static BidColumnItem GetNewColumnItem(EBidAdapterColumn ColumnEnum)
	{
		// Caption comes from the mapping and ColumnName from the enum's own name, so an unmapped
		// column still gets a usable name; every item is marked IsNotNull.
		BidColumnItem item = new BidColumnItem();
		item.AdopterColumn = ColumnEnum;
		string columnText = GetColumnText(ColumnEnum);
		item.Caption = columnText;
		item.ColumnName = ColumnEnum.ToString();
		item.IsNotNull = true;
		return item;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string GetColumnText(EBidAdapterColumn columnEnum)
	{
		// Returns the empty string instead of throwing when the enum value has no entry.
		string text = string.Empty;
		if (DicAdapterColumnHeaderMapping.ContainsKey(columnEnum))
		{
			text = DicAdapterColumnHeaderMapping[columnEnum];
		}
		return text;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static BidColumnAdapter()
	{
        // Keyed by enum value, so each column has at most one caption; a new enum value needs an
        // entry here to get one.
        DicAdapterColumnHeaderMapping = new Dictionary<EBidAdapterColumn, string> { { EBidAdapterColumn.btnAccount, "账户"}, { EBidAdapterColumn.btnPlan, "计划" }, { EBidAdapterColumn.btnGroup, "单元" }, { EBidAdapterColumn.btnKeyword, "关键词" }, { EBidAdapterColumn.btnDevice, "设备" }, { EBidAdapterColumn.btnWays, "出价方式" }, { EBidAdapterColumn.btnCurrentRank, "" }, { EBidAdapterColumn.btnBiddingPause, "出价状态" }, { EBidAdapterColumn.btnRank, "网站未来排名"}, {EBidAdapterColumn.btnMinBid,"下限价格"},{EBidAdapterColumn.btnBidStep,""},{EBidAdapterColumn.btnMaxBid,"上限价格"},{EBidAdapterColumn.btnRegion,"出价地域"},{EBidAdapterColumn.btnVirtualHeight,"虚拟排名推广高度"},{EBidAdapterColumn.btnStrategy,"策略"},{EBidAdapterColumn.btnStrategyParam,""},{EBidAdapterColumn.btnRestoreOnBid,"恢复电脑出价"},{EBidAdapterColumn.btnPriority,"优先级"},{EBidAdapterColumn.btnIsEnableEstimate,"消费信息是否参与计算"},{EBidAdapterColumn.btnScheduleInterval,"调度间隔（秒）"},{EBidAdapterColumn.btnStrategyStartDate,"策略开始生效日期"},{EBidAdapterColumn.btnStrategyEndDate,"策略结束生效日期"},{EBidAdapterColumn.btnOptHour,"优化时间" },{EBidAdapterColumn.btnFolder,"目录"} };
	}

	}
}
