using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using Pro.DeskTopVip;
using Pro.DeskTopVip.MyClass;
using Pro.ProjectInterfaces;
using Pro.ProjectInterfaces.ManagerISettingItem;
using Pro.PromotePlatformBaidu;
using Pro.PromotePlatformQH360;
using Pro.RoutedProtocol;
using Pro.Tests.QH360Tools;
using StandIns.Baidu;
using Xunit;
using Account = Pro.DeskTopVip.WServices.Account;

namespace Pro.Tests.Shell
{
    /// <summary>
    /// The account module (root AccountManager): its Baidu and 360 buttons, a row's refresh and removal
    /// (AccountLogon, then the service and ProjectHost as the handlers call them), and the accounts the service
    /// lists at sign-in. The accounts are kept at the service (ServiceManage) and in the user's account database
    /// (ManagerISetting), and handed to every module (MyAccount.MySettings). The test answers the platforms'
    /// login window (AskLogon) in the user's place. In the 360 collection: it shares the 360 platform and runs alone.
    /// </summary>
    [Collection("QH360")]
    public class AccountManagerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "AccountManagerTests" + Guid.NewGuid().ToString("N"));
        private readonly Func<NetworkCredential, bool, bool> baiduWindow = MyServicePath.AskLogon, qh360Window = QH360Logon.AskLogon;
        private readonly ProjectHost host = new ProjectHost();
        private readonly string mail, userId;

        public AccountManagerTests()
        {
            DBISettingItem.BaseFolder = folder;
            mail = SignInTests.SignInNewUser();
            DeskTopVip.WServices.UserInfo info;
            ServiceManage.GetUserInfo(out info);
            userId = info.userId;
            ServiceManage.AccountList();
            host.Load(userId, new InterfaceMain[0]);
        }

        public void Dispose()
        {
            MyServicePath.AskLogon = baiduWindow;
            QH360Logon.AskLogon = qh360Window;
            SQLiteConnection.ClearAllPools();
            DBISettingItem.BaseFolder = null;
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        /// <summary>
        /// The login window as the user fills it in (the name only where it may be changed); null: cancelled.
        /// </summary>
        private static Func<NetworkCredential, bool, bool> Typing(string name, string password)
        {
            return (typed, isChange) =>
            {
                if (name == null)
                    return false;
                if (isChange)
                    typed.UserName = name;
                typed.Password = password;
                return true;
            };
        }

        private static string NewBaiduAccount(long userId)
        {
            string name = "shop" + userId;
            BaiduAdPlatform.AddAccount(name, "pw", new Pro.API.Baidu.Model.MAccountInfo { userId = userId });
            return name;
        }

        /// <summary>
        /// What the Baidu and 360 buttons do with the account their logon hands back (But_Baidu_Click, But_QH360_Click).
        /// </summary>
        private ISettingItem Add(Account account)
        {
            ISettingItem item = new ISettingItem { AccountID = account.accountId, AccountName = account.accountName, AccessToken = account.token, Platform = (PlatformType)account.platform, State = (StateType)account.state, AccountPassword = account.password };
            Assert.Equal(MyResultHeader.ErrorCode.Success, ServiceManage.AccountAdd(ref account).Code);
            item.CustomerId = account.accountUuid;
            host.SettingChanging(new ISettings { AddItem = new List<ISettingItem> { item } });
            return item;
        }

        [Fact]
        public void ABaiduAndA360AccountAreAddedWithTheNameAndPasswordTyped()
        {
            string baidu = NewBaiduAccount(3721);
            long qh360 = QH360LogonTests.AddAccount("pw2");
            Account account = null;

            MyServicePath.AskLogon = Typing(baidu, "pw");
            Assert.Equal(string.Empty, AccountLogon.BaiduLogon(string.Empty, string.Empty, true, ref account));
            Add(account);
            QH360Logon.AskLogon = Typing("tool" + qh360, "pw2");
            Assert.Equal(string.Empty, AccountLogon.QH360Logon(string.Empty, string.Empty, true, ref account));
            Add(account);

            string[] added = { "3721 " + baidu + " pw", qh360 + " tool" + qh360 + " pw2" };
            Assert.Equal(added, ManagerISetting.GetList(userId).OrderBy(a => a.Platform).Select(a => a.AccountID + " " + a.AccountName + " " + a.AccountPassword));
            Assert.Equal(added, MyAccount.MySettings.AddItem.Select(a => a.AccountID + " " + a.AccountName + " " + a.AccountPassword));
            ServiceManage.AccountList();
            Assert.Equal(added, MyAccount.MySettings.AddItem.Select(a => a.AccountID + " " + a.AccountName + " " + a.AccountPassword));
        }

        [Fact]
        public void AWrongPasswordAddsNothingAndSaysSoAndACancelledWindowAddsNothing()
        {
            string baidu = NewBaiduAccount(3722);
            long qh360 = QH360LogonTests.AddAccount("pw");
            Account account = null;

            MyServicePath.AskLogon = Typing(baidu, "guess");
            Assert.NotEmpty(AccountLogon.BaiduLogon(string.Empty, string.Empty, true, ref account));
            Assert.Null(account);
            QH360Logon.AskLogon = Typing("tool" + qh360, "guess");
            Assert.NotEmpty(AccountLogon.QH360Logon(string.Empty, string.Empty, true, ref account));
            Assert.Null(account);

            MyServicePath.AskLogon = QH360Logon.AskLogon = Typing(null, null);
            Assert.Empty(AccountLogon.BaiduLogon(string.Empty, string.Empty, true, ref account));
            Assert.Empty(AccountLogon.QH360Logon(string.Empty, string.Empty, true, ref account));
            Assert.Null(account);
        }

        [Fact]
        public void ARefreshWithNoPasswordTypedKeepsTheStoredPassword()
        {
            long qh360 = QH360LogonTests.AddAccount("pw");
            Account account = null;
            QH360Logon.AskLogon = Typing("tool" + qh360, "pw");
            AccountLogon.QH360Logon(string.Empty, string.Empty, true, ref account);
            ISettingItem row = Add(account);
            QH360Logon.AskLogon = Typing(null, null);

            // A 360 row's refresh (uitem_UserItemUpdate_Event).
            Assert.Equal(string.Empty, AccountLogon.QH360Logon(row.AccountName, string.Empty, false, ref account));
            account.accountUuid = row.CustomerId;
            host.SettingChanging(new ISettings { UpdateItems = { new ISettingItem { AccountID = account.accountId, AccountName = account.accountName, AccessToken = account.token, Platform = PlatformType.QH360, AccountPassword = account.password, CustomerId = account.accountUuid } } });
            Assert.Equal(MyResultHeader.ErrorCode.Success, ServiceManage.AccountUpdate(account).Code);

            Assert.Equal("pw", ManagerISetting.GetList(userId).Single().AccountPassword);
            ServiceManage.AccountList();
            Assert.Equal("pw", MyAccount.MySettings.AddItem.Single().AccountPassword);
        }

        [Fact]
        public void ARemovedAccountIsGoneEverywhere()
        {
            MyServicePath.AskLogon = Typing(NewBaiduAccount(3723), "pw");
            Account account = null;
            AccountLogon.BaiduLogon(string.Empty, string.Empty, true, ref account);
            ISettingItem row = Add(account);

            // A row's removal (uitem_UserItemRemove_Event).
            Assert.Equal(MyResultHeader.ErrorCode.Success, ServiceManage.AccountDelete(row.CustomerId).Code);
            host.SettingChanging(new ISettings { RemoveItem = { row } });

            Assert.Empty(ManagerISetting.GetList(userId));
            Assert.Empty(MyAccount.MySettings.AddItem);
            ServiceManage.AccountList();
            Assert.Empty(MyAccount.MySettings.AddItem);
            Assert.NotEqual(MyResultHeader.ErrorCode.Success, ServiceManage.AccountDelete(row.CustomerId).Code);
        }

        [Fact]
        public void SogouAndShenmaAccountsListedAtSignInReachEveryModule()
        {
            Account sogou = new Account { accountId = "501", accountName = "flower", password = "pw", token = string.Empty, platform = (int)PlatformType.Sogou };
            Account shenma = new Account { accountId = "502", accountName = "cake", password = "pw", token = string.Empty, platform = (int)PlatformType.Shenma };
            ServiceManage.AccountAdd(ref sogou);
            ServiceManage.AccountAdd(ref shenma);

            // The next sign-in (SystemLogin.LoginAsync, MainWindow.LoadInterface).
            Assert.Equal(MyResultHeader.ErrorCode.Success, ServiceManage.Logon(mail, "secret1", string.Empty).Code);
            Assert.Equal(MyResultHeader.ErrorCode.Success, ServiceManage.AccountList().Code);
            DBUpdateManger.UpdateAtLogon(userId, "1.0.0.0");
            new ProjectHost().Load(userId, new InterfaceMain[0]);

            string[] listed = { "501 flower " + PlatformType.Sogou, "502 cake " + PlatformType.Shenma };
            Assert.Equal(listed, ManagerISetting.GetList(userId).OrderBy(a => a.AccountID).Select(a => a.AccountID + " " + a.AccountName + " " + a.Platform));
            Assert.Equal(listed, MyAccount.MySettings.AddItem.Select(a => a.AccountID + " " + a.AccountName + " " + a.Platform));
        }
    }
}
