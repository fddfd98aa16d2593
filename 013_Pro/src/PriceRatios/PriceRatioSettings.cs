/*
 * Holds one price ratio configuration: its type, an enabled flag, long Minimum and Maximum,
 * Offset2, and two double ratios.
 */
using Pro.BidQH360.Enum;

namespace PriceRatios
{
    class PriceRatioSettings
    {
        internal QH360Enum.PriceRatioType RatioType { get; set; }

        internal bool Enabled { get; set; }

        internal long Minimum { get; set; }

        internal long Maximum { get; set; }

        internal long Offset2 { get; set; }

        internal double LowRatio2 { get; set; }

        internal double HighRatio { get; set; }
    }
}
