using System.Linq;
using Pro.DeskTopVip;
using Pro.RoutedProtocol;
using Pro.Tests.Shell;
using Xunit;
using Account = Pro.DeskTopVip.WServices.Account;

namespace Pro.Tests.Baidu
{
    /// <summary>
    /// 防护概况 (040 PreventView, a WPF page) keeps, of the accounts the shell hands the module, those of
    /// PlatformType.YiZhan (MainControl_SettingChanged_Event), among which it finds the account a routed id names
    /// (PreventView_Loaded). The accounts here are those the service lists at sign-in (ServiceManage.AccountList),
    /// the Baidu ones as the shell's Baidu logon stores them (AccountLogon.BaiduLogon).
    /// </summary>
    [Collection("AccountDatabase")]
    public class PreventViewAccountsTests
    {
        [Fact]
        public void TheOverviewKeepsTheShellsBaiduAccountsAndNoOther()
        {
            SignInTests.SignInNewUser();
            foreach (Account added in new[]
            {
                new Account { accountId = "3721", accountName = "bd-shop", password = "pw", token = string.Empty, platform = (int)PlatformType.BAIDU },
                new Account { accountId = "4242", accountName = "bd-two", password = "pw", token = string.Empty, platform = (int)PlatformType.BAIDU },
                new Account { accountId = "5151", accountName = "sm-shop", password = "pw", token = string.Empty, platform = (int)PlatformType.Shenma }
            })
            {
                Account account = added;
                ServiceManage.AccountAdd(ref account);
            }
            ServiceManage.AccountList();

            var kept = MyAccount.MySettings.AddItem.Where(a => a.Platform == PlatformType.YiZhan).ToList();
            Assert.Equal(new[] { "3721 bd-shop", "4242 bd-two" }, kept.Select(a => a.AccountID + " " + a.AccountName));
        }
    }
}
