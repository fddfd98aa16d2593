using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Common;
using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.Common;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// 关键词出价备份: the backups of an account's keyword prices.
    /// </summary>
    public class BKPriceBackup : BKPriceBackupBase
    {
        /// <summary>
        /// All backups of the account the key names.
        /// </summary>
        public static List<MKPriceBackup> GetList(DBKey dbKey)
        {
            return GetList(dbKey, null);
        }

        /// <summary>
        /// The backups matching the conditions, each marked with the key's account.
        /// </summary>
        public static List<MKPriceBackup> GetList(DBKey dbKey, List<SqlWhere> wheres)
        {
            List<MKPriceBackup> list = GetList(dbKey, wheres, null, null, null);
            if (list == null) return null;
            long accountId = dbKey == null ? 0 : MyConvert.ToLong(dbKey.Key);
            foreach (MKPriceBackup item in list) item.AccountId = accountId;
            return list;
        }

        /// <summary>
        /// Deletes the backup and its keyword prices in one batch.
        /// </summary>
        public static bool DeletePriceBackup(DBKey dbKey, string backupuuid)
        {
            try
            {
                if (string.IsNullOrEmpty(backupuuid)) throw new Exception("Backupuuid is null at DeletePriceBackup");
                List<SqlWhere> where = new List<SqlWhere>
                {
                    new SqlWhere { ColumnName = EKPriceBackup.Backupuuid.ToString(), Connection = ConnectionSign.And, Search = SearchSign.Equal, Value = backupuuid }
                };
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDKPriceBackup.GetDeleteCommand(connection, where);
                ICommand details = new DKPriceBackupDetail().GetDeleteCommand(connection, where);
                return mDKPriceBackup.SynchroExec(connection, new List<ICommand> { command, details });
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(nameof(DeletePriceBackup), ex);
                return false;
            }
        }

        /// <summary>
        /// The current prices of the keywords, as detail rows of the backup (not yet stored).
        /// </summary>
        public static List<MKPriceBackupDetail> GetTempBackupDetails(DBKey dbKey, MKPriceBackup backup, List<long> keywordIds)
        {
            List<MKPriceBackupDetail> result = new List<MKPriceBackupDetail>();
            if (keywordIds == null || keywordIds.Count == 0) return result;
            List<MBidKeyword> keywords = BBidKeywordBase.GetList(dbKey, new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EBidKeyword.KeywordID.ToString(), Connection = ConnectionSign.And, Search = SearchSign.In, Value = keywordIds.ToArray() }
            }, null, null, null) ?? new List<MBidKeyword>();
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
