using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using Pro.ProjectInterfaces;
using Pro.ProjectInterfaces.ManagerISettingItem;
using Pro.ProjectInterfaces.ManagerISettingItem.UpdateDB;
using Pro.RoutedProtocol;
using Xunit;

namespace Pro.Tests.Foundation
{
    [Collection("AccountDatabase")]
    public class AccountSettingsTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "isetting_" + Guid.NewGuid().ToString("N"));

        public AccountSettingsTests()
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
        public void AChangeRemovesReplacesAndAddsAccountsByAccountID()
        {
            var list = new List<ISettingItem> { new ISettingItem { AccountID = "1", AccountName = "a" }, new ISettingItem { AccountID = "2" } };
            new ISettings
            {
                RemoveItem = { new ISettingItem { AccountID = "2" } },
                UpdateItems = { new ISettingItem { AccountID = "1", AccountName = "b" } },
                AddItem = { new ISettingItem { AccountID = "3" }, new ISettingItem { AccountID = "1" } },
            }.ApplyTo(list);

            Assert.Equal(new[] { "1", "3" }, list.ConvertAll(s => s.AccountID));
            Assert.Equal("b", list[0].AccountName);
        }

        [Fact]
        public void SavedAccountsAreReadBackAndRemovedOnes()
        {
            ManagerISetting.Save("u1", new ISettings { AddItem = { new ISettingItem { AccountID = "10", AccountName = "n", Platform = PlatformType.BAIDU, IsCommon = true } } });
            ManagerISetting.Save("u1", new ISettings { AddItem = { new ISettingItem { AccountID = "11", Platform = PlatformType.Qihu } } });
            ManagerISetting.Save("u1", new ISettings { RemoveItem = { new ISettingItem { AccountID = "11" } } });

            List<ISettingItem> list = ManagerISetting.GetList("u1");
            Assert.Single(list);
            Assert.Equal("n", list[0].AccountName);
            Assert.Equal(PlatformType.Baidu, list[0].Platform);
            Assert.True(list[0].IsCommon);
            Assert.Empty(ManagerISetting.GetList("u2"));
        }

        [Fact]
        public void UpgradeAddsTheNewColumnsOnceAndRecordsTheVersionAndASaveKeepsTheLoginName()
        {
            ManagerISetting.Save("u1", new ISettings { AddItem = { new ISettingItem { AccountID = "10", AccountName = "login" } } });
            Assert.True(DataBaseUpdater.IsNeedUpdateDB("u1"));

            Assert.True(DataBaseUpdater.UpdateDatabaseValid("u1", "1.0"));

            Assert.False(DataBaseUpdater.IsNeedUpdateDB("u1"));
            Assert.Equal("login", ManagerISetting.GetList("u1")[0].LoginName);
            Assert.True(DataBaseUpdater.UpdateDatabaseValid("u1", "1.0"));
            ManagerISetting.Save("u1", new ISettings { UpdateItems = { new ISettingItem { AccountID = "10", AccountName = "renamed" } } });
            Assert.Equal("login", ManagerISetting.GetList("u1")[0].LoginName);
        }
    }
}
