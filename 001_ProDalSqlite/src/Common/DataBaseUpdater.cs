using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using Pro.Log;
using Pro.Model;

namespace Pro.DalSqlite.Common
{
    /// <summary>
    /// Keeps the tables of a desktop database at the newest schema. The database records its schema
    /// version in the DBVersion table; each step below brings the databases of its type from the
    /// version before to its own. UpdateDatabaseValid lists the steps a database still lacks,
    /// UpdateDataBase runs them in one transaction.
    /// </summary>
    public class DataBaseUpdater
    {
        private sealed class Step
        {
            public string Version;
            public DBType Type;
            public string[] Statements;
        }

        /// <summary>
        /// Row of this program in the DBVersion table.
        /// </summary>
        private const string DatabaseID = "b2f2fd0abb2a40488b8f1291bae2ff0a";

        private static readonly Step[] Steps =
        {
            new Step
            {
                Version = "1.0.0824.3960",
                Type = DBType.Shenma,
                Statements = new[]
                {
                    "CREATE TABLE IF NOT EXISTS Shenma_Plan ("
                    + "Planuuid TEXT PRIMARY KEY, Accountuuid TEXT, AccountID INTEGER, PlanId INTEGER, "
                    + "LocalState INTEGER, Tag SMALLINT, RepeatTag INTEGER, PlanName TEXT, Budget DOUBLE, "
                    + "Pause SMALLINT, OnlineStatus SMALLINT, Schedule TEXT, Regions TEXT, ExactNegativeWords TEXT, "
                    + "NegativeWords TEXT, ShowProb INTEGER, joinContent INTEGER, contentPrice DOUBLE, "
                    + "ExcludeIps TEXT, OfflineTime TEXT, IsNew INTEGER, JoinUnion INTEGER, groupcount INTEGER, "
                    + "ideacount INTEGER, keywordcount INTEGER, UntionPrice DOUBLE, IsAccountRegions INTEGER, "
                    + "PriceRatio DOUBLE, Device INTEGER, PauseTag SMALLINT, BudgetTag SMALLINT, RegionsTag SMALLINT, "
                    + "PlanNameTag SMALLINT, ScheduleTag SMALLINT, ExcludeIpsTag SMALLINT, NegativeWordsTag SMALLINT, "
                    + "ExactNegativeWordsTag SMALLINT, ShowProbTag SMALLINT, JoinUnionTag SMALLINT, "
                    + "joinContentTag SMALLINT, contentPriceTag SMALLINT, DeviceTag SMALLINT, OfflineTimeTag SMALLINT, "
                    + "PriceRatioTag SMALLINT, CreateTime DATETIME, UpdateTime DATETIME, rCPC DOUBLE, rClick INTEGER, "
                    + "rImpression INTEGER, rCTR INTEGER, rCost DOUBLE, joinContentBackup INTEGER, TagBackup SMALLINT, "
                    + "contentPriceBackup DOUBLE, BudgetBackup DOUBLE, RegionsBackup TEXT, ExcludeIpsBackup TEXT, "
                    + "NegativeWordsBackup TEXT, ExactNegativeWordsBackup TEXT, ShowProbBackup INTEGER, "
                    + "PauseBackup SMALLINT, JoinUnionBackup INTEGER, PlanNameBackup TEXT, OfflineTimeBackup TEXT, "
                    + "ScheduleBackup TEXT, DeviceBackup INTEGER, RepeatTagBackup INTEGER, PriceRatioBackup DOUBLE, "
                    + "ChildState SMALLINT"
                    + ")"
                }
            },
            new Step
            {
                Version = "1.1.0323.3960",
                Type = DBType.Shenma,
                Statements = new[]
                {
                    "ALTER TABLE Shenma_Plan ADD COLUMN rCPM DOUBLE",
                    "ALTER TABLE Shenma_Plan ADD COLUMN rConversion INTEGER",
                    "ALTER TABLE Shenma_Plan ADD COLUMN IsDynamicCreative BIT",
                    "ALTER TABLE Shenma_Plan ADD COLUMN IsDynamicCreativeBackup BIT",
                    "ALTER TABLE Shenma_Plan ADD COLUMN IsDynamicCreativeTag SMALLINT"
                }
            }
        };

