using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// Reads and writes of the Group table.
    /// </summary>
    public class BGroupBase : BTableBase<DGroup, MGroup, EGroup>
    {
        protected static DGroup mDGroup = mDal;
    }
}
