using System;
using System.Collections.Generic;
using Pro.DalSqlite.Shenma;
using Pro.Log;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.QH360;
using SqlWhere = Pro.Model.SqlWhere;

namespace Pro.Bll.QH360
{
    /// <summary>
    /// The 360 account row of an account's local database (QH360_Account) and the sizes of what is
    /// stored under it (QH360_Plan, QH360_Group, QH360_Idea, QH360_KeyWord). Lookups give null on a
    /// database error; the error is logged.
    /// </summary>
    public static class BAccount
    {
        private const string Account = "QH360_Account";

        private static DShenmaTable<VAccount> Table(DBKey key)
        {
            return new DShenmaTable<VAccount>(key, Account, "Accountuuid", Enum.GetNames(typeof(EAccount)));
        }

        /// <summary>
        /// The account rows the conditions select; null on error.
        /// </summary>
        public static List<VAccount> GetList(DBKey key, List<SqlWhere> wheres)
        {
            try
            {
                return Table(key).GetList(wheres, null);
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("读取360账户列表失败:" + key, ex);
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
                    PlanCount = Pro.Bll.Baidu.BaiduTables.CountRows(key, "QH360_Plan"),
                    GroupCount = Pro.Bll.Baidu.BaiduTables.CountRows(key, "QH360_Group"),
                    IdeaCount = Pro.Bll.Baidu.BaiduTables.CountRows(key, "QH360_Idea"),
                    KeywordCount = Pro.Bll.Baidu.BaiduTables.CountRows(key, "QH360_KeyWord")
                };
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("读取360账户数据量失败:" + key, ex);
                return null;
            }
        }
    }
}
