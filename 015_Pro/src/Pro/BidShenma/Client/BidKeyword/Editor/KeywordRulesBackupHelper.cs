/*
 * Backs up keyword bidding-rule templates to and from cloud storage, and drives the grid that
 * shows the details of one backup. Export reads detail rows from the local database into a
 * tab-separated UTF-16 file, zips it and uploads it through SetMainManager. Import parses a
 * downloaded file and reconciles it into the local tables inside a transaction. SyncData compares
 * the local backup list with the cloud list on a thread pool thread, then deletes, marks or
 * downloads each entry and reports every change to the UI through a callback. The grid methods
 * share static state (the selection dictionary and index list on BKRulesBackupDetail, plus the
 * applied key, sorts and filters) and send every refresh request through a LIFO task queue, whose
 * callback chooses between a full reload and a plain redraw.
 */
using Jwsem.MainSDK.V2.MyEnums;
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.AccountManager.Enum;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Common;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.Bidding.Enum;
using Pro.Bidding.SQLite;
using Pro.Common;
using Pro.Common.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using LIFOTaskQueueManager = Pro.BidQH360.Common.LIFOTaskQueueManager;
using LIFOTaskItem = Pro.BidQH360.Common.LIFOTaskItem;
using PriceRatioType = Pro.Model.Enum.ShenmaEnum.PriceRatioType;
using static Pro.Bidding.Enum.BidEnum;
using TabType = Pro.Model.Enum.ShenmaEnum.TabType;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    public static class KeywordRulesBackupHelper
    {
        /// <summary>
        /// Holds the uuids of backups that are being downloaded, with the status each had when its
        /// task started. AddBackupTask and RemoveBackupTask keep at most one entry per uuid, and
        /// SyncData uses the presence of a key to skip a second download of the same backup.
        /// </summary>
        public static Dictionary<string, EBackupStatus> BackupStatusDic = new Dictionary<string, EBackupStatus>();
        /// <summary>
        /// Cloud file category for these backups. It is passed to every SetMainManager cloud call
        /// and also forms the middle part of the zip name, as in "{uuid}-Data-yyyy-MM-dd.zip".
        /// </summary>
        public static EFileYunType YunType = EFileYunType.Data;
        /// <summary>
        /// Detail view whose grid, select-all checkbox and record counter the grid methods below
        /// update. It must be set before those methods run, and ToDisplayCenter does nothing while
        /// it is null.
        /// </summary>
        public static KeywordRulesBackupDetail RuleBackupDetail { get; set; }
        /// <summary>
        /// Backup whose details the grid shows. ToDisplayCenter puts it into each refresh task and
        /// returns early while it is null or empty.
        /// </summary>
        public static string CurrentBackupUuid { get; set; }
        public static Action<List<MKRulesBackup>> LoadLeftData;


        #region 生成文件       

        /// <summary>
        /// Writes the details that GetTempBackupDetailsByFolderuuid returns for a backup to
        /// "{backupuuid}.csv" in the user's temp folder, and returns that path in a one-item list.
        /// The path is added before anything is written, so after an exception the caller still
        /// gets it back, possibly pointing at a partial file. Failures are only logged.
        /// </summary>
        public static List<string> GenerateCsvByFolderuuid(DBKey dbkey, string backupuuid)
        {
            string tempFolderPath = Bidding.ManagerFile.CurrentUserTempPath;
            List<string> files = new List<string>();
            try
            {
                string csvpath = Path.Combine(tempFolderPath, $"{backupuuid}.csv");
                files.Add(csvpath);
                // Removes any file left at this path from an earlier run before the file is
                // created again.
                SetMainManager.DeleteFiles(files);
                // Encoding.Unicode writes UTF-16 with a byte-order mark. Append is false, so the
                // file is always rewritten from the start.
                using (var writer = new StreamWriter(csvpath, false, Encoding.Unicode))
                {
                    writer.WriteLine(GenerateCsvHead());
                    // Rows are written inside the callback as each detail arrives, so the whole
                    // backup never has to be held in memory.
                    BKRulesBackup.GetTempBackupDetailsByFolderuuid(dbkey, backupuuid, (data) =>
                    {
                        writer.WriteLine(GenerateCsvRow(data));
                    });
                    writer.Flush();
                }
                return files;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error($"生成Csv出现异常", ex);

                return files;
            }
        }




        /// <summary>
        /// Writes the rules of one MKRulesBackup to "{Backupuuid}.csv" in the temp folder and
        /// returns its path. Unlike GenerateCsvByFolderuuid, it returns an empty list when the
        /// object is not an MKRulesBackup or when writing fails; PutSoftData and GenAndCheckFile
        /// both treat an empty list as failure. Rows come from GenRuleByPage in batches of 5000.
        /// </summary>
        public static List<string> GenerateCsv(DBKey dbkey, object backupObj)
        {
            try
            {
                var krb = backupObj as MKRulesBackup;
                if (krb == null) return new List<string>();
                string tempFolderPath = Bidding.ManagerFile.CurrentUserTempPath;
                List<string> files = new List<string>();
                string csvpath = Path.Combine(tempFolderPath, $"{krb.Backupuuid}.csv");
                files.Add(csvpath);
                using (var writer = new StreamWriter(csvpath, false, Encoding.Unicode))
                {
                    writer.WriteLine(GenerateCsvHead());
                    var count = GenRuleByPage(dbkey, krb, (data) =>
                    {
                        writer.WriteLine(GenerateCsvRow(data));
                    }, 5000);
                    writer.Flush();
                }
                return files;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error($"生成Csv出现异常", ex);
                return new List<string>();
            }
        }

        /// <summary>
        /// Builds the header line from the enum names of EKRulesBackupDetail, which become the
        /// dictionary keys that ConvertToRulesBackupDetail looks up on import. The 37 columns must
        /// stay in the same order as in GenerateCsvRow, because a value is matched to its header
        /// only by position.
        /// </summary>
        private static string GenerateCsvHead()
        {
            StringBuilder mTitlehead = new StringBuilder(80);
            mTitlehead.Append(EKRulesBackupDetail.Backupuuid);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.KeywordID);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.Keyword);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.AccountID);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.AccountName);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.PlanID);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.PlanName);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.GroupID);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.GroupName);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.Device);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.ReplaceKeyword);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.BiddingPause);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.AdRankBegin);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.AdRankEnd);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.RankType);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.MaxBid);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.MaxBidType);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.IsEnableEstimate);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.RegionType);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.Region);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.DefaultRegion);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.MinBid);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.Ways);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.StartDate);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.EndDate);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.ScheduleInterval);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.OptHours);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.Priority);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.Strategy);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.RestorePrice);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.VirtualHeight);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.Type);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.CreateTime);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.UpdateTime);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.TimeIntervalRules);
            mTitlehead.Append("\t");
            mTitlehead.Append(EKRulesBackupDetail.OutOfTimeInterval);
            mTitlehead.Append("\t");
            // The last three columns are the ones the import treats as optional, so a file without
            // them still loads.
            mTitlehead.Append(EKRulesBackupDetail.MinBidType);

            return mTitlehead.ToString();
        }

        /// <summary>
        /// Fields are joined with tabs, as SetMainManager.GetListFromCsv splits them, so a comma in a
        /// name stays in its field; nothing is quoted. Enums are written as their
        /// integer values so the import can cast them back.
        /// </summary>
        private static string GenerateCsvRow(MKRulesBackupDetail detail)
        {
            // Column order must match GenerateCsvHead exactly. A field added here also needs its
            // header there and its parse step in ConvertToRulesBackupDetail.
            StringBuilder mStrBuilder = new StringBuilder(80);
            mStrBuilder.Append(detail.Backupuuid);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.KeywordID);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.Keyword);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.AccountID);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.AccountName);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.PlanID);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.PlanName);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.GroupID);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.GroupName);
            mStrBuilder.Append("\t");
            // Device, BiddingPause, MaxBidType, RegionType, Ways, Priority, Strategy, Type,
            // OutOfTimeInterval and MinBidType are written as ints, and ConvertToRulesBackupDetail
            // casts each one back from Convert.ToInt32.
            mStrBuilder.Append((int)detail.Device);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.ReplaceKeyword);
            mStrBuilder.Append("\t");
            mStrBuilder.Append((int)detail.BiddingPause);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.AdRankBegin);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.AdRankEnd);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.RankType);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.MaxBid);
            mStrBuilder.Append("\t");
            mStrBuilder.Append((int)detail.MaxBidType);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.IsEnableEstimate);
            mStrBuilder.Append("\t");
            mStrBuilder.Append((int)detail.RegionType);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.Region);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.DefaultRegion);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.MinBid);
            mStrBuilder.Append("\t");
            mStrBuilder.Append((int)detail.Ways);
            mStrBuilder.Append("\t");
            // Dates and doubles use StringBuilder's default formatting for the current culture,
            // and the import parses them with Convert under the current culture.
            mStrBuilder.Append(detail.StartDate);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.EndDate);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.ScheduleInterval);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.OptHours);
            mStrBuilder.Append("\t");
            mStrBuilder.Append((int)detail.Priority);
            mStrBuilder.Append("\t");
            mStrBuilder.Append((int)detail.Strategy);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.RestorePrice);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.VirtualHeight);
            mStrBuilder.Append("\t");
            mStrBuilder.Append((int)detail.Type);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.CreateTime);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.UpdateTime);
            mStrBuilder.Append("\t");
            mStrBuilder.Append(detail.TimeIntervalRules);
            mStrBuilder.Append("\t");
            mStrBuilder.Append((int)detail.OutOfTimeInterval);
            mStrBuilder.Append("\t");
            mStrBuilder.Append((int)detail.MinBidType);

            return mStrBuilder.ToString();
        }

        /// <summary>
        /// Passes every detail of a backup to setDetail and returns how many were delivered; a null
        /// setDetail returns 0 at once. When SelKeywordIds is null, the whole backup is read page
        /// by page using its Backupuuid. Otherwise only the selected keyword IDs are looked up, in
        /// batches.
        /// </summary>
        public static int GenRuleByPage(DBKey key, MKRulesBackup mKRulesBackup, Action<MKRulesBackupDetail> setDetail, int pagesize = 5000)
        {
            int count = 0;
            if (setDetail == null) return count;
            if (mKRulesBackup.SelKeywordIds == null)
            {
                // Without selected IDs, the backup uuid is the only filter, so an empty uuid
                // yields nothing.
                if (string.IsNullOrEmpty(mKRulesBackup.Backupuuid)) return count;
                var pageindex = 0;
                while (true)
                {
                    // Index grows by pagesize each round. With pagesize 5000 the requests start at
                    // 0, 5000, 10000 and so on, until a page comes back empty.
                    var list = BKRulesBackupDetail.GetDetaillList(key, mKRulesBackup.Backupuuid, new SqlLimit { Index = pageindex, Length = pagesize }, null);

                    foreach (var item in list)
                        setDetail.Invoke(item);
                    if (list == null || !(list.Count > 0))
                    { break; }
                    else
                    {
                        pageindex += pagesize;
                        count += list.Count;
                    }
                }
            }
            else
            {
                // IDs are gathered into a batch that is queried once it holds more than pagesize
                // entries. With pagesize 5000 the first query is sent with 5001 IDs, and a new
                // list is then started for the next batch.
                List<long> keywordids = new List<long>();
                foreach (var id in mKRulesBackup.SelKeywordIds)
                {
                    keywordids.Add(id);
                    if (keywordids.Count > pagesize)
                    {
                        var list = BKRulesBackup.GetTempBackupDetails(key, mKRulesBackup, keywordids);
                        foreach (var item in list)
                            setDetail.Invoke(item);
                        count += list.Count;
                        keywordids = new List<long>();
                    }
                }

                // Sends the remainder. For example, 12000 selected IDs with pagesize 5000 go out
                // as batches of 5001, 5001 and 1998.
                if (keywordids.Count > 0)
                {
                    var list = BKRulesBackup.GetTempBackupDetails(key, mKRulesBackup, keywordids);
                    foreach (var item in list)
                        setDetail.Invoke(item);
                    count += list.Count;
                }
            }
            return count;
        }
        #endregion
        #region 解析CSV
        /// <summary>
        /// Writes a downloaded backup into the local database in one transaction. It first inserts
        /// or updates the backup header for FSoftDataItem.fid, then reconciles the detail rows
        /// against the parsed CSV items. It returns false without opening a transaction when Items
        /// is not a List; any later exception rolls back and returns false.
        /// </summary>
        public static bool UpdateDataBase(DBKey dbKey, CheckBackupParameter<MKRulesBackupDetail> cbParameter)
        {
            try
            {
                if (cbParameter.Items is not List<MKRulesBackupDetail> items) return false;
                ManagerConnection.BeginTransaction(dbKey);

                // The header is looked up by uuid. An existing row is marked 下载成功 and gets the
                // cloud creation time as both CreateTime and UpdateTime. A missing row is created
                // using the cloud description as its name, along with its pinyin initials.
                var plans = BKRulesBackupBase.GetList(dbKey, new List<SqlWhere> { new SqlWhere { ColumnName = EKRulesBackup.Backupuuid.ToString(), Value = cbParameter.FSoftDataItem.fid, Search = SearchSign.Equal } });
                if (plans.Count > 0)
                {
                    var mKRulesBackup = plans[0];
                    mKRulesBackup.BackupStatus = EBackupStatus.下载成功;
                    mKRulesBackup.CreateTime = mKRulesBackup.UpdateTime = cbParameter.FSoftDataItem.cdd;
                    BKRulesBackupBase.Update(dbKey, mKRulesBackup, new List<SqlWhere> { new SqlWhere { ColumnName = EKRulesBackup.Backupuuid.ToString(), Search = SearchSign.Equal, Value = mKRulesBackup.Backupuuid } });
                }
                else
                {
                    var plan = new MKRulesBackup
                    {
                        Backupuuid = cbParameter.FSoftDataItem.fid,
                        BackupName = cbParameter.FSoftDataItem.dc,
                        pinyin = PinYinConverter.GetFirst(cbParameter.FSoftDataItem.dc),
                        BackupStatus = EBackupStatus.下载成功,
                        CreateTime = cbParameter.FSoftDataItem.cdd,
                        UpdateTime = cbParameter.FSoftDataItem.cdd
                    };
                    BKRulesBackupBase.Insert(dbKey, plan);
                }

                List<long> keywordids = new List<long>();
                foreach (var item in items)
                    keywordids.Add(item.KeywordID);
                //数据库表中已存在的
                var cachedBackupkwIds = BKRulesBackupDetail.GetDetaill(dbKey, cbParameter.FSoftDataItem.fid);
                //需要删除的，即CSV中没有的
                List<MKRulesBackupDetail> existKeywords = new List<MKRulesBackupDetail>();
                List<MKRulesBackupDetail> noKeywords = new List<MKRulesBackupDetail>();
                // Each CSV row whose KeywordID is already stored is removed from the stored set
                // and updated; any other row is inserted; IDs still left in the set at the end are
                // deleted. For example, stored {1, 2, 3} and CSV {2, 3, 4} give updates for 2 and
                // 3, an insert for 4 and a delete for 1. A KeywordID repeated in the CSV is
                // updated the first time and inserted the second, because the first pass already
                // removed it from the set.
                foreach (var data in items)
                {
                    if (cachedBackupkwIds.Contains(data.KeywordID))
                    //存在滴就删除
                    {
                        cachedBackupkwIds.Remove(data.KeywordID);
                        //更新
                        existKeywords.Add(data);
                    }
                    else
                        //添加
                        noKeywords.Add(data);
                }
                //需要删除除滴
                var whereList = new List<SqlWhere> { new SqlWhere { ColumnName = EKRulesBackupDetail.Backupuuid.ToString(),
                            Value = cbParameter.FSoftDataItem.fid, Search = SearchSign.Equal, Connection = ConnectionSign.And },
                            new SqlWhere { ColumnName = EKRulesBackupDetail.KeywordID.ToString(), Value = cachedBackupkwIds.ToArray(),
                            Search = SearchSign.In , Connection =ConnectionSign.And } };
                // Delete runs before Insert and Update, all inside the transaction begun above, so
                // a failure in any of them is rolled back together with the header change.
                BKRulesBackupDetail.Delete(dbKey, whereList);
                BKRulesBackupDetail.Insert(dbKey, noKeywords);
                BKRulesBackupDetail.Update(dbKey, existKeywords);
                ManagerConnection.CommitTransaction(dbKey);

                return true;
            }
            catch (Exception ex)
            {
                // The rollback also undoes the header insert or update made earlier in this
                // transaction.
                ManagerConnection.RollBackTransaction(dbKey);
                BidShenmaClientLog.Client.Print.Error("批量插入或更新舒马计划中出现异常: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Callback for CheckBackupParameter. It reads the downloaded "{Backupuuid}.csv" from
        /// TempDir into Items, which UpdateDataBase then consumes. An empty TempDir leaves Items
        /// unchanged.
        /// </summary>
        public static void GenerateItemsFromCsv(CheckBackupParameter<MKRulesBackupDetail> cBParameter)
        {
            if (cBParameter.TempDir == string.Empty) return;
            cBParameter.Items = GetRulsBackupDetails(cBParameter.Backupuuid, cBParameter.TempDir);
        }

        /// <summary>
        /// Parses "{backupuuid}.csv" in tempDir and converts each row with
        /// ConvertToRulesBackupDetail.
        /// </summary>
        public static List<MKRulesBackupDetail> GetRulsBackupDetails(string backupuuid, string tempDir)
        {
            string csvpath = Path.Combine(tempDir, backupuuid + ".csv");
            return SetMainManager.GetListFromCsv(csvpath, ConvertToRulesBackupDetail, false);
        }

        /// <summary>
        /// Maps one CSV row, keyed by header name, back to a detail. A missing required column or a
        /// value that Convert cannot parse throws; the error is logged and the whole row comes back
        /// as null.
        /// </summary>
        public static MKRulesBackupDetail ConvertToRulesBackupDetail(Dictionary<string, string> csvDic)
        {
            try
            {
                MKRulesBackupDetail mKRulesBackupDetail = new MKRulesBackupDetail();
                mKRulesBackupDetail.Backupuuid = csvDic[EKRulesBackupDetail.Backupuuid.ToString()];
                mKRulesBackupDetail.KeywordID = Convert.ToInt64(csvDic[EKRulesBackupDetail.KeywordID.ToString()]);
                mKRulesBackupDetail.Keyword = csvDic[EKRulesBackupDetail.Keyword.ToString()];
                mKRulesBackupDetail.AccountID = Convert.ToInt64(csvDic[EKRulesBackupDetail.AccountID.ToString()]);
                mKRulesBackupDetail.AccountName = csvDic[EKRulesBackupDetail.AccountName.ToString()];
                mKRulesBackupDetail.PlanID = Convert.ToInt64(csvDic[EKRulesBackupDetail.PlanID.ToString()]);
                mKRulesBackupDetail.PlanName = csvDic[EKRulesBackupDetail.PlanName.ToString()];
                mKRulesBackupDetail.GroupID = Convert.ToInt64(csvDic[EKRulesBackupDetail.GroupID.ToString()]);
                mKRulesBackupDetail.GroupName = csvDic[EKRulesBackupDetail.GroupName.ToString()];
                mKRulesBackupDetail.Device = (EDeviceType)Convert.ToInt32(csvDic[EKRulesBackupDetail.Device.ToString()]);
                mKRulesBackupDetail.ReplaceKeyword = csvDic[EKRulesBackupDetail.ReplaceKeyword.ToString()];
                mKRulesBackupDetail.BiddingPause = (EBiddingPause)Convert.ToInt32(csvDic[EKRulesBackupDetail.BiddingPause.ToString()]);
                mKRulesBackupDetail.AdRankBegin = Convert.ToInt32(csvDic[EKRulesBackupDetail.AdRankBegin.ToString()]);
                mKRulesBackupDetail.AdRankEnd = Convert.ToInt32(csvDic[EKRulesBackupDetail.AdRankEnd.ToString()]);
                mKRulesBackupDetail.RankType = Convert.ToInt32(csvDic[EKRulesBackupDetail.RankType.ToString()]);
                mKRulesBackupDetail.MaxBid = Convert.ToDouble(csvDic[EKRulesBackupDetail.MaxBid.ToString()]);
                mKRulesBackupDetail.MaxBidType = (EFixedBidType)Convert.ToInt32(csvDic[EKRulesBackupDetail.MaxBidType.ToString()]);
                mKRulesBackupDetail.IsEnableEstimate = Convert.ToInt32(csvDic[EKRulesBackupDetail.IsEnableEstimate.ToString()]);
                mKRulesBackupDetail.RegionType = (ERegionType)Convert.ToInt32(csvDic[EKRulesBackupDetail.RegionType.ToString()]);
                mKRulesBackupDetail.Region = Convert.ToInt32(csvDic[EKRulesBackupDetail.Region.ToString()]);
                mKRulesBackupDetail.DefaultRegion = Convert.ToInt32(csvDic[EKRulesBackupDetail.DefaultRegion.ToString()]);
                mKRulesBackupDetail.MinBid = Convert.ToDouble(csvDic[EKRulesBackupDetail.MinBid.ToString()]);
                mKRulesBackupDetail.Ways = (EBiddingWays)Convert.ToInt32(csvDic[EKRulesBackupDetail.Ways.ToString()]);
                mKRulesBackupDetail.StartDate = Convert.ToDateTime(csvDic[EKRulesBackupDetail.StartDate.ToString()]);
                mKRulesBackupDetail.EndDate = Convert.ToDateTime(csvDic[EKRulesBackupDetail.EndDate.ToString()]);
                mKRulesBackupDetail.ScheduleInterval = Convert.ToInt32(csvDic[EKRulesBackupDetail.ScheduleInterval.ToString()]);
                mKRulesBackupDetail.OptHours = csvDic[EKRulesBackupDetail.OptHours.ToString()];
                mKRulesBackupDetail.Priority = (EPriority)Convert.ToInt32(csvDic[EKRulesBackupDetail.Priority.ToString()]);
                mKRulesBackupDetail.Strategy = (EBiddingRulesStrategy)Convert.ToInt32(csvDic[EKRulesBackupDetail.Strategy.ToString()]);
                mKRulesBackupDetail.RestorePrice = Convert.ToDouble(csvDic[EKRulesBackupDetail.RestorePrice.ToString()]);
                mKRulesBackupDetail.VirtualHeight = Convert.ToDouble(csvDic[EKRulesBackupDetail.VirtualHeight.ToString()]);
                mKRulesBackupDetail.Type = (Bidding.Enum.BidEnum.EBiddingRulesType)Convert.ToInt32(csvDic[EKRulesBackupDetail.Type.ToString()]);
                mKRulesBackupDetail.CreateTime = Convert.ToDateTime(csvDic[EKRulesBackupDetail.CreateTime.ToString()]);
                mKRulesBackupDetail.UpdateTime = Convert.ToDateTime(csvDic[EKRulesBackupDetail.UpdateTime.ToString()]);

                // TimeIntervalRules is read only when Ways is 分时调价. For other ways the column is
                // ignored even if present.
                if (mKRulesBackupDetail.Ways == EBiddingWays.分时调价 && csvDic.ContainsKey(EKRulesBackupDetail.TimeIntervalRules.ToString()))
                    mKRulesBackupDetail.TimeIntervalRules = csvDic[EKRulesBackupDetail.TimeIntervalRules.ToString()];
                // These two columns are optional, so files without them still parse and leave the
                // properties at their defaults.
                if (csvDic.ContainsKey(EKRulesBackupDetail.OutOfTimeInterval.ToString()))
                    mKRulesBackupDetail.OutOfTimeInterval = (EOutOfTimeInterval)Convert.ToInt32(csvDic[EKRulesBackupDetail.OutOfTimeInterval.ToString()]);
                if (csvDic.ContainsKey(EKRulesBackupDetail.MinBidType.ToString()))
                    mKRulesBackupDetail.MinBidType = (EFixedBidType)Convert.ToInt32(csvDic[EKRulesBackupDetail.MinBidType.ToString()]);
                return mKRulesBackupDetail;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("转化为计划需要的类型时出现异常: ", ex);
                return null;
            }
        }

        /// <summary>
        /// Builds an MTabs from a row with TabID, TabName, IDType and TabColor columns. A missing
        /// column or an unparsable number is logged and gives null.
        /// </summary>
        public static MTabs ConvertToMTabs(Dictionary<string, string> csvDic)
        {
            try
            {
                MTabs mTabs = new();
                mTabs.TabID = Convert.ToInt32(csvDic[ETabs.TabID.ToString()]);
                mTabs.TabName = csvDic[ETabs.TabName.ToString()];
                mTabs.IDType = (TabType)Convert.ToInt32(csvDic[ETabs.IDType.ToString()]);
                mTabs.TabColor = csvDic[ETabs.TabColor.ToString()];
                return mTabs;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error($"转化为计划需要的类型时出现异常: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Maps a display name to a PriceRatioType. Only the two names listed are matched; any
        /// other string, including null, falls back to 推广地区.
        /// </summary>
        public static PriceRatioType GetPriceRatioType(string name)
        {
            switch (name)
            {
                case "业务层级": return PriceRatioType.业务层级;
                case "推广对象": return PriceRatioType.推广对象;
                default: return PriceRatioType.推广地区;
            }
        }

        /// <summary>
        /// Packages one backup together with this class's callbacks so SetMainManager can drive it:
        /// PutSoftData for upload, GenerateItemsFromCsv for parsing a download, and UpdateDataBase
        /// for storing it. The backup's uuid, name and UpdateTime are copied into the parameter
        /// alongside them.
        /// </summary>
        public static CheckBackupParameter<MKRulesBackupDetail> GenerateCheckBackupParameter(DBKey dbkey, MKRulesBackup MKRulesBackup)
        {
            CheckBackupParameter<MKRulesBackupDetail> parameter = new CheckBackupParameter<MKRulesBackupDetail>();
            parameter.DbKey = dbkey;
            parameter.BackupObj = MKRulesBackup;
            parameter.Backupuuid = MKRulesBackup.Backupuuid;
            parameter.BackupName = MKRulesBackup.BackupName;
            parameter.UpdateTime = MKRulesBackup.UpdateTime;
            parameter.YunType = YunType;
            parameter.GenerateItemsFromCsv = GenerateItemsFromCsv;
            parameter.UpdateDataBase = UpdateDataBase;
            parameter.PutSoftData = PutSoftData;
            return parameter;
        }

        /// <summary>
        /// Merges two backup lists by Backupuuid and tags each entry with an EOpera. SyncData
        /// passes the cloud list first and the local list second. So a cloud-only entry gets None;
        /// a local-only entry gets Delete if it was downloaded (下载成功) or Download otherwise; an
        /// entry in both gets Backup and is returned as its local object.
        /// </summary>
        public static List<MKRulesBackup> CompareBackupList(List<MKRulesBackup> lKRulesBackups, List<MKRulesBackup> lcKRulesBackups)
        {
            List<MKRulesBackup> backups = new List<MKRulesBackup>();
            foreach (var lItem in lKRulesBackups)
            {
                var plan = lcKRulesBackups.Find(backup => backup.Backupuuid == lItem.Backupuuid);
                if (plan == null)
                {
                    lItem.EOpera = EBackupOpera.None;
                    backups.Add(lItem);
                }
            }
            foreach (var lcItem in lcKRulesBackups)
            {
                var lKRulesBackup = lKRulesBackups.Find(backup => backup.Backupuuid == lcItem.Backupuuid);
                if (lKRulesBackup == null)
                {
                    if (lcItem.BackupStatus == EBackupStatus.下载成功)
                        lcItem.EOpera = EBackupOpera.Delete;
                    else
                        lcItem.EOpera = EBackupOpera.Download;
                    backups.Add(lcItem);
                }
                else
                {
                    lcItem.EOpera = EBackupOpera.Backup;
                    backups.Add(lcItem);
                }
            }
            return backups;
        }

        /// <summary>
        /// Starts a background sync of the backup list and returns at once. On a thread pool thread
        /// it reads the local backups and the cloud file list, tags each entry with
        /// CompareBackupList, applies deletes, checks the rest with SetMainManager.CheckBackup,
        /// then downloads those that need it one at a time. ioruordleft runs on the main form with
        /// false after a local delete, true for a cloud-only entry, and null after a download
        /// attempt; loadLeftComplete follows each download callback.
        /// </summary>
        public static void SyncData(DBKey dbKey, Action<MKRulesBackup, bool?> ioruordleft, Action loadLeftComplete = null)
        {
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.BidKeyword, 2004000L, "规则模板备份-获取本端数据|网站数据", "");

            ThreadPool.QueueUserWorkItem(new WaitCallback(obj =>
            {
                try
                {
                    var lKRulesBackups = BKRulesBackupBase.GetList(dbKey);
                    // If the cloud list cannot be fetched, the sync stops here without touching
                    // local data.
                    if (!SetMainManager.GetAllFSoftDataItem(YunType, out List<Jwsem.MainSDK.V2.MyModels.File.FileSoftData_ItemRsp> FSoftDataItems, true)) return;

                    var lcKRulesBackups = new List<MKRulesBackup>();
                    foreach (var item in FSoftDataItems)
                    {
                        // Cloud entries carry only the uuid, the name, and the cloud creation time
                        // as both timestamps.
                        var backup = new MKRulesBackup
                        {
                            Backupuuid = item.fid,
                            BackupName = item.dc,
                            CreateTime = item.cdd,
                            UpdateTime = item.cdd,
                        };
                        lcKRulesBackups.Add(backup);
                    }

                    var backups = CompareBackupList(lcKRulesBackups, lKRulesBackups);
                    var list = new List<CheckBackupParameter<MKRulesBackupDetail>>();
                    foreach (var item in backups)
                    {
                        //删除
                        if (item.EOpera == EBackupOpera.Delete)
                        {
                            // Only a successful local delete is reported to the UI.
                            if (BKRulesBackup.DeleteRulesBackup(dbKey, item.Backupuuid))
                                InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                            {
                                ioruordleft(item, false);
                            });
                        }
                        else
                        {
                            if (item.EOpera == EBackupOpera.None)
                            {
                                // A cloud-only entry is shown first, then its UpdateTime is reset
                                // to DateTime.MinValue. It then falls through to CheckBackup like
                                // the other entries.
                                InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                               {
                                   ioruordleft(item, true);
                               });
                                item.UpdateTime = new DateTime();
                            }
                            //已存在取消操作滴
                            if (item.EOpera == EBackupOpera.Download && BackupStatusDic.ContainsKey(item.Backupuuid))
                                item.BackupStatus = EBackupStatus.正在进行;
                            else
                            {
                                // Every entry that reaches here is checked, except Download
                                // entries already in BackupStatusDic. CheckBackup's Result sets
                                // the status shown: true gives 下载中, null gives 下载成功, and false
                                // gives 正在进行.
                                var parameter = GenerateCheckBackupParameter(dbKey, item);
                                parameter = SetMainManager.CheckBackup(parameter);
                                list.Add(parameter);

                                //检查操作状态
                                item.BackupStatus =
                                    parameter.Result == true ? EBackupStatus.下载中
                                        : (parameter.Result == null ? EBackupStatus.下载成功 : EBackupStatus.正在进行);
                            }
                        }
                    }

                    //下载操作
                    foreach (var parameter in list)
                    {
                        // Second pass over the checked entries. Downloads run one after another on
                        // this same worker thread.
                        if (parameter.BackupObj == null) continue;
                        // A null Result needs no download, but the cloud name may have changed, so
                        // only the local name is refreshed.
                        if (parameter.Result is null)
                        {
                            KeywordRulesBackupHelper.UpdateBackupName(dbKey, parameter.FSoftDataItem.fid, parameter.FSoftDataItem.dc);
                            continue;
                        }
                        var mKRulesBackup = parameter.BackupObj as MKRulesBackup;
                        // A BackupObj that is not an MKRulesBackup ends the whole pass, not just
                        // this entry.
                        if (mKRulesBackup == null) return;
                        // AddBackupTask fails when the uuid is already being processed, so the
                        // same backup is never downloaded twice at once.
                        if (!AddBackupTask(mKRulesBackup.Backupuuid, mKRulesBackup.BackupStatus)) continue;
                        try
                        {
                            // The status becomes 下载成功 only when UpdateData reports success, but
                            // the UI is told either way.
                            var result = SetMainManager.UpdateData(parameter);

                            if (result) mKRulesBackup.BackupStatus = EBackupStatus.下载成功;
                            InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                            {
                                ioruordleft(mKRulesBackup, null);
                                loadLeftComplete?.Invoke();
                            });
                        }
                        finally
                        {
                            // The finally frees the uuid even when UpdateData throws, so a later
                            // sync can retry it. The exception still ends this pass.
                            RemoveBackupTask(mKRulesBackup.Backupuuid);
                        }
                    }
                }
                catch (Exception ex)
                {
                    BidShenmaClientLog.Client.Print.Error("实时同步本地云端比较数据时出现异常: " + ex.Message);
                }
            }));
        }

        /// <summary>
        /// Records a successful upload locally. The backup header is inserted or updated with
        /// status 下载成功 and lDateTime as both creation and update time, then the details are stamped
        /// through BKRulesBackupDetail.UpdateLocTime. The two writes are not in a transaction, and
        /// errors are only logged.
        /// </summary>
        public static void UpdateLocTime(DBKey dbKey, string uuid, string name, DateTime lDateTime)
        {
            try
            {
                var plans = BKRulesBackupBase.GetList(dbKey, new List<SqlWhere> { new SqlWhere { ColumnName = EKRulesBackup.Backupuuid.ToString(), Value = uuid, Search = SearchSign.Equal } });
                if (plans.Count > 0)
                {
                    var mKRulesBackup = plans[0];
                    mKRulesBackup.BackupStatus = EBackupStatus.下载成功;
                    mKRulesBackup.CreateTime = mKRulesBackup.UpdateTime = lDateTime;
                    BKRulesBackupBase.Update(dbKey, mKRulesBackup, new List<SqlWhere> { new SqlWhere { ColumnName = EKRulesBackup.Backupuuid.ToString(), Search = SearchSign.Equal, Value = uuid } });
                }
                else
                {
                    var plan = new MKRulesBackup
                    {
                        Backupuuid = uuid,
                        BackupName = name,
                        pinyin = PinYinConverter.GetFirst(name),
                        BackupStatus = EBackupStatus.下载成功,
                        CreateTime = lDateTime,
                        UpdateTime = lDateTime
                    };
                    BKRulesBackupBase.Insert(dbKey, plan);
                }
                BKRulesBackupDetail.UpdateLocTime(dbKey, uuid, lDateTime);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("本地备份成功更新更新时间时出现异常: ", ex);
            }
        }

        /// <summary>
        /// Renames the local backup to the cloud name and recomputes its pinyin initials. It writes
        /// nothing when no row matches or the name is already equal. Unlike the other writers here,
        /// it does not catch exceptions.
        /// </summary>
        public static void UpdateBackupName(DBKey dbKey, string uuid, string name)
        {
            var plans = BKRulesBackupBase.GetList(dbKey, new List<SqlWhere> { new SqlWhere { ColumnName = EKRulesBackup.Backupuuid.ToString(), Value = uuid, Search = SearchSign.Equal } });
            if (plans.Count > 0)
            {
                var mKRulesBackup = plans[0];
                if (mKRulesBackup.BackupName == name) return;
                mKRulesBackup.BackupName = name;
                mKRulesBackup.pinyin = PinYinConverter.GetFirst(mKRulesBackup.BackupName);
                BKRulesBackupBase.Update(dbKey, mKRulesBackup, new List<SqlWhere> { new SqlWhere { ColumnName = EKRulesBackup.Backupuuid.ToString(), Search = SearchSign.Equal, Value = uuid } });
            }
        }

        /// <summary>
        /// True while a task holds this uuid in BackupStatusDic.
        /// </summary>
        public static bool TasksAlreadyExist(string uuid)
        {
            return BackupStatusDic.ContainsKey(uuid);
        }

        /// <summary>
        /// Claims the uuid for a task. It returns false without changes if the uuid is already
        /// held; otherwise it stores the status and returns true. Each successful call should be
        /// paired with RemoveBackupTask, as SyncData does in a finally.
        /// </summary>
        public static bool AddBackupTask(string uuid, EBackupStatus status)
        {
            if (BackupStatusDic.ContainsKey(uuid)) return false;
            else
            {
                BackupStatusDic.Add(uuid, status);
                return true;
            }
        }

        /// <summary>
        /// Removing an absent uuid does nothing.
        /// </summary>
        public static void RemoveBackupTask(string uuid)
        {
            if (BackupStatusDic.ContainsKey(uuid))
                BackupStatusDic.Remove(uuid);
        }

        /// <summary>
        /// Uploads one backup. It builds or reuses a zip of the backup's CSV, sends it under the
        /// backup name, and on success stamps the local rows with the server creation time. It
        /// returns true only when the upload status is 成功. Every exit, including exceptions,
        /// reaches the finally, which shows the result message, releases the file task and deletes
        /// the temporary files.
        /// </summary>
        public static bool PutSoftData(DBKey dbkey, object backupObj)
        {
            bool state = false;
            string msg = string.Empty;
            List<string> deleteFiles = new List<string>();
            var mKRulesBackup = backupObj as MKRulesBackup;
            if (mKRulesBackup == null) return false;
            try
            {
                var tempFolderPath = Bidding.ManagerFile.CurrentUserTempPath;
                string filepath = string.Empty;
                // FileIsCreated returns a bool?. Null means no file task is registered for this
                // uuid, so one is registered and the zip is built here.
                var result = SetMainManager.FileIsCreated(mKRulesBackup.Backupuuid);
                if (result is null)
                {
                    SetMainManager.AddCreateFileTask(mKRulesBackup.Backupuuid);
                    // The zip path uses the same uuid, YunType and today's-date pattern as
                    // GenAndCheckFile, so both refer to the same file on the same day.
                    filepath = Path.Combine(tempFolderPath, mKRulesBackup.Backupuuid + "-" + YunType.ToString() + "-" + DateTime.Now.ToString("yyyy-MM-dd") + ".zip");
                    // Both the CSV and the zip are queued for deletion once the upload ends.
                    var files = GenerateCsv(dbkey, mKRulesBackup);
                    if (files.Count <= 0) return false;
                    MyCompression.MakeZipFile(files.ToArray(), filepath, 6, mKRulesBackup.Backupuuid, mKRulesBackup.Backupuuid);
                    SetMainManager.SetCreateFileResultInfo(mKRulesBackup.Backupuuid, filepath, CreateFileStatus.CreateSucess);
                    deleteFiles.AddRange(files);
                    deleteFiles.Add(filepath);
                }
                else
                {
                    // Otherwise another call already owns the file task, for example
                    // GenAndCheckFile. False is polled every 500 ms until it changes, then the
                    // registered result supplies the zip path. Only the zip is deleted afterwards,
                    // since GenAndCheckFile deletes its CSVs itself.
                    result = SetMainManager.FileIsCreated(mKRulesBackup.Backupuuid);
                    while (result == false)
                    {
                        Thread.Sleep(500);
                        result = SetMainManager.FileIsCreated(mKRulesBackup.Backupuuid);
                    }
                    if (!SetMainManager.GetCreateFileResult(mKRulesBackup.Backupuuid, out GenAndCheckFileResult cFileResult)) return false;
                    filepath = cFileResult.FilePath;
                    deleteFiles.Add(filepath);
                }

                // A missing zip fails the upload without sending anything.
                if (!File.Exists(filepath)) return false;
                var filename = mKRulesBackup.BackupName;
                var r = SetMainManager.PutSoftData(dbkey, YunType, mKRulesBackup.Backupuuid, filename, filepath, out msg);
                var data = r.body;
                if (data == null || r.status != ResutStatus.成功) return false;
                // Local backup times are set to the server's creation time, not the local clock,
                // and only after a successful response status.
                var lDateTime = SetMainManager.GetShortDateTime(data.cd);
                UpdateLocTime(dbkey, mKRulesBackup.Backupuuid, mKRulesBackup.BackupName, lDateTime);
                // state stays false on every earlier return, which makes the finally show the
                // failure message with msg appended.
                state = r.status == ResutStatus.成功;
                return state;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("上传或更新时出现异常: ", ex);
                return false;
            }
            finally
            {
                if (state)
                    OperatorLog.SetDisplayLog("备份文件“" + mKRulesBackup.BackupName + "”成功！");
                else OperatorLog.SetDisplayLog("备份文件“" + mKRulesBackup.BackupName + "”失败！" + msg);

                // Releases this uuid's file task on every outcome, whichever branch registered it.
                SetMainManager.RemoveCreateFileTask(mKRulesBackup.Backupuuid, out _);
                SetMainManager.DeleteFiles(deleteFiles);
            }
        }

        /// <summary>
        /// 压缩的文件是否小于指定容量
        /// </summary>
        public static GenAndCheckFileResult GenAndCheckFile(DBKey dbkey, object backupObjs)
        {
            // Starts as failure. Only the end of the loop sets IsSuccess, and unless that happens
            // the finally releases the file task of every backup in the list.
            GenAndCheckFileResult gACheckFileResult = new GenAndCheckFileResult { IsSuccess = false };
            var backups = backupObjs as List<MKRulesBackup>;
            if (backups == null) return gACheckFileResult;
            try
            {
                var tempFolderPath = Bidding.ManagerFile.CurrentUserTempPath;
                List<long> fileSizeList = new List<long>();
                foreach (var backup in backups)
                {
                    // Each backup is registered as Creating under the same path PutSoftData
                    // computes, then marked CreateSucess once its zip exists. A refused
                    // registration or a missing file stops the whole batch.
                    var filepath = Path.Combine(tempFolderPath, backup.Backupuuid + "-" + YunType.ToString() + "-" + DateTime.Now.ToString("yyyy-MM-dd") + ".zip");
                    if (!SetMainManager.SetCreateFileResultInfo(backup.Backupuuid, filepath, CreateFileStatus.Creating)) return gACheckFileResult;

                    List<string> files = new List<string>();
                    files = GenerateCsv(dbkey, backup);
                    // The CSV files are deleted after zipping, while the zip stays on disk for
                    // PutSoftData to pick up.
                    if (files.Count <= 0) return gACheckFileResult;
                    MyCompression.MakeZipFile(files.ToArray(), filepath, 6, backup.Backupuuid, backup.Backupuuid);
                    if (File.Exists(filepath))
                    {
                        FileInfo info = new FileInfo(filepath);
                        fileSizeList.Add(info.Length);
                    }
                    else return gACheckFileResult;

                    if (!SetMainManager.SetCreateFileResultInfo(backup.Backupuuid, filepath, CreateFileStatus.CreateSucess))
                        return gACheckFileResult;
                    SetMainManager.DeleteFiles(files);
                }

                // Sizes are reported in MB: the remaining cloud capacity, the total capacity, and
                // one size per zip in backup order.
                gACheckFileResult.IsSuccess = true;
                gACheckFileResult.ResCapacity = SetMainManager.ByteConvertToMB(SetMainManager.GetResidualCapacity());
                gACheckFileResult.SumCapacity = SetMainManager.ByteConvertToMB(AppGlobal.CloudBackupCapacity);
                gACheckFileResult.FileSize = SetMainManager.ByteConvertToMB(fileSizeList);
                return gACheckFileResult;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("压缩时出现异常: ", ex);

                foreach (var backup in backups)
                {
                    SetMainManager.RemoveCreateFileTask(backup.Backupuuid, out _);
                }
                return gACheckFileResult;
            }
            finally
            {
                if (!gACheckFileResult.IsSuccess)
                {
                    foreach (var backup in backups)
                        SetMainManager.RemoveCreateFileTask(backup.Backupuuid, out _);
                }
            }
        }
        #endregion

        #region 转圈圈
        /// <summary>
        /// Set while SelectAllCheckChanged writes the checkbox. The selection handlers return at
        /// once while it is true, so a programmatic checkbox change does not re-enter them.
        /// </summary>
        internal static bool isSyncingSelection = false;

        /// <summary>
        /// Selects every row. The selection dictionary is rebuilt from all indexes in
        /// BindingDataIndex and the grid is redrawn. The checkbox then shows checked if binding was
        /// complete when read, or the indeterminate state if it was not.
        /// </summary>
        internal static void SyncSelectionFromIndex()
        {
            try
            {
                if (isSyncingSelection) return;
                var complate = BKRulesBackupDetail.BindingComplate;
                BKRulesBackupDetail.SelectIndexDic.Clear();
                var selectIndex = BKRulesBackupDetail.BindingDataIndex.GetAll();
                if (selectIndex != null && selectIndex.Count > 0)
                {
                    foreach (var index in selectIndex)
                        BKRulesBackupDetail.SelectIndexDic.TryAdd(index, 0);
                }
                //更新
                BKRulesBackupDetail.BindingDataUpdate(mKey);
                if (complate)
                    SelectAllCheckChanged(true);
                else
                    SelectAllCheckChanged(null);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// Makes one index the whole selection. It neither redraws the grid nor updates the
        /// checkbox, leaving both to the caller.
        /// </summary>
        internal static void SelectSingleIndex(long sIndex)
        {
            try
            {
                if (isSyncingSelection) return;
                BKRulesBackupDetail.SelectIndexDic.Clear();
                BKRulesBackupDetail.SelectIndexDic.TryAdd(sIndex, 0);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// Clears the selection, redraws the grid and unchecks the box. With nothing selected it
        /// does nothing.
        /// </summary>
        internal static void RemoveSelectTrueHandler()
        {
            try
            {
                if (isSyncingSelection) return;
                if (BKRulesBackupDetail.SelectIndexDic.Count != 0)
                {
                    BKRulesBackupDetail.SelectIndexDic.Clear();
                    BKRulesBackupDetail.BindingDataUpdate(mKey);
                    SelectAllCheckChanged(false);
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// Sets the select-all checkbox on the UI thread: true means checked, false unchecked, null
        /// indeterminate. isSyncingSelection is raised around the write.
        /// </summary>
        static void SelectAllCheckChanged(bool? value)
        {
            InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, () =>
            {
                try
                {
                    isSyncingSelection = true;
                    RuleBackupDetail.SelectAllCheck.IsChecked = value;
                    isSyncingSelection = false;
                }
                catch (Exception ex)
                { BidShenmaClientLog.Controls.Print.Error(ex); }

            });
        }

        /// <summary>
        /// Empties the grid, sets the total and selected counts to 0, and unchecks the checkbox.
        /// The selection dictionary itself is not cleared here.
        /// </summary>
        internal static void ResetGridState()
        {
            try
            {
                RuleBackupDetail.CustomeGridList.BindingDataClear();
                RecordCountChanged("0");
                SelectedCountChanged("0");
                SelectAllCheckChanged(false);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// Copies other into detail through MKRulesBackupDetail.Copy. If detail is not an
        /// MKRulesBackupDetail, the resulting NullReferenceException is logged and nothing is
        /// copied.
        /// </summary>
        internal static void CopyDetail(object detail, object other)
        {
            try
            {
                var targetDetail = detail as MKRulesBackupDetail;
                var sourceDetail = other as MKRulesBackupDetail;
                targetDetail.Copy(sourceDetail);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// Returns the binding indexes between start and end, or an empty list unless the index
        /// holds more than end entries. With 100 entries, end 99 is served but end 100 gives an
        /// empty list.
        /// </summary>
        internal static List<long> GetBindingIndexRange(int start, int end)
        {
            try
            {
                List<long> indexes = new List<long>();
                if (BKRulesBackupDetail.BindingDataIndex != null && BKRulesBackupDetail.BindingDataIndex.GetCount() > end)
                {
                    indexes = BKRulesBackupDetail.BindingDataIndex[start, end];
                    return indexes;
                }
                return indexes;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return new List<long>();
            }
        }

        internal static ObservableCollection<object> LoadBindingPage(int page, int size)
        {
            return BKRulesBackupDetail.LoadDataByPost(page, size);
        }

        /// <summary>
        /// Shows the selected count and sets the checkbox from it. No rows or nothing selected
        /// gives unchecked; all rows selected gives checked; anything in between, such as 3 of 10,
        /// gives indeterminate.
        /// </summary>
        internal static void UpdateSelectAllState()
        {
            try
            {
                int selectIndex = BKRulesBackupDetail.SelectIndexDic.Count;
                int count = BKRulesBackupDetail.BindingDataIndex.GetCount();
                SelectedCountChanged(selectIndex.ToString());

                if (count == 0 || selectIndex == 0)
                {
                    SelectAllCheckChanged(false);
                }
                else if (selectIndex == count)
                {
                    SelectAllCheckChanged(true);
                }
                else
                {
                    SelectAllCheckChanged(null);
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// Sets IsSelected on a detail row. A non-detail object is logged and ignored.
        /// </summary>
        internal static void SetItemSelected(object obj, bool isForseSelected)
        {
            try
            {
                var data = obj as MKRulesBackupDetail;
                data.IsSelected = isForseSelected;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// Turns a header click into the requested sort. A missing column or direction restores
        /// SourceLoadSorts; otherwise a single-column sort replaces any earlier one. It then queues
        /// a refresh with the current key, and DataGridRefreshCallback reloads when the requested
        /// sort differs from the applied one.
        /// </summary>
        internal static void SortHandler(string columnName, ListSortDirection? sortDirection)
        {
            try
            {
                if (string.IsNullOrEmpty(columnName) || !sortDirection.HasValue)
                {
                    requestedSorts = BKRulesBackupDetail.SourceLoadSorts;
                }
                else
                {
                    SqlSort sort = new SqlSort();
                    sort.ColumnName = columnName;
                    switch (sortDirection)
                    {
                        case ListSortDirection.Ascending:
                            sort.Order = Order.Asc;
                            break;

                        case ListSortDirection.Descending:
                            sort.Order = Order.Desc;
                            break;

                        default:
                            sort.Order = Order.Asc;
                            break;
                    }
                    requestedSorts = new List<SqlSort> { sort };
                }

                ToDisplayCenter(mKey);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// Pushes the current index count to the grid and to both counters, then fires
        /// GridSelectCountChanged. Call it after the index or the selection changes.
        /// </summary>
        internal static void RefreshBindingCounts()
        {
            try
            {
                RuleBackupDetail.CustomeGridList.UpdateBindingData(BKRulesBackupDetail.BindingDataIndex.GetCount());
                RecordCountChanged(BKRulesBackupDetail.BindingDataIndex.GetCount().ToString());
                SelectedCountChanged(BKRulesBackupDetail.SelectIndexDic.Count.ToString());
                RuleBackupDetail.CustomeGridList.GridSelectCountChanged?.Invoke();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// Like RefreshBindingCounts, but only updates the scroll extent and the total, leaving the
        /// selected count alone.
        /// </summary>
        internal static void UpdateScrollState()
        {
            try
            {
                RuleBackupDetail.CustomeGridList.UpdateBindingScroll(BKRulesBackupDetail.BindingDataIndex.GetCount());
                RecordCountChanged(BKRulesBackupDetail.BindingDataIndex.GetCount().ToString());
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// value is parsed with int.Parse inside the action run on the UI thread, so it must be a
        /// decimal integer string such as "0".
        /// </summary>
        internal static void RecordCountChanged(string value)
        {
            var mset = new Action(() =>
            {
                RuleBackupDetail.RecordCount.Total = int.Parse(value);
            });
            try
            {
                InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, mset);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// Same as RecordCountChanged, but sets the selected count Number instead of Total.
        /// </summary>
        internal static void SelectedCountChanged(string value)
        {
            var mset = new Action(() =>
            {
                RuleBackupDetail.RecordCount.Number = int.Parse(value);
            });
            try
            {
                InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, mset);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }
        #endregion

        #region 细调
        /// <summary>
        /// 左侧单机数据选中行变化时的检索条件
        /// </summary>
        public static DBKey mKey = null;

        //当前生效的排序条件
        private static List<SqlSort> appliedSorts = BKRulesBackupDetail.SourceLoadSorts;
        //最新请求的排序条件
        private static List<SqlSort> requestedSorts = BKRulesBackupDetail.SourceLoadSorts;

        //存查询条件
        private static List<SqlWhere> latestWheres = new List<SqlWhere>();

        private static SortType sortType = SortType.正序;
        /// <summary>
        /// Null until the first refresh callback, which seeds it with latestWheres.
        /// </summary>
        private static List<SqlWhere> appliedWheres = null;

        /// <summary>
        /// Group last used for a reload. It is compared against KeywordToolDataWAHelper's result.
        /// </summary>
        private static SqlGroup appliedGroup = new SqlGroup();
        private static SqlGroup idGroup = new SqlGroup();

        /// <summary>
        /// Queues a grid refresh for CurrentBackupUuid using akey. A null akey queues a task with
        /// two null slots, which the callback treats as a clear. Nothing is queued without a
        /// current uuid or a detail view.
        /// </summary>
        public static void ToDisplayCenter(DBKey akey)
        {
            try
            {
                if (String.IsNullOrEmpty(CurrentBackupUuid)) return;
                if (RuleBackupDetail != null)
                {
                    if (akey == null)
                    {
                        var task = new LIFOTaskItem(new object[2]);
                        _RefreshQueue.AddTask(task);
                    }
                    else
                    {
                        var task = new LIFOTaskItem(new object[] { akey, CurrentBackupUuid });
                        _RefreshQueue.AddTask(task);
                    }
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// Queues a task with no parameter, which makes the callback clear the grid and forget
        /// mKey.
        /// </summary>
        public static void ToClearDisplayCenter()
        {
            try
            {
                if (RuleBackupDetail != null)
                {
                    var task = new LIFOTaskItem(null);
                    _RefreshQueue.AddTask(task);
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// Forgets the applied key, so the next real key always differs and forces a full reload.
        /// </summary>
        static void DataGridRefreshItem()
        {
            try
            {
                mKey = null;
                BKRulesBackupDetail.BindingDataClear();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// Runs for each task the LIFO queue hands over. It compares, in order, the task's key, the
        /// requested sort, the current filter and the group against what was last applied. The
        /// first difference is recorded and triggers a full index reload with
        /// AsyncGetBindingDataIndex; if nothing differs, the grid is only redrawn. Checks after the
        /// first difference are skipped in that pass, so the reload uses the previously applied
        /// values for them.
        /// </summary>
        static void DataGridRefreshCallback(LIFOTaskItem item)
        {
            try
            {
                if (item == null || item.TaskParam == null)
                {
                    DataGridRefreshItem();
                    return;
                }
                // Tasks flagged TaskCancel are dropped without touching the grid.
                if (item.TaskCancel) return;
                var mkey = (item.TaskParam as object[])[0] as DBKey;
                var backupuuid = (item.TaskParam as object[])[1] as string;
                if (mkey == null || String.IsNullOrEmpty(mkey.Key))
                {
                    DataGridRefreshItem();
                    return;
                }
                bool isAction = false;

                //查询条件
                var wheres = RuleBackupDetail?.GetSqlWhere();
                // A null from GetSqlWhere keeps the previous filter.
                if (wheres != null) latestWheres = wheres;
                if (appliedWheres == null) appliedWheres = latestWheres;
                if (!isAction)
                {
                    // mKey takes a Copy of the task's key, which the next pass compares against.
                    if (DataGridDisplayHelper.CompareDBKey(mkey, mKey))
                        isAction = false;
                    else
                    {
                        isAction = true;
                    }
                    if (isAction)
                    {
                        if (mkey == null || String.IsNullOrEmpty(mkey.Key)) mKey = null;
                        else mKey = mkey.Copy();
                    }
                }

                if (!isAction)
                {
                    if (DataGridDisplayHelper.CompareSqlSort(appliedSorts, requestedSorts))
                        isAction = false;
                    else
                    {
                        isAction = true;
                    }
                    if (isAction)
                    {
                        appliedSorts = requestedSorts;//记录当前排序条件
                    }
                }

                if (!isAction)
                {
                    if (DataGridDisplayHelper.CompareSqlWhere(appliedWheres, latestWheres))
                        isAction = false;
                    else
                    {
                        isAction = true;
                    }
                    if (isAction)
                    {
                        appliedWheres = latestWheres;//记录当前搜索条件
                    }
                }

                if (!isAction)
                {
                    // KeywordToolDataWAHelper returns a new empty group every time, so this
                    // comparison is always against an empty group.
                    var sqlGroup = KeywordToolDataWAHelper();
                    if (DataGridDisplayHelper.CompareSqlGroup(appliedGroup, sqlGroup))
                        isAction = false;
                    else
                    {
                        isAction = true;
                    }
                    if (isAction)
                    {
                        appliedGroup = sqlGroup;
                    }
                }

                if (isAction)
                    BKRulesBackupDetail.AsyncGetBindingDataIndex(mkey, backupuuid, appliedWheres, appliedSorts, appliedGroup);
                else BKRulesBackupDetail.BindingDataUpdate(mkey);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// Refresh requests from ToDisplayCenter, ToClearDisplayCenter and SortHandler pass through
        /// this queue to DataGridRefreshCallback. Being a LIFO queue, it takes the newest request
        /// first.
        /// </summary>
        static LIFOTaskQueueManager _RefreshQueue = new LIFOTaskQueueManager(DataGridRefreshCallback);


        /// <summary>
        /// Always returns an empty SqlGroup.
        /// </summary>
        static SqlGroup KeywordToolDataWAHelper()
        {
            return new SqlGroup();
        }
        #endregion
    }
}
