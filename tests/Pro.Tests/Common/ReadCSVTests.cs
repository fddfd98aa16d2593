using Pro.Common;
using Xunit;

namespace Pro.Tests.Common
{
    public class ReadCSVTests
    {
        [Fact]
        public void QuotedFieldsKeepTheirCommasAndQuotes()
        {
            var fields = new ReadCSV().GetReadLine("2024-01-05,\"鲜花,速递\",\"say \"\"hi\"\"\",12");

            Assert.Equal(new[] { "2024-01-05", "鲜花,速递", "say \"hi\"", "12" }, fields);
        }

        [Fact]
        public void BlankOrBrokenLinesGiveNull()
        {
            Assert.Null(new ReadCSV().GetReadLine("   "));
            Assert.Null(new ReadCSV().GetReadLine("a,\"b"));
        }

        [Fact]
        public void PastedBatchLinesSplitAtTabs()
        {
            Assert.Equal(new[] { "计划A", "单元1", "鲜花, 速递" }, new ReadCSV().GetBatchLine("计划A\t单元1 \t鲜花, 速递"));
        }
    }
}
