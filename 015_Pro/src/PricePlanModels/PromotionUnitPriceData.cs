/*
 * Plain holder of a plan's price-ratio settings: ratio type, enabled flag, base and max values,
 * and min and max ratios, with no checks on their ranges.
 */
using Pro.BidShenma.BidManager.Enum;
using ShenmaEnum = Pro.Model.Enum.ShenmaEnum;

namespace PricePlanModels
{
    internal class PromotionUnitPriceData
    {
        internal ShenmaEnum.PriceRatioType RatioType { get; set; }

        internal bool IsEnabled { get; set; }

        internal long BaseValue { get; set; }

        internal long PlanID { get; set; }

        internal long MaxValue { get; set; }

        internal double MinRatio { get; set; }

        internal double MaxRatio { get; set; }
    }
}
