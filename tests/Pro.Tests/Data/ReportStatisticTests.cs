using Pro.Bll.QH360.Test;
using Xunit;

namespace Pro.Tests.Data
{
    public class ReportStatisticTests
    {
        [Fact]
        public void RatiosAreClicksPerImpressionAndSpendPerClick()
        {
            ReportStatistic report = new ReportStatistic { impression = 2000, clicks = 50, totalCost = 200.0 };

            Assert.Equal(0.025, report.RCtr);
            Assert.Equal(4.0, report.Rcpc);
            Assert.Equal(0.0, new ReportStatistic { totalCost = 10.0 }.Rcpc);
            Assert.Equal(0.0, new ReportStatistic().RCtr);
        }
    }
}
