/*
 * Packages price backups into zipped CSV files for upload, merges downloaded backups back into the
 * local tables, and drives the detail grid for the selected backup. For upload, PutSoftData or
 * GenAndCheckFile call GenerateCsv, which writes a detail CSV row by row through GenPriceByPage
 * plus a one-row main CSV; the files are zipped and sent, and the local record is stamped with the
 * server's time. SyncData compares the local list with the cloud list and passes each backup
 * through SetMainManager.CheckBackup. The parameter for that call, built by
 * GenerateCheckBackupParameter, carries GenerateItemsFromCsv, UpdateDataBase and PutSoftData as
 * callbacks, and those callbacks use the same uuid_YunType_ file names. BackupStatusDic marks
 * backups held by a running sync. The display side keeps static DB-key, sort, filter and group
 * state, and DisplayManage compares that state to choose between a full reload and a refresh.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Controls;
using Jwsem.MainSDK.V2.MyEnums;
using Jwsem.MainSDK.V2.MyModels.File;
using Pro.BidQH360.AccountManager.Enum;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.BidManager;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Common;
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.Enum;
using Pro.BidQH360.Model.BidData;
using Pro.Bidding;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using Pro.Common;
using Pro.Common.Tools;
using PriceRatioType = Pro.BidQH360.Enum.QH360Enum.PriceRatioType;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// All members are static, so every caller in the process shares one sync-status table, one
    /// detail display, one DB key and one set of sort and filter state.
    /// </summary>
    public static class KeywordPriceBackupHelper
    {
        /// <summary>
        /// Keyed by backup uuid; an entry marks a backup as held by a running sync. AddBackupTask
        /// refuses a uuid already present, SyncData skips or flags such backups, and
        /// RemoveBackupTask clears the mark in a finally block.
        /// </summary>
        public static Dictionary<string, EBackupStatus> BackupStatusDic = new Dictionary<string, EBackupStatus>();

        /// <summary>
        /// Goes into every temporary file name (uuid_YunType_...) and into the cloud calls, and
        /// GenerateCheckBackupParameter copies it into the parameter, so GenerateItemsFromCsv looks
        /// for files whose names GenerateCsv built with the same value.
        /// </summary>
        public static EFileYunType YunType = EFileYunType.FrCreateUpdate;

        public static Action<List<MKPriceBackup>> LoadLeftData;

        /// <summary>
        /// 数据库连接
        /// </summary>
        public static DBKey mKey;


        /// <summary>
        /// 一级排序字段
        /// </summary>
        static List<SqlSort> mBaseSorts = BKPriceBackupDetail.SourceLoadSorts;

        /// <summary>
        /// 暂存排序字段信息
        /// </summary>
        static List<SqlSort> mPreserveSort = BKPriceBackupDetail.SourceLoadSorts;

        /// <summary>
        /// 筛选字段
        /// </summary>
        static List<SqlWhere> BaseWhere = new List<SqlWhere>();


        /// <summary>
        /// 筛选字段类型,采用GENERAL类型
        /// </summary>
        static SortType m_SortType = SortType.GENERAL;


        /// <summary>
        /// 查找字段worker
        /// </summary>
        static List<SqlWhere> mWhereWorker = null;
        static SqlGroup mBaseGroup = new SqlGroup();
        /// <summary>
        /// Group condition in effect for the loaded data; DisplayManage compares it with
        /// GetMWorkerGroup's result and stores the new group when they differ.
        /// </summary>
        static SqlGroup mWorkerGroup = new SqlGroup();

        /// <summary>
        /// While true, RefreshBindingData, SelectOnlyIndex and ClearSelection return at once.
        /// SetAllCheckState sets it only around the checkbox assignment, so work reached from that
        /// assignment does not rebuild the selection.
        /// </summary>
        internal static bool suppressUiUpdate = false;

        /// <summary>
        /// Created in the static constructor with DisplayManage as its handler; ToDisplayCenter and
        /// ToClearDisplayCenter are the only members that add tasks to it.
        /// </summary>
        private static LIFOTaskQueueManager keywordPriceBackupDetailTask;

        /// <summary>
        /// 当前详情对象
        /// </summary>
        public static KeywordPriceBackupDetail PriceBackupDetail { get; set; }


        /// <summary>
        /// 当前详情关键词UUID
        /// </summary>
        public static string CurrentBackupUuid { get; set; }

        /// <summary>
        /// Writes the detail CSV and the main CSV for one backup into the user's temp folder and
        /// returns both paths, detail first, for zipping and later deletion. It returns an empty
        /// list when the object is not an MKPriceBackup, when the backup has no detail rows, or
        /// when anything throws, which is logged. Files with the same names are overwritten.
        /// </summary>
        public static List<string> GenerateCsv(DBKey dbkey, object backupObj)
        {
            try
            {
                MKPriceBackup mKPriceBackup = backupObj as MKPriceBackup;
                if (mKPriceBackup == null)
                    return new List<string>();

                var currentUserTempPath = ManagerFile.CurrentUserTempPath;
                var generateCsvPath = new List<string>();

                //出价备份csv
                var keywordPriceBackupPath = Path.Combine(currentUserTempPath, mKPriceBackup.Backupuuid + "_" + YunType + "_KeywordPriceBackup.csv");
                //出价备份明细csv
                var keywordPriceBackupDetailPath = Path.Combine(currentUserTempPath, mKPriceBackup.Backupuuid + "_" + YunType + "_KeywordPriceBackupDetail.csv");
                // TempPriceBackupDetails is loaded only when null, and here it serves only as the
                // emptiness test. The rows actually written come from GenPriceByPage, which
                // queries again either page by page or by SelKeywordIds.
                if (mKPriceBackup.TempPriceBackupDetails == null)
                    mKPriceBackup.TempPriceBackupDetails = BKPriceBackupDetail.GetDetaillList(dbkey, mKPriceBackup.Backupuuid);
                if (mKPriceBackup.TempPriceBackupDetails == null || !(mKPriceBackup.TempPriceBackupDetails.Count > 0))
                    return new List<string>();

                generateCsvPath.Add(keywordPriceBackupDetailPath);
                generateCsvPath.Add(keywordPriceBackupPath);

                // Encoding.Unicode writes UTF-16 with a byte order mark, so the reader of this
                // file has to accept that encoding. Fields are joined with commas; a keyword or a name
                // holding a comma is quoted (SetMainManager.CsvField), so it stays one column.
                using (StreamWriter writer = new StreamWriter(keywordPriceBackupDetailPath, false, Encoding.Unicode))
                {
                    writer.WriteLine(GetKeywordPriceBackupDetailCsvTitle());
                    // Each row goes straight to the writer through the callback, so the full
                    // detail set is never collected in one list; every row is one line in the
                    // header's column order.
                    GenPriceByPage(dbkey, mKPriceBackup, (data) => { writer.WriteLine(GetKeywordPriceBackupDetailCsv(data)); });
                    writer.Flush();
                }

                using (StreamWriter writer = new StreamWriter(keywordPriceBackupPath, false, Encoding.Unicode))
                {
                    writer.WriteLine(GetKeywordPriceBackupCsvTitle());
                    writer.WriteLine(GetKeywordPriceBackupCsv(mKPriceBackup));
                    writer.Flush();
                }
                return generateCsvPath;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(MethodBase.GetCurrentMethod().Name, ex);
                return new List<string>();
            }
        }

        /// <summary>
        /// Two columns, uuid then description; ConvertToBkInfoItem reads the row back by these
        /// header names.
        /// </summary>
        static string GetKeywordPriceBackupCsvTitle()
        {
            var builder = new StringBuilder(50);
            builder.Append(ColumnName.EKPriceBackup.Backupuuid.ToString());
            builder.Append(",");
            builder.Append(ColumnName.EKPriceBackup.Descript.ToString());
            return builder.ToString();
        }

        /// <summary>
        /// The description is appended as stored, in the column after the uuid.
        /// </summary>
        static string GetKeywordPriceBackupCsv(MKPriceBackup a)
        {
            var builder = new StringBuilder(50);
            builder.Append(a.Backupuuid);
            builder.Append(",");
            builder.Append(a.Descript);
            return builder.ToString();
        }

        /// <summary>
        /// Header names are the enum member names. ConvertToItem looks every value up by these same
        /// names, so a renamed member or a dropped column makes each read row fail conversion and
        /// come back as null.
        /// </summary>
        static string GetKeywordPriceBackupDetailCsvTitle()
        {
            var builder = new StringBuilder(30);
            builder.Append(ColumnName.EKPriceBackupDetail.Backupuuid.ToString());
            builder.Append(",");
            builder.Append(ColumnName.EKPriceBackupDetail.KeywordID.ToString());
            builder.Append(",");
            builder.Append(ColumnName.EKPriceBackupDetail.AccountID.ToString());
            builder.Append(",");
            builder.Append(ColumnName.EKPriceBackupDetail.PlanID.ToString());
            builder.Append(",");
            builder.Append(ColumnName.EKPriceBackupDetail.GroupID.ToString());
            builder.Append(",");
            builder.Append(ColumnName.EKPriceBackupDetail.Keyword.ToString());
            builder.Append(",");
            builder.Append(ColumnName.EKPriceBackupDetail.PCPrice.ToString());
            builder.Append(",");
            builder.Append(ColumnName.EKPriceBackupDetail.MBPrice.ToString());
            builder.Append(",");
            builder.Append(ColumnName.EKPriceBackupDetail.PriceRatioType.ToString());
            builder.Append(",");
            builder.Append(ColumnName.EKPriceBackupDetail.PriceRatio.ToString());
            builder.Append(",");
            builder.Append(ColumnName.EKPriceBackupDetail.AccountName.ToString());
            builder.Append(",");
            builder.Append(ColumnName.EKPriceBackupDetail.PlanName.ToString());
            builder.Append(",");
            builder.Append(ColumnName.EKPriceBackupDetail.GroupName.ToString());
            builder.Append(",");
            builder.Append(ColumnName.EKPriceBackupDetail.Pinyin.ToString());
            builder.Append(",");
            builder.Append(ColumnName.EKPriceBackupDetail.CreateTime.ToString());
            builder.Append(",");
            builder.Append(ColumnName.EKPriceBackupDetail.UpdateTime.ToString());
            return builder.ToString();
        }

        /// <summary>
        /// Values follow the header order. StringBuilder.Append formats the doubles and DateTimes
        /// with the current culture, and PriceRatioType is written as its enum name, which
        /// GetPriceRatioType accepts through Enum.TryParse.
        /// </summary>
        static string GetKeywordPriceBackupDetailCsv(MKPriceBackupDetail a)
        {
            var builder = new StringBuilder(30);
            builder.Append(a.Backupuuid);
            builder.Append(",");
            builder.Append(a.KeywordID);
            builder.Append(",");
            builder.Append(a.AccountID);
            builder.Append(",");
            builder.Append(a.PlanID);
            builder.Append(",");
            builder.Append(a.GroupID);
            builder.Append(",");
            builder.Append(SetMainManager.CsvField(a.Keyword));
            builder.Append(",");
            builder.Append(a.PCPrice);
            builder.Append(",");
            builder.Append(a.MBPrice);
            builder.Append(",");
            builder.Append(a.PriceRatioType);
            builder.Append(",");
            builder.Append(a.PriceRatio);
            builder.Append(",");
            builder.Append(SetMainManager.CsvField(a.AccountName));
            builder.Append(",");
            builder.Append(SetMainManager.CsvField(a.PlanName));
            builder.Append(",");
            builder.Append(SetMainManager.CsvField(a.GroupName));
            builder.Append(",");
            builder.Append(a.Pinyin);
            builder.Append(",");
            builder.Append(a.CreateTime);
            builder.Append(",");
            builder.Append(a.UpdateTime);
            return builder.ToString();
        }



        #region 使用大数据专用方法

        /// <summary>
        /// 大数据生成详情csv
        /// </summary>
        /// <param name="key"></param>
        /// <param name="mKPriceBackup"></param>
        /// <param name="setDetail"></param>
        /// <param name="pagesize"></param>
        /// <returns></returns>
        public static int GenPriceByPage(DBKey key, MKPriceBackup mKPriceBackup, Action<MKPriceBackupDetail> setDetail, int pagesize = 5000)
        {
            // Passes every detail row of the backup to setDetail and returns how many were
            // fetched. Without SelKeywordIds it pages the stored details by uuid; with them it
            // fetches details for the selected keyword ids in batches. A null callback, or a null
            // SelKeywordIds together with an empty uuid, returns 0 without querying.
            int count = 0;
            if (setDetail == null)
                return count;
            if (mKPriceBackup.SelKeywordIds == null)
            {
                if (string.IsNullOrEmpty(mKPriceBackup.Backupuuid))
                    return count;
                // The loop ends on the first empty page. With 12000 rows and pagesize 5000, pages
                // come back with 5000, 5000 and 2000 rows, a fourth query at offset 15000 returns
                // none, and count ends at 12000.
                int index = 0;
                while (true)
                {
                    // The limit passes Index as the offset and Length as the page size. With
                    // pagesize 5000 the pages are (0, 5000), (5000, 5000), (10000, 5000).
                    var result = BKPriceBackupDetail.GetDetaillList(key, mKPriceBackup.Backupuuid, new SqlLimit() { Index = index, Length = pagesize });
                    foreach (MKPriceBackupDetail item in result)
                        setDetail(item);
                    if (result == null || !(result.Count > 0))
                        break;
                    index += pagesize;
                    count += result.Count;
                }
            }
            else
            {
                // Ids are gathered into batches that are sent to GetTempBackupDetails, and the
                // returned details are counted rather than the ids.
                var batch = new List<long>();
                foreach (long id in mKPriceBackup.SelKeywordIds)
                {
                    batch.Add(id);
                    // A batch is sent once it grows past pagesize, so with the default every full
                    // batch carries 5001 ids. 12000 ids give batches of 5001 and 5001 inside the
                    // loop and a remainder of 1998 sent afterwards.
                    if (batch.Count > pagesize)
                    {
                        var items = BKPriceBackup.GetTempBackupDetails(key, mKPriceBackup, batch);
                        foreach (MKPriceBackupDetail item in items)
                            setDetail(item);
                        count += items.Count;
                        batch = new List<long>();
                    }
                }

                // Sends what is left below the threshold, including a whole list shorter than one
                // batch; an empty SelKeywordIds sends nothing and returns 0.
                if (batch.Count > 0)
                {
                    var items = BKPriceBackup.GetTempBackupDetails(key, mKPriceBackup, batch);
                    foreach (MKPriceBackupDetail item in items)
                        setDetail(item);
                    count += items.Count;
                }
            }
            return count;
        }

        /// <summary>
        /// 更新备份数据库
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="cbParameter"></param>
        /// <returns></returns>
        public static bool UpdateDataBase(DBKey dbKey, CheckBackupParameter<MKPriceBackupDetail> cbParameter)
        {
            // Merges a downloaded backup into the local tables. The main record is updated or
            // inserted from FSoftDataItem (fid as uuid, dc as name, cdd as time), then the detail
            // rows are reconciled by keyword id, and the timed-recovery task is updated or added.
            // The method returns false when Items has no detail list or on any exception, which is
            // logged.
            try
            {
                // Items is expected to be the PriceBackupItem set by GenerateItemsFromCsv. Any
                // other type makes kBackupItem null, the next line throws, and the catch returns
                // false.
                PriceBackupItem kBackupItem = cbParameter.Items as PriceBackupItem;
                string backup_descript = null;

                // The description is taken from the main CSV only when its uuid equals the
                // parameter's Backupuuid; otherwise backup_descript stays null and the stored
                // description is kept.
                if (kBackupItem.ThisPriceBackup != null && kBackupItem.ThisPriceBackup.Count > 0)
                {
                    MKPriceBackup self = kBackupItem.ThisPriceBackup[0];
                    if (self.Backupuuid == cbParameter.Backupuuid)
                        backup_descript = self.Descript;
                }

                //操作备份主数据
                var bkInfos = BKPriceBackup.GetList(dbKey, new List<SqlWhere> { new SqlWhere {
                    ColumnName= ColumnName.EKPriceBackup.Backupuuid.ToString(),
                    Search=SearchSign.Equal,
                    Value=cbParameter.FSoftDataItem.fid
                } });

                MKPriceBackup backupInfo;
                if (bkInfos.Count > 0)
                {
                    backupInfo = bkInfos[0];
                    // For an existing record only status, both times and possibly the description
                    // change; BackupName and Pinyin keep their stored values.
                    backupInfo.BackupStatus = EBackupStatus.StatusLocal;
                    backupInfo.CreateTime = backupInfo.UpdateTime = cbParameter.FSoftDataItem.cdd;
                    if (backup_descript != null)
                        backupInfo.Descript = backup_descript;
                    BKPriceBackup.Update(dbKey, backupInfo, new List<SqlWhere>() { new SqlWhere {
                        ColumnName= ColumnName.EKPriceBackup.Backupuuid.ToString(),
                        Search=SearchSign.Equal,
                        Value=cbParameter.FSoftDataItem.fid
                    } });
                }
                else
                {
                    backupInfo = new MKPriceBackup
                    {
                        Backupuuid = cbParameter.FSoftDataItem.fid,
                        BackupName = cbParameter.FSoftDataItem.dc,
                        Pinyin = PinYinConverter.GetFirst(cbParameter.FSoftDataItem.dc),
                        BackupStatus = EBackupStatus.StatusLocal,
                        CreateTime = cbParameter.FSoftDataItem.cdd,
                        UpdateTime = cbParameter.FSoftDataItem.cdd
                    };
                    if (backup_descript != null)
                        backupInfo.Descript = backup_descript;
                    BKPriceBackup.Insert(dbKey, backupInfo);
                }

                var insertOrUpdateDetails = kBackupItem.PriceBackupItems;
                // The main record has already been written when this check runs, so a missing
                // detail list returns false after that change.
                if (insertOrUpdateDetails == null)
                    return false;

                //查找关键词详情表本地关键词id对应的出价备份明细id
                List<long> localKeywordIds = new List<long>();
                foreach (var item in insertOrUpdateDetails)
                    localKeywordIds.Add(item.KeywordID);
                // Used as the set of keyword ids already stored for this uuid: matches are removed
                // from it below, so what remains afterwards is exactly the ids to delete.
                var localDetailIds = BKPriceBackupDetail.GetDetaill(dbKey, cbParameter.FSoftDataItem.fid);

                //分离出需要插入需求更新的
                var needUpdateDetails = new List<MKPriceBackupDetail>();
                var needInsertDetails = new List<MKPriceBackupDetail>();

                // Example: stored {1,2,3} and incoming {2,3,4} give updates for 2 and 3, an insert
                // for 4, and a leftover {1} to delete. With a duplicate incoming id, the first
                // occurrence removes it and goes to update, and the second no longer finds it and
                // goes to insert.
                foreach (var item in insertOrUpdateDetails)
                {
                    if (localDetailIds.Contains(item.KeywordID))
                    {
                        localDetailIds.Remove(item.KeywordID);
                        needUpdateDetails.Add(item);
                    }
                    else
                        needInsertDetails.Add(item);
                }

                //整合出需要删除的出价备份明细Id
                var deleteWhere = new List<SqlWhere> {
                        new SqlWhere{ColumnName=ColumnName.EKPriceBackupDetail.Backupuuid.ToString(),
                            Value=cbParameter.FSoftDataItem.fid,
                            Search=SearchSign.Equal,
                            Connection=ConnectionSign.AND},
                        new SqlWhere{ColumnName=ColumnName.EKPriceBackupDetail.KeywordID.ToString(),
                            Search=SearchSign.In,
                            Connection=ConnectionSign.AND,
                            Value=localDetailIds.ToArray()}
                    };
                //处理详情
                BKPriceBackupDetailBase.Delete(dbKey, deleteWhere);
                // The delete with the leftover ids under an IN condition runs before the insert
                // and the update of the sorted rows.
                BKPriceBackupDetailBase.Insert(dbKey, needInsertDetails);
                BKPriceBackupDetailBase.Update(dbKey, needUpdateDetails);

                // bkInfos was read before the main record was written, so its count tells whether
                // the backup existed locally and chooses UpdateTask over AddTask.
                if (bkInfos.Count > 0)
                    TimedRecoveryManager.UpdateTask(backupInfo);
                else
                    TimedRecoveryManager.AddTask(backupInfo);

                return true;
            }
            catch (Exception e)
            {
                BidQH360ClientLog.Client.Print.Error($"上传出价备份更新数据库信息===>>{e.Message}");
                return false;
            }
        }

        /// <summary>
        /// 从Csv文件生成创建备份时需要上传的数据
        /// </summary>
        /// <param name="cBParameter"></param>
        public static void GenerateItemsFromCsv(CheckBackupParameter<MKPriceBackupDetail> cBParameter)
        {
            // Fills Items for UpdateDataBase from the two CSVs in TempDir, named the same way
            // GenerateCsv names them. Only an exactly empty TempDir returns early, leaving Items
            // unset.
            if (cBParameter.TempDir == string.Empty)
                return;
            var keywordPriceBackupDetailPath = Path.Combine(cBParameter.TempDir, cBParameter.Backupuuid + "_" + cBParameter.YunType + "_KeywordPriceBackupDetail.csv");
            var keywordPriceBackupPath = Path.Combine(cBParameter.TempDir, cBParameter.Backupuuid + "_" + cBParameter.YunType + "_KeywordPriceBackup.csv");

            var item = new PriceBackupItem();

            // The main CSV is optional; without it ThisPriceBackup stays null and UpdateDataBase
            // keeps the stored description. The detail file is read without an existence check.
            if (File.Exists(keywordPriceBackupPath))
                item.ThisPriceBackup = SetMainManager.GetListFromCsv<MKPriceBackup>(keywordPriceBackupPath, ConvertToBkInfoItem, false);

            item.PriceBackupItems = SetMainManager.GetListFromCsv<MKPriceBackupDetail>(keywordPriceBackupDetailPath, ConvertToItem, false);

            cBParameter.Items = item;
        }

        /// <summary>
        /// 将情报信息从Csv转为Item
        /// </summary>
        /// <param name="csvDic"></param>
        /// <returns></returns>
        public static MKPriceBackupDetail ConvertToItem(Dictionary<string, string> csvDic)
        {
            // Builds one detail from a CSV row keyed by header name. A missing column throws
            // KeyNotFoundException, and a value Convert cannot parse, such as an empty string for
            // a number or a date, throws FormatException. Either case is logged and the row comes
            // back as null. Numbers and dates are parsed with the current culture.
            try
            {
                var item = new MKPriceBackupDetail
                {
                    Backupuuid = csvDic[ColumnName.EKPriceBackupDetail.Backupuuid.ToString()],
                    KeywordID = Convert.ToInt64(csvDic[ColumnName.EKPriceBackupDetail.KeywordID.ToString()]),
                    AccountID = Convert.ToInt64(csvDic[ColumnName.EKPriceBackupDetail.AccountID.ToString()]),
                    PlanID = Convert.ToInt64(csvDic[ColumnName.EKPriceBackupDetail.PlanID.ToString()]),
                    GroupID = Convert.ToInt64(csvDic[ColumnName.EKPriceBackupDetail.GroupID.ToString()]),
                    Keyword = csvDic[ColumnName.EKPriceBackupDetail.Keyword.ToString()],
                    PCPrice = Convert.ToDouble(csvDic[ColumnName.EKPriceBackupDetail.PCPrice.ToString()]),
                    MBPrice = Convert.ToDouble(csvDic[ColumnName.EKPriceBackupDetail.MBPrice.ToString()]),
                    PriceRatioType = GetPriceRatioType(csvDic[ColumnName.EKPriceBackupDetail.PriceRatioType.ToString()]),
                    PriceRatio = Convert.ToDouble(csvDic[ColumnName.EKPriceBackupDetail.PriceRatio.ToString()]),
                    AccountName = csvDic[ColumnName.EKPriceBackupDetail.AccountName.ToString()],
                    PlanName = csvDic[ColumnName.EKPriceBackupDetail.PlanName.ToString()],
                    GroupName = csvDic[ColumnName.EKPriceBackupDetail.GroupName.ToString()],
                    Pinyin = csvDic[ColumnName.EKPriceBackupDetail.Pinyin.ToString()],
                    CreateTime = Convert.ToDateTime(csvDic[ColumnName.EKPriceBackupDetail.CreateTime.ToString()]),
                    UpdateTime = Convert.ToDateTime(csvDic[ColumnName.EKPriceBackupDetail.UpdateTime.ToString()])
                };
                return item;
            }
            catch (Exception e)
            {
                BidQH360ClientLog.Client.Print.Error($"上传出价备份详情CSV->Item结构装换失败。", e);
                return null;
            }
        }

        /// <summary>
        /// 将情报主表从Csv转为BkInfoItem
        /// </summary>
        /// <param name="csvDic"></param>
        /// <returns></returns>
        public static MKPriceBackup ConvertToBkInfoItem(Dictionary<string, string> csvDic)
        {
            // Only uuid and description are read; a missing column is logged and gives null.
            try
            {
                var item = new MKPriceBackup
                {
                    Backupuuid = csvDic[ColumnName.EKPriceBackup.Backupuuid.ToString()],
                    Descript = csvDic[ColumnName.EKPriceBackup.Descript.ToString()]
                };
                return item;
            }
            catch (Exception e)
            {
                BidQH360ClientLog.Client.Print.Error($"上传出价备份类目CSV->Item结构装换失败。", e);
                return null;
            }
        }

        /// <summary>
        /// 将百度样式的出价转接成QH360的
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static PriceRatioType GetPriceRatioType(string name)
        {
            // The two fixed labels map directly. Anything else goes to Enum.TryParse, which
            // accepts the enum name GenerateCsv writes (for example PriceRatioTypeFix) or a
            // numeric string and matches case-sensitively. A null or unmatched value gives
            // PriceRatioTypeNone.
            switch (name)
            {
                case ("百分比出价"):
                    return PriceRatioType.PriceRatioTypePercent;
                case ("固定出价"):
                    return PriceRatioType.PriceRatioTypeFix;
                default:
                    return System.Enum.TryParse(name, out PriceRatioType parsed) ? parsed : PriceRatioType.PriceRatioTypeNone;
            }
        }

        #endregion

        #region 备份BackupHelper专用方法

        /// <summary>
        /// 生成备份检测参数
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="mKPriceBackup"></param>
        /// <returns></returns>
        public static CheckBackupParameter<MKPriceBackupDetail> GenerateCheckBackupParameter(DBKey dbkey, MKPriceBackup mKPriceBackup)
        {
            // Copies the backup's identity and time into the parameter and attaches three
            // callbacks: GenerateItemsFromCsv and UpdateDataBase for bringing data in, and
            // PutSoftData for sending it. SyncData passes the result to SetMainManager.CheckBackup
            // and then reads Result and FSoftDataItem from what that call returns.
            CheckBackupParameter<MKPriceBackupDetail> checkbackupParameter = new CheckBackupParameter<MKPriceBackupDetail>();
            checkbackupParameter.DbKey = dbkey;
            checkbackupParameter.BackupObj = mKPriceBackup;
            checkbackupParameter.Backupuuid = mKPriceBackup.Backupuuid;
            checkbackupParameter.BackupName = mKPriceBackup.BackupName;
            checkbackupParameter.UpdateTime = mKPriceBackup.UpdateTime;
            checkbackupParameter.YunType = YunType;

            checkbackupParameter.GenerateItemsFromCsv = GenerateItemsFromCsv;
            checkbackupParameter.UpdateDataBase = UpdateDataBase;
            checkbackupParameter.PutSoftData = PutSoftData;
            return checkbackupParameter;
        }

        /// <summary>
        /// 比较本地备份和云端备份
        /// </summary>
        /// <param name="lKPriceBackups">云端备份数据</param>
        /// <param name="lcKPriceBackups">本地备份数据</param>
        /// <returns></returns>
        public static List<MKPriceBackup> CompareBackupList(List<MKPriceBackup> lKPriceBackups, List<MKPriceBackup> lcKPriceBackups)
        {
            // Matches by Backupuuid and sets EOpera on the passed objects themselves. It returns
            // the cloud-only backups marked UPDATE, then every local backup marked DELETE (missing
            // from the cloud with StatusLocal), NOTHING (missing with another status) or MATCH.
            // Example: cloud {A,B} and local {B, C with StatusLocal} give A UPDATE, B MATCH as the
            // local object, and C DELETE.
            List<MKPriceBackup> list = new List<MKPriceBackup>();

            foreach (var lItem in lKPriceBackups)
            {
                var lvitem = lcKPriceBackups.Find(backup => backup.Backupuuid == lItem.Backupuuid);
                if (lvitem == null)
                {
                    lItem.EOpera = EBackupOpera.UPDATE;
                    list.Add(lItem);
                }
            }
            foreach (var lcItem in lcKPriceBackups)
            {
                var lvitem = lKPriceBackups.Find(backup => backup.Backupuuid == lcItem.Backupuuid);
                if (lvitem == null)
                {
                    if (lcItem.BackupStatus == EBackupStatus.StatusLocal)
                        lcItem.EOpera = EBackupOpera.DELETE;//删除
                    else
                        lcItem.EOpera = EBackupOpera.NOTHING;//不操作
                    list.Add(lcItem);
                }
                else
                {//匹配
                    lcItem.EOpera = EBackupOpera.MATCH;//匹配
                    list.Add(lcItem);
                }
            }
            return list;
        }

        /// <summary>
        /// 线程加载本地数据库和云端备份数据
        /// </summary>
        /// <param name="dbKey"></param>
        public static void SyncData(DBKey dbKey, Action<MKPriceBackup, bool?> ioruordleft, Action loadLeftComplete = null)
        {
            // The work runs on a thread-pool thread, so the call returns at once; ioruordleft and
            // loadLeftComplete are marshalled to the main form. ioruordleft receives false for a
            // deleted local backup, true for a cloud-only one, and null after a backup was updated
            // from the cloud. Exceptions are logged and not rethrown.
            System.Threading.ThreadPool.QueueUserWorkItem((obj) =>
            {
                try
                {//云端备份数据信息
                    // The local list comes from the database and the cloud list from
                    // GetAllFSoftDataItem; a false return from the latter ends the sync with
                    // nothing changed.
                    List<MKPriceBackup> lKPriceBackups = BKPriceBackup.GetList(dbKey);
                    if (!SetMainManager.GetAllFSoftDataItem(YunType, out List<FileSoftData_ItemRsp> fileSoftDatas, true))
                        return;

                    List<MKPriceBackup> lcKPriceBackups = new List<MKPriceBackup>();
                    // Cloud entries become MKPriceBackup objects with fid as uuid, dc as name and
                    // cdd as both times, so the two lists can be compared by uuid.
                    foreach (var item in fileSoftDatas)
                    {
                        MKPriceBackup backup = new MKPriceBackup
                        {
                            Backupuuid = item.fid,
                            BackupName = item.dc,
                            CreateTime = item.cdd,
                            UpdateTime = item.cdd
                        };
                        lcKPriceBackups.Add(backup);
                    }

                    // The cloud list goes first, matching CompareBackupList's first parameter.
                    var backupItems = CompareBackupList(lcKPriceBackups, lKPriceBackups);//需要备份或是已备份的备份信息集合

                    var updateOrInsertList = new List<CheckBackupParameter<MKPriceBackupDetail>>();//需要备份或者是更新的情报

                    foreach (var item in backupItems)
                    {
                        switch (item.EOpera)
                        {
                            // Only local-only backups with StatusLocal reach this case, and the UI
                            // is told only when DeletePriceBackup reports success.
                            case EBackupOpera.DELETE:
                                //删除活动 活动未备份则删除活动活动详情
                                if (BKPriceBackup.DeletePriceBackup(dbKey, item.Backupuuid))
                                    InvokeHelper.Invoke(SetMainManager.MainForm, () => { ioruordleft(item, false); });
                                break;
                            case EBackupOpera.UPDATE:
                                InvokeHelper.Invoke(SetMainManager.MainForm, () => { ioruordleft(item, true); });
                                // For a cloud-only entry the UI is notified first; then UpdateTime
                                // is set to the default DateTime (DateTime.MinValue) before the
                                // object goes to CheckBackup.
                                item.UpdateTime = new DateTime();
                                break;
                        }

                        //判断是否在备份中，在备份中则状态为BACKUPING
                        if (item.EOpera != EBackupOpera.DELETE)
                        {
                            // A NOTHING entry already in BackupStatusDic is only shown as
                            // BACKUPING, without calling CheckBackup. Every other entry that is
                            // not being deleted goes through CheckBackup and is kept for the
                            // second pass. Result true gives StatusYun, null gives StatusLocal,
                            // and false gives BACKUPING.
                            if (item.EOpera == EBackupOpera.NOTHING && BackupStatusDic.ContainsKey(item.Backupuuid))
                                item.BackupStatus = EBackupStatus.BACKUPING;
                            else
                            {
                                var cbParameter = GenerateCheckBackupParameter(dbKey, item);
                                cbParameter = SetMainManager.CheckBackup(cbParameter);
                                updateOrInsertList.Add(cbParameter);
                                item.BackupStatus = cbParameter.Result == true ? EBackupStatus.StatusYun : cbParameter.Result == null ? EBackupStatus.StatusLocal : EBackupStatus.BACKUPING;
                            }
                        }
                    }

                    foreach (CheckBackupParameter<MKPriceBackupDetail> item in updateOrInsertList)
                    {
                        if (item.BackupObj == null)
                            continue;
                        // For a null Result only the stored name is refreshed from the cloud's dc
                        // value; no backup data is fetched.
                        if (item.Result == null)
                        {//说明name为null
                            KeywordPriceBackupHelper.UpdateBackupName(dbKey, item.FSoftDataItem.fid, item.FSoftDataItem.dc);
                        }
                        else
                        {
                            var backupObj = item.BackupObj as MKPriceBackup;
                            if (backupObj == null)
                                continue;
                            // This claims the uuid in BackupStatusDic; when another sync already
                            // holds it, the backup is skipped for this pass.
                            bool add = AddBackupTask(backupObj.Backupuuid, backupObj.BackupStatus);//如果这个备份已经在更新列表，则不再添加；否则将状态设为更新中。
                            if (!add)
                                continue;

                            try
                            {
                                // After UpdateData returns, the object is set to StatusLocal and
                                // the UI is notified; loadLeftComplete runs once for each updated
                                // backup, not once per sync.
                                SetMainManager.UpdateData(item);//更新备份
                                backupObj.BackupStatus = EBackupStatus.StatusLocal;
                                InvokeHelper.Invoke(SetMainManager.MainForm, () => { ioruordleft(backupObj, null); loadLeftComplete?.Invoke(); });
                            }
                            finally
                            {
                                // The busy mark is cleared even if UpdateData throws.
                                RemoveBackupTask(backupObj.Backupuuid);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    BidQH360ClientLog.Client.Print.Error($"加载出价备份同步异常", e);
                }
            });
        }

        public static void UpdateLocTime(DBKey dbKey, string uuid, string name, DateTime lDateTime)
        {
            // Marks a backup as uploaded. An existing main record gets StatusLocal and lDateTime
            // as both create and update time. A missing record is inserted with the name, Pinyin
            // from PinYinConverter.GetFirst, and the same time. The detail rows then get the time
            // through BKPriceBackupDetail.UpdateLocTime. Errors are logged only.
            try
            {
                //更新备份信息
                var bkInfos = BKPriceBackup.GetList(dbKey, new List<SqlWhere> {
                    new SqlWhere{
                        ColumnName=ColumnName.EKPriceBackup.Backupuuid.ToString(),
                        Search=SearchSign.Equal,
                        Value=uuid
                    } });
                if (bkInfos.Count > 0)
                {
                    bkInfos[0].BackupStatus = EBackupStatus.StatusLocal;
                    bkInfos[0].CreateTime = bkInfos[0].UpdateTime = lDateTime;
                    BKPriceBackup.Update(dbKey, bkInfos[0]);
                }
                else
                {
                    MKPriceBackup item = new MKPriceBackup
                    {
                        Backupuuid = uuid,
                        BackupName = name,
                        Pinyin = PinYinConverter.GetFirst(name),
                        BackupStatus = EBackupStatus.StatusLocal,
                        CreateTime = lDateTime,
                        UpdateTime = lDateTime
                    };
                    BKPriceBackup.Insert(dbKey, item);
                }

                //更新备份明细
                BKPriceBackupDetail.UpdateLocTime(dbKey, uuid, lDateTime);
            }
            catch (Exception e)
            {
                BidQH360ClientLog.Client.Print.Error($"修改出价备份上传时间", e);
            }
        }

        public static void UpdateBackupName(DBKey dbKey, string uuid, string name)
        {
            // Renames the stored main record and recomputes Pinyin. It does nothing when no record
            // has the uuid or the name is already equal. It has no try/catch, so inside SyncData a
            // failure reaches that method's handler.
            var bkInfos = BKPriceBackup.GetList(dbKey, new List<SqlWhere> { new SqlWhere { ColumnName = ColumnName.EKPriceBackup.Backupuuid.ToString(), Value = uuid, Search = SearchSign.Equal } });
            if (bkInfos.Count > 0)
            {
                var item = bkInfos[0];
                if (item.BackupName == name)
                    return;

                item.BackupName = name;
                item.Pinyin = PinYinConverter.GetFirst(item.BackupName);
                BKPriceBackup.Update(dbKey, item, new List<SqlWhere>() { new SqlWhere {
                        ColumnName= ColumnName.EKPriceBackup.Backupuuid.ToString(),
                        Search=SearchSign.Equal,
                        Value =uuid
                    } });
            }
        }

        /// <summary>
        /// 检查任务集合是否已经存在
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        public static bool TasksAlreadyExist(string uuid)
        {
            // True while a sync holds the uuid in BackupStatusDic.
            return BackupStatusDic.ContainsKey(uuid);
        }

        /// <summary>
        /// 将任务加入任务集合
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public static bool AddBackupTask(string uuid, EBackupStatus status)
        {
            // For a uuid already present it returns false and leaves the stored status unchanged;
            // otherwise it adds the uuid and returns true.
            if (BackupStatusDic.ContainsKey(uuid))
                return false;
            BackupStatusDic.Add(uuid, status);
            return true;
        }

        /// <summary>
        /// 在任务集合中移除一个任务
        /// </summary>
        /// <param name="uuid"></param>
        public static void RemoveBackupTask(string uuid)
        {
            // Removing a uuid that is not present does nothing.
            if (BackupStatusDic.ContainsKey(uuid))
                BackupStatusDic.Remove(uuid);
        }

        /// <summary>
        /// 上传到资讯库
        /// </summary>
        /// <param name="dbkey">sql连接key</param>
        /// <param name="backupObj">出价备份</param>
        /// <returns></returns> 
        public static bool PutSoftData(DBKey dbkey, object backupObj)
        {
            // Uploads one backup as a zip and returns true only when the service reports SUCCESS.
            // A non-MKPriceBackup argument returns false before the try, so the finally block does
            // not run for it. Every other exit logs the outcome, removes the create-file task and
            // deletes the temporary files in the finally block.
            bool status = false;
            string message = string.Empty;
            List<string> tempfiles = new List<string>();
            MKPriceBackup mKPriceBackup = backupObj as MKPriceBackup;
            if (mKPriceBackup == null)
                return false;
            try
            {
                var currentUserTempPath = ManagerFile.CurrentUserTempPath;
                string compressionFile = string.Empty;


                bool? isCreated = SetMainManager.FileIsCreated(mKPriceBackup.Backupuuid);

                // FileIsCreated has three states. Null means no zip task exists, so this call
                // registers one and builds the CSVs and the zip itself. False means the zip is
                // still being built elsewhere. True means a finished result can be fetched.
                if (isCreated == null)
                {
                    SetMainManager.AddCreateFileTask(mKPriceBackup.Backupuuid);
                    // The zip name ends with a timestamp to the millisecond, so each packaging of
                    // the same backup gets a distinct file name.
                    compressionFile = Path.Combine(currentUserTempPath, mKPriceBackup.Backupuuid + "_" + YunType + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".zip");
                    var generateCsvPath = GenerateCsv(dbkey, mKPriceBackup);
                    if (!(generateCsvPath.Count > 0))
                        return false;

                    //生成压缩包
                    MyCompression.MakeZipFile(generateCsvPath.ToArray(), compressionFile, 6, mKPriceBackup.Backupuuid, mKPriceBackup.Backupuuid);
                    SetMainManager.SetCreateFileResultInfo(mKPriceBackup.Backupuuid, compressionFile, CreateFileStatus.CreateSuccess);
                    tempfiles.AddRange(generateCsvPath);
                    tempfiles.Add(compressionFile);
                }
                else
                {
                    // The wait polls every 500 ms with no time limit and ends once FileIsCreated
                    // returns anything but false, including null; GetCreateFileResult then decides
                    // whether a path is available.
                    while (isCreated == false)
                    {
                        Thread.Sleep(500);
                        isCreated = SetMainManager.FileIsCreated(mKPriceBackup.Backupuuid);
                    }
                    if (!SetMainManager.GetCreateFileResult(mKPriceBackup.Backupuuid, out GenAndCheckFileResult result))
                        return false;
                    compressionFile = result.FilePath;
                    // A zip built elsewhere is also added to tempfiles, so the finally block
                    // deletes it after this upload.
                    tempfiles.Add(compressionFile);
                }

                if (!File.Exists(compressionFile))
                    return false;

                var fileName = mKPriceBackup.BackupName;
                var resdata = SetMainManager.PutSoftData(dbkey, YunType, mKPriceBackup.Backupuuid, fileName, compressionFile, out message);
                var FSoftData = resdata.body;
                if (FSoftData == null)
                    return false;
                //获取上传时间
                var lDateTime = SetMainManager.GetShortDateTime(FSoftData.cd);
                UpdateLocTime(dbkey, mKPriceBackup.Backupuuid, mKPriceBackup.BackupName, lDateTime);

                status = resdata.status == ResutStatus.SUCCESS;

                return status;
            }
            catch (Exception e)
            {
                BidQH360ClientLog.Client.Print.Error($"上传备份出价备份异常", e);
                return false;
            }
            finally
            {
                // This also runs after the early returns inside the try. tempfiles then holds only
                // what was added before that exit, so a CSV failure deletes nothing.
                if (status)
                    OperatorLog.SetDisplayLog($"上传备份{mKPriceBackup.BackupName}成功");
                else
                    OperatorLog.SetDisplayLog($"上传备份{mKPriceBackup.BackupName}失败,{message}");
                SetMainManager.RemoveCreateFileTask(mKPriceBackup.Backupuuid, out var result);
                //删除本地文件
                SetMainManager.DeleteFiles(tempfiles);
            }

        }


        /// <summary>
        /// 生成备份明细文件
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="backupObjs"></param>
        /// <returns></returns>
        public static GenAndCheckFileResult GenAndCheckFile(DBKey dbkey, object backupObjs)
        {
            // Builds zips ahead of upload for a list of backups and reports sizes in MB. For each
            // backup the task is marked Creating, then the CSVs are written and zipped, the zip
            // must exist, the task is marked CreateSuccess with the zip path, and the CSVs are
            // deleted. The zip stays on disk for PutSoftData to fetch through GetCreateFileResult.
            // The first failing step returns IsSuccess false, and backups already finished in the
            // list keep their CreateSuccess tasks.
            var generateResult = new GenAndCheckFileResult { IsSuccess = false };

            // Any argument other than a List<MKPriceBackup> returns the default result with
            // IsSuccess false.
            if (!(backupObjs is List<MKPriceBackup> bkKeywordPriceBackup))
                return generateResult;
            try
            {
                var currentUserTempPath = ManagerFile.CurrentUserTempPath;
                var filesLength = new List<long>();

                foreach (var mKPriceBackup in bkKeywordPriceBackup)
                {
                    var compressionFile = Path.Combine(currentUserTempPath, mKPriceBackup.Backupuuid + "_" + YunType + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".zip");

                    if (!SetMainManager.SetCreateFileResultInfo(mKPriceBackup.Backupuuid, compressionFile, CreateFileStatus.Creating))
                        return generateResult;

                    var geneCsvPath = new List<string>();

                    geneCsvPath = GenerateCsv(dbkey, mKPriceBackup);
                    if (!(geneCsvPath.Count > 0))
                    {
                        // When no CSV could be written, only this backup's task is removed before
                        // returning.
                        SetMainManager.RemoveCreateFileTask(mKPriceBackup.Backupuuid, out var removed);
                        return generateResult;
                    }

                    //生成压缩包
                    MyCompression.MakeZipFile(geneCsvPath.ToArray(), compressionFile, 6, mKPriceBackup.Backupuuid, mKPriceBackup.Backupuuid);

                    if (File.Exists(compressionFile))
                    {
                        FileInfo fileInfo = new FileInfo(compressionFile);
                        filesLength.Add(fileInfo.Length);
                    }
                    else
                    {
                        // A missing zip also removes this backup's task; the CSVs written for it
                        // are not deleted on this path.
                        SetMainManager.RemoveCreateFileTask(mKPriceBackup.Backupuuid, out var removed);
                        return generateResult;
                    }

                    if (!SetMainManager.SetCreateFileResultInfo(mKPriceBackup.Backupuuid, compressionFile, CreateFileStatus.CreateSuccess))
                        return generateResult;

                    SetMainManager.DeleteFiles(geneCsvPath);
                }


                generateResult.IsSuccess = true;
                // Remaining capacity comes from GetResidualCapacity, total from
                // AppGlobal.CloudBackupCapacity, and FileSize from the list of zip lengths, all
                // converted to MB.
                generateResult.ResCapacity = SetMainManager.ByteConvertToMB(SetMainManager.GetResidualCapacity());
                generateResult.SumCapacity = SetMainManager.ByteConvertToMB(AppGlobal.CloudBackupCapacity);
                generateResult.FileSize = SetMainManager.ByteConvertToMB(filesLength);
                return generateResult;
            }
            catch (Exception e)
            {
                BidQH360ClientLog.Client.Print.Error($"获取所需备份明细数据依赖文件失败", e);
                // On an exception the task of every backup in the list is removed, including
                // backups that had already finished.
                foreach (var data in bkKeywordPriceBackup)
                    SetMainManager.RemoveCreateFileTask(data.Backupuuid, out var result);
                return generateResult;
            }
        }
        #endregion

        #region 界面相关方法,主要和多选按钮、加载左侧、底部有联系
        /// <summary>
        /// 选项列表显示修改
        /// </summary>
        internal static void RefreshBindingData()
        {
            try
            {
                // Selects every id in the binding index with a dummy value of 0 and redraws.
                // BindingComplate is read before any change: when it was true the select-all box
                // becomes checked, otherwise indeterminate (null).
                if (suppressUiUpdate == true) return;

                bool bOldValue = BKPriceBackupDetail.BindingComplate;

                //1.清空选择列表字典并刷新选择Key
                BKPriceBackupDetail.SelectIndexDic.Clear();
                List<long> adIndex = BKPriceBackupDetail.BindingDataIndex.GetAll();
                if (adIndex != null && adIndex.Count > 0)
                {
                    foreach (var item in adIndex) BKPriceBackupDetail.SelectIndexDic.TryAdd(item, 0);
                }


                //2.背景色刷新
                BKPriceBackupDetail.BindingDataUpdate(mKey);

                //3.更新CHeckbox
                if (bOldValue) SetAllCheckState(true); else SetAllCheckState(null);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 单次选择
        /// </summary>
        /// <param name="id"></param>
        internal static void SelectOnlyIndex(long id)
        {
            try
            {
                // Replaces the whole selection with one id; it neither redraws nor updates the
                // checkbox.
                if (suppressUiUpdate == true) return;

                BKPriceBackupDetail.SelectIndexDic.Clear();
                BKPriceBackupDetail.SelectIndexDic.TryAdd(id, 0);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 不选择
        /// </summary>
        internal static void ClearSelection()
        {
            try
            {
                if (suppressUiUpdate == true) return;
                // It acts only when something is selected; then it clears the selection, redraws
                // and unchecks the select-all box.
                if (BKPriceBackupDetail.SelectIndexDic.Count != 0)
                {
                    BKPriceBackupDetail.SelectIndexDic.Clear();
                    BKPriceBackupDetail.BindingDataUpdate(mKey);

                    //2.状态更新
                    SetAllCheckState(false);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }




        /// <summary>
        /// Sets the select-all checkbox on the UI thread through InvokeOnCheck, with
        /// suppressUiUpdate raised around the assignment. The value follows the checkbox
        /// convention: true checked, false unchecked, null indeterminate. Failures are logged.
        /// </summary>
        private static void SetAllCheckState(bool? a)
        {
            InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, () =>
               {
                   try
                   {
                       suppressUiUpdate = true;
                       PriceBackupDetail.SelectAllCheck.IsChecked = a;
                       suppressUiUpdate = false;
                   }
                   catch (Exception ex)
                   {
                       BidQH360ClientLog.Controls.Print.Error(ex);
                   }
               });
        }

        internal static void ResetBindingDisplay()
        {
            try
            {
                // Clears the grid, zeroes both counters and unchecks the select-all box; it needs
                // PriceBackupDetail to be set, otherwise the failure is logged.
                PriceBackupDetail.CustomeGridList.BindingDataClear();

                SetTotalCount("0");

                SetRecordNumber("0");

                SetAllCheckState(false);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        internal static void CopyDetail(object BackupDetail1, object BackupDetail2)
        {
            try
            {
                // Both arguments are cast to MKPriceBackupDetail and Copy is called on the first
                // with the second; a wrong type makes the cast null and the resulting exception is
                // logged.
                MKPriceBackupDetail item = BackupDetail1 as MKPriceBackupDetail;
                MKPriceBackupDetail itembefore = BackupDetail2 as MKPriceBackupDetail;

                item.Copy(itembefore);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }


        internal static List<long> GetBindingIndexRange(int start, int length)
        {
            try
            {
                var result = new List<long>();
                // A range is returned only when the index holds more than length ids. With 100 ids
                // and length 100 the result is empty; with 101 ids it is the indexer's result for
                // start and length.
                if (BKPriceBackupDetail.BindingDataIndex != null && BKPriceBackupDetail.BindingDataIndex.GetCount() > length)
                {
                    result = BKPriceBackupDetail.BindingDataIndex[start, length];
                    return result;
                }
                return result;

            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return new List<long>();
            }
        }

        internal static ObservableCollection<object> LoadDisplayData(int start, int length)
        {
            // Delegates directly to BKPriceBackupDetail.LoadDataByPost with the same start and
            // length.
            return BKPriceBackupDetail.LoadDataByPost(start, length);
        }

        internal static void UpdateSelectAllState()
        {
            try
            {
                int selectCount = BKPriceBackupDetail.SelectIndexDic.Count;
                int dataCount = BKPriceBackupDetail.BindingDataIndex.GetCount();
                SetRecordNumber(selectCount.ToString());

                // No data or no selection unchecks, a full selection checks, and anything between
                // is indeterminate. For example, 3 of 10 selected gives null, and 10 of 10 gives
                // true.
                if (dataCount == 0 || selectCount == 0)
                {
                    SetAllCheckState(false);
                }
                else if (selectCount == dataCount)
                {
                    SetAllCheckState(true);
                }
                else
                {
                    SetAllCheckState(null);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        internal static void SetItemSelected(object entityobj, bool ischeck)
        {
            try
            {
                var entity = entityobj as MKPriceBackupDetail;
                // Only the entity's IsSelected flag changes; SelectIndexDic is not touched here.
                entity.IsSelected = ischeck;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }



        internal static void ApplySort(string a, ListSortDirection? b)
        {
            try
            {
                // An empty column name or a missing direction resets to SourceLoadSorts. Otherwise
                // a single sort replaces the list, for example PCPrice with Descending gives one
                // DESC sort. ToDisplayCenter then queues a task in which DisplayManage reloads
                // when this list differs from the sort in effect.
                if (string.IsNullOrEmpty(a) || !b.HasValue)
                {
                    mBaseSorts = BKPriceBackupDetail.SourceLoadSorts;
                }
                else
                {
                    SqlSort sort = new SqlSort();
                    sort.ColumnName = a;
                    switch (b)
                    {
                        case ListSortDirection.Ascending:
                            sort.Order = Order.ASC;
                            break;
                        case ListSortDirection.Descending:
                            sort.Order = Order.DESC;
                            break;
                        default:
                            sort.Order = Order.ASC;
                            break;
                    }
                    mBaseSorts = new List<SqlSort>() { sort };
                }

                ToDisplayCenter(mKey);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        internal static void UpdateGridStatus()
        {
            try
            {
                // Pushes the index count to the grid and to the total counter, shows the selection
                // count, and raises GridSelectCountChanged.
                PriceBackupDetail.CustomeGridList.UpdateBindingData(BKPriceBackupDetail.BindingDataIndex.GetCount());

                SetTotalCount(BKPriceBackupDetail.BindingDataIndex.GetCount().ToString());
                SetRecordNumber(BKPriceBackupDetail.SelectIndexDic.Count.ToString());

                PriceBackupDetail.CustomeGridList.GridSelectCountChanged?.Invoke();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        internal static void UpdateGridScroll()
        {
            try
            {
                // Like UpdateGridStatus but for scrolling: only the grid and the total counter are
                // updated.
                PriceBackupDetail.CustomeGridList.UpdateBindingScroll(BKPriceBackupDetail.BindingDataIndex.GetCount());
                SetTotalCount(BKPriceBackupDetail.BindingDataIndex.GetCount().ToString());
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        internal static void SetTotalCount(string value)
        {
            try
            {
                // The string is parsed with int.Parse inside the UI-thread delegate, so callers
                // pass a decimal integer.
                InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, () => PriceBackupDetail.RecordCount.Total= int.Parse(value));
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        internal static void SetRecordNumber(string value)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, () => PriceBackupDetail.RecordCount.Number = int.Parse(value));
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        #endregion

        #region 获取右侧关键词详情的方法


        /// <summary>
        /// 加入队列中心
        /// </summary>
        /// <param name="akey"></param>
        public static void ToDisplayCenter(DBKey akey)
        {
            try
            {
                // Nothing is queued without CurrentBackupUuid or without a PriceBackupDetail.
                if (string.IsNullOrEmpty(CurrentBackupUuid)) return;

                if (PriceBackupDetail != null)
                {
                    if (akey == null)
                    {
                        LIFOTaskItem aTaskItem = new LIFOTaskItem(new object[1]);
                        keywordPriceBackupDetailTask.AddTask(aTaskItem);
                    }
                    else
                    {
                        // DisplayManage reads this array by position: index 0 as the DBKey and
                        // index 1 as the uuid.
                        LIFOTaskItem aTaskItem = new LIFOTaskItem(new object[] { akey, KeywordPriceBackupHelper.CurrentBackupUuid });
                        keywordPriceBackupDetailTask.AddTask(aTaskItem);
                    }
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

                // A task with a null parameter makes DisplayManage clear mKey and the binding
                // data.
                if (PriceBackupDetail != null)
                {
                    LIFOTaskItem aTaskItem = new LIFOTaskItem((object[])null);
                    keywordPriceBackupDetailTask.AddTask(aTaskItem);
                }

            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        private static void CleaDisplayData()
        {
            try
            {
                // With mKey null, the next DisplayManage run compares the incoming key against
                // null.
                mKey = null;
                BKPriceBackupDetail.BindingDataClear();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }


        /// <summary>
        /// 执行展示方法
        /// </summary>
        /// <param name="lTItem"></param>
        private static void DisplayManage(LIFOTaskItem lTItem)
        {
            try
            {
                // Handler for the display queue. A null task or parameter clears the display, and
                // a cancelled task is dropped. Otherwise the checks below choose between
                // rebuilding the index with AsyncGetBindingDataIndex and refreshing the rows with
                // BindingDataUpdate.
                if (lTItem == null || lTItem.TaskParam == null)
                {
                    CleaDisplayData();
                    return;
                }
                if (lTItem.TaskCancel) return;
                

                // Positions match what ToDisplayCenter builds; the uuid at index 1 is passed on to
                // AsyncGetBindingDataIndex.
                Pro.Bidding.SQLite.DBKey P_db = ((object[])lTItem.TaskParam)[0] as Pro.Bidding.SQLite.DBKey;
                string P_lAccountUUID = ((object[])lTItem.TaskParam)[1] as string;

                if (P_db == null || string.IsNullOrEmpty(P_db.Key))
                {
                    CleaDisplayData();
                    return;
                }

                // The checks run in the order DB key, sort, filter, group, and each runs only
                // while no earlier one found a change. The stored value for a later check is
                // therefore replaced only in a pass where all earlier checks matched.
                var bIsNeedUpdata = false;//更新是否需要更新


                //1.生成基本筛选条件
                var whereList = PriceBackupDetail?.GetSqlWhere();
                if (whereList != null) BaseWhere= whereList;
                if (mWhereWorker == null) mWhereWorker = BaseWhere;

                //3.数据库连接是否变化，如果发生变化则重新加载数据
                if (!bIsNeedUpdata)
                {
                    // On a change, a copy of P_db becomes mKey, the key that RefreshBindingData,
                    // ClearSelection and ApplySort use afterwards.
                    if (DataGridDisplayHelper.CompareDBKey(P_db, mKey))
                    {
                        bIsNeedUpdata = false;
                    }
                    else
                    {
                        bIsNeedUpdata = true;
                    }


                    if (bIsNeedUpdata)
                    {
                        if (P_db == null || string.IsNullOrEmpty(P_db.Key)) mKey = null;
                        else mKey = P_db.Copy();

                    }
                }


                //4.排序条件是否变化，如果发生变化则重新加载数据
                if (!bIsNeedUpdata)
                {
                    // mBaseSorts is the sort requested by ApplySort and mPreserveSort is the sort
                    // in effect; on a difference the requested list becomes the one in effect and
                    // is passed to the reload.
                    if (DataGridDisplayHelper.CompareSqlSort(mPreserveSort, mBaseSorts))
                    {
                        bIsNeedUpdata = false;
                    }
                    else
                    {
                        bIsNeedUpdata = true;
                    }
                    if (bIsNeedUpdata)
                    {
                        mPreserveSort = mBaseSorts;
                    }
                }

                //5.筛选条件是否变化，如果发生变化则重新加载数据
                if (!bIsNeedUpdata)
                {
                    // The filter in effect (mWhereWorker) is compared with the latest panel filter
                    // and replaced by it when they differ.
                    if (DataGridDisplayHelper.CompareSqlWhere(mWhereWorker, BaseWhere))
                    {
                        bIsNeedUpdata = false;
                    }
                    else
                    {
                        bIsNeedUpdata = true;
                    }
                    if (bIsNeedUpdata)
                    {
                        mWhereWorker = BaseWhere;
                    }
                }

                //6.展示筛选条件
                if (!bIsNeedUpdata)
                {
                    // GetMWorkerGroup returns a new empty group on each call, and the comparison
                    // with the stored group decides this step.
                    var Curr = GetMWorkerGroup();
                    if (DataGridDisplayHelper.CompareSqlGroup(mWorkerGroup, Curr))
                    {
                        bIsNeedUpdata = false;
                    }
                    else
                    {
                        bIsNeedUpdata = true;
                    }
                    if (bIsNeedUpdata)
                    {
                        mWorkerGroup = Curr;
                    }
                }

                //执行数据更新
                if (bIsNeedUpdata) BKPriceBackupDetail.AsyncGetBindingDataIndex(P_db, P_lAccountUUID, mWhereWorker, mPreserveSort, mWorkerGroup);
                else BKPriceBackupDetail.BindingDataUpdate(P_db);
                    
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }




        /// <summary>
        /// 构建默认筛选条件查询条件
        /// </summary>
        /// <returns></returns>
        private static List<SqlWhere> GetBaseSqlWhere(string lAccountUUID)
        {
            // Builds a single AND condition matching Backupuuid to the given value.
            List<SqlWhere> whereList = new List<SqlWhere>();

            whereList.Add(new SqlWhere()
            {
                ColumnName = ColumnName.EKPriceBackupDetail.Backupuuid.ToString(),
                Connection = ConnectionSign.AND,
                Search = SearchSign.Equal,
                Value = lAccountUUID
            });

            return whereList;
        }


        /// <summary>
        /// 获取发生变化的实时筛选条件
        /// </summary>
        /// <returns></returns>
        private static SqlGroup GetMWorkerGroup()
        {
            // A new empty SqlGroup is returned on every call.
            return new SqlGroup();
        }
        #endregion

        static  KeywordPriceBackupHelper()
        {
            // Runs once before the first use of the class, so the queue exists before
            // ToDisplayCenter or ToClearDisplayCenter add tasks to it.
            keywordPriceBackupDetailTask = new LIFOTaskQueueManager(DisplayManage);
        }
    }
}
