using FontAwesome.WPF;
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.MyEnums;
using Jwsem.MainSDK.V2.MyModels.File;
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Common;
using static Pro.BidQH360.Enum.QH360Enum;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.Bidding;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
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
using System.Windows.Threading;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    //KeywordTabs下载列表
    public static class KeywordTabsBackupHelper
    {
        /// <summary>
        /// Per-backup status keyed by Backupuuid. SyncData only tests its keys: a local backup that
        /// is missing from the cloud list and not marked Backuped is skipped, and shown as
        /// Backuping, when its uuid is present here.
        /// </summary>
        public static Dictionary<string, EBackupStatus> BackupStatusDic = new Dictionary<string, EBackupStatus>();
        /// <summary>
        /// Cloud file category passed to every SetMainManager cloud call in this class. Its name
        /// also forms the middle part of generated zip names, e.g.
        /// {uuid}_KeywordTabRules_{yyMMddHHmmss}.zip with the default value.
        /// </summary>
        public static EFileYunType YunType = EFileYunType.KeywordTabRules;
        public static Action<List<MKTabBackup>> LoadLeftData;
        /// <summary>
        /// Key the grid was last bound to. TaskResult compares each incoming key with it to decide
        /// on a full re-query and then stores dbKey.Copy(), and ClearShowData resets it to null.
        /// The selection methods and ApplySortOrder pass it back into the binding layer.
        /// </summary>
        public static DBKey mKey = null;//当前Key

        // 排序条件
        static List<SqlSort> lastSql = BKTabRuleBackupDetail.SourceLoadSorts;
        /// <summary>
        /// Requested sort, while lastSql is the sort last used for a query. Both start as the same
        /// SourceLoadSorts list instance; ApplySortOrder replaces this field, and TaskResult copies
        /// it into lastSql when CompareSqlSort reports a difference.
        /// </summary>
        static List<SqlSort> sqlSorts = BKTabRuleBackupDetail.SourceLoadSorts;
        // 过滤条件
        static List<SqlWhere> FiltrateFileList = new List<SqlWhere>();
        // 排序类型
        static SortType SortingOrder = SortType.Null;
        // 查询条件
        static List<SqlWhere> lastFiltrateFileList = null;
        // 分组语句
        static SqlGroup lastsqlGroup = new SqlGroup();
        static SqlGroup SqlGroup = new SqlGroup();

        /// <summary>
        /// 事件取反
        /// </summary>
        internal static bool selectAllSuppressed = false;

        /// <summary>
        /// 左侧面板切换队列管理
        /// </summary>
        static LIFOTaskQueueManager LIFOTaskManager = new LIFOTaskQueueManager(TaskResult);

        /// <summary>
        /// Editor view behind the grid, counters and select-all checkbox. The grid and counter
        /// methods dereference it directly, so it must be assigned before they run; ToDisplayCenter
        /// and ToClearDisplayCenter queue nothing while it is null.
        /// </summary>
        public static KeywordTabsBackupDetail TabBackupDetail { get; set; }

        /// <summary>
        /// Backup whose rule details the grid shows. ToDisplayCenter does nothing while it is null
        /// or empty; otherwise it sends the uuid with the key into the task queue, and TaskResult
        /// passes it on to AsyncGetBindingDataIndex.
        /// </summary>
        public static string CurrentBackupUuid { get; set; }

        /// <summary>
        /// 根据 MKTabBackup 生成数据的 csv 文件
        /// </summary>
        public static List<string> GenerateCsv(DBKey dbkey, object backupObj)
        {
            // Writes one CSV for the backup into the current user's temp folder and returns its
            // path in a list. Callers treat an empty list as failure, which is what a
            // non-MKTabBackup argument or any exception yields.
            try
            {
                MKTabBackup MKTabBackup = backupObj as MKTabBackup;
                if (MKTabBackup == null) return new List<string>();

                string tmpdir = ManagerFile.CurrentUserTempPath;

                List<string> lstOutCsvFiles = new List<string>();

                // The name ends in _rules_.csv, which GetRulsBackupDetails reads as the
                // single-file layout when no matching _tabs_.csv lies beside it.
                string mrule = Path.Combine(tmpdir, $"{MKTabBackup.Backupuuid}_rules_.csv");
                lstOutCsvFiles.Add(mrule);

                // Encoding.Unicode writes UTF-16 little-endian with a byte order mark, and false
                // overwrites any earlier file for the same uuid.
                using (var writer = new StreamWriter(mrule, false, Encoding.Unicode))
                {
                    writer.WriteLine(KeywordTabsBackupHelper.GetNewTabsBackupHeader());
                    // Rows are streamed page by page through the callback instead of being
                    // collected first. With the header's six columns, KeywordID 42 becomes
                    // ",,,,42," followed by its TabModelJson, leaving the four structural columns
                    // empty.
                    KeywordTabsBackupHelper.GenRuleByPage(dbkey, MKTabBackup, data => writer.WriteLine(KeywordTabsBackupHelper.GetNewTabsBackupData(data)));
                    writer.Flush();
                }
                return lstOutCsvFiles;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("Csv 备份失败", ex);
                return new List<string>();
            }
        }

        /// <summary>
        /// 根据明细获取新方案的备份内容 head
        /// </summary>
        public static NewTabsBackupItem GetNewTabsBackupItem(DBKey dbkey, string backupuuid)
        {
            try
            {
                // All three detail tables are read for the same backup uuid. An item is only built
                // when each of them has at least one row, so a backup with rules but no tabs or
                // relations returns null, just like a missing one.
                List<MKTabRuleBackupDetail> iMKTabRuleBackupDetail = BKTabRuleBackupDetail.GetTabRuleDetailByBackupuuid(dbkey, backupuuid);
                List<MKTabBackupDetail> iMKTabBackupDetail = BKTabBackupDetail.GetTabDetailByBackupuuid(dbkey, backupuuid);
                List<MKTabRelationBackupDetail> iMKTabRelationBackupDetail = BKTabRelationBackupDetail.GetTabRelDetailByBackupuuid(dbkey, backupuuid);
                if (iMKTabRuleBackupDetail != null && iMKTabRuleBackupDetail.Count > 0 && iMKTabBackupDetail != null && iMKTabBackupDetail.Count > 0 && iMKTabRelationBackupDetail != null && iMKTabRelationBackupDetail.Count > 0)
                {
                    TabsBackupItem newTabsBackupItem = new TabsBackupItem()
                    {
                        RulesBackupDetails = iMKTabRuleBackupDetail,
                        Tabs = iMKTabBackupDetail,
                        TabRelations = iMKTabRelationBackupDetail
                    };
                    return ConvertToNewTabsBackupItem(newTabsBackupItem);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("获取新方案的备份内容失败", ex);
                return null;
            }
        }

        /// <summary>
        /// 把普通tabs备份转换成普通关键词页签备份
        /// </summary>
        public static NewTabsBackupItem ConvertToNewTabsBackupItem(TabsBackupItem backupItem)
        {
            try
            {
                // Relations refer to tabs by TabID, so the tabs are indexed first. When TabIDs
                // repeat, the first row is kept.
                Dictionary<long, MKTabBackupDetail> DicTabDetailByBackupuuid = GetDicTabDetailByBackupuuid(backupItem.Tabs);
                Dictionary<long, MKTabBackupModelIVar> dicTabsModels = new Dictionary<long, MKTabBackupModelIVar>();
                // Groups relation rows by TabRelationID into one tab-model list per relation.
                // Example: relations (1, tab 7), (1, tab 9), (2, tab 7) give relation 1 → [tab 7,
                // tab 9] and relation 2 → [tab 7], in row order. A relation naming a TabID absent
                // from the tab table makes the whole conversion return null.
                foreach (MKTabRelationBackupDetail item in backupItem.TabRelations)
                {
                    if (dicTabsModels.ContainsKey(item.TabRelationID))
                    {
                        //判断是否存在对应的明细： 台账不会存在这种情况 不存在则大概率是文件已经损坏，建议用户重新下载
                        if (DicTabDetailByBackupuuid.ContainsKey(item.TabID))
                            dicTabsModels[item.TabRelationID].Tabs.Add(DicTabDetailByBackupuuid[item.TabID].ConvertToMKTab());
                        else return null;
                    }
                    else
                    {
                        if (DicTabDetailByBackupuuid.ContainsKey(item.TabID))
                            dicTabsModels[item.TabRelationID] = new MKTabBackupModelIVar(
                                                    new List<MKTabBackupModel>() { DicTabDetailByBackupuuid[item.TabID].ConvertToMKTab() });
                        else return null;
                    }
                }
                NewTabsBackupItem newTabsBackupItem = new NewTabsBackupItem();
                // Each rule row's Tabs value is a TabRelationID, so every keyword is paired with
                // that relation's tab model. A rule that refers to an unknown relation also
                // returns null, so callers receive either a complete item or none.
                foreach (MKTabRuleBackupDetail item in backupItem.RulesBackupDetails)
                {
                    if (dicTabsModels.ContainsKey(item.Tabs))
                        newTabsBackupItem.KwdTabRelations.Add(new NewTabsBackupType(item.KeywordID, dicTabsModels[item.Tabs]));
                    else return null;
                }
                return newTabsBackupItem;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("把普通tabs备份转换成普通关键词页签备份失败", ex);
                return null;
            }
        }

        /// <summary>
        /// 把普通关键词页签备份转换成普通tabs备份
        /// </summary>
        public static TabsBackupItem ConvertToTabsBackupItem(NewTabsBackupItem backupItem, string backupuuid)
        {
            try
            {
                List<MKTabRuleBackupDetail> RulesBackupDetails = new List<MKTabRuleBackupDetail>();
                List<MKTabBackupDetail> Tabs = new List<MKTabBackupDetail>();
                List<MKTabRelationBackupDetail> TabRelations = new List<MKTabRelationBackupDetail>();
                // Reverse of ConvertToNewTabsBackupItem. Tabs are de-duplicated by TabColor and
                // relations by TabModelJson, and fresh ids counting from 1 are given in order of
                // first appearance. Example: keyword 10 with red and blue (json A), keyword 11
                // with red (json B) and keyword 12 with json A give tabs red=1 and blue=2,
                // relations A=1 and B=2, and rules (10,1), (11,2), (12,1).
                Dictionary<string, TabRelationsAnalyModel> dicTabWithRelations = new Dictionary<string, TabRelationsAnalyModel>();
                Dictionary<string, MKTabBackupDetail> dicDiffTabs = new Dictionary<string, MKTabBackupDetail>();

                //从1开始
                long relationId = 1;
                long TabIdx = 1;

                foreach (NewTabsBackupType newTabsBackupType in backupItem.KwdTabRelations)
                {
                    List<MKTabBackupDetail> curTabs = new List<MKTabBackupDetail>();
                    foreach (var item in newTabsBackupType.MKTabBackupModelIVar.Tabs)
                    {
                        // A colour seen before reuses the stored detail, including the TabName it
                        // was first stored with. Two tabs of the same colour but different names
                        // therefore end up as one tab row.
                        if (!dicDiffTabs.ContainsKey(item.TabColor))
                        {
                            dicDiffTabs.Add(item.TabColor, new MKTabBackupDetail()
                            {
                                Backupuuid = backupuuid,
                                TabColor = item.TabColor,
                                TabName = item.TabName,
                                //从1开始
                                TabID = TabIdx
                            });
                            TabIdx++;
                        }
                        curTabs.Add(dicDiffTabs[item.TabColor]);
                    }
                    // Only the first keyword with a given TabModelJson creates the relation. For
                    // later keywords curTabs is built but not stored, and the rule takes the
                    // RelationId already assigned to that JSON.
                    if (!dicTabWithRelations.ContainsKey(newTabsBackupType.MKTabBackupModelIVar.TabModelJson))
                    {
                        dicTabWithRelations.Add(newTabsBackupType.MKTabBackupModelIVar.TabModelJson, new TabRelationsAnalyModel(relationId, backupuuid, curTabs));
                        relationId++;
                    }
                    RulesBackupDetails.Add(new MKTabRuleBackupDetail()
                    {
                        Backupuuid = backupuuid,
                        KeywordID = newTabsBackupType.KeywordID,
                        Tabs = dicTabWithRelations[newTabsBackupType.MKTabBackupModelIVar.TabModelJson].RelationId
                    });
                }
                // Relation and tab rows are emitted from the dictionaries only after all keywords
                // are processed, so each relation id and each tab id appears once.
                foreach (var item in dicTabWithRelations)
                    TabRelations.AddRange(item.Value.TabRelations);

                foreach (var item in dicDiffTabs)
                    Tabs.Add(item.Value);

                return new TabsBackupItem()
                {
                    TabRelations = TabRelations,
                    RulesBackupDetails = RulesBackupDetails,
                    Tabs = Tabs
                };
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("把普通关键词页签备份转换成普通tabs备份失败", ex);
                return null;
            }
        }

        /// <summary>
        /// 获取tab 字典 K ：DetailId
        /// </summary>
        public static Dictionary<long, MKTabBackupDetail> GetDicTabDetailByBackupuuid(List<MKTabBackupDetail> details)
        {
            // Null input yields an empty dictionary. For a duplicate TabID the first row wins,
            // because later rows are skipped rather than overwritten.
            if (details == null) return new Dictionary<long, MKTabBackupDetail>();
            Dictionary<long, MKTabBackupDetail> result = new Dictionary<long, MKTabBackupDetail>();

            foreach (var item in details)
            {
                //id 唯一性 不存在才添加
                if (!result.ContainsKey(item.TabID)) result[item.TabID] = item;
            }
            return result;
        }

        /// <summary>
        /// 获取新tab备份文件的头
        /// NewTabsBackupType
        /// KeywordID
        /// MKTabBackupModelIVar: Tabs
        /// TabModelJson
        /// </summary>
        private static string GetNewTabsBackupHeader()
        {
            // Of the six column names, only KeywordID and TabModelJson carry data.
            // ConvertToNewTabsBType reads rows back by exactly these two names, so renaming either
            // one stops files written with this header from being read.
            StringBuilder tmp = new StringBuilder(80);
            tmp.Append("NewTabsBackupType");
            tmp.Append(",");
            tmp.Append("MKTabBackupModelIVar");
            tmp.Append(",");
            tmp.Append("Tabs");
            tmp.Append(",");
            tmp.Append("MKTabBackupModels");
            tmp.Append(",");
            tmp.Append("KeywordID");
            tmp.Append(",");
            tmp.Append("TabModelJson");
            return tmp.ToString();
        }

        /// <summary>
        /// 获取新tab备份文件的内容
        /// NewTabsBackupType
        /// KeywordID
        /// MKTabBackupModelIVar: Tabs(MKTabBackupModels)
        /// TabModelJson
        /// </summary>
        private static string GetNewTabsBackupData(NewTabsBackupType tabss)
        {
            // Four leading commas leave the first four header columns empty, so KeywordID and
            // TabModelJson land in the fifth and sixth columns. The JSON is appended as it is.
            StringBuilder tmp = new StringBuilder(10);
            tmp.Append(",");
            tmp.Append(",");
            tmp.Append(",");
            tmp.Append(",");
            tmp.Append(tabss.KeywordID);
            tmp.Append(",");
            tmp.Append(tabss.MKTabBackupModelIVar.TabModelJson);
            return tmp.ToString();
        }

        /// <summary>
        /// Hands every keyword-to-tab pairing of a backup to setDetail and returns how many were
        /// sent. With SelKeywordIds null, the stored backup is read whole by uuid; otherwise the
        /// selected keyword ids go to BKTabBackup.GetTempBackupDetails in batches. A null callback,
        /// or a null SelKeywordIds with an empty uuid, returns 0 without reading anything.
        /// </summary>
        public static int GenRuleByPage(DBKey key, MKTabBackup mKTabBackup, Action<NewTabsBackupType> setDetail, int pagesize = 5000)
        {
            int current = 0;
            if (setDetail == null) return current;
            if (mKTabBackup.SelKeywordIds == null)
            {
                if (string.IsNullOrEmpty(mKTabBackup.Backupuuid)) return current;
                NewTabsBackupItem import = GetNewTabsBackupItem(key, mKTabBackup.Backupuuid);
                // GetNewTabsBackupItem returns null when a detail table is empty or references do
                // not match, and that case counts as zero rows sent.
                if (import != null && import.KwdTabRelations.Count > 0)
                {
                    foreach (var item in import.KwdTabRelations)
                        setDetail(item);
                    current = current + import.KwdTabRelations.Count;
                }
            }
            else
            {
                List<long> lstkIds = new List<long>();
                TabsBackupItem TempBackupItem = null;
                NewTabsBackupItem TempNewBackupItem = null;
                foreach (long item in mKTabBackup.SelKeywordIds)
                {
                    lstkIds.Add(item);
                    // A batch is flushed once it grows past pagesize, so each full batch holds
                    // pagesize + 1 ids, e.g. 5001 with the default. The list is then replaced by a
                    // new one, so the list already passed on stays unchanged.
                    if (lstkIds.Count > pagesize)
                    {
                        TempBackupItem = BKTabBackup.GetTempBackupDetails(key,mKTabBackup, lstkIds);
                        TempNewBackupItem = KeywordTabsBackupHelper.ConvertToNewTabsBackupItem(TempBackupItem);
                        foreach (var _item in TempNewBackupItem.KwdTabRelations)
                            setDetail(_item);
                        current = current + TempNewBackupItem.KwdTabRelations.Count;
                        lstkIds = new List<long>();
                    }
                }
                // Sends the remaining ids. This is the only batch when fewer than pagesize + 1 ids
                // are selected, and an empty selection sends nothing.
                if (lstkIds.Count > 0)
                {
                    TempBackupItem = BKTabBackup.GetTempBackupDetails(key, mKTabBackup, lstkIds);
                    TempNewBackupItem = KeywordTabsBackupHelper.ConvertToNewTabsBackupItem(TempBackupItem);
                    foreach (var _item in TempNewBackupItem.KwdTabRelations)
                        setDetail(_item);
                    current = current + TempNewBackupItem.KwdTabRelations.Count;
                }
            }
            return current;
        }

        /// <summary>
        /// 更新备份信息到本地
        /// </summary>
        /// <param name="cbParameter"></param>
        public static bool UpdateDataBase(DBKey dbKey, CheckBackupParameter<MKTabBackupDetail> cbParameter)
        {
            try
            {
                // Items is filled by GenerateItemsFromCsv from the downloaded CSVs. Anything other
                // than a TabsBackupItem, including null, returns false before the transaction
                // starts.
                TabsBackupItem TabBackupItem = cbParameter.Items as TabsBackupItem;
                if (TabBackupItem == null) return false;
                // The header upsert and the detail replacement share one transaction. Any
                // exception rolls all of it back, so the local tables do not keep a half-replaced
                // backup.
                ManagerConnection.BeginTransaction(dbKey);
                List<MKTabBackup> lmkwBackup = BKTabBackupBase.GetList(dbKey, new List<SqlWhere>()
                            {
                          new SqlWhere()
                          {
                              ColumnName = EKTabBackup.Backupuuid.ToString(),
                              Value = cbParameter.FSoftDataItem.fid,
                              Search = SearchSign.Equal
                          }
                            });
                // The header row is matched on the cloud file id fid. An existing row is marked
                // Backuped and both of its times are set to the cloud time cdd; otherwise a new
                // row is inserted with dc as its name.
                if (lmkwBackup.Count > 0)
                {
                    MKTabBackup b = lmkwBackup[0];
                    //更新
                    b.BackupStatus = EBackupStatus.Backuped;
                    b.CreateTime = b.UpdateTime = cbParameter.FSoftDataItem.cdd;
                    BKTabBackupBase.Update(dbKey, b, new List<SqlWhere>()
                    {
                        new SqlWhere()
                        {
                            ColumnName = EKTabBackup.Backupuuid.ToString(),
                            Search = SearchSign.Equal,
                            Value = b.Backupuuid
                        }
                    });
                }
                else
                {
                    //插入
                    MKTabBackup mKTabBackup = new MKTabBackup()
                    {
                        Backupuuid = cbParameter.FSoftDataItem.fid,
                        BackupName = cbParameter.FSoftDataItem.dc,
                        Pinyin = cbParameter.FSoftDataItem.dc.GetFirst(),
                        BackupStatus = EBackupStatus.Backuped,
                        CreateTime = cbParameter.FSoftDataItem.cdd,
                        UpdateTime = cbParameter.FSoftDataItem.cdd
                    };
                    BKTabBackupBase.Insert(dbKey, mKTabBackup);
                }
                List<SqlWhere> wheres = new List<SqlWhere>()
                {
                    new SqlWhere()
                    {
                        ColumnName = EKTabRuleBackupDetail.Backupuuid.ToString(),
                        Value = cbParameter.Backupuuid,
                        Search = SearchSign.Equal
                    }
                };
                // Existing details for cbParameter.Backupuuid are deleted before the new ones are
                // inserted, so downloading the same backup again replaces its rows instead of
                // duplicating them. All three deletes use the rule table's Backupuuid column name.
                BKTabBackupDetailBase.Delete(dbKey, wheres);
                BKTabRelationBackupDetailBase.Delete(dbKey, wheres);
                BKTabRuleBackupDetailBase.Delete(dbKey, wheres);
                BKTabBackupDetailBase.Insert(dbKey, TabBackupItem.Tabs);
                BKTabRelationBackupDetailBase.Insert(dbKey, TabBackupItem.TabRelations);
                BKTabRuleBackupDetailBase.Insert(dbKey, TabBackupItem.RulesBackupDetails);
                ManagerConnection.CommitTransaction(dbKey);
                return true;
            }
            catch (Exception ex)
            {
                ManagerConnection.RollBackTransaction(dbKey);
                BidQH360ClientLog.Client.Print.Error("更新备份信息到本地失败 " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 更新 cbParameter 里面的云端 item，前提是 FSoftDataItem 有固件ID 并且是解压存在文件的
        /// </summary>
        /// <param name="cBParameter"></param>
        public static void GenerateItemsFromCsv(CheckBackupParameter<MKTabBackupDetail> cBParameter)
        {
            //识别不到文件，无法解压
            if (cBParameter.TempDir == string.Empty) return;

            // The item returned may be null when the CSVs cannot be read or do not match up, and
            // UpdateDataBase answers a null Items with false.
            cBParameter.Items = KeywordTabsBackupHelper.GetRulsBackupDetails(cBParameter.TempDir, cBParameter.Backupuuid);
        }

        /// <summary>
        /// 获取csv文件方案对象
        /// </summary>
        public static TabsBackupItem GetRulsBackupDetails(string tmpDir, string backupuuid)
        {

            // Two single-file names are accepted, and "_rules_.csv" is preferred when both exist.
            // A "_rules_.csv" with a "_tabs_.csv" beside it belongs to the three-file layout
            // below, which is also read when neither exists.
            string mrule_m = Path.Combine(tmpDir, backupuuid + "_rules_.csv");
            // Second accepted name for the single-file layout.
            string mrule_mm = Path.Combine(tmpDir, $"{backupuuid}_KeywordTabRules_Temp.csv");
            bool ishaveM;
            // The assignment sits in the left operand of ||, so it always runs. ishaveM is true
            // only for a _rules_.csv with no _tabs_.csv beside it; when it is false but the
            // _Temp.csv exists, that file is read instead.
            bool FlieIsCsv = (ishaveM = System.IO.File.Exists(mrule_m) && !System.IO.File.Exists(Path.Combine(tmpDir, $"{backupuuid}_tabs_.csv"))) || System.IO.File.Exists(mrule_mm);
            if (FlieIsCsv)
            {
                // Single-file rows hold only KeywordID and TabModelJson. ConvertToTabsBackupItem
                // rebuilds them into the three detail tables, with ids starting at 1 and every row
                // stamped with the given backupuuid.
                return KeywordTabsBackupHelper.ConvertToTabsBackupItem(
                    new NewTabsBackupItem(SetMainManager.GetListFromCsv<NewTabsBackupType>((ishaveM ? mrule_m : mrule_mm),
                                          KeywordTabsBackupHelper.ConvertToNewTabsBType, true))
                    , backupuuid);
            }
            else
            {
                // Three-file layout: rules, tabs and tab relations are read separately and keep
                // the ids they were written with. The Tabs value of each rule must therefore match
                // a TabRelationID in the relations file.
                string mrule = Path.Combine(tmpDir, $"{backupuuid}_rules_.csv");
                string mtab = Path.Combine(tmpDir, $"{backupuuid}_tabs_.csv");
                string mrel = Path.Combine(tmpDir, $"{backupuuid}_tabrelations_.csv");
                TabsBackupItem txt = new TabsBackupItem()
                {
                    RulesBackupDetails = SetMainManager.GetListFromCsv<MKTabRuleBackupDetail>(mrule, KeywordTabsBackupHelper.ConvertToRulesBackupDetail, false),
                    Tabs = SetMainManager.GetListFromCsv<MKTabBackupDetail>(mtab, KeywordTabsBackupHelper.ConvertToMTabs, false),
                    TabRelations = SetMainManager.GetListFromCsv<MKTabRelationBackupDetail>(mrel, KeywordTabsBackupHelper.ConvertToMTabRels, false)
                };
                return txt;
            }
        }

        //0,1,2,3
        public static MKTabRuleBackupDetail ConvertToRulesBackupDetail(Dictionary<string, string> csvDic)
        {
            try
            {
                // Columns are looked up by enum member names. A missing column or a non-numeric id
                // throws inside the try, and after logging the row becomes null.
                return new MKTabRuleBackupDetail()
                {
                    Backupuuid = csvDic[EKTabRuleBackupDetail.Backupuuid.ToString()],
                    KeywordID = Convert.ToInt64(csvDic[EKTabRuleBackupDetail.KeywordID.ToString()]),
                    Keyword = csvDic[EKTabRuleBackupDetail.Keyword.ToString()],
                    Tabs = Convert.ToInt64(csvDic[EKTabRuleBackupDetail.Tabs.ToString()])
                };
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("关键词页签备份明细解析失败 " + ex.Message);
                return null;
            }
        }

        public static MKTabBackupDetail ConvertToMTabs(Dictionary<string, string> csvDic)
        {
            try
            {
                // IDType is stored as the integer value of TabType and is cast back directly.
                return new MKTabBackupDetail()
                {
                    Backupuuid = csvDic[EKTabBackupDetail.Backupuuid.ToString()],
                    TabID = Convert.ToInt64(csvDic[ETabs.TabID.ToString()]),
                    TabName = csvDic[ETabs.TabName.ToString()],
                    IDType = (TabType)Convert.ToInt32(csvDic[ETabs.IDType.ToString()]),
                    TabColor = csvDic[ETabs.TabColor.ToString()]
                };
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("关键词页签备份页签明细解析失败 " + ex.Message);
                return null;
            }
        }

        public static MKTabRelationBackupDetail ConvertToMTabRels(Dictionary<string, string> csvDic)
        {
            try
            {
                // The uuid column is read under EKTabBackupDetail's Backupuuid name, and the two
                // ids under ETabRelation names.
                return new MKTabRelationBackupDetail()
                {
                    Backupuuid = csvDic[EKTabBackupDetail.Backupuuid.ToString()],
                    TabRelationID = Convert.ToInt64(csvDic[ETabRelation.TabRelationID.ToString()]),
                    TabID = Convert.ToInt64(csvDic[ETabRelation.TabID.ToString()])
                };
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("关键词页签备份页签关系明细解析失败 " + ex.Message);
                return null;
            }
        }

        public static NewTabsBackupType ConvertToNewTabsBType(Dictionary<string, string> csvDic)
        {
            try
            {
                // Reads exactly the two populated columns written by GetNewTabsBackupData and
                // passes the JSON string to the MKTabBackupModelIVar constructor.
                return new NewTabsBackupType(
                    Convert.ToInt64(csvDic["KeywordID"]),
                    new MKTabBackupModelIVar(csvDic["TabModelJson"]));
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("关键词页签备份解析信息失败 " + ex.Message);
                return null;
            }
        }

        public static PriceRatioType GetPriceRatioType(string name)
        {
            // Maps the two labels for decreasing and increasing the premium. Any other text,
            // including null, gives None.
            switch (name)
            {
                case "降低溢价":
                    return PriceRatioType.Decrease;
                case "增加溢价":
                    return PriceRatioType.Increase;
                default:
                    return PriceRatioType.None;
            }
        }

        /// <summary>
        /// 获取一个 CheckBckParameter
        /// </summary>
        public static CheckBackupParameter<MKTabBackupDetail> GenerateCheckBackupParameter(DBKey dbkey, MKTabBackup MKTabBackup)
        {
            // Bundles the backup's identity, its update time and the cloud type with three
            // callbacks from this class: CSV reading, the local database update and the upload.
            // UseProduct is switched off for this backup type.
            var CBParameter = new CheckBackupParameter<MKTabBackupDetail>();
            CBParameter.DbKey = dbkey;
            CBParameter.BackupObj = MKTabBackup;
            CBParameter.Backupuuid = MKTabBackup.Backupuuid;
            CBParameter.BackupName = MKTabBackup.BackupName;
            CBParameter.UpdateTime = MKTabBackup.UpdateTime;
            CBParameter.YunType = YunType;

            CBParameter.GenerateItemsFromCsv = GenerateItemsFromCsv;
            CBParameter.UpdateDataBase = UpdateDataBase;
            CBParameter.PutSoftData = PutSoftData;
            CBParameter.UseProduct = false;
            return CBParameter;
        }

        /// <summary>
        /// 找出备份文件不一样的数据和本地已备份文件变动的数据
        /// </summary>
        /// <param name="lKTabsBackups">备份文件数据</param>
        /// <param name="lcKTabsBackups">本地数据</param>
        public static List<MKTabBackup> CompareBackupList(List<MKTabBackup> lKTabsBackups, List<MKTabBackup> lcKTabsBackups)
        {
            // Builds the operation list for SyncData. Cloud entries with no local row become Down;
            // local rows missing from the cloud become Delete if Backuped, else None; local rows
            // also in the cloud become Update, and the local object is the one added. Example:
            // cloud {A,B} with local {B, C Backuped} gives A Down, C Delete, B Update. Matching
            // uses a linear Find by Backupuuid.
            List<MKTabBackup> diffList = new List<MKTabBackup>();
            foreach (var item in lKTabsBackups)
            {
                var lItem = lcKTabsBackups.Find(backup => backup.Backupuuid == item.Backupuuid);
                if (lItem == null)
                {
                    item.EOpera = AccountManager.Enum.EBackupOpera.Down;
                    diffList.Add(item);
                    continue;
                }
            }
            foreach (var item in lcKTabsBackups)
            {
                var lcItem = lKTabsBackups.Find(backup => backup.Backupuuid == item.Backupuuid);
                if (lcItem == null)
                {
                    if (item.BackupStatus == EBackupStatus.Backuped) item.EOpera = AccountManager.Enum.EBackupOpera.Delete;
                    else item.EOpera = AccountManager.Enum.EBackupOpera.None;

                    diffList.Add(item);
                }
                else
                {
                    item.EOpera = AccountManager.Enum.EBackupOpera.Update;
                    diffList.Add(item);
                }
            }
            return diffList;
        }

        /// <summary>
        /// 把本地数据和备份文件数据进行对比 并更新本地数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="ioruordleft">False 表示删除 true表示已下载</param>
        /// <param name="loadLeftComplete"></param>
        public static void SyncData(DBKey dbKey, Action<MKTabBackup, bool?> ioruordleft, Action loadLeftComplete = null)
        {

            // Reports the download click, then does all database and network work on a thread-pool
            // thread. UI callbacks are sent back to the main form through InvokeHelper, and any
            // exception ends the whole run after logging.
            Pro.BidQH360.Common.TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.KwdTabBiddingBackupDownload, 4005000L, "页签方案备份_下载");
            ThreadPool.QueueUserWorkItem(obj =>
            {
                try
                {
                    var lcKTabsBackups = BKTabBackupBase.GetList(dbKey);

                    List<FileSoftData_ItemRsp> items;
                    // If the cloud list cannot be fetched, nothing is changed locally, so a failed
                    // request never causes local backups to be treated as deleted.
                    if (!SetMainManager.GetAllFSoftDataItem(YunType, out items)) return;
                    List<MKTabBackup> lKTabsBackups = new List<MKTabBackup>();
                    foreach (FileSoftData_ItemRsp item in items)
                    {
                        MKTabBackup mKTabBackup = new MKTabBackup()
                        {
                            Backupuuid = item.fid,
                            BackupName = item.dc,
                            CreateTime = item.cdd,
                            UpdateTime = item.cdd
                        };
                        lKTabsBackups.Add(mKTabBackup);
                    }
                    List<MKTabBackup> diffList = CompareBackupList(lKTabsBackups, lcKTabsBackups);

                    List<CheckBackupParameter<MKTabBackupDetail>> cbParameters = new List<CheckBackupParameter<MKTabBackupDetail>>();
                    foreach (var item in diffList)
                    {
                        // A backup gone from the cloud is deleted locally, and it is removed from
                        // the list through ioruordleft(item, false) only when that delete
                        // succeeds.
                        if (item.EOpera == AccountManager.Enum.EBackupOpera.Delete)
                        {
                            bool ret = BKTabBackup.DeleteTabRulesBackup(dbKey, item.Backupuuid);
                            if (ret)
                            {
                                InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                                {
                                    ioruordleft(item, false);
                                });
                            }
                            continue;
                        }
                        // A new cloud backup is shown in the list first (true). Its UpdateTime is
                        // then set to DateTime.MinValue, so the parameter built next carries the
                        // minimum time instead of the cloud time.
                        if (item.EOpera == AccountManager.Enum.EBackupOpera.Down)
                        {
                            InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                            {
                                ioruordleft(item, true);
                            });
                            item.UpdateTime = DateTime.MinValue;
                        }
                        // A local-only, not yet backed-up entry that is already tracked in
                        // BackupStatusDic is left alone and marked Backuping. Untracked ones still
                        // go through CheckBackup.
                        if (item.EOpera == AccountManager.Enum.EBackupOpera.None && BackupStatusDic.ContainsKey(item.Backupuuid))
                        { item.BackupStatus = EBackupStatus.Backuping; continue; }
                        var cbParameter = GenerateCheckBackupParameter(dbKey, item);
                        cbParameter = SetMainManager.CheckBackup(cbParameter);
                        cbParameters.Add(cbParameter);
                        // Result mapping: true gives Downloading, null gives Backuped and false
                        // gives Backuping.
                        item.BackupStatus = cbParameter.Result == true
                            ? EBackupStatus.Downloading
                            : !cbParameter.Result.HasValue ? EBackupStatus.Backuped : EBackupStatus.Backuping;
                    }
                    foreach (var item in cbParameters)
                    {
                        // Second pass: a null Result only brings the local name in line with the
                        // cloud description. Otherwise UpdateData is called, the entry is marked
                        // Backuped, and the list is refreshed with ioruordleft(item, null)
                        // followed by loadLeftComplete.
                        if (item.BackupObj == null) continue;
                        if (!item.Result.HasValue)
                        {
                            //更新本地名称
                            UpdateBackupName(dbKey, item.FSoftDataItem.fid, item.FSoftDataItem.dc);
                            continue;
                        }
                        MKTabBackup mKTabBackup = item.BackupObj as MKTabBackup;
                        if (mKTabBackup == null) return;
                        SetMainManager.UpdateData(item);

                        {
                            mKTabBackup.BackupStatus = EBackupStatus.Backuped;
                            InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                            {
                                ioruordleft(mKTabBackup, null);
                                loadLeftComplete?.Invoke();
                            });
                        }
                    }
                }
                catch (Exception ex)
                {
                    BidQH360ClientLog.Client.Print.Error("关键词页签同步数据失败" + ex.Message);
                }
            });
        }


        /// <summary>
        /// 更新本地
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="uuid"></param>
        /// <param name="name"></param>
        /// <param name="lDateTime"></param>
        public static void UpdateLocTime(DBKey dbKey, string uuid, string name, DateTime lDateTime)
        {
            // Same header upsert as in UpdateDataBase, but it begins no transaction of its own. An
            // existing row gets Backuped and the given time as both create and update time; a
            // missing row is inserted with the name and its Pinyin. PutSoftData calls it with the
            // server's creation time after an upload.
            try
            {
                //更新本地
                List<MKTabBackup> lmkwBackup = BKTabBackupBase.GetList(dbKey, new List<SqlWhere>()
                {
                    new SqlWhere()
                    {
                        ColumnName = EKTabBackup.Backupuuid.ToString(),
                        Value = uuid,
                        Search = SearchSign.Equal
                    }
                });
                if (lmkwBackup.Count > 0)
                {
                    MKTabBackup b = lmkwBackup[0];
                    //更新
                    b.BackupStatus = EBackupStatus.Backuped;
                    b.CreateTime = b.UpdateTime = lDateTime;
                    BKTabBackupBase.Update(dbKey, b, new List<SqlWhere>()
                    {
                        new SqlWhere()
                        {
                            ColumnName = EKTabBackup.Backupuuid.ToString(),
                            Search = SearchSign.Equal,
                            Value = uuid
                        }
                    });
                }
                else
                {
                    //插入
                    MKTabBackup mKTabBackup = new MKTabBackup()
                    {
                        Backupuuid = uuid,
                        BackupName = name,
                        Pinyin = name.GetFirst(),
                        BackupStatus = EBackupStatus.Backuped,
                        CreateTime = lDateTime,
                        UpdateTime = lDateTime
                    };
                    BKTabBackupBase.Insert(dbKey, mKTabBackup);
                }
            }
            catch (Exception ex)
            {
                ManagerConnection.RollBackTransaction(dbKey);
                BidQH360ClientLog.Client.Print.Error("关键词页签备份更新本地同步时片失败" + ex.Message);
            }
        }

        /// <summary>
        /// Renames the local header row to the cloud name and recalculates its Pinyin. If there is
        /// no row or the name is unchanged, nothing is written. Exceptions are not caught here; in
        /// SyncData they reach its handler.
        /// </summary>
        public static void UpdateBackupName(DBKey dbKey, string uuid, string name)
        {
            //更新本地
            List<MKTabBackup> lmkwBackup = BKTabBackupBase.GetList(dbKey, new List<SqlWhere>()
                {
                    new SqlWhere()
                    {
                        ColumnName = EKTabBackup.Backupuuid.ToString(),
                        Value =uuid,
                        Search = SearchSign.Equal
                    }
                });
            if (lmkwBackup.Count > 0)
            {
                MKTabBackup b = lmkwBackup[0];
                if (b.BackupName == name) return;
                b.BackupName = name;
                b.Pinyin = b.BackupName.GetFirst();
                BKTabBackupBase.Update(dbKey, b, new List<SqlWhere>()
                    {
                        new SqlWhere()
                        {
                            ColumnName = EKTabBackup.Backupuuid.ToString(),
                            Search = SearchSign.Equal,
                            Value = uuid
                        }
                    });
            }
        }

        /// <summary>
        /// 保存备份到云端
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="backupObj">需要是 MKTabBackup 类型</param>
        public static bool PutSoftData(DBKey dbkey, object backupObj)
        {
            // IsSuccess and msg are read in the finally block, which logs the outcome and cleans
            // up however the try is left, early returns included.
            bool IsSuccess = false;
            string msg = string.Empty;
            List<string> FilePath = new List<string>();
            MKTabBackup MKTabBackup = backupObj as MKTabBackup;
            // A non-MKTabBackup argument returns here, before the try, so no log line or cleanup
            // happens for it.
            if (MKTabBackup == null) return false;

            try
            {
                string tmp = ManagerFile.CurrentUserTempPath;
                //获取本地文件
                string path = string.Empty;

                // FileIsCreated reports the zip task for this uuid. With null the zip is built
                // here. With false it is polled every 500 ms until it changes, and the path is
                // then taken from GetCreateFileResult.
                var status = SetMainManager.FileIsCreated(MKTabBackup.Backupuuid);
                if (status == null)
                {
                    //添加
                    SetMainManager.AddCreateFileTask(MKTabBackup.Backupuuid);
                    path = Path.Combine(tmp, $"{MKTabBackup.Backupuuid}_{YunType.ToString()}_{DateTime.Now.ToString("yyMMddHHmmss")}.zip");
                    var CsvFiles = KeywordTabsBackupHelper.GenerateCsv(dbkey, MKTabBackup);
                    if (!(CsvFiles.Count > 0)) return false;
                    Pro.Common.MyCompression.MakeZipFile(CsvFiles.ToArray(), path, 6, string.Empty, MKTabBackup.Backupuuid);

                    SetMainManager.SetCreateFileResultInfo(MKTabBackup.Backupuuid, path, CreateFileStatus.CreateFile);
                    // The CSV paths and the zip path are kept in FilePath so that the finally
                    // block deletes them once the upload has finished.
                    FilePath.AddRange(CsvFiles);
                    FilePath.Add(path);
                }
                else
                {
                    // Waits with no timeout. Only the stored zip path is added for deletion in
                    // this branch.
                    while (status == false)
                    {
                        System.Threading.Thread.Sleep(500);
                        status = SetMainManager.FileIsCreated(MKTabBackup.Backupuuid);
                    }
                    //获取状态
                    GenAndCheckFileResult result;
                    if (!SetMainManager.GetCreateFileResult(MKTabBackup.Backupuuid, out result))
                        return false;

                    path = result.FilePath;
                    FilePath.Add(path);
                }

                if (!File.Exists(path)) return false;

                string BackupName = MKTabBackup.BackupName;
                
                // The upload response's body is the cloud file record. Without a body the method
                // fails, whatever status came back.
                var IsSuccessResult = SetMainManager.PutSoftData(dbkey, YunType, MKTabBackup.Backupuuid, BackupName, path, out msg);
                var FSoftData = IsSuccessResult.body;
                if (FSoftData == null) return false;

                // The local row takes the server's creation time cd, converted by
                // GetShortDateTime. It is written for any response with a body, before the status
                // is checked.
                DateTime ino = SetMainManager.GetShortDateTime(FSoftData.cd);
                UpdateLocTime(dbkey, MKTabBackup.Backupuuid, MKTabBackup.BackupName, ino);

                IsSuccess = IsSuccessResult.status == ResutStatus.Success;
                return IsSuccess;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("上传文件失败", ex);
                return false;
            }
            finally
            {
                // Runs on success, failure and exception alike: it shows the outcome together with
                // msg, drops the file task for this uuid and deletes the generated files.
                if (IsSuccess) OperatorLog.SetDisplayLog($"“{MKTabBackup.BackupName}”上传成功");
                else
                    OperatorLog.SetDisplayLog($"“{MKTabBackup.BackupName}”上传失败，{msg}");

                SetMainManager.RemoveCreateFileTask(MKTabBackup.Backupuuid, out var result);
                SetMainManager.DeleteFiles(FilePath);
            }
        }

        /// <summary>
        /// 生成并检测备份文件
        /// </summary>
        /// <param name="backupObjs">需要是 List&lt;MKTabBackup&gt; 类型</param>
        public static GenAndCheckFileResult GenAndCheckFile(DBKey dbkey, object backupObjs)
        {
            // Prepares zip files for several backups ahead of upload and reports their sizes
            // against the cloud capacity. Each backup's task is opened with CreateStart; its CSV
            // is zipped, the zip path is recorded with CreateFile status and the CSV is deleted,
            // so only the zip stays registered under the uuid.
            GenAndCheckFileResult result = new GenAndCheckFileResult() { IsSuccess = false };
            List<MKTabBackup> Backups = backupObjs as List<MKTabBackup>;
            if (Backups == null) return result;
            try
            {
                string tmp = ManagerFile.CurrentUserTempPath;
                //获取本地文件
                string path = string.Empty;

                List<long> BackupSize = new List<long>();

                foreach (var item in Backups)
                {
                    // The timestamp in the name keeps repeated exports of one uuid apart, down to
                    // the second.
                    path = Path.Combine(tmp, $"{item.Backupuuid}_{YunType.ToString()}_{DateTime.Now.ToString("yyMMddHHmmss")}.zip");

                    if (!SetMainManager.SetCreateFileResultInfo(item.Backupuuid, path, CreateFileStatus.CreateStart)) return result;
                    List<string> datacsv = new List<string>();
                    datacsv = KeywordTabsBackupHelper.GenerateCsv(dbkey, item);
                    // An empty CSV list means GenerateCsv failed, so this backup's task is removed
                    // before the call fails.
                    if (!(datacsv.Count > 0)) { SetMainManager.RemoveCreateFileTask(item.Backupuuid, out _); return result; }
                    Pro.Common.MyCompression.MakeZipFile(datacsv.ToArray(), path, 6, string.Empty, item.Backupuuid);
                    if (File.Exists(path))
                    {
                        FileInfo fileInfo = new FileInfo(path);
                        BackupSize.Add(fileInfo.Length);
                    }
                    else
                    {
                        SetMainManager.RemoveCreateFileTask(item.Backupuuid, out _);
                        return result;
                    }
                    if (!SetMainManager.SetCreateFileResultInfo(item.Backupuuid, path, CreateFileStatus.CreateFile)) return result;
                    SetMainManager.DeleteFiles(datacsv);
                }
                // ByteConvertToMB converts the file sizes, the remaining capacity and the total
                // capacity, so the caller compares them in the same unit.
                result.IsSuccess = true;
                result.ResCapacity = SetMainManager.ByteConvertToMB(SetMainManager.GetResidualCapacity());
                result.SumCapacity = SetMainManager.ByteConvertToMB(AppGlobal.CloudBackupCapacity);
                result.FileSize = SetMainManager.ByteConvertToMB(BackupSize);
                return result;
            }
            catch (Exception e)
            {
                BidQH360ClientLog.Client.Print.Error("生成文件失败", e);
                // On exception every task in the input list is removed, including tasks whose zip
                // was already finished.
                foreach (var item in Backups)
                {
                    SetMainManager.RemoveCreateFileTask(item.Backupuuid, out var result1);
                }
                return result;
            }
        }

        #region 下载选择逻辑

        /// <summary>
        /// 选中全部
        /// </summary>
        internal static void RefreshSelectionState()
        {
            try
            {
                // Selects every row index in BindingDataIndex. Returns at once while
                // DisplaySelectAllCheckBox is setting the checkbox, so that change does not
                // re-enter selection.
                if (selectAllSuppressed) return;

                // Read before the selection is rebuilt. The checkbox ends up checked when binding
                // has finished, and indeterminate (null) otherwise.
                bool connectIfSelect = BKTabRuleBackupDetail.BindingComplate;//绑定完成
                //操作存在遮罩 不会出现错误数据
                BKTabRuleBackupDetail.SelectIndexDic.Clear();
                // TryAdd keeps one entry per index; only the keys of SelectIndexDic are read in
                // this class.
                List<long> UUIDs = BKTabRuleBackupDetail.BindingDataIndex.GetAll();
                if (UUIDs != null && UUIDs.Count > 0)
                {
                    foreach (long idx in UUIDs)
                        BKTabRuleBackupDetail.SelectIndexDic.TryAdd(idx, 0);
                }
                // The bound rows are refreshed for mKey after the selection set has been rebuilt.
                BKTabRuleBackupDetail.BindingDataUpdate(mKey);
                if (connectIfSelect)
                    DisplaySelectAllCheckBox(true);
                else
                    DisplaySelectAllCheckBox(null);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }


        /// <summary>
        /// 点击选中某一行
        /// </summary>
        internal static void SelectSingleIndex(long id)
        {
            try
            {
                // Clicking a row replaces the whole selection with that single id. Unlike the
                // other selection methods, this one refreshes neither rows nor the checkbox.
                if (selectAllSuppressed) return;
                BKTabRuleBackupDetail.SelectIndexDic.Clear();
                BKTabRuleBackupDetail.SelectIndexDic.TryAdd(id, 0);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 取消选中
        /// </summary> 
        internal static void ClearSelectionIndex()
        {
            try
            {
                if (selectAllSuppressed) return;

                // When the selection is already empty, nothing is refreshed or rebound.
                if (BKTabRuleBackupDetail.SelectIndexDic.Count != 0)
                {
                    BKTabRuleBackupDetail.SelectIndexDic.Clear();
                    BKTabRuleBackupDetail.BindingDataUpdate(mKey);
                    DisplaySelectAllCheckBox(false);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 更新全选状态
        /// </summary>
        /// <param name="value"></param>
        private static void DisplaySelectAllCheckBox(bool? value)
        {
            InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, () =>
            {
                try
                {
                    // The flag is raised only around the assignment, so any selection method
                    // reached while IsChecked changes returns early. The work runs through
                    // InvokeOnCheck on the main form.
                    selectAllSuppressed = true;
                    TabBackupDetail.SelectAllCheck.IsChecked = value;
                    selectAllSuppressed = false;
                }
                catch (Exception EX)
                {
                    BidQH360ClientLog.Controls.Print.Error(EX);
                }
            });
        }
        #endregion

        #region 把数据放到中间列表

        /// <summary>
        /// 清楚所有显示数据
        /// </summary>
        internal static void ResetGridState()
        {
            try
            {
                // Clears the grid and resets the total, the selected count and the checkbox. The
                // counts are passed as text because DisplayCenterNumber and SetSelectedCount parse
                // them.
                TabBackupDetail.CustomeGridList.BindingDataClear();
                DisplayCenterNumber("0");
                SetSelectedCount("0");
                DisplaySelectAllCheckBox(false);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 复制一行数据
        /// </summary>
        internal static void CopyRuleItem(object target, object source)
        {
            try
            {
                MKTabRuleBackupDetailItem targetItem = target as MKTabRuleBackupDetailItem;
                MKTabRuleBackupDetailItem sourceItem = source as MKTabRuleBackupDetailItem;
                // Both arguments are cast to MKTabRuleBackupDetailItem, and the target takes the
                // source's values through Copy.
                targetItem.Copy(sourceItem);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 获取指定的数据（id）列表
        /// </summary>
        /// <param name="position"></param>
        internal static List<long> GetBindingIndexPage(int position, int size)
        {
            try
            {
                List<long> ids = new List<long>();

                if (BKTabRuleBackupDetail.BindingDataIndex != null && BKTabRuleBackupDetail.BindingDataIndex.GetCount() > size)
                {
                    ids = BKTabRuleBackupDetail.BindingDataIndex[position, size];
                    return ids;
                }
                return ids;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return new List<long>();
            }
        }

        /// <summary>
        /// 获取指定的数据（model）列表
        /// </summary>
        /// <param name="position"></param>
        internal static ObservableCollection<object> LoadBindingPage(int position, int size)
        {
            // Page loading is handed entirely to BKTabRuleBackupDetail.LoadDataByPost, with no
            // error handling in this method.
            return BKTabRuleBackupDetail.LoadDataByPost(position, size);
        }

        /// <summary>
        /// 检查全选状态
        /// </summary>
        internal static void UpdateSelectAllState()
        {
            try
            {
                // Example: 3 of 10 rows selected gives indeterminate (null), 10 of 10 gives
                // checked, and an empty list or empty selection gives unchecked. The selected
                // count is shown before the checkbox is set.
                int sel = BKTabRuleBackupDetail.SelectIndexDic.Count;
                int cou = BKTabRuleBackupDetail.BindingDataIndex.GetCount();
                SetSelectedCount(sel.ToString());
                if (cou == 0 || sel == 0)
                {
                    DisplaySelectAllCheckBox(false);
                }
                else if (sel == cou)
                {
                    DisplaySelectAllCheckBox(true);
                }
                else
                {
                    DisplaySelectAllCheckBox(null);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        #endregion

        #region  设置右侧的图片
        /// <summary>
        /// 设置右侧的图片
        /// </summary>
        /// <param name="item"></param>
        /// <param name="checked"></param>
        internal static void SetItemSelected(object item, bool @checked)
        {
            try
            {
                // IsSelected on the row item carries the selected state for the right-hand image.
                MKTabRuleBackupDetailItem mKwdBackup = item as MKTabRuleBackupDetailItem;
                mKwdBackup.IsSelected = @checked;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        #endregion

        #region 对数据进行排序
        internal static void ApplySortOrder(string SortMemberPath, ListSortDirection? direction)
        {
            try
            {
                // A missing column or direction restores the default SourceLoadSorts. Otherwise a
                // single SqlSort on the column path replaces any earlier sort, with ascending as
                // the fallback order.
                if (string.IsNullOrEmpty(SortMemberPath) || direction == null)
                {
                    sqlSorts = BKTabRuleBackupDetail.SourceLoadSorts;
                }
                else
                {
                    SqlSort sqlsort = new SqlSort()
                    {
                        ColumnName = SortMemberPath
                    };
                    switch (direction)
                    {
                        case ListSortDirection.Ascending:
                            sqlsort.Order = Order.Ascending;
                            break;
                        case ListSortDirection.Descending:
                            sqlsort.Order = Order.Descending;
                            break;
                        default:
                            sqlsort.Order = Order.Ascending;
                            break;
                    }
                    sqlSorts = new List<SqlSort>() { sqlsort };
                }
                // The new sort only takes effect through TaskResult, which compares sqlSorts with
                // lastSql. When mKey is null this queues a clear request instead.
                ToDisplayCenter(mKey);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        #endregion


        #region 右侧选中 左侧更新
        internal static void RefreshGridCounts()
        {
            try
            {
                // Sets the grid's row count, the total and the selected count from the current
                // index and selection, then raises GridSelectCountChanged.
                TabBackupDetail.CustomeGridList.UpdateBindingData(BKTabRuleBackupDetail.BindingDataIndex.GetCount());
                DisplayCenterNumber(BKTabRuleBackupDetail.BindingDataIndex.GetCount().ToString());
                SetSelectedCount(BKTabRuleBackupDetail.SelectIndexDic.Count.ToString());
                TabBackupDetail.CustomeGridList.GridSelectCountChanged?.Invoke();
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
                // Like RefreshGridCounts, but it only adjusts the scroll range and the total,
                // leaving the selected count as it is.
                TabBackupDetail.CustomeGridList.UpdateBindingScroll(BKTabRuleBackupDetail.BindingDataIndex.GetCount());
                DisplayCenterNumber(BKTabRuleBackupDetail.BindingDataIndex.GetCount().ToString());
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        internal static void DisplayCenterNumber(string value)
        {
            try
            {
                // The count arrives as text and is parsed to int inside the main-form invoke.
                InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, () =>
                {
                    TabBackupDetail.RecordCount.Total = int.Parse(value);
                });
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        internal static void SetSelectedCount(string value)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, () =>
                {
                    TabBackupDetail.RecordCount.Number = int.Parse(value);
                });
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        #endregion

        #region 把数据放到中间列表
        public static void ToDisplayCenter(DBKey akey)
        {
            try
            {
                // Nothing is queued without a current backup uuid or a bound view. A null key
                // queues a one-element null array, which TaskResult treats as a request to clear;
                // otherwise the key and the uuid go into the task.
                if (string.IsNullOrEmpty(CurrentBackupUuid)) return;
                if (TabBackupDetail != null)
                {
                    if (akey == null)
                    {
                        LIFOTaskItem item1 = new LIFOTaskItem(new object[] { null });
                        LIFOTaskManager.AddTask(item1);
                    }
                    else
                    {
                        LIFOTaskItem item1 = new LIFOTaskItem(new object[] { akey, CurrentBackupUuid });
                        LIFOTaskManager.AddTask(item1);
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
                if (TabBackupDetail != null)
                {
                    // Queues the same clear request as a null key does in ToDisplayCenter, but
                    // without needing a current uuid.
                    LIFOTaskItem item1 = new LIFOTaskItem(new object[] { null });
                    LIFOTaskManager.AddTask(item1);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        private static void ClearShowData()
        {
            try
            {
                // Resetting mKey means the next TaskResult compares its key against null.
                mKey = null;
                BKTabRuleBackupDetail.BindingDataClear();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }


        private static void TaskResult(LIFOTaskItem item1)
        {
            try
            {
                // Callback of the task queue; it chooses between a full re-query of the index and
                // a refresh of bound rows. A null task or parameter, a null key or an empty key
                // string clears the display, and a cancelled task does nothing.
                if (item1 == null || (object[])item1.TaskParam == null)
                {
                    ClearShowData();
                    return;
                }
                if (item1.TaskCancel) return;
                DBKey dbKey = ((object[])item1.TaskParam)[0] as DBKey;
                string backupuuid = ((object[])item1.TaskParam).Length > 1 ? ((object[])item1.TaskParam)[1] as string : null;

                if (dbKey == null || string.IsNullOrEmpty(dbKey.Key))
                {
                    ClearShowData();
                    return;
                }
                bool IsreBunding = false;

                // The current filter comes from the view, and when the view returns null the
                // previous filter list is kept. lastFiltrateFileList is seeded with it on the
                // first run.
                List<SqlWhere> list = TabBackupDetail?.GetSqlWhere();
                if (list != null)
                    FiltrateFileList = list;
                if (lastFiltrateFileList == null)
                    lastFiltrateFileList = FiltrateFileList;
                // Checks run in the order key, sort, filter, group and stop at the first
                // difference. Only that snapshot (mKey, lastSql, lastFiltrateFileList or
                // lastsqlGroup) is updated, and the query below always uses the stored snapshots.
                if (!IsreBunding)
                {
                    //文件判断
                    if (DataGridDisplayHelper.CompareDBKey(dbKey, mKey))
                    {
                        IsreBunding = false;
                    }
                    else
                    {
                        IsreBunding = true;
                    }

                    if (IsreBunding)
                    {
                        if (dbKey == null || string.IsNullOrEmpty(dbKey.Key))
                            mKey = null;
                        else
                            mKey = dbKey.Copy();
                    }
                }
                if (!IsreBunding)
                {
                    if (DataGridDisplayHelper.CompareSqlSort(lastSql, sqlSorts))
                    {
                        IsreBunding = false;
                    }
                    else
                    {
                        IsreBunding = true;
                    }
                    if (IsreBunding)
                    {
                        lastSql = sqlSorts;
                    }
                }
                if (!IsreBunding)
                {
                    if (DataGridDisplayHelper.CompareSqlWhere(lastFiltrateFileList, FiltrateFileList))
                    {
                        IsreBunding = false;
                    }
                    else
                    {
                        IsreBunding = true;
                    }
                    if (IsreBunding)
                    {
                        lastFiltrateFileList = FiltrateFileList;
                    }
                }
                if (!IsreBunding)
                {
                    // GetQuerySqlGroup returns a new empty group on each call, and lastsqlGroup
                    // also starts as an empty group.
                    SqlGroup sq = GetQuerySqlGroup();
                    if (DataGridDisplayHelper.CompareSqlGroup(lastsqlGroup, sq))
                    {
                        IsreBunding = false;
                    }
                    else
                    {
                        IsreBunding = true;
                    }
                    if (IsreBunding)
                    {
                        lastsqlGroup = sq;
                    }
                }
                // A change re-runs the index query asynchronously with the backup uuid and the
                // stored snapshots. With no change, only the bound rows are refreshed for the key.
                if (IsreBunding)
                    BKTabRuleBackupDetail.AsyncGetBindingDataIndex(dbKey, backupuuid, lastFiltrateFileList, lastSql, lastsqlGroup);
                else
                    BKTabRuleBackupDetail.BindingDataUpdate(dbKey);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }
        #endregion

        #region 搜索

        /// <summary>
        /// 查询条件
        /// </summary>
        private static List<SqlWhere> LoadSearchList(string searhTxt)
        {
            // Builds a single AND-connected equality condition on the rule table's Backupuuid
            // column, matched against the given text.
            List<SqlWhere> sqlWheres = new List<SqlWhere>();

            // 查询条件
            sqlWheres.Add(new SqlWhere()
            {
                ColumnName = EKTabRuleBackupDetail.Backupuuid.ToString(),
                Connection = ConnectionSign.AND,
                Search = SearchSign.Equal,
                Value = searhTxt
            });

            return sqlWheres;
        }

        private static SqlGroup GetQuerySqlGroup()
        {
            return new SqlGroup();
        }

        #endregion
    }
}
