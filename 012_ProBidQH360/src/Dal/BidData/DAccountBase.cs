using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// SQL of the Account table.
    /// </summary>
    public class DAccountBase : DTableBase<MAccount, EAccount>
    {
        public DAccountBase()
            : base("Account", EAccount.AccountID)
        {
        }
    }
}
