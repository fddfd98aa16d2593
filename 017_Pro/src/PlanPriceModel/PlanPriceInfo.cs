/*
 * Carries the values for a plan price-ratio edit: user, plan and group ids, mobile and PC rates,
 * the ratio type and a checked flag.
 */
namespace PlanPriceModel
{
    class PlanPriceInfo
    {
        internal Pro.BidSogou.Enum.SogouEnum.PriceRatioType RatioType { get; set; }

        internal bool IsChecked { get; set; }

        internal long UserId { get; set; }

        internal long PlanId { get; set; }

        internal long GroupId { get; set; }

        internal double MobilePriceRate { get; set; }

        internal double PcPriceRate { get; set; }
    }
}
