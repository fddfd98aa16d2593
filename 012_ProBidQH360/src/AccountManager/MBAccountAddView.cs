using System.Collections.ObjectModel;
using Pro.Common.Tools;

namespace Pro.BidQH360.AccountManager
{
    /// <summary>
    /// One account offered for adding (an agent's child account): its id, name and platform token.
    /// </summary>
    public class MBAccountAddView
    {
        public long AccountID { get; set; }

        public string AccountName { get; set; }

        /// <summary>名称的拼音首字母（账户搜索用）。</summary>
        public string AccountNamePinyin => PinYinConverter.GetFirst(AccountName ?? string.Empty);

        public string Token { get; set; }

        public override bool Equals(object obj)
        {
            return obj is MBAccountAddView other && other.AccountID == AccountID;
        }

        public override int GetHashCode()
        {
            return AccountID.GetHashCode();
        }
    }

    /// <summary>
    /// The accounts offered for adding.
    /// </summary>
    public class MBAccountAddViews : ObservableCollection<MBAccountAddView>
    {
    }
}
