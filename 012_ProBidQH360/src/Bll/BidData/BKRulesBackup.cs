/*
 * Saves, reads and deletes backups of keyword bidding rules in the SQLite database chosen by
 * dbKey, as one header record plus one detail row per keyword. Insertion builds a header insert
 * and a detail insert for each selected keyword's current rule, and runs them as one batch through
 * the shared mDKRulesBackup object. A second step then writes serialized time-interval rules into
 * the detail rows of keywords bidding by time interval. The read methods fill TimeIntervalRules
 * the same way, returning a list or streaming each row to a callback. Deletion removes header and
 * details by backup id in one batch.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Pro.BidQH360.Model.BidData;
using Pro.Bidding.SQLite;
using Pro.Bidding.Enum;
using Pro.Common;
using System.Runtime.CompilerServices;
using EDeviceType = Pro.Bidding.Enum.BidEnum.EDeviceType;
using EBiddingWays = Pro.Bidding.Enum.BidEnum.EBiddingWays;
using EBiddingPause = Pro.Bidding.Enum.BidEnum.EBiddingPause;
using EFixedBidType = Pro.Bidding.Enum.BidEnum.EFixedBidType;
using ERegionType = Pro.Bidding.Enum.BidEnum.ERegionType;
using EPriority = Pro.Bidding.Enum.BidEnum.EPriority;
using EBiddingRulesStrategy = Pro.Bidding.Enum.BidEnum.EBiddingRulesStrategy;
using EBiddingRulesType = Pro.Bidding.Enum.BidEnum.EBiddingRulesType;

namespace Pro.BidQH360.Bll.BidData
{
   /// <summary>
   /// Every method is static and takes a DBKey, which picks the SQLite connection the method works
   /// on.
   /// </summary>
   public class BKRulesBackup : BKRulesBackupBase
    {
        /// <summary>
        /// Returns true only if the header-plus-details batch succeeds and every later
        /// time-interval update succeeds. Any exception inside, including the ones it throws
        /// itself, is logged and turned into false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool InsertRulesBackupDetails(DBKey dbKey, MKRulesBackup mRulesBackup, List<long> keywordids)
        {
            try
            {
                // The header must already carry a Backupuuid, because the detail rows and later
                // updates are keyed on it. This throw lands in the catch below, so callers see
                // false and a log entry, not an exception.
                if (mRulesBackup == null || string.IsNullOrEmpty(mRulesBackup.Backupuuid))
                    throw new Exception("请先插入推广方案计划备份");
                // The filter selects rules whose keyword is in keywordids and whose Device is not
                // EDeviceType.None. A null keywordids makes ToArray throw, which also ends as
                // false.
                List<Pro.BidSqlite.SqlWhere> wheres = new List<Pro.BidSqlite.SqlWhere>() {
                   new Pro.BidSqlite.SqlWhere()
                   {
                       ColumnName = "KeywordID",
                       Connection =   Pro.BidSqlite.ConnectionSign.And,
                       Search = Pro.BidSqlite.SearchSign.In,
                       Value = keywordids.ToArray(),
                   },
                    new Pro.BidSqlite.SqlWhere()
                   {
                       ColumnName = "Device",
                       Connection =   Pro.BidSqlite.ConnectionSign.And,
                       Search = Pro.BidSqlite.SearchSign.NotEqual,
                       Value = EDeviceType.None,
                   }
                };
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // The header command goes first in the batch, so it executes ahead of every detail
                // insert.
                var command1 = mDKRulesBackup.GetInsertCommand(connection, mRulesBackup);  //插入备份
                // Each selected keyword's current rule becomes a detail row under the backup's id
                // and times.
                var detail = new Pro.BidQH360.Dal.BidData.DKRulesBackupDetail();
                // Select is lazy: the lambda runs only when ToList enumerates the concatenation
                // below. Copying the header's CreateTime and UpdateTime gives every detail row the
                // same timestamps as its backup.
                var command2 = mDKRulesBackup.GetTempDetail(connection, mRulesBackup, wheres).Select(item =>
                {
                    item.CreateTime = mRulesBackup.CreateTime;
                    item.UpdateTime = mRulesBackup.UpdateTime;
                    return detail.GetInsertCommand(connection, item);
                });  //插入备份关键词
                // Header and detail inserts go to SynchroExec as one command list. If it reports
                // failure, no time-interval rules are written.
                bool result = mDKRulesBackup.SynchroExec(connection, new List<Pro.BidSqlite.ICommand>() { command1 }.Concat(command2).ToList());
                if (!result)
                    return false;
                
                //其他附加功能
                // 分时段投放
                var backupDKRulesDetails = BKRulesBackupDetailBase.GetList(dbKey, new List<Pro.BidSqlite.SqlWhere>() { new Pro.BidSqlite.SqlWhere() { ColumnName = ColumnName.EKRulesBackupDetail.Backupuuid.ToString(), Search = Pro.BidSqlite.SearchSign.Equal, Value = mRulesBackup.Backupuuid ,Connection =   Pro.BidSqlite.ConnectionSign.And  },
                new Pro.BidSqlite.SqlWhere() { Connection =   Pro.BidSqlite.ConnectionSign.And, ColumnName = ColumnName.EKRulesBackupDetail.Ways.ToString(), Search = Pro.BidSqlite.SearchSign.Equal, Value = (int)(EBiddingWays.TimeInterval) } }, columns: new[] { ColumnName.EKRulesBackupDetail.Backupuuid, ColumnName.EKRulesBackupDetail.KeywordID });
                // The detail rows just written are re-read with only two columns, filtered by this
                // backup id and Ways equal to TimeInterval. If none exist, the backup is already
                // complete.
                if (backupDKRulesDetails.Count <= 0)
                    return true;
                // Collect the keyword ids so their interval rules can be fetched with one
                // dictionary lookup, keyed by keyword id.
                var keyws = new List<long>();
                foreach (var item in backupDKRulesDetails) keyws.Add(item.KeywordID);
                var bidTimeIntervalItemseys = BBidTimeIntervalRules.GetDicTimeIntervalItemsByKwIds(dbKey, keyws);
                // Keywords that have no interval items leave the detail rows without
                // TimeIntervalRules, and the method still succeeds.
                if (bidTimeIntervalItemseys.Count <= 0)
                    return true;
                // Each dictionary entry becomes a JSON string stored on the detail row matching
                // both backup id and keyword id.
                foreach (var kv in bidTimeIntervalItemseys)
                {
                    // The first failed update returns false at once. The batch already executed
                    // and earlier updates are not undone here.
                    if (!BKRulesBackupDetailBase.Update(dbKey, new MKRulesBackupDetail() { TimeIntervalRules = MyJson.SerializeObject(kv.Value) }, new List<Pro.BidSqlite.SqlWhere>()
                        {
                                 new Pro.BidSqlite.SqlWhere() { ColumnName = ColumnName.EKRulesBackupDetail.Backupuuid.ToString(), Search = Pro.BidSqlite.SearchSign.Equal, Connection =   Pro.BidSqlite.ConnectionSign.And, Value = mRulesBackup.Backupuuid },
                                 new Pro.BidSqlite.SqlWhere() { ColumnName = ColumnName.EKRulesBackupDetail.KeywordID.ToString(), Search = Pro.BidSqlite.SearchSign.Equal, Connection =   Pro.BidSqlite.ConnectionSign.And, Value = kv.Key} })) return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Logs and reports failure for anything thrown from the guard onward, including
                // connection and command building.
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("插入备份失败", ex);
                return false;
            }
        }

        /// <summary>
        /// 删除备份
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="backupuuid"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DeleteRulesBackup(DBKey dbKey, string backupuuid)
        {
            // Failures from the guard, the connection or the batch are logged and reported as
            // false.
            try
            {
                // An empty id is rejected before any command is built, so a blank filter never
                // reaches the delete statements.
                if (string.IsNullOrEmpty(backupuuid))
                    throw new Exception("请先更新推广方案额外计划备份");
                // This one filter list is reused for both the header delete and the detail delete.
                // The column name it yields must therefore exist in both tables.
                List<Pro.BidSqlite.SqlWhere> wheres = new List<Pro.BidSqlite.SqlWhere>() {
                   new Pro.BidSqlite.SqlWhere()
                   {
                       ColumnName = ColumnName.EKPriceBackupDetail.Backupuuid.ToString(),
                       Connection =   Pro.BidSqlite.ConnectionSign.And,
                       Search = Pro.BidSqlite.SearchSign.Equal,
                       Value = backupuuid,
                   },
                };
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);

                //备份
                var command1 = mDKRulesBackup.GetDeleteCommand(connection, wheres);

                // The detail rows are deleted through the DKRulesBackupDetail data object with the
                // same Backupuuid filter.
                var command = new Pro.BidQH360.Dal.BidData.DKRulesBackupDetail() ;
                var command2 = command.GetDeleteCommand(connection, wheres);
                // Both deletes run together through SynchroExec, and its result is returned
                // unchanged.
                return mDKRulesBackup.SynchroExec(connection, new List<Pro.BidSqlite.ICommand>() { command1, command2 });
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("删除备份失败", ex);
                return false;
            }
        }

        /// <summary>
        /// Returns the first header row whose Backupuuid equals backupuuid, or null if none match.
        /// There is no try block, so database exceptions reach the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MKRulesBackup GetRulesBackup(DBKey dbKey, string backupuuid)
        {
            // A null list from GetList is treated like an empty one.
            var lst = BKRulesBackupBase.GetList(dbKey, new List<Pro.BidSqlite.SqlWhere>()
            {
                new Pro.BidSqlite.SqlWhere(){ColumnName=ColumnName.EKRulesBackup.Backupuuid.ToString(),Search=Pro.BidSqlite.SearchSign.Equal,Value=backupuuid }
            });
            if (lst != null && lst.Count > 0)
                return lst[0];
            return null;
        }

        /// <summary>
        /// 获取备份
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mBackupRule">备份</param>
        /// <param name="keywordids">关键词的ID</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MKRulesBackupDetail> GetTempBackupDetails(DBKey dbKey, MKRulesBackup mBackupRule, List<long> keywordids)
        {
            // The Device filter compares against -1 directly, not against an enum member.
            List<Pro.BidSqlite.SqlWhere> wheres = new List<Pro.BidSqlite.SqlWhere>() {
                   new Pro.BidSqlite.SqlWhere()
                   {
                       ColumnName = "KeywordID",
                       Connection =   Pro.BidSqlite.ConnectionSign.And,
                       Search = Pro.BidSqlite.SearchSign.In,
                       Value = keywordids.ToArray(),
                   },
                     new Pro.BidSqlite.SqlWhere()
                   {
                       ColumnName = "Device",
                       Connection =   Pro.BidSqlite.ConnectionSign.And,
                       Search = Pro.BidSqlite.SearchSign.NotEqual,
                       Value = -1,
                   }
                };
            var connection = ManagerConnection.GetSQLiteConnection(dbKey);
            // rs is a materialized List, and the loop below modifies its own elements. That is why
            // returning rs carries the TimeIntervalRules values.
            var rs = mDKRulesBackup.GetTempDetail(connection, mBackupRule, wheres);
            // 分时段投放
            var backupDKRulesDetails = new List<MKRulesBackupDetail>();
            var keyws = new List<long>();
            // Only rows bidding by time interval need interval rules. Their keyword ids are
            // gathered so that a single lookup serves all of them.
            foreach (var item in rs) 
            {
                if (item.Ways ==EBiddingWays.TimeInterval) 
                {
                    backupDKRulesDetails.Add(item);
                    keyws.Add(item.KeywordID);
                }
            } //提取分时段的关键词
            // With no time-interval rows, the rules lookup is skipped entirely.
            if (backupDKRulesDetails.Count <= 0)
                return rs;
            var bidTimeIntervalItemseys = BBidTimeIntervalRules.GetDicTimeIntervalItemsByKwIds(dbKey, keyws);
            // Example: rows for keywords 11 (TimeInterval), 12 (other) and 13 (TimeInterval) give
            // keyws [11, 13]. If the dictionary holds only 11, row 11 gets JSON and row 13 keeps
            // its TimeIntervalRules as read.
            foreach (var item in backupDKRulesDetails)
            {
                if (bidTimeIntervalItemseys.ContainsKey(item.KeywordID))
                    item.TimeIntervalRules = MyJson.SerializeObject(bidTimeIntervalItemseys[item.KeywordID]);
            }
            return rs;
        }

        /// <summary>
        /// 获取所有生效规则最近一次的状态
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="folderuuid"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MKRulesBackupDetail> GetTempBackupDetailsByFolderuuid1(DBKey dbKey, string folderuuid)
        {
            List<Pro.BidSqlite.SqlWhere> wheres = new List<Pro.BidSqlite.SqlWhere>() {
                   new Pro.BidSqlite.SqlWhere()
                   {
                       ColumnName =  ColumnName.EBidKeywordRules.Folderuuid.ToString(),
                       Connection =   Pro.BidSqlite.ConnectionSign.And,
                       Search = Pro.BidSqlite.SearchSign.Equal,
                       Value = folderuuid,
                   },
                     new Pro.BidSqlite.SqlWhere()
                   {
                      ColumnName = ColumnName.EBidKeywordRules.Device.ToString(),
                       Connection =   Pro.BidSqlite.ConnectionSign.And,
                       Search = Pro.BidSqlite.SearchSign.NotEqual,
                       Value = -1,
                   }
                };
            var connection = ManagerConnection.GetSQLiteConnection(dbKey);
            // Only Backupuuid is set on this header object, so GetTempDetail has nothing else of a
            // real backup to draw on.
            MKRulesBackup rulesBackup = new MKRulesBackup() { Backupuuid = folderuuid };
            return mDKRulesBackup.GetTempDetail(connection, rulesBackup, wheres);
        }

        /// <summary>
        /// Streams the folder's current rules row by row to modelreader instead of building a list.
        /// It also fills TimeIntervalRules for time-interval rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetTempBackupDetailsByFolderuuid(DBKey dbKey, string folderuuid, Action<MKRulesBackupDetail> modelreader)
        {
            // A null callback returns before any connection or query is made.
            if (modelreader == null)
                return;
            List<Pro.BidSqlite.SqlWhere> wheres = new List<Pro.BidSqlite.SqlWhere>() {
                   new Pro.BidSqlite.SqlWhere()
                   {
                       ColumnName =  ColumnName.EBidKeywordRules.Folderuuid.ToString(),
                       Connection =   Pro.BidSqlite.ConnectionSign.And,
                       Search = Pro.BidSqlite.SearchSign.Equal,
                       Value = folderuuid,
                   },
                     new Pro.BidSqlite.SqlWhere()
                   {
                      ColumnName = ColumnName.EBidKeywordRules.Device.ToString(),
                       Connection =   Pro.BidSqlite.ConnectionSign.And,
                       Search = Pro.BidSqlite.SearchSign.NotEqual,
                       Value = -1,
                   }
                };
            // The filter matches GetTempBackupDetailsByFolderuuid1: same folder, Device not -1.
            var connection = ManagerConnection.GetSQLiteConnection(dbKey);
            MKRulesBackup rulesBackup = new MKRulesBackup() { Backupuuid = folderuuid };
            // m is reassigned for every row, so each callback receives its own object and may keep
            // it.
            MKRulesBackupDetail m = null; //保存结果
            // GetTempRulesCommon only builds the command. GetDataReader executes it and hands the
            // open reader to the lambda.
            var command = mDKRulesBackup.GetTempRulesCommon(connection, rulesBackup, wheres);
            mDKRulesBackup.GetDataReader(connection, command, reader =>
            {
                while (reader.Read())
                {
                    m = new MKRulesBackupDetail();
                    object o = null;
                    // The folder id read from the row is stored as the model's Backupuuid.
                    o = reader["Folderuuid"];
                    if (o != DBNull.Value) m.SetBackupuuid((string)o);
                    // Each direct cast below unboxes, so the reader must return exactly that
                    // runtime type: long for ids, int or double for numbers, and the enum's
                    // underlying type for enums. A mismatch throws out of this method.
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.KeyWordID)];
                    if (o != DBNull.Value) m.SetKeywordID((long)o);
                    o = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Keyword)];
                    if (o != DBNull.Value) m.SetKeyword((string)o);
                    o = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountID)];
                    if (o != DBNull.Value) m.SetAccountID((long)o);
                    o = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountName)];
                    if (o != DBNull.Value) m.SetAccountName((string)o);
                    o = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanID)];
                    if (o != DBNull.Value) m.SetPlanID((long)o);
                    o = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanName)];
                    if (o != DBNull.Value) m.SetPlanName((string)o);
                    o = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupID)];
                    if (o != DBNull.Value) m.SetGroupID((long)o);
                    o = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupName)];
                    if (o != DBNull.Value) m.SetGroupName((string)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Device)];
                    if (o != DBNull.Value) m.SetDevice((EDeviceType)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.ReplaceKeyword)];
                    if (o != DBNull.Value) m.SetReplaceKeyword((string)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.BiddingPause)];
                    if (o != DBNull.Value) m.SetBiddingPause((EBiddingPause)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.AdRankBegin)];
                    if (o != DBNull.Value) m.SetAdRankBegin((int)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.AdRankEnd)];
                    if (o != DBNull.Value) m.SetAdRankEnd((int)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RankType)];
                    if (o != DBNull.Value) m.SetRankType((int)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MaxBid)];
                    if (o != DBNull.Value) m.SetMaxBid((double)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MaxBidType)];
                    if (o != DBNull.Value) m.SetMaxBidType((EFixedBidType)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.IsEnableEstimate)];
                    if (o != DBNull.Value) m.SetIsEnableEstimate((int)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RegionType)];
                    if (o != DBNull.Value) m.SetRegionType((ERegionType)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Region)];
                    if (o != DBNull.Value) m.SetRegion((int)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.DefaultRegion)];
                    if (o != DBNull.Value) m.SetDefaultRegion((int)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MinBid)];
                    if (o != DBNull.Value) m.SetMinBid((double)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Ways)];
                    if (o != DBNull.Value) m.SetWays((EBiddingWays)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.StartDate)];
                    if (o != DBNull.Value) m.SetStartDate((DateTime)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.EndDate)];
                    if (o != DBNull.Value) m.SetEndDate((DateTime)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.ScheduleInterval)];
                    if (o != DBNull.Value) m.SetScheduleInterval((int)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OptHours)];
                    if (o != DBNull.Value) m.SetOptHours((string)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Priority)];
                    if (o != DBNull.Value) m.SetPriority((EPriority)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Strategy)];
                    if (o != DBNull.Value) m.SetStrategy((EBiddingRulesStrategy)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RestorePrice)];
                    if (o != DBNull.Value) m.SetRestorePrice((double)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeight)];
                    if (o != DBNull.Value) m.SetVirtualHeight((double)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Type)];
                    if (o != DBNull.Value) m.SetType((EBiddingRulesType)o);
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OutOfTimeInterval)];
                    if (o != DBNull.Value) m.SetOutOfTimeInterval((BidManager.Enum.EOutOfTimeInterval)o);
                    // The two timestamps go through Convert.ToDateTime rather than a cast, so
                    // values the reader does not return as DateTime can still be read.
                    o = reader["CreateTime"];
                    if (o != DBNull.Value) m.SetCreateTime(Convert.ToDateTime(o));
                    o = reader["UpdateTime"];
                    if (o != DBNull.Value) m.SetUpdateTime(Convert.ToDateTime(o));
                    // MinBidType passes through Convert.ToInt32 before the enum cast, so any
                    // numeric storage type converts instead of failing an unboxing cast.
                    o = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MinBidType)];
                    if (o != DBNull.Value) m.SetMinBidType((EFixedBidType)Convert.ToInt32(o));
                    // This lookup runs once for each time-interval row, while the reader is still
                    // open. The other readers use one batched lookup instead.
                    if (m.Ways == EBiddingWays.TimeInterval)
                    {
                        var dic = BBidTimeIntervalRules.GetDicTimeIntervalItemsByKwId(dbKey, m.KeywordID);
                        m.TimeIntervalRules = MyJson.SerializeObject(dic);
                    }
                    // The callback runs inside the read loop, before the next row is read, so slow
                    // work here holds the reader open.
                    modelreader(m);
                }
            });
        }

        /// <summary>
        /// Lists every backup header, newest first, for binding to the UI. Only BackupName,
        /// Backupuuid, pinyin and CreateTime are requested.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ObservableCollection<MKRulesBackup> GetOBCollection(DBKey dbKey)
        {
            var lst = GetList(dbKey, orderbys: new List<Pro.BidSqlite.SqlSort>() {  new Pro.BidSqlite.SqlSort() { ColumnName = ColumnName.EKRulesBackup.CreateTime.ToString(), Order = Pro.BidSqlite.Order.DESC } }
                , columns: new[] { ColumnName.EKRulesBackup.BackupName, ColumnName.EKRulesBackup.Backupuuid, ColumnName.EKRulesBackup.pinyin, ColumnName.EKRulesBackup.CreateTime });
            var colleciton = new ObservableCollection<MKRulesBackup>();
            // Items are added in query order, so the collection keeps the descending CreateTime
            // sort.
            foreach (var item in lst)
                colleciton.Add(item);
            return colleciton;
        }

    }
}
