using System.Linq;
using Pro.ProjectInterfaces;

namespace Pro.ProBiddingAd.Sogou
{
    /// <summary>
    /// The module's accounts (ProjectMain.Settings) by account id: the user-side id and the unique flag a tree node of
    /// the account carries.
    /// </summary>
    public static class AccountInfoDic
    {
        public class AccountInfo
        {
            public string ID { get; set; }
            public string OnlyFlag { get; set; }
        }

        /// <summary>The account of that id, or null when the module holds none.</summary>
        public static AccountInfo GetItem(string accountId)
        {
            ISettingItem item = ProjectMain.Settings.FirstOrDefault(s => s.AccountID == accountId);
            return item == null ? null : new AccountInfo { ID = item.AccountID, OnlyFlag = item.AccountUuid };
        }
    }
}
