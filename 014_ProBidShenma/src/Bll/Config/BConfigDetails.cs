using System;
using System.Collections.Generic;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidShenma.Model.Config;
using Pro.BidShenma.Model.Config.ColumnName;
using Pro.Common;
using MBAccountAddItem = Pro.Model.ProConfig.MBAccountAddItem;
using MBAcountAddOfJeson = Pro.Model.ProConfig.MBAcountAddOfJeson;

namespace Pro.BidShenma.Bll.Config
{
    /// <summary>
    /// 配置项明细（ConfigDetails 表）的业务层：一项配置下的多行，以及极速竞价里加入的账户（每个账户一行，
    /// ItemType 为启停，Description 为账户的 JSON）。
    /// </summary>
    public class BConfigDetails : BConfigDetailsBase
    {
        /// <summary>
        /// 极速竞价账户所属的配置项。
        /// </summary>
        public const string AddedAccountsConfiguuid = "BidShenmaSpeedAccounts";

        public static List<MConfigDetails> GetConfigs(DBKey key, string configuuid)
        {
            return GetList(key, Where(EConfigDetails.Configuuid, configuuid), null, null, null);
        }

        public static bool DeleteByConfiguuid(DBKey key, string configuuid)
        {
            return Delete(key, Where(EConfigDetails.Configuuid, configuuid));
        }

        public static bool Delete(DBKey key, string itemuuid)
        {
            return Delete(key, Where(EConfigDetails.Itemuuid, itemuuid));
        }

        /// <summary>
        /// 已加入极速竞价的账户；读不出的行略过。
        /// </summary>
        public static List<MBAccountAddItem> GetAddedAccountViews(DBKey key)
        {
            List<MConfigDetails> rows = GetConfigs(key, AddedAccountsConfiguuid);
            if (rows == null) return null;
            List<MBAccountAddItem> list = new List<MBAccountAddItem>();
            foreach (MConfigDetails row in rows)
            {
                MBAcountAddOfJeson account = string.IsNullOrEmpty(row.Description) ? null : MyJson.Deserialize<MBAcountAddOfJeson>(row.Description);
                if (account == null) continue;
                list.Add(new MBAccountAddItem { Itemuuid = row.Itemuuid, ItemType = row.ItemType, AcountItem = account });
            }
            return list;
        }

        /// <summary>
        /// 加入一个极速竞价账户，返回它的明细标识；失败时为空串。
        /// </summary>
        public static string Insert(DBKey key, MBAcountAddOfJeson account, int itemType)
        {
            MConfigDetails row = new MConfigDetails();
            row.Itemuuid = MyTools.NewGuid();
            row.Configuuid = AddedAccountsConfiguuid;
            row.ItemType = itemType;
            row.ItemValue = account.AccountID.ToString();
            row.Description = MyJson.SerializeObject(account);
            row.CreateTime = DateTime.Now;
            row.UpdateTime = DateTime.Now;
            return Insert(key, row) ? row.Itemuuid : string.Empty;
        }

        /// <summary>
        /// 启用（ItemType 0）或停用（1）一个极速竞价账户。
        /// </summary>
        public static bool SetAddBidEnable(DBKey key, string itemuuid, bool isEnabled)
        {
            MConfigDetails row = new MConfigDetails();
            row.ItemType = isEnabled ? 0 : 1;
            row.UpdateTime = DateTime.Now;
            return Update(key, row, Where(EConfigDetails.Itemuuid, itemuuid));
        }

        public static bool SetAccountInfo(DBKey key, string itemuuid, MBAcountAddOfJeson account)
        {
            MConfigDetails row = new MConfigDetails();
            row.ItemValue = account.AccountID.ToString();
            row.Description = MyJson.SerializeObject(account);
            row.UpdateTime = DateTime.Now;
            return Update(key, row, Where(EConfigDetails.Itemuuid, itemuuid));
        }

        private static List<SqlWhere> Where(EConfigDetails column, string value)
        {
            return new List<SqlWhere> { new SqlWhere { ColumnName = column.ToString(), Search = SearchSign.Equal, Value = value } };
        }
    }
}
