using System;
using System.Collections.Generic;
using Pro.BidShenma.Model.BidReport;
using Xunit;

namespace Pro.Tests.Shenma
{
    /// <summary>
    /// The keyword media report totals: the daily rows of a keyword, built as the report download
    /// builds them, are summed the way BKeywordDayReport.GetMediaSummaryReportStatisByTimeSlot does
    /// (the first row copied, the later rows added), and the average rank is read off the total.
    /// </summary>
    public class KeywordDayReportTests
    {
        private static MKeywordDayReport Row(long keywordId, DateTime day, long clicks, double avgRank)
        {
            MKeywordDayReport m = new MKeywordDayReport();
            m.SetRDateTime(day);
            m.SetKeywordID(keywordId);
            m.SetRClick(clicks);
            m.SetAvgRank(avgRank);
            return m;
        }

        private static Dictionary<long, MKeywordDayReport> Summary(List<MKeywordDayReport> rows)
        {
            Dictionary<long, MKeywordDayReport> total = new Dictionary<long, MKeywordDayReport>();
            foreach (MKeywordDayReport item in rows)
            {
                if (total.ContainsKey(item.KeywordID)) total[item.KeywordID].Add(item);
                else total[item.KeywordID] = item.Copy();
            }
            return total;
        }

        [Fact]
        public void ADayWithoutRankDoesNotHalveTheAverageRankOfTheRankedDays()
        {
            // Day one had no impressions, so no rank; days two and three ranked 3 and 5.
            Dictionary<long, MKeywordDayReport> total = Summary(new List<MKeywordDayReport>
            {
                Row(41, new DateTime(2026, 3, 1), 0, 0),
                Row(41, new DateTime(2026, 3, 2), 4, 3),
                Row(41, new DateTime(2026, 3, 3), 6, 5),
                Row(42, new DateTime(2026, 3, 2), 2, 2),
                Row(42, new DateTime(2026, 3, 3), 1, 4),
            });

            Assert.Equal(10, total[41].RClick);
            Assert.Equal(4, total[41].AAvgRank);
            Assert.Equal(3, total[42].AAvgRank);
        }
    }
}
