using System.Collections.Generic;
using System.Linq;
using MelriRio.Component;
using Xunit;

namespace Pro.Tests.MelriRio
{
    public class VirtualPagerTests
    {
        private static VirtualPager Pager(int total, int pageSize)
        {
            var pager = new VirtualPager();
            pager.GetIds = (begin, end) => Enumerable.Range(begin, end - begin + 1).Select(i => "id" + i).ToList();
            pager.SetPageSize(pageSize);
            pager.SetTotal(total);
            return pager;
        }

        [Fact]
        public void PageStaysWithinTheRows()
        {
            var pager = Pager(25, 10);

            Assert.True(pager.SetTop(100));
            Assert.Equal(15, pager.Top);
            Assert.Equal(new[] { "id15", "id24" }, new[] { pager.LoadPageIds()[0], pager.PageIds[9] });

            pager.SetTotal(12);
            Assert.Equal(2, pager.Top);
            Assert.True(pager.SetTop(-3));
            Assert.Equal(0, pager.Top);
        }

        [Fact]
        public void ClickSelectsOneRowControlTogglesShiftSelectsTheRange()
        {
            var pager = Pager(100, 10);
            pager.SetTop(20);
            pager.LoadPageIds();

            pager.Click(2, false, false);
            Assert.Equal(new[] { "id22" }, pager.SelectedIds);

            pager.Click(5, true, false);
            pager.Click(2, true, false);
            Assert.Equal(new Dictionary<string, int> { { "id25", 25 } }, pager.Selected);

            pager.Click(5, false, true);
            Assert.Equal(new[] { "id22", "id23", "id24", "id25" }, pager.SelectedIds);
            Assert.False(pager.Click(10, false, false));
        }
    }
}
