/*
 * Carries one backup's identity, cloud type, cancel flag, database key and callbacks, and turns
 * each restore stage into a progress message. Callers fill the properties and delegates.
 * UpdateDataBase and GenerateItemsFromCsv take this same object as an argument, so they can read
 * it and set Items or Result on it. MCancel is held by reference, so a cancel flag set through
 * another reference to the same instance is seen here too. SetMessage is the only logic. It maps a
 * status, a success flag and optional text parameters onto one call of SetMessageMethod.
 */
using Jwsem.MainSDK.V2.MyModels.File;
using Pro.Bidding.SQLite;
using System;

namespace Pro.BidQH360.AccountManager.Backup
{
    /// <summary>
    /// 检查备份需要用到的参数
    /// </summary>
    public class CheckBackupParameter<T>
    {
        /// <summary>
        /// 备份数据的uuid
        /// </summary>
        public string Backupuuid { get; set; }
        /// <summary>
        /// 备份数据的名称
        /// </summary>
        public string BackupName { get; set; }
        /// <summary>
        /// 文件云类型
        /// </summary>
        public Jwsem.MainSDK.V2.MyEnums.EFileYunType YunType { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime { get; set; }
        /// <summary>
        /// 用以验证该备份数据是否存在需要的对象
        /// </summary>
        public object BackupObj { get; set; }
        /// <summary>
        /// 将备份数据更新到数据库的方法
        /// </summary>
        public System.Func<DBKey, CheckBackupParameter<T>, bool> UpdateDataBase;
        /// <summary>
        /// 从csv生成需要还原的内容的方法
        /// </summary>
        public System.Action<CheckBackupParameter<T>> GenerateItemsFromCsv;
        /// <summary>
        /// mcancel，取消状态监听，验证中可以中断功能
        /// </summary>
        public MCancel MCancel { get; set; }
        /// <summary>
        /// 验证是否成功
        /// </summary>
        public bool? Result = null;
        /// <summary>
        /// 数据库的操作key
        /// </summary>
        public DBKey DbKey { get; set; }
        public System.Func<DBKey, object, bool> PutSoftData { get; set; }
        public FileSoftData_ItemRsp FSoftDataItem;
        /// <summary>
        /// 需要还原的内容
        /// </summary>
        public object Items;
        /// <summary>
        /// Starts true, both from this initializer and again in the constructor.
        /// </summary>
        public bool UseProduct { get; set; } = true;
        /// <summary>
        /// 显示消息的方法
        /// </summary>
        public System.Action<string, string, string, string, bool, bool> SetMessageMethod { get; set; }
        /// <summary>
        /// Each call passes a key made of Backupuuid followed by the status name (uuid "ab" with
        /// StartUnZip gives "abStartUnZip"). It also passes a title shared by a stage's start and
        /// complete cases, the message text, an empty string, then true and false. A status not
        /// listed below sends nothing.
        /// </summary>
        public bool SetMessage(BidManager.Enum.EBackupStatus status, bool success = true, params string[] param)
        {
            // With no display callback attached, nothing is shown and the method reports true.
            if (SetMessageMethod == null) return true;
            switch (status)
            {
                case BidManager.Enum.EBackupStatus.StartDownload:
                    SetMessageMethod(Backupuuid + status.ToString(), new byte[] { 71, 242, 6, 31, 72, 143 }.NT8Jupqkja(932981), string.Format(new byte[] { 72, 53, 119, 215, 120, 131, 21, 33 }.NT8Jupqkja(872334), BackupName), string.Empty, true, false);
                    // Only this case returns the caller's success flag; every other path reaches
                    // the final return and yields true whatever success holds.
                    return success;
                case BidManager.Enum.EBackupStatus.DownloadComplete:
                    // Here and in the other Complete cases, the success flag picks one of two
                    // fixed message texts.
                    SetMessageMethod(Backupuuid + status.ToString(), new byte[] { 71, 242, 6, 31, 72, 143 }.NT8Jupqkja(932981), success ? new byte[] { 193, 135, 6, 47, 129, 169, 138, 23 }.NT8Jupqkja(350299) :
 new byte[] { 147, 203, 198, 214, 198, 184, 12, 13, 35, 203, 54, 202 }.NT8Jupqkja(897552), string.Empty, true, false);
                    break;
                case BidManager.Enum.EBackupStatus.StartUnZip:
                    SetMessageMethod(Backupuuid + status.ToString(), new byte[] { 46, 214, 69, 33, 134, 89 }.NT8Jupqkja(228115), string.Format(new byte[] { 28, 163, 143, 174, 184, 23, 138 }.NT8Jupqkja(23033), BackupName), string.Empty, true, false);
                    break;
                case BidManager.Enum.EBackupStatus.UnZipComplete:
                    SetMessageMethod(Backupuuid + status.ToString(), new byte[] { 46, 214, 69, 33, 134, 89 }.NT8Jupqkja(228115), success ? new byte[] { 120, 120, 49, 97, 160, 141, 102, 120, 72, 212, 180 }.NT8Jupqkja(1020388) :
 new byte[] { 76, 14, 160, 114, 23, 199, 89, 231, 157, 12, 54, 76, 162, 228 }.NT8Jupqkja(463599), string.Empty, true, false);
                    break;
                case BidManager.Enum.EBackupStatus.StartAnalysisData:
                    SetMessageMethod(Backupuuid + status.ToString(), new byte[] { 100, 30, 108, 19, 245, 86, 97, 126 }.NT8Jupqkja(765656), new byte[] { 18, 7, 212, 38, 190, 226, 154, 3, 98, 224, 145, 171 }.NT8Jupqkja(167807), string.Empty, true, false);
                    break;
                case BidManager.Enum.EBackupStatus.AnalysisDataComplete:
                    SetMessageMethod(Backupuuid + status.ToString(), new byte[] { 100, 30, 108, 19, 245, 86, 97, 126 }.NT8Jupqkja(765656), success ? new byte[] { 169, 239, 3, 7, 185, 249, 144, 241, 87, 14, 222, 200, 175, 235 }.NT8Jupqkja(133514) :
 new byte[] { 54, 16, 4, 207, 166, 44, 131, 28, 192, 19, 22, 116 }.NT8Jupqkja(291763), string.Empty, true, false);
                    break;
                case BidManager.Enum.EBackupStatus.StartUpdateData:
                    SetMessageMethod(Backupuuid + status.ToString(), new byte[] { 253, 108, 25, 87, 234, 155, 60, 220 }.NT8Jupqkja(532046), new byte[] { 123, 159, 119, 3, 231, 63, 197, 178, 151, 62, 23, 7 }.NT8Jupqkja(100405), string.Empty, true, false);
                    break;
                case BidManager.Enum.EBackupStatus.UpdateData:
                    // When at least one extra parameter is given, the first one is formatted into
                    // the text; with none, a fixed fallback string fills the format instead.
                    SetMessageMethod(Backupuuid + status.ToString(), new byte[] { 253, 108, 25, 87, 234, 155, 60, 220 }.NT8Jupqkja(532046), string.Format(new byte[] { 48, 208, 150, 48, 51, 126, 160, 211, 188, 247, 173 }.NT8Jupqkja(125032), param.Length > 0 ? param[0] : new byte[] { 61, 216, 6, 31, 114, 127 }.NT8Jupqkja(761156)), string.Empty, true, false);
                    break;
                case BidManager.Enum.EBackupStatus.UpdateDataComplete:
                    SetMessageMethod(Backupuuid + status.ToString(), new byte[] { 253, 108, 25, 87, 234, 155, 60, 220 }.NT8Jupqkja(532046), success ? new byte[] { 34, 133, 152, 99, 116, 147, 135, 2, 102, 132, 21, 230, 170, 158 }.NT8Jupqkja(713741) :
 new byte[] { 73, 5, 164, 86, 65, 65, 220, 47, 92, 11, 187, 125, 33, 133 }.NT8Jupqkja(263782), string.Empty, true, false);
                    break;
                case BidManager.Enum.EBackupStatus.Finish:
                    // On success with two or more params, param[0] and param[1] fill the format,
                    // and any further params are ignored. On success with fewer params, a fixed
                    // text is shown. On failure, a different fixed text is shown regardless of
                    // params.
                    SetMessageMethod(Backupuuid + status.ToString(), new byte[] { 139, 171, 41, 217, 138, 51, 178 }.NT8Jupqkja(785587), success ? (param.Length > 1 ? string.Format(new byte[] { 14, 35, 132, 155, 224, 45, 2, 52, 179, 61, 139, 170, 184, 23, 167, 113, 193, 160, 161, 108, 186, 194 }.NT8Jupqkja(380809), param[0], param[1]) : new byte[] { 36, 233, 117, 241, 21, 189, 33, 120, 156, 25, 149, 163, 204, 154 }.NT8Jupqkja(612224)) :
 new byte[] { 126, 90, 101, 169, 188, 136, 166, 16, 90, 224, 57, 148, 34, 118, 136, 73, 31, 190, 100, 93, 16 }.NT8Jupqkja(136008), string.Empty, true, false);
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// 临时存储备份的临时文件的地址，方便及时删除内存
        /// </summary>
        public string TempDir{get;set;}=string.Empty;
        /// <summary>
        /// Resets the same defaults the initializers already set. It gives Items a fresh
        /// placeholder object, so Items is not null before a restore step replaces it.
        /// </summary>
        public CheckBackupParameter()
        {
            this.UseProduct = true;
            this.Result = null;
            this.Items = new object();
            this.Tag = null;
            this.TempDir=string.Empty;
        }

        /// <summary>
        /// Free-form value for the caller's own use; the constructor starts it as null.
        /// </summary>
        public object Tag;
    }
}
