namespace Pro.Model.Bidding
{
    public partial class MBidding
    {
        public void SetKeywordId(long keywordId)
        {
            KeywordId = keywordId;
        }
    }

    public partial class MTask
    {
        public void SetTaskuuid(string taskuuid)
        {
            Taskuuid = taskuuid;
        }
    }

    public partial class MRunTask
    {
        /// <summary>
        /// What identifies the rule a rank was reached with on a device: the rank range, price
        /// limits and region, so a remembered rank is reused only for the same rule.
        /// </summary>
        public string GetBidRuleFlag(int device)
        {
            MBiddingRules rule = Rule ?? (Bidding == null ? null : Bidding.Rule);
            if (rule == null) return device.ToString();
            return string.Join("_", device, (int)rule.Type, rule.AdRankBegin, rule.AdRankEnd, rule.MinBid, rule.MaxBid, rule.Region);
        }
    }

    public partial class MBidRankMemory
    {
        public void SetRankId(string rankId)
        {
            RankId = rankId;
        }
    }
}

namespace Pro.Model.Bidding
{
    /// <summary>
    /// The hours of the day a bid rule runs in (0..23); all hours when none are chosen. Stored in
    /// MBidding.OptHours as the hours joined by commas ("8,9,10").
    /// </summary>
    public class MBiddingTimeRange
    {
        public MBiddingTimeRange()
        {
            Hours = new System.Collections.Generic.List<int>();
            for (int h = 0; h < 24; h++) Hours.Add(h);
        }

        public System.Collections.Generic.List<int> Hours { get; set; }

        public override string ToString()
        {
            return string.Join(",", Hours);
        }

        public static MBiddingTimeRange Parse(string optHours)
        {
            MBiddingTimeRange range = new MBiddingTimeRange();
            if (string.IsNullOrWhiteSpace(optHours)) return range;
            System.Collections.Generic.List<int> hours = new System.Collections.Generic.List<int>();
            foreach (string part in optHours.Split(new[] { ',', ';', ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                int h;
                if (int.TryParse(part, out h) && h >= 0 && h < 24 && !hours.Contains(h)) hours.Add(h);
            }
            if (hours.Count > 0) range.Hours = hours;
            return range;
        }
    }

    public static class BiddingTimeExtensions
    {
        /// <summary>
        /// The first time from wanted on that lies within the rule's dates (start to end) and in
        /// one of its hours; null when there is none before the end.
        /// </summary>
        public static System.DateTime? GetBeginTime(this string optHours, System.DateTime start, System.DateTime end, System.DateTime wanted)
        {
            MBiddingTimeRange range = MBiddingTimeRange.Parse(optHours);
            System.DateTime t = wanted < start ? start : wanted;
            if (end != default(System.DateTime) && end <= start) end = default(System.DateTime);
            for (int i = 0; i < 24 * 400; i++)
            {
                if (end != default(System.DateTime) && t >= end) return null;
                if (range.Hours.Contains(t.Hour)) return t;
                t = new System.DateTime(t.Year, t.Month, t.Day, t.Hour, 0, 0).AddHours(1);
            }
            return null;
        }
    }
}
