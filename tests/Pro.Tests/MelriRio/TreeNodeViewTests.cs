using MelriRio.TreeView;
using Xunit;

namespace Pro.Tests.MelriRio
{
    public class TreeNodeViewTests
    {
        [Fact]
        public void CheckingANodeChecksItsSubtreeAndParentsFollowTheirChildren()
        {
            var root = new TreeNodeView();
            var province = new TreeNodeView(root);
            root.Append(province);
            var cityA = new TreeNodeView(province);
            var cityB = new TreeNodeView(province);
            province.Append(cityA);
            province.Append(cityB);
            var district = new TreeNodeView(cityA);
            cityA.Append(district);

            province.IsChecked = true;
            Assert.True(district.IsChecked);
            Assert.True(root.IsChecked);

            cityB.IsChecked = false;
            Assert.Null(province.IsChecked);
            Assert.True(cityA.IsChecked);

            district.IsChecked = false;
            Assert.False(province.IsChecked);
        }
    }
}
