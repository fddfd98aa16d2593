/*
 * Builds ordered lists of SQL statement texts that make a one-day copy of a daily report table.
 * Each Create method first asks its AddMiss helper for schema-change texts. That helper gets a
 * connection for the given DBKey and queries the live table while the list is being built. The
 * Create method then appends a CREATE TABLE ... AS SELECT that copies today's rows into the named
 * table. The create statements are not run here: callers get the list back with the schema texts
 * first and the copy last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;

namespace Pro.BidShenmaModel.Logical
{
    /// <summary>
    /// Every member is static, so the helpers are called on the class with no instance.
    /// </summary>
    internal class LogicHelper
    {
        /// <summary>
        /// Building the list already touches the database through the column probe, so this can
        /// throw before any text comes back.
        /// </summary>
        static internal List<string> CreateFeedDailyReportTable(DBKey key, string newTableName)
        {
            List<string> sqls = new List<string>();

            List<string> updateTableSqls = AddMissFieldsIfNeedFeedDailyReport(key);
            // The helper either returns a list or throws, so on the shown paths this check only
            // filters out an empty list.
            if (updateTableSqls != null && updateTableSqls.Count > 0)
            {
                sqls.AddRange(updateTableSqls);
            }
            // The date filter uses local time as yyyyMMdd, e.g. 20240305, so a run just after
            // midnight copies the new day's rows. FeedDailyReport is the source and newTableName
            // the target, and IF NOT EXISTS makes the statement a no-op when the target already
            // exists; newTableName goes straight into the SQL text.
            string temp = string.Format(@"
                        CREATE TABLE IF NOT EXISTS {0}
                        AS
                        SELECT * FROM {1}
                        WHERE pri_date = '{2}'", newTableName, "FeedDailyReport", DateTime.Now.ToString("yyyyMMdd"));
            // The copy is appended after any column texts, so if the list is run in order, the new
            // table is created from the table after those columns are added.
            sqls.Add(temp);
            return sqls;
        }
        /// <summary>
        /// Returns one text for each ep_backup_order_N column that FeedDailyReport lacks, for N
        /// from 1 to 38, lowest N first; when all 38 exist the list is empty. Each text begins at
        /// ADD COLUMN, carries no table name, and declares DECIMAL with default 0.
        /// </summary>
        static private List<string> AddMissFieldsIfNeedFeedDailyReport(DBKey key)
        {
            var connection = ManagerConnection.GetSQLiteConnection(key);
            var dbSqliteManager = new DBSqliteManager();

            List<string> result = new List<string>();

            // The command reuses the connection from the key, so the probe reads the same database
            // that the later statements are meant for.
            var searchColumnsCmd = new ICommand();
            searchColumnsCmd.Connection = connection;
            // 1 = 2 is never true, so the query returns no rows but still yields the table's
            // column set, which is all the checks below need.
            searchColumnsCmd.SqlText = @"
                        Select * from FeedDailyReport Where 1 = 2";

            var columns = dbSqliteManager.ExecuteDataTable(connection, searchColumnsCmd);
            // A null table means the column set could not be read; throwing stops the create path
            // before any statement text is produced.
            if (columns == null)
            {
                throw new Exception("ExecuteDataTable返回列集合失败");
            }
            // DataTable.Columns.Contains matches by column name only, so a present column counts
            // whatever its declared type.
            if (!columns.Columns.Contains("ep_backup_order_1"))
            {
                result.Add("ADD COLUMN ep_backup_order_1 DECIMAL DEFAULT(0)");
            }

            if (!columns.Columns.Contains("ep_backup_order_2"))
            {
                result.Add("ADD COLUMN ep_backup_order_2 DECIMAL DEFAULT(0)");
            }

            if (!columns.Columns.Contains("ep_backup_order_3"))
            {
                result.Add("ADD COLUMN ep_backup_order_3 DECIMAL DEFAULT(0)");
            }

            if (!columns.Columns.Contains("ep_backup_order_4"))
            {
                result.Add("ADD COLUMN ep_backup_order_4 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_5"))
            {
                result.Add("ADD COLUMN ep_backup_order_5 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_6"))
            {
                result.Add("ADD COLUMN ep_backup_order_6 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_7"))
            {
                result.Add("ADD COLUMN ep_backup_order_7 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_8"))
            {
                result.Add("ADD COLUMN ep_backup_order_8 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_9"))
            {
                result.Add("ADD COLUMN ep_backup_order_9 DECIMAL DEFAULT(0)");
            }
            // Checks run one name at a time, so gaps are handled too: a table missing only _5 and
            // _10 gets exactly those two texts, in that order.
            if (!columns.Columns.Contains("ep_backup_order_10"))
            {
                result.Add("ADD COLUMN ep_backup_order_10 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_11"))
            {
                result.Add("ADD COLUMN ep_backup_order_11 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_12"))
            {
                result.Add("ADD COLUMN ep_backup_order_12 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_13"))
            {
                result.Add("ADD COLUMN ep_backup_order_13 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_14"))
            {
                result.Add("ADD COLUMN ep_backup_order_14 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_15"))
            {
                result.Add("ADD COLUMN ep_backup_order_15 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_16"))
            {
                result.Add("ADD COLUMN ep_backup_order_16 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_17"))
            {
                result.Add("ADD COLUMN ep_backup_order_17 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_18"))
            {
                result.Add("ADD COLUMN ep_backup_order_18 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_19"))
            {
                result.Add("ADD COLUMN ep_backup_order_19 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_20"))
            {
                result.Add("ADD COLUMN ep_backup_order_20 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_21"))
            {
                result.Add("ADD COLUMN ep_backup_order_21 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_22"))
            {
                result.Add("ADD COLUMN ep_backup_order_22 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_23"))
            {
                result.Add("ADD COLUMN ep_backup_order_23 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_24"))
            {
                result.Add("ADD COLUMN ep_backup_order_24 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_25"))
            {
                result.Add("ADD COLUMN ep_backup_order_25 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_26"))
            {
                result.Add("ADD COLUMN ep_backup_order_26 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_27"))
            {
                result.Add("ADD COLUMN ep_backup_order_27 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_28"))
            {
                result.Add("ADD COLUMN ep_backup_order_28 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_29"))
            {
                result.Add("ADD COLUMN ep_backup_order_29 DECIMAL DEFAULT(0)");
            }
            // Example: a table that already has _1 through _30 gets eight texts, for _31 through
            // _38.
            if (!columns.Columns.Contains("ep_backup_order_30"))
            {
                result.Add("ADD COLUMN ep_backup_order_30 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_31"))
            {
                result.Add("ADD COLUMN ep_backup_order_31 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_32"))
            {
                result.Add("ADD COLUMN ep_backup_order_32 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_33"))
            {
                result.Add("ADD COLUMN ep_backup_order_33 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_34"))
            {
                result.Add("ADD COLUMN ep_backup_order_34 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_35"))
            {
                result.Add("ADD COLUMN ep_backup_order_35 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_36"))
            {
                result.Add("ADD COLUMN ep_backup_order_36 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_37"))
            {
                result.Add("ADD COLUMN ep_backup_order_37 DECIMAL DEFAULT(0)");
            }
            if (!columns.Columns.Contains("ep_backup_order_38"))
            {
                result.Add("ADD COLUMN ep_backup_order_38 DECIMAL DEFAULT(0)");
            }
            // The result list is built fresh on every call and holds nothing from earlier runs.
            return result;
        }
        /// <summary>
        /// Same flow as CreateFeedDailyReportTable, but the column texts come from
        /// AddMissFieldsIfNeedMainDailyReport and the copy reads MainDailyReport.
        /// </summary>
        static internal List<string> CreateMainDailyReportTable(DBKey key, string newTableName)
        {
            List<string> sqls = new List<string>();

            List<string> updateTableSqls = AddMissFieldsIfNeedMainDailyReport(key);
            if (updateTableSqls != null && updateTableSqls.Count > 0)
            {
                sqls.AddRange(updateTableSqls);
            }
            // As in the feed version, pri_date is compared with today's local date as yyyyMMdd
            // text, and IF NOT EXISTS leaves an existing target as it is, adding no rows.
            // newTableName is placed into the SQL as is, so it must already be a valid SQLite
            // table name.
            string temp = string.Format(@"
                        CREATE TABLE IF NOT EXISTS {0}
                        AS
                        SELECT * FROM {1}
                        WHERE   pri_date = '{2}'", newTableName, "MainDailyReport", DateTime.Now.ToString("yyyyMMdd"));
            sqls.Add(temp);
            return sqls;
        }
        static private List<string> AddMissFieldsIfNeedMainDailyReport(DBKey key)
        {
            var connection = ManagerConnection.GetSQLiteConnection(key);
            var dbSqliteManager = new DBSqliteManager();

            List<string> result = new List<string>();

            var searchColumnCmd = new ICommand();
            searchColumnCmd.Connection = connection;
            searchColumnCmd.SqlText = "";

            // count starts at 0, so a null scalar leaves it there and takes the branch below.
            long count = 0;
            object value = dbSqliteManager.ExecuteScalar(connection, searchColumnCmd);
            if (value != null)
            {
                // Any non-null value is read through ToString and then Convert.ToInt64, so text
                // that is not an integer throws here.
                count = Convert.ToInt64(value.ToString());
            }
            // !(count > 0) holds for zero and for negatives alike, and either one adds a single
            // entry to the result.
            if (!(count > 0))
            {
                result.Add("");
            }
            // At most one entry comes back from this helper, while the feed helper can return up
            // to 38.
            return result;
        }
    }
}
