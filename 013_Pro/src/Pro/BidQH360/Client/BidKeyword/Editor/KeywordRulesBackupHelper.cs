using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using Pro.Bidding;
using Pro.Bidding.Enum;
using static Pro.Bidding.Enum.BidEnum;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Bll.BidData;
using Pro.Common;
using Pro.Common.Tools;
using Pro.Bidding.SQLite;
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.MyModels;
using Jwsem.MainSDK.V2.MyModels.File;
using Jwsem.MainSDK.V2.MyEnums;
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.Common;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.AccountManager.Enum;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Enum;
using static Pro.BidQH360.Enum.QH360Enum;
using System.Collections.Concurrent;
using Collection = System.Collections.ObjectModel.ObservableCollection<object>;
using Pro.BidSqlite;
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// All members are static, so the backup status set, the bound key, the sort and search state
    /// and the detail control are shared by every caller in the process.
    /// </summary>
    public static class KeywordRulesBackupHelper
    {
        ///远程备份状态
        public static Dictionary<string, EBackupStatus> BackupStatusDic = new Dictionary<string, EBackupStatus>();
        ///云类型
        public static EFileYunType YunType = EFileYunType.eYingxiaoyun;
        ///加载左边备份数据
        public static Action<List<MKRulesBackup>> LoadLeftData;
        /// <summary>
        /// Key of the data currently bound to the grid. ToDisplayOnTaskEvent sets it when a task
        /// brings a different key and TBClear sets it to null. RefreshBindingData,
        /// ClearSelectionIfAny and ApplySort pass it on.
        /// </summary>
        public static DBKey mKey;
        /// <summary>
        /// Sorts used for the last load of binding data. It starts as the default SourceLoadSorts,
        /// and ToDisplayOnTaskEvent replaces it with LastSorts when the two differ, which triggers
        /// a reload.
        /// </summary>
        private static List<SqlSort> SourceSorts = Bll.BidData.BKRulesBackupDetail.SourceLoadSorts;
        /// <summary>
        /// Sorts last requested through ApplySort, or the default after the sort is cleared. A sort
        /// change is detected by comparing this with SourceSorts.
        /// </summary>
        private static List<SqlSort> LastSorts = Bll.BidData.BKRulesBackupDetail.SourceLoadSorts;
        /// <summary>
        /// Search conditions last read from the detail control in ToDisplayOnTaskEvent. When that
        /// read returns null, the previous value is kept.
        /// </summary>
        private static List<SqlWhere> LastLikes = new List<SqlWhere>();
        #region 搜索匹配
        //记录上次当前方式（SearchType）
        private static SortType menum = SortType.ByWords;
        /// <summary>
        /// Search conditions used for the last load. It stays null until the first display task,
        /// which seeds it from LastLikes so that the first run sees no search change.
        /// </summary>
        private static List<SqlWhere> LastWheres = null;
        //记录上次当前方式（SearchType）下，搜索框状态
        private static SqlGroup LastGroup = new SqlGroup();
        private static SqlGroup LastSearchBindGroup = new SqlGroup();
        #endregion
        //right
        public static KeywordRulesBackupDetail RuleBackupDetail { get; set; }
        ///选中备份Uuid
        public static string CurrentBackupUuid { get; set; }
        /// <summary>
        /// Set while UpdateSelectCheck writes the select-all checkbox. RefreshBindingData,
        /// SelectSingleIndex and ClearSelectionIfAny return at once while it is true, so the
        /// programmatic change does not feed back into the selection.
        /// </summary>
        internal static bool suppressUiEvents = false;
        /// <summary>
        /// ToDisplayCenter and ToClearDisplayCenter add tasks here, and ToDisplayOnTaskEvent
        /// handles them. A task with a null parameter means the grid should be cleared.
        /// </summary>
        private static LIFOTaskQueueManager Lifo_ToDisplay = new LIFOTaskQueueManager(ToDisplayOnTaskEvent);
        /// <summary>
        /// Exports one backup to &lt;Backupuuid&gt;.csv in the user's temp folder: a header line,
        /// then one line per detail that GenRuleByPage yields. Returns a one-path list, or an empty
        /// list when backupObj is not an MKRulesBackup or writing fails. PutSoftData and
        /// GenAndCheckFile both treat an empty list as failure.
        /// </summary>
        public static List<string> GenerateCsv(DBKey dbkey, object backupObj)
        {
            try
            {
                MKRulesBackup mKRulesBackup = backupObj as MKRulesBackup;
                if (mKRulesBackup == null)
                    return new List<string>();
                 
                string TempDir = ManagerFile.CurrentUserTempPath;
                List<string> files = new List<string>();               
                // The name depends only on the uuid, so each export of the same backup targets the
                // same file.
                string csvFile = Path.Combine(TempDir, mKRulesBackup.Backupuuid + ".csv");
                files.Add(csvFile);
                
                // append is false, so an earlier export of the same backup is overwritten.
                // Encoding.Unicode writes UTF-16 little-endian.
                using (StreamWriter writer = new StreamWriter(csvFile, false, Encoding.Unicode))
                {
                    writer.WriteLine(GenerateCsvHead());
                    // Rows are written as each page arrives, so the whole backup is never held in
                    // memory at once.
                    GenRuleByPage(dbkey, mKRulesBackup, (data) =>
                    {
                        writer.WriteLine(GenerateCSV(data));
                    });
                    writer.Flush();
                }
                return files;
            }
            catch (Exception ex)
            {
                // Any exception, including one raised while paging the database, is logged and
                // becomes an empty result.
                BidQH360ClientLog.Client.Print.Error("生成csv方法出错", ex);
                return new List<string>();
            }
        }
        /// <summary>
        /// 批量生成csv 备份数据
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="backupuuid"></param>
        /// <returns></returns>
        public static List<string> GenerateCsvByFolderuuid(DBKey dbkey, string backupuuid)
        {
            // Performs the same export as GenerateCsv, but the rows come from
            // BKRulesBackup.GetTempBackupDetailsByFolderuuid for the given uuid instead of from
            // GenRuleByPage.
            string TempDir = ManagerFile.CurrentUserTempPath;
            List<string> files = new List<string>();
            try
            {
                // The path is added to the list before the delete call, so DeleteFiles removes any
                // leftover file of that name before writing starts.
                string csvFile = Path.Combine(TempDir, backupuuid + ".csv");
                files.Add(csvFile);

                //生成之前清理临时数据
                SetMainManager.DeleteFiles(files);

                using (StreamWriter writer = new StreamWriter(csvFile, false, Encoding.Unicode))
                {
                    //先写入表头列名
                    writer.WriteLine(GenerateCsvHead());
                    //分页导出数据
                    BKRulesBackup.GetTempBackupDetailsByFolderuuid(dbkey, backupuuid, (data) =>
                    {
                        writer.WriteLine(GenerateCSV(data));//其后添加每行数据
                    });
                    writer.Flush();
                }
                return files;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("生成csv方法出错", ex);
                // On failure the list still holds the path, so a caller gets one entry even when
                // no complete file was written.
                return files;
            }

        }
        /// <summary>
        /// Builds the header row from the EKRulesBackupDetail enum names, 37 columns in all.
        /// GenerateCSV must write its fields in this same order, and ConvertToRulesBackupDetail
        /// looks values up by these names, so adding a column means changing all three together.
        /// </summary>
        static string GenerateCsvHead()
        {
            // 80 is only the starting capacity; the builder grows as the header is appended.
            StringBuilder sb = new StringBuilder(80);
            sb.Append(ColumnName.EKRulesBackupDetail.Backupuuid.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.KeywordID.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.Keyword.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.AccountID.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.AccountName.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.PlanID.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.PlanName.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.GroupID.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.GroupName.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.Device.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.ReplaceKeyword.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.BiddingPause.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.AdRankBegin.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.AdRankEnd.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.RankType.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.MaxBid.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.MaxBidType.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.IsEnableEstimate.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.RegionType.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.Region.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.DefaultRegion.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.MinBid.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.Ways.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.StartDate.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.EndDate.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.ScheduleInterval.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.OptHours.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.Priority.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.Strategy.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.RestorePrice.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.VirtualHeight.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.Type.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.CreateTime.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.UpdateTime.ToString());
            sb.Append(",");
            // The last three columns are read back only when present, so files written without
            // them still import.
            sb.Append(ColumnName.EKRulesBackupDetail.TimeIntervalRules.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.OutOfTimeInterval.ToString());
            sb.Append(",");
            sb.Append(ColumnName.EKRulesBackupDetail.MinBidType.ToString());
            return sb.ToString();
        }
        /// <summary>
        /// Builds one data row in the same column order as GenerateCsvHead. Enum fields are written
        /// as their integer values so that ConvertToRulesBackupDetail can cast them back with
        /// Convert.ToInt32. Text fields go through SetMainManager.CsvField, which quotes one holding a
        /// comma or a quote, so GetListFromCsv reads it back as one field.
        /// </summary>
        private static string GenerateCSV(MKRulesBackupDetail item)
        {
            StringBuilder sb = new StringBuilder(80);
            sb.Append(item.Backupuuid);
            sb.Append(",");
            sb.Append(item.KeywordID);
            sb.Append(",");
            sb.Append(SetMainManager.CsvField(item.Keyword));
            sb.Append(",");
            sb.Append(item.AccountID);
            sb.Append(",");
            sb.Append(SetMainManager.CsvField(item.AccountName));
            sb.Append(",");
            sb.Append(item.PlanID);
            sb.Append(",");
            sb.Append(SetMainManager.CsvField(item.PlanName));
            sb.Append(",");
            sb.Append(item.GroupID);
            sb.Append(",");
            sb.Append(SetMainManager.CsvField(item.GroupName));
            sb.Append(",");
            sb.Append((int)item.Device);
            sb.Append(",");
            sb.Append(SetMainManager.CsvField(item.ReplaceKeyword));
            sb.Append(",");
            sb.Append((int)item.BiddingPause);
            sb.Append(",");
            sb.Append(item.AdRankBegin);
            sb.Append(",");
            sb.Append(item.AdRankEnd);
            sb.Append(",");
            // RankType is written without a cast and read back with Convert.ToInt32.
            sb.Append(item.RankType);
            sb.Append(",");
            // Doubles and DateTimes are appended using the current culture's formatting.
            // ConvertToRulesBackupDetail parses them back with Convert, which also uses the
            // current culture.
            sb.Append(item.MaxBid);
            sb.Append(",");
            sb.Append((int)item.MaxBidType);
            sb.Append(",");
            sb.Append(item.IsEnableEstimate);
            sb.Append(",");
            sb.Append((int)item.RegionType);
            sb.Append(",");
            sb.Append(item.Region);
            sb.Append(",");
            sb.Append(item.DefaultRegion);
            sb.Append(",");
            sb.Append(item.MinBid);
            sb.Append(",");
            sb.Append((int)item.Ways);
            sb.Append(",");
            sb.Append(item.StartDate);
            sb.Append(",");
            sb.Append(item.EndDate);
            sb.Append(",");
            sb.Append(item.ScheduleInterval);
            sb.Append(",");
            sb.Append(SetMainManager.CsvField(item.OptHours));
            sb.Append(",");
            sb.Append((int)item.Priority);
            sb.Append(",");
            sb.Append((int)item.Strategy);
            sb.Append(",");
            sb.Append(item.RestorePrice);
            sb.Append(",");
            sb.Append(item.VirtualHeight);
            sb.Append(",");
            sb.Append((int)item.Type);
            sb.Append(",");
            sb.Append(item.CreateTime);
            sb.Append(",");
            sb.Append(item.UpdateTime);
            sb.Append(",");
            sb.Append(SetMainManager.CsvField(item.TimeIntervalRules));
            sb.Append(",");
            sb.Append((int)item.OutOfTimeInterval);
            sb.Append(",");
            sb.Append((int)item.MinBidType);
            return sb.ToString();
        }
        /// <summary>
        /// Passes every detail of a backup to setDetail and returns how many it passed. When
        /// SelKeywordIds is null, it pages through the stored details of Backupuuid. Otherwise it
        /// asks BKRulesBackup.GetTempBackupDetails for the selected keyword IDs in batches.
        /// </summary>
        public static int GenRuleByPage(DBKey key, MKRulesBackup mKRulesBackup, Action<MKRulesBackupDetail> setDetail, int pagesize = 5000)
        {
            int index = 0;
            // A null callback returns 0 without querying. In paging mode, so does an empty
            // Backupuuid.
            if (setDetail == null) return index;
            if (mKRulesBackup.SelKeywordIds == null)
            {
                if (string.IsNullOrEmpty(mKRulesBackup.Backupuuid)) return index;
                int SkipCount = 0;
                while (true)
                {
                    // SqlLimit Index is the skip count, stepped by pagesize. Example: with 12000
                    // rows and 5000 per page, reads start at 0, 5000 and 10000 and return 5000,
                    // 5000 and 2000 rows. A fourth read at 15000 comes back empty and ends the
                    // loop with 12000.
                    List<MKRulesBackupDetail> lMKRulesBackupDetails = BKRulesBackupDetail.GetDetaillList(key, mKRulesBackup.Backupuuid, new SqlLimit()
                    {
                        Index = SkipCount,
                        Length = pagesize
                    });
                    foreach (var item in lMKRulesBackupDetails)
                        setDetail(item);
                    // Only an empty page stops the loop, so a short last page is always followed
                    // by one more query.
                    if (lMKRulesBackupDetails == null || !(lMKRulesBackupDetails.Count > 0))
                    {
                        break;
                    }
                    SkipCount += pagesize;
                    index += lMKRulesBackupDetails.Count;
                }

            }
            else
            {
                // IDs are collected into a batch that is sent once its count exceeds pagesize, so
                // each full batch holds pagesize + 1 IDs. Example: 12000 IDs with pagesize 5000
                // are sent as 5001, 5001 and a remainder of 1998.
                List<long> lSelKeywordIds = new List<long>();
                foreach (long longid in mKRulesBackup.SelKeywordIds)
                {
                    lSelKeywordIds.Add(longid);
                    if (lSelKeywordIds.Count > pagesize)
                    {
                        List<MKRulesBackupDetail> lMKRulesBackupDetails = BKRulesBackup.GetTempBackupDetails(key, mKRulesBackup, lSelKeywordIds);
                        foreach (var item in lMKRulesBackupDetails)
                            setDetail(item);
                        index += lMKRulesBackupDetails.Count;
                        lSelKeywordIds = new List<long>();
                    }
                }
                // Sends the leftover IDs. When the ID count is an exact multiple of pagesize + 1,
                // nothing is left and no query runs; 10002 IDs give two full batches and no
                // remainder.
                if (lSelKeywordIds.Count > 0)
                {
                    List<MKRulesBackupDetail> lMKRulesBackupDetails = BKRulesBackup.GetTempBackupDetails(key, mKRulesBackup, lSelKeywordIds);
                    foreach (var item in lMKRulesBackupDetails)
                        setDetail(item);
                    index += lMKRulesBackupDetails.Count;
                }
            }
            return index;
        }
        /// <summary>
        /// Merges downloaded CSV rows into the local database for one cloud file (fid). It first
        /// creates or refreshes the backup header, then reconciles the details by KeywordID.
        /// Returns false when Items is not a List&lt;MKRulesBackupDetail&gt; or when applying the rows fails.
        /// </summary>
        public static bool UpdateDataBase(DBKey dbKey, CheckBackupParameter<MKRulesBackupDetail> cbParameter)
        {
            try
            {
                List<MKRulesBackupDetail> localItem = cbParameter.Items as List<MKRulesBackupDetail>;
                if (localItem == null)
                    return false;
                // Looks up the backup header whose Backupuuid equals the cloud file id fid.
                List<MKRulesBackup> lMKRulesBackup = BKRulesBackupBase.GetList(dbKey, new List<SqlWhere>() {
                    new SqlWhere()
                    {
                        ColumnName = ColumnName.EKRulesBackup.Backupuuid.ToString(),
                        Value = cbParameter.FSoftDataItem.fid,
                        Search=SearchSign.Equal
                    }
                });
                // An existing header is marked FSyncLocal and both its times are set to the cloud
                // date cdd; otherwise a new header is inserted with the cloud name dc. Either way
                // the header exists before the details are touched.
                if (lMKRulesBackup.Count > 0)
                {
                    MKRulesBackup mKRulesBackup = lMKRulesBackup[0];
                    mKRulesBackup.BackupStatus = EBackupStatus.FSyncLocal;
                    mKRulesBackup.CreateTime = mKRulesBackup.UpdateTime = cbParameter.FSoftDataItem.cdd;
                    BKRulesBackupBase.Update(dbKey, mKRulesBackup, new List<SqlWhere>() {
                    new SqlWhere(){
                    ColumnName = ColumnName.EKRulesBackup.Backupuuid.ToString(),
                    Search=SearchSign.Equal,
                    Value = mKRulesBackup.Backupuuid
                    }
                    });
                }
                else
                {
                    MKRulesBackup mKRulesBackup = new MKRulesBackup();
                    mKRulesBackup.Backupuuid = cbParameter.FSoftDataItem.fid;
                    mKRulesBackup.BackupName = cbParameter.FSoftDataItem.dc;
                    mKRulesBackup.pinyin = PinYinConverter.GetFirst(cbParameter.FSoftDataItem.dc);
                    mKRulesBackup.BackupStatus = EBackupStatus.FSyncLocal;
                    mKRulesBackup.CreateTime = cbParameter.FSoftDataItem.cdd;
                    mKRulesBackup.UpdateTime = cbParameter.FSoftDataItem.cdd;
                    BKRulesBackupBase.Insert(dbKey, mKRulesBackup);
                }
                List<long> localKeywordIds = new List<long>();
                foreach (var item in localItem)
                    localKeywordIds.Add(item.KeywordID);
                // Keyword IDs that GetDetaill returns for this backup from the local database.
                // Each ID matched by a CSV row is removed below, so the IDs that remain are the
                // ones absent from the downloaded file.
                List<long> cloudKeywordIds = BKRulesBackupDetail.GetDetaill(dbKey, cbParameter.FSoftDataItem.fid);
                List<MKRulesBackupDetail> deleteItems = new List<MKRulesBackupDetail>();
                List<MKRulesBackupDetail> insertItems = new List<MKRulesBackupDetail>();
                // Splits the rows by KeywordID. Example: stored IDs {1, 2, 3} and file rows {2, 3,
                // 4} send rows 2 and 3 to deleteItems, which are passed to Update, send row 4 to
                // insertItems, and leave ID 1 for the delete. If a stored KeywordID appears twice
                // in the file, its second row goes to insertItems, because the first match already
                // removed the ID.
                foreach (MKRulesBackupDetail item in localItem)
                {
                    if (cloudKeywordIds.Contains(item.KeywordID))
                    {
                        cloudKeywordIds.Remove(item.KeywordID);
                        deleteItems.Add(item);
                    }
                    else
                        insertItems.Add(item);
                }
                //删除云端新的批量推广配置规则记录
                List<SqlWhere> lSqlWhere = new List<SqlWhere>(){
                        new SqlWhere(){
                        // Limits the delete to this backup, so the same keyword IDs in other
                        // backups are kept.
                        ColumnName=ColumnName.EKRulesBackupDetail.Backupuuid.ToString(),
                        Value=cbParameter.FSoftDataItem.fid,
                        Search = SearchSign.Equal,
                        Connection = ConnectionSign.AND
                        },
                    new SqlWhere(){
                        ColumnName=ColumnName.EKRulesBackupDetail.KeywordID.ToString(),
                        Value = cloudKeywordIds.ToArray(),
                        Search = SearchSign.Contain,
                        Connection = ConnectionSign.AND
                   }
                };
                // Removes the stored rows of this backup whose KeywordID is not in the file. The
                // insert and update that follow handle the rows that are in the file.
                BKRulesBackupDetail.Delete(dbKey, lSqlWhere);

                //添加新的批量推广配置规则
                BKRulesBackupDetail.Insert(dbKey, insertItems);

                //更新批量推广配置规则
                BKRulesBackupDetail.Update(dbKey, deleteItems);
                return true;
            }
            catch (Exception ex)
            {
                // The error is logged and the method reports false to its caller.
                BidQH360ClientLog.Client.Print.Error($"出现异常,错误信息:{ex.Message}");
                return false;
            }
        }
        /// <summary>
        /// 从Csv生成备份明细
        /// </summary>
        /// <param name="cBParameter"></param>
        public static void GenerateItemsFromCsv(CheckBackupParameter<MKRulesBackupDetail> cBParameter)
        {
            // Only an empty TempDir stops here, and Items then keeps whatever it held before.
            if (cBParameter.TempDir == string.Empty)
                return;
            cBParameter.Items = GetRulsBackupDetails(cBParameter.Backupuuid, cBParameter.TempDir);
        }
        /// <summary>
        /// 从Csv读取备份明细
        /// </summary>
        /// <param name="backupuuid"></param>
        /// <param name="tempDir"></param>
        public static List<MKRulesBackupDetail> GetRulsBackupDetails(string backupuuid, string tempDir)
        {
            // Reads the file that GenerateCsv names, <backupuuid>.csv, and turns each row into a
            // detail through ConvertToRulesBackupDetail.
            string csvFile = Path.Combine(tempDir, backupuuid + ".csv");
            return SetMainManager.GetListFromCsv(csvFile, ConvertToRulesBackupDetail, false);
        }
        /// <summary>
        /// Builds a detail from one CSV row keyed by header name. A missing required column, or a
        /// value Convert cannot parse, throws; the error is logged and the row yields null.
        /// </summary>
        public static MKRulesBackupDetail ConvertToRulesBackupDetail(Dictionary<string, string> csvDic)
        {
            try
            {
                MKRulesBackupDetail item = new MKRulesBackupDetail();
                item.Backupuuid = csvDic[ColumnName.EKRulesBackupDetail.Backupuuid.ToString()];
                item.KeywordID = Convert.ToInt64(csvDic[ColumnName.EKRulesBackupDetail.KeywordID.ToString()]);
                item.Keyword = csvDic[ColumnName.EKRulesBackupDetail.Keyword.ToString()];
                item.AccountID = Convert.ToInt64(csvDic[ColumnName.EKRulesBackupDetail.AccountID.ToString()]);
                item.AccountName = csvDic[ColumnName.EKRulesBackupDetail.AccountName.ToString()];
                item.PlanID = Convert.ToInt64(csvDic[ColumnName.EKRulesBackupDetail.PlanID.ToString()]);
                item.PlanName = csvDic[ColumnName.EKRulesBackupDetail.PlanName.ToString()];
                item.GroupID = Convert.ToInt64(csvDic[ColumnName.EKRulesBackupDetail.GroupID.ToString()]);
                item.GroupName = csvDic[ColumnName.EKRulesBackupDetail.GroupName.ToString()];
                // Enum columns are cast from the integers GenerateCSV wrote. A number outside an
                // enum's defined values is still accepted by the cast.
                item.Device = (EDeviceType)Convert.ToInt32(csvDic[ColumnName.EKRulesBackupDetail.Device.ToString()]);
                item.ReplaceKeyword = csvDic[ColumnName.EKRulesBackupDetail.ReplaceKeyword.ToString()];
                item.BiddingPause = (EBiddingPause)Convert.ToInt32(csvDic[ColumnName.EKRulesBackupDetail.BiddingPause.ToString()]);
                item.AdRankBegin = Convert.ToInt32(csvDic[ColumnName.EKRulesBackupDetail.AdRankBegin.ToString()]);
                item.AdRankEnd = Convert.ToInt32(csvDic[ColumnName.EKRulesBackupDetail.AdRankEnd.ToString()]);
                item.RankType = Convert.ToInt32(csvDic[ColumnName.EKRulesBackupDetail.RankType.ToString()]);
                item.MaxBid = Convert.ToDouble(csvDic[ColumnName.EKRulesBackupDetail.MaxBid.ToString()]);
                item.MaxBidType = (EFixedBidType)Convert.ToInt32(csvDic[ColumnName.EKRulesBackupDetail.MaxBidType.ToString()]);
                item.IsEnableEstimate = Convert.ToInt32(csvDic[ColumnName.EKRulesBackupDetail.IsEnableEstimate.ToString()]);
                item.RegionType = (ERegionType)Convert.ToInt32(csvDic[ColumnName.EKRulesBackupDetail.RegionType.ToString()]);
                item.Region = Convert.ToInt32(csvDic[ColumnName.EKRulesBackupDetail.Region.ToString()]);
                item.DefaultRegion = Convert.ToInt32(csvDic[ColumnName.EKRulesBackupDetail.DefaultRegion.ToString()]);
                item.MinBid = Convert.ToDouble(csvDic[ColumnName.EKRulesBackupDetail.MinBid.ToString()]);
                item.Ways = (EBiddingWays)Convert.ToInt32(csvDic[ColumnName.EKRulesBackupDetail.Ways.ToString()]);
                item.StartDate = Convert.ToDateTime(csvDic[ColumnName.EKRulesBackupDetail.StartDate.ToString()]);
                item.EndDate = Convert.ToDateTime(csvDic[ColumnName.EKRulesBackupDetail.EndDate.ToString()]);
                item.ScheduleInterval = Convert.ToInt32(csvDic[ColumnName.EKRulesBackupDetail.ScheduleInterval.ToString()]);
                item.OptHours = csvDic[ColumnName.EKRulesBackupDetail.OptHours.ToString()];
                item.Priority = (EPriority)Convert.ToInt32(csvDic[ColumnName.EKRulesBackupDetail.Priority.ToString()]);
                item.Strategy = (EBiddingRulesStrategy)Convert.ToInt32(csvDic[ColumnName.EKRulesBackupDetail.Strategy.ToString()]);
                item.RestorePrice = Convert.ToDouble(csvDic[ColumnName.EKRulesBackupDetail.RestorePrice.ToString()]);
                item.VirtualHeight = Convert.ToDouble(csvDic[ColumnName.EKRulesBackupDetail.VirtualHeight.ToString()]);
                item.Type = (EBiddingRulesType)Convert.ToInt32(csvDic[ColumnName.EKRulesBackupDetail.Type.ToString()]);
                item.CreateTime = Convert.ToDateTime(csvDic[ColumnName.EKRulesBackupDetail.CreateTime.ToString()]);
                item.UpdateTime = Convert.ToDateTime(csvDic[ColumnName.EKRulesBackupDetail.UpdateTime.ToString()]);
                // TimeIntervalRules is kept only for rows whose Ways is PPC_Automatic_Quarters.
                // For any other Ways value it keeps the default of a new MKRulesBackupDetail, even
                // if the column holds text.
                if (item.Ways == EBiddingWays.PPC_Automatic_Quarters && csvDic.ContainsKey(ColumnName.EKRulesBackupDetail.TimeIntervalRules.ToString()))
                    item.TimeIntervalRules = csvDic[ColumnName.EKRulesBackupDetail.TimeIntervalRules.ToString()];
                // OutOfTimeInterval and MinBidType are optional. When either column is absent, the
                // value from a new detail stays.
                if (csvDic.ContainsKey(ColumnName.EKRulesBackupDetail.OutOfTimeInterval.ToString()))
                    item.OutOfTimeInterval = (EOutOfTimeInterval)Convert.ToInt32(csvDic[ColumnName.EKRulesBackupDetail.OutOfTimeInterval.ToString()]);
                if (csvDic.ContainsKey(ColumnName.EKRulesBackupDetail.MinBidType.ToString()))
                    item.MinBidType = (EFixedBidType)Convert.ToInt32(csvDic[ColumnName.EKRulesBackupDetail.MinBidType.ToString()]);
                return item;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error($"格式化转换出错,错误信息:{ex.Message}");
                return null;
            }
        }
        /// <summary>
        /// Applies the same row-to-object pattern to tab records: four columns read by name, with
        /// any failure logged and null returned.
        /// </summary>
        public static MTabs ConvertToMTabs(Dictionary<string, string> csvDic)
        {
            try
            {
                MTabs mTabs = new MTabs();
                mTabs.TabID = Convert.ToInt32(csvDic[ColumnName.ETabs.TabID.ToString()]);
                mTabs.TabName = csvDic[ColumnName.ETabs.TabName.ToString()];
                mTabs.IDType = (TabType)Convert.ToInt32(csvDic[ColumnName.ETabs.IDType.ToString()]);
                mTabs.TabColor = csvDic[ColumnName.ETabs.TabColor.ToString()];
                return mTabs;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error($"格式化转换出错,错误信息:{ex.Message}");
                return null;
            }
        }
        /// <summary>
        /// Maps a platform name to its price ratio type by exact, case-sensitive match. Any other
        /// value, including null, gives BaiduRatio.
        /// </summary>
        public static PriceRatioType GetPriceRatioType(string name)
        {
            switch (name)
            {
                case "Bing": return PriceRatioType.BingRatio;
                case "360": return PriceRatioType.S360Ratio;
                default: return PriceRatioType.BaiduRatio;
            }
        }
        /// <summary>
        /// 生成CheckBackupParameter
        /// </summary>
        /// <param name="MKRulesBackup"></param>
        /// <returns></returns>
        public static CheckBackupParameter<MKRulesBackupDetail> GenerateCheckBackupParameter(DBKey dbkey, MKRulesBackup MKRulesBackup)
        {
            // Bundles one backup with this class's callbacks (GenerateItemsFromCsv, UpdateDataBase
            // and PutSoftData) for SetMainManager.CheckBackup. For a download, SyncData has
            // already reset UpdateTime to its default before it is copied here.
            CheckBackupParameter<MKRulesBackupDetail> cbParameter = new CheckBackupParameter<MKRulesBackupDetail>();
            cbParameter.DbKey = dbkey;
            cbParameter.BackupObj = MKRulesBackup;
            cbParameter.Backupuuid = MKRulesBackup.Backupuuid;
            cbParameter.BackupName = MKRulesBackup.BackupName;
            cbParameter.UpdateTime = MKRulesBackup.UpdateTime;
            cbParameter.YunType = YunType;
            cbParameter.GenerateItemsFromCsv = GenerateItemsFromCsv;
            cbParameter.UpdateDataBase = UpdateDataBase;
            cbParameter.PutSoftData = PutSoftData;
            return cbParameter;
        }
        /// <summary>
        /// Labels backups for syncing by matching Backupuuid. As SyncData calls it, the first list
        /// is built from the cloud listing and the second from the local database. Cloud-only
        /// entries become FDownload, local-only entries become FDelCloud or FDelLocal, and entries
        /// in both lists become FUpdate. The returned items are the same objects, with EOpera set
        /// on them.
        /// </summary>
        public static List<MKRulesBackup> CompareBackupList(List<MKRulesBackup> lKRulesBackups, List<MKRulesBackup> lcKRulesBackups)
        {
            // Example: cloud {A, B} and local {B, C}, where C has status FSyncLocal, give A as
            // FDownload, C as FDelCloud, and B, the local object, as FUpdate.
            List<MKRulesBackup> lMKRulesBackup = new List<MKRulesBackup>();
            //在本地右面找不到云端左面的方案 为下载方案
            foreach (var item in lKRulesBackups)
            {
                // Find is a linear scan, so matching costs the product of the two list sizes.
                MKRulesBackup mKRulesBackup = lcKRulesBackups.Find((backup) => backup.Backupuuid == item.Backupuuid);
                if (mKRulesBackup == null)
                {
                    item.EOpera = EBackupOpera.FDownload;
                    lMKRulesBackup.Add(item);
                }
            }
            //在云端左面找不到本地右面的方案 为删除方案
            foreach (var item in lcKRulesBackups)
            {
                MKRulesBackup mKRulesBackup = lKRulesBackups.Find((backup) => backup.Backupuuid == item.Backupuuid);
                if (mKRulesBackup == null)
                {
                    // A local backup with status FSyncLocal that is no longer listed in the cloud
                    // becomes FDelCloud, which SyncData answers by deleting it locally. Any other
                    // status gives FDelLocal, which goes through CheckBackup.
                    if (item.BackupStatus == EBackupStatus.FSyncLocal)
                        item.EOpera = EBackupOpera.FDelCloud;
                    else
                        item.EOpera = EBackupOpera.FDelLocal;
                    lMKRulesBackup.Add(item);
                }
                //云端左面和本地右边都有的方案 为更新方案
                else
                {
                    // For entries in both lists the local object is kept, so its status and
                    // UpdateTime are what GenerateCheckBackupParameter copies.
                    item.EOpera = EBackupOpera.FUpdate;
                    lMKRulesBackup.Add(item);
                }
            }
            return lMKRulesBackup;
        }
        /// <summary>
        /// 同步数据
        /// </summary>
        public static void SyncData(DBKey dbKey,Action<MKRulesBackup, bool?> ioruordleft, Action loadLeftComplete = null)
        {
            // Records the refresh click before the background work starts.
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.RulesBackup, 2004000, "点击刷新", "");
            // The sync runs on a thread-pool thread. Every ioruordleft call goes through
            // InvokeHelper.Invoke on the main form, and any exception ends the whole pass and is
            // only logged.
            ThreadPool.QueueUserWorkItem((obj) =>
            {
                try
                {
                    //加载数据库里的备份数据
                    List<MKRulesBackup> lKRulesBackups = BKRulesBackupBase.GetList(dbKey, null);

                    //加载云服务器上的备份数据
                    List<FileSoftData_ItemRsp> allFSoftDatas;
                    // If the cloud listing cannot be read, the sync stops silently with nothing
                    // changed.
                    if (!SetMainManager.GetAllFSoftDataItem(YunType, out allFSoftDatas, true)) return;

                    List<MKRulesBackup> lcKRulesBackups = new List<MKRulesBackup>();
                    // Each cloud file becomes a header with its id fid as Backupuuid, its name dc,
                    // and cdd as both its create and update time.
                    foreach (var item in allFSoftDatas)
                    {
                        MKRulesBackup mKRulesBackup = new MKRulesBackup();
                        mKRulesBackup.Backupuuid = item.fid;
                        mKRulesBackup.BackupName = item.dc;
                        mKRulesBackup.CreateTime = item.cdd;
                        mKRulesBackup.UpdateTime = item.cdd;
                        lcKRulesBackups.Add(mKRulesBackup);
                    }

                    //获取同步备份数据
                    List<MKRulesBackup> lMKRulesBackup = CompareBackupList(lcKRulesBackups, lKRulesBackups);


                    List<CheckBackupParameter<MKRulesBackupDetail>> lcbParameter = new List<CheckBackupParameter<MKRulesBackupDetail>>();

                    //同步数据
                    foreach (var item in lMKRulesBackup)
                    {
                        // FDelCloud deletes the local copy, and the left list is told with false
                        // only when that delete succeeds.
                        if (item.EOpera == EBackupOpera.FDelCloud)//删除本地数据
                        {
                            if (BKRulesBackup.DeleteRulesBackup(dbKey, item.Backupuuid))
                                InvokeHelper.Invoke(SetMainManager.MainForm, () => { ioruordleft(item, false); });
                        }
                        else
                        {
                            // FDownload adds the new entry to the left list with true before its
                            // data is fetched.
                            if (item.EOpera == EBackupOpera.FDownload)
                            {
                                InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                                {
                                    ioruordleft(item, true);
                                });
                                item.UpdateTime = new DateTime();//设置成默认的值，使之后面的生成Detail不会被判断为更新模式
                            }
                            // A local-only backup that already has a running task in
                            // BackupStatusDic is only marked FAsyncCloud. Every other case runs
                            // CheckBackup now, one backup at a time on this thread.
                            if (item.EOpera == EBackupOpera.FDelLocal && BackupStatusDic.ContainsKey(item.Backupuuid))
                                item.BackupStatus = EBackupStatus.FAsyncCloud;
                            else
                            {
                                //构建同步数据所需with参数 加入后续执行列表
                                CheckBackupParameter<MKRulesBackupDetail> cbParameter = GenerateCheckBackupParameter(dbKey, item);
                                //开始创建文件    
                                cbParameter = SetMainManager.CheckBackup(cbParameter);
                                // Right after this, the CheckBackup result is mapped to the status
                                // held on the item: true gives FSyncSucessful, null gives
                                // FSyncLocal and false gives FAsyncCloud. Only the object changes
                                // at that point.
                                lcbParameter.Add(cbParameter);
                                //更新数据库
                                item.BackupStatus = cbParameter.Result == true ? EBackupStatus.FSyncSucessful : (!cbParameter.Result.HasValue ? EBackupStatus.FSyncLocal : EBackupStatus.FAsyncCloud);
                            }
                        }
                    }

                    // Second pass over the CheckBackup results, run after every backup has been
                    // checked.
                    foreach (var cbParameter in lcbParameter)
                    {
                        if (cbParameter.BackupObj == null)
                            continue;
                        // A null Result only brings the local name in line with the cloud name and
                        // skips loading any data.
                        if (!cbParameter.Result.HasValue)
                        {
                            UpdateBackupName(dbKey, cbParameter.FSoftDataItem.fid, cbParameter.FSoftDataItem.dc);
                            continue;
                        }
                        MKRulesBackup item = cbParameter.BackupObj as MKRulesBackup;
                        // Any object that is not an MKRulesBackup ends the whole second pass, not
                        // just this item.
                        if (item == null)
                            return;
                        // AddBackupTask acts as a per-uuid guard: a backup that is already
                        // registered is skipped. RemoveBackupTask below frees the uuid after its
                        // data has been applied.
                        if (!AddBackupTask(item.Backupuuid, item.BackupStatus))
                        {
                            continue;
                        }
                        // Applies the downloaded data, then marks the backup FSyncLocal and
                        // refreshes the left list with null before loadLeftComplete runs.
                        SetMainManager.UpdateData(cbParameter);
                        item.BackupStatus = EBackupStatus.FSyncLocal;
                        InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                        {
                            ioruordleft(item, null);
                            loadLeftComplete?.Invoke();
                        });
                        RemoveBackupTask(item.Backupuuid);
                    }

                }
                catch (Exception ex)
                {
                    BidQH360ClientLog.Client.Print.Error("同步失败:" + ex.Message);
                }
            }
            );
        }

        /// <summary>
        /// 检查数据库数据为最新并删除临时表数据，保存云端备份数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="uuid"></param>
        /// <param name="lDateTime"></param>
        public static void UpdateLocTime(DBKey dbKey, string uuid, string name, DateTime lDateTime)
        {
            try
            {
                // Performs the same header upsert as UpdateDataBase, but from an explicit uuid,
                // name and time. An existing header gets status FSyncLocal and both times set to
                // lDateTime; a missing one is inserted with those values.
                List<MKRulesBackup> lMKRulesBackup = BKRulesBackupBase.GetList(dbKey, new List<SqlWhere>() {
                    new SqlWhere()
                    {
                        ColumnName = ColumnName.EKRulesBackup.Backupuuid.ToString(),
                        Value = uuid,
                        Search=SearchSign.Equal
                    }
                });
                if (lMKRulesBackup.Count > 0)
                {
                    MKRulesBackup mKRulesBackup = lMKRulesBackup[0];
                    mKRulesBackup.BackupStatus = EBackupStatus.FSyncLocal;
                    mKRulesBackup.CreateTime = mKRulesBackup.UpdateTime = lDateTime;          
                    BKRulesBackupBase.Update(dbKey, mKRulesBackup, new List<SqlWhere>() {
                    new SqlWhere(){
                    ColumnName = ColumnName.EKRulesBackup.Backupuuid.ToString(),
                    Search=SearchSign.Equal,
                    Value = uuid
                    }});
                }
                else
                {
                    MKRulesBackup mKRulesBackup = new MKRulesBackup();
                    mKRulesBackup.Backupuuid = uuid;
                    mKRulesBackup.BackupName = name;
                    mKRulesBackup.pinyin = PinYinConverter.GetFirst(name);
                    mKRulesBackup.BackupStatus = EBackupStatus.FSyncLocal;
                    mKRulesBackup.CreateTime = lDateTime;
                    mKRulesBackup.UpdateTime = lDateTime;
                    BKRulesBackupBase.Insert(dbKey, mKRulesBackup);
                }
                // The details are stamped through BKRulesBackupDetail.UpdateLocTime only after the
                // header write succeeds. A failure in either step is logged and not reported to
                // the caller.
                BKRulesBackupDetail.UpdateLocTime(dbKey, uuid, lDateTime);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error($"上传方案信息时出现异常,错误信息:{ex.Message}");
            }
        }
        /// <summary>
        /// 远程更改名称，本地跟着变
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="uuid"></param>
        /// <param name="name"></param>
        public static void UpdateBackupName(DBKey dbKey, string uuid, string name)
        {
            // Nothing happens when no header has this uuid or the stored name already equals the
            // new one. Otherwise the name and its pinyin are updated together.
            List<MKRulesBackup> lMKRulesBackup = BKRulesBackupBase.GetList(dbKey, new List<SqlWhere>() {
                    new SqlWhere()
                    {
                        ColumnName = ColumnName.EKRulesBackup.Backupuuid.ToString(),
                        Value = uuid,
                        Search=SearchSign.Equal
                    }
                });
            if (lMKRulesBackup.Count > 0)
            {
                MKRulesBackup mKRulesBackup = lMKRulesBackup[0];
                if (mKRulesBackup.BackupName == name)
                    return;
                mKRulesBackup.BackupName = name;
                mKRulesBackup.pinyin = PinYinConverter.GetFirst(mKRulesBackup.BackupName);
                BKRulesBackupBase.Update(dbKey, mKRulesBackup, new List<SqlWhere>() {
                    new SqlWhere(){
                    ColumnName = ColumnName.EKRulesBackup.Backupuuid.ToString(),
                    Search=SearchSign.Equal,
                    Value = uuid
                    }});
            }
        }
        //检查是否有相应任务
        /// true：任务中有这个任务，false:任务中无这个任务
        public static bool TasksAlreadyExist(string uuid)
        {
            // Only the key is checked; the status stored with it is not consulted.
            return BackupStatusDic.ContainsKey(uuid);
        }
        //添加任务
        /// true：任务添加成功，false:任务没添加成功
        public static bool AddBackupTask(string uuid, EBackupStatus status)
        {
            // Check-then-add on the shared dictionary returns true only for the caller that
            // registers the uuid first, so registering a backup that is already busy returns
            // false.
            if (BackupStatusDic.ContainsKey(uuid))
                return false;
            BackupStatusDic.Add(uuid, status);
            return true;
        }
        //移除方案同步状态集合中的相应任务
        public static void RemoveBackupTask(string uuid)
        {
            // Removing a uuid that is not registered does nothing.
            if (BackupStatusDic.ContainsKey(uuid))
                BackupStatusDic.Remove(uuid);
        }
        /// <summary>
        /// Uploads one backup as a zip and returns true only when the cloud accepts it. The zip is
        /// built here when no generation task exists for the uuid; otherwise it is taken from the
        /// task GenAndCheckFile registered. On every path past the type check, the finally block
        /// logs the outcome, removes the task and deletes the temp files.
        /// </summary>
        public static bool PutSoftData(DBKey dbkey, object backupObj)
        {
            bool flag = false;
            // Stays empty unless SetMainManager.PutSoftData fills it, so the failure log may carry
            // no reason.
            string failDesc = string.Empty;
            List<string> files = new List<string>();
            MKRulesBackup mKRulesBackup = backupObj as MKRulesBackup;
            if (mKRulesBackup == null)
                return false;
            try
            {
                string TempDir = ManagerFile.CurrentUserTempPath;
                // When built here, the zip name joins Backupuuid, the cloud type name and the
                // current time to the second.
                string ZipFileName = string.Empty;
                //生成压缩文件
                bool? isCreated = SetMainManager.FileIsCreated(mKRulesBackup.Backupuuid);
                // A null FileIsCreated means there is no task for this uuid, so this call
                // registers one and builds the zip itself.
                if (!isCreated.HasValue)
                {
                    //添加 生成文件 任务
                    SetMainManager.AddCreateFileTask(mKRulesBackup.Backupuuid);
                    //开始创建文件
                    ZipFileName = Path.Combine(TempDir, mKRulesBackup.Backupuuid + "_" + YunType.ToString() + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".zip");
                    List<string> newFiles = GenerateCsv(dbkey, mKRulesBackup);
                    if (newFiles.Count <= 0)
                        return false;
                    MyCompression.MakeZipFile(newFiles.ToArray(), ZipFileName, 6, mKRulesBackup.Backupuuid, mKRulesBackup.Backupuuid);//生成zip文件
                    SetMainManager.SetCreateFileResultInfo(mKRulesBackup.Backupuuid, ZipFileName, CreateFileStatus.FOk);
                    // The CSV files and the zip are all temporary and are queued for deletion in
                    // the finally block.
                    files.AddRange(newFiles);
                    //添加待删除文件
                    files.Add(ZipFileName);
                }
                else
                {
                    //等待方案生成
                    isCreated = SetMainManager.FileIsCreated(mKRulesBackup.Backupuuid);
                    // A false state means another task is still building the zip. This polls every
                    // 500 ms until the state turns true or null, with no time limit, and then
                    // takes the zip path from the recorded result.
                    while (isCreated == false)
                    {
                        Thread.Sleep(500);
                        isCreated = SetMainManager.FileIsCreated(mKRulesBackup.Backupuuid);
                    }
                    GenAndCheckFileResult successFileResult;
                    //获取 生成文件 任务
                    if (!SetMainManager.GetCreateFileResult(mKRulesBackup.Backupuuid, out successFileResult))
                        return false;
                    ZipFileName = successFileResult.FilePath;
                    //添加待删除文件
                    files.Add(ZipFileName);
                }
                // Stops when the recorded path no longer points to an existing file.
                if (!File.Exists(ZipFileName))
                    return false;             
                string fileName = mKRulesBackup.BackupName;
                // The file is uploaded under the backup's display name and keyed by its uuid.
                Result<YunFileDownUrlRsp> fDownUrlRsp = SetMainManager.PutSoftData(dbkey, YunType, mKRulesBackup.Backupuuid, fileName, ZipFileName, out failDesc);
                // A missing response body or a non-success status counts as failure, because the
                // cloud time is read from the body.
                if (fDownUrlRsp.body == null || fDownUrlRsp.status != ResutStatus.Successfully)
                    return false;
                DateTime lDateTime = SetMainManager.GetShortDateTime(fDownUrlRsp.body.cd);
                // The local record is stamped with the cloud's time only after a successful
                // response status.
                UpdateLocTime(dbkey, mKRulesBackup.Backupuuid, mKRulesBackup.BackupName, lDateTime);

                // Always true here, because the status was checked above; flag decides which
                // message the finally block logs.
                flag = fDownUrlRsp.status == ResutStatus.Successfully;
                return flag;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("同步失败", ex);
                return false;
            }
            finally
            {
                // The finally block also runs for the early returns inside try, so a failed zip or
                // upload is still logged, frees its task and deletes its files.
                if (flag)
                    OperatorLog.SetDisplayLog($"手动上传方案信息{mKRulesBackup.BackupName}云上传成功");
                else
                    OperatorLog.SetDisplayLog($"手动上传方案信息{mKRulesBackup.BackupName}云上传失败,{failDesc}");
                GenAndCheckFileResult failFileResult;
                // The task is removed on success too, so a later upload of the same backup finds
                // no task and builds a new zip.
                SetMainManager.RemoveCreateFileTask(mKRulesBackup.Backupuuid, out failFileResult);
                //生成文件之后清理临时数据
                SetMainManager.DeleteFiles(files);
            }
        }
        /// <summary>
        /// Prebuilds zips for a list of backups and reports their sizes and the cloud capacity in
        /// MB. Each zip is registered as FPreparped before it is built and FOk after, the states
        /// PutSoftData waits on. The CSVs are deleted and the zips are kept for the upload.
        /// </summary>
        public static GenAndCheckFileResult GenAndCheckFile(DBKey dbkey, object backupObjs)
        {
            GenAndCheckFileResult genResult = new GenAndCheckFileResult() { IsSuccess = false };
            List<MKRulesBackup> mKRulesBackupList = backupObjs as List<MKRulesBackup>;
            if (mKRulesBackupList == null)
                return genResult;
            try
            {
                string TempDir = ManagerFile.CurrentUserTempPath;

                List<long> lFileSize = new List<long>();
                foreach (var mKRulesBackup in mKRulesBackupList)
                {
                    // If registering the FPreparped state returns false, the whole call stops with
                    // IsSuccess false.
                    string ZipFileName = Path.Combine(TempDir, mKRulesBackup.Backupuuid + "_" + YunType.ToString() + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".zip");
                    //添加 生成文件 任务
                    if (!SetMainManager.SetCreateFileResultInfo(mKRulesBackup.Backupuuid, ZipFileName, CreateFileStatus.FPreparped)) return genResult;
                    List<string> newFiles = new List<string>();
                    //生成多个csv文件
                    newFiles = GenerateCsv(dbkey, mKRulesBackup);
                    if (newFiles.Count <= 0)
                        return genResult;
                    MyCompression.MakeZipFile(newFiles.ToArray(), ZipFileName, 6, mKRulesBackup.Backupuuid, mKRulesBackup.Backupuuid);//生成zip文件
                    // A zip missing after the build counts as failure; otherwise its size in bytes
                    // is recorded.
                    if (File.Exists(ZipFileName))
                    {
                        FileInfo fileInfo = new FileInfo(ZipFileName);
                        lFileSize.Add(fileInfo.Length);
                    }
                    else
                        return genResult;
                    if (!SetMainManager.SetCreateFileResultInfo(mKRulesBackup.Backupuuid, ZipFileName, CreateFileStatus.FOk)) return genResult;

                    // Only the CSVs are deleted; the zip stays registered for PutSoftData to pick
                    // up.
                    SetMainManager.DeleteFiles(newFiles);
                }

                // Success requires every backup to be zipped, and the capacity and size figures
                // are filled in only then.
                genResult.IsSuccess = true;
                genResult.ResCapacity = SetMainManager.ByteConvertToMB(SetMainManager.GetResidualCapacity());
                genResult.SumCapacity = SetMainManager.ByteConvertToMB(AppGlobal.CloudBackupCapacity);
                genResult.FileSize = SetMainManager.ByteConvertToMB(lFileSize);
                return genResult;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("生成失败", ex);
                // On an exception every backup's task is removed, including those whose zip was
                // already built.
                foreach (var mKRulesBackup in mKRulesBackupList)
                {
                    GenAndCheckFileResult failFileResult;
                    SetMainManager.RemoveCreateFileTask(mKRulesBackup.Backupuuid, out failFileResult);
                }
                return genResult;
            }
            finally
            {
                // Any early return with IsSuccess false also removes the generation task of every
                // backup in the list.
                if (!genResult.IsSuccess)
                {
                    foreach (var mKRulesBackup in mKRulesBackupList)
                    {
                        GenAndCheckFileResult failFileResult;
                        SetMainManager.RemoveCreateFileTask(mKRulesBackup.Backupuuid, out failFileResult);
                    }
                }
            }
        }
        //ToDisplay及配套方法
        internal static void RefreshBindingData()
        {
            try
            {
                if (suppressUiEvents) return;
                // BindingComplate is read before the refresh. When it was true, the select-all box
                // is checked afterwards; otherwise it is set to null, the indeterminate state.
                bool? bselect = BKRulesBackupDetail.BindingComplate;
                // Rebuilds the selection from scratch so that every row in the binding data is
                // selected. TryAdd skips duplicate indexes, and the 0 values are not read here.
                BKRulesBackupDetail.SelectIndexDic.Clear();
                List<long> lShowDataIndexs = BKRulesBackupDetail.BindingDataIndex.GetAll();
                if (lShowDataIndexs != null && lShowDataIndexs.Count > 0)
                {
                    foreach (var i in lShowDataIndexs)
                        BKRulesBackupDetail.SelectIndexDic.TryAdd(i, 0);
                }
                BKRulesBackupDetail.BindingDataUpdate(mKey);
                //更新全选状态
                if (bselect == true)
                    UpdateSelectCheck(true);
                else
                    UpdateSelectCheck();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        //单个明细选择状态更改
        internal static void SelectSingleIndex(long value)
        {
            try
            {
                if (suppressUiEvents) return;
                // Replaces the whole selection with one index. The grid and the checkbox are not
                // refreshed here.
                BKRulesBackupDetail.SelectIndexDic.Clear();
                BKRulesBackupDetail.SelectIndexDic.TryAdd(value, 0);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        //全选更改
        internal static void ClearSelectionIfAny()
        {
            try
            {
                if (suppressUiEvents) return;
                // Does nothing when nothing is selected, so repeated calls do not redraw the grid.
                if (BKRulesBackupDetail.SelectIndexDic.Count != 0)
                {
                    BKRulesBackupDetail.SelectIndexDic.Clear();
                    BKRulesBackupDetail.BindingDataUpdate(mKey);
                    UpdateSelectCheck(false);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        //选项状态改变
        private static void UpdateSelectCheck(bool? value = null)
        {
            // The checkbox is written on the UI thread. A null value sets the indeterminate state,
            // and suppressUiEvents brackets only this assignment.
            InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, () =>
            {
                try
                {
                    //避免出现二次循环
                    suppressUiEvents = true;
                    RuleBackupDetail.SelectAllCheck.IsChecked = value;
                    suppressUiEvents = false;
                }
                catch (Exception ex)
                {
                    BidQH360ClientLog.Controls.Print.Error(ex);
                }
            });
        }
        internal static void ResetGridDisplay()
        {
            try
            {               
                // Empties the grid and shows zero totals with an unchecked box. The binding data
                // in BKRulesBackupDetail and mKey are left as they are; TBClear is what clears
                // those.
                RuleBackupDetail.CustomeGridList.BindingDataClear();
                SetTotalCountText("0");
                SetSelectedCountText("0");
                UpdateSelectCheck(false);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        //ChangeByPost及配套方法      
        internal static void CopyDetailItem(object taskitem_loaddata, object item)
        {
            try
            {
                // Both arguments must be MKRulesBackupDetail; anything else makes the Copy call
                // throw, and the error is logged.
                MKRulesBackupDetail taskloaddata = taskitem_loaddata as MKRulesBackupDetail;
                MKRulesBackupDetail local = item as MKRulesBackupDetail;
                taskloaddata.Copy(local);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        internal static List<long> GetIndexRange(int StartIndex, int EndIndex)
        {
            try
            {
                List<long> lshowIndex = new List<long>();
                // The slice is taken only when the index count is larger than EndIndex. Example:
                // with 100 indexes, EndIndex 99 returns a range and EndIndex 100 returns an empty
                // list.
                if (BKRulesBackupDetail.BindingDataIndex != null && BKRulesBackupDetail.BindingDataIndex.GetCount() > EndIndex)
                {
                    lshowIndex = BKRulesBackupDetail.BindingDataIndex[StartIndex, EndIndex];
                    return lshowIndex;
                }
                return lshowIndex;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return new List<long>();
            }
        }
        internal static Collection LoadDataPage(int sindex, int eindex)
        {
            return BKRulesBackupDetail.LoadDataByPost(sindex, eindex);
        }
        //Seleted改變時計算
        internal static void UpdateSelectState()
        {
            try
            {
                // Shows the selected count and sets the select-all box from it. If nothing is
                // shown or nothing is selected, the box is unchecked; if every shown row is
                // selected, it is checked; anything in between gives null. Example: 3 of 10
                // selected shows 3 and an indeterminate box.
                int hasselect = BKRulesBackupDetail.SelectIndexDic.Count;
                int hasshow = BKRulesBackupDetail.BindingDataIndex.GetCount();
                SetSelectedCountText(hasselect.ToString());
                if (hasshow == 0 || hasselect == 0)
                    UpdateSelectCheck(false);
                else if (hasselect == hasshow)
                    UpdateSelectCheck(true);
                else
                    UpdateSelectCheck();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        internal static void SetItemSelected(object localitem, bool value)
        {
            try
            {
                MKRulesBackupDetail local = localitem as MKRulesBackupDetail;
                // A non-detail item leaves local null, so this assignment throws and the error is
                // logged.
                local.IsSelected = value;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        internal static void ApplySort(string field, ListSortDirection? direction)
        {
            try
            {
                // An empty field or a null direction restores the default sorts. Otherwise a
                // single SqlSort on that column replaces any previous sort.
                if (string.IsNullOrEmpty(field) || direction == null)
                    LastSorts = Bll.BidData.BKRulesBackupDetail.SourceLoadSorts;
                else
                {
                    SqlSort sort = new SqlSort();
                    sort.ColumnName = field;
                    switch (direction)
                    {
                        case ListSortDirection.Ascending: sort.Order = Order.Asc; break;
                        case ListSortDirection.Descending: sort.Order = Order.Desc; break;
                        default: sort.Order = Order.Asc; break;
                    }
                    LastSorts = new List<SqlSort>() { sort };
                }
                // Queues a display task with the current key. If LastSorts now differs from
                // SourceSorts, that task reloads with the new sort. When mKey is null, the queued
                // task clears the grid instead.
                ToDisplayCenter(mKey);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }

        }
        internal static void UpdateGridCounts()
        {
            try
            {
                // Pushes the binding count to the grid and to both count labels, then raises
                // GridSelectCountChanged.
                RuleBackupDetail.CustomeGridList.UpdateBindingData(BKRulesBackupDetail.BindingDataIndex.GetCount());
                SetTotalCountText(BKRulesBackupDetail.BindingDataIndex.GetCount().ToString());
                SetSelectedCountText(BKRulesBackupDetail.SelectIndexDic.Count.ToString());
                //当bindingdata有变化时通知
                RuleBackupDetail.CustomeGridList.GridSelectCountChanged?.Invoke();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        internal static void UpdateScrollPosition()
        {

            try
            {
                // Works like UpdateGridCounts but goes through UpdateBindingScroll and leaves the
                // selected count unchanged.
                RuleBackupDetail.CustomeGridList.UpdateBindingScroll(BKRulesBackupDetail.BindingDataIndex.GetCount());
                SetTotalCountText(BKRulesBackupDetail.BindingDataIndex.GetCount().ToString());
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }

        }

        internal static void SetTotalCountText(string value)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, () =>
                {
                    // The text is parsed inside the UI-thread callback, so it must be a whole
                    // number such as "0".
                    RuleBackupDetail.RecordCount.Total = int.Parse(value);
                });
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        internal static void SetSelectedCountText(string value)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, () =>
                {
                    RuleBackupDetail.RecordCount.Number = int.Parse(value);
                });
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        #region ToDisplay
        /// <summary>
        /// 数据跳转到显示中心
        /// </summary>
        public static void ToDisplayCenter(DBKey akey)
        {
            try
            {
                // Nothing is queued without a selected backup uuid, and nothing is queued without
                // the detail control.
                if (string.IsNullOrEmpty(CurrentBackupUuid))
                    return;
                if (RuleBackupDetail != null)
                {
                    if (akey == null)
                    {
                        // A null key is queued as a two-slot array of nulls. ToDisplayOnTaskEvent
                        // treats that as an empty key and clears the grid.
                        LIFOTaskItem taskItem_null = new LIFOTaskItem(new object[2]);
                        Lifo_ToDisplay.AddTask(taskItem_null);
                        return;
                    }
                    // The uuid is captured now, so a later change to CurrentBackupUuid does not
                    // alter this task.
                    LIFOTaskItem taskItem = new LIFOTaskItem(new object[] { akey, CurrentBackupUuid });
                    Lifo_ToDisplay.AddTask(taskItem);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        public static void ToClearDisplayCenter()
        {
            try
            {
                if (RuleBackupDetail != null)
                {
                    // A null parameter makes ToDisplayOnTaskEvent call TBClear.
                    LIFOTaskItem taskItem = new LIFOTaskItem((object[])null);
                    Lifo_ToDisplay.AddTask(taskItem);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        private static void TBClear()
        {
            try
            {
                // Once mKey is forgotten, the next display task with any key counts as a key
                // change and reloads.
                mKey = null;
                BKRulesBackupDetail.BindingDataClear();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        private static void ToDisplayOnTaskEvent(LIFOTaskItem taskItem)
        {
            try
            {
                // A null task or a null parameter clears the grid.
                if (taskItem == null || taskItem.TaskParam == null)
                {
                    TBClear();
                    return;
                }
                // A cancelled task is dropped without touching the grid.
                if (taskItem.TaskCancel)
                    return;
                // The parameter is the two-slot array from ToDisplayCenter: the key first, then
                // the uuid.
                DBKey key = ((object[])taskItem.TaskParam)[0] as DBKey;
                string uuid = ((object[])taskItem.TaskParam)[1] as string;
                if ((key == null) || (string.IsNullOrEmpty(key.Key)))
                {
                    TBClear();
                    return;
                }
                bool isSourceChanged = false;

                #region SearchLikes,CurrentGroup,sorts

                // Reads the current search from the control; a null result keeps the previous
                // LastLikes.
                List<SqlWhere> currentLikes = RuleBackupDetail?.GetSqlWhere();
                if (currentLikes != null)
                    LastLikes = currentLikes;
                if (LastWheres == null)
                    LastWheres = LastLikes;
                if (!isSourceChanged)
                {
                    // The four checks run in order: key, sort, search, group. Each runs only when
                    // no earlier check found a change, and the check that finds one saves the new
                    // state. As a result, after a key change, SourceSorts, LastWheres and
                    // LastGroup keep their old values for this load.
                    if (DataGridDisplayHelper.CompareDBKey(key, mKey))
                        isSourceChanged = false;
                    else
                        isSourceChanged = true;
                    if (isSourceChanged)
                    {
                        if (key == null || string.IsNullOrEmpty(key.Key))
                            mKey = null;
                        else
                            mKey = key.Copy();
                    }
                }
                if (!isSourceChanged)
                {
                    if (DataGridDisplayHelper.CompareSqlSort(SourceSorts, LastSorts))
                        isSourceChanged = false;
                    else
                        isSourceChanged = true;
                    if (isSourceChanged)
                        SourceSorts = LastSorts;
                }
                if (!isSourceChanged)
                {
                    if (DataGridDisplayHelper.CompareSqlWhere(LastWheres, LastLikes))
                        isSourceChanged = false;
                    else
                        isSourceChanged = true;
                    if (isSourceChanged)
                        LastWheres = LastLikes;
                }
                if (!isSourceChanged)
                {
                    // GetFilter returns a new empty group each time, and it is compared with
                    // LastGroup like the other states.
                    SqlGroup currentLastSearchBindGroup = GetFilter();
                    if (DataGridDisplayHelper.CompareSqlGroup(LastGroup, currentLastSearchBindGroup))
                        isSourceChanged = false;
                    else
                        isSourceChanged = true;
                    if (isSourceChanged)
                        LastGroup = currentLastSearchBindGroup;
                }

                #endregion

                // A change starts an asynchronous reload of the row indexes for this uuid; without
                // one, only the rows already bound are refreshed. The uuid is not part of the
                // comparison and is only passed to the reload.
                if (isSourceChanged)
                    BKRulesBackupDetail.AsyncGetBindingDataIndex(key, uuid, LastWheres, SourceSorts, LastGroup);
                else
                    BKRulesBackupDetail.BindingDataUpdate(key);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        private static SqlGroup GetFilter()
        {
            // Returns a new, empty group on every call.
            return new SqlGroup();
        }
        #endregion
    }
}
