using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Log;
using Pro.Model;
using Pro.Model.Baidu;
using Pro.Model.Common;

namespace Pro.Bll.Baidu
{
    /// <summary>
    /// The Baidu account row of an account's local database (Baidu_Account) and the sizes of what
    /// is stored under it. Lookups give null on a database error; the error is logged.
    /// </summary>
    public class BAccount
    {
        /// <summary>
        /// The account stored in the key's database; null when none is stored (or on error).
        /// </summary>
        public static MAccount GetMAccount(DBKey key)
        {
            try
            {
                return BaiduTables.AccountTable(key).GetList(null, null, 0, 1).FirstOrDefault();
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("读取百度账户失败:" + key, ex);
                return null;
            }
        }

        /// <summary>
        /// The account rows the conditions select, with their registered domain; null on error.
        /// </summary>
        public static List<VAccount> GetList(DBKey key, List<SqlWhere> wheres)
        {
            try
            {
                var accounts = new List<VAccount>();
                BaiduTables.AccountTable(key).GetDataReader(wheres, null, 0, 0, reader =>
                {
                    int regDomain = reader.GetOrdinal("RegDomain");
                    while (reader.Read())
                    {
                        MAccount row = Pro.DalSqlite.Shenma.DShenmaTable<MAccount>.Read(reader);
                        accounts.Add(new VAccount
                        {
                            Accountuuid = row.Accountuuid,
                            AccountName = row.AccountName,
                            Balance = row.Balance,
                            domains = row.domains,
                            ExcludeIps = row.ExcludeIps,
                            ExcludeIpsBackup = row.ExcludeIpsBackup,
                            ExcludeIpsTag = row.ExcludeIpsTag,
                            RegDomain = reader.IsDBNull(regDomain) ? null : Convert.ToString(reader.GetValue(regDomain))
                        });
                    }
                });
                return accounts;
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("读取百度账户列表失败:" + key, ex);
                return null;
            }
        }

        /// <summary>
        /// How many plans, groups, ideas and keywords the key's database holds (the *Start counts
        /// stay 0); null on error.
        /// </summary>
        public static MAccountInfo GetAccountData(DBKey key)
        {
            try
            {
                return new MAccountInfo
                {
                    PlanCount = BaiduTables.CountRows(key, BaiduTables.Plan),
                    GroupCount = BaiduTables.CountRows(key, BaiduTables.Group),
                    IdeaCount = BaiduTables.CountRows(key, BaiduTables.Idea),
                    KeywordCount = BaiduTables.CountRows(key, BaiduTables.KeyWord)
                };
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("读取百度账户数据量失败:" + key, ex);
                return null;
            }
        }

        /// <summary>
        /// Writes the set fields of model to the account rows the conditions select and returns how
        /// many rows changed (-1 on error). A text field is set when it is not null; the excluded
        /// IPs' tag goes with them (it is written whenever ExcludeIps or its backup is). The uuid
        /// and the balance (the platform's figure, stored by the download) are never written here.
        /// </summary>
        public static int Update(DBKey key, MAccount model, List<SqlWhere> wheres)
        {
            if (model == null) return 0;
            try
            {
                var table = BaiduTables.AccountTable(key);
                var columns = new List<KeyValuePair<string, object>>();
                if (model.AccountName != null) columns.Add(new KeyValuePair<string, object>("AccountName", model.AccountName));
                if (model.domains != null) columns.Add(new KeyValuePair<string, object>("domains", model.domains));
                if (model.ExcludeIps != null) columns.Add(new KeyValuePair<string, object>("ExcludeIps", model.ExcludeIps));
                if (model.ExcludeIpsBackup != null) columns.Add(new KeyValuePair<string, object>("ExcludeIpsBackup", model.ExcludeIpsBackup));
                if (model.ExcludeIps != null || model.ExcludeIpsBackup != null) columns.Add(new KeyValuePair<string, object>("ExcludeIpsTag", model.ExcludeIpsTag));
                return BaiduTables.UpdateColumns(table, columns, wheres);
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("更新百度账户失败:" + key, ex);
                return -1;
            }
        }
    }
}
