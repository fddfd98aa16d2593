/*
 * Holds the state and callbacks for restoring one backup, plus the data shapes for keyword tab
 * backups. CheckBackupParameter carries a backup's identity, cloud type, cancel flag and callbacks
 * for database updates and CSV item building, and reports each restore stage through SetMessage to
 * an optional message delegate. GenAndCheckFileResult holds the outcome, sizes and path of a
 * generated file. Tab backups nest: NewTabsBackupItem lists keyword-to-tab relations, and each
 * NewTabsBackupType pairs a keyword ID with an MKTabBackupModelIVar, whose Tabs list round-trips
 * through JSON.
 */
using Jwsem.MainSDK.V2.MyEnums;
using Pro.Bidding.SQLite;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Model.BidData;
using Pro.Common;
using System;
using System.Collections.Generic;

namespace Pro.BidShenma.AccountManager.Backup
{
    /// <summary>
    /// Per-backup restore context whose delegates and results are filled in by the caller; T is not
    /// used by any member shown here.
    /// </summary>
    public class CheckBackupParameter<T>
    {
        public string Backupuuid { get; set; }
        public string BackupName { get; set; }
        public Jwsem.MainSDK.V2.MyEnums.EFileYunType YunType { get; set; }
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// Receives the database key and this same parameter object, so the callback can read any
        /// field here when writing restored data.
        /// </summary>
        public Func<DBKey, CheckBackupParameter<T>, bool> UpdateDataBase;
        public Action<CheckBackupParameter<T>> GenerateItemsFromCsv;

        public object BackupObj { get; set; }

        /// <summary>
        /// A reference type, so one MCancel instance can be shared and its IsCancel flag seen by
        /// every holder.
        /// </summary>
        public MCancel MCancel { get; set; }

        public Jwsem.MainSDK.V2.MyModels.File.FileSoftData_ItemRsp FSoftDataItem;

        public Pro.Bidding.SQLite.DBKey DbKey { get; set; }

        public Func<DBKey, object, bool> PutSoftData { get; set; }

        /// <summary>
        /// Null until an outcome is assigned, which keeps "not yet decided" apart from success or
        /// failure.
        /// </summary>
        public bool? Result;

        /// <summary>
        /// Starts as a non-null placeholder object rather than null.
        /// </summary>
        public object Items = new object();

        public object Tag = null;

        public bool Useproduct { get; set; } = true;

        public Action<string, string, string, string, bool, bool> SetMessageMethod { get; set; }

        /// <summary>
        /// Sends one progress message per stage, keyed by Backupuuid followed by the stage name, so
        /// each stage of a backup gets its own key. The last two delegate arguments are true and
        /// false in every call.
        /// </summary>
        public bool SetMessage(EBackupStatus status, bool success = true, params string[] param)
        {
            // Without a message delegate, nothing is reported and every stage counts as
            // successful.
            if (SetMessageMethod == null)
                return true;
            switch (status)
            {
                // Only this stage returns the caller's success flag; every other handled stage,
                // and any unhandled status, falls through to return true.
                case EBackupStatus.StartDownload:
                    SetMessageMethod(Backupuuid + status.ToString(), "备份提示", string.Format("正在下载备份数据: 【{0}】", this.BackupName), string.Empty, true, false);
                    return success;
                case EBackupStatus.DownloadComplete:
                    SetMessageMethod(Backupuuid + status.ToString(), "备份提示", success ? "下载成功" : "下载失败", string.Empty, true, false);
                    break;
                case EBackupStatus.StartUnZip:
                    SetMessageMethod(Backupuuid + status.ToString(), "备份提示", string.Format("正在解压备份数据: 【{0}】", this.BackupName), string.Empty, true, false);
                    break;
                case EBackupStatus.UnZipComplete:
                    SetMessageMethod(Backupuuid + status.ToString(), "备份提示", success ? "解压成功" : "解压失败", string.Empty, true, false);
                    break;
                case EBackupStatus.StartAnalysisData:
                    SetMessageMethod(Backupuuid + status.ToString(), "备份提示", "开始准备恢复数据.....", string.Empty, true, false);
                    break;
                case EBackupStatus.AnalysisDataComplete:
                    SetMessageMethod(Backupuuid + status.ToString(), "备份提示", success ? "准备恢复数据成功" : "准备恢复数据失败", string.Empty, true, false);
                    break;
                case EBackupStatus.StartUpdateData:
                    SetMessageMethod(Backupuuid + status.ToString(), "备份提示", "开始恢复数据.....", string.Empty, true, false);
                    break;
                case EBackupStatus.UpdateData:
                    // The first extra parameter names the item being restored; with no parameters
                    // the name is left empty.
                    SetMessageMethod(Backupuuid + status.ToString(), "备份提示", string.Format("正在恢复数据【{0}】", (param.Length == 0 ? "" : param[0])), string.Empty, true, false);
                    break;
                case EBackupStatus.UpdateDataComplete:
                    SetMessageMethod(Backupuuid + status.ToString(), "备份提示", success ? "恢复数据成功" : "恢复数据失败", string.Empty, true, false);
                    break;
                case EBackupStatus.Finish:
                    // On success with at least two parameters, the counts are filled in; for
                    // example, "3" and "120" give 3 tables and 120 rows. On success with fewer
                    // parameters the generic success text is used, and on failure the failure
                    // text.
                    SetMessageMethod(Backupuuid + status.ToString(), "备份提示", success ? param.Length > 1 ? string.Format("共更新【{0}】个表，影响【{1}】行数据!", param[0], param[1]) : "恢复数据成功" : "恢复数据失败", string.Empty, true, false);
                    break;
            }
            return true;
        }

