using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Common;
using Pro.DalSqlite.Shenma;
using Pro.Model;
using Pro.Model.ProConfig;

namespace Pro.Bll.ProConfig
{
    /// <summary>
    /// The configuration rows (MConfig) of the bidders: company urls, excluded urls, second urls
    /// ..., kept in the table Config of the configuration database the key names. A row belongs
    /// to a setting by its Parentuuid.
    /// </summary>
    public static class BConfig
    {
        internal static DShenmaTable<MConfig> Table(DBKey key)
        {
            return new DShenmaTable<MConfig>(key, "Config", "Configuuid", null);
        }

        public static MConfig GetConfig(DBKey key, string configuuid)
        {
            if (string.IsNullOrEmpty(configuuid)) return null;
            return Table(key).GetByKeys(new[] { configuuid }).FirstOrDefault();
        }

        /// <summary>Whether any row of the setting is stored.</summary>
        public static bool GetConfigSetByParentID(DBKey key, string parentuuid)
        {
            return Table(key).Count(new List<SqlWhere> { new SqlWhere { ColumnName = "Parentuuid", Search = SearchSign.Equal, Value = parentuuid } }) > 0;
        }

        /// <summary>The rows of a setting.</summary>
        public static List<MConfig> GetConfigsByParentID(DBKey key, string parentuuid)
        {
            return Table(key).GetList(new List<SqlWhere> { new SqlWhere { ColumnName = "Parentuuid", Search = SearchSign.Equal, Value = parentuuid } }, null);
        }

        /// <summary>Stores a new row (a uuid is made when it has none); -1 on failure.</summary>
        public static int Insert(DBKey key, MConfig config)
        {
            try
            {
                if (string.IsNullOrEmpty(config.Configuuid)) config.Configuuid = MyTools.NewGuid();
                config.CreateTime = config.UpdateTime = DateTime.Now;
                return Table(key).Insert(new[] { config });
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>Writes the row (by its uuid); -1 on failure.</summary>
        public static int Update(DBKey key, MConfig config, List<SqlWhere> wheres = null)
        {
            try
            {
                config.UpdateTime = DateTime.Now;
                if (GetConfig(key, config.Configuuid) == null) return Insert(key, config);
                return Table(key).Update(new[] { config });
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public static int Delete(DBKey key, string configuuid)
        {
            return Table(key).DeleteByKeys(new[] { configuuid });
        }
    }

    /// <summary>
    /// The detail rows of the configuration: the accounts added for bidding (each with its
    /// sign-in; ItemType 1 = speed-up enabled).
    /// </summary>
    public static class BConfigDetails
    {
        /// <summary>A stored detail row: the account's sign-in as JSON.</summary>
        public class MConfigDetailRow
        {
            public string Itemuuid { get; set; }
            public int ItemType { get; set; }
            public string ItemValue { get; set; }
            public DateTime CreateTime { get; set; }
        }

        private static DShenmaTable<MConfigDetailRow> Table(DBKey key)
        {
            return new DShenmaTable<MConfigDetailRow>(key, "ConfigDetails", "Itemuuid", null);
        }

        public static List<MBAccountAddItem> GetBidingAcountAddList(DBKey key)
        {
            return Table(key).GetList(null, null).Select(r => new MBAccountAddItem
            {
                Itemuuid = r.Itemuuid,
                ItemType = r.ItemType,
                AcountItem = MyJson.Deserialize<MBAcountAddOfJeson>(r.ItemValue)
            }).ToList();
        }

        /// <summary>Adds an account (enabled), or replaces the stored sign-in of the same account.</summary>
        public static MConfigDetails AddBidingAcount(DBKey key, MBAcountAddOfJeson account)
        {
            MBAccountAddItem held = GetBidingAcountAddList(key).FirstOrDefault(i => i.AcountItem != null && i.AcountItem.AccountID == account.AccountID);
            MConfigDetailRow row = new MConfigDetailRow
            {
                Itemuuid = held == null ? MyTools.NewGuid() : held.Itemuuid,
                ItemType = held == null ? 1 : held.ItemType,
                ItemValue = MyJson.SerializeObject(account),
                CreateTime = DateTime.Now
            };
            Table(key).Insert(new[] { row });
            return new MConfigDetails { Itemuuid = row.Itemuuid };
        }

        public static void SetAddBidEnable(DBKey key, string itemuuid, bool enabled)
        {
            Table(key).UpdateColumn("ItemType", enabled ? 1 : 0, new List<SqlWhere> { new SqlWhere { ColumnName = "Itemuuid", Search = SearchSign.Equal, Value = itemuuid } });
        }

        public static int DeleteConfigDetails(DBKey key, string itemuuid)
        {
            return Table(key).DeleteByKeys(new[] { itemuuid });
        }
    }
}
