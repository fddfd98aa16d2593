using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using Pro.DeskTopVip;
using Pro.DeskTopVip.MyClass;
using Pro.ProjectInterfaces;
using Pro.ProjectInterfaces.ManagerISettingItem;
using Xunit;

namespace Pro.Tests.Shell
{
    /// <summary>
    /// What happens after sign-in: the databases are upgraded and the main window gets its
    /// modules.
    /// </summary>
    [Collection("AccountDatabase")]
    public class ShellStartTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ShellStartTests" + Guid.NewGuid().ToString("N"));

        public ShellStartTests()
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
        public void TheUsersAccountDatabaseIsOpenedAndUpgradedAtSignIn()
        {
            MyAccount.MySettings.AddItem = new List<ISettingItem>();

            DBUpdateManger.UpdateAtLogon("1001", "1.0.0.0");

            using (SQLiteConnection con = DBISettingItem.GetSQLiteConnection("1001"))
            {
                using (SQLiteCommand cmd = new SQLiteCommand("select [DataBaseVer] from [DBVersion]", con))
                    Assert.Equal("1.1.0323.3960", cmd.ExecuteScalar());
                List<string> columns = new List<string>();
                using (SQLiteCommand cmd = new SQLiteCommand("PRAGMA table_info(ISettingItem)", con))
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                    while (reader.Read())
                        columns.Add(reader.GetString(1));
                Assert.Contains("Logonstatus", columns);
                Assert.Contains("LoginName", columns);
            }
        }
    }
}
