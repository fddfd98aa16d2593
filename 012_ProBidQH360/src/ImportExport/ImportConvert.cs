using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Jwsem.qh360api.Common;
using Pro.BidQH360.Model.BidData;
using Pro.Common;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidQH360.ImportExport
{
    /// <summary>
    /// Reads one field of an exported rule text back into the rule: each field the way
    /// MBidTimeIntervalRules.VIntervalRules wrote it (display names of the enums, numbers, the
    /// region's name).
    /// </summary>
    public static class ImportConvert
    {
        internal static bool TryEnum<T>(string text, out T value) where T : struct, System.Enum
        {
            foreach (T item in System.Enum.GetValues(typeof(T)))
            {
                if (string.Equals(item.GetAttachBinderData(), text, StringComparison.Ordinal))
                {
                    value = item;
                    return true;
                }
            }
            value = default(T);
            return false;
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
                case "排名":
                    // "排名 3" (one rank) or "排名 1-3" (a range); anything else keeps the rule's type.
                    Match m = Regex.Match(value ?? string.Empty, @"(\d+)(?:-(\d+))?");
                    if (m.Success)
                    {
                        rule.AdRankBegin = int.Parse(m.Groups[1].Value);
                        rule.AdRankEnd = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : rule.AdRankBegin;
                        rule.Type = m.Groups[2].Success ? EBiddingRulesType.RankRangeBid : EBiddingRulesType.RankBid;
                    }
                    break;
                case "最低出价":
                    if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) rule.MinBid = number;
                    break;
                case "最高出价":
                    if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) rule.MaxBid = number;
                    break;
                case "出价方式":
                    EFixedBidType maxBidType;
                    if (TryEnum(value, out maxBidType)) rule.MaxBidType = maxBidType;
                    break;
                case "区域":
                    foreach (MRegionCodeItem region in RegionBiddingManager.AllRegionList)
                    {
                        if (region.areaname != value) continue;
                        rule.RegionType = ERegionType.Province;
                        rule.Region = int.Parse(region.areacode);
                    }
                    break;
                case "区域加价":
                    EBiddingRulesStrategy strategy;
                    if (TryEnum(value, out strategy)) rule.Strategy = strategy;
                    break;
                case "加价幅度":
                    if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) rule.RestorePrice = number;
                    break;
                case "出价优先级":
                    EPriority priority;
                    if (TryEnum(value, out priority)) rule.Priority = priority;
                    break;
                case "是否预估到达区域":
                    EEnableEstimate estimate;
                    if (TryEnum(value, out estimate)) rule.IsEnableEstimate = (int)estimate;
                    break;
                case "启动时调价幅度":
                    EFixedBidType minBidType;
                    if (TryEnum(value, out minBidType)) rule.MinBidType = minBidType;
                    break;
            }
        }
    }
}
