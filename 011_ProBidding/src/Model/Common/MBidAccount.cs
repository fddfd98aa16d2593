using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Pro.Bidding.Model.Common
{
    using BidEnum = Pro.Bidding.Enum.BidEnum;

    /// <summary>
    /// An ad account the client bids for: its sign-in data, its bid state and, for an agent's
    /// account, the agent (PA_ID, PA_Name).
    /// </summary>
    public class MBidAccount
    {
        public long AccountId { get; set; }

        public string AccountName { get; set; }

        public string LoginName { get; set; }

        public string Password { get; set; }

        public string AccessToken { get; set; }

        /// <summary>
        /// Address of the platform API service the account's token belongs to.
        /// </summary>
        public string ApiUrl { get; set; }

        public BidEnum.EAccountType AccountType { get; set; }

        public BidEnum.ECompleteStatus BidStatus { get; set; }

        public long? PA_ID { get; set; }

        public string PA_Name { get; set; }

        public DateTime UpdateTime { get; set; }

        public DateTime ValidTime { get; set; }

        /// <summary>
        /// Id of the account record on the service, beside the platform's AccountId.
        /// </summary>
        public long AccountInnerId { get; set; }

        public string TokenOpenId { get; set; }

        public int PType { get; set; }

        public string Phone { get; set; }

        public bool IsBind { get; set; }

        /// <summary>
        /// Sign-in state on the platform (EAccountOnlineStatus of the client) and its text.
        /// </summary>
        public int AccountOnlineStatus { get; set; }

        public string AccountOnlineStatusDesc { get; set; }

        /// <summary>
        /// Balance as shown, two decimals.
        /// </summary>
        public string AccountBalance { get; set; }

        /// <summary>
        /// Long-poll addresses of the message queue for the account's keyword and account tasks.
        /// </summary>
        public string LongKeywordTaskUrl { get; set; }

        public string LongAccountTaskUrl { get; set; }

        /// <summary>
        /// First letters of the account name's pinyin, for search.
        /// </summary>
        public string AccountNamePinyin => Pro.Common.Tools.PinYinConverter.GetFirst(AccountName ?? string.Empty);

        /// <summary>
        /// Takes the account's paid period; it stays valid until its end.
        /// </summary>
        public void SetAccTime(DateTime begin, DateTime end, DateTime now)
        {
            ValidTime = end;
            UpdateTime = now;
        }
    }

    /// <summary>
    /// The accounts of the client, bindable to a list, and found by account id.
    /// </summary>
    public class MBidAccounts : ObservableCollection<MBidAccount>
    {
        /// <summary>
        /// The account with the id, or null. Setting it puts the account in the place of the one
        /// with that id, or adds it when there is none.
        /// </summary>
        public MBidAccount this[long accountId]
        {
            get { return this.FirstOrDefault(a => a.AccountId == accountId); }
            set
            {
                int index = IndexOf(this[accountId]);
                if (index >= 0) this[index] = value;
                else Add(value);
            }
        }

        public List<long> AccountIDs
        {
            get { return this.Select(a => a.AccountId).ToList(); }
        }

        /// <summary>
        /// Drops the account with the id; false when there is none.
        /// </summary>
        public bool Remove(long accountId)
        {
            MBidAccount account = this[accountId];
            return account != null && Remove(account);
        }
    }
}
