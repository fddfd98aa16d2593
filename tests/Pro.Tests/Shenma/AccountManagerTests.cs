using System;
using System.Collections.Generic;
using Jw.Common;
using Jw.SDK.Xiaolu.V4;
using Jwsem.MainSDK.V2.MyEnums;
using Jwsem.MainSDK.V2.MyModels.User;
using Pro.BidShenma;
using Pro.BidShenma.Common;
using Xunit;

namespace Pro.Tests.Shenma
{
    // Signs in to the sign-in stand-in, whose current user the shell's sign-in tests read.
    [Collection("AccountDatabase")]
    public class AccountManagerTests
    {
        private static void SignIn()
        {
            var user = new LoginInfo { UserName = "shenma-" + Guid.NewGuid().ToString("N"), Password = "pw" };
            Logon.Register(user);
            Assert.Equal(ResutStatus.Success, Logon.Login(user).Status);
        }

        [Fact]
        public void AddedShenmaAccountIsManagedAfterTheListIsRefreshed()
        {
            SignIn();
            long accountId = AccountDownloadTests.NewAccountId();

            var added = APIServiceV2.AddAcount(new AccAdd { Aid = accountId, AName = "花店", LName = "flower", LPwd = "secret", Plat = EPlatform.SM, Proid = EProduct.BidShenma });
            Assert.Equal(ResutStatus.Success, added.status);
            Assert.True(AppGlobal.FreshAccountList());

            var account = AppGlobal.GetCurrentAccount(accountId);
            Assert.NotNull(account);
            Assert.Equal("花店", account.AccountName);
            Assert.Contains(accountId, AppGlobal.CurrentAccounts.AccountIDs);
            Assert.Equal(accountId, AppGlobal.GetAuthHeader(accountId).AccountId);

            Assert.True(AppGlobal.DeleteAccount(new List<long> { accountId }));
            Assert.Null(AppGlobal.GetCurrentAccount(accountId));
            Assert.Null(AppGlobal.GetAuthHeader(accountId));
        }

        [Fact]
        public void AccountsOfOtherPlatformsAreNotManaged()
        {
            SignIn();
            long otherId = AccountDownloadTests.NewAccountId();

            APIServiceV2.AddAcount(new AccAdd { Aid = otherId, AName = "baidu", Plat = EPlatform.baidu, Proid = EProduct.BidShenma });
            Assert.True(AppGlobal.FreshAccountList());

            Assert.Null(AppGlobal.GetCurrentAccount(otherId));
        }
    }
}
