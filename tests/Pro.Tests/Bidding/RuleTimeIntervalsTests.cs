using System;
using System.Collections.Generic;
using Pro.Bidding.Model;
using Xunit;

namespace Pro.Tests.Bidding
{
    public class RuleTimeIntervalsTests
    {
        private static RuleTimeIntervals Windows() => new RuleTimeIntervals
        {
            Intervals = new List<TimeInterval>
            {
                new TimeInterval { IntervalStart = 9 * 60, IntervalEnd = 10 * 60 },
                new TimeInterval { IntervalStart = 14 * 60, IntervalEnd = 15 * 60 }
            }
        };

        [Fact]
        public void AFutureStartWaitsForTheFirstWindowOfItsDay()
        {
            DateTime start = DateTime.Today.AddDays(1).AddHours(8).AddMinutes(30);

            Assert.Equal(start.Date.AddHours(9), Windows().GetBeginTime(start, start.AddDays(3), 10, 1));
            Assert.Equal(start.AddMinutes(60), Windows().GetBeginTime(start.AddMinutes(60), start.AddDays(3), 10, 1));
        }

        [Fact]
        public void AStartAfterTheDaysLastWindowWaitsForTheFirstWindowOfTheNextDay()
        {
            DateTime start = DateTime.Today.AddDays(3).AddHours(16);

            Assert.Equal(start.Date.AddDays(1).AddHours(9), Windows().GetBeginTime(start, start.AddDays(3), 10, 1));
        }

        [Fact]
        public void AStartInsideAWindowRunsRightAway()
        {
            DateTime start = DateTime.Today.AddDays(1).AddHours(14).AddMinutes(20);

            Assert.Equal(start, Windows().GetBeginTime(start, start.AddDays(1), 10, 1));
        }

        [Fact]
        public void NoWindowsOrAnEndBeforeTheStartGiveNoRun()
        {
            DateTime start = DateTime.Today.AddDays(1);

            Assert.Null(new RuleTimeIntervals().GetBeginTime(start, start.AddDays(1), 10, 1));
            Assert.Null(Windows().GetBeginTime(start, start.AddDays(-1), 10, 1));
            Assert.Null(Windows().GetBeginTime(start, new DateTime(2100, 1, 2), 10, 1));
        }
    }
}
