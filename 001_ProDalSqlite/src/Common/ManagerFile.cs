using System;
using System.Data.SQLite;
using System.IO;
using Pro.Model;

namespace Pro.DalSqlite.Common
{
    /// <summary>
    /// Files of the desktop databases: one SQLite file per database key, under the user's data
    /// folder (and the signed-in user's subfolder when DBKey.UserNameIndex is set).
    /// </summary>
    public class ManagerFile
    {
        public static string GetDataBasePath(DBKey key)
        {
            string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Pro", "DB");
            if (!string.IsNullOrEmpty(DBKey.UserNameIndex)) root = Path.Combine(root, DBKey.UserNameIndex);
            return Path.Combine(root, key.GetName() + ".db");
        }

        /// <summary>
        /// Creates the database file when it is missing and brings its tables to the newest
        /// version; an existing file is left as it is.
        /// </summary>
        public static bool InitDataBase(DBKey key)
        {
            string path = GetDataBasePath(key);
            if (File.Exists(path)) return true;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            SQLiteConnection.CreateFile(path);
            return DataBaseUpdater.UpdateDataBase(key, DataBaseUpdater.UpdateDatabaseValid(key, DataBaseUpdater.NewestVersion));
        }

        public static bool DeletaDataBase(DBKey key)
        {
            string path = GetDataBasePath(key);
            if (File.Exists(path)) File.Delete(path);
            return true;
        }
    }
}
