/*
 * Builds a process-wide list of export column items once and then reuses it. The ExportColumns
 * getter fills a static cache on its first read by passing each entry of the _align order list
 * through BidColumnAdapter.GetNewColumnItem. Every later read returns that same list instance. The
 * order of _align therefore sets the column order of anything built from ExportColumns.
 */
using Pro.Bidding.ImportExport;
using System.Collections.Generic;

namespace Pro.BidSogou.ImportExport
{
    public class BidExportColumnsAdapter
    {
        /// <summary>
        /// Null means the cache has not been built yet; once it is set, nothing here resets it.
        /// </summary>
        private static List<BidColumnItem> _ExportColumns;
        public static List<BidColumnItem> ExportColumns
        {
            get
            {
                // Only the first read builds the list, so changes to _align made after that read
                // are not reflected in ExportColumns.
                if (_ExportColumns == null)
                {
                    _ExportColumns = new List<BidColumnItem>();
                    foreach (var e in _align)
                    {
                        // Each enum value in _align becomes one new column item, in the same
                        // position it holds in _align.
                        _ExportColumns.Add(BidColumnAdapter.GetNewColumnItem(e));
                    }
                }
                return _ExportColumns;
            }
        }

        /// <summary>
        /// Each entry's position here is its export column position; for example, btnAccount comes
        /// first and btnFolder comes last.
        /// </summary>
        private static List<EBidAdapterColumn> _align = new List<EBidAdapterColumn>
                {
                    //账户名
                    EBidAdapterColumn.btnAccount,
                    //计划名
                    EBidAdapterColumn.btnPlan,
                    //组名
                    EBidAdapterColumn.btnGroup,
                    //关键词
                    EBidAdapterColumn.btnKeyword,
                    //设备
                    EBidAdapterColumn.btnDevice,
                    //出价方式
                    EBidAdapterColumn.btnWays,
                    //出价状态
                    EBidAdapterColumn.btnBiddingPause,
                    //网站未来排名
                    EBidAdapterColumn.btnRank,
                    //下限价格
                    EBidAdapterColumn.btnMinBid,
                    //上限价格
                    EBidAdapterColumn.btnMaxBid,
                    //出价地域
                    EBidAdapterColumn.btnRegion,
                    //虚拟排名推广高度
                    EBidAdapterColumn.btnVirtualHeight,
                    //策略
                    EBidAdapterColumn.btnStrategy,
                    //恢复电脑出价
                    EBidAdapterColumn.btnRestoreOnBid,
                    //优先级
                    EBidAdapterColumn.btnPriority,
                    //消费信息是否参与计算
                    EBidAdapterColumn.btnIsEnableEstimate,
                    //调度间隔（秒）
                    EBidAdapterColumn.btnScheduleInterval,
                    //策略开始生效日期
                    EBidAdapterColumn.btnStrategyStartDate,
                    //策略结束生效日期
                    EBidAdapterColumn.btnStrategyEndDate,
                    //优化时间
                    EBidAdapterColumn.btnOptHour,
                    //目录
                    EBidAdapterColumn.btnFolder,
                };
    }

}
