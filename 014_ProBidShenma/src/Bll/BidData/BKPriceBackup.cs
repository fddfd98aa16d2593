using System;
using System.Collections.Generic;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// 关键词出价备份
    /// </summary>
    public class BKPriceBackup : BKPriceBackupBase
    {
        /// <summary>
        /// 账户的全部出价备份, each marked with the account; null when the read fails.
        /// </summary>
        public static List<MKPriceBackup> GetList(DBKey key)
        {
            var list = GetList(key, null, null, null, null);
            if (list != null)
            {
                long accountId = Pro.Common.MyConvert.ToLong(key.Key);
                foreach (var item in list) item.AccountId = accountId;
            }
            return list;
        }

        /// <summary>
        /// 删除一个出价备份和它的明细
        /// </summary>
        public static bool DeletePriceBackup(DBKey key, string backupuuid)
        {
            var wheres = new List<SqlWhere>() { new SqlWhere() { ColumnName = EKPriceBackup.Backupuuid.ToString(), Search = SearchSign.Equal, Value = backupuuid } };
            return BKPriceBackupDetailBase.Delete(key, wheres) && Delete(key, wheres);
        }

        /// <summary>
        /// 关键词当前的出价，作为备份的明细（还未存入）。
        /// </summary>
        public static List<MKPriceBackupDetail> GetTempBackupDetails(DBKey dbKey, MKPriceBackup backup, List<long> keywordIds)
        {
            List<MKPriceBackupDetail> result = new List<MKPriceBackupDetail>();
            if (keywordIds == null || keywordIds.Count == 0) return result;
            List<MBidKeyword> keywords = BBidKeywordBase.GetList(dbKey, new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EBidKeyword.KeywordID.ToString(), Connection = ConnectionSign.And, Search = SearchSign.In, Value = keywordIds.ToArray() }
            }) ?? new List<MBidKeyword>();
            DateTime now = DateTime.Now;
            foreach (MBidKeyword keyword in keywords)
            {
                result.Add(new MKPriceBackupDetail
                {
                    Backupuuid = backup.Backupuuid,
                    KeywordID = keyword.KeywordID,
                    AccountID = keyword.AccountID,
                    PlanID = keyword.PlanID,
                    GroupID = keyword.GroupID,
                    Keyword = keyword.Keyword,
                    PCPrice = keyword.PCPrice,
                    MBPrice = keyword.MobilePrice,
                    PriceRatioType = keyword.PriceRatioType,
                    PriceRatio = keyword.PriceRatio,
                    AccountName = keyword.AccountName,
                    PlanName = keyword.PlanName,
                    GroupName = keyword.GroupName,
                    Pinyin = keyword.Pinyin,
                    CreateTime = now,
                    UpdateTime = now,
                });
            }
            return result;
        }
    }
}
