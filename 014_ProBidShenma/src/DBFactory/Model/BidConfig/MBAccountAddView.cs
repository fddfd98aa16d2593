using Pro.Bidding.Enum;

namespace Pro.BidShenma.DBFactory.Model.BidConfig
{
    /// <summary>
    /// An ad account offered for adding (e.g. one found under an agent account); two views of the same
    /// account ID are equal.
    /// </summary>
    public class MBAccountAddView
    {
        public long AccountID { get; set; }

        public string AccountName { get; set; }

        public string Token { get; set; }

        public BidEnum.EAccountType AccountType { get; set; }

        public override bool Equals(object obj)
        {
            return obj is MBAccountAddView other && other.AccountID == AccountID;
        }

        public override int GetHashCode()
        {
            return AccountID.GetHashCode();
        }
    }
}
