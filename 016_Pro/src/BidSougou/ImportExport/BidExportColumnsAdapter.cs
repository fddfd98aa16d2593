using Pro.Bidding.ImportExport;
using System.Collections.Generic;

namespace Pro.BidSogou.ImportExport
{
    /// <summary>
    /// Fixed column layout for bid exports.
    /// </summary>
    public class BidExportColumnsAdapter
    {
        private static List<BidColumnItem> _ExportColumns;
        public static List<BidColumnItem> ExportColumns
        {
            // Built lazily on first use and shared by all callers, and the same list instance is
            // returned each time. The initialization has no locking.
            get
            {
                if (_ExportColumns == null)
                {
                    _ExportColumns = new List<BidColumnItem>();
                    foreach (var e in _align)
                    {
                        _ExportColumns.Add(BidColumnAdapter.GetNewColumnItem(e));
                    }
                }
                return _ExportColumns;
            }
        }

        /// <summary>
        /// This order is the order of the exported columns, so reordering it changes the file
        /// layout.
        /// </summary>
        private static List<EBidAdapterColumn> _align = new List<EBidAdapterColumn>
                {
                    //账户名
                    EBidAdapterColumn.AccountName,
                    //计划名
                    EBidAdapterColumn.PlanName,
                    //组名
                    EBidAdapterColumn.GroupName,
                    //关键词
                    EBidAdapterColumn.KeywordName,
                    //关键词状态
                    EBidAdapterColumn.keyword_status,


                    //匹配方式
                    EBidAdapterColumn.KeywordType,
                    //落地页
                    EBidAdapterColumn.PatchURL,



                    //调价调价方式
                    EBidAdapterColumn.PriceRatioType,
                    //排名系数
                    EBidAdapterColumn.PriceRatio,



                    //上线降线
                    EBidAdapterColumn.OperationType,
                    //操作时间
                    EBidAdapterColumn.OptHours,
                    //设备
                    EBidAdapterColumn.DeviceType,
                    //启用关键词替换
                    EBidAdapterColumn.ReplaceRuleOff,
                    //替换关键词','分隔
                    EBidAdapterColumn.ReplaceWord,
                    //自推广词','分隔
                    EBidAdapterColumn.AutoPlanKeyword,
                    //开启预估排名
                    EBidAdapterColumn.EstimatedRank,


                    //启用停止出价
                    EBidAdapterColumn.EffectiveTime,
                    //出价方式
                    EBidAdapterColumn.BidWay,
                    //定时设置
                    EBidAdapterColumn.OnceTime,
                    //循环起始
                    EBidAdapterColumn.LoopRangeDate,
                    //循环设置
                    EBidAdapterColumn.LoopTime,
                };
    }

}
