using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// SQL of the Group table.
    /// </summary>
    public class DGroupBase : DTableBase<MGroup, EGroup>
    {
        public DGroupBase()
            : base("Group", EGroup.GroupID)
        {
        }
    }
}
