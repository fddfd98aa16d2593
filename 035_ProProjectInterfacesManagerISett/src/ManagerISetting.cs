using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Pro.Common;
using Pro.Log;
using Pro.RoutedProtocol;
using Pro.ProjectInterfaces.ManagerISettingItem.UpdateDB;

namespace Pro.ProjectInterfaces.ManagerISettingItem
{
    /// <summary>
    /// The database of one user's accounts (table ISettingItem), a file under the product's DB
    /// folder named by the user index.
    /// </summary>
    public static class DBISettingItem
    {
        const string sql_Create_ISettingItem = @"CREATE TABLE IF NOT EXISTS [ISettingItem] (
  [AccountID] TEXT NOT NULL PRIMARY KEY, [AccountName] TEXT, [AccountUuid] TEXT, [CustomerId] TEXT,
  [AccessToken] TEXT, [AccountPassword] TEXT, [AgentName] TEXT, [AgentPassword] TEXT,
  [Platform] INTEGER, [State] INTEGER, [IsCommon] INTEGER, [OperateTime] DATETIME);";

        /// <summary>
        /// The folder of the databases, under the user's local application data; tests set it.
        /// </summary>
        public static string BaseFolder { get; set; }

        public static string GetDataBasePath(string userIndex)
        {
            string folder = BaseFolder ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ProSystemConfig.GetTypeFolder(), "DB");
            return Path.Combine(folder, userIndex, "ISettingItem.dll");
        }

        /// <summary>
        /// An open connection to the user's database, made with its tables on first use; the caller
        /// closes it.
        /// </summary>
        public static SQLiteConnection GetSQLiteConnection(string userIndex)
        {
            if (string.IsNullOrEmpty(userIndex))
                throw new ArgumentException("userIndex");
            string path = GetDataBasePath(userIndex);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            SQLiteConnection con = new SQLiteConnection("data source=" + path + ";");
            con.Open();
            using (SQLiteCommand cmd = new SQLiteCommand(sql_Create_ISettingItem + DataBaseUpdaterCommand.sql_Create_DBVersion, con))
                cmd.ExecuteNonQuery();
            return con;
        }
    }

    /// <summary>
    /// Reads and keeps the user's accounts.
    /// </summary>
    public static class ManagerISetting
    {
        public static List<ISettingItem> GetList(string userIndex)
        {
            List<ISettingItem> list = new List<ISettingItem>();
            using (SQLiteConnection con = DBISettingItem.GetSQLiteConnection(userIndex))
            using (SQLiteCommand cmd = new SQLiteCommand("select * from [ISettingItem]", con))
            using (SQLiteDataReader r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    list.Add(new ISettingItem
                    {
                        AccountID = r["AccountID"] as string,
                        AccountName = r["AccountName"] as string,
                        AccountUuid = r["AccountUuid"] as string,
                        CustomerId = r["CustomerId"] as string,
                        AccessToken = r["AccessToken"] as string,
                        AccountPassword = r["AccountPassword"] as string,
                        AgentName = r["AgentName"] as string,
                        AgentPassword = r["AgentPassword"] as string,
                        Platform = (PlatformType)Convert.ToInt32(r["Platform"] is DBNull ? 0 : r["Platform"]),
                        State = (StateType)Convert.ToInt32(r["State"] is DBNull ? 0 : r["State"]),
                        IsCommon = !(r["IsCommon"] is DBNull) && Convert.ToInt32(r["IsCommon"]) != 0,
                        OperateTime = r["OperateTime"] is DBNull ? default(DateTime) : Convert.ToDateTime(r["OperateTime"]),
                        LoginName = HasColumn(r, "LoginName") ? r["LoginName"] as string : null
                    });
                }
            }
            return list;
        }

        /// <summary>
        /// Writes a change of the accounts: added and updated ones are stored, removed ones deleted.
        /// Where the upgrade added LoginName, a stored one stays unless the item brings its own.
        /// </summary>
        public static void Save(string userIndex, ISettings settings)
        {
            using (SQLiteConnection con = DBISettingItem.GetSQLiteConnection(userIndex))
            using (SQLiteTransaction tra = con.BeginTransaction())
            {
                bool loginName;
                using (SQLiteCommand cmd = new SQLiteCommand("select * from [ISettingItem] where 1=2", con, tra))
                using (SQLiteDataReader r = cmd.ExecuteReader())
                    loginName = HasColumn(r, "LoginName");
                foreach (ISettingItem item in (settings.RemoveItem ?? new List<ISettingItem>()))
                    using (SQLiteCommand cmd = new SQLiteCommand("delete from [ISettingItem] where [AccountID]=@AccountID", con, tra))
                    {
                        cmd.Parameters.AddWithValue("@AccountID", item.AccountID);
                        cmd.ExecuteNonQuery();
                    }
                foreach (ISettingItem item in (settings.AddItem ?? new List<ISettingItem>()).Concat(settings.UpdateItems ?? new List<ISettingItem>()))
                    using (SQLiteCommand cmd = new SQLiteCommand(@"replace into [ISettingItem]([AccountID],[AccountName],[AccountUuid],[CustomerId],[AccessToken],[AccountPassword],[AgentName],[AgentPassword],[Platform],[State],[IsCommon],[OperateTime]" + (loginName ? ",[LoginName]" : "") + @")
 values(@AccountID,@AccountName,@AccountUuid,@CustomerId,@AccessToken,@AccountPassword,@AgentName,@AgentPassword,@Platform,@State,@IsCommon,@OperateTime" + (loginName ? ",coalesce(@LoginName,(select [LoginName] from [ISettingItem] where [AccountID]=@AccountID))" : "") + ")", con, tra))
                    {
                        cmd.Parameters.AddWithValue("@LoginName", item.LoginName);
                        cmd.Parameters.AddWithValue("@AccountID", item.AccountID);
                        cmd.Parameters.AddWithValue("@AccountName", item.AccountName);
                        cmd.Parameters.AddWithValue("@AccountUuid", item.AccountUuid);
                        cmd.Parameters.AddWithValue("@CustomerId", item.CustomerId);
                        cmd.Parameters.AddWithValue("@AccessToken", item.AccessToken);
                        cmd.Parameters.AddWithValue("@AccountPassword", item.AccountPassword);
                        cmd.Parameters.AddWithValue("@AgentName", item.AgentName);
                        cmd.Parameters.AddWithValue("@AgentPassword", item.AgentPassword);
                        cmd.Parameters.AddWithValue("@Platform", (int)item.Platform);
                        cmd.Parameters.AddWithValue("@State", (int)item.State);
                        cmd.Parameters.AddWithValue("@IsCommon", item.IsCommon ? 1 : 0);
                        cmd.Parameters.AddWithValue("@OperateTime", item.OperateTime);
                        cmd.ExecuteNonQuery();
                    }
                tra.Commit();
            }
        }

        static bool HasColumn(SQLiteDataReader r, string name)
        {
            for (int i = 0; i < r.FieldCount; i++)
                if (r.GetName(i) == name)
                    return true;
            return false;
        }
    }
}

