using System;
using System.Linq;
using Jwsem.sogouapi;
using Pro.API;
using Pro.Bidding.Enum;
using Pro.BidSogou.Bll.BidConfig;
using Pro.BidSogou.DBFactory.Model.BidConfig;
using Pro.BidSogou.Model.Config;
using Pro.PlatformSogou;
using Pro.PlatformSogou.Login;
using Xunit;

namespace Pro.Tests.Sogou
{
    [Collection("Sogou")]
    public class SogouAccountTests
    {
        private static long nextId = DateTime.Now.Ticks % 1000000000 * 10;

        /// <summary>
        /// A new account id, never used before in this run.
        /// </summary>
        internal static long NewAccountId()
        {
            return System.Threading.Interlocked.Increment(ref nextId);
        }

        /// <summary>
        /// An account the in-memory Sogou platform knows.
        /// </summary>
        internal static SogouPlatformAccount PlatformAccount(long id, string password = "pw-" + "sogou")
        {
            SogouPlatformAccount account = SogouPlatform.AddAccount(id, "flower" + id, password);
            account.Info.balance = 88.5;
            account.Info.totalCost = 11.5;
            return account;
        }

        [Fact]
        public void LoginWithTheRightPasswordReadsTheAccount()
        {
            TokenLibrary.SogouUserToken = "developer-token";
            long id = NewAccountId();
            PlatformAccount(id, "right");

            LoginModel model = LoginHandler.FetchAccountInfo("flower" + id, "right");

            Assert.Equal(LogonState.Success, model.State);
            Assert.Equal(id, model.AccountID);
            Assert.Equal(88.5, model.Balance);
            Assert.Equal(1, model.AccountState);
        }

        [Fact]
        public void LoginWithAWrongPasswordIsRefused()
        {
            TokenLibrary.SogouUserToken = "developer-token";
            long id = NewAccountId();
            PlatformAccount(id, "right");

            LoginModel model = LoginHandler.FetchAccountInfo("flower" + id, "wrong");

            Assert.Equal(LogonState.AccountError, model.State);
        }

        [Fact]
        public void AnAddedAccountIsListedWithItsPassword()
        {
            long id = NewAccountId();
            MBAcountAddOfJeson added = new MBAcountAddOfJeson
            {
                AccountID = id,
                AccountName = "flower" + id,
                Password = "secret",
                AccountType = BidEnum.EAccountType.Sougou
            };

            string itemuuid = BidAddacountConfig.InsertAccountForId(added);

            Assert.False(string.IsNullOrEmpty(itemuuid));
            MBAccountAddView listed = BidAddacountConfig.GetAddAccounts().Single(a => a.AccountID == id);
            Assert.Equal(itemuuid, listed.ItemuuId);
            Assert.Equal("flower" + id, listed.AccountName);
            Assert.Equal("secret", listed.Password);
        }
    }
}
