using System;
using Jw.Common;
using Jw.SDK.Xiaolu.V4;
using Jwsem.MainSDK.V2.Api;
using Jwsem.MainSDK.V2.MyModels.User;
using Jwsem.qh360api.InMemory;
using Pro.BidQH360.AccountManager.AccountToken;
using Pro.BidQH360.Common;
using Xunit;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Tests.QH360
{
    [Collection("QH360")]
    public class AccountTests
    {
        internal static long NewAccountId() => 800000000L + new Random().Next(1, 99999999);

        /// <summary>
        /// The 360 platform knows the account with platformPassword; the maker's service keeps it
        /// for the signed-in user with savedPassword.
        /// </summary>
        private static long AddAccount(string platformPassword, string savedPassword)
        {
            var user = new LoginInfo { UserName = "qh360-" + Guid.NewGuid().ToString("N"), Password = "pw" };
            Logon.Register(user);
            Logon.Login(user);
            long id = NewAccountId();
            QH360Platform.AddAccount(new PlatformAccount { Id = id, UserName = "shop" + id, Password = platformPassword });
            new UserService().AccAdd(new AccAdd { Aid = id, AName = "shop" + id, LName = "shop" + id, LPwd = savedPassword, Plat = EPlatform.QH360, Proid = EProduct.BidQH360 });
            Assert.True(AppGlobal.FreshAccountList());
            return id;
        }

        [Fact]
        public void AddedAccountIsReadBackAndSignsInToThePlatform()
        {
            long id = AddAccount("secret", "secret");

            Assert.Equal("shop" + id, AppGlobal.GetCurrentAccount(id).AccountName);
            Assert.Equal(ECompleteStatus.QH360_Complete_Ok, BidGetAccountInf.GetValidAccountInf(id, false, false).BidStatus);
            Assert.Equal(id, QH360Platform.Authenticate(AppGlobal.GetCurrentAccount(id).AccessToken).Id);

            // A token the platform dropped is replaced by signing in again.
            QH360Platform.RevokeTokens();
            Assert.Equal(ECompleteStatus.QH360_Complete_Ok, BidGetAccountInf.GetValidAccountInf(id, true, false).BidStatus);
            Assert.Equal(id, QH360Platform.Authenticate(AppGlobal.GetCurrentAccount(id).AccessToken).Id);
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            long id = AddAccount("secret", "guess");

            Assert.Equal(ECompleteStatus.QH360_Complete_CookieInvalid, BidGetAccountInf.GetValidAccountInf(id, false, false).BidStatus);
            Assert.Null(AppGlobal.GetCurrentAccount(id).AccessToken);
        }
    }
}
