/*
 * Backs up bidding-rule folders to cloud storage and restores them into the local database. Backup
 * runs GenerateCsv to write two Unicode CSV files per folder, one of keyword-to-folder rows and
 * one of the folder's BiddingRules text; PutSoftData or GenAndCheckFile zips them and PutSoftData
 * uploads the zip through SetMainManager. Restore goes through a CheckBackupParameter built by
 * GenerateCheckBackupParameter, which plugs GenerateItemsFromCsv, UpdateDataBase and PutSoftData
 * in as callbacks that SyncData drives, oldest cloud item first. The static BackupStatusDic lets
 * only one backup or sync task run per folder uuid. LocalFileItems and NeedReload cache the cloud
 * folder listing between calls.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using BidKeyword.FolderActions;
using Jwsem.MainSDK.V2.MyEnums;
using Jwsem.MainSDK.V2.MyModels.File;
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.AccountManager.Enum;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.Bidding;
using Pro.Bidding.Enum;
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using Pro.Common;
using Pro.Common.Tools;
using RightChecks;
using FileInfo = System.IO.FileInfo;
using EBiddingWays = Pro.Bidding.Enum.BidEnum.EBiddingWays;


namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// All state is held in static fields, so every caller in the process shares the task registry
    /// and the cloud-listing cache.
    /// </summary>
    public static class FolderBackupHelper
    {
        /// <summary>
        /// Keyed by folder uuid. AddBackupTask inserts a key only when it is absent and
        /// RemoveBackupTask deletes it, so a present key means that folder is being backed up or
        /// synced and any second request for it is skipped.
        /// </summary>
        public static Dictionary<String, EBackupStatus> BackupStatusDic = new Dictionary<string, EBackupStatus>();
        public static Dictionary<string, object> CreateFileDic = new Dictionary<string, object>();
        /// <summary>
        /// Used in every temp file name and passed to every cloud call, so the CSV names that
        /// GenerateCsv writes are the same names GenerateItemsFromCsv rebuilds on restore.
        /// </summary>
        public static EFileYunType YunType = EFileYunType.BidQH360FolderRules;

        public static Action<List<MBidFolder>> LoadLeftData;
        /// <summary>
        /// When true, the next parameterless GetOnlineBidFolderItems call fetches the listing from
        /// the cloud. A successful fetch clears it, and BackupFolders sets it again when it reaches
        /// its last folder.
        /// </summary>
        public static bool NeedReload { get; set; } = true;
        /// <summary>
        /// Cached cloud listing. It is returned when NeedReload is false or when a fetch fails, and
        /// SetMemOnlineBidFolder and RemoveMemOnlineBidFolder edit it in place.
        /// </summary>
        public static List<FileSoftData_ItemRsp> LocalFileItems = new List<FileSoftData_ItemRsp>();


        /// <summary>
        /// Returns the paths of every temp file written so the caller can zip them and later delete
        /// them. An empty list means failure, either because the object is not an MBidFolder or
        /// because an exception was thrown. Callers test only Count.
        /// </summary>
        public static List<string> GenerateCsv(DBKey dbkey, object backupObj)
        {
            try
            {
                var mBidFolder = backupObj as MBidFolder;
                if (mBidFolder == null)
                    return new List<string>();

                var tmpdir = ManagerFile.CurrentUserTempPath;
                var deleteFiles = new List<string>();

                #region 关键词的规则导出

                // For folder uuid u and the default YunType, the name is
                // u_BidQH360FolderRules_规则.csv in the user temp directory, which is the name
                // GenerateItemsFromCsv looks for.
                var ruleCsv = Path.Combine(tmpdir, $"{mBidFolder.Folderuuid}_{YunType}_规则.csv");
                deleteFiles.Add(ruleCsv);
                // The per-keyword rule detail files from KeywordRulesBackupHelper are added only
                // when IsSyncRule is set. BackupFolders sets that flag from its syncrule argument
                // before uploading.
                if (mBidFolder.IsSyncRule)//是否还原规则
                    deleteFiles.AddRange(KeywordRulesBackupHelper.GenerateCsvByFolderuuid(dbkey, mBidFolder.Folderuuid));

                #endregion

                #region 导出关键词

                var lKRules = BBidKeywordRules.GetKeywordRulesByFolder(dbkey, mBidFolder.Folderuuid);
                // The file is overwritten rather than appended, and the header comes first so the
                // reader can key each column by its enum name, as ConvertToItem does.
                using (var writer = new StreamWriter(ruleCsv, false, Encoding.Unicode))
                {
                    writer.WriteLine(GenerateRuleTitle());
                    foreach (var rLine in lKRules)
                        writer.WriteLine(GenerateOneRecord(rLine));
                    writer.Flush();
                }
                #endregion

                #region 出价规则（出价方式、时间段调价等）

                // This file always holds exactly one data row: the folder uuid and its
                // BiddingRules text.
                var ruleOutPriceCsv = Path.Combine(tmpdir, $"{mBidFolder.Folderuuid}_{YunType}_出价.csv");
                deleteFiles.Add(ruleOutPriceCsv);
                using (var writer = new StreamWriter(ruleOutPriceCsv, false, Encoding.Unicode))
                {
                    writer.WriteLine(GenerateRuleOutPriceTitle());
                    writer.WriteLine(GenerateOneOutPriceRecord(mBidFolder));
                    writer.Flush();
                }
                #endregion

                // Order of the list: the 规则 CSV, then any rule detail files, then the 出价 CSV.
                return deleteFiles;
            }
            catch (Exception e)
            {
                BidQH360ClientLog.Client.Print.Error("生成CSV失败", e);
                return new List<string>();
            }
        }

        #region CSV内容拼装
        /// <summary>
        /// The column names come from the enum names, so they must stay equal to the dictionary
        /// keys that ConvertToItem reads.
        /// </summary>
        private static string GenerateRuleTitle()
        {
            StringBuilder lsPipei = new StringBuilder(128);
            lsPipei.Append(EBidKeywordRules.Folderuuid.ToString());
            lsPipei.Append(",");
            lsPipei.Append(EBidKeywordRules.KeyWordID.ToString());
            lsPipei.Append(",");
            lsPipei.Append(EBidKeywordRules.RuleMode.ToString());
            return lsPipei.ToString();
        }

        /// <summary>
        /// RuleMode is written as its integer value. ConvertToItem reads it back with
        /// Convert.ToInt32 and a cast to ERuleMode.
        /// </summary>
        private static string GenerateOneRecord(MBidKeywordRules keywordRule)
        {
            StringBuilder lsPipei = new StringBuilder(128);
            lsPipei.Append(keywordRule.Folderuuid);
            lsPipei.Append(",");
            lsPipei.Append(keywordRule.KeyWordID);
            lsPipei.Append(",");
            lsPipei.Append((int)keywordRule.RuleMode);
            return lsPipei.ToString();
        }

        /// <summary>
        /// The header keys match the ones that ConvertToMBidFolder reads.
        /// </summary>
        private static string GenerateRuleOutPriceTitle()
        {
            StringBuilder lsPipei = new StringBuilder(128);
            lsPipei.Append(EBidFolder.Folderuuid.ToString());
            lsPipei.Append(",");
            lsPipei.Append(EBidFolder.BiddingRules.ToString());
            return lsPipei.ToString();
        }

        /// <summary>
        /// BiddingRules is written exactly as stored. On restore, UpdateDataBase deserializes the
        /// same text into an MBidKeywordRules template.
        /// </summary>
        private static string GenerateOneOutPriceRecord(MBidFolder fRules)
        {
            StringBuilder lsPipei = new StringBuilder(128);
            lsPipei.Append(fRules.Folderuuid);
            lsPipei.Append(",");
            lsPipei.Append(fRules.BiddingRules);
            return lsPipei.ToString();
        }
        #endregion

        /// <summary>
        /// 下载文件后更新数据库
        /// </summary>
        public static bool UpdateDataBase(DBKey dbKey, CheckBackupParameter<MBidKeywordRules> cbParameter)
        {
            // This is both the return value and the switch that decides whether the local folder's
            // name, time and rules are overwritten from the cloud. Only merge mode can set it to
            // false, which it does when the local folder holds keywords the backup lacks.
            bool isContainEmpty = true;
            try
            {
                // Cancellation is checked at entry, inside the parallel conversion, and again just
                // before the commit. A cancel at any of these points returns false without
                // committing.
                if (cbParameter.MCancel.IsCancel)
                    return false;
                var mFolderBackup = cbParameter.BackupObj as MBidFolder;
                if (mFolderBackup == null)
                    return false;
                // Items is the FolderBackupItem that GenerateItemsFromCsv built from the
                // downloaded CSV files. Anything else ends the restore.
                var folderItems = cbParameter.Items as FolderBackupItem;
                if (folderItems == null)
                    return false;
                List<MBidKeywordRules> lKeywordRulesBackups = folderItems.FolderBackupItems;
                if (lKeywordRulesBackups == null)
                    return false;
                // A missing detail list is treated as empty. In that case only the folder
                // memberships are restored and no converted rule replaces them.
                List<MKRulesBackupDetail> lRulesBackupsDetail = folderItems.RulesBackupItems;
                if (lRulesBackupsDetail == null)
                    lRulesBackupsDetail = new List<MKRulesBackupDetail>();
                
                #region 规则还原
                //【出价】规则
                MBidKeywordRules mBidFolderRules = null;//文件夹内的规则
                MBidFolder mBidFolder = null;
                // ThisFolder comes from the 出价 CSV, which has a single row, so only its first
                // entry is used.
                if (folderItems.ThisFolder != null && folderItems.ThisFolder.Count > 0)
                {
                    mBidFolder = folderItems.ThisFolder[0];
                    // The deserialized template is applied later to every keyword whose RuleMode
                    // is Both.
                    if (mBidFolder != null && mBidFolder.BiddingRules != string.Empty)
                        mBidFolderRules = MyJson.Deserialize<MBidKeywordRules>(mBidFolder.BiddingRules);
                }

                //当前的关键词规则
                var lCurDBRules = BBidKeywordRules.GetKeywordRulesByFolder(dbKey, cbParameter.FSoftDataItem.fid);//获取当前的关键词的规则
                // Collects every membership row that the save loop below writes.
                var lCurDBCompSave = new List<MBidKeywordRules>();//获取保存的规则
                var matchingKeyword = new Dictionary<long, MBidKeywordRules>();
                // Merge mode uses BidFolderOfKeywordCompare for equality. Except gives local-only
                // rows, Intersect gives local rows also present in the backup (keyed by
                // KeyWordID), and Union gives all local rows plus backup-only rows, keeping the
                // local copy for shared ones. Example: local {A,B} and backup {B,C} give
                // localItems {A}, so isContainEmpty becomes false, matching {B}, and a save list
                // of {A,B,C}. If the intersection holds two rows with the same KeyWordID,
                // ToDictionary throws, and the outer catch rolls back.
                if (mFolderBackup.IsMerge)//合并
                {
                    //取出本地文件夹多出部分合并到对应文件夹
                    var localItems = lCurDBRules.Except(lKeywordRulesBackups, new BidFolderOfKeywordCompare()).ToList();
                    //取出本地文件与文件夹重复部分
                    matchingKeyword = lCurDBRules.Intersect(lKeywordRulesBackups, new BidFolderOfKeywordCompare())
                                                 .ToDictionary(x => x.KeyWordID);
                    isContainEmpty = !(localItems != null && localItems.Count > 0);
                    //取出对应文件夹多出部分合并到当前文件夹
                    lCurDBCompSave = lCurDBRules.Union(lKeywordRulesBackups, new BidFolderOfKeywordCompare()).ToList();
                }
                else
                {
                    //取出本地文件夹多出部分合并到对应文件夹
                    var localItems = lCurDBRules.Except(lKeywordRulesBackups, new BidFolderOfKeywordCompare()).ToList();
                    // Replace mode: keywords that exist only locally get an empty Folderuuid,
                    // which moves them out of the folder. After that, every backup row is added as
                    // it is. These objects come from the database query and are changed in place.
                    foreach (var rule in localItems)
                    {
                        rule.Folderuuid = string.Empty;
                        lCurDBCompSave.Add(rule);
                    }
                    //取出对应文件夹多出部分合并到当前文件夹
                    foreach (var rule in lKeywordRulesBackups)
                        lCurDBCompSave.Add(rule);
                }

                // When a local folder row exists, it is rewritten from the cloud item only while
                // isContainEmpty is true, which is always the case in replace mode. When no local
                // row exists, a new one is inserted from the cloud item's fid, dc and cdd.
                var localfolder = BBidFolder.GetMForder(dbKey, cbParameter.FSoftDataItem.fid);//获取本地对应文件夹
                if (localfolder != null)
                {
                    if (isContainEmpty)//本地文件夹为空还原云端
                    {
                        localfolder.Name = cbParameter.FSoftDataItem.dc;
                        localfolder.CreateTime = localfolder.UpdateTime = cbParameter.FSoftDataItem.cdd;
                        // BiddingRules is copied only when the template was deserialized. In that
                        // case mBidFolder is known to be non-null.
                        if (mBidFolderRules != null)
                            localfolder.BiddingRules = mBidFolder.BiddingRules;
                        BBidFolder.Update(dbKey, localfolder, new List<SqlWhere>()
                                    {
                                        new SqlWhere
                                            {
                                                ColumnName = EBidFolder.Folderuuid.ToString(),
                                                Search = SearchSign.Equal,
                                                Value = localfolder.Folderuuid
                                            }
                                    });
                    }
                }
                else
                {
                    MBidFolder folderFile1 = new MBidFolder
                    {
                        Folderuuid = cbParameter.FSoftDataItem.fid,
                        Name = cbParameter.FSoftDataItem.dc,
                        Pinyin = PinYinConverter.GetFirst(cbParameter.FSoftDataItem.dc),
                        CreateTime = cbParameter.FSoftDataItem.cdd,
                        UpdateTime = cbParameter.FSoftDataItem.cdd
                    };
                    // The insert path copies BiddingRules whenever the 出价 row exists, even when
                    // its text is empty.
                    if (mBidFolder != null)
                        folderFile1.BiddingRules = mBidFolder.BiddingRules;
                    BBidFolder.Insert(dbKey, folderFile1);
                }

                
                //保存关键词规则
                ConcurrentDictionary<long, MBidKeywordRules> dicRules = new ConcurrentDictionary<long, MBidKeywordRules>();
                // If there is no account in the database, the restore ends with false before any
                // keyword rule is written.
                MAccount currentmAccount = BAccount.GetList(dbKey);
                if (currentmAccount == null)
                    return false;

                #region 是否有批量链接
                // The three permission results decide which bidding ways are allowed in
                // dicBiddingWay. Together with the replace-keyword permission, dicBiddingWay goes
                // to VerRule for each rule detail.
                bool isContainPilaiLianjie = RightPermissionChecks.HasCstbPermission(false);
                bool isContainBulkKeyword = RightPermissionChecks.HasCccbPermission(false);
                bool isContainCreative = RightPermissionChecks.HasCtbPermission(false);
                #endregion

                bool IsContainReplaceKeyword = RightPermissionChecks.HasCrkPermission(false);

                #region 出价方式
                // None, ManualPrice and FollowRank are always allowed. Pilian, SmartPrice and
                // StepPrice each depend on one of the permission checks above.
                var dicBiddingWay = new Dictionary<EBiddingWays, bool>()
                {
                    { EBiddingWays.None, true },
                    { EBiddingWays.ManualPrice, true },
                    { EBiddingWays.FollowRank, true },
                    { EBiddingWays.Pilian, isContainPilaiLianjie },
                    { EBiddingWays.SmartPrice, isContainBulkKeyword },
                    { EBiddingWays.StepPrice, isContainCreative },
                };
                #endregion

                var count = lRulesBackupsDetail.Count;
                // Counts successful UpdateRule calls. It is reported as progress after each one.
                var index = 0;
                // Each detail that VerRule accepts is converted and stored by KeywordID. TryAdd
                // keeps whichever detail for a KeywordID finishes first, and the parallel order is
                // not fixed.
                if (lRulesBackupsDetail.Count > 0)
                    Parallel.ForEach(lRulesBackupsDetail,
                                     rule =>
                                     {
                                         try
                                         {
                                             if (cbParameter.MCancel.IsCancel)
                                                 return;
                                             var flag = BBidKeywordRules.VerRule(dicBiddingWay, IsContainReplaceKeyword, rule);
                                             if (flag)
                                                 dicRules.TryAdd(rule.KeywordID, BBidKeywordRules.ConvertToRules(rule));
                                         }
                                         catch (Exception e)
                                         {
                                             // A failed conversion only drops that one detail and
                                             // logs it. It does not mark the restore as failed.
                                             BidQH360ClientLog.Client.Print.Error("出价链接转换失败:", e);
                                         }
                                     });
                // Set to false by any exception in the save loop, which then blocks the commit.
                var isSuccess = true;
                foreach (var t in lCurDBCompSave)
                {
                    try
                    {
                        // Starts from a plain membership row that carries only folder, keyword and
                        // mode.
                        var saveRule = new MBidKeywordRules
                        {
                            Folderuuid = t.Folderuuid,
                            KeyWordID = t.KeyWordID,
                            RuleMode = t.RuleMode
                        };
                       
                        // In merge mode, keywords found both locally and in the backup keep the
                        // plain row, so their cloud detail is not applied. Keywords on only one
                        // side take the converted detail. In replace mode, every keyword that has
                        // a detail takes it. In both modes the detail is given this row's folder
                        // uuid.
                        if (dicRules.TryGetValue(saveRule.KeyWordID, out var mRdata))
                        {
                            if (mFolderBackup.IsMerge)
                            {
                                if (!matchingKeyword.TryGetValue(saveRule.KeyWordID, out var data))
                                {
                                    mRdata.Folderuuid = saveRule.Folderuuid;
                                    saveRule = mRdata;
                                }
                            }
                            else
                            {
                                mRdata.Folderuuid = saveRule.Folderuuid;
                                saveRule = mRdata;
                            }
                        }

                        // The row is matched only by KeyWordID, so each keyword keeps a single
                        // rules row whatever folder it is in.
                        List<SqlWhere> sqlConds = new List<SqlWhere>
                            {
                                new SqlWhere
                                {
                                    ColumnName = EBidKeywordRules.KeyWordID.ToString(),
                                    Connection = ConnectionSign.And,
                                    Search = SearchSign.Equal,
                                    Value = saveRule.KeyWordID
                                }
                            };



                        // A keyword in Both mode is saved as the folder template instead. The same
                        // template object is reused for every such keyword, so its identity fields
                        // are overwritten each time before UpdateRule. Both prices are zeroed, and
                        // a missing TimeIntervalRules becomes an empty list unless the way is
                        // StepPrice.
                        if (saveRule.RuleMode == ERuleMode.Both && mBidFolderRules != null)
                        {
                            mBidFolderRules.Folderuuid = saveRule.Folderuuid;
                            mBidFolderRules.KeyWordID = saveRule.KeyWordID;
                            mBidFolderRules.RuleMode = saveRule.RuleMode;
                            mBidFolderRules.MaxBidPCPrice = mBidFolderRules.MaxBidMBPrice = 0;
                            if (mBidFolderRules.TimeIntervalRules == null)
                                if (mBidFolderRules.Ways != EBiddingWays.StepPrice)
                                    mBidFolderRules.TimeIntervalRules = new List<MBidTimeIntervalRules>();
                            saveRule = mBidFolderRules;
                        }
                        if (BBidKeywordRules.UpdateRule(dbKey, saveRule, sqlConds))
                        {
                            index++;
                            cbParameter.SetMessage(EBackupStatus.还原关键字成功, true, index.ToString());
                        }
                    }
                    catch (Exception e)
                    {
                        isSuccess = false;
                        BidQH360ClientLog.Client.Print.Error("本地规则更新失败:", e);
                    } 
                }
                // The final progress count is forced to the full row count, even when some updates
                // returned false or threw.
                if (index != lCurDBCompSave.Count)
                {
                    index = lCurDBCompSave.Count;
                    cbParameter.SetMessage(EBackupStatus.还原关键字成功, true, index.ToString());
                }


                // Any row that threw reports failure and returns false before the commit is
                // reached.
                if (!isSuccess)
                {
                    cbParameter.SetMessage(EBackupStatus.还原关键字, false);
                    return false;
                }
                if (cbParameter.MCancel.IsCancel)
                    return false;

                // Commits the pending work on dbKey's connection. This runs only after all rows
                // were attempted without an exception and no cancel was seen.
                ManagerConnection.CommitTransaction(dbKey);
                cbParameter.SetMessage(EBackupStatus.还原关键字, true);

   
                
                #endregion
                // A successful merge that kept local-only keywords returns false here. Replace
                // mode, and merges with no local extras, return true.
                return isContainEmpty;
            }
            catch (Exception e)
            {
                // Any exception outside the per-row catch rolls back the writes made so far.
                ManagerConnection.RollBackTransaction(dbKey);
                BidQH360ClientLog.Client.Print.Error("下载文件后更新数据库失败:" + e.Message);
                return false;
            }
            finally
            {
                // Sends the 动态更新 progress message on every exit, including the early returns.
                cbParameter.SetMessage(EBackupStatus.动态更新, true);
            }
        }
        /// <summary>
        /// 生成一个关键词的备份规则对象
        /// </summary>
        /// <param name="csvDic"></param>
        /// <returns></returns>
        public static MBidKeywordRules ConvertToItem(Dictionary<string, string> csvDic)
        {
            // Folderuuid and KeyWordID are required. A missing key or a non-numeric id throws, is
            // logged, and returns null. RuleMode is optional and keeps the model's default value
            // when its column is absent.
            try
            {
                var mRule = new MBidKeywordRules
                {
                    Folderuuid = csvDic[EBidKeywordRules.Folderuuid.ToString()],
                    KeyWordID = Convert.ToInt64(csvDic[EBidKeywordRules.KeyWordID.ToString()])
                };
                if (csvDic.ContainsKey(EBidKeywordRules.RuleMode.ToString()))
                    mRule.RuleMode = (ERuleMode)Convert.ToInt32(csvDic[EBidKeywordRules.RuleMode.ToString()]);
                return mRule;
            }
            catch (Exception e)
            {
                BidQH360ClientLog.Client.Print.Error("生成文件夹关键词规则备份失败:", e);
                return null;
            }
        }
        /// <summary>
        /// 生成一个文件夹的备份规则对象
        /// </summary>
        /// <param name="csvDic"></param>
        /// <returns></returns>
        public static MBidFolder ConvertToMBidFolder(Dictionary<string, string> csvDic)
        {
            // Both columns are required. If either key is missing, the exception is logged and
            // null is returned.
            try
            {
                var mRule = new MBidFolder
                {
                    Folderuuid = csvDic[EBidFolder.Folderuuid.ToString()],
                    BiddingRules = csvDic[EBidFolder.BiddingRules.ToString()],
                };
                return mRule;
            }
            catch (Exception e)
            {
                BidQH360ClientLog.Client.Print.Error("生成文件夹出价规则备份失败:", e);
                return null;
            }
        }
        /// <summary>
        /// 生成检查参数
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="mBidFolder"></param>
        /// <param name="setMessageMethod"></param>
        /// <returns></returns>
        public static CheckBackupParameter<MBidKeywordRules> GenerateCheckBackupParameter(DBKey dbkey, MBidFolder mBidFolder, Action<string, string, string, string, bool, bool> setMessageMethod = null)
        {
            // Backupuuid is the folder uuid, which lets GenerateItemsFromCsv rebuild the same CSV
            // names that GenerateCsv used. MCancel is not set here, so callers such as SyncData
            // must assign it before the callbacks check it. A null folder throws a
            // NullReferenceException on this line.
            return new CheckBackupParameter<MBidKeywordRules>
                {
                    DbKey = dbkey,
                    BackupObj = mBidFolder,
                    Backupuuid = mBidFolder.Folderuuid,
                    BackupName = mBidFolder.Name,
                    UpdateTime = mBidFolder.UpdateTime,
                    YunType = YunType,
                    GenerateItemsFromCsv = GenerateItemsFromCsv,
                    UpdateDataBase = UpdateDataBase,
                    SetMessageMethod = setMessageMethod,
                    PutSoftData = PutSoftData
                };
        }
        #region 同步文件夹
        /// <summary>
        /// 比较已备份数据列表
        /// </summary>
        /// <param name="lBidFolderBackups">备份的文件夹列表</param>
        /// <param name="lcMBidFolderBackups">缓存的bidFolder文件夹列表</param>
        /// <returns>比较后的列表</returns>
        public static List<MBidFolder> CompareBackupList(List<MBidFolder> lBidFolderBackups, List<MBidFolder> lcMBidFolderBackups)
        {
            // Marks each folder found only in the first list with 本地要云端没有 and adds it. Then it
            // walks the second list: folders found only there are marked 云端要本地没有, and for shared
            // uuids the first list's instance is marked 正常同步. Example: first {A,B} and second
            // {B,C} give [A, B from the first list, C]. EOpera is set on the input objects
            // themselves.
            var dicCompare = new List<MBidFolder>();
            foreach (var lItem in lBidFolderBackups)
            {
                var backup = lcMBidFolderBackups.Find(b => b.Folderuuid == lItem.Folderuuid);
                if (backup == null)
                {
                    lItem.EOpera = EBackupOpera.本地要云端没有;
                    dicCompare.Add(lItem);
                }
            }
            foreach (var lcItem in lcMBidFolderBackups)
            {
                var backup = lBidFolderBackups.Find(b => b.Folderuuid == lcItem.Folderuuid);
                if (backup == null)
                {
                    lcItem.EOpera = EBackupOpera.云端要本地没有;
                    dicCompare.Add(lcItem);
                }
                else
                {
                    backup.EOpera = EBackupOpera.正常同步;
                    dicCompare.Add(backup);
                }
            }
            return dicCompare;
        }
        /// <summary>
        /// 同步数据
        /// </summary>
        /// <param name="dbKey">qh360sqlite文件句柄</param>
        /// <param name="bBackups">文件夹的列表</param>
        /// <param name="setMessageMethod">设置进度的方法</param>
        /// <param name="taskFinish">任务执行完成的方法</param>
        /// <param name="mCancel">是否取消</param>
        /// <param name="_isAll">是否是同步全部</param>
        public static void SyncData(DBKey dbKey, List<MBidFolder> bBackups, Action<string, string, string, string, bool,bool> setMessageMethod, Action<bool> taskFinish, MCancel mCancel, bool _isAll)
        {
            // Returns at once. The checks, restores and UI updates all run on a thread-pool
            // thread.
            if (_isAll)
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Mine00005, 3007000, "备份出价规则", "");
            else
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Mine00005, 3009000, "还原出价规则", "");
            ThreadPool.QueueUserWorkItem(obj =>
                {
                    try
                    {
                        var lCheckBackups = new List<CheckBackupParameter<MBidKeywordRules>>();
                        bool isContainEmpty = false;
                        List<string> lFolderuuids = new List<string>();//保存当前备份的文件uuid
                        // A snapshot of the local uuids taken before any restore. It is compared
                        // with the cloud fids afterwards to detect folders the restore will add.
                        List<string> lloaclFolderuuids = BBidFolder.GetMFolderuuidAllMemory(dbKey);//保存同步前本地的文件夹uuid，用于比较云端是否有新增
                        foreach (var backup in bBackups)
                        {
                            var cbParameter = GenerateCheckBackupParameter(dbKey, backup, setMessageMethod);
                            cbParameter.MCancel = mCancel;
                            // CheckBackup fills FSoftDataItem, which the rest of the method relies
                            // on for fid and cdd. Result is then forced to true for every item.
                            cbParameter = SetMainManager.CheckBackup(cbParameter);
                            cbParameter.Result = true;
                            lCheckBackups.Add(cbParameter);
                            lFolderuuids.Add(cbParameter.FSoftDataItem.fid);
                            backup.BackupStatus = EBackupStatus.开始同步;
                            // Tree status changes are marshalled to the main form's dispatcher
                            // because this code runs off the UI thread.
                            InvokeHelper.Invoke((DispatcherObject)SetMainManager.MainForm, () => BidKeywordHelper.SetMFolderStatus(backup));

                        }
                        // Example: cloud fids {a,b} and local uuids {a} leave {b}. Because a
                        // folder is new, the full folder list is reloaded after the restore.
                        var count=lFolderuuids.Except(lloaclFolderuuids);//云端有而本地没有的文件夹表示有文件添加

                        if (count != null && count.Count() > 0)//文件有变化
                        {
                            isContainEmpty = true;
                        }
                           
                       
                        // Sorts by cloud cdd in ascending order, so the oldest backups are
                        // restored first.
                        lCheckBackups.Sort((x, y) => x.FSoftDataItem.cdd == y.FSoftDataItem.cdd ? 0 : (x.FSoftDataItem.cdd > y.FSoftDataItem.cdd ? 1 : -1));
                        foreach (var lbp in lCheckBackups)
                        {
                            var backobj = lbp.BackupObj as MBidFolder;
                            if (backobj == null)
                                continue;

                            // A folder that already has an active backup or sync task is skipped.
                            // Otherwise its current status is registered until RemoveBackupTask
                            // runs.
                            if (!AddBackupTask(backobj.Folderuuid, backobj.BackupStatus))
                                continue;
                            // UpdateData's result becomes the folder's IsSync shown in the tree.
                            var res = SetMainManager.UpdateData(lbp);
                            backobj.BackupStatus = EBackupStatus.正常;
                            backobj.IsSync = res;
                            InvokeHelper.Invoke((DispatcherObject)SetMainManager.MainForm, () => BidKeywordHelper.SetMFolderStatus(backobj));
                            FolderBackupHelper.RemoveBackupTask(backobj.Folderuuid);
                        }
                        // One final progress refresh is sent through the first parameter's
                        // callback.
                        if (lCheckBackups.Count > 0)
                            lCheckBackups[0].SetMessage(EBackupStatus.动态更新, true);
                        if (taskFinish != null)
                            taskFinish(true);
                        // A full folder load is queued only when the cloud held folders that were
                        // missing locally. The display reload below runs either way.
                        if (isContainEmpty)
                            FolderCommands.EnqueueFolderLoad(dbKey, null);
                        ReloadFolderData(dbKey);
                        if (_isAll)
                            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Mine00005, 3007001, "备份出价规则成功", "");
                        else
                            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Mine00005, 3009001, "还原出价规则成功", "");
                    }
                    catch (Exception e)
                    {
                    	BidQH360ClientLog.Client.Print.Error("同步文件夹出现异常:", e);
                    }
                });
        }
        #endregion
        #region 文件处理
        /// <summary>
        /// 更新本地本件夹的时间
        /// </summary>
        public static void UpdateLocTime(DBKey dbKey, string uuid, string name, DateTime lDateTime)
        {
            // Creation and update times are both set to the given time. PutSoftData passes the
            // server's short date here, so CheckOnlineBidFolderItems later finds cdd equal to
            // UpdateTime and shows the folder as synced. A folder missing locally is inserted with
            // its pinyin initials.
            try
            {
                MBidFolder fModel = BBidFolder.GetMForder(dbKey, uuid);
                if (fModel != null)
                {
                    fModel.CreateTime = fModel.UpdateTime = lDateTime;
                    BBidFolder.Update(dbKey, fModel);
                }
                else
                {
                    var keywordName = name;
                    var pinyin = PinYinConverter.GetFirst(keywordName);
                    MBidFolder folderFile1 = new MBidFolder() { Folderuuid = uuid, Name = keywordName, Pinyin = pinyin, CreateTime = lDateTime, UpdateTime = lDateTime };
                    BBidFolder.Insert(dbKey, folderFile1);
                }
            }
            catch (Exception e)
            {
                BidQH360ClientLog.Client.Print.Error("更新本地本件夹的时间失败:", e);
            }
            
        }
        /// <summary>
        /// 设置本地修改状态
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="keywordidList"></param>
        /// <param name="isNew"></param>
        /// <param name="newUuid"></param>
        public static void SetNoSyncStatus(DBKey dbKey, List<long> keywordidList, bool isNew = false, string newUuid = null)
        {
            // Loads the folder rows of the given keyword ids and delegates to the list overload.
            var rules = BBidKeywordRules.GetKeywordRulesWithFolder(dbKey, keywordidList);
            SetNoSyncStatus(dbKey, rules, isNew, newUuid);
        }
        /// <summary>
        /// 设置本地修改状态
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="rulesList"></param>
        /// <param name="isNew"></param>
        /// <param name="newUuid"></param>
        public static void SetNoSyncStatus(DBKey dbKey, List<MBidKeywordRules> rulesList, bool isNew = false, string newUuid = null)
        {
            // Collects the folders whose contents changed. With isNew, each rule adds only its own
            // non-empty folder. Otherwise newUuid is added once, and each rule adds its own
            // non-empty folder when it differs from newUuid. Example: isNew false, newUuid N, and
            // rules in folders A, empty, N give [N, A].
            var folderuuidlist = new List<string>();
            bool isMatchNew = false;
            foreach (var rule in rulesList)
            {
                if (isNew && rule.Folderuuid != "")
                {
                    folderuuidlist.Add(rule.Folderuuid);
                    continue;
                }
                if (!isMatchNew && newUuid != null)
                {
                    isMatchNew = true;
                    folderuuidlist.Add(newUuid);
                }
                if (rule.Folderuuid != null && rule.Folderuuid != "" && newUuid != rule.Folderuuid)
                    folderuuidlist.Add(rule.Folderuuid);

            }
            folderuuidlist = folderuuidlist.Distinct().ToList();

            var flist = BBidFolder.GetList(dbKey,
                                           new List<SqlWhere>()
                                               {
                                                   new SqlWhere
                                                       {
                                                           ColumnName = EBidFolder.Folderuuid.ToString(),
                                                           Value = folderuuidlist.ToArray(),
                                                           Search = SearchSign.ContainIn
                                                       }
                                               });
            // Every affected folder gets the same timestamp and IsSync set to false, marking it as
            // changed since its last backup.
            var now = DateTime.Now;
            foreach (var f in flist)
            {
                f.IsSync = false;
                f.UpdateTime = now;
            }
            BBidFolder.Update(dbKey, flist, null);
            foreach (var f in flist)
                BidKeywordHelper.SetMFolderStatus(f);
            ReloadFolderData(dbKey);
        }
        /// <summary>
        /// 执行文件夹的执行信息改变
        /// </summary>
        public static void SetNoSyncStatus(DBKey dbKey, string folderuuid)
        {
            // Writes only through a partial model carrying the uuid, IsSync and UpdateTime,
            // matched by Folderuuid. The same partial object drives the status display.
            var mFolder = new MBidFolder();
            mFolder.Folderuuid = folderuuid;
            mFolder.IsSync = false;
            mFolder.UpdateTime = DateTime.Now;
            BBidFolder.Update(dbKey, mFolder,
                              new List<SqlWhere>()
                                  {
                                      new SqlWhere
                                          {
                                              ColumnName = EBidFolder.Folderuuid.ToString(),
                                              Search = SearchSign.Equal,
                                              Value = mFolder.Folderuuid
                                          }
                                  });
            BidKeywordHelper.SetMFolderStatus(mFolder);
        }
        /// <summary>
        /// 重新加载文件夹数据
        /// </summary>
        /// <param name="dbKey"></param>
        public static void ReloadFolderData(DBKey dbKey)
        {
            // Flags the keyword data for reload before asking the center view to redisplay.
            BBidKeyword.NeedReload = true;
            BidKeywordHelper.ToDisplayCenter(dbKey);
        }
        #endregion
        #region 获取文件夹列表
        /// <summary>
        /// Returns an empty collection at once. A thread-pool item fills it later through the main
        /// form's dispatcher, so bound views see the items appear afterwards. This overload fetches
        /// from the cloud directly and neither reads nor updates LocalFileItems.
        /// </summary>
        public static ObservableCollection<BidFolderItemEx> GetOnlineBidFolderItems(DBKey dbKey, ListLoadStatus loadstatus, Action<bool> setNetWorkErr)
        {
            var bidFolderItems = new ObservableCollection<BidFolderItemEx>();
            ThreadPool.QueueUserWorkItem(obj =>
            {
                // Progress flows 加载文件夹 to 已加载文件夹. A failed fetch returns early and leaves 网络故障.
                loadstatus.LoadStatus = EBackupStatus.加载文件夹;
                try
                {
                    if (!SetMainManager.GetAllFSoftDataItem(YunType, out var fSoftDataItems))
                    {
                        loadstatus.LoadStatus = EBackupStatus.网络故障;
                        if (setNetWorkErr != null)
                            setNetWorkErr(true);
                        return;
                    }
                    // Cloud items are listed by cdd, oldest first.
                    fSoftDataItems.Sort((x, y) => x.cdd > y.cdd ? 1 : (x.cdd == y.cdd ? 0 : -1));
                    var locFolders = BBidFolder.GetMFolderAllMemory(dbKey);

                    InvokeHelper.Invoke((DispatcherObject)SetMainManager.MainForm, () =>
                    {
                        // A root entry always heads the list. Its empty QuickSearch value and
                        // fixed header are what CheckOnlineBidFolderItems searches for.
                        bidFolderItems.Add(new BidFolderItemEx
                            {
                                Header = "我的出价规则",
                                ItemType = TreeItemType.BiddingFolder,
                                QuickSearch = new MSearch { Type = EQuickSearch.None, Value = "" },
                                BackupStatus = EBackupStatus.正常,
                                IsCheck = true
                            });
                        foreach (var fSoftDataItem in fSoftDataItems)
                        {
                            // A cloud folder whose name equals a local folder's Value while its
                            // fid differs from that folder's Key gets the error colour.
                            var kv = locFolders.Find(
                                    kv1 =>
                                    kv1.Value.ToString() == fSoftDataItem.dc && kv1.Key.ToString() != fSoftDataItem.fid);
                            string headerColor = BidFolderItemEx.DefaultBrush;
                            if (kv != null)
                                headerColor = BidFolderItemEx.ErrorBrush;
                            bidFolderItems.Add(new BidFolderItemEx
                                {
                                    UpdateTime = fSoftDataItem.cd,
                                    Header = fSoftDataItem.dc,
                                    HeaderPinyin = PinYinConverter.GetFirst(fSoftDataItem.dc),
                                    ItemType = TreeItemType.BiddingFolder,
                                    QuickSearch =
                                        new MSearch {Type = EQuickSearch.None, Value = fSoftDataItem.fid},
                                    Folderuuid = fSoftDataItem.fid,
                                    BackupStatus = EBackupStatus.待备份,
                                    IsCheck = true,
                                    HeaderColor = headerColor
                                });
                        }
                    });
                }
                catch (Exception e)
                {
                    loadstatus.LoadStatus = EBackupStatus.网络故障;
                    if (setNetWorkErr != null)
                        setNetWorkErr(true);
                    BidQH360ClientLog.Client.Print.Error("加载文件夹出现异常:" + e.Message);
                }
                // This also runs after the catch block, so an exception ends with 已加载文件夹 as the
                // status. Only the early return on a failed fetch leaves 网络故障.
                loadstatus.LoadStatus = EBackupStatus.已加载文件夹;
            });
            return bidFolderItems;
        }
        public static void CheckOnlineBidFolderItems(DBKey dbKey, ObservableCollection<BidFolderItemEx> items)
        {
            // Runs in the background against the cached listing and sets IsSync on existing tree
            // items. It adds and removes no items.
            ThreadPool.QueueUserWorkItem(obj =>
            {
                try
                {
                    var fileSoftDataItems = GetOnlineBidFolderItems();



                    var count = 0;
                    foreach (var fSoftDataItem in fileSoftDataItems)
                    {
                        var item = FindBidFolderItemEx(items, fSoftDataItem);
                        var fitem = BBidFolder.GetMForder(dbKey, fSoftDataItem.fid);
                        // Cloud items with no matching tree item, or no local folder row, are
                        // ignored and do not count.
                        if (item == null || fitem == null)
                            continue;
                        

                        InvokeHelper.Invoke((DispatcherObject)SetMainManager.MainForm, () =>
                        {
                            // An item is in sync when its cloud cdd equals the local UpdateTime
                            // after GetShortDateTime, the same conversion PutSoftData uses when
                            // stamping local times.
                            if (fSoftDataItem.cdd == SetMainManager.GetShortDateTime((DateTime?) fitem.UpdateTime))
                            {
                                count++;
                                item.IsSync = true;
                            }
                            else
                                item.IsSync = false;
                        });

                    }
                    var locFoldersCount = BBidFolder.GetMFolderAllMemory(dbKey).Count;

                    // Finds the root entry through its empty fid and fixed header.
                    var keywordItem = FindBidFolderItemEx(items, new FileSoftData_ItemRsp { fid = string.Empty, dc = "我的出价规则" });
                    if (keywordItem == null)
                        return;
                    var fileSoftDataItemsCount = fileSoftDataItems.Count;
                    // The root shows null when the cloud is empty. It shows true only when the
                    // matched, local and cloud counts are all equal, for example 3, 3 and 3. It
                    // shows false otherwise, for example with 3 cloud folders and 4 local ones.
                    if (fileSoftDataItemsCount == 0)
                        keywordItem.IsSync = null;
                    else if (count == fileSoftDataItemsCount && locFoldersCount == fileSoftDataItemsCount && count == locFoldersCount)
                        keywordItem.IsSync = true;
                    else
                        keywordItem.IsSync = false;
                }
                catch (Exception e)
                {
                    BidQH360ClientLog.Client.Print.Error("计算本地与云端同步状态出现异常:", e);
                }


            });
        }

        /// <summary>
        /// 获取在线的文件夹列表
        /// </summary>
        /// <returns></returns>  
        public static List<FileSoftData_ItemRsp> GetOnlineBidFolderItems()
        {
            // Returns the cached list when no reload is pending. A failed fetch also falls back to
            // the cache and leaves NeedReload true, so the next call tries again.
            List<FileSoftData_ItemRsp> fileSoftDataItems=null;
            if (NeedReload)
            {
                if (!SetMainManager.GetAllFSoftDataItem(YunType, out fileSoftDataItems))
                {
                    fileSoftDataItems = LocalFileItems;
                }
                else
                {
                    NeedReload = false;
                    LocalFileItems=fileSoftDataItems;
                }
            }
            else
                fileSoftDataItems = LocalFileItems;
            return fileSoftDataItems;
        }



        /// <summary>
        /// 设置云端主内存缓存的文件夹名称/备注
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="name"></param>
        public static void SetMemOnlineBidFolder(string uuid,string name)
        {
            // Makes sure the cache has been loaded, then renames the matching entry in place.
            // Nothing is sent to the cloud.
            GetOnlineBidFolderItems();
            if (LocalFileItems == null)
                return;
            var item = LocalFileItems.Find(item1 => item1.fid == uuid);
            if (item == null)
                return;
            item.dc= name;
        }
        /// <summary>
        /// 从云端的本地缓存的列表移除一个文件
        /// </summary>
        /// <param name="uuid"></param>
        public static void RemoveMemOnlineBidFolder(string uuid)
        {
            // Loads the cache if needed and drops the entry for uuid, so later listings and sync
            // counts no longer include it.
            GetOnlineBidFolderItems();
            if (LocalFileItems == null)
                return;
            var item = LocalFileItems.Find(item1 => item1.fid == uuid);
            if (item == null)
                return;
            LocalFileItems.Remove(item);
        }


        public static void BidFolderSelected(ListView listView)
        {
            BidFolderItemEx item = listView.SelectedItem as BidFolderItemEx;
            if (item == null)
                return;
            // Selecting the root checks every item. Without Ctrl, all other items are unchecked
            // and only the selected one stays checked. With Ctrl, other items keep their state and
            // the root becomes indeterminate (null).
            var isAll = item.Header == "我的出价规则";
            var isLeftCtrl = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
            foreach (BidFolderItemEx folderItem in listView.ItemsSource)
            {
                if (isAll)
                {
                    folderItem.IsCheck = true;
                }
                else
                {
                    if (folderItem.Header=="我的出价规则")
                        folderItem.IsCheck = null;
                    if (isLeftCtrl && folderItem.QuickSearch != item.QuickSearch)
                        continue;
                    folderItem.IsCheck = false;
                    if (folderItem.QuickSearch == item.QuickSearch)
                        folderItem.IsCheck = true;
                }
            }
        }

        /// <summary>
        /// Both fid and header must match, so an item whose name differs from the cloud dc is not
        /// found. The first match wins.
        /// </summary>
        public static BidFolderItemEx FindBidFolderItemEx(ObservableCollection<BidFolderItemEx> items, FileSoftData_ItemRsp fData)
        {
            foreach (var item in items)
            {
                if (item.QuickSearch.Value.ToString() == fData.fid && item.Header == fData.dc)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Every uuid is followed by an ampersand, the last one included. For example, ["a","b"]
        /// gives "a&amp;b&amp;" and an empty list gives an empty string.
        /// </summary>
        public static string GetFolderUuidConnect(List<string> uuids)
        {
            StringBuilder lsBuild = new StringBuilder(uuids.Count * 2);
            foreach (var uuid in uuids)
            {
                lsBuild.Append(uuid);
                lsBuild.Append("&");
            }
            return lsBuild.ToString();
           
        }

        /// <summary>
        /// Same format as the string overload, built from each item's QuickSearch value.
        /// </summary>
        public static string GetFolderUuidConnect(List<BidFolderItemEx> items)
        {
            StringBuilder lsBuild = new StringBuilder(items.Count * 2);
            foreach (var item in items)
            {
                lsBuild.Append(item.QuickSearch.Value.ToString());
                lsBuild.Append("&");
            }
            return lsBuild.ToString();
        }
        #endregion
        #region 备份还原工具
        public static bool TasksAlreadyExist(string uuid)
        {
            return FolderBackupHelper.BackupStatusDic.ContainsKey(uuid);
        }
        /// <summary>
        /// A check-then-add on the shared dictionary. A second call for the same uuid returns false
        /// until RemoveBackupTask runs.
        /// </summary>
        public static bool AddBackupTask(string uuid, EBackupStatus status)
        {
            if (FolderBackupHelper.BackupStatusDic.ContainsKey(uuid))
                return false;
            FolderBackupHelper.BackupStatusDic.Add(uuid, status);
            return true;
        }
        public static void RemoveBackupTask(string uuid)
        {
            if (FolderBackupHelper.BackupStatusDic.ContainsKey(uuid))
                FolderBackupHelper.BackupStatusDic.Remove(uuid);
        }
        #endregion
        #region 备份
        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="backupObj"></param>
        /// <returns></returns>
        public static bool PutSoftData(DBKey dbkey, object backupObj)
        {
            // flag stays false unless the upload reports Success. It picks the success or failure
            // log line in the finally block.
            bool flag = false;
            string downFileMsg = string.Empty;
            List<string> deleteFiles = new List<string>();
            MBidFolder mBidFolder = backupObj as MBidFolder;
            if (mBidFolder == null)
                return false;
            try
            {
                string tmpdir = ManagerFile.CurrentUserTempPath;

                var outFilePath = Path.Combine(tmpdir,
                                        $"{mBidFolder.Folderuuid}_{YunType}_DateTime_{DateTime.Now.ToString("yyyyMMddHHmm")}.zip");

                // A null result means no create-file task exists yet, so this call registers one
                // and builds the zip itself. Otherwise another caller, such as GenAndCheckFile, is
                // building it. In that case the loop polls every 500 ms while the result is false
                // and then takes that caller's file path.
                var isCreated = SetMainManager.FileIsCreated(mBidFolder.Folderuuid);
                if (!isCreated.HasValue)
                {
                    SetMainManager.AddCreateFileTask(mBidFolder.Folderuuid);
                    // The zip name carries a minute-resolution timestamp, so it is rebuilt after
                    // the task is registered.
                    outFilePath = Path.Combine(tmpdir,
                                         $"{mBidFolder.Folderuuid}_{YunType}_DateTime_{DateTime.Now.ToString("yyyyMMddHHmm")}.zip");
                    var csvlist = FolderBackupHelper.GenerateCsv(dbkey, mBidFolder);

                    // With no CSV files there is nothing to upload. The finally block still
                    // removes the registered task.
                    if (!(csvlist.Count > 0))
                        return false;

                    MyCompression.MakeZipFile(csvlist.ToArray(), outFilePath, 6, mBidFolder.Folderuuid, mBidFolder.Folderuuid);
                    SetMainManager.SetCreateFileResultInfo(mBidFolder.Folderuuid, outFilePath, CreateFileStatus.创建成功);

                    // This path deletes both the CSVs and the zip afterwards. The other path
                    // deletes only the zip, because GenAndCheckFile has already removed its CSVs.
                    deleteFiles.AddRange(csvlist);
                    deleteFiles.Add(outFilePath);
                }
                else
                {
                    while (SetMainManager.FileIsCreated(mBidFolder.Folderuuid) == false)
                        Thread.Sleep(500);
                    GenAndCheckFileResult genResult;
                    if (!SetMainManager.GetCreateFileResult(mBidFolder.Folderuuid, out genResult))
                        return false;
                    outFilePath = genResult.FilePath;
                    deleteFiles.Add(outFilePath);
                }

                #region 更新本地文件时间


                // The upload is skipped when the expected zip is not on disk, for example when the
                // other builder recorded a path it never wrote.
                if (!System.IO.File.Exists(outFilePath))
                    return false;

                string downFileName = mBidFolder.Name;
                Jwsem.MainSDK.V2.Result<YunFileDownUrlRsp> ret;

                ret = SetMainManager.PutSoftData(dbkey, YunType, mBidFolder.Folderuuid, downFileName, outFilePath,
                                             out downFileMsg);
                var getData = ret.body;
                if (getData == null)
                    return false;


                // Local times are stamped whenever a response body comes back. The returned flag
                // also requires a Success status.
                var date = SetMainManager.GetShortDateTime(getData.cd);
                UpdateLocTime(dbkey, mBidFolder.Folderuuid, mBidFolder.Name, date);

                flag = (ret.status == ResutStatus.Success);
                return flag;
                #endregion
            }
            catch(Exception e)
            {
                BidQH360ClientLog.Client.Print.Error("同步文件夹失败", e);
                return false;
            }
            finally
            {
                // Runs on every path once mBidFolder is known: it logs the outcome, clears the
                // create-file task, and deletes the temp files listed so far.
                if (flag)
                    OperatorLog.SetDisplayLog("备份出价规则文件夹【" + mBidFolder.Name + "】成功");
                else
                    OperatorLog.SetDisplayLog("备份出价规则文件夹【" + mBidFolder.Name + "】失败," + downFileMsg);


                GenAndCheckFileResult fileResult;
                SetMainManager.RemoveCreateFileTask(mBidFolder.Folderuuid, out fileResult);
                SetMainManager.DeleteFiles(deleteFiles);
            }

        }

        /// <summary>
        /// 生成文件并校验文件大小以及剩余容量
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="backupObjs"></param>
        /// <returns></returns>
        public static GenAndCheckFileResult GenAndCheckFile(DBKey dbkey, object backupObjs)
        {
            // Starts as failed. Only the end of the loop sets success and fills in the capacity
            // figures.
            GenAndCheckFileResult checkFileResult = new GenAndCheckFileResult()
            {
                IsSuccess = false
            };
            // Accepts only a List<MBidFolder>. Any other object returns the failed result.
            var lMFolders = backupObjs as List<MBidFolder>
                            ;
            if (lMFolders == null)
                return checkFileResult;
            try
            {
                string tmpdir = ManagerFile.CurrentUserTempPath;
                List<long> fileSizes = new List<long>();

                // For each folder it registers a 正在生成文件 task, writes and zips the CSVs, records
                // the zip size, and marks the task 创建成功. The zip is kept for PutSoftData to
                // upload. A folder that fails stops the loop, and folders finished earlier keep
                // their completed tasks.
                foreach (var mBidFolder in lMFolders)
                {
                    var outFilePath = Path.Combine(tmpdir,
                                                   $"{mBidFolder.Folderuuid}_{YunType}_DateTime_{DateTime.Now.ToString("yyyyMMddHHmm")}.zip");

                    // If registration is refused, the method returns at once without cleanup.
                    if (!SetMainManager.SetCreateFileResultInfo(mBidFolder.Folderuuid, outFilePath, CreateFileStatus.正在生成文件))
                        return checkFileResult;

                    var csvlist = new List<string>();
                    csvlist = FolderBackupHelper.GenerateCsv(dbkey, mBidFolder);
                    if (!(csvlist.Count > 0))
                    {
                        SetMainManager.RemoveCreateFileTask(mBidFolder.Folderuuid, out _);
                        return checkFileResult;
                    }
                    MyCompression.MakeZipFile(csvlist.ToArray(), outFilePath, 6, mBidFolder.Folderuuid, mBidFolder.Folderuuid);
                    if (System.IO.File.Exists(outFilePath))
                    {
                        FileInfo fInfo = new FileInfo(outFilePath);
                        fileSizes.Add(fInfo.Length);
                    }
                    else
                    {
                        SetMainManager.RemoveCreateFileTask(mBidFolder.Folderuuid, out _);
                        return checkFileResult;
                    }

                    if (!SetMainManager.SetCreateFileResultInfo(mBidFolder.Folderuuid, outFilePath, CreateFileStatus.创建成功))
                        return checkFileResult;
                    //删除csv的文件

                    SetMainManager.DeleteFiles(csvlist);
                }
                checkFileResult.IsSuccess = true;
                // Remaining cloud capacity, total capacity and the collected zip sizes are all
                // converted to MB for the size check.
                checkFileResult.ResCapacity = SetMainManager.ByteConvertToMB(SetMainManager.GetResidualCapacity());
                checkFileResult.SumCapacity = SetMainManager.ByteConvertToMB(AppGlobal.CloudBackupCapacity);
                checkFileResult.FileSize = SetMainManager.ByteConvertToMB(fileSizes);
                return checkFileResult;
            }
            catch (Exception e)
            {
                BidQH360ClientLog.Client.Print.Error("生成文件并校验文件大小以及剩余容量出现异常", e);
                // An exception clears all the registered create-file tasks; the early returns for
                // a missing CSV or zip clear their own.
                foreach (var backupObj in lMFolders)
                {
                    GenAndCheckFileResult fileResult;
                    SetMainManager.RemoveCreateFileTask(backupObj.Folderuuid, out fileResult);
                }
                return checkFileResult;
            }

        }

        /// <summary>
        /// 批量保存
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="folders"></param>
        /// <param name="syncrule"></param>
        /// <param name="isall"></param>
        public static void BackupFolders(DBKey dbkey, List<MBidFolder> folders, bool syncrule, bool isall)
        {
            // Backs up the folders one by one on a thread-pool thread, so the caller returns
            // immediately.
            ThreadPool.QueueUserWorkItem(obj =>
                {
                    try
                    {
                        var index = 0;
                        foreach (var folder in folders)
                        {
                            index++;
                            // NeedReload is set when the loop reaches the last folder, before that
                            // folder's upload and even if it is skipped, so the next listing fetch
                            // goes back to the cloud.
                            if (folders.Count == index)
                                FolderBackupHelper.NeedReload = true;
                            folder.IsSyncRule = syncrule;
                            // A folder that already has an active backup or sync task is skipped.
                            if (!AddBackupTask(folder.Folderuuid, EBackupStatus.正在备份))
                                continue;
                            folder.BackupStatus = EBackupStatus.正在备份;
                            InvokeHelper.Invoke((DispatcherObject)SetMainManager.MainForm, () =>
                            {
                                OperatorLog.SetDisplayLog("备份规则【"+folder.Name+"】完成");
                                BidKeywordHelper.SetMFolderStatus(folder);
                            });

                            // An existing cloud file is deleted first. If that delete fails,
                            // nothing is uploaded and IsSync keeps its old value.
                            if (SetMainManager.HaveFile(YunType, folder.Folderuuid))
                            {
                                if (SetMainManager.DelSoftDataFile(YunType, folder.Folderuuid))
                                    folder.IsSync = FolderBackupHelper.PutSoftData(dbkey, folder);
                            }
                            else
                                folder.IsSync = FolderBackupHelper.PutSoftData(dbkey, folder);

                            // The task is released and the status reset whatever the upload result
                            // was.
                            RemoveBackupTask(folder.Folderuuid);
                            folder.BackupStatus = EBackupStatus.正常;
                            InvokeHelper.Invoke((DispatcherObject)SetMainManager.MainForm, () => { BidKeywordHelper.SetMFolderStatus(folder); });
                        }
                        FolderBackupHelper.ReloadFolderData(dbkey);
                        if (isall)
                            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Mine00005, 3006001, "备份出价规则完成", "");
                        else
                            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Mine00005, 3008001, "还原出价规则完成", "");
                    }
                    catch (Exception e)
                    {
                        BidQH360ClientLog.BidKeyword.Print.Error("批量备份文件出现异常:", e);
                    }

                });


        }
        #endregion
        #region  下载
        /// <summary>
        /// 生成需要备份的文件列表
        /// </summary>
        /// <param name="cBParameter"></param>
        public static void GenerateItemsFromCsv(CheckBackupParameter<MBidKeywordRules> cBParameter)
        {
            // On cancel or an empty TempDir, Items is left as it was. UpdateDataBase then returns
            // false when Items is not a FolderBackupItem.
            if (cBParameter.MCancel.IsCancel || cBParameter.TempDir == string.Empty)
                return;
            // These names follow the same pattern as GenerateCsv, with Backupuuid standing for the
            // folder uuid.
            var lsRuleCsv = Path.Combine(cBParameter.TempDir, $"{cBParameter.Backupuuid}_{cBParameter.YunType.ToString()}_规则.csv");
            var lrOutPriceCsv = Path.Combine(cBParameter.TempDir, $"{cBParameter.Backupuuid}_{cBParameter.YunType.ToString()}_出价.csv");

            // The 出价 CSV supplies ThisFolder, the 规则 CSV supplies the membership rows, and
            // KeywordRulesBackupHelper reads the rule detail files from the same temp directory.
            cBParameter.Items  = new FolderBackupItem
                        {
                            ThisFolder=SetMainManager.GetListFromCsv(lrOutPriceCsv, ConvertToMBidFolder,false),
                            FolderBackupItems = SetMainManager.GetListFromCsv(lsRuleCsv, ConvertToItem,false),
                            RulesBackupItems = KeywordRulesBackupHelper.GetRulsBackupDetails(cBParameter.Backupuuid, cBParameter.TempDir)//获取规则
                        };

        }
        #endregion
    }
}
