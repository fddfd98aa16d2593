/*
 * Plain data holder pairing a metric kind with a weight, score, rank and label.
 */
namespace Statistics
{
    class MetricRecord
    {
        internal Reporting.MetricKind Kind { get; set; }

        internal double Weight { get; set; }

        internal double Score { get; set; }

        internal int Rank { get; set; }

        internal string Label { get; set; }
    }
}
