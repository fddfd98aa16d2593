using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// Reads and writes of the Account table.
    /// </summary>
    public class BAccountBase : BTableBase<DAccount, MAccount, EAccount>
    {
        protected static DAccount mDAccount = mDal;
    }
}
