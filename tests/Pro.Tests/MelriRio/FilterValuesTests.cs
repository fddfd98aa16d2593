using System;
using MelriRio.Filter;
using Xunit;

namespace Pro.Tests.MelriRio
{
    public class FilterValuesTests
    {
        [Fact]
        public void RangePutsTheSmallerBoundFirstAndRoundsToTheDecimals()
        {
            var values = FilterValues.RangeValues(" 12.345 ", "3", 2);

            Assert.Equal(2, values.Count);
            Assert.Equal("3.00", values[0].Text);
            Assert.Equal(3m, values[0].Value);
            Assert.Equal("12.35", values[1].Text);
        }

        [Fact]
        public void RangeNeedsTwoNumbers()
        {
            Assert.Null(FilterValues.RangeValues("abc", "5", 0));
        }

        [Fact]
        public void DatesCoverBothWholeDays()
        {
            var values = FilterValues.DateValues(new DateTime(2020, 3, 5, 14, 0, 0), new DateTime(2020, 3, 1));

            Assert.Equal("2020-03-01", values[0].Text);
            Assert.Equal("2020-03-01 00:00:00", values[0].Value);
            Assert.Equal("2020-03-05 23:59:59", values[1].Value);
            Assert.Null(FilterValues.DateValues(null, DateTime.Today));
        }

        [Fact]
        public void TextIsTrimmedAndBlankGivesNoValue()
        {
            Assert.Equal("abc", FilterValues.TextValues("  abc ")[0].Value);
            Assert.Empty(FilterValues.TextValues("   "));
        }
    }
}
