using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Common;
using Pro.BidQH360.UpdateDB;
using Pro.BidSqlite;

namespace Pro.BidQH360.DBFactory
{
    /// <summary>
    /// Opens an account's 360 bid database and brings it to the newest schema: the DBVersion row
    /// says which version it has, and each newer version's statements run once.
    /// </summary>
    public static class BidDBFactory
    {
        private static readonly object sync = new object();

        /// <summary>
        /// The key of an account's bid database.
        /// </summary>
        public static DBKey GetBidDBKey(long accountId)
        {
            return new DBKey { Type = DBType.BidQH360, Key = accountId.ToString() };
        }

        private static ICommand Command(DbConnection connection, string sql)
        {
            return new ICommand { Connection = connection, SqlText = sql, Parameters = new System.Data.SQLite.SQLiteParameter[0] };
        }

        /// <summary>
        /// Makes sure the database exists at the newest schema; false when it cannot be opened or
        /// an upgrade step fails (the step's statements then take no effect).
        /// </summary>
        public static bool InitDataBase(DBKey key)
        {
            lock (sync)
            {
                if (key == null) return false;
                try
                {
                    DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
                    if (connection == null) return false;
                    DBSqliteManager manager = new DBSqliteManager();
                    if (Convert.ToInt64(manager.ExecuteScalar(connection, Command(connection, DataBaseUpdaterCommand.sql_Exist_DBVersion))) <= 0)
                        manager.SynchroExec(connection, Command(connection, DataBaseUpdaterCommand.sql_Create_DBVersion));
                    if (Convert.ToInt64(manager.ExecuteScalar(connection, Command(connection, DataBaseUpdaterCommand.sql_Select_DBVersion))) <= 0)
                        manager.SynchroExec(connection, Command(connection, DataBaseUpdaterCommand.sql_Insert_DBVersion));
                    Version current;
                    if (!Version.TryParse(Convert.ToString(manager.ExecuteScalar(connection, Command(connection, DataBaseUpdaterCommand.sql_Select_DBVersion_DataBaseVer))), out current))
                        current = new Version(0, 0, 0, 0);
                    foreach (string version in DataBaseVersionCommands.GetDictionayVersions(key).Keys.OrderBy(v => Version.Parse(v)))
                    {
                        if (Version.Parse(version) <= current) continue;
                        List<ICommand> commands = DataBaseVersionCommands.GetVesionCommand(key, version).Select(sql => Command(connection, sql)).ToList();
                        commands.Add(Command(connection, string.Format(DataBaseUpdaterCommand.sql_Update_DBVersion_DataBaseVer, version, AppGlobal.ProgramVersion, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))));
                        if (!manager.SynchroExec(connection, commands)) return false;
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    BidQH360Log.Common.Print.Error("初始化数据库失败:" + key, ex);
                    return false;
                }
            }
        }
    }
}