        public string TempDir { get; set; } = string.Empty;
    }

    public class MCancel
    {
        public bool IsCancel { get; set; }
    }

    public class GenAndCheckFileResult
    {
        public bool IsSuccess { get; set; }
        public double FileSize { get; set; }

        public double ResCapacity { get; set; }
        public double SumCapacity { get; set; }

        public string Uuid { get; set; }

        public string FilePath { get; set; }

        public CreateFileStatus CreateFileStatus { get; set; }
    }

    /// <summary>
    /// 标签备份通用类
    /// </summary>
    public class NewTabsBackupItem
    {
        /// <summary>
        /// 关键词与标签关系
        /// </summary>
        public List<NewTabsBackupType> KwdTabRelations { get; set; }
        /// <summary>
        /// 是否为空
        /// </summary>
        public bool IsNull
        {
            get
            {
                // A null list and an empty list both count as empty.
                return KwdTabRelations == null || KwdTabRelations.Count <= 0;
            }
        }

        public NewTabsBackupItem()
        {
            KwdTabRelations = new List<NewTabsBackupType>();
        }

        public NewTabsBackupItem(List<NewTabsBackupType> newtypes)
        {
            KwdTabRelations = new List<NewTabsBackupType>();
            // The list created just before is replaced by the argument, so passing null leaves
            // KwdTabRelations null, which IsNull then reports as empty.
            this.KwdTabRelations = newtypes;
        }
    }

    public class NewTabsBackupType
    {
        /// <summary>
        /// 关键词ID
        /// </summary>
        public long KeywordID { get; set; }
        /// <summary>
        /// 标签数据
        /// </summary>
        public MKTabBackupModelIVar MKTabBackupModelIVar { get; set; }

        public NewTabsBackupType(long keywordid, MKTabBackupModelIVar tabmodelvar)
        {
            this.KeywordID = keywordid;
            this.MKTabBackupModelIVar = tabmodelvar;
        }
    }

    public class MKTabBackupModelIVar
    {
        /// <summary>
        /// Not stored; it serializes the current Tabs on every read, and assigning it replaces Tabs
        /// with the deserialized list.
        /// </summary>
        public string TabModelJson
        {
            get
            {
                return MyJson.SerializeObject(Tabs);
            }
            set
            {
                Tabs = MyJson.Deserialize<List<MKTabBackupModel>>(value);
            }
        }
        public List<MKTabBackupModel> Tabs { get; set; }

        public MKTabBackupModelIVar()
        {
            this.Tabs = new List<MKTabBackupModel>();
        }

        public MKTabBackupModelIVar(List<MKTabBackupModel> tabs)
        {
            this.Tabs = new List<MKTabBackupModel>();
            this.Tabs = tabs;
        }

        public MKTabBackupModelIVar(string tabjson)
        {
            this.Tabs = new List<MKTabBackupModel>();
            // Goes through the TabModelJson setter, so Tabs ends up as whatever the JSON
            // deserializes to.
            this.TabModelJson = tabjson;
        }
    }

    public class MKTabBackupModel
    {
        /// <summary>
        /// 标签颜色
        /// </summary>
        public string TabColor { get; set; }
        /// <summary>
        /// 标签名称
        /// </summary>
        public string TabName { get; set; }

        /// <summary>
        /// 转换为MTabs
        /// </summary>
        /// <returns></returns>
        public MKTabBackupDetail ConvertToMTab()
        {
            // Copies only the name and color into a new detail object; this model is left
            // unchanged.
            return new MKTabBackupDetail() { TabName = this.TabName, TabColor = this.TabColor };
        }

        public void ConvertToMKTab(MTabs mtab)
        {
            // A null source leaves the current name and color as they are.
            if (mtab == null)
                return;
            this.TabName = mtab.TabName;
            this.TabColor = mtab.TabColor;
        }
    }
}
