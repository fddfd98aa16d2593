/*
 * Keeps keyword price backups in step between the local database and cloud file storage, and
 * drives the grid that shows one backup's detail rows. For upload, a backup's detail rows are
 * written to two tab-separated CSV files, zipped and sent through SetMainManager. For download,
 * the same two files are parsed back into objects, and UpdateDataBase merges them into the local
 * tables by inserting, updating and deleting rows keyed by keyword ID. SyncData compares cloud
 * entries with local headers on a thread-pool thread and uses BackupStatusDic so the same uuid is
 * not processed twice at once. The grid half keeps its state in static fields (mKey, sort and
 * where lists, the selection dictionary in BKPriceBackupDetail); ToDisplayCenter queues a task
 * that RunFIFOTask turns into either a full index reload or a plain refresh.
 */
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.MyEnums;
using Jwsem.MainSDK.V2.MyModels.File;
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.AccountManager.Enum;
using Pro.BidShenma.BidManager;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Common;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using Pro.Bidding;
using Pro.Bidding.SQLite;
using Pro.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;
using LIFOTaskQueueManager = Pro.BidQH360.Common.LIFOTaskQueueManager;
using LIFOTaskItem = Pro.BidQH360.Common.LIFOTaskItem;
using PriceRatioType = Pro.Model.Enum.ShenmaEnum.PriceRatioType;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    public static class KeywordPriceBackupHelper
    {
        /// <summary>
        /// Maps a backup uuid to the status it is being processed with. AddBackupTask only adds
        /// when the uuid is absent and RemoveBackupTask takes it out, so an entry here means that
        /// backup already has work in progress; SyncData also reads it to skip the check for
        /// cloud-only backups.
        /// </summary>
        public static Dictionary<string, EBackupStatus> BackupStatusDic = new Dictionary<string, EBackupStatus>();

        /// <summary>
        /// The enum value is appended to the uuid in every temp file name (uuid "abc" gives
        /// "abcbidowl.csv"), and it is passed to the SetMainManager cloud calls and copied into
        /// each CheckBackupParameter, so writer and reader agree on names.
        /// </summary>
        public static Jwsem.MainSDK.V2.MyEnums.EFileYunType YunType = EFileYunType.bidowl;

        /// <summary>
        /// The detail view whose grid, header checkbox and record counters the display methods
        /// update; ToDisplayCenter and ToClearDisplayCenter queue nothing while it is null.
        /// </summary>
        public static KeywordPriceBackupDetail PriceBackupDetail { get; set; }

        public static Action<List<MKPriceBackup>> LoadLeftData = null;

        #region 子项加载相关内容

        /// <summary>
        /// The DBKey the grid was last loaded for. RunFIFOTask compares each new key against it to
        /// decide on a full reload, and ClearDisplayData sets it to null so the next task reloads.
        /// </summary>
        public static DBKey mKey;

        /// <summary>
        /// Uuid of the backup whose details are shown; ToDisplayCenter returns at once while it is
        /// null or empty, and otherwise sends it along with the key in the task.
        /// </summary>
        public static string CurrentBackupUuid { get; set; }

        //加载时的查询语句
        private static List<SqlSort> LatestSorts = Pro.BidShenma.Bll.BidData.BKPriceBackupDetail.SourceLoadSorts;

        //当前显示数据的查询语句
        private static List<SqlSort> CurLoadSorts = Pro.BidShenma.Bll.BidData.BKPriceBackupDetail.SourceLoadSorts;

        //当前的账户搜索查询语句
        private static List<SqlWhere> CurAccountWheres = new List<SqlWhere>();

        private static SortType CurLoadType = SortType.Default;

        //用以判断当前子项的查询语句
        private static List<SqlWhere> curAllCompWheres = null;
        private static SqlGroup curAllAccounting = new SqlGroup();
        private static SqlGroup latestAllAccounting = new SqlGroup();

        #endregion

        #region 联动复选框状态

        /// <summary>
        /// Set only while UpdatePageSelectAllCheckState writes the header checkbox. The selection
        /// handlers check it first and return, so that assignment does not feed back into a new
        /// select-all or clear.
        /// </summary>
        internal static bool suppressSelectionEvents = false;

        #endregion

        #region 后台任务线程

        /// <summary>
        /// Built once in the static initializer with RunFIFOTask as its handler; ToDisplayCenter
        /// and ToClearDisplayCenter hand it LIFOTaskItem objects, and the manager passes them on to
        /// RunFIFOTask.
        /// </summary>
        private static LIFOTaskQueueManager fifoTaskManager = new LIFOTaskQueueManager(RunFIFOTask);

        #endregion 后台任务线程

        /// <summary>
        /// Writes the detail file and the info file for one backup into the user's temp folder and
        /// returns both paths, data first. An empty list means nothing was written or an error was
        /// logged; PutSoftData and GenAndCheckFile both treat an empty list as failure.
        /// </summary>
        public static List<string> GenerateCsv(DBKey dbkey, object backupObj)
        {
            try
            {
                // Any object that is not an MKPriceBackup, including null, gives an empty list.
                if (!(backupObj is MKPriceBackup mKPriceBackup)) return new List<string>();

                string tempDir = ManagerFile.CurrentUserTempPath;
                List<string> paths = new List<string>();

                // These names must match the ones GenerateItemsFromCsv builds, since downloaded
                // files are looked up by the same uuid plus YunType pattern.
                string backupCsvData = Path.Combine(tempDir, mKPriceBackup.Backupuuid + YunType + ".csv");
                string backupCsvInfo = Path.Combine(tempDir, mKPriceBackup.Backupuuid + YunType + "info.csv");

                // The full detail list is loaded once and cached on the backup object. It is used
                // only as an emptiness check here; the rows written below come from
                // GenPriceByPage.
                if (mKPriceBackup.TempPriceBackupDetails == null)
                    mKPriceBackup.TempPriceBackupDetails = BKPriceBackupDetail.GetDetaillList(dbkey, mKPriceBackup.Backupuuid);

                // A backup with no detail rows produces no files, so no empty archive is ever
                // zipped or uploaded.
                if (mKPriceBackup.TempPriceBackupDetails == null || mKPriceBackup.TempPriceBackupDetails.Count <= 0) return new List<string>();

                paths.Add(backupCsvData);
                paths.Add(backupCsvInfo);

                // Encoding.Unicode writes UTF-16 little-endian with a byte-order mark, and false
                // overwrites any file left from an earlier run with the same name.
                using (StreamWriter writer = new StreamWriter(backupCsvData, false, Encoding.Unicode))
                {
                    writer.WriteLine(GetCsvTitle1());
                    // Each detail row is written as soon as its page arrives, so the whole backup
                    // never has to sit in one list while the file is written.
                    GenPriceByPage(dbkey, mKPriceBackup, data =>
                    {
                        writer.WriteLine(GetCsvRow1(data));
                    });
                    writer.Flush();
                }

                // The info file holds one header line and one data line with the backup's uuid and
                // description. UpdateDataBase uses that description when the uuid matches.
                using (StreamWriter writer = new StreamWriter(backupCsvInfo, false, Encoding.Unicode))
                {
                    writer.WriteLine(GetCsvTitle2());
                    writer.WriteLine(GetCsvRow2(mKPriceBackup));
                    writer.Flush();
                }
                return paths;

            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("计价备份执行GenerateCsv错误", ex);
                return new List<string>();
            }
        }
        /// <summary>
        /// The header text comes from the column enum names, and ConvertToBkInfoItem looks values
        /// up by the same names, so renaming an enum member changes both ends.
        /// </summary>
        private static string GetCsvTitle2()
        {
            StringBuilder title = new StringBuilder(50);
            title.Append(ColumnName.EKPriceBackup.Backupuuid.ToString());
            title.Append("\t");
            title.Append(ColumnName.EKPriceBackup.Descript.ToString());
            return title.ToString();
        }

        /// <summary>
        /// Append(null) adds nothing, so a null description is written as an empty field after the
        /// tab.
        /// </summary>
        private static string GetCsvRow2(MKPriceBackup backup)
        {
            StringBuilder row = new StringBuilder(50);
            row.Append(backup.Backupuuid);
            row.Append("\t");
            row.Append(backup.Descript);
            return row.ToString();
        }

        /// <summary>
        /// The column order here must match GetCsvRow1 field for field; the reader matches columns
        /// by these header names, not by position.
        /// </summary>
        private static string GetCsvTitle1()
        {
            StringBuilder title = new StringBuilder(30);
            title.Append(ColumnName.EKPriceBackupDetail.Backupuuid.ToString());
            title.Append("\t");
            title.Append(ColumnName.EKPriceBackupDetail.KeywordID.ToString());
            title.Append("\t");
            title.Append(ColumnName.EKPriceBackupDetail.AccountID.ToString());
            title.Append("\t");
            title.Append(ColumnName.EKPriceBackupDetail.PlanID.ToString());
            title.Append("\t");
            title.Append(ColumnName.EKPriceBackupDetail.GroupID.ToString());
            title.Append("\t");
            title.Append(ColumnName.EKPriceBackupDetail.Keyword.ToString());
            title.Append("\t");
            title.Append(ColumnName.EKPriceBackupDetail.PCPrice.ToString());
            title.Append("\t");
            title.Append(ColumnName.EKPriceBackupDetail.MBPrice.ToString());
            title.Append("\t");
            title.Append(ColumnName.EKPriceBackupDetail.PriceRatioType.ToString());
            title.Append("\t");
            title.Append(ColumnName.EKPriceBackupDetail.PriceRatio.ToString());
            title.Append("\t");
            title.Append(ColumnName.EKPriceBackupDetail.AccountName.ToString());
            title.Append("\t");
            title.Append(ColumnName.EKPriceBackupDetail.PlanName.ToString());
            title.Append("\t");
            title.Append(ColumnName.EKPriceBackupDetail.GroupName.ToString());
            title.Append("\t");
            title.Append(ColumnName.EKPriceBackupDetail.Pinyin.ToString());
            title.Append("\t");
            title.Append(ColumnName.EKPriceBackupDetail.CreateTime.ToString());
            title.Append("\t");
            title.Append(ColumnName.EKPriceBackupDetail.UpdateTime.ToString());
            return title.ToString();
        }

        /// <summary>
        /// Numbers and dates are formatted by the default ToString under the current culture, and
        /// ConvertToItem reads them back with Convert calls under the current culture.
        /// PriceRatioType is written as its enum name, which GetPriceRatioType parses through
        /// Enum.TryParse.
        /// </summary>
        private static string GetCsvRow1(MKPriceBackupDetail detail)
        {
            StringBuilder row = new StringBuilder(30);
            row.Append(detail.Backupuuid);
            row.Append("\t");
            row.Append(detail.KeywordID);
            row.Append("\t");
            row.Append(detail.AccountID);
            row.Append("\t");
            row.Append(detail.PlanID);
            row.Append("\t");
            row.Append(detail.GroupID);
            row.Append("\t");
            row.Append(detail.Keyword);
            row.Append("\t");
            row.Append(detail.PCPrice);
            row.Append("\t");
            row.Append(detail.MBPrice);
            row.Append("\t");
            row.Append(detail.PriceRatioType);
            row.Append("\t");
            row.Append(detail.PriceRatio);
            row.Append("\t");
            row.Append(detail.AccountName);
            row.Append("\t");
            row.Append(detail.PlanName);
            row.Append("\t");
            row.Append(detail.GroupName);
            row.Append("\t");
            row.Append(detail.Pinyin);
            row.Append("\t");
            row.Append(detail.CreateTime);
            row.Append("\t");
            row.Append(detail.UpdateTime);
            return row.ToString();
        }

        /// <summary>
        /// 分页查询关键词的计价
        /// </summary>
        /// <param name="key"></param>
        /// <param name="mKPriceBackup"></param>
        /// <param name="setDetail"></param>
        /// <param name="pagesize"></param>
        /// <returns></returns>
        public static int GenPriceByPage(DBKey key, MKPriceBackup mKPriceBackup, Action<MKPriceBackupDetail> setDetail, int pagesize = 5000)
        {
            // Returns how many detail rows were passed to setDetail. A null callback returns 0
            // without running any query.
            int totalCount = 0;
            if (setDetail == null) return totalCount;

            // With no keyword selection, the whole backup is read by uuid in offset pages. With a
            // selection, only the chosen keyword IDs are looked up in batches.
            if (mKPriceBackup.SelKeywordIds == null)
            {
                // Without a uuid there is nothing to page through, so the count stays 0.
                if (string.IsNullOrEmpty(mKPriceBackup.Backupuuid)) return totalCount;
                int nowPrice = 0;
                while (true)
                {
                    // Each page passes Index as the running offset and Length as the page size,
                    // so the second call asks for Index 5000 and Length 5000. Paging
                    // stops only when a page comes back empty, which costs one extra query after
                    // the last full page.
                    List<MKPriceBackupDetail> details = BKPriceBackupDetail.GetDetaillList(key, mKPriceBackup.Backupuuid, new SqlLimit() { Index = nowPrice, Length = pagesize });
                    foreach (var item in details)
                        setDetail(item);
                    if (details == null || details.Count <= 0) break;
                    nowPrice += pagesize;
                    totalCount += details.Count;
                }
            }
            else
            {
                // The batch is sent once it holds more than pagesize IDs. With the default 5000
                // and 12000 selected IDs, two batches of 5001 go out in the loop and the remaining
                // 1998 go in the call after it.
                List<long> tempKey = new List<long>();

                foreach (var kid in mKPriceBackup.SelKeywordIds)
                {
                    tempKey.Add(kid);
                    if (tempKey.Count > pagesize)
                    {
                        List<MKPriceBackupDetail> detailsA = BKPriceBackup.GetTempBackupDetails(key, mKPriceBackup, tempKey);

                        foreach (var item in detailsA)
                            setDetail(item);

                        totalCount += detailsA.Count;

                        tempKey = new List<long>();
                    }
                }

                // Sends the last partial batch; when the selection size is an exact multiple of
                // pagesize+1 nothing is left here and no extra query runs.
                if (tempKey.Count > 0)
                {
                    List<MKPriceBackupDetail> detailsB = BKPriceBackup.GetTempBackupDetails(key, mKPriceBackup, tempKey);

                    foreach (var item in detailsB)
                        setDetail(item);

                    totalCount += detailsB.Count;
                }
            }

            return totalCount;
        }

        /// <summary>
        /// 更新本地计价备份
        /// </summary>
        /// <returns></returns>
        public static bool UpdateDataBase(DBKey dbKey, CheckBackupParameter<MKPriceBackupDetail> cbParameter)
        {
            // Merges a downloaded backup into the local tables: it upserts the header row for the
            // cloud fid, then brings the detail rows in line with the downloaded list and
            // registers the header with TimedRecoveryManager. Returns false on any exception,
            // which is logged, or when the download had no detail list.
            try
            {
                // Items is the PriceBackupItem that GenerateItemsFromCsv stored on the same
                // parameter, so that method has to run before this one.
                PriceBackupItem backupItem = cbParameter.Items as PriceBackupItem;

                string localDescript = null;
                // The description is taken from the info file only when its uuid equals the
                // parameter's Backupuuid. Otherwise localDescript stays null and the stored
                // description is left unchanged.
                if (backupItem.ThisPriceBackup != null && backupItem.ThisPriceBackup.Count > 0)
                {
                    var meta = backupItem.ThisPriceBackup[0];
                    if (meta.Backupuuid == cbParameter.Backupuuid) localDescript = meta.Descript;
                }
                // The header is looked up by the cloud file id (fid), and that same value keys the
                // update, the insert and the detail queries below.
                var lKPriceBackups = BKPriceBackupBase.GetList(dbKey, new List<SqlWhere>()
                    {
                        new SqlWhere(){ ColumnName =  ColumnName.EKPriceBackup.Backupuuid.ToString(), Search = SearchSign.Equal, Value = cbParameter.FSoftDataItem.fid }
                    }, null, null, null);

                MKPriceBackup lKPriceBackup;
                if (lKPriceBackups.Count > 0)
                {
                    lKPriceBackup = lKPriceBackups[0];
                    lKPriceBackup.BackupStatus = EBackupStatus.同步;
                    // Both times are set to the cloud creation time, so after the merge the local
                    // header carries the cloud's timestamp.
                    lKPriceBackup.CreateTime = lKPriceBackup.UpdateTime = cbParameter.FSoftDataItem.cdd;
                    if (localDescript != null) lKPriceBackup.Descript = localDescript;
                    BKPriceBackup.Update(dbKey, lKPriceBackup, new List<SqlWhere>()
                {
                    new SqlWhere() { ColumnName = ColumnName.EKPriceBackup.Backupuuid.ToString(), Search = SearchSign.Equal, Value = cbParameter.FSoftDataItem.fid }
                });
                }
                else
                {
                    // A header that is new to this machine takes its name from the cloud item, and
                    // Pinyin is filled from that name for searching.
                    MKPriceBackup model = new MKPriceBackup
                    {
                        Backupuuid = cbParameter.FSoftDataItem.fid,
                        BackupName = cbParameter.FSoftDataItem.dc,
                        Pinyin = Pro.Common.Tools.PinYinConverter.GetFirst(cbParameter.FSoftDataItem.dc),
                        BackupStatus = EBackupStatus.同步,
                        CreateTime = cbParameter.FSoftDataItem.cdd,
                        UpdateTime = cbParameter.FSoftDataItem.cdd
                    };
                    lKPriceBackup = model;
                    if (localDescript != null) lKPriceBackup.Descript = localDescript;
                    BKPriceBackup.Insert(dbKey, lKPriceBackup);
                }

                var lcItems = backupItem.PriceBackupItems;
                // By this point the header row has already been written, so a null detail list
                // leaves a header with its old or no details and returns false.
                if (lcItems == null) return false;

                List<long> kIdsLc = new List<long>();
                foreach (var kLc in lcItems) kIdsLc.Add(kLc.KeywordID);

                // kIdsL starts as the keyword IDs already stored for this backup. Each ID that the
                // download also has is removed from it, so what remains are local rows missing
                // from the download.
                var kIdsL = BKPriceBackupDetail.GetDetaill(dbKey, cbParameter.FSoftDataItem.fid);

                List<MKPriceBackupDetail> updateItems = new List<MKPriceBackupDetail>();
                List<MKPriceBackupDetail> insertItems = new List<MKPriceBackupDetail>();

                // Example: local IDs {1, 2, 3} and downloaded IDs {2, 3, 4} give updates for 2 and
                // 3, an insert for 4, and leave {1} in kIdsL to be deleted.
                foreach (var lcItem in lcItems)
                {
                    if (kIdsL.Contains(lcItem.KeywordID))
                    {
                        kIdsL.Remove(lcItem.KeywordID);
                        updateItems.Add(lcItem);
                    }
                    else insertItems.Add(lcItem);
                }

                // The delete matches this backup's uuid AND a keyword ID in the leftover set, so
                // rows of other backups are not touched.
                List<SqlWhere> sqlWheres = new List<SqlWhere>()
                {
                    new SqlWhere()
                        {
                            ColumnName = ColumnName.EKPriceBackupDetail.Backupuuid.ToString(),
                            Value = cbParameter.FSoftDataItem.fid,
                            Search = SearchSign.Equal,
                            Connection = ConnectionSign.And
                        },
                    new SqlWhere()
                        {
                            ColumnName = ColumnName.EKPriceBackupDetail.KeywordID.ToString(),
                            Search = SearchSign.Contain,
                            Connection = ConnectionSign.And,
                            Value = kIdsL.ToArray()
                        }
                };

                // Stale rows are deleted first, then new rows are inserted and matched rows
                // updated.
                BKPriceBackupDetail.Delete(dbKey, sqlWheres);
                BKPriceBackupDetail.Insert(dbKey, insertItems);
                BKPriceBackupDetail.Update(dbKey, updateItems);

                // A header that existed before is updated in TimedRecoveryManager; a header just
                // inserted is added to it as a new task.
                if (lKPriceBackups.Count > 0) TimedRecoveryManager.UpdateTask(lKPriceBackup);
                else TimedRecoveryManager.AddTask(lKPriceBackup);

                return true;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("计价备份：更新软件数据JSON数据插入本地数据库出错" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 读取Csv文件之后的操作
        /// </summary>
        /// <param name="cBParameter"></param>
        public static void GenerateItemsFromCsv(CheckBackupParameter<MKPriceBackupDetail> cBParameter)
        {
            // An empty TempDir returns without setting Items, and UpdateDataBase then has no
            // PriceBackupItem to merge.
            if (cBParameter.TempDir == string.Empty) return;

            // Rebuilds the same two file names GenerateCsv writes, from the uuid and YunType
            // carried by the parameter.
            string csvPathB = Path.Combine(cBParameter.TempDir, cBParameter.Backupuuid + cBParameter.YunType + ".csv");
            string csvPathBInfo = Path.Combine(cBParameter.TempDir, cBParameter.Backupuuid + cBParameter.YunType + "info.csv");
            PriceBackupItem priceBackupItem = new PriceBackupItem();
            // The info file is read only when it exists; without it ThisPriceBackup stays unset
            // and UpdateDataBase keeps the stored description.
            if (File.Exists(csvPathBInfo)) priceBackupItem.ThisPriceBackup = SetMainManager.GetListFromCsv<MKPriceBackup>(csvPathBInfo, ConvertToBkInfoItem, false);
            priceBackupItem.PriceBackupItems = SetMainManager.GetListFromCsv<MKPriceBackupDetail>(csvPathB, ConvertToItem, false);
            // UpdateDataBase later casts Items back to PriceBackupItem, so the object type stored
            // here is what ties the two steps together.
            cBParameter.Items = priceBackupItem;
        }

        /// <summary>
        /// 将csv文件的一行转换成备份数据明细对象
        /// </summary>
        /// <param name="csvDic"></param>
        /// <returns></returns>
        public static MKPriceBackupDetail ConvertToItem(Dictionary<string, string> csvDic)
        {
            // Builds one detail object from a row keyed by header name. A missing column or an
            // unparsable number or date goes to the catch, which logs it and returns null for that
            // row.
            try
            {
                MKPriceBackupDetail backupAccountPtype = new MKPriceBackupDetail();
                backupAccountPtype.Backupuuid = csvDic[ColumnName.EKPriceBackupDetail.Backupuuid.ToString()];
                backupAccountPtype.KeywordID = Convert.ToInt64(csvDic[ColumnName.EKPriceBackupDetail.KeywordID.ToString()]);
                backupAccountPtype.AccountID = Convert.ToInt64(csvDic[ColumnName.EKPriceBackupDetail.AccountID.ToString()]);
                backupAccountPtype.PlanID = Convert.ToInt64(csvDic[ColumnName.EKPriceBackupDetail.PlanID.ToString()]);
                backupAccountPtype.GroupID = Convert.ToInt64(csvDic[ColumnName.EKPriceBackupDetail.GroupID.ToString()]);
                backupAccountPtype.Keyword = csvDic[ColumnName.EKPriceBackupDetail.Keyword.ToString()];
                backupAccountPtype.PCPrice = Convert.ToDouble(csvDic[ColumnName.EKPriceBackupDetail.PCPrice.ToString()]);
                backupAccountPtype.MBPrice = Convert.ToDouble(csvDic[ColumnName.EKPriceBackupDetail.MBPrice.ToString()]);
                backupAccountPtype.PriceRatioType = GetPriceRatioType(csvDic[ColumnName.EKPriceBackupDetail.PriceRatioType.ToString()]);
                backupAccountPtype.PriceRatio = Convert.ToDouble(csvDic[ColumnName.EKPriceBackupDetail.PriceRatio.ToString()]);
                backupAccountPtype.AccountName = csvDic[ColumnName.EKPriceBackupDetail.AccountName.ToString()];
                backupAccountPtype.PlanName = csvDic[ColumnName.EKPriceBackupDetail.PlanName.ToString()];
                backupAccountPtype.GroupName = csvDic[ColumnName.EKPriceBackupDetail.GroupName.ToString()];
                backupAccountPtype.Pinyin = csvDic[ColumnName.EKPriceBackupDetail.Pinyin.ToString()];
                backupAccountPtype.CreateTime = Convert.ToDateTime(csvDic[ColumnName.EKPriceBackupDetail.CreateTime.ToString()]);
                backupAccountPtype.UpdateTime = Convert.ToDateTime(csvDic[ColumnName.EKPriceBackupDetail.UpdateTime.ToString()]);
                return backupAccountPtype;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("账户备份：ConvertToItem将csv文件的一行转换成备份对象出错", ex);
                return null;
            }
        }

        /// <summary>
        /// Reads the single row of the info file; a missing column is logged and gives null.
        /// </summary>
        public static MKPriceBackup ConvertToBkInfoItem(Dictionary<string, string> csvDic)
        {
            try
            {
                MKPriceBackup priceBackup = new MKPriceBackup();
                priceBackup.Backupuuid = csvDic[ColumnName.EKPriceBackup.Backupuuid.ToString()];
                priceBackup.Descript = csvDic[ColumnName.EKPriceBackup.Descript.ToString()];
                return priceBackup;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("账户备份：ConvertToItem将csv文件的一行转换成备份对象出错", ex);
                return null;
            }
        }

        public static PriceRatioType GetPriceRatioType(string name)
        {
            // The two labels are recognised, and so is an enum name as GetCsvRow1 writes it. Any
            // other text maps to Default.
            switch (name)
            {
                case "固定":
                    return PriceRatioType.FixedPrice;
                case "比例":
                    return PriceRatioType.Radio;
                default:
                    return System.Enum.TryParse(name, out PriceRatioType parsed) ? parsed : PriceRatioType.Default;
            }
        }

        /// <summary>
        /// 生成CheckBackupParameter
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="mKPriceBackup"></param>
        /// <returns></returns>
        public static CheckBackupParameter<MKPriceBackupDetail> GenerateCheckBackupParameter(DBKey dbkey, MKPriceBackup mKPriceBackup)
        {
            // Packs one backup and the helper's three callbacks into the parameter that
            // SetMainManager.CheckBackup and UpdateData take, so SetMainManager can call back here
            // to parse CSVs, merge into the database or upload.
            CheckBackupParameter<MKPriceBackupDetail> cBParameter = new CheckBackupParameter<MKPriceBackupDetail>();
            cBParameter.DbKey = dbkey;
            cBParameter.BackupObj = mKPriceBackup;
            cBParameter.Backupuuid = mKPriceBackup.Backupuuid;
            cBParameter.BackupName = mKPriceBackup.BackupName;
            cBParameter.UpdateTime = mKPriceBackup.UpdateTime;
            cBParameter.YunType = YunType;
            cBParameter.GenerateItemsFromCsv = GenerateItemsFromCsv;
            cBParameter.UpdateDataBase = UpdateDataBase;
            cBParameter.PutSoftData = PutSoftData;
            return cBParameter;
        }

        /// <summary>
        /// 对比备份列表
        /// </summary>
        /// <returns></returns>
        public static List<MKPriceBackup> CompareBackupList(List<MKPriceBackup> lKPriceBackups, List<MKPriceBackup> lcKPriceBackups)
        {
            // Labels each backup by where it exists, judged only by Backupuuid. Entries only in
            // the first list get 云备份标记删除. Entries only in the second get 本地备份标记删除 when their
            // status is 同步, otherwise 本地备份不存在. Entries in both get 本地云端备份都存在, and the object added
            // is the one from the second list.
            List<MKPriceBackup> list = new List<MKPriceBackup>();

            // Example: first list {A, B} and second list {B, C with status 同步} give A as 云备份标记删除,
            // C as 本地备份标记删除 and B as 本地云端备份都存在, in that order.
            foreach (var lItem in lKPriceBackups) //对比本地所有计价备份
            {
                var ltItem = lcKPriceBackups.Find(backup => backup.Backupuuid == lItem.Backupuuid);
                if (ltItem == null)
                {
                    lItem.EOpera = EBackupOpera.云备份标记删除;
                    list.Add(lItem);
                }
            }

            // Each lookup is a linear Find, so comparing n items with m items costs about n times
            // m uuid comparisons.
            foreach (var lcItem in lcKPriceBackups) //对比云端所有计价备份
            {
                var lwItem = lKPriceBackups.Find(backup => backup.Backupuuid == lcItem.Backupuuid);
                if (lwItem == null)
                {
                    if (lcItem.BackupStatus == EBackupStatus.同步) lcItem.EOpera = EBackupOpera.本地备份标记删除;
                    else lcItem.EOpera = EBackupOpera.本地备份不存在;
                    list.Add(lcItem);
                }
                else
                {
                    lcItem.EOpera = EBackupOpera.本地云端备份都存在;
                    list.Add(lcItem);
                }
            }
            return list;
        }

        /// <summary>
        /// 比较计价备份
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="ioruordleft"></param>
        public static void SyncData(DBKey dbKey, Action<MKPriceBackup, bool?> ioruordleft, Action loadLeftComplete = null)
        {
            // All the work runs on a thread-pool thread. UI callbacks go through
            // InvokeHelper.Invoke on the main form, and errors are logged instead of thrown to the
            // caller.
            ThreadPool.QueueUserWorkItem(obj =>
            {
                try
                {
                    // Local headers, read before the cloud list, become the second argument of
                    // CompareBackupList below.
                    var lKPriceBackups = BKPriceBackupBase.GetList(dbKey);

                    List<FileSoftData_ItemRsp> fileSoftDatas;
                    // If the cloud file list cannot be fetched, the sync stops without changing
                    // anything.
                    if (!SetMainManager.GetAllFSoftDataItem(YunType, out fileSoftDatas, true)) return;

                    //转换格式到MKPriceBackup
                    List<MKPriceBackup> multilevelBackups = new List<MKPriceBackup>();
                    // The cloud items become lightweight backup objects holding only uuid, name
                    // and times, so CompareBackupList can match them by uuid.
                    foreach (var fileSoftDataItem in fileSoftDatas)
                    {
                        var backupInfoItem = new MKPriceBackup
                        {
                            Backupuuid = fileSoftDataItem.fid,
                            BackupName = fileSoftDataItem.dc,
                            CreateTime = fileSoftDataItem.cdd,
                            UpdateTime = fileSoftDataItem.cdd
                        };
                        multilevelBackups.Add(backupInfoItem);
                    }

                    // The cloud list goes first and the local list second, so 云备份标记删除 marks a
                    // backup that exists only in the cloud, and 本地备份标记删除 or 本地备份不存在 mark one that
                    // exists only locally.
                    var list = CompareBackupList(multilevelBackups, lKPriceBackups);

                    List<CheckBackupParameter<MKPriceBackupDetail>> cBParameters = new List<CheckBackupParameter<MKPriceBackupDetail>>();

                    foreach (var item in list)
                    {
                        // A local header whose status is 同步 but which no longer exists in the
                        // cloud is deleted locally. The callback gets false only when that delete
                        // reports success.
                        if (item.EOpera == EBackupOpera.本地备份标记删除)
                        {
                            if (BKPriceBackup.DeletePriceBackup(dbKey, item.Backupuuid))
                                InvokeHelper.Invoke(SetMainManager.MainForm, () => { ioruordleft(item, false); });
                        }
                        else
                        {
                            // A backup that exists only in the cloud is reported with true first,
                            // then goes through the same check as the others.
                            if (item.EOpera == EBackupOpera.云备份标记删除)
                            {
                                InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                                {
                                    ioruordleft(item, true);
                                });
                                // GenerateCheckBackupParameter copies this value, so the check for
                                // a cloud-only backup sees default(DateTime) as the local update
                                // time.
                                item.UpdateTime = default(DateTime);
                            }

                            // A local-only backup whose uuid already has a task in BackupStatusDic
                            // is only marked 下载 and gets no check.
                            if (item.EOpera == EBackupOpera.本地备份不存在 && BackupStatusDic.ContainsKey(item.Backupuuid)) item.BackupStatus = EBackupStatus.下载;
                            else
                            {
                                CheckBackupParameter<MKPriceBackupDetail> cBParameter = GenerateCheckBackupParameter(dbKey, item);
                                cBParameter = SetMainManager.CheckBackup(cBParameter);
                                cBParameters.Add(cBParameter);
                                // The check result becomes a status: true gives 上传, null gives 同步,
                                // false gives 下载.
                                item.BackupStatus = cBParameter.Result == true ? EBackupStatus.上传 : cBParameter.Result == null ? EBackupStatus.同步 : EBackupStatus.下载;
                            }
                        }
                    }

                    // The second pass acts on the check results only after every item has been
                    // labelled and its status set.
                    foreach (var cBParameter in cBParameters)
                    {
                        var kpbItem = cBParameter.BackupObj as MKPriceBackup;

                        // A null Result needs no transfer; only the cloud name is copied into the
                        // local header when it differs.
                        if (cBParameter.BackupObj == null)
                            continue;
                        else if (cBParameter.Result == null)
                        {
                            UpdateBackupName(dbKey, cBParameter.FSoftDataItem.fid, cBParameter.FSoftDataItem.dc);
                            continue;
                        }
                        else if (kpbItem == null || !AddBackupTask(kpbItem.Backupuuid, kpbItem.BackupStatus)) continue;

                        // AddBackupTask returned false when another task already held this uuid.
                        // That case skips to the next item before this try, so the finally does
                        // not remove the other task's entry.
                        try
                        {
                            SetMainManager.UpdateData(cBParameter);

                            // After UpdateData the item is marked 同步 and passed to the callback
                            // with null, then loadLeftComplete runs on the UI thread.
                            kpbItem.BackupStatus = EBackupStatus.同步;

                            InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                            {
                                ioruordleft(kpbItem, null);
                                loadLeftComplete?.Invoke();
                            });
                        }
                        finally
                        {
                            // The uuid is released even when UpdateData throws, so a later sync
                            // can process it again.
                            RemoveBackupTask(kpbItem.Backupuuid);
                        }
                    }
                }
                catch (Exception ex)
                {
                    BidShenmaClientLog.Client.Print.Error("云备份：同步云端策略数据发生错误", ex);
                }
            });
        }

        /// <summary>
        /// Marks a backup as 同步 after an upload: it updates or inserts the header with the cloud
        /// time as both create and update time, then sets that time on the detail rows. Errors are
        /// logged and not rethrown.
        /// </summary>
        public static void UpdateLocTime(DBKey dbKey, string uuid, string name, DateTime lDateTime)
        {
            try
            {
                var lcKPriceBackups = BKPriceBackupBase.GetList(dbKey, new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.EKPriceBackup.Backupuuid.ToString(), Value = uuid, Search = SearchSign.Equal } });

                if (lcKPriceBackups.Count > 0)
                {
                    lcKPriceBackups[0].BackupStatus = EBackupStatus.同步;
                    lcKPriceBackups[0].CreateTime = lcKPriceBackups[0].UpdateTime = lDateTime;
                    BKPriceBackup.Update(dbKey, lcKPriceBackups[0]);
                }
                else
                {
                    MKPriceBackup backupInfoItem = new MKPriceBackup
                    {
                        Backupuuid = uuid,
                        BackupName = name,
                        Pinyin = Pro.Common.Tools.PinYinConverter.GetFirst(name),
                        BackupStatus = EBackupStatus.同步,
                        CreateTime = lDateTime,
                        UpdateTime = lDateTime
                    };
                    MKPriceBackup model = backupInfoItem;
                    BKPriceBackup.Insert(dbKey, model);
                }
                // Detail times are updated by uuid whether the header was updated or newly
                // inserted.
                BKPriceBackupDetail.UpdateLocTime(dbKey, uuid, lDateTime);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("云备份：更新本地备份信息出错", ex);
            }
        }

        /// <summary>
        /// Renames the local header to the cloud name and recomputes Pinyin from it; a missing
        /// header or an equal name leaves the row untouched.
        /// </summary>
        public static void UpdateBackupName(DBKey dbKey, string uuid, string name)
        {
            var lcKPriceBackups = BKPriceBackupBase.GetList(dbKey, new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.EKPriceBackup.Backupuuid.ToString(), Value = uuid, Search = SearchSign.Equal } });

            if (lcKPriceBackups.Count > 0)
            {
                var lcKPriceBackup = lcKPriceBackups[0];
                if (lcKPriceBackup.BackupName == name) return;
                lcKPriceBackup.BackupName = name;
                lcKPriceBackup.Pinyin = Pro.Common.Tools.PinYinConverter.GetFirst(lcKPriceBackup.BackupName);
                BKPriceBackup.Update(dbKey, lcKPriceBackup, new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.EKPriceBackup.Backupuuid.ToString(), Search = SearchSign.Equal, Value = uuid } });
            }
        }

        public static bool TasksAlreadyExist(string uuid)
        {
            return BackupStatusDic.ContainsKey(uuid) ? true : false;
        }

        /// <summary>
        /// Acts as a claim on a uuid: true means the caller now owns it and must call
        /// RemoveBackupTask later; false means another task holds it and nothing was added.
        /// </summary>
        public static bool AddBackupTask(string uuid, EBackupStatus status)
        {
            if (BackupStatusDic.ContainsKey(uuid)) return false;
            BackupStatusDic.Add(uuid, status);
            return true;
        }

        public static void RemoveBackupTask(string uuid)
        {
            if (BackupStatusDic.ContainsKey(uuid)) BackupStatusDic.Remove(uuid);
        }

        /// <summary>
        /// Uploads one backup. If no zip is known for its uuid, it builds one here; otherwise it
        /// waits for the zip that is already registered. It then sends the file, records the cloud
        /// time locally, and reports success only when the response status is Success.
        /// </summary>
        public static bool PutSoftData(DBKey dbkey, object backupObj)
        {
            bool flag = false;
            string msgInfo = string.Empty;
            List<string> fileDesktop = new List<string>();
            // A non-MKPriceBackup object returns false before the try, so the finally with its log
            // line and cleanup does not run for it.
            if (!(backupObj is MKPriceBackup mKPriceBackup)) return false;
            try
            {
                string tempDir = ManagerFile.CurrentUserTempPath;
                string filePath = string.Empty;

                // A null result means no build task exists for this uuid yet, so this call builds
                // the zip itself; any other result means another call registered one.
                bool? fileStatus = SetMainManager.FileIsCreated(mKPriceBackup.Backupuuid);
                if (fileStatus == null)
                {
                    SetMainManager.AddCreateFileTask(mKPriceBackup.Backupuuid);
                    // The time suffix keeps zips for the same backup built at different times from
                    // sharing a path.
                    filePath = Path.Combine(tempDir, mKPriceBackup.Backupuuid + YunType + "zip" + DateTime.Now.ToString(AppGlobal.TimeHMSFormat) + ".zip");
                    List<string> paths = GenerateCsv(dbkey, mKPriceBackup);
                    // An empty path list means GenerateCsv wrote nothing or failed. This return
                    // still passes through the finally, which logs the failure and removes the
                    // build task.
                    if (!(paths.Count > 0)) return false;
                    string password = mKPriceBackup.Backupuuid;
                    // The backup's own uuid is passed in both password arguments of the zip call.
                    MyCompression.MakeZipFile(paths.ToArray(), filePath, 6, password, password);

                    // Recording the finished path marks the zip as built for this uuid.
                    SetMainManager.SetCreateFileResultInfo(mKPriceBackup.Backupuuid, filePath, CreateFileStatus.已有文件);

                    // Both CSVs and the zip go on the cleanup list, since this call created all
                    // three.
                    fileDesktop.AddRange(paths);
                    fileDesktop.Add(filePath);
                }
                else
                {
                    // Polls every 500 ms for as long as FileIsCreated returns false, and continues
                    // once it returns true or null.
                    fileStatus = SetMainManager.FileIsCreated(mKPriceBackup.Backupuuid);
                    while (fileStatus == false)
                    {
                        Thread.Sleep(500);
                        fileStatus = SetMainManager.FileIsCreated(mKPriceBackup.Backupuuid);
                    }

                    // The zip path comes from the stored build result. Only that zip is queued for
                    // deletion here, because the CSVs belong to whoever built it.
                    if (!SetMainManager.GetCreateFileResult(mKPriceBackup.Backupuuid, out GenAndCheckFileResult result)) return false;
                    filePath = result.FilePath;
                    fileDesktop.Add(filePath);
                }

                // A registered path whose file is gone ends the upload as a failure.
                if (!File.Exists(filePath)) return false;
                string backupName = mKPriceBackup.BackupName;
                Result<YunFileDownUrlRsp> result2 = SetMainManager.PutSoftData(dbkey, YunType, mKPriceBackup.Backupuuid, backupName, filePath, out msgInfo);

                YunFileDownUrlRsp data = result2.body;

                // Without a response body the local time is not updated and the call fails.
                if (data == null) return false;

                // The local header and details get the cloud's creation time whenever a body is
                // returned. The return value also depends on the response status, so a non-Success
                // status with a body still updates local times but returns false.
                DateTime dateTime = SetMainManager.GetShortDateTime(data.cd);
                UpdateLocTime(dbkey, mKPriceBackup.Backupuuid, mKPriceBackup.BackupName, dateTime);

                flag = (result2.status == ResutStatus.Success);

                return flag;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("云备份：执行计价备份", ex);
                return false;
            }
            finally
            {
                // The operator log records success, or the failure together with any message from
                // the upload call.
                if (flag) OperatorLog.SetDisplayLog("备份计价方案:[" + mKPriceBackup.BackupName + "]云备份成功");
                else OperatorLog.SetDisplayLog("备份计价方案:[" + mKPriceBackup.BackupName + "]云备份失败原因" + msgInfo);

                // The build task is removed and the listed temp files deleted on every path that
                // reaches the finally.
                SetMainManager.RemoveCreateFileTask(mKPriceBackup.Backupuuid, out _);
                SetMainManager.DeleteFiles(fileDesktop);
            }
        }

        /// <summary>
        /// Builds a zip for each backup in the list ahead of upload, records its path as 已有文件, and
        /// returns the zip sizes together with the remaining and total cloud capacity converted by
        /// ByteConvertToMB. Any failure returns IsSuccess false.
        /// </summary>
        public static GenAndCheckFileResult GenAndCheckFile(DBKey dbkey, object backupObjs)
        {
            GenAndCheckFileResult result = new GenAndCheckFileResult { IsSuccess = false };

            // Only a List<MKPriceBackup> is accepted; anything else returns the failed result
            // straight away.
            if (!(backupObjs is List<MKPriceBackup> backupList)) return result;
            try
            {
                string tempDir = ManagerFile.CurrentUserTempPath;
                List<long> fileSizeByte = new List<long>();

                foreach (var backupItem in backupList)
                {
                    string filePath = Path.Combine(tempDir, backupItem.Backupuuid + YunType + "zip" + DateTime.Now.ToString(AppGlobal.TimeHMSFormat) + ".zip");
                    // The uuid is registered as 正在创建 before any file is written; if that
                    // registration is refused, the whole call stops with IsSuccess false.
                    if (!SetMainManager.SetCreateFileResultInfo(backupItem.Backupuuid, filePath, CreateFileStatus.正在创建)) return result;

                    List<string> paths = new List<string>();
                    paths = GenerateCsv(dbkey, backupItem);
                    // On this early return the current uuid's task is removed, while zips already
                    // finished for earlier items keep their 已有文件 entries.
                    if (!(paths.Count > 0)) { SetMainManager.RemoveCreateFileTask(backupItem.Backupuuid, out _); return result; }
                    string password = backupItem.Backupuuid;
                    MyCompression.MakeZipFile(paths.ToArray(), filePath, 6, password, password);

                    if (!File.Exists(filePath)) { SetMainManager.RemoveCreateFileTask(backupItem.Backupuuid, out _); return result; }
                    // get file size.
                    FileInfo fileInfo = new FileInfo(filePath);
                    // Sizes are collected in list order, one per zip, and converted together at
                    // the end.
                    fileSizeByte.Add(fileInfo.Length);
                    if (!SetMainManager.SetCreateFileResultInfo(backupItem.Backupuuid, filePath, CreateFileStatus.已有文件)) return result;
                    // Only the CSVs are deleted; the zip stays on disk for PutSoftData, which
                    // reads its path back through GetCreateFileResult.
                    SetMainManager.DeleteFiles(paths);
                }

                // Success is set only after every backup in the list got a zip, so an empty list
                // succeeds with no sizes.
                result.IsSuccess = true;
                result.ResCapacity = SetMainManager.ByteConvertToMB(SetMainManager.GetResidualCapacity());
                result.SumCapacity = SetMainManager.ByteConvertToMB(AppGlobal.CloudBackupCapacity);
                result.FileSize = SetMainManager.ByteConvertToMB(fileSizeByte);
                return result;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("云备份：文件压缩时失败！", ex);

                // An exception clears every build task; the early returns for a missing CSV or
                // zip clear their own.
                foreach (var backupItem in backupList)
                    SetMainManager.RemoveCreateFileTask(backupItem.Backupuuid, out _);

                return result;
            }
        }

        #region  点击复选框操作

        /// <summary>
        /// 全选
        /// </summary>
        internal static void RefreshSelectionState()
        {
            try
            {
                if (suppressSelectionEvents)
                    return;

                // BindingComplate is read before the selection changes, and it decides the header
                // state at the end: checked if binding was complete, indeterminate (null) if not.
                bool tempb = BKPriceBackupDetail.BindingComplate;

                // Select-all replaces the dictionary with every index currently in
                // BindingDataIndex. The value 0 is only a placeholder, because membership is what
                // counts as selected.
                BKPriceBackupDetail.SelectIndexDic.Clear();
                var allIndex = BKPriceBackupDetail.BindingDataIndex.GetAll();
                if (allIndex != null && allIndex.Count > 0)
                {
                    foreach (var item in allIndex)
                        BKPriceBackupDetail.SelectIndexDic.TryAdd(item, 0);
                }

                // Refreshes the bound rows for the current mKey so their check marks reflect the
                // new selection.
                BKPriceBackupDetail.BindingDataUpdate(mKey);

                if (tempb) UpdatePageSelectAllCheckState(true);
                else UpdatePageSelectAllCheckState(null);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 选中某一项
        /// </summary>
        /// <param name="tindex"></param>
        internal static void SelectSingleIndex(long tindex)
        {
            try
            {
                if (suppressSelectionEvents)
                    return;

                // Replaces the whole selection with this one index. The grid and the counters are
                // not refreshed here.
                BKPriceBackupDetail.SelectIndexDic.Clear();
                BKPriceBackupDetail.SelectIndexDic.TryAdd(tindex, 0);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 全不选
        /// </summary>
        internal static void ClearSelection()
        {
            try
            {
                if (suppressSelectionEvents)
                    return;

                // When nothing is selected there is nothing to refresh, and the header is left as
                // it is.
                if (BKPriceBackupDetail.SelectIndexDic.Count != 0)
                {
                    BKPriceBackupDetail.SelectIndexDic.Clear();
                    BKPriceBackupDetail.BindingDataUpdate(mKey);
                    UpdatePageSelectAllCheckState(false);
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 修改全选复选框状态
        /// </summary>
        /// <param name="isChecked"></param>
        private static void UpdatePageSelectAllCheckState(bool? isChecked)
        {
            // The checkbox is a UI element, so the write is sent through
            // InvokeHelper.InvokeOnCheck on the main form rather than done on the calling thread.
            InvokeHelper.InvokeOnCheck(
                SetMainManager.MainForm,
                () =>
                {
                    try
                    {
                        // Assigning IsChecked can raise the checkbox's Checked, Unchecked or
                        // Indeterminate events; the flag makes the selection handlers ignore
                        // those.
                        suppressSelectionEvents = true;
                        PriceBackupDetail.SelectAllCheck.IsChecked = isChecked;
                        suppressSelectionEvents = false;
                    }
                    catch (Exception ex)
                    {
                        BidShenmaClientLog.Controls.Print.Error(ex);
                    }
                }
                );
        }

        #endregion

        #region 显示列表相关操作

        /// <summary>
        /// 清除数据
        /// </summary>
        internal static void ResetGridState()
        {
            try
            {
                // Clears the grid's bound rows and sets both counters to 0 and the header to
                // unchecked; the selection dictionary itself is not cleared here.
                PriceBackupDetail.CustomeGridList.BindingDataClear();

                SetTotalRecordCount("0");
                SetSelectedRecordCount("0");
                UpdatePageSelectAllCheckState(false);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 复制明细数据
        /// </summary>
        /// <param name="targetObj"></param>
        /// <param name="sourceObj"></param>
        internal static void CopyDetail(object targetObj, object sourceObj)
        {
            try
            {
                // Both arguments are cast with as, so a non-detail object becomes null and the
                // Copy call throws, which the catch logs.
                MKPriceBackupDetail data = targetObj as MKPriceBackupDetail;
                MKPriceBackupDetail source = sourceObj as MKPriceBackupDetail;

                data.Copy(source);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 批量加载数据源
        /// </summary>
        internal static List<long> GetBindingIndexes(int startIndex, int maxCount)
        {
            try
            {
                List<long> result = new List<long>();

                // Returns a slice only when the index holds more than maxCount entries. With 100
                // indices and maxCount 50 it returns the indexer's result for startIndex and 50;
                // with 40 indices it returns an empty list.
                if (Pro.BidShenma.Bll.BidData.BKPriceBackupDetail.BindingDataIndex != null && Pro.BidShenma.Bll.BidData.BKPriceBackupDetail.BindingDataIndex.GetCount() > maxCount)
                {
                    result = Pro.BidShenma.Bll.BidData.BKPriceBackupDetail.BindingDataIndex[startIndex, maxCount];
                    return result;
                }

                return result;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return new List<long>();
            }
        }

        /// <summary>
        /// 加载指定的数据项
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="maxCount"></param>
        /// <returns></returns>
        internal static ObservableCollection<object> LoadPagedData(int startIndex, int maxCount)
        {
            // Loads the rows for the requested range through BKPriceBackupDetail.LoadDataByPost
            // and returns them as the grid's item collection.
            return Pro.BidShenma.Bll.BidData.BKPriceBackupDetail.LoadDataByPost(startIndex, maxCount);
        }

        /// <summary>
        /// 选择状态改变事件
        /// </summary>
        internal static void UpdateSelectAllState()
        {
            try
            {
                int selCount = Pro.BidShenma.Bll.BidData.BKPriceBackupDetail.SelectIndexDic.Count;
                int totalCount = Pro.BidShenma.Bll.BidData.BKPriceBackupDetail.BindingDataIndex.GetCount();
                SetSelectedRecordCount(selCount.ToString());

                // The header is checked only when every bound index is selected. Example: 3 of 10
                // selected gives null (indeterminate), 10 of 10 gives true, and 0 selected or 0
                // rows gives false.
                if (totalCount == 0 || selCount == 0)
                {
                    UpdatePageSelectAllCheckState(false);
                }
                else if (selCount == totalCount)
                {
                    UpdatePageSelectAllCheckState(true);
                }
                else
                {
                    UpdatePageSelectAllCheckState(null);
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设置某一行的选中状态
        /// </summary>
        /// <param name="item"></param>
        /// <param name="isSelected"></param>
        internal static void SetRowSelected(object item, bool isSelected)
        {
            try
            {
                // A non-detail item makes data null and the assignment throws, which the catch
                // logs.
                var data = item as MKPriceBackupDetail;

                data.IsSelected = isSelected;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 排序改变事件
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="direction"></param>
        internal static void SetSortOrder(string columnName, ListSortDirection? direction)
        {
            try
            {
                // A missing column or a null direction restores the default sort list from
                // BKPriceBackupDetail.SourceLoadSorts.
                if (string.IsNullOrEmpty(columnName) || direction == null)
                {
                    CurLoadSorts = Pro.BidShenma.Bll.BidData.BKPriceBackupDetail.SourceLoadSorts;
                }
                else
                {
                    SqlSort sqlSort = new SqlSort();
                    sqlSort.ColumnName = columnName;
                    switch (direction)
                    {
                        case ListSortDirection.Ascending:
                            sqlSort.Order = Order.Ascending;
                            break;
                        case ListSortDirection.Descending:
                            sqlSort.Order = Order.Descending;
                            break;
                        // Any direction value other than the two named ones falls back to
                        // ascending.
                        default:
                            sqlSort.Order = Order.Ascending;
                            break;
                    }

                    CurLoadSorts = new List<SqlSort>() { sqlSort };
                }

                // Requeues a display task for the current mKey. RunFIFOTask then sees CurLoadSorts
                // differ from LatestSorts and reloads; if mKey is null, the queued task clears the
                // display instead.
                ToDisplayCenter(mKey);

            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }

        }

        /// <summary>
        /// 分页跳转/切换 数据加载完成事件
        /// </summary>
        internal static void RefreshCounts()
        {
            try
            {
                // Passes the index count to the grid and both counters after a page load. Counts
                // go through strings and are parsed back by int.Parse in the setters.
                PriceBackupDetail.CustomeGridList.UpdateBindingData(BKPriceBackupDetail.BindingDataIndex.GetCount());
                SetTotalRecordCount(Pro.BidShenma.Bll.BidData.BKPriceBackupDetail.BindingDataIndex.GetCount().ToString());
                SetSelectedRecordCount(Pro.BidShenma.Bll.BidData.BKPriceBackupDetail.SelectIndexDic.Count.ToString());
                PriceBackupDetail.CustomeGridList.GridSelectCountChanged?.Invoke();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 滚动条加载完成事件
        /// </summary>
        internal static void RefreshScrollCount()
        {
            try
            {
                // Same as RefreshCounts for scroll loading, but the selected count is not updated.
                PriceBackupDetail.CustomeGridList.UpdateBindingScroll(BKPriceBackupDetail.BindingDataIndex.GetCount());
                SetTotalRecordCount(Pro.BidShenma.Bll.BidData.BKPriceBackupDetail.BindingDataIndex.GetCount().ToString());
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 更新数量显示
        /// </summary>
        /// <param name="value"></param>
        internal static void SetTotalRecordCount(string value)
        {
            try
            {
                // The value is parsed inside the UI-thread delegate, so it must be an integer
                // string such as "0".
                InvokeHelper.InvokeOnCheck(
                    SetMainManager.MainForm,
                    () => { PriceBackupDetail.RecordCount.Total = int.Parse(value); }
                    );
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 更新选中数量显示
        /// </summary>
        /// <param name="value"></param>
        internal static void SetSelectedRecordCount(string value)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(
                    SetMainManager.MainForm,
                    () => { PriceBackupDetail.RecordCount.Number = int.Parse(value); }
                    );
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 将查询条件推送到展示中心
        /// </summary>
        public static void ToDisplayCenter(DBKey akey)
        {
            try
            {
                // Nothing is queued until a backup uuid is chosen, and nothing while the view is
                // null.
                if (string.IsNullOrEmpty(CurrentBackupUuid)) return;
                if (PriceBackupDetail != null)
                {
                    if (akey == null)
                    {
                        // A one-element array holding null reaches RunFIFOTask as a null key,
                        // which clears the display.
                        LIFOTaskItem kFIFOTaskParam = new LIFOTaskItem(new object[1]);
                        fifoTaskManager.AddTask(kFIFOTaskParam);
                    }
                    else
                    {
                        // The uuid is captured at the moment of queueing, so the task loads the
                        // backup chosen when it was queued, even if CurrentBackupUuid changes
                        // before it runs.
                        LIFOTaskItem kFIFOTaskParam = new LIFOTaskItem(new object[] { akey, CurrentBackupUuid });
                        fifoTaskManager.AddTask(kFIFOTaskParam);
                    }
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 数据展示中心清空数据
        /// </summary>
        public static void ToClearDisplayCenter()
        {
            try
            {
                if (PriceBackupDetail != null)
                {
                    // A null parameter array makes RunFIFOTask clear the display data.
                    LIFOTaskItem kFIFOTaskParam = new LIFOTaskItem((object[])null);
                    fifoTaskManager.AddTask(kFIFOTaskParam);
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        private static void ClearDisplayData()
        {
            try
            {
                // Resetting mKey makes the next display task count as a key change, so it does a
                // full index reload instead of a plain refresh.
                mKey = null;
                BKPriceBackupDetail.BindingDataClear();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// Handles one queued display task. A null task, a null parameter array or an empty key
        /// clears the data. Otherwise it decides between a full index reload and a refresh of the
        /// rows already bound.
        /// </summary>
        private static void RunFIFOTask(LIFOTaskItem task)
        {
            try
            {
                // A null task or parameter array is the clear request queued by
                // ToClearDisplayCenter.
                if (task == null || task.TaskParam == null)
                {
                    ClearDisplayData();
                    return;
                }

                // A cancelled task leaves the display as it is.
                if (task.TaskCancel) return;

                // The parameter array is [key, uuid] from ToDisplayCenter; a one-element array
                // gives a null uuid.
                DBKey akey = ((Object[])task.TaskParam)[0] as DBKey;
                string curBackupUuid = ((Object[])task.TaskParam).Length > 1 ? ((Object[])task.TaskParam)[1] as string : null;

                if (akey == null || string.IsNullOrEmpty(akey.Key))
                {
                    ClearDisplayData();
                    return;
                }

                // The checks below run in a fixed order: key, then sort, then where list, then
                // group. Once one reports a difference, the later ones are skipped, and only the
                // first differing check stores its new value in this run.
                bool tempchanged = false;

                //账户搜索框改变 
                var latestAllWheres = PriceBackupDetail?.GetSqlWhere();
                // The view's current conditions replace the stored ones when it returns a list. On
                // the first run curAllCompWheres is set to the same list, so the where check
                // reports no change that time.
                if (latestAllWheres != null) CurAccountWheres = latestAllWheres;
                if (curAllCompWheres == null) curAllCompWheres = CurAccountWheres;

                //账户改变
                if (!tempchanged)
                {
                    // When CompareDBKey reports a difference, mKey takes a copy of the new key, so
                    // the next task compares against this one.
                    if (DataGridDisplayHelper.CompareDBKey(akey, mKey))
                    {
                        tempchanged = false;
                    }
                    else
                    {
                        tempchanged = true;
                    }

                    if (tempchanged)
                    {
                        if (akey == null || string.IsNullOrEmpty(akey.Key)) mKey = null;
                        else mKey = akey.Copy();
                    }
                }

                //排序方式改变
                if (!tempchanged)
                {
                    // LatestSorts is the sort the grid was last loaded with and CurLoadSorts the
                    // one SetSortOrder last asked for; a difference makes LatestSorts take the
                    // requested list.
                    if (DataGridDisplayHelper.CompareSqlSort(LatestSorts, CurLoadSorts))
                    {
                        tempchanged = false;
                    }
                    else
                    {
                        tempchanged = true;
                    }

                    if (tempchanged)
                    {
                        LatestSorts = CurLoadSorts;
                    }
                }

                if (!tempchanged)
                {
                    // Compares the conditions used for the last load with the view's latest ones,
                    // and stores the latest when they differ.
                    if (DataGridDisplayHelper.CompareSqlWhere(curAllCompWheres, CurAccountWheres))
                    {
                        tempchanged = false;
                    }
                    else
                    {
                        tempchanged = true;
                    }

                    if (tempchanged)
                    {
                        curAllCompWheres = CurAccountWheres;
                    }
                }

                if (!tempchanged)
                {
                    // The group from GetSqlGroup is compared with latestAllAccounting, the one
                    // stored from the last reload, and replaces it when they differ.
                    var latestGroup = GetSqlGroup();
                    if (DataGridDisplayHelper.CompareSqlGroup(latestAllAccounting, latestGroup))
                    {
                        tempchanged = false;
                    }
                    else
                    {
                        tempchanged = true;
                    }

                    if (tempchanged)
                    {
                        latestAllAccounting = latestGroup;
                    }
                }

                // A change rebuilds the binding index for this key, uuid, where list, sort and
                // group; no change only refreshes the rows bound for the key.
                if (tempchanged) Pro.BidShenma.Bll.BidData.BKPriceBackupDetail.AsyncGetBindingDataIndex(akey, curBackupUuid, curAllCompWheres, LatestSorts, latestAllAccounting);
                else Pro.BidShenma.Bll.BidData.BKPriceBackupDetail.BindingDataUpdate(akey);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        #endregion

        #region 辅助 获取查询条件

        /// <summary>
        /// Builds a one-condition list that matches detail rows by backup uuid.
        /// </summary>
        private static List<SqlWhere> GetSqlWhere(string backupUuid)
        {
            List<SqlWhere> list = new List<SqlWhere>();
            list.Add(new SqlWhere()
            { ColumnName = ColumnName.EKPriceBackupDetail.Backupuuid.ToString(), Connection = ConnectionSign.And, Search = SearchSign.Equal, Value = backupUuid });
            return list;
        }

        /// <summary>
        /// Returns a new empty group on every call.
        /// </summary>
        private static SqlGroup GetSqlGroup()
        {
            return new SqlGroup();
        }

        #endregion
    }
}
