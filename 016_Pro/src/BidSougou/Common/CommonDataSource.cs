/*
 * Supplies the fixed option lists that UI controls bind to, each as a static property that builds
 * an ObservableCollection of CommonControlItem on its first read and returns that same cached
 * instance on every later read. Most entries take their Text from an enum value's
 * GetAttachBinderData and keep that enum, or its integer, in Value and Id, though which of Id and
 * Value is filled differs per list. The target-rank list is built through GetTargetRankItem, which
 * packs a rule type and a start and end rank into an item whose Id encodes the rank category.
 * GetTargetRankValue reverses that packing, so the two Id tables must stay in step. Only the
 * rank-type display list depends on outside state, reading AppGlobal.IsOpenMobileBid when it is
 * first built.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using Pro.Common;
using Pro.BidSogou.Common;
using EDeviceType = Pro.Bidding.Enum.BidEnum.EDeviceType;
using EEnableEstimate = Pro.Bidding.Enum.BidEnum.EEnableEstimate;
using ERankTypeState = Pro.Bidding.Enum.BidEnum.ERankTypeState;
using EPriority = Pro.Bidding.Enum.BidEnum.EPriority;
using EBiddingWays = Pro.Bidding.Enum.BidEnum.EBiddingWays;
using EBiddingRulesType = Pro.Bidding.Enum.BidEnum.EBiddingRulesType;
using EBiddingRulesStrategy = Pro.Bidding.Enum.BidEnum.EBiddingRulesStrategy;

namespace Pro.BidSogou.Common
{
    /// <summary>
    /// 业务数据源
    /// </summary>
    public class CommonDataSource
    {
        /// <summary>
        /// Cache for DeviceSource. It stays null until the getter first runs and is then shared by
        /// every caller, since nothing in this class reassigns it.
        /// </summary>
        private static ObservableCollection<CommonControlItem> deviceSource;

        /// <summary>
        /// 设备源
        /// </summary>
        public static ObservableCollection<CommonControlItem> DeviceSource
        {
            get
            {
                // The null check makes construction lazy: the two device entries are created once
                // and later reads return the same collection, so an item added or removed through
                // one binding is seen by all others.
                if (CommonDataSource.deviceSource == null)
                {
                    CommonDataSource.deviceSource = new ObservableCollection<CommonControlItem>();
                    // Value and Id both carry the enum's integer, so consumers may read either;
                    // the text comes from the enum's attached binder data.
                    CommonDataSource.deviceSource.Add(new CommonControlItem
                    {
                        Text = EDeviceType.PC.GetAttachBinderData(),
                        Value = (int)EDeviceType.PC,
                        Id = (int)EDeviceType.PC
                    });
                    CommonDataSource.deviceSource.Add(new CommonControlItem
                    {
                        Text = EDeviceType.Mobile.GetAttachBinderData(),
                        Value = (int)EDeviceType.Mobile,
                        Id = (int)EDeviceType.Mobile,
                    });
                }
                return CommonDataSource.deviceSource;
            }
        }

        private static ObservableCollection<CommonControlItem> regionSource;

        /// <summary>
        /// 区域源
        /// </summary>
        public static ObservableCollection<CommonControlItem> RegionSource
        {
            get
            {
                if (CommonDataSource.regionSource == null)
                {
                    CommonDataSource.regionSource = new ObservableCollection<CommonControlItem>();
                    // Region entries use literal text and the plain numbers 0 and 1 rather than an
                    // enum, so these numbers are the only region codes defined in this class.
                    CommonDataSource.regionSource.Add(new CommonControlItem
                    {
                        Text = "东区",
                        Value = 0,
                        Id = 0
                    });
                    CommonDataSource.regionSource.Add(new CommonControlItem
                    {
                        Text = "西区",
                        Value = 1,
                        Id = 1,
                    });
                }
                return CommonDataSource.regionSource;
            }
        }

        private static ObservableCollection<CommonControlItem> speedSource;

        /// <summary>
        /// 时时状态源
        /// </summary>
        public static ObservableCollection<CommonControlItem> SpeedSource
        {
            get
            {
                if (CommonDataSource.speedSource == null)
                {
                    CommonDataSource.speedSource = new ObservableCollection<CommonControlItem>();
                    // Unlike DeviceSource, these entries store the EEnableEstimate value itself in
                    // Value and leave Id unset, so selection code must compare Value rather than
                    // read Id.
                    CommonDataSource.speedSource.Add(new CommonControlItem
                    {
                        Text = EEnableEstimate.Local.GetAttachBinderData(),
                        Value = EEnableEstimate.Local,
                    });
                    CommonDataSource.speedSource.Add(new CommonControlItem
                    {
                        Text = EEnableEstimate.API.GetAttachBinderData(),
                        Value = EEnableEstimate.API,
                    });
                    CommonDataSource.speedSource.Add(new CommonControlItem
                    {
                        Text = EEnableEstimate.LocalAndAPI.GetAttachBinderData(),
                        Value = EEnableEstimate.LocalAndAPI,
                    });
                }
                return CommonDataSource.speedSource;
            }
        }

        private static ObservableCollection<CommonControlItem> bidModeSource;

        /// <summary>
        /// 竞价模式源
        /// </summary>
        public static ObservableCollection<CommonControlItem> BidModeSource
        {
            get
            {
                if (CommonDataSource.bidModeSource == null)
                {
                    CommonDataSource.bidModeSource = new ObservableCollection<CommonControlItem>();
                    // Same pattern as the speed list: the ERankTypeState value goes in Value and
                    // Id stays at its default, so the two modes are told apart only by Value.
                    CommonDataSource.bidModeSource.Add(new CommonControlItem
                    {
                        Text = ERankTypeState.Cpc.GetAttachBinderData(),
                        Value = ERankTypeState.Cpc,
                    });
                    CommonDataSource.bidModeSource.Add(new CommonControlItem
                    {
                        Text = ERankTypeState.Cpm.GetAttachBinderData(),
                        Value = ERankTypeState.Cpm,
                    });
                }
                return CommonDataSource.bidModeSource;
            }
        }

        private static ObservableCollection<CommonControlItem> prioritySource;

        /// <summary>
        /// 优先级源
        /// </summary>
        public static ObservableCollection<CommonControlItem> PrioritySource
        {
            get
            {
                if (CommonDataSource.prioritySource == null)
                {
                    CommonDataSource.prioritySource = new ObservableCollection<CommonControlItem>();
                    // Three priority entries in the order Min, PC, Mobile, each keeping the
                    // EPriority value in Value with no Id.
                    CommonDataSource.prioritySource.Add(new CommonControlItem
                    {
                        Text = EPriority.Min.GetAttachBinderData(),
                        Value = EPriority.Min,
                    });
                    CommonDataSource.prioritySource.Add(new CommonControlItem
                    {
                        Text = EPriority.PC.GetAttachBinderData(),
                        Value = EPriority.PC,
                    });
                    CommonDataSource.prioritySource.Add(new CommonControlItem
                    {
                        Text = EPriority.Mobile.GetAttachBinderData(),
                        Value = EPriority.Mobile,
                    });
                }
                return CommonDataSource.prioritySource;
            }
        }

        private static ObservableCollection<CommonControlItem> runWaySource;

        /// <summary>
        /// 操作方式源
        /// </summary>
        public static ObservableCollection<CommonControlItem> RunWaySource
        {
            get
            {
                if (CommonDataSource.runWaySource == null)
                {
                    CommonDataSource.runWaySource = new ObservableCollection<CommonControlItem>();
                    // Run-way entries fill only Id and Text and leave Value unset, so the chosen
                    // way must be read from Id and cast back to EBiddingWays.
                    CommonDataSource.runWaySource.Add(new CommonControlItem { Id = (int)EBiddingWays.DoNotProcess, Text = EBiddingWays.DoNotProcess.GetAttachBinderData() });
                    CommonDataSource.runWaySource.Add(new CommonControlItem { Id = (int)EBiddingWays.RaiseCount, Text = EBiddingWays.RaiseCount.GetAttachBinderData() });
                    CommonDataSource.runWaySource.Add(new CommonControlItem { Id = (int)EBiddingWays.FixedPrice, Text = EBiddingWays.FixedPrice.GetAttachBinderData() });
                    CommonDataSource.runWaySource.Add(new CommonControlItem { Id = (int)EBiddingWays.RandomCount, Text = EBiddingWays.RandomCount.GetAttachBinderData() });
                }
                return CommonDataSource.runWaySource;
            }
        }

        private static ObservableCollection<CommonControlItem> targetRankSource;

        /// <summary>
        /// 目标排名源
        /// </summary>
        public static ObservableCollection<CommonControlItem> TargetRankSource
        {
            get
            {
                if (CommonDataSource.targetRankSource == null)
                {
                    CommonDataSource.targetRankSource = new ObservableCollection<CommonControlItem>();
                    CommonControlItem controlItem;
                    // The first six entries are first-position ranks 1 to 6, each with Id 100 and
                    // both Value and ValueTwo equal to i; for example, i = 3 gives Id 100, Value
                    // 3, ValueTwo 3.
                    for (int i = 1; i <= 6; i++)
                    {
                        CommonControlItem tempRankItem = GetTargetRankItem(EBiddingRulesType.TopPosition, i, i);
                        CommonDataSource.targetRankSource.Add(tempRankItem);
                    }
                    // The next six are ad-line ranks 1 to 6 with Id 200. Because twelve entries
                    // share only two Ids, Id alone does not pick out one entry; Value tells ranks
                    // apart within a category.
                    for (int i = 1; i <= 6; i++)
                    {
                        CommonControlItem tempRankItem = GetTargetRankItem(EBiddingRulesType.Line, i, i);
                        CommonDataSource.targetRankSource.Add(tempRankItem);
                    }
                    // Entry 13 is the lowest-rank option. GetTargetRankItem ignores the ranks
                    // passed for Rank6 and gives Id 0 with both values 1.
                    controlItem = GetTargetRankItem(EBiddingRulesType.Rank6, 1, 1);
                    CommonDataSource.targetRankSource.Add(controlItem);
                    // The last of the 14 entries is the custom-range option, built directly with
                    // Id 300 and Value 300 and no ValueTwo. GetTargetRankValue reads Id 300 as
                    // FirstHalf, so selecting it yields FirstHalf with its start taken from Value
                    // 300.
                    CommonDataSource.targetRankSource.Add(new CommonControlItem { Text = "自定义排名范围", Id = 300, Value = 300 });
                }
                return CommonDataSource.targetRankSource;
            }
        }

        /// <summary>
        /// 通过排名类型和排名范围, 返回排名控件选项
        /// </summary>
        /// <param name="ruleType"></param>
        /// <param name="startRank"></param>
        /// <param name="endRank"></param>
        /// <returns></returns>
        public static CommonControlItem GetTargetRankItem(EBiddingRulesType ruleType, int startRank, int endRank)
        {
            CommonControlItem rankCtrlItem;
            // Id encodes the rank category: -1 none, 0 lowest, 100 first position, 200 ad line,
            // 300 first-position range, 400 ad-line range. Value holds the start rank and ValueTwo
            // the end rank. GetTargetRankValue decodes the same table, so a new Id here needs a
            // matching case there.
            switch (ruleType)
            {
                // None maps to Id -1, which GetTargetRankValue has no case for; decoding such an
                // item logs an error and returns false.
                case EBiddingRulesType.None:
                    rankCtrlItem = new CommonControlItem
                    {
                        Id = -1,
                        Value = 1,
                        ValueTwo = 1,
                        Text = "不设置排名"
                    };
                    break;
                // startRank and endRank are ignored here; the item is fixed at Id 0 with both
                // ranks 1.
                case EBiddingRulesType.Rank6:
                    rankCtrlItem = new CommonControlItem
                    {
                        Id = 0,
                        Value = 1,
                        ValueTwo = 1,
                        Text = "排名最低（位置6）",
                    };
                    break;
                // Only startRank appears in the text. A call with start 2 and end 4 shows position
                // 2, while ValueTwo still keeps 4.
                case EBiddingRulesType.TopPosition:
                    rankCtrlItem = new CommonControlItem
                    {
                        Id = 100,
                        Value = startRank,
                        ValueTwo = endRank,
                        Text = "首位位置" + startRank,
                    };
                    break;
                case EBiddingRulesType.Line:
                    rankCtrlItem = new CommonControlItem
                    {
                        Id = 200,
                        Value = startRank,
                        ValueTwo = endRank,
                        Text = "广告线位置" + startRank,
                    };
                    break;
                // A range type collapses to its single-position form when both ends match. For
                // example, (FirstHalf, 3, 3) gives Id 100, which decodes back as TopPosition 3 to
                // 3. By contrast, (FirstHalf, 2, 4) gives Id 300 with text ending "2-4" and
                // decodes back as FirstHalf 2 to 4.
                case EBiddingRulesType.FirstHalf:
                    {
                        if (startRank == endRank)
                        {
                            rankCtrlItem = new CommonControlItem
                            {
                                Id = 100,
                                Value = startRank,
                                ValueTwo = endRank,
                                Text = "首位位置" + startRank,
                            };
                        }
                        else
                        {
                            rankCtrlItem = new CommonControlItem
                            {
                                Id = 300,
                                Value = startRank,
                                ValueTwo = endRank,
                                Text = "首位位置" + startRank + "-" + endRank,
                            };
                        }
                    }
                    break;
                // Mirrors FirstHalf for the ad line: equal ends give Id 200, decoded as Line, and
                // unequal ends give Id 400, decoded as AfterSecondLine.
                case EBiddingRulesType.AfterSecondLine:
                    {
                        if (startRank == endRank)
                        {
                            rankCtrlItem = new CommonControlItem
                            {
                                Id = 200,
                                Value = startRank,
                                ValueTwo = endRank,
                                Text = "广告线位置" + startRank
                            };
                        }
                        else
                        {
                            rankCtrlItem = new CommonControlItem
                            {
                                Id = 400,
                                Value = startRank,
                                ValueTwo = endRank,
                                Text = "广告线位置" + startRank + "-" + endRank,
                            };
                        }
                    }
                    break;
                // Any other rule type is logged with its name and replaced by first position 1, so
                // the caller still receives a non-null item.
                default:
                    {
                        BidSogouLog.BidSogou.Print.Error("获取排名显示的控件值未定义此枚举  ruleType:" + ruleType);
                        rankCtrlItem = new CommonControlItem
                        {
                            Id = 100,
                            Value = 1,
                            ValueTwo = 1,
                            Text = "首位位置" + 1,
                        };
                    }
                    break;
            }
            return rankCtrlItem;
        }

        /// <summary>
        /// 通过排名值控件对象拼装成 排名实体对象
        /// </summary>
        /// <param name="rankItem"></param>
        /// <param name="ruleType"></param>
        /// <param name="startRank"></param>
        /// <param name="endRank"></param>
        /// <returns>是否拼装成功</returns>
        public static bool GetTargetRankValue(CommonControlItem rankItem, out EBiddingRulesType ruleType, out int startRank, out int endRank)
        {
            //重置
            ruleType = EBiddingRulesType.TopPosition;
            // The out values are set before the null check, so a false result still leaves
            // TopPosition with ranks 1 and 1 for callers that ignore the return value.
            startRank = 1;
            endRank = 1;
            // A null item, such as when no entry is selected, returns false without logging.
            if (rankItem == null) return false;
            // Decodes the Id table written by GetTargetRankItem. Each known Id returns true
            // straight from its case, so reaching the code after the switch means the Id was
            // unknown.
            switch (rankItem.Id)
            {
                // The lowest rank ignores the item's values and reports ranks 1 to 1.
                case 0://排名最低（位置6）
                    { ruleType = EBiddingRulesType.Rank6; startRank = 1; endRank = 1; return true; };
                // Start and end come from Value and ValueTwo through ToInt. An item built by
                // GetTargetRankItem(TopPosition, 4, 4) therefore comes back as TopPosition 4 to 4.
                case 100://首位排名
                    { ruleType = EBiddingRulesType.TopPosition; startRank = rankItem.Value.ToInt(); endRank = rankItem.ValueTwo.ToInt(); return true; };
                case 200://广告线
                    { ruleType = EBiddingRulesType.Line; startRank = rankItem.Value.ToInt(); endRank = rankItem.ValueTwo.ToInt(); return true; };
                case 300://首位几
                    { ruleType = EBiddingRulesType.FirstHalf; startRank = rankItem.Value.ToInt(); endRank = rankItem.ValueTwo.ToInt(); return true; };
                case 400://广告线几
                    { ruleType = EBiddingRulesType.AfterSecondLine; startRank = rankItem.Value.ToInt(); endRank = rankItem.ValueTwo.ToInt(); return true; };
            }
            // Reached for Id -1 from the None rule type and for any Id outside the table; the log
            // names the Id and the out values keep their reset values.
            BidSogouLog.BidSogou.Print.Error("获取排名值控件对象拼装成 排名实体对象   未定义此枚举 排名枚举：" + rankItem.Id);
            return false;
        }

        private static ObservableCollection<CommonControlItem> rulesStrategySource;

        /// <summary>
        /// 规则策略源
        /// </summary>
        public static ObservableCollection<CommonControlItem> RulesStrategySource
        {
            get
            {
                if (CommonDataSource.rulesStrategySource == null)
                {
                    CommonDataSource.rulesStrategySource = new ObservableCollection<CommonControlItem>();
                    // Four strategies in the order Pc, Mon, Mobile, Duilian, each with the enum in
                    // Value and its integer in Id.
                    CommonDataSource.rulesStrategySource.Add(new CommonControlItem
                    {
                        Text = EBiddingRulesStrategy.Pc.GetAttachBinderData(),
                        Value = EBiddingRulesStrategy.Pc,
                        Id = (int)EBiddingRulesStrategy.Pc
                    });
                    CommonDataSource.rulesStrategySource.Add(new CommonControlItem
                    {
                        Text = EBiddingRulesStrategy.Mon.GetAttachBinderData(),
                        Value = EBiddingRulesStrategy.Mon,
                        Id = (int)EBiddingRulesStrategy.Mon
                    });
                    CommonDataSource.rulesStrategySource.Add(new CommonControlItem
                    {
                        Text = EBiddingRulesStrategy.Mobile.GetAttachBinderData(),
                        Value = EBiddingRulesStrategy.Mobile,
                        Id = (int)EBiddingRulesStrategy.Mobile
                    });
                    CommonDataSource.rulesStrategySource.Add(new CommonControlItem
                    {
                        Text = EBiddingRulesStrategy.Duilian.GetAttachBinderData(),
                        Value = EBiddingRulesStrategy.Duilian,
                        Id = (int)EBiddingRulesStrategy.Duilian
                    });
                }
                return CommonDataSource.rulesStrategySource;
            }
        }

        private static ObservableCollection<CommonControlItem> comShowRankTypeSource;

        /// <summary>
        /// 单词竞价显示排名-选项源
        /// </summary>
        public static ObservableCollection<CommonControlItem> ComShowRankTypeSource
        {
            get
            {
                // The flag is read on every call but only matters on the first. Whichever branch
                // builds the cache fixes its contents, so a later change to
                // AppGlobal.IsOpenMobileBid still returns the list already built.
                if (AppGlobal.IsOpenMobileBid)
                {
                    if (CommonDataSource.comShowRankTypeSource == null)
                    {
                        CommonDataSource.comShowRankTypeSource = new ObservableCollection<CommonControlItem>();
                        // With the flag set, Value gives the device type each rank figure covers,
                        // and Id runs from 0 to 5 across the six real entries.
                        CommonDataSource.comShowRankTypeSource.Add(new CommonControlItem { Text = "排名几率", Value = EDeviceType.All, Id = 0 });
                        CommonDataSource.comShowRankTypeSource.Add(new CommonControlItem { Text = "PC平均排名", Value = EDeviceType.PC, Id = 1 });
                        CommonDataSource.comShowRankTypeSource.Add(new CommonControlItem { Text = "移动平均排名", Value = EDeviceType.Mobile, Id = 2 });
                        // A null entry sits between the average-rank group and the first-position
                        // group, so code that walks this list or reads the selected item must
                        // allow for null. It also shifts positions: Id 3 sits at index 4.
                        CommonDataSource.comShowRankTypeSource.Add(null);
                        CommonDataSource.comShowRankTypeSource.Add(new CommonControlItem { Text = "首位几率", Value = EDeviceType.All, Id = 3 });
                        CommonDataSource.comShowRankTypeSource.Add(new CommonControlItem { Text = "PC首位几率", Value = EDeviceType.PC, Id = 4 });
                        CommonDataSource.comShowRankTypeSource.Add(new CommonControlItem { Text = "移动首位几率", Value = EDeviceType.Mobile, Id = 5 }); ;
                    }
                }
                else
                {
                    if (CommonDataSource.comShowRankTypeSource == null)
                    {
                        CommonDataSource.comShowRankTypeSource = new ObservableCollection<CommonControlItem>();
                        // Without the flag, the list holds one PC first-position entry with Id
                        // left at its default.
                        CommonDataSource.comShowRankTypeSource.Add(new CommonControlItem { Text = "PC首位几率", Value = EDeviceType.PC });
                    }
                }
                return CommonDataSource.comShowRankTypeSource;
            }
        }

        private static ObservableCollection<CommonControlItem> comBidExportImportSource;

        /// <summary>
        /// 单次竞价 关键词导入导出选项源
        /// </summary>
        public static ObservableCollection<CommonControlItem> ComBidExportImportSource
        {
            get
            {
                if (CommonDataSource.comBidExportImportSource == null)
                {
                    CommonDataSource.comBidExportImportSource = new ObservableCollection<CommonControlItem>();
                    // Export and import targets whose Ids 0 to 2 match their list positions.
                    CommonDataSource.comBidExportImportSource.Add(new CommonControlItem { Text = "CSV文件", Id = 0 });
                    CommonDataSource.comBidExportImportSource.Add(new CommonControlItem { Text = "搜狗推广助手", Id = 1 });
                    CommonDataSource.comBidExportImportSource.Add(new CommonControlItem { Text = "五海搜索优化系统", Id = 2 });
                }
                return CommonDataSource.comBidExportImportSource;
            }
        }

        private static ObservableCollection<CommonControlItem> comBidFolderSource;

        /// <summary>
        /// 单次竞价 打开文件夹
        /// </summary>
        public static ObservableCollection<CommonControlItem> ComBidFolderSource
        {
            get
            {
                if (CommonDataSource.comBidFolderSource == null)
                {
                    CommonDataSource.comBidFolderSource = new ObservableCollection<CommonControlItem>();
                    // Folder choices with Ids 0 to 2 in list order.
                    CommonDataSource.comBidFolderSource.Add(new CommonControlItem { Text = "导入(普通)", Id = 0 });
                    CommonDataSource.comBidFolderSource.Add(new CommonControlItem { Text = "过滤", Id = 1 });
                    CommonDataSource.comBidFolderSource.Add(new CommonControlItem { Text = "备份", Id = 2 });
                }
                return CommonDataSource.comBidFolderSource;
            }
        }

        private static ObservableCollection<CommonControlItem> comBidKeywordManangerSource;
        /// <summary>
        /// 打开关键词管理的选项源
        /// </summary>
        public static ObservableCollection<CommonControlItem> ComBidKeywordManangerSource
        {
            get
            {
                if (CommonDataSource.comBidKeywordManangerSource == null)
                {
                    CommonDataSource.comBidKeywordManangerSource = new ObservableCollection<CommonControlItem>();
                    // Ids here start at 1, so each entry's Id is its list position plus one.
                    CommonDataSource.comBidKeywordManangerSource.Add(new CommonControlItem { Text = "自动换词", Id = 1 });
                    CommonDataSource.comBidKeywordManangerSource.Add(new CommonControlItem { Text = "词底价查询", Id = 2 });
                    CommonDataSource.comBidKeywordManangerSource.Add(new CommonControlItem { Text = "恶意查价（刷新词底价）", Id = 3 });
                }
                return CommonDataSource.comBidKeywordManangerSource;
            }
        }

        private static ObservableCollection<CommonControlItem> comBidKeywordPriceManagerSource;
        /// <summary>
        /// 词底价-查询-选项源
        /// </summary>
        public static ObservableCollection<CommonControlItem> ComBidKeywordPriceManagerSource
        {
            get
            {
                if (CommonDataSource.comBidKeywordPriceManagerSource == null)
                {
                    CommonDataSource.comBidKeywordPriceManagerSource = new ObservableCollection<CommonControlItem>();
                    // The first entry shown has Id 3 and the rest have 0 to 2, so list position
                    // and Id differ and callers must match on Id.
                    CommonDataSource.comBidKeywordPriceManagerSource.Add(new CommonControlItem { Text = "账户底价", Id = 3 });
                    CommonDataSource.comBidKeywordPriceManagerSource.Add(new CommonControlItem { Text = "公共底价", Id = 0 });
                    CommonDataSource.comBidKeywordPriceManagerSource.Add(new CommonControlItem { Text = "API底价", Id = 1 });
                    CommonDataSource.comBidKeywordPriceManagerSource.Add(new CommonControlItem { Text = "更新日期", Id = 2 });
                }
                return CommonDataSource.comBidKeywordPriceManagerSource;
            }
        }
    }
}
