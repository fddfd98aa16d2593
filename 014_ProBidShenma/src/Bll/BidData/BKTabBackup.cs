/*
 * Snapshots the tag rules of keywords under a backup uuid and reads or removes such snapshots.
 * Insertion resolves the keywords' tag relations and tag ids from the live tables, then hands four
 * insert commands (tags, relations, rule rows, header) to SynchroExec on one connection. Deletion
 * clears rows with the uuid from the header table and three detail tables inside a transaction.
 * The other methods read one header, the header list, or an unsaved preview built from keyword ids
 * or a folder uuid.
 */
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.BidShenma.Model.BidData;
using Pro.Bidding.SQLite;
using Pro.BidShenma.AccountManager.Backup;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Runtime.CompilerServices;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Bll.BidData
{
    public class BKTabBackup : BKTabBackupBase
    {

        /// <summary>
        /// 插入数据，调用的时候请用事务，里面有启用事务
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool InsertRulesBackupDetails(DBKey dbKey, MKTabBackup mTabsBackup, List<long> keywordids)
        {
            // Any exception, including the argument check below, a null keywordids list or a
            // failure while building commands, is logged and returned as false.
            try
            {
                // A header without a uuid cannot be tied to its detail rows, so it is rejected
                // before anything is read.
                if (mTabsBackup == null || string.IsNullOrEmpty(mTabsBackup.Backupuuid))
                {
                    throw new Exception($"参数出错{mTabsBackup}|{keywordids}");
                }


                // Selects rule rows whose PID is one of the keyword ids and whose Device is 0 or
                // more; GetTempBackupDetails builds the same filter, so a preview covers the same
                // rows as a saved backup.
                List<SqlWhere> wheres = new List<SqlWhere>()
            {
                new SqlWhere(){ColumnName="PID",Connection= ConnectionSign.AND,Search=SearchSign.IN,Value= keywordids.ToArray()},
                new SqlWhere(){ColumnName="Device",Connection= ConnectionSign.AND,Search=SearchSign.MoreThanOrEqual,Value= 0}
            };
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);



                // The header command is created first but placed last in the list, after the three
                // detail copies.
                ICommand cmdTabBackup = mDKTabBackup.GetInsertCommand(conn, mTabsBackup);

                // The keywords' tag groups, the groups' rows and their tags are copied from the live
                // tables under the backup's uuid (INSERT ... SELECT), together with the header.
                List<long> relationIds = BBidKeywordRules.GetHaveTabsRulesTabs(dbKey, keywordids);
                // For example, relation ids [7, 9] limit the relation copy to TabRelationID 7 and
                // 9 and the tag copy to the tag ids BTabRelation returns for them; the SynchroExec
                // result is returned unchanged.
                return mDKTabBackup.SynchroExec(conn, new List<ICommand>()
                {
                    mDKTabBackup.GetInsertBackupTabsCommands(conn, mTabsBackup, new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.ETabs.TabID.ToString(), Search = SearchSign.IN, Value = BTabRelation.GetTabIdsByTabRelations(dbKey, relationIds).ToArray() } }),
                    mDKTabBackup.GetInsertTabRelsCommands(conn, mTabsBackup, new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.ETabRelation.TabRelationID.ToString(), Search = SearchSign.IN, Value = relationIds.ToArray() } }),
                    mDKTabBackup.GetInsertTabRuleCommandDetails(conn, mTabsBackup, wheres),
                    cmdTabBackup
                });

            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error($"{nameof(InsertRulesBackupDetails)}", ex);
                return false;
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DeleteTabRulesBackup(DBKey dbKey, string backupuuid)
        {
            // The transaction is begun before the try block, so the catch can roll it back even
            // when the uuid check throws.
            DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
            DBSqliteConnection.BeginTransaction(conn);
            try
            {
                bool bl = true;


                if (string.IsNullOrEmpty(backupuuid))
                {
                    throw new Exception($"参数出错");
                }
                // One filter serves all four tables, so each must store the uuid under the column
                // name taken from EKRulesBackup.Backupuuid.
                List<SqlWhere> wheres = new List<SqlWhere>()
                {
                    new SqlWhere(){ColumnName=ColumnName.EKRulesBackup.Backupuuid.ToString(),Connection= ConnectionSign.AND,Search=SearchSign.Equal,Value= backupuuid}
                };
                // The first delete that returns false rolls back and returns false at once, so
                // later tables are not touched.
                bl = BKTabBackup.Delete(dbKey, wheres);
                if (!bl)
                {
                    DBSqliteConnection.RollBackTransaction(conn);
                    return bl;
                }
                bl = BKTabBackupDetail.Delete(dbKey, wheres);
                if (!bl)
                {
                    DBSqliteConnection.RollBackTransaction(conn);
                    return bl;
                }
                bl = BKTabRelationBackupDetail.Delete(dbKey, wheres);
                if (!bl)
                {
                    DBSqliteConnection.RollBackTransaction(conn);
                    return bl;
                }
                bl = BKTabRuleBackupDetail.Delete(dbKey, wheres);
                if (!bl)
                {
                    DBSqliteConnection.RollBackTransaction(conn);
                    return bl;
                }


                DBSqliteConnection.CommitTransaction(conn);
                return bl;
            }
            catch (Exception ex)
            {
                DBSqliteConnection.RollBackTransaction(conn);
                DBSqliteLog.BLL.Print.Error($"{nameof(DeleteTabRulesBackup)}", ex); ;
                return false;
            }
        }


        /// <summary>
        /// Returns the first matching header, or null when the query yields a null or empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MKTabBackup GetRulesBackup(DBKey dbKey, string backupuuid)
        {
            List<MKTabBackup> lsTabBackup = BKTabBackup.GetList(dbKey, new List<SqlWhere>()
            {
                new SqlWhere( ){ ColumnName=ColumnName.EKRulesBackup.Backupuuid.ToString(), Search= SearchSign.Equal,Value=backupuuid}
            }, null);
            if (lsTabBackup != null && lsTabBackup.Count > 0)
                return lsTabBackup[0];
            else
                return null;
        }


        /// <summary>
        /// Nothing is written here; keywordids must not be null, since ToArray is called on it
        /// without a try block.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TabsBackupItem GetTempBackupDetails(DBKey dbKey, MKTabBackup mBackupRule, List<long> keywordids)
        {

            List<SqlWhere> wheres = new List<SqlWhere>()
            {
                new SqlWhere(){ColumnName="PID",Connection= ConnectionSign.AND,Search=SearchSign.IN,Value= keywordids.ToArray()},
                new SqlWhere(){ColumnName="Device",Connection= ConnectionSign.AND,Search=SearchSign.MoreThanOrEqual,Value= 0}
            };
            return mDKTabBackup.GetTempDetail(dbKey, mBackupRule, wheres);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TabsBackupItem GetTempBackupDetailsByFolderuuid(DBKey dbKey, string folderuuid)
        {

            List<SqlWhere> wheres = new List<SqlWhere>()
            {
                new SqlWhere(){ColumnName=ColumnName.EBidKeywordRules.Folderuuid.ToString(),Connection= ConnectionSign.AND,Search=SearchSign.Equal,Value= folderuuid},
                new SqlWhere(){ColumnName=ColumnName.EBidKeywordRules.Device.ToString(),Connection= ConnectionSign.AND,Search=SearchSign.MoreThanOrEqual,Value= 0}
            };
            DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);

            // GetTempDetail takes a header, so one is made here that carries the folder uuid as
            // its Backupuuid; it is not stored.
            MKTabBackup mTabsBackup = new MKTabBackup() { Backupuuid = folderuuid };
            return mDKTabBackup.GetTempDetail(dbKey, mTabsBackup, wheres);

        }


        /// <summary>
        /// 获取备份的列表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ObservableCollection<MKTabBackup> GetOBCollection(DBKey dbKey)
        {
            // No filter, newest CreateTime first, and only name, uuid, pinyin and creation time
            // are requested, which suits a list but not a full backup.
            List<MKTabBackup> rulesBackup = BKTabBackup.GetList(dbKey, null, new List<SqlSort>()
            {
                new SqlSort(){ColumnName=ColumnName.EKRulesBackup.CreateTime.ToString(),Order=Pro.BidSqlite.Order.DESC}
            }, null, null, ColumnName.EKTabBackup.BackupName, ColumnName.EKTabBackup.Backupuuid, ColumnName.EKTabBackup.Pinyin, ColumnName.EKTabBackup.CreateTime);
            ObservableCollection<MKTabBackup> ob = new ObservableCollection<MKTabBackup>();
            foreach (var item in rulesBackup)
                ob.Add(item);
            return ob;
        }
    }
}
