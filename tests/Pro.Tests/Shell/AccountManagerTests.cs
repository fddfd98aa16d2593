using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Pro.DeskTopVip;
using Pro.ProjectInterfaces;
using Pro.ProjectInterfaces.ManagerISettingItem;
using Pro.RoutedProtocol;
using Xunit;

namespace Pro.Tests.Shell
{
    /// <summary>
    /// The account manager's add and remove, as the shell keeps them: at the service
    /// (ServiceManage) and in the user's local account database (ProjectHost → ManagerISetting).
    /// </summary>
    [Collection("AccountDatabase")]
    public class AccountManagerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "AccountManagerTests" + Guid.NewGuid().ToString("N"));

        public AccountManagerTests()
        {
            DBISettingItem.BaseFolder = folder;
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            DBISettingItem.BaseFolder = null;
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public void AnAccountIsAddedListedAndRemoved()
        {
            SignInTests.SignInNewUser();
            DeskTopVip.WServices.UserInfo info;
            ServiceManage.GetUserInfo(out info);
            MyAccount.MySettings.AddItem = new List<ISettingItem>();
            ProjectHost host = new ProjectHost();
            host.Load(info.userId, new InterfaceMain[0]);

            DeskTopVip.WServices.Account account = new DeskTopVip.WServices.Account { accountId = "3721", accountName = "shop", password = "pw", token = string.Empty, platform = (int)PlatformType.Baidu };
            Assert.Equal(MyResultHeader.ErrorCode.Success, ServiceManage.AccountAdd(ref account).Code);
            ISettingItem item = new ISettingItem { AccountID = "3721", AccountName = "shop", CustomerId = account.accountUuid, Platform = PlatformType.Baidu };
            host.SettingChanging(new ISettings { AddItem = new List<ISettingItem> { item } });

            Assert.Equal("shop", ManagerISetting.GetList(info.userId).Single().AccountName);
            Assert.Equal(MyResultHeader.ErrorCode.Success, ServiceManage.AccountList().Code);
            Assert.Equal("pw", MyAccount.MySettings.AddItem.Single().AccountPassword);

            Assert.Equal(MyResultHeader.ErrorCode.Success, ServiceManage.AccountDelete(item.CustomerId).Code);
            host.SettingChanging(new ISettings { RemoveItem = new List<ISettingItem> { item } });

            Assert.Empty(ManagerISetting.GetList(info.userId));
            ServiceManage.AccountList();
            Assert.Empty(MyAccount.MySettings.AddItem);
        }
    }
}
