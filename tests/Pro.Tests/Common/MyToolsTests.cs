using System.Collections.Generic;
using System.Linq;
using Pro.Common;
using Pro.Common.Tools;
using Xunit;

namespace Pro.Tests.Common
{
    public class MyToolsTests
    {
        [Fact]
        public void ItemsSplitIntoBatchesWithAShortLastOne()
        {
            var uuids = Enumerable.Range(0, 2501).Select(i => i.ToString()).ToList();

            Assert.Equal(3, MyTools.GetForTimes(uuids, 1000));
            List<string> last = MyTools.GetPerRangeItem(uuids, 2, 1000);
            Assert.Equal(501, last.Count);
            Assert.Equal("2000", last[0]);
        }

        [Fact]
        public void RepeatTagDependsOnEveryTextAndItsPlace()
        {
            Assert.Equal(MyTools.GetRepeatTag("plan", "group"), MyTools.GetRepeatTag("plan", "group"));
            Assert.NotEqual(MyTools.GetRepeatTag("plan", "group"), MyTools.GetRepeatTag("group", "plan"));
        }

        [Fact]
        public void StoredClickRateReadsAsPercentage()
        {
            var ctr = (long)(3m / 200 * MyTools.CtrMultiples);

            Assert.Equal(1.5, MyTools.ConvertCtrToPer(ctr));
        }

        [Fact]
        public void ChineseTextGivesPinyinInitials()
        {
            Assert.Equal("JJBF-1", PinYinConverter.GetFirst("竞价备份-1"));
        }
    }
}
