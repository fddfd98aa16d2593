/*
 * Creates and removes price backups, each made of a header row in the backup table and detail rows
 * tied to the same Backupuuid. Both methods build two commands on one SQLite connection, header
 * first, and pass them together to SynchroExec, whose result is returned. Any exception is logged
 * with message 10059 and returns false.
 */
using Pro.Bidding.SQLite;
using Pro.BidSogou.Common;
using Pro.BidSogou.Dal.BidData;
using Pro.BidSogou.Model.BidData;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using System;
using System.Collections.Generic;
using System.Linq;
using ColumnName = Pro.BidSogou.Model.BidData.ColumnName;

namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// KPriceBackup写入数据库方法，可以被View层调用
    /// </summary> 
    public class BKPriceBackup : BKPriceBackupBase
    {
        /// <summary>
        /// 插入出价备份主表和详情
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mBackupPrice"></param>
        /// <param name="keywordids"></param>
        /// <returns></returns>
        public static bool InsertPriceBackupDetails(DBKey dbKey, MKPriceBackup mBackupPrice, List<long> keywordids)
        {
            try
            {
                // A missing model or empty Backupuuid is thrown and caught below, so the caller
                // only sees false.
                if (mBackupPrice == null || string.IsNullOrEmpty(mBackupPrice.Backupuuid))
                    throw new Exception("Backupuuid is null  at  InsertPriceBackupDetails");

                // The IN condition on KeywordID selects which keywords get detail rows for this
                // backup; a null keywordids throws here and also ends in false.
                List<SqlWhere> Where = new List<SqlWhere>() { new SqlWhere() {
                ColumnName = ColumnName.EKPriceBackupDetail.KeywordID.ToString(), Connection = ConnectionSign.AndAlso, Search =   SearchSign.In, Value= keywordids.ToArray() } };

                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var command = mDKPriceBackup.GetInsertCommand(connection, mBackupPrice);
                var command1 = mDKPriceBackup.GetInsertCommandDetails(connection, mBackupPrice, Where);
                return mDKPriceBackup.SynchroExec(connection, new List<ICommand>() { command, command1 });
            }
            catch (Exception exp)
            {
                DBSqliteLog.BLL.Print.Error(Bidding.Enum.BidMessageHelper.FormatMessage(10059), exp);
                return false;
            }
        }

        /// <summary>
        /// 删除出价备份主表和详情
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="backupuuid"></param>
        /// <returns></returns>
        public static bool DeletePriceBackup(DBKey dbKey, string backupuuid)
        {
            try
            {
                if (string.IsNullOrEmpty(backupuuid))
                    throw new Exception("Backupuuid is null  at  InsertPriceBackupDetails");

                // One condition on the detail table's Backupuuid column is reused for both
                // deletes; the header delete goes through the shared mDKPriceBackup, while the
                // detail delete is built by a new DKPriceBackupDetail instance.
                List<SqlWhere> Where = new List<SqlWhere>() { new SqlWhere() {
                ColumnName = ColumnName.EKPriceBackupDetail.Backupuuid.ToString(), Connection = ConnectionSign.AndAlso, Search = SearchSign.Equal, Value =backupuuid } };

                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var command = mDKPriceBackup.GetDeleteCommand(connection, Where);

                DKPriceBackupDetail dkpbD = new DKPriceBackupDetail();
                var command1 = dkpbD.GetDeleteCommand(connection, Where);
                return mDKPriceBackup.SynchroExec(connection, new List<ICommand>() { command, command1 });
            }
            catch (Exception exp)
            {
                DBSqliteLog.BLL.Print.Error(Bidding.Enum.BidMessageHelper.FormatMessage(10059), exp);
                return false;
            }
        }
    }
}
