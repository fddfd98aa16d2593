using System;
using System.Data.SQLite;
using Pro.DalSqlite.Common;
using Pro.DalSqlite.Shenma;
using Pro.Model;
using Pro.Model.Baidu;

namespace Pro.Bll.Baidu
{
    /// <summary>
    /// The tables of a Baidu account's local database (one database per DBKey, as for the other
    /// platforms): Baidu_Account, Baidu_Plan, Baidu_Group, Baidu_Idea and Baidu_KeyWord. The
    /// account table is read and written through the generic desktop table (its columns are the
    /// model's properties plus the id columns callers filter on); the others are only counted here.
    /// </summary>
    internal static class BaiduTables
    {
        public const string Account = "Baidu_Account";
        public const string Plan = "Baidu_Plan";
        public const string Group = "Baidu_Group";
        public const string Idea = "Baidu_Idea";
        public const string KeyWord = "Baidu_KeyWord";

        /// <summary>
        /// The account table of the key's database; created on first use. Besides MAccount's
        /// properties it holds the account id under the names the callers filter by (ID, AccountID,
        /// CAPTION_BD_ACCOUNT) and the registered domain.
        /// </summary>
        public static DShenmaTable<MAccount> AccountTable(DBKey key)
        {
            return new DShenmaTable<MAccount>(key, Account, "Accountuuid",
                new string[] { EAccount.ID.ToString(), EAccount.AccountID.ToString(), EAccount.CAPTION_BD_ACCOUNT.ToString(), "RegDomain" });
        }

        /// <summary>
        /// Rows of a table of the key's database; 0 when the table does not exist (nothing of that
        /// kind has been stored yet).
        /// </summary>
        public static int CountRows(DBKey key, string table)
        {
            SQLiteConnection connection = ManagerConnection.GetSQLiteConnection(key, AcquireType.Read);
            if (connection == null) throw new InvalidOperationException("数据库连接失败:" + key);
            try
            {
                using (SQLiteCommand exists = new SQLiteCommand("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @name", connection))
                {
                    exists.Parameters.AddWithValue("@name", table);
                    if (Convert.ToInt32(exists.ExecuteScalar()) == 0) return 0;
                }
                using (SQLiteCommand count = new SQLiteCommand("SELECT COUNT(*) FROM [" + table + "]", connection))
                {
                    return Convert.ToInt32(count.ExecuteScalar());
                }
            }
            finally
            {
                ManagerConnection.ReleaseSQLiteConnection(connection);
            }
        }
    }
}
