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
using Pro.Tests.Sogou;
using StandIns.Baidu;
using Xunit;
using Account = Pro.DeskTopVip.WServices.Account;

namespace Pro.Tests.Shell
{
    /// <summary>
    /// The account module (root AccountManager): its Baidu, 360 and Sogou buttons, a row's refresh and removal
    /// (AccountLogon, then the service and ProjectHost as the handlers call them), and the accounts the service
    /// lists at sign-in. The accounts are kept at the service (ServiceManage) and in the user's account database
    /// (ManagerISetting), and handed to every module (MyAccount.MySettings). The test answers the platforms'
    /// login window (AskLogon, the Sogou WebLogon) in the user's place. In the 360 collection: it shares the 360 platform and runs alone.
    /// </summary>
    [Collection("QH360")]
    public class AccountManagerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "AccountManagerTests" + Guid.NewGuid().ToString("N"));
        private readonly Func<NetworkCredential, bool, bool> baiduWindow = MyServicePath.AskLogon, qh360Window = QH360Logon.AskLogon;
        private readonly Action<PromotePlatformSogou.UserLogin, string, string, bool, bool> sogouWindow = PromotePlatformSogou.MyServicePath.WebLogon;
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
            PromotePlatformSogou.MyServicePath.WebLogon = sogouWindow;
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

        /// <summary>
        /// The Sogou login window as the user fills it in; null: cancelled. The platform's site is not stood in: the
        /// window hands back what was typed, and the platform's account info checks it.
        /// </summary>
        private static Action<PromotePlatformSogou.UserLogin, string, string, bool, bool> SogouTyping(string name, string password)
        {
            return (login, username, typedPassword, isChange, isCancel) =>
            {
                login.loginContext.State = name == null ? PromotePlatformSogou.LogonState.Cancel : PromotePlatformSogou.LogonState.Success;
                login.loginContext.UserName = name;
                login.loginContext.Password = password;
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
        public void AWrongPasswordForASignedInAccountIsRefusedWhereTheButtonsStop()
        {
            string baidu = NewBaiduAccount(3724);
            long qh360 = QH360LogonTests.AddAccount("pw");
            Account account = null;
            MyServicePath.AskLogon = Typing(baidu, "pw");
            AccountLogon.BaiduLogon(string.Empty, string.Empty, true, ref account);
            QH360Logon.AskLogon = Typing("tool" + qh360, "pw");
            AccountLogon.QH360Logon(string.Empty, string.Empty, true, ref account);
            account = null;

            MyServicePath.AskLogon = Typing(baidu, "wrong");
            Assert.Equal("账户信息错误", AccountLogon.BaiduLogon(string.Empty, string.Empty, true, ref account));
            QH360Logon.AskLogon = Typing("tool" + qh360, "wrong");
            Assert.Equal("账户信息错误", AccountLogon.QH360Logon(string.Empty, string.Empty, true, ref account));
            Assert.Null(account);
            Assert.Equal("pw", QH360Logon.GetSettingByUserID(qh360).AccountPassword);
        }

        [Fact]
        public void SogouAccountsAreAddedWithTheNameAndPasswordTypedAndAWrongPasswordAddsNothing()
        {
            long first = SogouAccountTests.NewAccountId(), second = SogouAccountTests.NewAccountId();
            SogouAccountTests.PlatformAccount(first, "pw");
            SogouAccountTests.PlatformAccount(second, "pw2");
            Account account = null;

            PromotePlatformSogou.MyServicePath.WebLogon = SogouTyping("flower" + first, "pw");
            Assert.Equal(string.Empty, AccountLogon.SogouLogon(string.Empty, string.Empty, true, ref account));
            Add(account);
            account = null;
            PromotePlatformSogou.MyServicePath.WebLogon = SogouTyping("flower" + second, "guess");
            Assert.NotEmpty(AccountLogon.SogouLogon(string.Empty, string.Empty, true, ref account));
            PromotePlatformSogou.MyServicePath.WebLogon = SogouTyping(null, null);
            Assert.Empty(AccountLogon.SogouLogon(string.Empty, string.Empty, true, ref account));
            Assert.Null(account);
            PromotePlatformSogou.MyServicePath.WebLogon = SogouTyping("flower" + second, "pw2");
            AccountLogon.SogouLogon(string.Empty, string.Empty, true, ref account);
            Add(account);

            string[] added = { first + " flower" + first + " pw " + PlatformType.Sogou, second + " flower" + second + " pw2 " + PlatformType.Sogou };
            Assert.Equal(added, ManagerISetting.GetList(userId).OrderBy(a => a.AccountID).Select(a => a.AccountID + " " + a.AccountName + " " + a.AccountPassword + " " + a.Platform));
            ServiceManage.AccountList();
            Assert.Equal(added, MyAccount.MySettings.AddItem.Select(a => a.AccountID + " " + a.AccountName + " " + a.AccountPassword + " " + a.Platform));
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
        public void AccountsListedAtSignInReachEveryModuleAndThe360Logon()
        {
            Account sogou = new Account { accountId = "501", accountName = "flower", password = "pw", token = string.Empty, platform = (int)PlatformType.Sogou };
            Account shenma = new Account { accountId = "502", accountName = "cake", password = "pw", token = string.Empty, platform = (int)PlatformType.Shenma };
            Account qh360 = new Account { accountId = "503", accountName = "tool503", password = "pw", token = "token503", platform = (int)PlatformType.QH360 };
            ServiceManage.AccountAdd(ref sogou);
            ServiceManage.AccountAdd(ref shenma);
            ServiceManage.AccountAdd(ref qh360);

            // The next sign-in (SystemLogin.LoginAsync, MainWindow.LoadInterface).
            Assert.Equal(MyResultHeader.ErrorCode.Success, ServiceManage.Logon(mail, "secret1", string.Empty).Code);
            Assert.Equal(MyResultHeader.ErrorCode.Success, ServiceManage.AccountList().Code);
            DBUpdateManger.UpdateAtLogon(userId, "1.0.0.0");
            new ProjectHost().Load(userId, new InterfaceMain[0]);

            string[] listed = { "501 flower " + PlatformType.Sogou, "502 cake " + PlatformType.Shenma, "503 tool503 " + PlatformType.QH360 };
            Assert.Equal(listed, ManagerISetting.GetList(userId).OrderBy(a => a.AccountID).Select(a => a.AccountID + " " + a.AccountName + " " + a.Platform));
            Assert.Equal(listed, MyAccount.MySettings.AddItem.Select(a => a.AccountID + " " + a.AccountName + " " + a.Platform));
            // The account screen's settings handler, handed the loaded accounts (AccountManager_SettingChanged_Event).
            MyAccount.MySettings.AddItem.ForEach(AccountLogon.SetAccount);
            Assert.Equal("token503", QH360Logon.GetAuthHeaderByUserID("503").accessToken);
        }
    }
}