        /// <summary>
        /// Schema version of a newly made database.
        /// </summary>
        public static readonly string NewestVersion = Steps[Steps.Length - 1].Version;

        private static SQLiteConnection Open(DBKey key)
        {
            SQLiteConnection connection = new SQLiteConnection("data source=" + ManagerFile.GetDataBasePath(key));
            connection.Open();
            return connection;
        }

        private static SQLiteCommand Command(SQLiteConnection connection, string text)
        {
            SQLiteCommand command = connection.CreateCommand();
            command.CommandText = text;
            return command;
        }

        /// <summary>
        /// The database's schema version; a database without a DBVersion table gets one at 0.0.0.0.
        /// </summary>
        private static Version ReadVersion(SQLiteConnection connection)
        {
            using (SQLiteCommand create = Command(connection, "CREATE TABLE IF NOT EXISTS [DBVersion] ([DatabaseID] TEXT(32) NOT NULL PRIMARY KEY, [DataBaseVer] TEXT(50), [ProgramVer] TEXT(50), [UpdateTime] DATETIME)"))
                create.ExecuteNonQuery();
            using (SQLiteCommand insert = Command(connection, "INSERT OR IGNORE INTO [DBVersion]([DatabaseID],[DataBaseVer],[ProgramVer]) VALUES (@id, '0.0.0.0', '0.0.0.0')"))
            {
                insert.Parameters.AddWithValue("@id", DatabaseID);
                insert.ExecuteNonQuery();
            }
            using (SQLiteCommand select = Command(connection, "SELECT [DataBaseVer] FROM [DBVersion] WHERE [DatabaseID] = @id"))
            {
                select.Parameters.AddWithValue("@id", DatabaseID);
                Version version;
                return Version.TryParse(Convert.ToString(select.ExecuteScalar()), out version) ? version : new Version(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// The steps the database still lacks, by version; empty when it is up to date or does not
        /// exist.
        /// </summary>
        /// <param name="programVersion">Version of the running program; the steps do not depend on it.</param>
        public static Dictionary<string, List<string>> UpdateDatabaseValid(DBKey key, string programVersion)
        {
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
            if (!File.Exists(ManagerFile.GetDataBasePath(key))) return result;
            using (SQLiteConnection connection = Open(key))
            {
                Version current = ReadVersion(connection);
                foreach (Step step in Steps)
                {
                    if (step.Type == key.Type && Version.Parse(step.Version) > current)
                        result[step.Version] = step.Statements.ToList();
                }
            }
            return result;
        }

        public static bool IsNeedUpdateDB(DBKey key)
        {
            return UpdateDatabaseValid(key, NewestVersion).Count > 0;
        }

        /// <summary>
        /// Runs the steps in version order in one transaction and records the last version; on any
        /// failure nothing is changed and false is returned.
        /// </summary>
        public static bool UpdateDataBase(DBKey key, Dictionary<string, List<string>> updateCommands)
        {
            if (updateCommands == null || updateCommands.Count == 0) return true;
            try
            {
                using (SQLiteConnection connection = Open(key))
                using (SQLiteTransaction transaction = connection.BeginTransaction())
                {
                    ReadVersion(connection);
                    string last = null;
                    foreach (string version in updateCommands.Keys.OrderBy(v => Version.Parse(v)))
                    {
                        foreach (string statement in updateCommands[version])
                        {
                            using (SQLiteCommand command = Command(connection, statement))
                                command.ExecuteNonQuery();
                        }
                        last = version;
                    }
                    using (SQLiteCommand update = Command(connection, "UPDATE [DBVersion] SET [DataBaseVer] = @ver, [ProgramVer] = @prog, [UpdateTime] = @time WHERE [DatabaseID] = @id"))
                    {
                        update.Parameters.AddWithValue("@ver", last);
                        update.Parameters.AddWithValue("@prog", Assembly.GetExecutingAssembly().GetName().Version.ToString());
                        update.Parameters.AddWithValue("@time", DateTime.Now);
                        update.Parameters.AddWithValue("@id", DatabaseID);
                        update.ExecuteNonQuery();
                    }
                    transaction.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                MyLog.DalSqlite.Print.Error("数据库升级失败:" + key, ex);
                return false;
            }
        }
    }
}
