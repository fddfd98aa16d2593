using Pro.Common;
using Pro.Common.Attributes;
using Pro.ServicesAPI.Model.Data;
using Xunit;

namespace Pro.Tests.Common
{
    public class AttachedDataTests
    {
        [Fact]
        public void EnumValueGivesItsAttachedLabel()
        {
            Assert.Equal("360平台", PlatEnum.QH360.GetAttachBinderData());
        }

        [Fact]
        public void SearchColumnGivesTableTypeNameAndLabel()
        {
            var column = EAdSearchAll.PBudget.AttachSearchColumnData();

            Assert.Equal(MEditorDBTable.JW_Plan, column.Table);
            Assert.Equal(SearchColumnValueType.Double, column.ValueType);
            Assert.Equal("Budget", column.Name);
            Assert.Equal("计划预算", column.Description);
        }
    }
}
