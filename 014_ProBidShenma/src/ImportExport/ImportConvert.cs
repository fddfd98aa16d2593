using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Pro.BidShenma.Common;
using Pro.Common;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// Field names of the exported time-interval rule text, in the order MBidTimeIntervalRules.VIntervalRules writes them.
    /// </summary>
    public static class BidColumnAdapter
    {
        public static readonly List<string> TimeIntervalMapping = new List<string>
        {
            "设备", "排名条件", "最小出价", "最大出价", "出价类型", "地域", "出价策略", "恢复价格", "优先级", "是否预出价", "按区域获客出价"
        };
    }

    /// <summary>
    /// Reads one field of an exported time-interval rule text back into the rule, the way VIntervalRules wrote it
    /// (display names of the enums, numbers, the region's name); a value it can't read leaves the field as it was.
    /// </summary>
    public static class ImportConvert
    {
        /// <summary>The enum member whose display text (GetAttachBinderData) is the text; the 360 rule reader's lookup.</summary>
        private static bool TryEnum<T>(string text, out T value) where T : struct, System.Enum
        {
            return Pro.BidQH360.ImportExport.ImportConvert.TryEnum(text, out value);
        }

        private static bool TryNumber(string text, out double number)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }

        public static void ConvertValue(string field, string value, MBidTimeIntervalRules rule)
        {
            double number;
            switch (field)
            {
                case "设备":
                    EDeviceType device;
                    if (TryEnum(value, out device)) rule.Device = device;
                    break;
                case "排名条件":
                    // "PC-精确:3" / "移动端-精确AFS:1-3": the exact (range) types with their ranks; else the type's own text.
                    Match m = Regex.Match(value ?? string.Empty, @"精确(AFS)?:(\d+)(?:-(\d+))?");
                    if (m.Success)
                    {
                        bool afs = m.Groups[1].Success, range = m.Groups[3].Success;
                        rule.AdRankBegin = int.Parse(m.Groups[2].Value);
                        rule.AdRankEnd = range ? int.Parse(m.Groups[3].Value) : rule.AdRankBegin;
                        rule.Type = range ? (afs ? EBiddingRulesType.Segmentation_AFS : EBiddingRulesType.Segmentation)
                                          : (afs ? EBiddingRulesType.Exact_AFS : EBiddingRulesType.Exact);
                    }
                    else
                    {
                        EBiddingRulesType type;
                        if (TryEnum(value, out type)) rule.Type = type;
                    }
                    break;
                case "最小出价":
                    if (TryNumber(value, out number)) rule.MinBid = number;
                    break;
                case "最大出价":
                    if (TryNumber(value, out number)) rule.MaxBid = number;
                    break;
                case "出价类型":
                    EFixedBidType maxBidType;
                    if (TryEnum(value, out maxBidType)) rule.MaxBidType = maxBidType;
                    break;
                case "地域":
                    if (value == "全部")
                    {
                        rule.RegionType = ERegionType.All;
                        rule.Region = 0;
                        break;
                    }
                    foreach (MRegionCodeItem region in RegionManagerSHC.AllRegionList)
                    {
                        if (region.areaname != value) continue;
                        rule.RegionType = ERegionType.RegionValue;
                        rule.Region = region.areacode;
                        rule.VRegion = region.areaname;
                    }
                    break;
                case "出价策略":
                    EBiddingRulesStrategy strategy;
                    if (TryEnum(value, out strategy)) rule.Strategy = strategy;
                    break;
                case "恢复价格":
                    if (TryNumber(value, out number)) rule.RestorePrice = number;
                    break;
                case "优先级":
                    EPriority priority;
                    if (TryEnum(value, out priority)) rule.Priority = priority;
                    break;
                case "是否预出价":
                    EEnableEstimate estimate;
                    if (TryEnum(value, out estimate)) rule.IsEnableEstimate = (int)estimate;
                    break;
                case "按区域获客出价":
                    EFixedBidType minBidType;
                    if (TryEnum(value, out minBidType)) rule.MinBidType = minBidType;
                    break;
            }
        }
    }
}
