/*
 * Backs up keyword-rule folders to the cloud file store and restores them into the local database.
 * Backup writes a folder as tab-separated CSV files, zips them, uploads the zip through
 * SetMainManager and then stamps the local folder with the server's time. The CSV files hold
 * folder membership, the folder-level bidding rule and, when IsSyncRule is set, the keyword rule
 * details. Restore works through a CheckBackupParameter that passes GenerateItemsFromCsv and
 * UpdateDataBase to SetMainManager as callbacks; these parse the CSVs back and merge or overwrite
 * them into the rule tables. Two pieces of static state link the background jobs, the cloud list
 * views and the tree refresh: BackupStatusDic works as a per-folder busy guard, and LocalFileItems
 * caches the cloud entries, gated by NeedReload.
 */
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.MyEnums;
using Jwsem.MainSDK.V2.MyModels.File;
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.AccountManager.Enum;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using Pro.Bidding;
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.Common;
using Pro.Common.Tools;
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
using Key = System.Windows.Input.Key;
using EBiddingWays = Pro.Bidding.Enum.BidEnum.EBiddingWays;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    public static class FolderBackupHelper
    {
        /// <summary>
        /// Holds the folder uuids that a backup or restore pass is working on, each with the status
        /// it started in. AddBackupTask refuses a uuid that is already present, so SyncData and
        /// BackupFolders skip a folder while another pass holds it.
        /// </summary>
        public static Dictionary<string, EBackupStatus> BackupStatusDic = new Dictionary<string, EBackupStatus>();
        public static Dictionary<string, object> CreateFileDic = new Dictionary<string, object>();
        /// <summary>
        /// When true, the parameterless GetOnlineBidFolderItems fetches the cloud list again
        /// instead of returning LocalFileItems. It is cleared only after a successful fetch, and
        /// BackupFolders sets it again when it reaches the last folder.
        /// </summary>
        public static bool NeedReload { get; set; } = true;
        /// <summary>
        /// Cloud file category used for every upload, lookup and file name in this class. It is
        /// part of the CSV and zip names, so GenerateCsv and GenerateItemsFromCsv (which reads it
        /// through the parameter's YunType) must see the same value.
        /// </summary>
        public static Jwsem.MainSDK.V2.MyEnums.EFileYunType YunType = EFileYunType.Bid_Folder;
        public static Action<List<MBidFolder>> LoadLeftData;
        /// <summary>
        /// Cached cloud entries for YunType. A successful fetch replaces the list,
        /// SetMemOnlineBidFolder and RemoveMemOnlineBidFolder edit it in place, and it is returned
        /// as the fallback when a fetch fails.
        /// </summary>
        public static List<FileSoftData_ItemRsp> LocalFileItems = new List<FileSoftData_ItemRsp>();
        /// <summary>
        /// 生成参数组CSV
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="backupObj"></param>
        /// <returns></returns>
        public static List<string> GenerateCsv(DBKey dbkey, object backupObj)
        {
            try
            {
                // Paths are listed in this order: the membership CSV, then any rule-detail files,
                // then the folder-data CSV. Callers zip the whole list and delete it afterwards.
                List<string> files = new List<string>();
                // Anything that is not an MBidFolder yields an empty list, which PutSoftData and
                // GenAndCheckFile treat as a failed generation.
                if (!(backupObj is MBidFolder backobj))
                {
                    return new List<string>();
                }

                string temppath = ManagerFile.CurrentUserTempPath;

                // The name is built from Folderuuid and YunType. GenerateItemsFromCsv rebuilds it
                // from Backupuuid, which GenerateCheckBackupParameter sets to Folderuuid, so the
                // writer and the reader name the same file.
                string csvBidFolder =
                    Path.Combine(temppath, $"{backobj.Folderuuid}_Folder_{YunType.ToString()}_Csv.csv");
                files.Add(csvBidFolder);
                // 复制组关键词规则
                if (backobj.IsSyncRule)
                {
                    // Rule details are written only when IsSyncRule is set, which BackupFolders
                    // takes from its syncrule flag. Without them the backup carries only folder
                    // membership and the folder rule.
                    files.AddRange(KeywordRulesBackupHelper.GenerateCsvByFolderuuid(dbkey, backobj.Folderuuid));
                }

                //生成文件夹包含的规则集
                List<MBidKeywordRules> modelSourceBidGroup = BBidKeywordRules.GetKeywordRulesByFolder(dbkey, backobj.Folderuuid);
                // 生成文件夹包含的规则集
                using (StreamWriter sw = new StreamWriter(csvBidFolder, false, Encoding.Unicode))
                {
                    // The file is UTF-16 (Encoding.Unicode) and tab separated. The header row
                    // holds the column names that ConvertToItem looks up, so renaming a column
                    // here breaks restore. RuleMode is written as its integer value and cast back
                    // to ERuleMode in ConvertToItem.
                    sw.WriteLine($"{ColumnName.EBidKeywordRules.Folderuuid.ToString()}"
                                 + $"\t{ColumnName.EBidKeywordRules.KeyWordID.ToString()}"
                                 + $"\t{ColumnName.EBidKeywordRules.RuleMode.ToString()}");
                    foreach (MBidKeywordRules aModel in modelSourceBidGroup)
                    {
                        sw.WriteLine($"{aModel.Folderuuid}"
                                     + $"\t{aModel.KeyWordID}"
                                     + $"\t{(int)aModel.RuleMode}");
                    }
                    sw.Flush();
                }

                //生成文件夹CSV
                string csvBidGroupTitle = Path.Combine(temppath,
                    $"{backobj.Folderuuid}_Folder_{YunType.ToString()}_OtherDataCsv.csv");
                files.Add(csvBidGroupTitle);
                using (StreamWriter sw = new StreamWriter(csvBidGroupTitle, false, Encoding.Unicode))
                {
                    // Holds a single data row with the folder uuid and its BiddingRules text.
                    // Restore deserializes that text as the folder-level rule, and
                    // ConvertToMBidFolder reads the row back through these same two column names.
                    sw.WriteLine($"{ColumnName.EBidFolder.Folderuuid.ToString()}"
                                 + $"\t{ColumnName.EBidFolder.BiddingRules.ToString()}");

                    sw.WriteLine($"{backobj.Folderuuid}" + "\t" + $"{backobj.BiddingRules}");
                    sw.Flush();
                }

                return files;
            }
            catch (Exception e)
            {
                // Any file or query error is logged and turned into an empty list, so callers see
                // the same result as for a wrong object type.
                BidShenmaClientLog.Client.Print.Error($"生成参数备份组csv", e);
                return new List<string>();
            }
        }

        /// <summary>
        /// 更新数据库
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="cbParameter"></param>
        public static bool UpdateDataBase(DBKey dbKey, CheckBackupParameter<MBidKeywordRules> cbParameter)
        {
            // Restores one folder in four steps. It decides which keyword rules belong to the
            // folder, creates or updates the folder row, gathers the restorable detail rules in
            // parallel, then writes every rule row keyed by KeyWordID. The method returns
            // _success, which merge mode clears when the folder has local rules that the backup
            // lacks. The finally block sends Finish even after an early return.
            bool _success = true;
            try
            {

                //检查是否取消
                if (cbParameter.MCancel.IsCancel)
                {
                    return false;
                }

                // BackupObj is the MBidFolder given to GenerateCheckBackupParameter; SyncData sets
                // its IsMerge flag before that call.
                if (!(cbParameter.BackupObj is MBidFolder backupObj))
                {
                    return false;
                }

                //是否合并
                bool isMerge = backupObj.IsMerge;

                // Items is filled by GenerateItemsFromCsv, so a parameter whose CSVs were never
                // parsed fails here.
                if (!(cbParameter.Items is FolderBackupItem items))
                {
                    return false;
                }

                //三个导出的表格数据
                List<MBidKeywordRules> folderBackupItems = items.FolderBackupItems;
                // Missing membership rows abort the restore. Missing detail rows only mean that no
                // detail rule is applied.
                if (folderBackupItems == null)
                {
                    return false;
                }
                List<MKRulesBackupDetail> rulesBackupItems = items.RulesBackupItems;
                if (rulesBackupItems == null)
                {
                    rulesBackupItems = new List<MKRulesBackupDetail>();
                }
                // rulemodel stays null when the backup has no folder row or its rule text is
                // empty. Group-mode rows are then written from their own membership data.
                MBidKeywordRules rulemodel = null;
                MBidFolder thisFolder = null;
                // Only the first row of the one-row folder-data CSV is used. A non-empty
                // BiddingRules is parsed as JSON into rulemodel, which later replaces every
                // Group-mode row.
                if (items.ThisFolder != null && items.ThisFolder.Count > 0)
                {
                    thisFolder = items.ThisFolder[0];
                    if (thisFolder != null && thisFolder.BiddingRules != string.Empty)
                    {
                        rulemodel = MyJson.Deserialize<MBidKeywordRules>(thisFolder.BiddingRules);
                    }
                }
                // These are the current local rules of the folder named by the cloud fid; they are
                // compared with the backup rows using BidFolderOfKeywordCompare.
                List<MBidKeywordRules> modelSourceBidGroup = BBidKeywordRules.GetKeywordRulesByFolder(dbKey, cbParameter.FSoftDataItem.fid);
                List<MBidKeywordRules> listUpdateBidGroup = new List<MBidKeywordRules>();
                Dictionary<long, MBidKeywordRules> sameRules = new Dictionary<long, MBidKeywordRules>();
                // In merge mode, Except gives the local rules absent from the backup and Intersect
                // gives the rules in both. Intersect is keyed by KeyWordID, so a duplicate
                // KeyWordID throws and the outer catch returns false. Union, local rows first, is
                // the set written back. With rows matching on keyword, local {1,2} and backup
                // {2,3} give diff {1}, same {2} and update list {1,2,3}, and keyword 1 sets
                // _success to false.
                if (isMerge)
                {
                    //获取不同的规则（需要移动文件夹）
                    List<MBidKeywordRules> diffKeywords = modelSourceBidGroup.Except(folderBackupItems, new BidFolderOfKeywordCompare()).ToList();
                    //获取相同的规则（每个需要判断更新时间是否合并）
                    sameRules = modelSourceBidGroup.Intersect(folderBackupItems, new BidFolderOfKeywordCompare()).ToDictionary(r => r.KeyWordID);

                    if (diffKeywords != null && diffKeywords.Count > 0)
                    {
                        _success = false;
                    }
                    listUpdateBidGroup = modelSourceBidGroup.Union(folderBackupItems, new BidFolderOfKeywordCompare()).ToList();
                }
                else
                {
                    //获取不同的规则（需要移动文件夹）
                    List<MBidKeywordRules> diffKeywords = modelSourceBidGroup.Except(folderBackupItems, new BidFolderOfKeywordCompare()).ToList();
                    // In overwrite mode, local rules missing from the backup are detached by
                    // clearing Folderuuid, then every backup row is added as is. With local {1,2}
                    // and backup {2,3}, keyword 1 is written with no folder, then 2 and 3 are
                    // written into the folder.
                    foreach (MBidKeywordRules item in diffKeywords)
                    {
                        item.Folderuuid = string.Empty;
                        listUpdateBidGroup.Add(item);
                    }
                    foreach (MBidKeywordRules item in folderBackupItems)
                    {
                        listUpdateBidGroup.Add(item);
                    }
                }

                //创建或修改文件夹
                MBidFolder backgroup = BBidFolder.GetMForder(dbKey, cbParameter.FSoftDataItem.fid);
                // An existing folder keeps its uuid and takes its name and both times from the
                // cloud entry. Its rule text changes only when the backup carried a folder rule
                // that parsed. Nothing here runs when merge mode has cleared _success.
                if (backgroup != null)
                {
                    //数据库中已经有这个文件夹
                    if (_success)
                    {
                        backgroup.Name = cbParameter.FSoftDataItem.dc;
                        backgroup.CreateTime = backgroup.UpdateTime = cbParameter.FSoftDataItem.cdd;
                        if (rulemodel != null)
                            backgroup.BiddingRules = thisFolder.BiddingRules;
                        List<SqlWhere> sqlWheres = new List<SqlWhere>() {
                            new SqlWhere(){ColumnName = ColumnName.EBidFolder.Folderuuid.ToString(),Search= SearchSign.Equals,Value= backgroup.Folderuuid }
                        };
                        BBidFolderBase.Update(dbKey, backgroup, sqlWheres);
                    }
                }
                else
                {
                    // A missing folder is created from the cloud entry, with the Pinyin initials
                    // of its name. BiddingRules is copied whenever the backup had a folder row.
                    backgroup = new MBidFolder()
                    {
                        Folderuuid = cbParameter.FSoftDataItem.fid,
                        Name = cbParameter.FSoftDataItem.dc,
                        Pinyin = PinYinConverter.GetFirst(cbParameter.FSoftDataItem.dc),
                        CreateTime = cbParameter.FSoftDataItem.cdd,
                        UpdateTime = cbParameter.FSoftDataItem.cdd,
                    };
                    if (thisFolder != null)
                        backgroup.BiddingRules = thisFolder.BiddingRules;
                    BBidFolderBase.Insert(dbKey, backgroup);
                }
                //组销售计划关键词参数备份
                ConcurrentDictionary<long, MBidKeywordRules> dicRules = new ConcurrentDictionary<long, MBidKeywordRules>();
                // Detail rows are accepted only for the account returned here. Without an account
                // the method stops before any rule row is written, although the folder row above
                // has already been saved.
                MAccount maccount = BAccount.GetList(dbKey);
                if (maccount == null)
                {
                    return false;
                }
                // The rights are read once, before the parallel loop. A detail row whose bidding
                // way or keyword replacement needs a right the user lacks is dropped.
                bool IsContainOnceTime = Confirmations.RightChecker.CheckCstbRight(false);
                bool IsContainLoopTime = Confirmations.RightChecker.CheckCccbRight(false);
                bool IsContainTimeInterval = Confirmations.RightChecker.CheckCtbRight(false);
                bool IsContainReplaceKeyword = Confirmations.RightChecker.CheckCrkRight(false);
                int success = 0;

                if (rulesBackupItems.Count > 0)
                {
                    // Each detail row is checked on its own worker thread. The account name, plan,
                    // group, keyword text, local keyword and the keyword's existing rule must all
                    // be present. Valid rows are converted into dicRules keyed by KeywordID. A
                    // failing row is logged and skipped without affecting the others, and the
                    // return on cancellation ends only that row.
                    Parallel.ForEach(rulesBackupItems, updatemodel =>
                    {
                        try
                        {
                            if (cbParameter.MCancel.IsCancel)
                            {
                                return;
                            }
                            bool isHaveData = true;
                            //判断绑定的竞价部分是否有该数据
                            if (updatemodel.Ways == EBiddingWays.OnceTime
                            && !IsContainOnceTime)
                            {
                                isHaveData = false;
                            }
                            if (updatemodel.Ways == EBiddingWays.LoopTime
                            && !IsContainLoopTime)
                            {
                                isHaveData = false;
                            }
                            if (updatemodel.Ways == EBiddingWays.TimeInterval
                            && !IsContainTimeInterval)
                            {
                                isHaveData = false;
                            }
                            if (!string.IsNullOrEmpty(updatemodel.ReplaceKeyword)
                            && !IsContainReplaceKeyword)
                            {
                                isHaveData = false;
                            }
                            //判断账号是否存在
                            string accountName = updatemodel.AccountName;
                            long accountID = -1;
                            if (maccount != null)
                            {
                                // For example, " Shop " and "shop" match after ToLower and Trim.
                                // Any other name leaves accountID at -1, and the row is dropped.
                                if (string.Compare(accountName.ToLower().Trim(), maccount.AccountName.ToLower().Trim()) == 0)
                                {
                                    accountID = maccount.AccountID;
                                }
                            }
                            if (accountID == -1)
                            {
                                isHaveData = false;
                            }

                            //判断计划是否存在
                            MPlan planmodel = BPlan.GetListByPlanId(dbKey, (int)updatemodel.PlanID);
                            if (planmodel == null)
                            {
                                isHaveData = false;
                            }

                            //判断推广组是否存在
                            MGroup groupmodel =
                                BGroup.GetMGroupByID(dbKey,
                                    updatemodel.GroupID);
                            if (groupmodel == null)
                            {
                                isHaveData = false;
                            }

                            //判断关键词是否存在
                            string keyword = updatemodel.Keyword;
                            if (string.IsNullOrEmpty(keyword))
                            {
                                isHaveData = false;
                            }
                            // The keyword lookup needs groupmodel, so it runs only after the
                            // earlier checks have passed.
                            if (isHaveData)
                            {
                                //判断关键词是否存在（匹配绑定的关键词，与备份数据建立关系）
                                MBidKeyword keywordmodel =
                                    BBidKeyword.GetKeywordModel(dbKey, groupmodel,
                                        keyword);
                                if (keywordmodel == null)
                                {
                                    isHaveData = false;
                                }
                                MBidKeywordRules rulemodels = keywordmodel == null ? null : BBidKeywordRules.GetMRule(dbKey, keywordmodel.KeywordID);
                                if (rulemodels == null)
                                {
                                    isHaveData = false;
                                }
                            }
                            if (isHaveData)
                            {
                                // When two threads reach the same KeywordID, TryAdd keeps
                                // whichever arrives first and the other is ignored.
                                if (!dicRules.ContainsKey(updatemodel.KeywordID))
                                {
                                    dicRules.TryAdd(updatemodel.KeywordID, BBidKeywordRules.ConvertToRules(updatemodel));
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            BidShenmaClientLog.Client.Print.Error("参数(过程处理)备份失败", ex);
                        }
                    });
                }

                bool hassuccess = true;
                // Each row of listUpdateBidGroup starts as a copy holding only the folder, keyword
                // and mode. A matching detail row can replace it, and a Group-mode row is replaced
                // by the folder rule. Each write has its own try, so a thrown write sets
                // hassuccess to false without stopping the rest.
                foreach (MBidKeywordRules listmodel in listUpdateBidGroup)
                {
                    try
                    {
                        MBidKeywordRules result = new MBidKeywordRules()
                        {
                            Folderuuid = listmodel.Folderuuid,
                            KeyWordID = listmodel.KeyWordID,
                            RuleMode = listmodel.RuleMode,
                        };
                        // Merge mode applies the backed-up detail only to keywords that are not in
                        // sameRules, so keywords present both locally and in the backup keep their
                        // local details. Overwrite mode always applies it. In both cases the
                        // detail takes the folder assignment decided above.
                        if (dicRules.TryGetValue(result.KeyWordID, out MBidKeywordRules model))
                        {
                            if (isMerge)
                            {
                                if (!sameRules.TryGetValue(result.KeyWordID, out MBidKeywordRules samekeywordmodel))
                                {
                                    model.Folderuuid = result.Folderuuid;
                                    result = model;
                                }
                            }
                            else
                            {
                                //覆盖
                                model.Folderuuid = result.Folderuuid;
                                result = model;
                            }
                        }
                        List<SqlWhere> where = new List<SqlWhere>();
                        SqlWhere swhere = new SqlWhere();
                        swhere.ColumnName = ColumnName.EBidKeywordRules.KeyWordID.ToString();
                        swhere.Connection = ConnectionSign.AND;
                        swhere.Search = SearchSign.Equals;
                        swhere.Value = result.KeyWordID;
                        where.Add(swhere);
                        // rulemodel is one shared instance. Each Group-mode row re-targets it to
                        // that row's folder and mode and sets both maximum prices to 0 before the
                        // write. The where clause built above from the row's KeyWordID still
                        // selects which row is updated.
                        if (result.RuleMode == BidManager.Enum.ERuleMode.Group &&
                            rulemodel != null)
                        {
                            //修改的规则（使用文件夹规则）
                            rulemodel.Folderuuid = result.Folderuuid;
                            rulemodel.RuleMode = result.RuleMode;
                            rulemodel.MaxBidPCPrice = rulemodel.MaxBidMBPrice = 0;
                            // An empty TimeIntervalRules list is supplied when the folder rule has
                            // none and does not use the time-interval way.
                            if (rulemodel.TimeIntervalRules == null &&
                                rulemodel.Ways != EBiddingWays.TimeInterval)
                            {
                                rulemodel.TimeIntervalRules = new List<MBidTimeIntervalRules>();
                            }
                            result = rulemodel;
                        }

                        // success counts the writes that UpdateRule reports as done and is sent as
                        // progress after each one.
                        if (BBidKeywordRules.UpdateRule(dbKey, result, where))
                        {
                            success++;
                            cbParameter.SetMessage(EBackupStatus.Doing, true, success.ToString());
                        }
                    }
                    catch (Exception e2)
                    {
                        hassuccess = false;
                        BidShenmaClientLog.Client.Print.Error("修改整个文件夹的规则失败", e2);
                    }
                }
                // After the loop the progress figure is set to the row count, so the last Doing
                // message shows the full total even when some writes returned false.
                if (success != listUpdateBidGroup.Count)
                {
                    success = listUpdateBidGroup.Count;
                    cbParameter.SetMessage(EBackupStatus.Doing, true, success.ToString());
                }
                // A thrown write reports DoFinish with failure. A cancellation at this point
                // returns false without DoFinish. In every case the finally block still sends
                // Finish.
                if (!hassuccess)
                {
                    cbParameter.SetMessage(EBackupStatus.DoFinish, false);
                    return false;
                }
                if (cbParameter.MCancel.IsCancel)
                {
                    return false;
                }
                cbParameter.SetMessage(EBackupStatus.DoFinish, true);

                return _success;
            }
            catch (Exception e)
            {
                BidShenmaClientLog.Client.Print.Error("【文件夹】还原文件夹失败", e);
                return false;
            }
            finally
            {
                cbParameter.SetMessage(EBackupStatus.Finish, true);
            }
        }

        /// <summary>
        /// 将CSV转换为items备份项
        /// </summary>
        /// <param name="cBParameter"></param>
        public static void GenerateItemsFromCsv(CheckBackupParameter<MBidKeywordRules> cBParameter)
        {
            // This needs a temp directory holding the unpacked backup. Both CSV names are rebuilt
            // from Backupuuid and YunType exactly as GenerateCsv wrote them. The parsed rows are
            // stored on the parameter for UpdateDataBase, and the rule details are read by
            // KeywordRulesBackupHelper from the same directory.
            if (cBParameter.MCancel.IsCancel || cBParameter.TempDir == string.Empty)
                return;

            string csvBidFolder = Path.Combine(cBParameter.TempDir,
                $"{cBParameter.Backupuuid}_Folder_{cBParameter.YunType.ToString()}_Csv.csv");
            string csvDataTitle = Path.Combine(cBParameter.TempDir,
                $"{cBParameter.Backupuuid}_Folder_{cBParameter.YunType.ToString()}_OtherDataCsv.csv");
            cBParameter.Items = new FolderBackupItem()
            {
                ThisFolder = SetMainManager.GetListFromCsv<MBidFolder>(csvDataTitle, ConvertToMBidFolder, false),
                FolderBackupItems = SetMainManager.GetListFromCsv<MBidKeywordRules>(csvBidFolder, ConvertToItem, false),
                RulesBackupItems = KeywordRulesBackupHelper.GetRulsBackupDetails(cBParameter.Backupuuid, cBParameter.TempDir),
            };
        }

        /// <summary>
        /// Maps one CSV row, keyed by header name, to a membership rule. Folderuuid and KeyWordID
        /// are required and RuleMode is optional. A missing required column or a non-numeric id
        /// throws, is logged, and gives null. For example, a row with Folderuuid "f1" and KeyWordID
        /// "42" yields KeyWordID 42 with the default RuleMode.
        /// </summary>
        public static MBidKeywordRules ConvertToItem(Dictionary<string, string> csvDic)
        {
            try
            {
                MBidKeywordRules anItem = new MBidKeywordRules()
                {
                    Folderuuid = csvDic[ColumnName.EBidKeywordRules.Folderuuid.ToString()],
                    KeyWordID = Convert.ToInt64(csvDic[ColumnName.EBidKeywordRules.KeyWordID.ToString()]),
                };

                if (csvDic.ContainsKey(ColumnName.EBidKeywordRules.RuleMode.ToString()))
                    anItem.RuleMode = (ERuleMode)Convert.ToInt32(csvDic[ColumnName.EBidKeywordRules.RuleMode.ToString()]);

                return anItem;
            }
            catch (Exception e)
            {
                BidShenmaClientLog.Client.Print.Error($"CSV转 组关键词", e);
                return null;
            }
        }

        /// <summary>
        /// Reads the one-row folder-data CSV. Both columns are required, and a missing column gives
        /// null after logging.
        /// </summary>
        public static MBidFolder ConvertToMBidFolder(Dictionary<string, string> csvDic)
        {
            try
            {
                MBidFolder anItem = new MBidFolder()
                {
                    Folderuuid = csvDic[ColumnName.EBidFolder.Folderuuid.ToString()],
                    BiddingRules = csvDic[ColumnName.EBidFolder.BiddingRules.ToString()],
                };
                return anItem;
            }
            catch (Exception e)
            {
                BidShenmaClientLog.Client.Print.Error($"CSV转 MBidFolder", e);
                return null;
            }
        }
        ///<summary>
        ///生成检查备份参数
        ///</summary>
        ///<param name="dbkey">DBKey</param>
        ///<param name="mBidFolder">待计划备份对象</param>
        ///<param name="setMessageMethod">设置信息方法，根据不同界面定制不同的信息方法，请参考泛型类中信息的定义</param>
        ///<returns></returns>
        public static CheckBackupParameter<MBidKeywordRules> GenerateCheckBackupParameter(DBKey dbkey, MBidFolder mBidFolder, Action<string, string, string, string, bool, bool> setMessageMethod = null)
        {
            // Bundles one folder with the callbacks SetMainManager uses: GenerateItemsFromCsv and
            // UpdateDataBase for restore, and PutSoftData for upload. Backupuuid is the folder
            // uuid, which keeps the CSV names the same on both sides.
            CheckBackupParameter<MBidKeywordRules> cBParameter = new CheckBackupParameter<MBidKeywordRules>();
            cBParameter.DbKey = dbkey;
            cBParameter.BackupObj = mBidFolder;
            cBParameter.Backupuuid = mBidFolder.Folderuuid;
            cBParameter.BackupName = mBidFolder.Name;
            cBParameter.UpdateTime = mBidFolder.UpdateTime;
            cBParameter.YunType = YunType;
            cBParameter.GenerateItemsFromCsv = GenerateItemsFromCsv;
            cBParameter.UpdateDataBase = UpdateDataBase;
            cBParameter.SetMessageMethod = setMessageMethod;
            cBParameter.PutSoftData = PutSoftData;
            return cBParameter;
        }

        /// <summary>
        /// Classifies folders by Folderuuid across two lists. Folders only in the first list get
        /// Added, folders only in the second get NotHave, and folders in both get Cover on the
        /// first list's object. For example, first {A,B} and second {B,C} return [A Added, B Cover,
        /// C NotHave]. EOpera is set on the passed objects themselves.
        /// </summary>
        public static List<MBidFolder> CompareBackupList(List<MBidFolder> lBidFolderBackups, List<MBidFolder> lcMBidFolderBackups)
        {
            List<MBidFolder> items = new List<MBidFolder>();
            //判断新增或覆盖
            foreach (MBidFolder lItem in lBidFolderBackups)
            {
                MBidFolder lcItem = lcMBidFolderBackups.Find(backup => backup.Folderuuid == lItem.Folderuuid);

                if (lcItem == null)
                {
                    lItem.EOpera = EBackupOpera.Added;
                    items.Add(lItem);
                }
            }
            //判断存在或不存在
            foreach (MBidFolder lcItem in lcMBidFolderBackups)
            {
                MBidFolder lItem = lBidFolderBackups.Find(backup => backup.Folderuuid == lcItem.Folderuuid);

                if (lItem == null)
                {
                    lcItem.EOpera = EBackupOpera.NotHave;
                    items.Add(lcItem);
                }
                else
                {
                    lItem.EOpera = EBackupOpera.Cover;
                    items.Add(lItem);
                }
            }
            return items;
        }

        /// <summary>
        /// Restores the chosen cloud folders on a pool thread, so the caller returns at once. Each
        /// folder first gets its merge flag and a checked parameter, and is shown as NotSync. The
        /// parameters then run oldest cloud time first, each guarded by AddBackupTask, and the
        /// folder's IsSync takes the result of UpdateData. At the end Finish is reported,
        /// taskFinish is called, and a tree reload is queued if the selection held uuids unknown
        /// locally.
        /// </summary>
        public static void SyncData(DBKey dbKey, bool isMerge, List<MBidFolder> bBackups, Action<String, string, string, string, bool, bool> setMessageMethod, Action<bool> taskFinish, MCancel mCancel, bool _isAll)
        {
            if (_isAll)
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.BidManager_BidKeyword, 3007000, "备份所有关键词选择文件夹", "");
            }
            else
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.BidManager_BidKeyword, 3009000, "备份出价组出价方式选择文件夹", "");
            }
            ThreadPool.QueueUserWorkItem(obj =>
            {
                try
                {
                    List<CheckBackupParameter<MBidKeywordRules>> cBParameters = new List<CheckBackupParameter<MBidKeywordRules>>();
                    bool hassucess = false;
                    List<string> exitsFolderuuids = new List<string>();
                    List<string> fids = BBidFolder.GetMFolderuuidAllMemory(dbKey);
                    List<KeyValue> locFolders = BBidFolder.GetMFolderAllMemory(dbKey);
                    foreach (MBidFolder backup in bBackups)
                    {
                        // IsMerge travels on the folder object into UpdateDataBase.
                        backup.IsMerge = isMerge;
                        CheckBackupParameter<MBidKeywordRules> cBParameter = GenerateCheckBackupParameter(dbKey, backup, setMessageMethod);
                        cBParameter.MCancel = mCancel;
                        // CheckBackup must return a parameter with FSoftDataItem set, because its
                        // fid is read right after. An exception here stops the whole batch and
                        // goes to the catch below.
                        cBParameter = SetMainManager.CheckBackup(cBParameter);
                        cBParameter.Result = true;
                        cBParameters.Add(cBParameter);
                        exitsFolderuuids.Add(cBParameter.FSoftDataItem.fid);
                        backup.BackupStatus = EBackupStatus.NotSync;
                        InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                        {
                            BidKeywordHelper.SetMFolderStatus(backup);
                        });
                    }
                    // These are uuids in the selection that are not among the local folders. Any
                    // such uuid means restore adds folders, so the folder tree is reloaded at the
                    // end.
                    var list = exitsFolderuuids.Except(fids).ToList();
                    hassucess = list != null && list.Count > 0;
                    //按照时间从小到早排序
                    cBParameters.Sort((CheckBackupParameter<MBidKeywordRules> x, CheckBackupParameter<MBidKeywordRules> y) =>
                    {
                        // Sorts ascending by cloud time cdd. Backups stamped 09:00 and 10:00
                        // restore in that order, so a keyword touched by both ends with the newer
                        // data.
                        if (x.FSoftDataItem.cdd == y.FSoftDataItem.cdd)
                        {
                            return 0;
                        }
                        else
                        {
                            if (x.FSoftDataItem.cdd > y.FSoftDataItem.cdd)
                            {
                                return 1;
                            }
                            else
                            {
                                return -1;
                            }
                        }
                    }
                    );

                    //备份
                    foreach (var cBParameter in cBParameters)
                    {
                        var backobj = cBParameter.BackupObj as MBidFolder;
                        if (backobj == null)
                            continue;
                        // A folder that another pass already holds is skipped and keeps its
                        // NotSync status.
                        if (!AddBackupTask(backobj.Folderuuid, backobj.BackupStatus))
                            continue;
                        bool syncData = SetMainManager.UpdateData(cBParameter);

                        // The status goes back to NotDo and the uuid is released even when
                        // UpdateData returned false.
                        backobj.BackupStatus = EBackupStatus.NotDo;
                        backobj.IsSync = syncData;
                        InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                        {
                            BidKeywordHelper.SetMFolderStatus(backobj);
                        });
                        RemoveBackupTask(backobj.Folderuuid);
                    }
                    // Finish is sent once, through the first parameter; every parameter carries
                    // the same setMessageMethod.
                    if (cBParameters.Count > 0)
                        cBParameters[0].SetMessage(EBackupStatus.Finish, true);
                    taskFinish?.Invoke(true);
                    if (hassucess)
                        BidFolderTasks.BidFolderActions.EnqueueFolderTreeLoad(dbKey, null);
                    ReloadFolderData(dbKey);
                    if (_isAll)
                    {
                        TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.BidManager_BidKeyword, 3007001, "备份所有关键词选择文件夹（成功）", "");
                    }
                    else
                    {
                        TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.BidManager_BidKeyword, 3009001, "备份出价组出价方式选择文件夹（成功）", "");
                    }
                }
                catch (Exception e)
                {
                    BidShenmaClientLog.Client.Print.Error("【文件夹】全部组关键词备份失败", e);
                }
            });
        }

        /// <summary>
        /// Stamps the local folder with the cloud time, setting both CreateTime and UpdateTime, so
        /// CheckOnlineBidFolderItems later sees it as in sync. A folder missing from the database
        /// is inserted with this name. Errors are only logged.
        /// </summary>
        public static void UpdateLocTime(DBKey dbKey, string uuid, string name, DateTime lDateTime)
        {
            try
            {
                MBidFolder bbItem = BBidFolder.GetMForder(dbKey, uuid);
                if (bbItem != null)
                {
                    bbItem.CreateTime = bbItem.UpdateTime = lDateTime;
                    BBidFolderBase.Update(dbKey, bbItem);
                }
                else
                {
                    MBidFolder item = new MBidFolder()
                    {
                        Folderuuid = uuid,
                        Name = name,
                        Pinyin = PinYinConverter.GetFirst(name),
                        CreateTime = lDateTime,
                        UpdateTime = lDateTime
                    };
                    BBidFolderBase.Insert(dbKey, item);
                }

            }
            catch (Exception e)
            {
                BidShenmaClientLog.Client.Print.Error("UpdateLocTime", e);
            }
        }

        /// <summary>
        /// Marks folders unsynced after keyword rules move between folders. With isNew, a rule's
        /// own non-empty folder is collected and the rule skipped; rules with no folder fall
        /// through. Otherwise newUuid is collected once, along with every non-empty old folder that
        /// differs from it. For example, newUuid "N" and rules in "X", "N" and no folder give {N,
        /// X}. An empty rulesList collects nothing, not even newUuid.
        /// </summary>
        public static void SetNoSyncStatus(DBKey dbKey, List<MBidKeywordRules> rulesList, bool isNew = false, string newUuid = null)
        {
            //获取从组中分离出的规则的分组，通过规则获取文件夹
            List<string> folderuuids = new List<string>();

            bool isAdd = false;
            foreach (MBidKeywordRules item in rulesList)
            {
                //如果是文件夹内新建的关键词，将文件夹设置为未同步
                if (isNew && item.Folderuuid != "")
                {
                    folderuuids.Add(item.Folderuuid);
                    continue;
                }
                if (!isAdd && newUuid != null)
                {
                    isAdd = true;
                    folderuuids.Add(newUuid);
                }
                //如果组内移走的规则中存在uuid的文件夹
                if (item.Folderuuid != null
                    && item.Folderuuid != string.Empty
                    && newUuid != item.Folderuuid)
                {
                    folderuuids.Add(item.Folderuuid);
                }
            }

            // Distinct stops the In filter from listing a folder twice when several moved rules
            // share it.
            folderuuids = folderuuids.Distinct().ToList();
            List<MBidFolder> models = BBidFolderBase.GetList(dbKey,
                new List<SqlWhere>()
        {
                new SqlWhere() { ColumnName = ColumnName.EBidFolder.Folderuuid.ToString(), Value = folderuuids.ToArray(), Search= SearchSign.In},
        }, null);
            //修改该分组的同步状态为未同步
            DateTime now = DateTime.Now;
            // All matched folders get one shared timestamp and are saved in a single Update call
            // before the UI status is refreshed.
            foreach (var model in models)
            {
                model.IsSync = false;
                model.UpdateTime = now;
            }
            BBidFolderBase.Update(dbKey, models);

            foreach (var item in models)
            {
                BidKeywordHelper.SetMFolderStatus(item);
            }
            ReloadFolderData(dbKey);
        }

        /// <summary>
        /// Marks one folder unsynced by an update filtered on Folderuuid with a partly filled
        /// model. The UI status is then set from that same model, not from a reloaded row.
        /// </summary>
        public static void SetNoSyncStatus(DBKey dbKey, string folderuuid)
        {
            MBidFolder model = new MBidFolder()
            {
                Folderuuid = folderuuid,
                IsSync = false,
                UpdateTime = DateTime.Now,
            };
            BBidFolderBase.Update(dbKey, model, new List<SqlWhere>()
            {
                new SqlWhere(){ColumnName=ColumnName.EBidFolder.Folderuuid.ToString(), Search=SearchSign.Equals, Value=model.Folderuuid }
            });

            BidKeywordHelper.SetMFolderStatus(model);
        }

        /// <summary>
        /// Sets BBidKeyword.NeedReload before ToDisplayCenter, so the flag is already raised when
        /// the view is redisplayed.
        /// </summary>
        public static void ReloadFolderData(DBKey dbKey)
        {
            BBidKeyword.NeedReload = true;
            BidKeywordHelper.ToDisplayCenter(dbKey);
        }

        /// <summary>
        /// 多账户买词工具-文件夹备份恢复中云端文件夹加载获取
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="loadstatus"></param>
        /// <returns></returns>
        public static ObservableCollection<BidFolderItemEx> GetOnlineBidFolderItems(DBKey dbKey, ListLoadStatus loadstatus, Action<bool> setNetWorkErr)
        {
            // Returns the collection empty at once and fills it later on the UI thread, so callers
            // must bind to it rather than read it right away. loadstatus goes to Querying first,
            // then to QueryNoData if the fetch fails, or to Query when the work ends.
            ObservableCollection<BidFolderItemEx> bidFolderItems = new ObservableCollection<BidFolderItemEx>();
            ThreadPool.QueueUserWorkItem(obj =>
            {
                loadstatus.LoadStatus = EBackupStatus.Querying;
                try
                {
                    if (!SetMainManager.GetAllFSoftDataItem(YunType, out List<FileSoftData_ItemRsp> fSoftDataItems, true))
                    {
                        loadstatus.LoadStatus = EBackupStatus.QueryNoData;
                        //通知调用方警告（遍历所有调用弹出一次警告）
                        setNetWorkErr?.Invoke(true);
                        return;
                    }
                    // Oldest cloud entry first, so after the root row the list follows upload
                    // time.
                    fSoftDataItems.Sort((x, y) =>
                    {
                        if (x.cdd > y.cdd) return 1;
                        else if (x.cdd == y.cdd) return 0;
                        else return -1;
                    });
                    // Local folders as key/value pairs of uuid and name, used to detect name
                    // clashes.
                    List<KeyValue> locFolders = BBidFolder.GetMFolderAllMemory(dbKey);
                    InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                    {

                        //添加根目录
                        bidFolderItems.Add(new BidFolderItemEx()
                        {
                            Header = "全部",
                            ItemType = TreeItemType.BiddingFolder,
                            QuickSearch = new MSearch { Type = EQuickSearch.None, Value = "" },
                            BackupStatus = EBackupStatus.NotDo,
                            IsCheck = true,
                        });

                        foreach (FileSoftData_ItemRsp fSoftDataItem in fSoftDataItems)
                        {
                            // A cloud folder whose name equals a local folder's name under a
                            // different uuid gets ErrorBrush. For example, cloud "Brand" with fid
                            // A clashes with a local "Brand" whose uuid is B. The same name with
                            // the same uuid keeps DefaultBrush.
                            var item = locFolders.Find(kv => kv.Value.ToString() == fSoftDataItem.dc && kv.Key.ToString() != fSoftDataItem.fid);
                            string color = BidFolderItemEx.DefaultBrush;
                            if (item != null)
                                color = BidFolderItemEx.ErrorBrush;
                            bidFolderItems.Add(new BidFolderItemEx()
                            {
                                UpdateTime = fSoftDataItem.cd,
                                Header = fSoftDataItem.dc,
                                HeaderPinyin = PinYinConverter.GetFirst(fSoftDataItem.dc),
                                ItemType = TreeItemType.BiddingFolder,
                                QuickSearch = new MSearch { Type = EQuickSearch.None, Value = fSoftDataItem.fid },
                                Folderuuid = fSoftDataItem.fid,
                                BackupStatus = EBackupStatus.Manage,
                                IsCheck = true,
                                HeaderColor = color
                            });
                        }

                    });
                }
                catch (Exception e)
                {
                    loadstatus.LoadStatus = EBackupStatus.QueryNoData;
                    //通知调用方警告（遍历所有调用弹出一次警告）
                    setNetWorkErr?.Invoke(true);
                    BidShenmaClientLog.Client.Print.Error("加载云端文件夹模板数据", e);
                }
                // This line is reached after success and after a caught exception. The early
                // return on a failed fetch leaves QueryNoData in place.
                loadstatus.LoadStatus = EBackupStatus.Query;
            });
            return bidFolderItems;
        }

        /// <summary>
        /// Updates IsSync, on a pool thread, for the items built by GetOnlineBidFolderItems. An
        /// item counts as synced when its cloud time cdd equals the local folder's UpdateTime after
        /// GetShortDateTime, the same shortening PutSoftData applies when it stores the server
        /// time. Items without a local folder or a matching list entry are skipped.
        /// </summary>
        public static void CheckOnlineBidFolderItems(DBKey dbKey, ObservableCollection<BidFolderItemEx> items)
        {
            ThreadPool.QueueUserWorkItem(obj =>
            {
                try
                {
                    List<FileSoftData_ItemRsp> fSoftDataItems = GetOnlineBidFolderItems();
                    int count = 0;
                    foreach (FileSoftData_ItemRsp fSoftDataItem in fSoftDataItems)
                    {
                        var item = FindBidFolderItemEx(items, fSoftDataItem);
                        var fitem = BBidFolder.GetMForder(dbKey, fSoftDataItem.fid);
                        if (item == null || fitem == null)
                            continue;

                        InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                        {
                            if (fSoftDataItem.cdd == SetMainManager.GetShortDateTime(fitem.UpdateTime))
                            {
                                count++;
                                item.IsSync = true;
                            }
                            else
                                item.IsSync = false;
                        });
                    }
                    int localcount = BBidFolder.GetMFolderAllMemory(dbKey).Count;
                    // The root is looked up with an empty fid and Header "全部", matching the root
                    // built in GetOnlineBidFolderItems, which stores "" in QuickSearch.Value.
                    var rootitem = FindBidFolderItemEx(items, new FileSoftData_ItemRsp() { fid = string.Empty, dc = "全部" });
                    if (rootitem == null)
                        return;
                    // The root holds a three-state summary. It is null with no cloud folders, true
                    // only when the matched, cloud and local counts are all equal, and false
                    // otherwise. For example, 3 cloud, 3 local and 3 matched give true, while 3
                    // cloud and 4 local give false.
                    int clocount = fSoftDataItems.Count;
                    if (clocount == 0)
                        rootitem.IsSync = null;
                    else if (count == clocount
                        && localcount == clocount
                        && count == localcount)
                        rootitem.IsSync = true;
                    else
                        rootitem.IsSync = false;
                }
                catch (Exception e)
                {
                    BidShenmaClientLog.Client.Print.Error("Not Excepted:" + e.Message);
                }
            });
        }

        /// <summary>
        /// Cached access to the cloud list. A failed fetch returns LocalFileItems and leaves
        /// NeedReload set, so the next call retries. A successful fetch replaces the cache and
        /// clears the flag.
        /// </summary>
        public static List<FileSoftData_ItemRsp> GetOnlineBidFolderItems()
        {
            List<FileSoftData_ItemRsp> fSoftDataItems;
            if (NeedReload)
            {
                if (!SetMainManager.GetAllFSoftDataItem(YunType, out fSoftDataItems, true))
                    fSoftDataItems = LocalFileItems;
                else
                {
                    NeedReload = false;
                    LocalFileItems = fSoftDataItems;
                }
            }
            else
                fSoftDataItems = LocalFileItems;

            return fSoftDataItems;
        }

        /// <summary>
        /// Loads the cache if needed, then renames the cached entry in place, so later lists show
        /// the new name without another fetch. Unknown uuids are ignored.
        /// </summary>
        public static void SetMemOnlineBidFolder(string uuid, string name)
        {
            GetOnlineBidFolderItems();
            if (LocalFileItems == null)
                return;

            var item = LocalFileItems.Find(f => f.fid == uuid);
            if (item == null)
                return;
            item.dc = name;
        }

        /// <summary>
        /// Drops the cached entry for uuid in the same way, so the folder stays out of the list
        /// until the cache is fetched again.
        /// </summary>
        public static void RemoveMemOnlineBidFolder(string uuid)
        {
            GetOnlineBidFolderItems();
            if (LocalFileItems == null)
                return;

            var item = LocalFileItems.Find(f => f.fid == uuid);
            if (item == null)
                return;
            LocalFileItems.Remove(item);
        }

        /// <summary>
        /// Applies a click to the folder list. Clicking the "全部" row checks every row. Clicking a
        /// folder without Ctrl unchecks every other row, root included, and checks only the clicked
        /// row. With Ctrl, the other rows keep their state, the root becomes null, and the clicked
        /// row is checked rather than toggled.
        /// </summary>
        public static void BidFolderSelected(ListView listView)
        {
            if (!(listView.SelectedItem is BidFolderItemEx itemSel))
                return;
            bool afterClickAll = itemSel.Header == "全部";
            bool isCtrl = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
            foreach (BidFolderItemEx item in listView.ItemsSource)
            {
                //如果点击全部，则全部选中
                if (afterClickAll)
                {
                    item.IsCheck = true;
                    continue;
                }
                if (item.Header == "全部")
                {
                    item.IsCheck = null;
                }

                //存在ctrl，其他项保持不变
                if (isCtrl && item.QuickSearch != itemSel.QuickSearch)
                {
                    continue;
                }
                //选择当前项，其他项取消选择
                item.IsCheck = false;
                if (item.QuickSearch == itemSel.QuickSearch)
                    item.IsCheck = true;
            }
        }

        /// <summary>
        /// Matches on both the fid in QuickSearch.Value and the display name, so an item whose
        /// header differs from the cloud name is not found. The root is found with an empty fid and
        /// "全部".
        /// </summary>
        public static BidFolderItemEx FindBidFolderItemEx(ObservableCollection<BidFolderItemEx> items, FileSoftData_ItemRsp fData)
        {
            foreach (BidFolderItemEx item in items)
            {
                if (item.QuickSearch.Value.ToString() == fData.fid && item.Header == fData.dc)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Joins the uuids with a comma after each one: ["a","b"] gives "a,b," and an empty list
        /// gives an empty string. The StringBuilder capacity is only an initial size.
        /// </summary>
        public static string GetFolderUuidConnect(List<string> uuids)
        {
            StringBuilder strbuilder = new StringBuilder(uuids.Count * 2);
            foreach (string item in uuids)
            {
                strbuilder.Append(item);
                strbuilder.Append(",");
            }
            return strbuilder.ToString();
        }

        /// <summary>
        /// 获取文件夹个数发生文件名
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static string GetFolderUuidConnect(List<BidFolderItemEx> items)
        {
            // Joins the QuickSearch.Value of each item in the same way, so the root row adds an
            // empty entry: root plus "a" gives ",a,".
            StringBuilder strbuilder = new StringBuilder(items.Count * 2);
            foreach (BidFolderItemEx item in items)
            {
                strbuilder.Append(item.QuickSearch.Value.ToString());
                strbuilder.Append(",");
            }
            return strbuilder.ToString();
        }

        /// <summary>
        /// 判断是否存在任务（多个账户买词工具中）
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        public static bool TasksAlreadyExist(string uuid)
        {
            return BackupStatusDic.ContainsKey(uuid);
        }

        /// <summary>
        /// 添加全部备份开始的任务（多个账户买词工具中）
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        public static bool AddBackupTask(string uuid, EBackupStatus status)
        {
            // Returns false for a uuid that is already registered and leaves its stored status
            // unchanged. True means the caller registered the uuid and must call RemoveBackupTask
            // when done.
            if (BackupStatusDic.ContainsKey(uuid))
                return false;
            BackupStatusDic.Add(uuid, status);
            return true;
        }

        /// <summary>
        /// 删除全部备份任务（多个账户买词工具中）
        /// </summary>
        /// <param name="uuid"></param>
        public static void RemoveBackupTask(string uuid)
        {
            // Removing an unknown uuid does nothing.
            if (BackupStatusDic.ContainsKey(uuid))
                BackupStatusDic.Remove(uuid);
        }

        /// <summary>
        /// 备份文件夹数据
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="backupObj"></param>
        public static bool PutSoftData(DBKey dbkey, object backupObj)
        {
            // Uploads one folder as a zip and returns whether the upload reported Success.
            // FileIsCreated tells who builds the zip. Null means no build is registered, so this
            // call registers one and builds the zip itself; otherwise this call waits for the
            // registered build and reuses its file. The finally block logs the outcome,
            // unregisters the build and deletes the collected CSVs and zip.
            bool createsucess = false;
            string status = string.Empty;
            List<string> files = new List<string>();
            // This check sits before the try, so the finally block, which reads folder.Name, never
            // runs without a folder.
            if (!(backupObj is MBidFolder folder))
                return false;
            try
            {
                string temppath = ManagerFile.CurrentUserTempPath;
                // The name carries the uuid, YunType and the current time. It is built again after
                // registration, so the zip carries the time of the actual build.
                string compressPath = Path.Combine(temppath, $"{folder.Folderuuid}_Folder_{YunType.ToString()}_Compress_{DateTime.Now.ToString(FileNameAddTimeFormat.FileNameTimeFormat4)}.zip");
                var iscreate = SetMainManager.FileIsCreated(folder.Folderuuid);
                if (!iscreate.HasValue)
                {
                    SetMainManager.AddCreateFileTask(folder.Folderuuid);
                    compressPath = Path.Combine(temppath, $"{folder.Folderuuid}_Folder_{YunType.ToString()}_Compress_{DateTime.Now.ToString(FileNameAddTimeFormat.FileNameTimeFormat4)}.zip");
                    List<string> gfiles = GenerateCsv(dbkey, folder);
                    if (gfiles.Count <= 0)
                        return false;

                    MyCompression.MakeZipFile(gfiles.ToArray(), compressPath, 6, folder.Folderuuid, folder.Folderuuid);
                    SetMainManager.SetCreateFileResultInfo(folder.Folderuuid, compressPath, CreateFileStatus.End);
                    files.AddRange(gfiles);
                    files.Add(compressPath);
                }
                else
                {
                    // Polls every 500 ms while the other build is registered but unfinished. The
                    // loop ends once FileIsCreated returns true or null.
                    while (SetMainManager.FileIsCreated(folder.Folderuuid) == false)
                        Thread.Sleep(500);

                    // The zip built elsewhere is added to files, so the finally block deletes it
                    // too.
                    if (!SetMainManager.GetCreateFileResult(folder.Folderuuid, out GenAndCheckFileResult result))
                        return false;
                    compressPath = result.FilePath;
                    files.Add(compressPath);
                }

                // Covers both branches: a missing zip fails before any upload.
                if (!File.Exists(compressPath))
                    return false;

                string name = folder.Name;
                var putRslt = SetMainManager.PutSoftData(dbkey, YunType, folder.Folderuuid, name, compressPath, out status);
                var fdata = putRslt.body;
                if (fdata == null) return false;
                // Whenever a body comes back, the server time cd, shortened by GetShortDateTime,
                // becomes the folder's local time before the status is checked.
                // CheckOnlineBidFolderItems compares against this value.
                DateTime itime = SetMainManager.GetShortDateTime(fdata.cd);
                UpdateLocTime(dbkey, folder.Folderuuid, folder.Name, itime);

                // createsucess chooses the log line in the finally block; a failure message has
                // the status text from the upload appended.
                createsucess = putRslt.status == ResutStatus.Success;
                return createsucess;
            }
            catch (Exception e)
            {
                BidShenmaClientLog.Client.Print.Error("BackupFolder", e);
                return false;
            }
            finally
            {
                if (createsucess)
                    OperatorLog.SetDisplayLog("文件夹:" + folder.Name + "，备份成功");
                else
                    OperatorLog.SetDisplayLog("文件夹:" + folder.Name + "，备份失败:" + status);
                SetMainManager.RemoveCreateFileTask(folder.Folderuuid, out GenAndCheckFileResult result);
                SetMainManager.DeleteFiles(files);
            }
        }

        /// <summary>
        /// Builds the zip for every folder in a list ahead of time. It reports the zip sizes
        /// together with the remaining and total cloud capacity in MB. Each folder is registered
        /// with Start, zipped, then marked End, which lets PutSoftData find and reuse the file.
        /// Processing stops at the first folder that fails, and the result then has IsSuccess
        /// false.
        /// </summary>
        public static GenAndCheckFileResult GenAndCheckFile(DBKey dbkey, object backupObjs)
        {
            GenAndCheckFileResult result = new GenAndCheckFileResult() { IsSuccess = false };
            var folders = backupObjs as List<MBidFolder>;
            if (folders == null)
                return result;
            try
            {
                string temppath = ManagerFile.CurrentUserTempPath;
                var sizes = new List<long>();
                foreach (var folder in folders)
                {
                    var compressPath = Path.Combine(temppath, $"{folder.Folderuuid}_Folder_{YunType.ToString()}_Compress_{DateTime.Now.ToString(FileNameAddTimeFormat.FileNameTimeFormat4)}.zip");
                    //检查文件生成状态信息
                    if (!SetMainManager.SetCreateFileResultInfo(folder.Folderuuid, compressPath, CreateFileStatus.Start))
                        return result;

                    List<string> gfiles = new List<string>();
                    gfiles = GenerateCsv(dbkey, folder);
                    if (gfiles.Count <= 0)
                    {
                        SetMainManager.RemoveCreateFileTask(folder.Folderuuid, out _);
                        return result;
                    }

                    MyCompression.MakeZipFile(gfiles.ToArray(), compressPath, 6, folder.Folderuuid, folder.Folderuuid);

                    //保存文件大小
                    if (File.Exists(compressPath))
                    {
                        FileInfo info = new FileInfo(compressPath);
                        sizes.Add(info.Length);
                    }
                    else
                    {
                        SetMainManager.RemoveCreateFileTask(folder.Folderuuid, out _);
                        return result;
                    }

                    //检查文件生成状态信息
                    if (!SetMainManager.SetCreateFileResultInfo(folder.Folderuuid, compressPath, CreateFileStatus.End))
                        return result;

                    //删除生成的csv文件
                    SetMainManager.DeleteFiles(gfiles);
                }

                result.IsSuccess = true;
                // ResCapacity comes from GetResidualCapacity and SumCapacity from
                // AppGlobal.CloudBackupCapacity. Both are converted to MB, as is the list of zip
                // sizes.
                result.ResCapacity = SetMainManager.ByteConvertToMB(SetMainManager.GetResidualCapacity());
                result.SumCapacity = SetMainManager.ByteConvertToMB(AppGlobal.CloudBackupCapacity);
                result.FileSize = SetMainManager.ByteConvertToMB(sizes);
                return result;
            }
            catch (Exception e)
            {
                BidShenmaClientLog.Client.Print.Error("文件夹备份检查异常", e);

                // On an exception every folder in the list is unregistered, including those whose
                // zips were finished.
                foreach (var folder in folders)
                {
                    SetMainManager.RemoveCreateFileTask(folder.Folderuuid, out GenAndCheckFileResult res);
                }
                return result;
            }
        }

        /// <summary>
        /// Uploads folders one by one on a pool thread. Each folder is guarded by AddBackupTask and
        /// shown as BackingUp. If the cloud already has a file for its uuid, that file is deleted
        /// first, and the upload runs only when the delete succeeds; a failed delete leaves IsSync
        /// unchanged. The status then returns to NotDo and the uuid is released.
        /// </summary>
        public static void BackupFolders(DBKey dbkey, List<MBidFolder> folders, bool syncrule, bool isall)
        {
            ThreadPool.QueueUserWorkItem(obj =>
            {
                try
                {

                    int i = 0;
                    foreach (var folder in folders)
                    {
                        // NeedReload is raised at the start of the last folder's turn, even if
                        // that folder is then skipped, so a later read of the cloud list fetches
                        // fresh entries.
                        i++;
                        //遍历到最后一个时再刷新
                        if (folders.Count == i)
                            NeedReload = true;
                        // IsSyncRule decides whether GenerateCsv includes the rule-detail files in
                        // this folder's zip.
                        folder.IsSyncRule = syncrule;
                        if (!AddBackupTask(folder.Folderuuid, EBackupStatus.BackingUp))
                            continue;
                        folder.BackupStatus = EBackupStatus.BackingUp;
                        InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                        {
                            OperatorLog.SetDisplayLog("文件夹:" + folder.Name + "正在开始备份");
                            BidKeywordHelper.SetMFolderStatus(folder);
                        });
                        if (SetMainManager.HaveFile(YunType, folder.Folderuuid, true))
                        {
                            if (SetMainManager.DelSoftDataFile(YunType, folder.Folderuuid, true))
                                folder.IsSync = PutSoftData(dbkey, folder);
                        }
                        else
                            folder.IsSync = PutSoftData(dbkey, folder);
                        RemoveBackupTask(folder.Folderuuid);
                        folder.BackupStatus = EBackupStatus.NotDo;
                        InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                        {
                            BidKeywordHelper.SetMFolderStatus(folder);
                        });
                    }
                    // The keyword view is refreshed once, after all folders have been processed.
                    ReloadFolderData(dbkey);
                    if (isall)
                    {
                        TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.BidManager_BidKeyword, 3006001, "备份出价组出价方式选择文件夹（成功）", "");
                    }
                    else
                    {
                        TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.BidManager_BidKeyword, 3008001, "备份出价组选择文件夹（成功）", "");
                    }
                }
                catch (Exception e)
                {
                    BidShenmaClientLog.BidKeyword.Print.Error("全部组备份失败", e);
                }
            });
        }
    }
}