namespace Pro.ProjectInterfaces.ManagerISettingItem.UpdateDB
{
    /// <summary>
    /// Brings a user's account database to the newest schema: each known version (DataBaseVersions)
    /// newer than the one in its DBVersion table adds its statements, which run in one transaction.
    /// </summary>
    public static class DataBaseUpdater
    {
        static string GetVersion(SQLiteConnection con)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(DataBaseUpdaterCommand.sql_Select_DBVersion, con))
                if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                {
                    cmd.CommandText = DataBaseUpdaterCommand.sql_Insert_DBVersion;
                    cmd.ExecuteNonQuery();
                }
            using (SQLiteCommand cmd = new SQLiteCommand(DataBaseUpdaterCommand.sql_Select_DBVersion_DataBaseVer, con))
                return Convert.ToString(cmd.ExecuteScalar());
        }

        static List<string> Pending(string userIndex)
        {
            string current;
            using (SQLiteConnection con = DBISettingItem.GetSQLiteConnection(userIndex))
                current = GetVersion(con);
            Version have = Version.Parse(string.IsNullOrEmpty(current) ? "0.0.0.0" : current);
            return DataBaseVersions.GetDictionayVersions().Keys.Where(v => Version.Parse(v) > have).OrderBy(v => Version.Parse(v)).ToList();
        }

        public static bool IsNeedUpdateDB(string userIndex)
        {
            return Pending(userIndex).Count > 0;
        }

        public static bool UpdateDatabaseValid(string userIndex, string programVersion)
        {
            foreach (string version in Pending(userIndex))
            {
                List<string> commands = DataBaseVersions.GetVesionCommand(userIndex, version);
                using (SQLiteConnection con = DBISettingItem.GetSQLiteConnection(userIndex))
                using (SQLiteTransaction tra = con.BeginTransaction())
                {
                    try
                    {
                        foreach (string sql in commands)
                            using (SQLiteCommand cmd = new SQLiteCommand(sql, con, tra))
                                cmd.ExecuteNonQuery();
                        tra.Commit();
                    }
                    catch (Exception ex)
                    {
                        tra.Rollback();
                        MyLog.DalSqlite.Print.Error("升级用户数据库失败:" + version, ex);
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
