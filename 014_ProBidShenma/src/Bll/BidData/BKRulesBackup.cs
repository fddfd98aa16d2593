/*
 * Creates, deletes and reads backups of keyword bidding rules in SQLite: a master backup row keyed
 * by a backup uuid, plus one detail row per keyword and device. Writes build commands from the
 * base class's mDKRulesBackup data-access object on a connection from ManagerConnection, and run
 * them together through SynchroExec. Rows whose bidding way is BachTimingPause keep their
 * time-interval rules elsewhere. Those rules are fetched through BBidTimeIntervalRules and stored
 * as JSON in TimeIntervalRules, either written back after an insert or filled in while reading.
 * The temp-detail readers build detail models from the current rules, filtered by keyword ids or
 * folder uuid, and skip rows whose device is -1.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Dal.BidData;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using Pro.Bidding.Enum;
using Pro.Bidding.SQLite;
using Pro.Common;
using static Pro.Bidding.Enum.BidEnum;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;
using DBLog = Pro.BidSqlite.DBLog;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// Batch backup operations and backup listing; the lookups and update helpers come from
    /// BKRulesBackupBase.
    /// </summary>
    public class BKRulesBackup : BKRulesBackupBase
    {
        #region ==批量操作==
        /// <summary>
        /// 插入规则备份(主表)和明细,用于批量备份
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mRulesBackup"></param>
        /// <param name="keywordids"></param>
        /// <returns></returns>
        public static bool InsertRulesBackupDetails(DBKey dbKey, MKRulesBackup mRulesBackup, List<long> keywordids)
        {
            // Works in two phases. It first inserts the master row and the copied detail rows in
            // one SynchroExec batch. It then re-reads the new BachTimingPause details and writes
            // their JSON time-interval rules one keyword at a time. Any exception, including the
            // guard below, is logged and reported as false.
            try
            {
                // A null model or an empty Backupuuid throws here, and the catch below turns that
                // into a false return. Every later step matches rows on this uuid.
                if (mRulesBackup == null || string.IsNullOrEmpty(mRulesBackup.Backupuuid))
                    throw new Exception(@"规则备份错误，无效的规则批量备份，错误的备份标识");

                // Restricts the copied details to the given keyword ids and excludes device -1. A
                // null keywordids throws at ToArray and ends as false through the catch.
                List<SqlWhere> wheres = new List<SqlWhere>() {
                    new SqlWhere() { ColumnName = ColumnName.EKRulesBackupDetail.KeywordID.ToString(), Connection = ConnectionSign.Add, Search = SearchSign.In, Value = keywordids.ToArray() },
                    new SqlWhere() { ColumnName = ColumnName.EKRulesBackupDetail.Device.ToString(), Connection = ConnectionSign.Add, Search = SearchSign.NotEquals, Value = (EDeviceType)(-1) }
                };
                var cnn = ManagerConnection.GetSQLiteConnection(dbKey);

                // The master insert is listed before the detail insert in the batch sent to
                // SynchroExec.
                var insertRulesBackup = mDKRulesBackup.GetInsertCommand(cnn, mRulesBackup);
                var insertRulesBackupDetails = mDKRulesBackup.GetInsertCommandDetails(cnn, mRulesBackup, wheres);
                // If the batch fails, the method returns false before any time-interval work is
                // done.
                var bsucc = mDKRulesBackup.SynchroExec(cnn, new List<ICommand>() { insertRulesBackup, insertRulesBackupDetails }, null, null);
                if (!bsucc)
                    return false;

                // Reloads only this backup's BachTimingPause details, selecting just the
                // Backupuuid and KeywordID columns, because only the keyword ids are needed to
                // fetch the interval rules.
                var backupDetails = BKRulesBackupDetailBase.GetList(dbKey, new List<SqlWhere> { 
                    new SqlWhere { ColumnName = ColumnName.EKRulesBackupDetail.Backupuuid.ToString(), Search = SearchSign.Equals, Value = mRulesBackup.Backupuuid, Connection = ConnectionSign.Add },
                    new SqlWhere { ColumnName = ColumnName.EKRulesBackupDetail.Ways.ToString(), Search = SearchSign.Equals, Connection = ConnectionSign.Add, Value = (int)EBiddingWays.BachTimingPause } },
                    null, null, null,
                    ColumnName.EKRulesBackupDetail.Backupuuid, ColumnName.EKRulesBackupDetail.KeywordID);
                // Having no BachTimingPause keywords counts as success, because the inserted rows
                // are already complete.
                if (backupDetails.Count <= 0)
                    return true;

                List<long> listkwids = new List<long>();
                foreach (var item in backupDetails)
                    listkwids.Add(item.KeywordID);

                // One batched lookup for all the keywords, keyed by keyword id. Keywords missing
                // from the dictionary keep whatever TimeIntervalRules the insert gave them.
                Dictionary<long, List<BidTimeIntervalUploadItem>> dicItems = BBidTimeIntervalRules.GetDicTimeIntervalItemsByKwIds(dbKey, listkwids);

                // Each entry updates only the detail rows matching both this backup uuid and the
                // keyword id, so every device row of that keyword gets the same JSON. The loop
                // stops at the first failed update and returns false. Rows already updated, and
                // the inserted backup, are not rolled back here.
                foreach (var item in dicItems)
                    if (!BKRulesBackupDetailBase.Update(dbKey, new MKRulesBackupDetail { TimeIntervalRules = MyJson.SerializeObject(item.Value) }, new List<SqlWhere> {
                        new SqlWhere{ ColumnName = ColumnName.EKRulesBackupDetail.Backupuuid.ToString(),Search=SearchSign.Equals,Connection=ConnectionSign.Add,Value=mRulesBackup.Backupuuid },
                        new SqlWhere{ ColumnName = ColumnName.EKRulesBackupDetail.KeywordID.ToString(),Search=SearchSign.Equals,Connection=ConnectionSign.Add,Value=item.Key } }))
                        return false;

                return true;
            }
            catch (Exception ex)
            {
                // Errors are logged and returned as false rather than thrown, so callers must
                // check the result.
                DBLog.DBSqliteLog.BLL.Print.Error(@"插入规则备份(主表)和明细错误", ex);
                return false;
            }
        }

        /// <summary>
        /// 删除规则备份
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="backupuuid"></param>
        /// <returns></returns>
        public static bool DeleteRulesBackup(DBKey dbKey, string backupuuid)
        {
            // Removes the master row and all detail rows of one backup in a single SynchroExec
            // batch. Failures are logged and returned as false.
            try
            {
                // An empty or null uuid is rejected before any command is built. Without this, a
                // delete filtered on an empty value would be sent.
                if (string.IsNullOrEmpty(backupuuid))
                    throw new Exception(@"删除规则备份错误，无效的规则删除对象");

                // The same filter is used for both tables. It names the column from EKRulesBackup,
                // so it relies on the detail table having a Backupuuid column with the same name.
                List<SqlWhere> wheres = new List<SqlWhere>() {
                    new SqlWhere() { ColumnName = ColumnName.EKRulesBackup.Backupuuid.ToString(), Connection = ConnectionSign.Add, Search = SearchSign.Equals, Value = backupuuid },
                };
                var cnn = ManagerConnection.GetSQLiteConnection(dbKey);
                var delRulesBackup = mDKRulesBackup.GetDeleteCommand(cnn, wheres);
                // The detail delete command comes from its own DKRulesBackupDetail instance, but
                // it runs on the same connection and in the same batch as the master delete.
                var detailBackup = new DKRulesBackupDetail();
                var delRulesDetailBackup = detailBackup.GetDeleteCommand(cnn, wheres);
                return mDKRulesBackup.SynchroExec(cnn, new List<ICommand>() { delRulesBackup, delRulesDetailBackup }, null, null);
            }
            catch (Exception ex)
            {
                DBLog.DBSqliteLog.BLL.Print.Error(@"删除规则备份错误", ex);
                return false;
            }
        }

        /// <summary>
        /// 获取单条出价规则备份
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="backupuuid">备份标识</param>
        /// <returns></returns>
        public static MKRulesBackup GetRulesBackup(DBKey dbKey, string backupuuid)
        {
            // Returns the first master row whose Backupuuid matches, or null when none does. There
            // is no guard on an empty uuid.
            List<MKRulesBackup> models = GetList(dbKey, new List<SqlWhere> {
                new SqlWhere{ ColumnName = ColumnName.EKRulesBackup.Backupuuid.ToString(),Search = SearchSign.Equals,Value =backupuuid},
            });
            if (models != null && models.Count > 0)
                return models[0];
            return null;
        }

        /// <summary>
        /// Builds unsaved backup details for the given keywords from mBackupRule, then fills
        /// TimeIntervalRules for the BachTimingPause rows. Exceptions are not caught here.
        /// </summary>
        public static List<MKRulesBackupDetail> GetTempBackupDetails(DBKey dbKey, MKRulesBackup mBackupRule, List<long> keywordids)
        {
            // Same keyword and device filter as InsertRulesBackupDetails, but the device -1 is
            // passed here as an int rather than as EDeviceType.
            List<SqlWhere> wheres = new List<SqlWhere>() {
                    new SqlWhere() { ColumnName = ColumnName.EKRulesBackupDetail.KeywordID.ToString(), Connection = ConnectionSign.Add, Search = SearchSign.In, Value = keywordids.ToArray() },
                    new SqlWhere() { ColumnName = ColumnName.EKRulesBackupDetail.Device.ToString(), Connection = ConnectionSign.Add, Search = SearchSign.NotEquals, Value = (int)-1}
                };

            var cnn = ManagerConnection.GetSQLiteConnection(dbKey);
            var details = mDKRulesBackup.GetTempDetail(cnn, mBackupRule, wheres);
            List<MKRulesBackupDetail> mDetails = new List<MKRulesBackupDetail>();
            List<long> bachkwIds = new List<long>();
            // mDetails holds references to the same objects as details. Setting TimeIntervalRules
            // on them below therefore changes the list that is returned.
            foreach (var item in details)
            {
                if (item.Ways == EBiddingWays.BachTimingPause)
                {
                    mDetails.Add(item);
                    bachkwIds.Add(item.KeywordID);
                }
            }
            // With no BachTimingPause rows there is nothing to enrich, so the original list goes
            // back unchanged.
            if (mDetails.Count <= 0)
                return details;

            // One batched lookup for all the BachTimingPause keywords instead of one query per
            // row.
            var dicTimeIntervalItems = BBidTimeIntervalRules.GetDicTimeIntervalItemsByKwIds(dbKey, bachkwIds);
            foreach (var item in mDetails)
            {
                // A keyword with no interval entries keeps the TimeIntervalRules value that
                // GetTempDetail produced.
                if (dicTimeIntervalItems.ContainsKey(item.KeywordID))
                    item.TimeIntervalRules = MyJson.SerializeObject(dicTimeIntervalItems[item.KeywordID]);
            }
            return details;
        }

        /// <summary>
        /// 获取临时备份规则明细
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="folderuuid">目录</param>
        /// <returns></returns>
        public static List<MKRulesBackupDetail> GetTempBackupDetailsByFolderuuid(DBKey dbKey, string folderuuid)
        {
            // Filters on the keyword-rule table's Folderuuid and Device columns, not on
            // backup-detail columns, because the details are built from the current rules of one
            // folder.
            List<SqlWhere> wheres = new List<SqlWhere>() {
                new SqlWhere() { ColumnName = ColumnName.EBidKeywordRules.Folderuuid.ToString(), Connection = ConnectionSign.Add, Search = SearchSign.Equals, Value = folderuuid },
                new SqlWhere() { ColumnName = ColumnName.EBidKeywordRules.Device.ToString(), Connection = ConnectionSign.Add, Search = SearchSign.NotEquals, Value = (int)-1}
            };
            var cnn = ManagerConnection.GetSQLiteConnection(dbKey);
            // The folder uuid goes in as the Backupuuid of a throwaway MKRulesBackup that is never
            // saved. GetTempDetail only needs the model as input.
            MKRulesBackup mBackupRule = new MKRulesBackup { Backupuuid = folderuuid };
            return mDKRulesBackup.GetTempDetail(cnn, mBackupRule, wheres);
        }

        /// <summary>
        /// 获取临时备份规则明细
        /// </summary>
        /// <param name="dbKey">连接对象</param>
        /// <param name="folderuuid">目录</param>
        /// <param name="modelreader">每一行结果数据调用委托函数</param>
        public static void GetTempBackupDetailsByFolderuuid(DBKey dbKey, string folderuuid, Action<MKRulesBackupDetail> modelreader)
        {
            // Streaming variant of the overload above: each row becomes a model and goes to
            // modelreader, so no list is built. With no callback, nothing is queried.
            if (modelreader == null)
                return;
            List<SqlWhere> wheres = new List<SqlWhere>() {
                new SqlWhere() { ColumnName = ColumnName.EBidKeywordRules.Folderuuid.ToString(), Connection = ConnectionSign.Add, Search = SearchSign.Equals, Value = folderuuid },
                new SqlWhere() { ColumnName = ColumnName.EBidKeywordRules.Device.ToString(), Connection = ConnectionSign.Add, Search = SearchSign.NotEquals, Value = (int)-1 }
            };
            var cnn = ManagerConnection.GetSQLiteConnection(dbKey);
            MKRulesBackup mBackupRule = new MKRulesBackup { Backupuuid = folderuuid };
            // GetBackupRulesCommon builds the command, and GetDataReader passes an open reader to
            // the lambda, which consumes every row before returning.
            var cmdBackupRule = mDKRulesBackup.GetBackupRulesCommon(cnn, mBackupRule, wheres);
            MKRulesBackupDetail m = null;
            mDKRulesBackup.GetDataReader(cnn, cmdBackupRule, reader =>
            {
                while (reader.Read())
                {
                    // A new model is created for each row, so every callback gets its own object
                    // even though m is declared outside the lambda.
                    m = new MKRulesBackupDetail();
                    object val = null;
                    //非 dbo 表字段
                    val = reader[ColumnName.EKRulesBackupDetail.Backupuuid.ToString()];
                    if (val != DBNull.Value)
                        m.SetBackupuuid((string)val);

                    //以下随表变化
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.KeyWordID)];
                    // The direct casts from here on need the column's runtime type to match
                    // exactly. For example, an int-typed KeyWordID value would throw
                    // InvalidCastException at (long). Nothing in this method catches that.
                    if (val != DBNull.Value)
                        m.SetKeywordID((long)val);
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Keyword)];
                    if (val != DBNull.Value)
                        m.SetKeyword((string)val);
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountID)];
                    if (val != DBNull.Value)
                        m.SetAccountID((long)val);
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountName)];
                    if (val != DBNull.Value)
                        m.SetAccountName((string)val);
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanID)];
                    if (val != DBNull.Value)
                        m.SetPlanID((long)val);
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanName)];
                    if (val != DBNull.Value)
                        m.SetPlanName((string)val);
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupID)];
                    if (val != DBNull.Value)
                        m.SetGroupID((long)val);
                    val = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupName)];
                    if (val != DBNull.Value)
                        m.SetGroupName((string)val);

                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Device)];
                    // Casting a boxed value straight to an enum unboxes it. This works only when
                    // the stored value's type matches the enum's underlying type; the same applies
                    // to every enum column below.
                    if (val != DBNull.Value)
                        m.SetDevice((EDeviceType)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.ReplaceKeyword)];
                    if (val != DBNull.Value)
                        m.SetReplaceKeyword((string)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.BiddingPause)];
                    if (val != DBNull.Value)
                        m.SetBiddingPause((EBiddingPause)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.AdRankBegin)];
                    if (val != DBNull.Value)
                        m.SetAdRankBegin((int)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.AdRankEnd)];
                    if (val != DBNull.Value)
                        m.SetAdRankEnd((int)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RankType)];
                    if (val != DBNull.Value)
                        m.SetRankType((int)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MaxBid)];
                    if (val != DBNull.Value)
                        m.SetMaxBid((double)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MaxBidType)];
                    if (val != DBNull.Value)
                        m.SetMaxBidType((EFixedBidType)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.IsEnableEstimate)];
                    if (val != DBNull.Value)
                        m.SetIsEnableEstimate((int)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RegionType)];
                    if (val != DBNull.Value)
                        m.SetRegionType((ERegionType)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Region)];
                    if (val != DBNull.Value)
                        m.SetRegion((int)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.DefaultRegion)];
                    if (val != DBNull.Value)
                        m.SetDefaultRegion((int)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MinBid)];
                    if (val != DBNull.Value)
                        m.SetMinBid((double)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Ways)];
                    if (val != DBNull.Value)
                        m.SetWays((EBiddingWays)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.StartDate)];
                    if (val != DBNull.Value)
                        m.SetStartDate((DateTime)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.EndDate)];
                    if (val != DBNull.Value)
                        m.SetEndDate((DateTime)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.ScheduleInterval)];
                    if (val != DBNull.Value)
                        m.SetScheduleInterval((int)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OptHours)];
                    if (val != DBNull.Value)
                        m.SetOptHours((string)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Priority)];
                    if (val != DBNull.Value)
                        m.SetPriority((EPriority)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Strategy)];
                    if (val != DBNull.Value)
                        m.SetStrategy((EBiddingRulesStrategy)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RestorePrice)];
                    if (val != DBNull.Value)
                        m.SetRestorePrice((double)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeight)];
                    if (val != DBNull.Value)
                        m.SetVirtualHeight((double)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Type)];
                    if (val != DBNull.Value)
                        m.SetType((EBiddingRulesType)val);
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OutOfTimeInterval)];
                    if (val != DBNull.Value)
                        m.SetOutOfTimeInterval((EOutOfTimeInterval)val);
                    //此处存储过程有类型转换
                    val = reader[ColumnName.EKRulesBackupDetail.CreateTime.ToString()];
                    // Convert.ToDateTime accepts both DateTime and string values, which suits
                    // these two columns. StartDate and EndDate above use direct casts instead.
                    if (val != DBNull.Value)
                        m.SetCreateTime(Convert.ToDateTime(val));
                    //此处存储过程有类型转换
                    val = reader[ColumnName.EKRulesBackupDetail.UpdateTime.ToString()];
                    if (val != DBNull.Value)
                        m.SetUpdateTime(Convert.ToDateTime(val));
                    val = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MinBidType)];
                    // Going through Convert.ToInt32 first lets MinBidType accept integer values of
                    // any width before the enum cast, unlike the direct enum casts above.
                    if (val != DBNull.Value)
                        m.SetMinBidType((EFixedBidType)Convert.ToInt32(val));

                    // The interval rules are fetched one keyword per row, inside the reader loop.
                    // This is one extra lookup per BachTimingPause row, where the list-based
                    // methods use one batched lookup.
                    if (m.Ways == EBiddingWays.BachTimingPause)
                    {
                        List<BidTimeIntervalUploadItem> items = BBidTimeIntervalRules.GetDicTimeIntervalItemsByKwId(dbKey, m.KeywordID);
                        m.TimeIntervalRules = MyJson.SerializeObject(items);
                    }
                    //传递m值
                    modelreader(m);
                }
            });
        }

        #endregion

        /// <summary>
        /// 规则备份
        /// </summary>
        public BKRulesBackup()
        {
        }

        /// <summary>
        /// 获取规则备份集合
        /// </summary>
        /// <param name="dbKey"></param>
        /// <returns></returns>
        public static ObservableCollection<MKRulesBackup> GetOBCollection(DBKey dbKey)
        {
            // Loads every backup, newest first by CreateTime, with only BackupName, Backupuuid,
            // pinyin and CreateTime filled in. Other properties of the returned models keep their
            // defaults.
            var models = GetList(dbKey, null,
                new List<SqlSort>()
                {
                    new SqlSort(){ ColumnName = ColumnName.EKRulesBackup.CreateTime.ToString(),Order =Order.Desc},
                }, null, null,
                ColumnName.EKRulesBackup.BackupName,
                 ColumnName.EKRulesBackup.Backupuuid,
                 ColumnName.EKRulesBackup.pinyin,
                 ColumnName.EKRulesBackup.CreateTime);

            // The rows are copied in the same order into an ObservableCollection, so a bound view
            // sees the newest backup first and gets change notifications for later adds and
            // removes.
            ObservableCollection<MKRulesBackup> obc = new ObservableCollection<MKRulesBackup>();
            foreach (var item in models)
                obc.Add(item);
            return obc;
        }
    }
}
