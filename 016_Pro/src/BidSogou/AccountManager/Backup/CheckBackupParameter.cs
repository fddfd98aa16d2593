/*
 * Carries the state and callbacks that a backup check, download or restore passes from step to
 * step. CheckBackupParameter holds the backup's identity, its storage type, a shared cancel flag,
 * a database key and caller-supplied delegates for writing data, parsing CSV and showing messages.
 * The steps also use it to record Items and Result. SetMessage turns each EBackupStatus stage into
 * a progress message sent through SetMessageMethod. GenAndCheckFileResult reports the outcome of
 * generating a backup file, with its size, capacity figures and a CreateFileStatus on failure.
 */
namespace Pro.BidSogou.AccountManager.Backup
{
    using Jwsem.MainSDK.V2.MyModels.File;
    using Pro.Bidding.SQLite;
    using Pro.BidSogou.BidManager.Enum;
    using System;
    using Jwsem.MainSDK.V2.MyEnums;

    /// <summary>
    /// 检查备份的参数
    /// </summary>
    public class CheckBackupParameter<T>
    {
        /// <summary>
        /// 备份唯一uuid
        /// </summary>
        public string Backupuuid { get; set; }

        /// <summary>
        /// 备份名称
        /// </summary>
        public string BackupName { get; set; }

        /// <summary>
        /// 备份文件保存的网盘类型
        /// </summary>
        public EFileYunType YunType { get; set; }

        /// <summary>
        /// 备份更新时间
        /// </summary>
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// 本地备份的含有rows的这个对象
        /// </summary>
        public object BackupObj { get; set; }

        /// <summary>
        /// 取消
        /// </summary>
        public MCancel MCancel { get; set; }

        /// <summary>
        /// 临时文件夹，删除的时候用
        /// </summary>
        public string TempDir { get; set; } = string.Empty;

        /// <summary>
        /// 删除的时候，写备份文件，并备份
        /// </summary>
        public Func<DBKey, CheckBackupParameter<T>, bool> UpdateDataBase;

        /// <summary>
        /// 数据库连接
        /// </summary>
        public DBKey DbKey { get; set; }

        /// <summary>
        /// 把网盘的数据保存下来后，调用的方法
        /// </summary>
        public Func<DBKey, object, bool> PutSoftData { get; set; }
        /// <summary>
        /// Receives the whole parameter object, so the callback can read any field here and set
        /// Items or Result on it.
        /// </summary>
        public Action<CheckBackupParameter<T>> GenerateItemsFromCsv;

        /// <summary>
        /// 设置message
        /// </summary>
        public Action<string, string, string, string, bool, bool> SetMessageMethod { get; set; }
        public FileSoftData_ItemRsp FSoftDataItem;

        /// <summary>
        /// 执行结果，成功还是失败
        /// </summary>
        public bool? Result = null;

        /// <summary>
        /// 读写后的对象
        /// </summary>
        public object Items = new object();

        /// <summary>
        /// 上下文
        /// </summary>
        public object Tag = null;

        /// <summary>
        /// 设置Message数据
        /// </summary>
        public bool SetMessage(EBackupStatus status, bool success = true, params string[] param)
        {
            // Messaging is optional. Without a delegate, every stage returns true whatever success
            // was passed.
            if (SetMessageMethod == null)
            {
                return true;
            }

            // Each message key is Backupuuid plus the stage name, so every stage of every backup
            // updates its own entry. For example, uuid "a1" at StartDownload gives the key
            // "a1StartDownload". Each start stage and its completion stage share the same title
            // text.
            switch (status)
            {
                case EBackupStatus.StartDownload:
                    SetMessageMethod(Backupuuid + status.ToString(), "准备下载", string.Format("【{0}】", BackupName), string.Empty, true, false);
                    // Only StartDownload returns the success argument. Every other listed stage
                    // breaks out and returns true.
                    return success;
                case EBackupStatus.DownloadComplete:
                    SetMessageMethod(Backupuuid + status.ToString(), "准备下载", success ? "下载完成" : "下载失败", string.Empty, true, false);
                    break;
                case EBackupStatus.StartUnZip:
                    SetMessageMethod(Backupuuid + status.ToString(), "准备解压", string.Format("【{0}】", BackupName), string.Empty, true, false);
                    break;
                case EBackupStatus.UnZipComplete:
                    SetMessageMethod(Backupuuid + status.ToString(), "准备解压", success ? "解压完成" : "解压失败", string.Empty, true, false);
                    break;
                case EBackupStatus.StartAnalysisData:
                    SetMessageMethod(Backupuuid + status.ToString(), "准备解析", "开始解析", string.Empty, true, false);
                    break;
                case EBackupStatus.AnalysisDataComplete:
                    SetMessageMethod(Backupuuid + status.ToString(), "准备解析", success ? "解析完成" : "解析失败", string.Empty, true, false);
                    break;
                case EBackupStatus.StartUpdateData:
                    SetMessageMethod(Backupuuid + status.ToString(), "准备数据", "开始更新", string.Empty, true, false);
                    break;
                case EBackupStatus.UpdateData:
                    // Shows the percentage from param[0], or "0" when no parameter is given. For
                    // example, SetMessage(UpdateData, true, "45") shows 完成45%.
                    SetMessageMethod(Backupuuid + status.ToString(), "准备数据", string.Format("完成{0}%", param.Length>0? param[0] :"0"), string.Empty, true, false);
                    break;
                case EBackupStatus.UpdateDataComplete:
                    SetMessageMethod(Backupuuid + status.ToString(), "准备数据", success ? "更新完成" : "更新失败", string.Empty, true, false);
                    break;
                case EBackupStatus.Finish:
                    // On success with at least two parameters, shows the added and modified
                    // counts: params "3" and "5" give 新增3条，修改5条. With fewer parameters it shows
                    // the generic completion text, and on failure the failure text.
                    SetMessageMethod(Backupuuid + status.ToString(), "完成", success ? (param.Length > 1 ? string.Format("新增{0}条，修改{1}条", param[0], param[1]) : "恭喜您，备份完成啦！") : "备份失败了although！", string.Empty, true, false);
                    break;
            }

            // Statuses not listed above send no message and still return true.
            return true;
        }
    }

    /// <summary>
    /// 取消对象
    /// </summary>
    public class MCancel
    {
        /// <summary>
        /// The flag lives on a shared instance, so setting it is visible to every holder of the
        /// same MCancel, including CheckBackupParameter.MCancel.
        /// </summary>
        public bool IsCancel { get; set; }
    }

    /// 内部使用
    /// <summary>
    /// 生成备份文件等入口的 实体类
    /// </summary>
    public class GenAndCheckFileResult
    {
        public bool IsSuccess { get; set; }

        /// <summary>
        /// 文件大小
        /// </summary>
        public double FileSize { get; set; }

        /// <summary>
        /// 剩余容量
        /// </summary>
        public double ResCapacity { get; set; }

        /// <summary>
        /// 总容量
        /// </summary>
        public double SumCapacity { get; set; }

        public string Uuid { get; set; }

        public string FilePath { get; set; }

        /// <summary>
        /// 失败的枚举
        /// </summary>
        public CreateFileStatus CreateFileStatus { get; set; }
    }
}
