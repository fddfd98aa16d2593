/*
 * Backs up and restores keyword-to-tab assignments between the local database and cloud file
 * storage, and drives the grid that shows one backup's detail rows. On export, GenRuleByPage reads
 * rows for a stored backup or for selected keywords, GenerateCsv writes them to a tab-separated
 * file, and PutSoftData or GenAndCheckFile zips it. On import, GetRulsBackupDetails parses CSV
 * files into a TabsBackupItem and UpdateDataBase replaces the stored rows in one transaction.
 * SyncData compares the cloud and local lists on a worker thread and picks a per-backup operation.
 * The grid methods share static selection, sort and filter state and queue redraws through
 * DisplayAction.
 */
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.MyEnums;
using Jwsem.MainSDK.V2.MyModels.File;
using Pro.BidShenma.AccountManager;
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.AccountManager.Enum;
using Pro.BidShenma.BidManager.Enum;
using Pro.Model.Enum;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.BidKeyword.Editor;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Common;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using Pro.Common;
using Pro.Common.Tools;
using Pro.Bidding;
using Pro.Bidding.SQLite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;
using ManagerConnection = Pro.Bidding.SQLite.ManagerConnection;
using LIFOTaskQueueManager = Pro.BidQH360.Common.LIFOTaskQueueManager;
using LIFOTaskItem = Pro.BidQH360.Common.LIFOTaskItem;
using SortType = Pro.BidShenma.Common.SortType;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// Stateless conversion methods sit beside static fields that every caller shares, so all
    /// callers use one TabBackupDetail, one CurrentBackupUuid and one set of sort and filter
    /// baselines.
    /// </summary>
    public static class KeywordTabsBackupHelper
    {
        /// <summary>
        /// Detail view whose grid, record counters and select-all checkbox the UI methods below
        /// write to; ToDisplayCenter and ToClearDisplayCenter queue nothing while it is null.
        /// </summary>
        public static KeywordTabsBackupDetail TabBackupDetail { get; set; }
        /// <summary>
        /// Backup shown in the grid; ToDisplayCenter returns early while it is null or empty, and
        /// otherwise copies it into each queued task.
        /// </summary>
        public static string CurrentBackupUuid { get; set; } = null;
        /// <summary>
        /// Keyed by backup uuid. SyncData only checks whether a key is present: an Upload candidate
        /// whose uuid is present is marked Download and gets no CheckBackup call.
        /// </summary>
        public static Dictionary<string, EBackupStatus> BackupStatusDic = new Dictionary<string, EBackupStatus>();
        /// <summary>
        /// Cloud file category used when listing, uploading and checking backups, and written into
        /// each zip file name.
        /// </summary>
        public static EFileYunType YunType = EFileYunType.RuleTabWord;
        public static Action<List<MKTabBackup>> LoadLeftData = null;

        /// <summary>
        /// Writes one tab-separated file named after the backup uuid with a _tabrule.csv suffix in
        /// the user temp folder, and returns its path in a one-item list. Input that is not an
        /// MKTabBackup, or any exception, yields an empty list, which PutSoftData and
        /// GenAndCheckFile treat as failure.
        /// </summary>
        public static List<string> GenerateCsv(DBKey dbkey, object backupObj)
        {
            try
            {
                MKTabBackup mKTabBackup = backupObj as MKTabBackup;
                if (mKTabBackup == null) return new List<string>();
                string tempPath = ManagerFile.CurrentUserTempPath;
                List<string> filePaths = new List<string>();

                string rulePath = Path.Combine(tempPath, $"{mKTabBackup.Backupuuid}_tabrule.csv");
                filePaths.Add(rulePath);
                // Encoding.Unicode writes UTF-16 little-endian with a byte-order mark, and append
                // is false, so an earlier file with the same name is overwritten.
                using (StreamWriter writer = new StreamWriter(rulePath, false, System.Text.Encoding.Unicode))
                {
                    writer.WriteLine(CsvTitle());

                    // Rows are written as each page is converted, rather than after all pages have
                    // been read.
                    GenRuleByPage(dbkey, mKTabBackup, (data) =>
                    {
                        writer.WriteLine(GetLineString(data));
                    });

                    writer.Flush();
                }
                return filePaths;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("GenerateCsv：", ex);
                return new List<string>();
            }
        }

        /// <summary>
        /// Loads the three stored tables of one backup and joins them into keyword rows. Returns
        /// null when any of the three lists is null or empty, when a reference cannot be resolved,
        /// or on an exception, so a backup with tabs but no keyword rules yields null rather than
        /// an empty item.
        /// </summary>
        public static NewTabsBackupItem GetNewTabsBackupItem(DBKey dbkey, string backupuuid)
        {
            try
            {
                List<MKTabRuleBackupDetail> MKTabRuleBackupDetails = BKTabRuleBackupDetail.GetTabRuleDetailByBackupuuid(dbkey, backupuuid);
                List<MKTabBackupDetail> MKTabBackupDetails = BKTabBackupDetail.GetTabDetailByBackupuuid(dbkey, backupuuid);
                List<MKTabRelationBackupDetail> MKTabRelationBackupDetails = BKTabRelationBackupDetail.GetTabRelDetailByBackupuuid(dbkey, backupuuid);
                if (!(MKTabRuleBackupDetails != null && MKTabRuleBackupDetails.Count > 0 && MKTabBackupDetails != null && MKTabBackupDetails.Count > 0 && MKTabRelationBackupDetails != null && MKTabRelationBackupDetails.Count > 0)) return null;
                return ConvertToNewTabsBackupItem(new TabsBackupItem()
                {
                    RulesBackupDetails = MKTabRuleBackupDetails,
                    Tabs = MKTabBackupDetails,
                    TabRelations = MKTabRelationBackupDetails
                });
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("GetNewTabsBackupItem：", ex);
                return null;
            }
        }

        /// <summary>
        /// Rebuilds per-keyword tab lists from the three-table form. Relation rows are grouped by
        /// TabRelationID into ordered tab lists, then each rule row takes the list its Tabs value
        /// names. Example: relations (1, tab 5), (1, tab 7), (2, tab 7) and rules kw 10 to 1 and kw
        /// 11 to 2 give kw 10 tabs [5, 7] and kw 11 tabs [7].
        /// </summary>
        public static NewTabsBackupItem ConvertToNewTabsBackupItem(TabsBackupItem backupItem)
        {
            try
            {
                // When TabIDs repeat, the first detail row is kept, as built by
                // GetDicTabDetailByBackupuuid.
                Dictionary<long, MKTabBackupDetail> tabDetailDic = GetDicTabDetailByBackupuuid(backupItem.Tabs);
                Dictionary<long, MKTabBackupModelIVar> tempDic = new Dictionary<long, MKTabBackupModelIVar>();
                foreach (var item in backupItem.TabRelations)
                {
                    // A relation row naming a TabID absent from the tab table aborts the whole
                    // conversion with null, rather than dropping that one tab.
                    if (tempDic.ContainsKey(item.TabRelationID))
                    {
                        if (tabDetailDic.ContainsKey(item.TabID)) tempDic[item.TabRelationID].Tabs.Add(tabDetailDic[item.TabID].ConvertToMKTab());
                        else return null;
                    }
                    else
                    {
                        if (tabDetailDic.ContainsKey(item.TabID)) tempDic[item.TabRelationID] = new MKTabBackupModelIVar(new List<MKTabBackupModel>() { tabDetailDic[item.TabID].ConvertToMKTab() });
                        else return null;
                    }
                }

                NewTabsBackupItem newTabsBackupItem = new NewTabsBackupItem();
                // Rule rows keep their input order. A rule whose Tabs value matches no relation
                // group also makes the whole result null.
                foreach (var item in backupItem.RulesBackupDetails)
                {
                    if (tempDic.ContainsKey(item.Tabs))
                        newTabsBackupItem.KwdTabRelations.Add(new NewTabsBackupType(item.KeywordID, tempDic[item.Tabs]));
                    else return null;
                }
                return newTabsBackupItem;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("ConvertToNewTabsBackupItem：", ex);
                return null;
            }
        }

        /// <summary>
        /// Reverses ConvertToNewTabsBackupItem: it splits keyword rows into a tab table, a relation
        /// table and a rule table, numbering tabs and relations from 1 in the order first seen.
        /// Example: kw 10 with tabs [red, blue], kw 11 with [blue] and kw 12 with the same JSON as
        /// kw 10 give red=1 and blue=2, relation 1 shared by kw 10 and 12, and relation 2 for kw
        /// 11.
        /// </summary>
        public static TabsBackupItem ConvertToTabsBackupItem(NewTabsBackupItem backupItem, string backupuuid)
        {
            try
            {
                List<MKTabRuleBackupDetail> rulesBackupDetails = new List<MKTabRuleBackupDetail>();
                List<MKTabBackupDetail> backupDetails = new List<MKTabBackupDetail>();
                List<MKTabRelationBackupDetail> backupRelationDetails = new List<MKTabRelationBackupDetail>();
                Dictionary<string, TabRelationsAnalyModel> analyModelDic = new Dictionary<string, TabRelationsAnalyModel>();

                // Tabs are deduplicated by TabColor alone, so two tabs that share a colour but
                // differ in name become one tab row carrying the first name seen.
                Dictionary<string, MKTabBackupDetail> _detailDic = new Dictionary<string, MKTabBackupDetail>();

                long relationid = 1;
                long tabid = 1;
                foreach (var item in backupItem.KwdTabRelations)
                {
                    List<MKTabBackupDetail> templist = new List<MKTabBackupDetail>();
                    foreach (var tabitem in item.MKTabBackupModelIVar.Tabs)
                    {
                        if (!_detailDic.ContainsKey(tabitem.TabColor))
                        {
                            _detailDic.Add(tabitem.TabColor, new MKTabBackupDetail()
                            {
                                Backupuuid = backupuuid,
                                TabColor = tabitem.TabColor,
                                TabName = tabitem.TabName,
                                TabID = tabid
                            });
                            tabid++;
                        }

                        templist.Add(_detailDic[tabitem.TabColor]);
                    }
                    // Relations are deduplicated by the exact TabModelJson text, so keywords with
                    // identical tab lists share one relation id, while two JSON strings that
                    // differ only in formatting get separate relations.
                    if (!analyModelDic.ContainsKey(item.MKTabBackupModelIVar.TabModelJson))
                    {
                        // TabRelationsAnalyModel receives the ordered tab list, and the relation
                        // rows gathered after the loop come from it.
                        analyModelDic.Add(item.MKTabBackupModelIVar.TabModelJson, new TabRelationsAnalyModel(relationid, backupuuid, templist));
                        relationid++;
                    }
                    // Every keyword gets exactly one rule row, pointing at the relation id of its
                    // tab list.
                    rulesBackupDetails.Add(new MKTabRuleBackupDetail()
                    {
                        Backupuuid = backupuuid,
                        KeywordID = item.KeywordID,
                        Tabs = analyModelDic[item.MKTabBackupModelIVar.TabModelJson].RelationId
                    });
                }

                // Output rows follow dictionary enumeration order; the ids assigned above, not the
                // row order, carry the links between the three tables.
                foreach (var item in analyModelDic)
                    backupRelationDetails.AddRange(item.Value.TabRelations);

                foreach (var item in _detailDic)
                    backupDetails.Add(item.Value);

                return new TabsBackupItem()
                {
                    TabRelations = backupRelationDetails,
                    RulesBackupDetails = rulesBackupDetails,
                    Tabs = backupDetails
                };
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("ConvertToTabsBackupItem：", ex);
                return null;
            }
        }

        /// <summary>
        /// Indexes tab rows by TabID for lookups during conversion. A null list gives an empty
        /// dictionary, and later rows with a TabID already seen are ignored.
        /// </summary>
        public static Dictionary<long, MKTabBackupDetail> GetDicTabDetailByBackupuuid(List<MKTabBackupDetail> details)
        {
            if (details == null) return new Dictionary<long, MKTabBackupDetail>();
            Dictionary<long, MKTabBackupDetail> MKTabKeywordBackupDataBaseItemDic = new Dictionary<long, MKTabBackupDetail>();
            foreach (var item in details)
                if (!MKTabKeywordBackupDataBaseItemDic.ContainsKey(item.TabID))
                    MKTabKeywordBackupDataBaseItemDic[item.TabID] = item;
            return MKTabKeywordBackupDataBaseItemDic;
        }

        /// <summary>
        /// Header of the single-file layout: four placeholder columns, then keyword_id and tabs,
        /// all tab-separated. ConvertToNewTabsBType reads the last two by these exact names, so
        /// renaming either one stops files written here from being read back.
        /// </summary>
        private static string CsvTitle()
        {
            StringBuilder title = new StringBuilder(80);
            title.Append("column_1");
            title.Append("\t");
            title.Append("column_2");
            title.Append("\t");
            title.Append("column_3");
            title.Append("\t");
            title.Append("column_4");
            title.Append("\t");
            title.Append("keyword_id");
            title.Append("\t");
            title.Append("tabs");
            return title.ToString();
        }

        /// <summary>
        /// The four leading tabs leave the placeholder columns empty. Fields are tab-separated, as
        /// SetMainManager.GetListFromCsv splits them, so the tab JSON's own commas stay in its field.
        /// </summary>
        private static string GetLineString(NewTabsBackupType row)
        {
            StringBuilder builder = new StringBuilder(10);
            builder.Append("\t");
            builder.Append("\t");
            builder.Append("\t");
            builder.Append("\t");
            builder.Append(row.KeywordID);
            builder.Append("\t");
            builder.Append(row.MKTabBackupModelIVar.TabModelJson);
            return builder.ToString();
        }

        /// <summary>
        /// Streams keyword rows for one backup to setDetail and returns how many were sent. With no
        /// SelKeywordIds it reads the stored backup named by Backupuuid; otherwise it fetches rows
        /// for those keywords in pages through BKTabBackup.GetTempBackupDetails. A null callback
        /// returns 0 before any read.
        /// </summary>
        public static int GenRuleByPage(DBKey key, MKTabBackup mKTabBackup, Action<NewTabsBackupType> setDetail, int pagesize = 5000)
        {
            int wNum = 0;
            if (setDetail == null) return wNum;
            if (mKTabBackup.SelKeywordIds == null)
            {
                // With no selected keywords and no uuid there is nothing to read, so 0 is
                // returned.
                if (string.IsNullOrEmpty(mKTabBackup.Backupuuid)) return wNum;//用户备份
                // GetNewTabsBackupItem returns null on missing or inconsistent data, and that case
                // is reported as 0 rows rather than as an error.
                NewTabsBackupItem newTabsBackupItem = GetNewTabsBackupItem(key, mKTabBackup.Backupuuid);
                if (newTabsBackupItem != null && newTabsBackupItem.KwdTabRelations.Count > 0)
                {
                    foreach (var item in newTabsBackupItem.KwdTabRelations)
                        setDetail(item);
                    wNum += newTabsBackupItem.KwdTabRelations.Count;
                }
                return wNum;
            }

            List<long> ids = new List<long>();
            TabsBackupItem tabsBackupDetails = null;
            NewTabsBackupItem newTabsBackupDetails = null;
            foreach (var item in mKTabBackup.SelKeywordIds)
            {
                ids.Add(item);
                // A page is fetched once the list holds more than pagesize ids, so with the
                // default 5000 each full page sends 5001 ids; a new list then starts the next
                // page.
                if (ids.Count > pagesize)
                {
                    tabsBackupDetails = BKTabBackup.GetTempBackupDetails(key, mKTabBackup, ids);
                    newTabsBackupDetails = ConvertToNewTabsBackupItem(tabsBackupDetails);
                    foreach (var rel in newTabsBackupDetails.KwdTabRelations)
                        setDetail(rel);
                    wNum += newTabsBackupDetails.KwdTabRelations.Count;
                    ids = new List<long>();
                }
            }
            // Sends the last partial page. For example, with 11001 selected ids and the default
            // page size, two full pages of 5001 go first and the final 999 go here.
            if (ids.Count > 0)
            {
                tabsBackupDetails = BKTabBackup.GetTempBackupDetails(key, mKTabBackup, ids);
                newTabsBackupDetails = ConvertToNewTabsBackupItem(tabsBackupDetails);
                foreach (var rel in newTabsBackupDetails.KwdTabRelations)
                    setDetail(rel);
                wNum += newTabsBackupDetails.KwdTabRelations.Count;
            }
            return wNum;
        }

        /// <summary>
        /// Writes a downloaded backup into the local database inside one transaction: the header
        /// row is updated or inserted, then the three detail tables are cleared and refilled.
        /// Returns false when Items is not a TabsBackupItem, or on any exception after rolling the
        /// transaction back.
        /// </summary>
        public static bool UpdateDataBase(DBKey dbKey, CheckBackupParameter<MKTabBackupDetail> cbParameter)
        {
            try
            {
                TabsBackupItem items = cbParameter.Items as TabsBackupItem;
                if (items == null) return false;
                ManagerConnection.BeginTransaction(dbKey);
                //更新主表
                List<MKTabBackup> tempmKTabBackups = BKTabBackupBase.GetList(dbKey, new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.EKTabBackup.Backupuuid.ToString(), Value = cbParameter.FSoftDataItem.fid, Search = SearchSign.Equal } });
                // The header is looked up by the cloud file id. An existing row gets status
                // CanSync and both times set to the cloud creation time, and keeps its current
                // name.
                if (tempmKTabBackups.Count > 0)
                {
                    MKTabBackup mKTabBackup = tempmKTabBackups[0];
                    mKTabBackup.BackupStatus = EBackupStatus.CanSync;
                    mKTabBackup.CreateTime = mKTabBackup.UpdateTime = cbParameter.FSoftDataItem.cdd;
                    BKTabBackupBase.Update(dbKey, mKTabBackup, new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.EKTabBackup.Backupuuid.ToString(), Search = SearchSign.Equal, Value = mKTabBackup.Backupuuid } });
                }
                else
                {
                    // A new header takes its name from the cloud description and its Pinyin from
                    // GetFirst on that name.
                    MKTabBackup mKTabBackup = new MKTabBackup()
                    {
                        Backupuuid = cbParameter.FSoftDataItem.fid,
                        BackupName = cbParameter.FSoftDataItem.dc,
                        Pinyin = cbParameter.FSoftDataItem.dc.GetFirst(),
                        BackupStatus = EBackupStatus.CanSync,
                        CreateTime = cbParameter.FSoftDataItem.cdd,
                        UpdateTime = cbParameter.FSoftDataItem.cdd
                    };
                    BKTabBackupBase.Insert(dbKey, mKTabBackup);
                }

                //更新子表
                List<SqlWhere> where = new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.EKTabBackupDetail.Backupuuid.ToString(), Value = cbParameter.Backupuuid, Search = SearchSign.Equal } };
                // Deletion comes before insertion, so a repeated download replaces the detail rows
                // instead of adding a second copy. This filter uses cbParameter.Backupuuid, while
                // the header lookup used the cloud file id.
                BKTabBackupDetailBase.Delete(dbKey, where);
                BKTabRelationBackupDetailBase.Delete(dbKey, where);
                BKTabRuleBackupDetailBase.Delete(dbKey, where);

                BKTabBackupDetailBase.Insert(dbKey, items.Tabs);
                BKTabRelationBackupDetailBase.Insert(dbKey, items.TabRelations);
                BKTabRuleBackupDetailBase.Insert(dbKey, items.RulesBackupDetails);

                // The commit comes only after all six child-table operations; an exception in any
                // of them reaches the catch, which rolls back the header change as well.
                ManagerConnection.CommitTransaction(dbKey);
                return true;
            }
            catch (Exception ex)
            {
                ManagerConnection.RollBackTransaction(dbKey);
                BidShenmaClientLog.Client.Print.Error("GenerateItemsFromCsv：" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Callback placed in the CheckBackup parameters: it parses the files extracted to TempDir
        /// and stores the result in Items, where UpdateDataBase reads it. An empty TempDir leaves
        /// Items unchanged.
        /// </summary>
        public static void GenerateItemsFromCsv(CheckBackupParameter<MKTabBackupDetail> cBParameter)
        {
            if (cBParameter.TempDir == string.Empty) return;
            cBParameter.Items = GetRulsBackupDetails(cBParameter.TempDir, cBParameter.Backupuuid);
        }

        /// <summary>
        /// Two CSV layouts are accepted. The single-file layout (_tabrule.csv, or _tabrule_sol.csv
        /// as a fallback) holds keyword_id and tab JSON, and is converted into the three tables.
        /// When neither file exists, three separate table files are read. The rule file in that
        /// branch has the same name as the first file, so a _tabrule.csv with a _tabdetail.csv
        /// beside it is read as that layout.
        /// </summary>
        public static TabsBackupItem GetRulsBackupDetails(string tmpDir, string backupuuid)
        {
            // Path of the single-file layout written by GenerateCsv.
            string listpath = Path.Combine(tmpDir, backupuuid + "_tabrule.csv");
            string listpathModel = Path.Combine(tmpDir, backupuuid + "_tabrule_sol.csv");

            // A _tabdetail.csv beside it marks the three-file layout, even when _tabrule.csv is
            // also present.
            bool isExist = File.Exists(listpath) && !File.Exists(Path.Combine(tmpDir, backupuuid + "_tabdetail.csv"));
            // Single-file rows become the three-table form through ConvertToTabsBackupItem, which
            // assigns fresh tab and relation ids under the requested uuid.
            if (isExist || File.Exists(listpathModel))
                return ConvertToTabsBackupItem(new NewTabsBackupItem(SetMainManager.GetListFromCsv<NewTabsBackupType>(isExist ? listpath : listpathModel, ConvertToNewTabsBType, true)), backupuuid);
            else
            {
                string rulepath = Path.Combine(tmpDir, backupuuid + "_tabrule.csv");
                string tabpath = Path.Combine(tmpDir, backupuuid + "_tabdetail.csv");
                string relationpath = Path.Combine(tmpDir, backupuuid + "_tabrelation.csv");

                TabsBackupItem tabsBackupItem = new TabsBackupItem();

                // Each of the three files is parsed with its own row converter, keyed by
                // column-name enums; the converters return null for a row with a missing column or
                // an unparsable number.
                tabsBackupItem.RulesBackupDetails = SetMainManager.GetListFromCsv<MKTabRuleBackupDetail>(rulepath, ConvertToRulesBackupDetail, false);
                tabsBackupItem.Tabs = SetMainManager.GetListFromCsv<MKTabBackupDetail>(tabpath, ConvertToMTabs, false);
                tabsBackupItem.TabRelations = SetMainManager.GetListFromCsv<MKTabRelationBackupDetail>(relationpath, ConvertToMTabRels, false);

                return tabsBackupItem;
            }
        }
        #region CSV itemDic -> ClassItem

        /// <summary>
        /// Builds a rule row from one parsed CSV line keyed by column name. A missing column throws
        /// KeyNotFoundException and a non-numeric id throws from Convert.ToInt64; both are logged
        /// and give null.
        /// </summary>
        public static MKTabRuleBackupDetail ConvertToRulesBackupDetail(Dictionary<string, string> csvDic)
        {
            try
            {
                MKTabRuleBackupDetail mKTabRuleBackupDetail = new MKTabRuleBackupDetail();
                mKTabRuleBackupDetail.Backupuuid = csvDic[ColumnName.EKTabRuleBackupDetail.Backupuuid.ToString()];
                mKTabRuleBackupDetail.KeywordID = Convert.ToInt64(csvDic[ColumnName.EKTabRuleBackupDetail.KeywordID.ToString()]);
                mKTabRuleBackupDetail.Keyword = csvDic[ColumnName.EKTabRuleBackupDetail.Keyword.ToString()];
                mKTabRuleBackupDetail.Tabs = Convert.ToInt64(csvDic[ColumnName.EKTabRuleBackupDetail.Tabs.ToString()]);
                return mKTabRuleBackupDetail;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("RulesBackupDetail：" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Builds a tab row. IDType is read as an integer and cast directly to the TabType enum,
        /// and TabColor is read under the ETabs column name rather than the EKTabBackupDetail one.
        /// </summary>
        public static MKTabBackupDetail ConvertToMTabs(Dictionary<string, string> csvDic)
        {
            try
            {
                MKTabBackupDetail mKTabRuleBackupDetail = new MKTabBackupDetail();
                mKTabRuleBackupDetail.Backupuuid = csvDic[ColumnName.EKTabBackupDetail.Backupuuid.ToString()];
                mKTabRuleBackupDetail.TabID = Convert.ToInt64(csvDic[ColumnName.EKTabBackupDetail.TabID.ToString()]);
                mKTabRuleBackupDetail.TabName = csvDic[ColumnName.EKTabBackupDetail.TabName.ToString()];
                mKTabRuleBackupDetail.IDType = (Pro.Model.Enum.ShenmaEnum.TabType)Convert.ToInt32(csvDic[ColumnName.EKTabBackupDetail.IDType.ToString()]);
                mKTabRuleBackupDetail.TabColor = csvDic[ColumnName.ETabs.TabColor.ToString()];
                return mKTabRuleBackupDetail;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("RulesBackupDetail：" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Builds a relation row. The uuid column name comes from EKTabBackupDetail and the id
        /// columns from ETabRelation, so both enums must produce the names used in the file header.
        /// </summary>
        public static MKTabRelationBackupDetail ConvertToMTabRels(Dictionary<string, string> csvDic)
        {
            try
            {
                MKTabRelationBackupDetail mKTabRuleBackupDetail = new MKTabRelationBackupDetail();
                mKTabRuleBackupDetail.Backupuuid = csvDic[ColumnName.EKTabBackupDetail.Backupuuid.ToString()];
                mKTabRuleBackupDetail.TabRelationID = Convert.ToInt64(csvDic[ColumnName.ETabRelation.TabRelationID.ToString()]);
                mKTabRuleBackupDetail.TabID = Convert.ToInt64(csvDic[ColumnName.ETabRelation.TabID.ToString()]);
                return mKTabRuleBackupDetail;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("MTabRelation：" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Reads one line of the single-file layout: keyword_id as a 64-bit number and the raw tabs
        /// JSON handed to MKTabBackupModelIVar. Any failure is logged and yields null.
        /// </summary>
        public static NewTabsBackupType ConvertToNewTabsBType(Dictionary<string, string> csvDic)
        {
            try
            {
                return new NewTabsBackupType(Convert.ToInt64(csvDic["keyword_id"]), new MKTabBackupModelIVar(csvDic["tabs"]));
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("RulesBackupDetail：" + ex.Message);
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Packages one backup together with this helper's callbacks for
        /// SetMainManager.CheckBackup, which SyncData calls once per backup. The delegates connect
        /// the export path (PutSoftData) and the import path (GenerateItemsFromCsv, then
        /// UpdateDataBase) to the shared backup checker.
        /// </summary>
        public static CheckBackupParameter<MKTabBackupDetail> GenerateCheckBackupParameter(DBKey dbkey, MKTabBackup MKTabBackup)
        {
            CheckBackupParameter<MKTabBackupDetail> cBParameter = new CheckBackupParameter<MKTabBackupDetail>();
            cBParameter.DbKey = dbkey;//传入当前库数据连接
            cBParameter.BackupObj = MKTabBackup;//传入另存为数据对象用于加载其它需要的数据赋值。
            cBParameter.Backupuuid = MKTabBackup.Backupuuid;//uuid
            cBParameter.BackupName = MKTabBackup.BackupName;
            cBParameter.UpdateTime = MKTabBackup.UpdateTime;//备份时间
            cBParameter.YunType = YunType;//业务类型
            cBParameter.GenerateItemsFromCsv = GenerateItemsFromCsv;//解析CVS文件
            cBParameter.UpdateDataBase = UpdateDataBase;//获取到CVS文件后，要更新的数据
            cBParameter.PutSoftData = PutSoftData;//导出到CVS文件
            cBParameter.Useproduct = false;
            return cBParameter;
        }

        /// <summary>
        /// Merges the cloud list (the first argument, as SyncData passes it) with the local list by
        /// Backupuuid, and marks each entry with the operation to perform. Example: cloud {A, B}
        /// and local {B, C with CanSync, D with another status} give A Download, B Keep, C
        /// DataBaseDelete and D Upload.
        /// </summary>
        public static List<MKTabBackup> CompareBackupList(List<MKTabBackup> lKTabsBackups, List<MKTabBackup> lcKTabsBackups)
        {
            List<MKTabBackup> AllTabBackupList = new List<MKTabBackup>();
            foreach (var lItem in lKTabsBackups)
            {
                // Find scans linearly, so each pass costs the product of the two list sizes.
                MKTabBackup cData = lcKTabsBackups.Find((MKTabBackup backup) => { return backup.Backupuuid == lItem.Backupuuid; });
                if (cData == null)
                {
                    lItem.EOpera = EBackupOpera.Download;
                    AllTabBackupList.Add(lItem);
                }
            }
            foreach (var lcItem in lcKTabsBackups)
            {
                MKTabBackup lData = lKTabsBackups.Find((MKTabBackup backup) => { return backup.Backupuuid == lcItem.Backupuuid; });
                if (lData == null)
                {
                    // A local backup absent from the cloud is marked for local deletion when its
                    // status is CanSync, and for upload otherwise.
                    if (lcItem.BackupStatus == EBackupStatus.CanSync) lcItem.EOpera = EBackupOpera.DataBaseDelete;
                    else lcItem.EOpera = EBackupOpera.Upload;
                    AllTabBackupList.Add(lcItem);
                }
                else
                {
                    // For a uuid present in both lists the local object is kept and the cloud one
                    // dropped, so the local status and times carry through.
                    lcItem.EOpera = EBackupOpera.Keep;
                    AllTabBackupList.Add(lcItem);
                }
            }
            return AllTabBackupList;
        }

        /// <summary>
        /// Reconciles local and cloud backups on a thread-pool thread and returns at once.
        /// ioruordleft runs on the main form's thread: with false after a local deletion, true when
        /// a cloud-only backup is added, and null after its data is downloaded. loadLeftComplete
        /// runs after each downloaded backup.
        /// </summary>
        public static void SyncData(DBKey dbKey, Action<MKTabBackup, bool?> ioruordleft, Action loadLeftComplete = null)
        {
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.更多_您的旗舰款, 4005000L, "BidrueSearchTheme", "");
            ThreadPool.QueueUserWorkItem(obj =>
            {
                try
                {
                    List<MKTabBackup> tabBackupsAtDataBase = BKTabBackupBase.GetList(dbKey);
                    List<FileSoftData_ItemRsp> yunTabBackup;
                    // If the cloud listing fails, the sync ends without changing anything.
                    if (!SetMainManager.GetAllFSoftDataItem(YunType, out yunTabBackup, false)) return;
                    List<MKTabBackup> tabBackupsAtYun = new List<MKTabBackup>();
                    // Cloud entries carry only the id, name and creation time; their status stays
                    // at its default.
                    foreach (var item in yunTabBackup)
                    {
                        MKTabBackup mKTabBackup = new MKTabBackup();
                        mKTabBackup.Backupuuid = item.fid;
                        mKTabBackup.BackupName = item.dc;
                        mKTabBackup.CreateTime = item.cdd;
                        mKTabBackup.UpdateTime = item.cdd;
                        tabBackupsAtYun.Add(mKTabBackup);
                    }
                    List<MKTabBackup> AllTabBackupList = CompareBackupList(tabBackupsAtYun, tabBackupsAtDataBase);

                    List<CheckBackupParameter<MKTabBackupDetail>> cBParameters = new List<CheckBackupParameter<MKTabBackupDetail>>();
                    foreach (var item in AllTabBackupList)
                    {
                        // A local deletion is reported to the UI only when DeleteTabRulesBackup
                        // succeeds; either way that backup gets no CheckBackup.
                        if (item.EOpera == EBackupOpera.DataBaseDelete)
                        {
                            if (BKTabBackup.DeleteTabRulesBackup(dbKey, item.Backupuuid))
                                InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                                {
                                    ioruordleft(item, false);
                                });
                            continue;
                        }
                        // Download entries are shown in the list first. Their UpdateTime is then
                        // reset to the default, so GenerateCheckBackupParameter passes that value
                        // instead of the cloud time.
                        if (item.EOpera == EBackupOpera.Download)
                        {
                            //本地列表中不存在的数据
                            InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                            {
                                ioruordleft(item, true);
                            });
                            item.UpdateTime = default(DateTime);
                        }
                        // Keep and Download entries, and Upload entries not in BackupStatusDic, go
                        // through CheckBackup. Its Result maps true to Downloading, null to
                        // CanSync and false to Download.
                        if (item.EOpera == EBackupOpera.Upload && BackupStatusDic.ContainsKey(item.Backupuuid)) item.BackupStatus = EBackupStatus.Download;
                        else
                        {
                            CheckBackupParameter<MKTabBackupDetail> cBParameter = GenerateCheckBackupParameter(dbKey, item);
                            cBParameter = SetMainManager.CheckBackup(cBParameter);
                            cBParameters.Add(cBParameter);
                            item.BackupStatus = cBParameter.Result == true ? EBackupStatus.Downloading : !cBParameter.Result.HasValue ? EBackupStatus.CanSync : EBackupStatus.Download;
                        }
                    }
                    // This second pass starts only after every CheckBackup call has finished, so
                    // no downloaded data is written until all statuses are set.
                    foreach (var cBParameter in cBParameters)
                    {
                        if (cBParameter.BackupObj == null)
                        {
                            //不做处理，用本地数据。
                        }
                        else if (cBParameter.Result == null)
                        {
                            KeywordTabsBackupHelper.UpdateBackupName(dbKey, cBParameter.FSoftDataItem.fid, cBParameter.FSoftDataItem.dc);
                            continue;
                        }
                        else
                        {
                            MKTabBackup item = cBParameter.BackupObj as MKTabBackup;
                            // A BackupObj that is not an MKTabBackup ends the whole remaining
                            // loop, not just this entry.
                            if (item == null) return;
                            SetMainManager.UpdateData(cBParameter);//更新数据
                            // The status becomes CanSync only after UpdateData returns, and the UI
                            // is told with a null flag.
                            item.BackupStatus = EBackupStatus.CanSync;
                            InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                            {
                                ioruordleft(item, null);
                                loadLeftComplete?.Invoke();
                            });
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are only logged; no callback reports the failure to the caller.
                    BidShenmaClientLog.Client.Print.Error("SyncData：" + ex.Message);
                }
            });
        }

        /// <summary>
        /// Upserts the header row of a backup with status CanSync and with CreateTime and
        /// UpdateTime both set to lDateTime; the detail tables are not touched. On an exception, a
        /// rollback is called on the connection and the error is logged.
        /// </summary>
        public static void UpdateLocTime(DBKey dbKey, string uuid, string name, DateTime lDateTime)
        {
            try
            {
                List<MKTabBackup> tempmKTabBackups = BKTabBackupBase.GetList(dbKey, new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.EKTabBackup.Backupuuid.ToString(), Value = uuid, Search = SearchSign.Equal } });
                if (tempmKTabBackups.Count > 0)
                {
                    MKTabBackup mKTabBackup = tempmKTabBackups[0];
                    mKTabBackup.BackupStatus = EBackupStatus.CanSync;
                    mKTabBackup.CreateTime = mKTabBackup.UpdateTime = lDateTime;
                    BKTabBackupBase.Update(dbKey, mKTabBackup, new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.EKTabBackup.Backupuuid.ToString(), Search = SearchSign.Equal, Value = uuid } });
                }
                else
                {
                    MKTabBackup mKTabBackup = new MKTabBackup()
                    {
                        Backupuuid = uuid,
                        BackupName = name,
                        Pinyin = name.GetFirst(),
                        BackupStatus = EBackupStatus.CanSync,
                        CreateTime = lDateTime,
                        UpdateTime = lDateTime
                    };
                    BKTabBackupBase.Insert(dbKey, mKTabBackup);
                }
            }
            catch (Exception ex)
            {
                ManagerConnection.RollBackTransaction(dbKey);
                BidShenmaClientLog.Client.Print.Error("UpdateLocTime" + ex.Message);
            }
        }

        /// <summary>
        /// Renames a local backup and recomputes its Pinyin. A missing uuid or an unchanged name
        /// leaves the database untouched, and exceptions are not caught here.
        /// </summary>
        public static void UpdateBackupName(DBKey dbKey, string uuid, string name)
        {
            List<MKTabBackup> tempmKTabBackups = BKTabBackupBase.GetList(dbKey, new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.EKTabBackup.Backupuuid.ToString(), Value = uuid, Search = SearchSign.Equal } });
            if (tempmKTabBackups.Count > 0)
            {
                MKTabBackup mKTabBackup = tempmKTabBackups[0];
                if (mKTabBackup.BackupName == name) return;
                mKTabBackup.BackupName = name;
                mKTabBackup.Pinyin = mKTabBackup.BackupName.GetFirst();
                BKTabBackupBase.Update(dbKey, mKTabBackup, new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.EKTabBackup.Backupuuid.ToString(), Search = SearchSign.Equal, Value = uuid } });
            }
        }

        /// <summary>
        /// Uploads one backup and returns true only when the cloud reports success. When
        /// SetMainManager.FileIsCreated gives null, the zip is built here; when it gives false, the
        /// call polls every 500 ms until the value changes; otherwise the finished file's path is
        /// read from GetCreateFileResult.
        /// </summary>
        public static bool PutSoftData(DBKey dbkey, object backupObj)
        {
            bool result = false;
            string errmsg = string.Empty;
            List<string> filePaths = new List<string>();//用于记录待删除文件列表。
            MKTabBackup mKTabBackup = backupObj as MKTabBackup;
            if (mKTabBackup == null) return false;
            try
            {
                string tempPath = ManagerFile.CurrentUserTempPath;
                string filePath = string.Empty;
                bool? fileIsCreated = SetMainManager.FileIsCreated(mKTabBackup.Backupuuid);
                if (fileIsCreated == null)
                {
                    // The build task is registered before any CSV is generated, and the finally
                    // block removes it on every path.
                    SetMainManager.AddCreateFileTask(mKTabBackup.Backupuuid);//设置文件上传中
                    // The time stamp down to ten-thousandths of a second keeps zip names distinct
                    // when the same backup is packed more than once.
                    filePath = Path.Combine(tempPath, $"{mKTabBackup.Backupuuid}_{YunType.ToString()}_{DateTime.Now.ToString("HHmmssffff")}.zip");
                    List<string> filepaths = GenerateCsv(dbkey, mKTabBackup);//生成cvs文件
                    if (filepaths.Count <= 0) return false;
                    MyCompression.MakeZipFile(filepaths.ToArray(), filePath, 6, string.Empty, mKTabBackup.Backupuuid);//创建文件
                    SetMainManager.SetCreateFileResultInfo(mKTabBackup.Backupuuid, filePath, CreateFileStatus.CreateEnd);//设置文件生成状态为成功
                    filePaths.AddRange(filepaths);
                    filePaths.Add(filePath);
                }
                else
                {
                    // The polling has no time limit and ends only when FileIsCreated stops
                    // returning false.
                    while (fileIsCreated == false)
                    {
                        Thread.Sleep(500);
                        fileIsCreated = SetMainManager.FileIsCreated(mKTabBackup.Backupuuid);
                    }
                    if (!SetMainManager.GetCreateFileResult(mKTabBackup.Backupuuid, out GenAndCheckFileResult resultFile)) return false;
                    filePath = resultFile.FilePath;
                    filePaths.Add(filePath);
                }

                // A missing zip ends the upload with false, and the finally block still deletes
                // the listed files.
                if (!File.Exists(filePath)) return false;
                string pFbackupname = mKTabBackup.BackupName;
                Result<YunFileDownUrlRsp> responseResult = SetMainManager.PutSoftData(dbkey, YunType, mKTabBackup.Backupuuid, pFbackupname, filePath, out errmsg);
                YunFileDownUrlRsp fileSoftData_ItemRsp = responseResult.body;
                // A null body and a non-success status both count as failure.
                if (fileSoftData_ItemRsp == null || responseResult.status != ResutStatus.成功) return false;
                DateTime lDateTime = SetMainManager.GetShortDateTime(fileSoftData_ItemRsp.cd);
                // The local time is set from the server's creation time so that later comparisons
                // match the cloud copy, and only after a successful response status.
                UpdateLocTime(dbkey, mKTabBackup.Backupuuid, mKTabBackup.BackupName, lDateTime);
                result = responseResult.status == ResutStatus.成功;
                return result;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("PutSoftData：", ex);
                return false;
            }
            finally
            {
                // Runs on every path, early returns included: it logs success or failure with
                // errmsg, removes the build task and deletes the listed files, including a zip
                // prebuilt by GenAndCheckFile.
                if (result) OperatorLog.SetDisplayLog("备份:" + mKTabBackup.BackupName + "，上传成功!");
                else OperatorLog.SetDisplayLog("备份:" + mKTabBackup.BackupName + "，上传失败，" + errmsg);
                SetMainManager.RemoveCreateFileTask(mKTabBackup.Backupuuid, out GenAndCheckFileResult fileResult);
                SetMainManager.DeleteFiles(filePaths);
            }
        }

        /// <summary>
        /// Pre-builds zips for several backups to report sizes and remaining cloud capacity. Each
        /// file is registered as Building and then as CreateEnd, so PutSoftData can reuse it later.
        /// The CSV files are deleted but the zips are kept. Any failure returns IsSuccess false.
        /// The exception path removes all registered tasks, and a failed build removes its own.
        /// </summary>
        public static GenAndCheckFileResult GenAndCheckFile(DBKey dbkey, object backupObjs)
        {
            GenAndCheckFileResult result = new GenAndCheckFileResult() { IsSuccess = false };
            List<MKTabBackup> mKTabBackups = backupObjs as List<MKTabBackup>;
            if (mKTabBackups == null) return result;
            try
            {
                string tempPath = ManagerFile.CurrentUserTempPath;
                //文件大小
                List<long> filelenght = new List<long>();
                foreach (var item in mKTabBackups)
                {
                    // Each zip name carries the current time, so the path registered as Building
                    // is the same one later marked CreateEnd for this backup.
                    string filePath = Path.Combine(tempPath, $"{item.Backupuuid}_{YunType.ToString()}_{DateTime.Now.ToString("HHmmssffff")}.zip");
                    if (!SetMainManager.SetCreateFileResultInfo(item.Backupuuid, filePath, CreateFileStatus.Building)) return result;
                    List<string> filepaths = new List<string>();
                    filepaths = GenerateCsv(dbkey, item);//生成cvs文件
                    if (filepaths.Count <= 0) { SetMainManager.RemoveCreateFileTask(item.Backupuuid, out _); return result; }
                    MyCompression.MakeZipFile(filepaths.ToArray(), filePath, 6, string.Empty, item.Backupuuid);//创建文件
                    // The zip length in bytes is recorded per backup, in list order, before
                    // conversion to megabytes.
                    if (File.Exists(filePath))
                    {
                        FileInfo info = new FileInfo(filePath);
                        filelenght.Add(info.Length);
                    }
                    else { SetMainManager.RemoveCreateFileTask(item.Backupuuid, out _); SetMainManager.DeleteFiles(filepaths); return result; }
                    if (!SetMainManager.SetCreateFileResultInfo(item.Backupuuid, filePath, CreateFileStatus.CreateEnd)) return result;//设置文件生成状态为成功
                    SetMainManager.DeleteFiles(filepaths);
                }
                result.IsSuccess = true;
                // Both capacities are converted from bytes: the remaining amount reported by
                // GetResidualCapacity and the total held in AppGlobal.CloudBackupCapacity.
                result.ResCapacity = SetMainManager.ByteConvertToMB(SetMainManager.GetResidualCapacity());
                result.SumCapacity = SetMainManager.ByteConvertToMB(AppGlobal.CloudBackupCapacity);
                result.FileSize = SetMainManager.ByteConvertToMB(filelenght);
                return result;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("GenAndCheckFile：", ex);
                foreach (var item in mKTabBackups)
                {
                    SetMainManager.RemoveCreateFileTask(item.Backupuuid, out GenAndCheckFileResult fileResult);
                }
                return result;
            }
        }

        #region 接收消息同步

        /// <summary>
        /// 全选
        /// </summary>
        internal static void RefreshSelectAllState()
        {
            // Selects every bound row index and refreshes the grid, then sets the checkbox to
            // checked when binding has finished, or to the indeterminate null state while it is
            // still running. The binding flag is read before the selection is rebuilt.
            try
            {
                // Returns while SetGirdSelect is changing the checkbox, so selection handlers
                // reached during that change do nothing.
                if (suppressSelectionEvents) return;
                bool bindingComplete = BKTabRuleBackupDetail.BindingComplate;
                BKTabRuleBackupDetail.SelectIndexDic.Clear();
                List<long> allIndex = BKTabRuleBackupDetail.BindingDataIndex.GetAll();
                if (allIndex != null && allIndex.Count > 0)
                {
                    foreach (long index in allIndex)
                        BKTabRuleBackupDetail.SelectIndexDic.TryAdd(index, 0);
                }
                BKTabRuleBackupDetail.BindingDataUpdate(mKey);
                if (bindingComplete) SetGirdSelect(true);
                else SetGirdSelect(null);
            }
            catch (Exception ex) { BidShenmaClientLog.BidKeyword.Print.Error(ex); }
        }

        /// <summary>
        /// 选择某一项的时候
        /// </summary>
        internal static void SelectSingleRow(long yId)
        {
            try
            {
                // Replaces the whole selection with one row id; neither the grid nor the checkbox
                // is refreshed here.
                if (suppressSelectionEvents) return;
                BKTabRuleBackupDetail.SelectIndexDic.Clear();
                BKTabRuleBackupDetail.SelectIndexDic.TryAdd(yId, 0);
            }
            catch (Exception ex) { BidShenmaClientLog.BidKeyword.Print.Error(ex); }
        }

        /// <summary>
        /// 取消选中
        /// </summary>
        internal static void ClearSelection()
        {
            try
            {
                if (suppressSelectionEvents) return;
                // An empty selection returns before the refresh, which skips a redundant rebind
                // and checkbox update.
                if (BKTabRuleBackupDetail.SelectIndexDic.Count == 0) return;
                BKTabRuleBackupDetail.SelectIndexDic.Clear();
                BKTabRuleBackupDetail.BindingDataUpdate(mKey);
                SetGirdSelect(false);
            }
            catch (Exception ex) { BidShenmaClientLog.BidKeyword.Print.Error(ex); }
        }

        /// <summary>
        /// Sets the select-all checkbox on the main form's thread: true is checked, false unchecked
        /// and null indeterminate.
        /// </summary>
        private static void SetGirdSelect(bool? value)
        {
            InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, () =>
            {
                try
                {
                    // The flag is raised around the assignment so that the selection handlers
                    // above return early for any call reached while the checkbox changes.
                    suppressSelectionEvents = true;
                    TabBackupDetail.SelectAllCheck.IsChecked = value;
                    suppressSelectionEvents = false;
                }
                catch (Exception ex) { BidShenmaClientLog.Controls.Print.Error(ex); }
            });
        }

        #endregion

        #region 接收消息同步 TreeView到DataGrid

        internal static void ResetGrid()
        {
            // Clears the bound rows and blanks both counters and the checkbox, leaving the grid as
            // when no backup is shown.
            try
            {
                TabBackupDetail.CustomeGridList.BindingDataClear();
                SetRecordTotal("");
                SetRecordNumber("");
                SetGirdSelect(false);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        #endregion

        #region 操作DataGrid

        internal static void ItemOp(object target, object value)
        {
            try
            {
                // Both arguments are cast with as, so a wrong type leads to a
                // NullReferenceException, which is logged.
                MKTabRuleBackupDetailItem item = target as MKTabRuleBackupDetailItem;
                MKTabRuleBackupDetailItem newData = value as MKTabRuleBackupDetailItem;
                item.Copy(newData);
            }
            catch (Exception ex) { BidShenmaClientLog.BidKeyword.Print.Error(ex); }
        }

        #endregion

        #region 操作DataGrid-CheckBox

        internal static List<long> GetIndexRange(int index, int count)
        {
            // Returns count bound row indexes starting at position index, but only when more than
            // count rows are bound; otherwise an empty list. Example: 100 bound rows with index 20
            // and count 30 use the indexer [20, 30], while 30 bound rows with count 30 give an
            // empty list.
            try
            {
                List<long> historyIndex = new List<long>();
                if (BKTabRuleBackupDetail.BindingDataIndex != null && BKTabRuleBackupDetail.BindingDataIndex.GetCount() > count)
                {
                    historyIndex = BKTabRuleBackupDetail.BindingDataIndex[index, count];
                    return historyIndex;
                }
                return historyIndex;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return new List<long>();
            }
        }

        internal static ObservableCollection<object> LoadDataPage(int start, int count)
        {
            // Paging is passed straight to BKTabRuleBackupDetail.LoadDataByPost, and exceptions
            // are not caught here.
            return BKTabRuleBackupDetail.LoadDataByPost(start, count);
        }

        internal static void UpdateSelectAllState()
        {
            // Sets the selected-row counter and the checkbox from the selection size. Example: 0
            // of 50 unchecks, 50 of 50 checks and 10 of 50 gives the indeterminate state; an empty
            // grid always unchecks.
            try
            {
                var selectNumber = BKTabRuleBackupDetail.SelectIndexDic.Count;
                var toatlCount = BKTabRuleBackupDetail.BindingDataIndex.GetCount();
                SetRecordNumber(selectNumber.ToString());
                if (toatlCount == 0 || selectNumber == 0)
                {
                    SetGirdSelect(false);
                }
                else if (selectNumber == toatlCount)
                {
                    SetGirdSelect(true);
                }
                else
                {
                    SetGirdSelect(null);
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        internal static void SetItemSelected(object target, bool select)
        {
            try
            {
                // Sets IsSelected on the row object only; SelectIndexDic is not changed here.
                MKTabRuleBackupDetailItem item = target as MKTabRuleBackupDetailItem;
                item.IsSelected = select;
            }
            catch (Exception ex) { BidShenmaClientLog.BidKeyword.Print.Error(ex); }
        }

        internal static void ApplySort(string sortKey, ListSortDirection? direction)
        {
            // Turns a column-header sort into the sort used by the next redraw. An empty key or no
            // direction restores SourceLoadSorts; otherwise one SqlSort on that column is used.
            // The redraw goes through ToDisplayCenter with mKey, so when no database has been
            // displayed mKey is null and the queued task clears the grid.
            try
            {
                if (string.IsNullOrEmpty(sortKey) ||
                    !direction.HasValue)
                {
                    LoadSorts = BKTabRuleBackupDetail.SourceLoadSorts;
                }
                else
                {
                    SqlSort temp = new SqlSort();
                    temp.ColumnName = sortKey;
                    switch (direction)
                    {
                        case ListSortDirection.Ascending: temp.Order = Order.Asc; break;
                        case ListSortDirection.Descending: temp.Order = Order.Desc; break;
                        default: temp.Order = Order.Asc; break;
                    }
                    LoadSorts = new List<SqlSort>() { temp };
                }
                ToDisplayCenter(mKey);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }
        #endregion

        #region 更新DataGrid

        /// <summary>
        /// 更新DataGrid内容
        /// </summary>
        internal static void RefreshGridCounts()
        {
            // Pushes the bound row count to the grid, updates both counters and raises
            // GridSelectCountChanged when it has subscribers.
            try
            {
                TabBackupDetail.CustomeGridList.UpdateBindingData(BKTabRuleBackupDetail.BindingDataIndex.GetCount());
                SetRecordTotal(BKTabRuleBackupDetail.BindingDataIndex.GetCount().ToString());
                SetRecordNumber(BKTabRuleBackupDetail.SelectIndexDic.Count.ToString());
                TabBackupDetail.CustomeGridList.GridSelectCountChanged?.Invoke();
            }
            catch (Exception ex) { BidShenmaClientLog.BidKeyword.Print.Error(ex); }
        }

        /// <summary>
        /// 更新DataGrid滚动
        /// </summary>
        internal static void RefreshGridScroll()
        {
            // Like RefreshGridCounts, but updates only the scroll range and the total, leaving the
            // selected counter and the event alone.
            try
            {
                TabBackupDetail.CustomeGridList.UpdateBindingScroll(BKTabRuleBackupDetail.BindingDataIndex.GetCount());
                SetRecordTotal(BKTabRuleBackupDetail.BindingDataIndex.GetCount().ToString());
            }
            catch (Exception ex) { BidShenmaClientLog.BidKeyword.Print.Error(ex); }
        }
        #endregion

        #region UI显示

        internal static void SetRecordTotal(string value)
        {
            try
            {
                // The value is parsed as an integer inside the delegate given to InvokeOnCheck, on
                // the main form's thread.
                InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, () => { TabBackupDetail.RecordCount.Total = int.Parse(value); });
            }
            catch (Exception ex) { BidShenmaClientLog.BidKeyword.Print.Error(ex); }
        }

        internal static void SetRecordNumber(string value)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, () => { TabBackupDetail.RecordCount.Number = int.Parse(value); });
            }
            catch (Exception ex) { BidShenmaClientLog.BidKeyword.Print.Error(ex); }
        }

        #endregion

        #region 备份管理-后台

        /// <summary>
        /// Database key the grid is bound to. DisplayAction sets it to a copy of a differing task
        /// key, Clear sets it to null, and ApplySort and the selection methods pass it back in.
        /// </summary>
        public static DBKey mKey;

        /// <summary>
        /// 已应用的排序条件
        /// </summary>
        private static List<SqlSort> exLoadSorts = BKTabRuleBackupDetail.SourceLoadSorts;

        /// <summary>
        /// 搜索排序条件
        /// </summary>
        private static List<SqlSort> LoadSorts = BKTabRuleBackupDetail.SourceLoadSorts;

        /// <summary>
        /// 搜索过滤条件
        /// </summary>
        private static List<SqlWhere> SearchWhere = new List<SqlWhere>();

        /// <summary>
        /// 排序状态
        /// </summary>
        private static SortType SortState = SortType.Default;

        /// <summary>
        /// 已应用的过滤条件
        /// </summary>
        private static List<SqlWhere> exWhere = null;

        /// <summary>
        /// Group filter last applied; DisplayAction compares it with GetSearchGroup, which always
        /// returns a new empty group.
        /// </summary>
        private static SqlGroup exSqlGroup = new SqlGroup();

        /// <summary>
        /// title行右键总结数据
        /// </summary>
        private static SqlGroup _mHeadSqlGroup = new SqlGroup();

        /// <summary>
        /// Raised by SetGirdSelect while it changes the checkbox; the selection handlers return
        /// early while it is set.
        /// </summary>
        internal static bool suppressSelectionEvents = false;

        /// <summary>
        /// Queue whose tasks are handled by DisplayAction; ToDisplayCenter and ToClearDisplayCenter
        /// add tasks to it rather than redrawing directly.
        /// </summary>
        private static LIFOTaskQueueManager LIFOTaskManager = new LIFOTaskQueueManager(DisplayAction);

        public static void ToDisplayCenter(DBKey akey)
        {
            try
            {
                // Nothing is queued without a backup uuid or a detail view. A null akey queues a
                // task with two null parameters, which DisplayAction turns into Clear.
                if (string.IsNullOrEmpty(CurrentBackupUuid)) return;
                if (TabBackupDetail != null)
                {
                    if (akey == null)
                    {
                        LIFOTaskItem TempTaskItem = new LIFOTaskItem(new object[2]);
                        LIFOTaskManager.AddTask(TempTaskItem);
                    }
                    else
                    {
                        // CurrentBackupUuid is captured here, so the task draws the backup
                        // selected at the time it was queued.
                        LIFOTaskItem TempTaskItem = new LIFOTaskItem(new object[] { akey, CurrentBackupUuid });
                        LIFOTaskManager.AddTask(TempTaskItem);
                    }
                }
            }
            catch (Exception ex) { BidShenmaClientLog.BidKeyword.Print.Error(ex); }
        }

        public static void ToClearDisplayCenter()
        {
            try
            {
                // Queues the same two-null task as ToDisplayCenter does for a null key, which
                // clears the grid through DisplayAction; unlike ToDisplayCenter it needs no
                // current backup uuid.
                if (TabBackupDetail != null)
                {
                    LIFOTaskItem TempTaskItem = new LIFOTaskItem(new object[2]);
                    LIFOTaskManager.AddTask(TempTaskItem);
                }
            }
            catch (Exception ex) { BidShenmaClientLog.BidKeyword.Print.Error(ex); }
        }

        private static void Clear()
        {
            try
            {
                // Forgetting the bound key makes the next redraw with any key count as a change
                // and rebuild the index.
                mKey = null;
                BKTabRuleBackupDetail.BindingDataClear();
            }
            catch (Exception ex) { BidShenmaClientLog.BidKeyword.Print.Error(ex); }
        }

        private static void DisplayAction(LIFOTaskItem data)
        {
            // Task handler that chooses between a full rebuild of the row index and a plain
            // refresh. The database key, sort, view filter and group filter are checked in that
            // order; the first that differs from its stored baseline updates that baseline and
            // triggers AsyncGetBindingDataIndex, and the later checks are skipped in that pass.
            try
            {
                // A null task or parameter array, and further down a null or blank key, clears the
                // grid instead of drawing.
                if (data == null || (object[])data.TaskParam == null)
                {
                    Clear();
                    return;
                }
                // A cancelled task is dropped without clearing the grid.
                if (data.TaskCancel) return;
                DBKey akey = ((object[])data.TaskParam)[0] as DBKey;
                // This local hides the static CurrentBackupUuid and holds the value captured when
                // the task was queued.
                string CurrentBackupUuid = ((object[])data.TaskParam)[1] as string;
                if (akey == null || string.IsNullOrEmpty(akey.Key))
                {
                    Clear();
                    return;
                }
                bool flagUpdate = false;//重新绑定界面标记
                // The view's current filter replaces SearchWhere only when the view returns one;
                // otherwise the previous filter stays.
                List<SqlWhere> newWhere = TabBackupDetail?.GetSqlWhere();
                if (newWhere != null) SearchWhere = newWhere;//搜索过滤条件
                // On the first run the baseline takes the current filter, so the filter check then
                // compares the filter with itself.
                if (exWhere == null) exWhere = SearchWhere;
                if (!flagUpdate)//数据库是否修改过，用于刷新页面
                {
                    // Example: switching to another database makes CompareDBKey false, so mKey
                    // becomes a copy of the new key and the index is rebuilt.
                    if (DataGridDisplayHelper.CompareDBKey(akey, mKey))
                        flagUpdate = false;
                    else
                        flagUpdate = true;
                    if (flagUpdate)
                    {
                        if (akey == null || string.IsNullOrEmpty(akey.Key)) mKey = null;
                        else mKey = akey.Copy();
                    }
                }
                if (!flagUpdate)//搜索排序是否修改
                {
                    if (DataGridDisplayHelper.CompareSqlSort(exLoadSorts, LoadSorts))
                        flagUpdate = false;
                    else
                        flagUpdate = true;
                    if (flagUpdate)
                    {
                        exLoadSorts = LoadSorts;
                    }
                }
                if (!flagUpdate)//过滤条件是否修改
                {
                    if (DataGridDisplayHelper.CompareSqlWhere(exWhere, SearchWhere))
                        flagUpdate = false;
                    else
                        flagUpdate = true;
                    if (flagUpdate)
                    {
                        exWhere = SearchWhere;
                    }
                }
                if (!flagUpdate)//关系集合筛选是否修改
                {
                    SqlGroup sqlGroup = GetSearchGroup();
                    if (DataGridDisplayHelper.CompareSqlGroup(exSqlGroup, sqlGroup))
                        flagUpdate = false;
                    else
                        flagUpdate = true;
                    if (flagUpdate)
                    {
                        exSqlGroup = sqlGroup;
                    }
                }
                // When nothing changed, only the bound rows are refreshed over the existing index.
                if (flagUpdate)
                    BKTabRuleBackupDetail.AsyncGetBindingDataIndex(akey, CurrentBackupUuid, exWhere, exLoadSorts, exSqlGroup);
                else BKTabRuleBackupDetail.BindingDataUpdate(akey);
            }
            catch (Exception ex) { BidShenmaClientLog.BidKeyword.Print.Error(ex); }
        }

        #region helper

        /// <summary>
        /// Builds a one-clause filter, joined with And, that matches rows whose Backupuuid equals
        /// the given value.
        /// </summary>
        private static List<SqlWhere> NewBaseSqlWhere(string keyWord)
        {
            List<SqlWhere> sqlWheres = new List<SqlWhere>();
            sqlWheres.Add(new SqlWhere() { ColumnName = ColumnName.EKTabRuleBackupDetail.Backupuuid.ToString(), Connection = ConnectionSign.And, Search = SearchSign.Equal, Value = keyWord });
            return sqlWheres;
        }

        /// <summary>
        /// Returns a new empty SqlGroup on every call.
        /// </summary>
        private static SqlGroup GetSearchGroup()
        {
            return new SqlGroup();
        }

        #endregion
        #endregion
    }
}
