using System;
using System.Collections.Generic;
using System.Linq;
using Jwsem.sogouapi.Common;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.Common;
using MAccount = Pro.BidSogou.Model.BidData.MAccount;
using EAccount = Pro.BidSogou.Model.BidData.ColumnName.EAccount;

namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// 本地账户表：一个账户库里只有这个账户自己的一行。
    /// </summary>
    public class BAccount : BAccountBase
    {
        /// <summary>
        /// 账户库里的账户行；没有下载过时为 null。
        /// </summary>
        public static MAccount GetList(DBKey dbKey)
        {
            List<MAccount> list = GetList(dbKey, null, null, null, null);
            return list == null ? null : list.FirstOrDefault();
        }

        /// <summary>
        /// 账户结构已下载到本地（账户行已在）。
        /// </summary>
        public static bool IsDownloadAccount(DBKey dbKey)
        {
            return GetList(dbKey) != null;
        }

        /// <summary>
        /// 账户的默认出价地域：账户推广地域里最小的地域码，regions 为账户的全部推广地域。
        /// 账户没有地域或选了全国（1）时，默认出价地域为北京（1000），regions 为全部省份。
        /// </summary>
        public static int GetDefalutRegion(DBKey dbKey, out int[] regions)
        {
            int[] accountRegions = ReadRegions(GetList(dbKey));
            if (accountRegions.Length == 0 || accountRegions.Contains(MyConvert.ToInt(RegionBiddingManager.AllRegionItem.areacode)))
            {
                regions = RegionBiddingManager.GetRegions().ToArray();
                return 1000;
            }
            regions = accountRegions;
            return accountRegions.Min();
        }

        private static int[] ReadRegions(MAccount account)
        {
            if (account == null || string.IsNullOrWhiteSpace(account.Regions)) return new int[0];
            try
            {
                List<int> list = MyJson.Deserialize<List<int>>(account.Regions);
                return list == null ? new int[0] : list.Where(r => r > 0).Distinct().OrderBy(r => r).ToArray();
            }
            catch (Exception)
            {
                return new int[0];
            }
        }
    }
}
