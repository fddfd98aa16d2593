/*
 * Business-layer operations on tab backups stored in SQLite. InsertRulesBackupDetails gathers the
 * not-deleted tabs for a set of IDs, with their relations and rules, through
 * mDKTabBackup.GetTempDetail. It writes them to the three detail tables, then writes the main
 * backup row, all between a begin and a commit on the DBKey's connection. DeleteTabRulesBackup
 * removes a backup by uuid from the main table and then from the three detail tables. The other
 * methods only read: one backup by uuid, preview data for IDs or for a folder, and the backup list
 * with the newest first.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;

namespace Pro.BidQH360.Bll.BidData
{
    public class BKTabBackup : BKTabBackupBase
    {
        /// <summary>
        /// 插入
        /// </summary>
        public static bool InsertRulesBackupDetails(DBKey dbKey, MKTabBackup mTabsBackup, List<long> keywordids)
        {
            // The connection and the transaction are opened before the try block, so an exception
            // from either of these two calls reaches the caller instead of producing false.
            DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
            DBSqliteConnection.BeginTransaction(dbConnection);
            try
            {
                // A null model or an empty Backupuuid is turned into an exception so that it goes
                // through the catch below, where the message is logged and false is returned.
                if (mTabsBackup == null || string.IsNullOrEmpty(mTabsBackup.Backupuuid))
                    throw new Exception("【错误】添加备份规则时，备份规则的uuid有误，请检查再试");
                // Selects the tabs to back up: TabID in keywordids AND the IsDelete column equal
                // to 0. For keywordids [5, 9], only tabs 5 and 9 that are not marked deleted are
                // taken. A null keywordids throws at ToArray and ends in the catch.
                List<SqlWhere> sqlWheres = new List<SqlWhere>()
                    {
                        new SqlWhere()
                        {
                            ColumnName = ColumnName.EKTab.TabID.ToString(),
                            Connection = ConnectionSign.AND,
                            Search = SearchSign.IN,
                            Value = keywordids.ToArray(),
                        },
                        new SqlWhere()
                        {
                            ColumnName = ColumnName.EKBidding.IsDelete.ToString(),
                            Connection = ConnectionSign.AND,
                            Search = SearchSign.EQUAL,
                            Value = 0
                        }
                    };

                // The main-row insert command is only built here; SynchroExec runs it last, after
                // the three detail inserts.
                ICommand mainBackup_InsertCommand = mDKTabBackup.GetInsertCommand(dbConnection, mTabsBackup);   // 备份   
                // The returned item carries the Tabs, TabRelations and RulesBackupDetails lists
                // that feed the three detail inserts below.
                TabsBackupItem rbackupData = mDKTabBackup.GetTempDetail(dbKey, mTabsBackup, sqlWheres);     // 备份数据
                // The three detail inserts and the main insert share one transaction. The first
                // failure rolls back everything and returns false.
                if (!BKTabBackupDetail.Insert(dbKey, rbackupData.Tabs)
                    || !BKTabRelationBackupDetail.Insert(dbKey, rbackupData.TabRelations)
                    || !BKTabRuleBackupDetail.Insert(dbKey, rbackupData.RulesBackupDetails)
                    || !mDKTabBackup.SynchroExec(dbConnection, new List<ICommand> { mainBackup_InsertCommand }))
                {
                    DBSqliteConnection.RollBackTransaction(dbConnection);
                    return false;
                }
                // The method returns true only when all inserts succeed. Any exception is rolled
                // back, logged and gives false.
                DBSqliteConnection.CommitTransaction(dbConnection);
                return true;
            }
            catch (Exception ex)
            {
                DBSqliteConnection.RollBackTransaction(dbConnection);
                DBSqliteLog.BLL.Print.Error("BKTabBackup-InsertRulesBackupDetails", ex);
                return false;
            }
        }

        /// <summary>
        /// 根据backupuuid里面包括的信息
        /// </summary>
        public static bool DeleteTabRulesBackup(DBKey dbKey, string backupuuid)
        {
            // As in the insert, the connection and the transaction are opened outside the try, so
            // their exceptions escape to the caller.
            DbConnection sqliteConn = ManagerConnection.GetSQLiteConnection(dbKey);
            DBSqliteConnection.BeginTransaction(sqliteConn);
            try
            {
                bool issuc = true;
                // A null or empty uuid throws inside the try, so it is logged, rolled back and
                // reported as false.
                if (string.IsNullOrEmpty(backupuuid))
                    throw new Exception("【错误】备份模板时，模板uuid参数有误!");

                // One filter, Backupuuid equal to the given value, is reused for all four deletes,
                // so every table is matched on the column name produced by EKTabBackup.Backupuuid.
                List<SqlWhere> sqlWhere = new List<SqlWhere>()
                    {
                        new SqlWhere()
                        {
                            ColumnName = ColumnName.EKTabBackup.Backupuuid.ToString(),
                            Connection = ConnectionSign.AND,
                            Search = SearchSign.EQUAL,
                            Value = backupuuid
                        }
                    };
                // The deletes run on the main table first, then on tab details, relations and
                // rules. Any false result rolls back the whole set and returns false, so a partly
                // deleted backup is not committed.
                issuc = Delete(dbKey, sqlWhere);
                if (!issuc)
                {
                    DBSqliteConnection.RollBackTransaction(sqliteConn);
                    return issuc;
                }
                issuc = BKTabBackupDetail.Delete(dbKey, sqlWhere);
                if (!issuc)
                {
                    DBSqliteConnection.RollBackTransaction(sqliteConn);
                    return issuc;
                }
                // 删除规则关系
                issuc = BKTabRelationBackupDetail.Delete(dbKey, sqlWhere);
                if (!issuc)
                {
                    DBSqliteConnection.RollBackTransaction(sqliteConn);
                    return issuc;
                }
                // 删除规则备份
                issuc = BKTabRuleBackupDetail.Delete(dbKey, sqlWhere);
                if (!issuc)
                {
                    DBSqliteConnection.RollBackTransaction(sqliteConn);
                    return issuc;
                }
                DBSqliteConnection.CommitTransaction(sqliteConn);
                return issuc;
            }
            catch (Exception ex)
            {
                DBSqliteConnection.RollBackTransaction(sqliteConn);
                DBSqliteLog.BLL.Print.Error("BKTabBackup-DeleteRulesBackup", ex);
                return false;
            }
        }

        /// <summary>
        /// 根据backupuuid获取一个备份模板
        /// </summary>
        public static MKTabBackup GetRulesBackup(DBKey dbKey, string backupuuid)
        {
            // Looks up by uuid. If several rows match, the first in the returned order wins. A
            // null or empty result gives null.
            List<MKTabBackup> lst = GetList(dbKey, new List<SqlWhere>()
                {
                    new SqlWhere(){
                        ColumnName = ColumnName.EKRulesBackup.Backupuuid.ToString(),
                        Search = SearchSign.EQUAL,
                        Value = backupuuid
                    }
                });
            return lst != null && lst.Count > 0 ? lst[0] : null;
        }

        /// <summary>
        /// 获取临时备份的数据源
        /// </summary>
        public static TabsBackupItem GetTempBackupDetails(DBKey dbKey, MKTabBackup mBackupRule, List<long> keywordids)
        {
            // Uses the same selection as InsertRulesBackupDetails (the listed IDs, with IsDelete
            // equal to 0). The gathered data is returned without any write or transaction, so
            // callers can inspect what a backup would contain.
            List<SqlWhere> sqlWhere = new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName = ColumnName.EKTab.TabID.ToString(),
                    Connection = ConnectionSign.AND,
                    Search = SearchSign.IN,
                    Value = keywordids.ToArray(),
                },
                new SqlWhere()
                {
                    ColumnName = ColumnName.EKBidding.IsDelete.ToString(),
                    Connection = ConnectionSign.AND,
                    Search = SearchSign.EQUAL,
                    Value = 0
                }
            };
            return mDKTabBackup.GetTempDetail(dbKey, mBackupRule, sqlWhere);
        }

        /// <summary>
        /// 获取临时备份的数据源
        /// </summary>
        public static TabsBackupItem GetTempBackupDetailsByFolderuuid(DBKey dbKey, String folderuuid)
        {
            // Selects by folder rather than by IDs: Folderuuid equal to folderuuid AND Device
            // equal to 0.
            List<SqlWhere> sqlWhere = new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName = ColumnName.EBidKeywordRules.Folderuuid.ToString(),
                    Connection = ConnectionSign.AND,
                    Search = SearchSign.EQUAL,
                    Value = folderuuid,
                },
                new SqlWhere()
                {
                    ColumnName = ColumnName.EBidKeywordRules.Device.ToString(),
                    Connection = ConnectionSign.AND,
                    Search = SearchSign.EQUAL,
                    Value = 0
                }
            };
            // GetTempDetail needs a backup model, so a new one is made that carries the folder
            // uuid as its Backupuuid and sets nothing else.
            MKTabBackup bckModel = new MKTabBackup() { Backupuuid = folderuuid };
            return mDKTabBackup.GetTempDetail(dbKey, bckModel, sqlWhere);
        }

        /// <summary>
        /// 获取备份列表
        /// </summary>
		public static ObservableCollection<MKTabBackup> GetOBCollection(DBKey dbKey)
		{
			// Applies no filter and sorts newest first by the CreateTime column. Only BackupName,
			// Backupuuid, Pinyin and CreateTime are read from the table.
			List<MKTabBackup> lst = GetList(dbKey, null, new List<SqlSort>()
                {
                    new SqlSort(){
                        ColumnName = ColumnName.EKRulesBackup.CreateTime.ToString(),
                        Order = Order.DESC
                    }
                }, null, null, new ColumnName.EKTabBackup[] 
                    { 
                        ColumnName.EKTabBackup.BackupName,
                        ColumnName.EKTabBackup.Backupuuid,
                        ColumnName.EKTabBackup.Pinyin,
                        ColumnName.EKTabBackup.CreateTime
                    });
			// Copies the rows into an ObservableCollection and keeps the CreateTime-descending
			// order.
			ObservableCollection<MKTabBackup> oblst = new ObservableCollection<MKTabBackup>();
			foreach (MKTabBackup item in lst)
				oblst.Add(item);
			return oblst;
		}
    }
}
