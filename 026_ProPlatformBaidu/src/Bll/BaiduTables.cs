using System;
using System.Collections.Generic;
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
    /// model's properties plus the id columns callers filter on), and so are the plan and group
    /// tables (their price ratios) and the idea table (links); keywords are only counted here.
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
        /// The plan table of the key's database (key Planuuid, the plan id in CampaignId); created on first use.
        /// </summary>
        public static DShenmaTable<MPlan> PlanTable(DBKey key)
        {
            return new DShenmaTable<MPlan>(key, Plan, "Planuuid", new string[] { EPlan.CampaignId.ToString() });
        }

        /// <summary>
        /// The group table of the key's database (key Groupuuid, the group id in GroupId); created on first use.
        /// </summary>
        public static DShenmaTable<MGroup> GroupTable(DBKey key)
        {
            return new DShenmaTable<MGroup>(key, Group, "Groupuuid", new string[] { EGroup.GroupId.ToString() });
        }

        /// <summary>
        /// The idea table of the key's database (key Ideauuid, its group in GroupID); created on first use.
        /// </summary>
        public static DShenmaTable<VIdea> IdeaTable(DBKey key)
        {
            return new DShenmaTable<VIdea>(key, Idea, "Ideauuid", new string[] { EIdea.GroupID.ToString() });
        }

        /// <summary>
        /// Sets the columns to their values on the rows the conditions select, one column after
        /// the other, and gives the number of rows changed (0 when no column is given).
        /// </summary>
        public static int UpdateColumns<T>(DShenmaTable<T> table, List<KeyValuePair<string, object>> columns, List<SqlWhere> wheres) where T : class, new()
        {
            int changed = 0;
            foreach (var column in columns)
            {
                // Every column is set on the same rows, so the last count is the rows changed.
                changed = table.UpdateColumn(column.Key, column.Value, wheres);
            }
            return changed;
        }

        /// <summary>
        /// The price-ratio columns an update of a plan or group writes: those whose Is* flag is set.
        /// </summary>
        public static List<KeyValuePair<string, object>> RatioColumns(
            bool isPriceRatio, double priceRatio, bool isPriceRatioBackup, double priceRatioBackup, bool isPriceRatioTag, object priceRatioTag,
            bool isPCPriceRatio, double pcPriceRatio, bool isPCPriceRatioBackup, double pcPriceRatioBackup, bool isPCPriceRatioTag, object pcPriceRatioTag)
        {
            var columns = new List<KeyValuePair<string, object>>();
            if (isPriceRatio) columns.Add(new KeyValuePair<string, object>("PriceRatio", priceRatio));
            if (isPriceRatioBackup) columns.Add(new KeyValuePair<string, object>("PriceRatioBackup", priceRatioBackup));
            if (isPriceRatioTag) columns.Add(new KeyValuePair<string, object>("PriceRatioTag", priceRatioTag));
            if (isPCPriceRatio) columns.Add(new KeyValuePair<string, object>("PCPriceRatio", pcPriceRatio));
            if (isPCPriceRatioBackup) columns.Add(new KeyValuePair<string, object>("PCPriceRatioBackup", pcPriceRatioBackup));
            if (isPCPriceRatioTag) columns.Add(new KeyValuePair<string, object>("PCPriceRatioTag", pcPriceRatioTag));
            return columns;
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
