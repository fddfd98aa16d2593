using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.MyEnums;
using Jwsem.MainSDK.V2.MyModels.File;
using Jwsem.MainSDK.V2.MyModels.Search;
using Pro.Bidding.SQLite;
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Client.BidKeyword.Editor;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.BidData;
using Pro.Common;

namespace Pro.BidQH360.Client.BidKeyword
{
    /// <summary>
    /// 云备份文件：备份先在本机生成压缩文件（文件任务），再上传到用户的文件空间；恢复时下载、解压、解析并写回数据库。
    /// </summary>
    public static partial class SetMainManager
    {
        /// <summary>正在生成的备份文件，按备份 id。</summary>
        private static readonly ConcurrentDictionary<string, GenAndCheckFileResult> CreateFileTasks = new ConcurrentDictionary<string, GenAndCheckFileResult>();

        #region 文件任务
        /// <summary>登记一个备份文件任务；已有同一 id 的任务时返回 false。</summary>
        public static bool AddCreateFileTask(string uuid)
        {
            if (string.IsNullOrEmpty(uuid)) return false;
            return CreateFileTasks.TryAdd(uuid, new GenAndCheckFileResult { Uuid = uuid, CreateFileStatus = CreateFileStatus.GetReady });
        }

        /// <summary>记下备份文件的路径和生成状态（没有任务时新建）。</summary>
        public static bool SetCreateFileResultInfo(string uuid, string filePath, CreateFileStatus status)
        {
            if (string.IsNullOrEmpty(uuid)) return false;
            GenAndCheckFileResult result = CreateFileTasks.GetOrAdd(uuid, id => new GenAndCheckFileResult { Uuid = id });
            result.FilePath = filePath;
            result.CreateFileStatus = status;
            result.IsSuccess = status == CreateFileStatus.Created;
            return true;
        }

        /// <summary>文件是否已生成：没有任务为 null，正在生成为 false，已生成为 true。</summary>
        public static bool? FileIsCreated(string uuid)
        {
            GenAndCheckFileResult result;
            if (string.IsNullOrEmpty(uuid) || !CreateFileTasks.TryGetValue(uuid, out result)) return null;
            return result.CreateFileStatus == CreateFileStatus.Created;
        }

        public static bool GetCreateFileResult(string uuid, out GenAndCheckFileResult result)
        {
            result = null;
            return !string.IsNullOrEmpty(uuid) && CreateFileTasks.TryGetValue(uuid, out result);
        }

        public static bool RemoveCreateFileTask(string uuid, out GenAndCheckFileResult result)
        {
            result = null;
            return !string.IsNullOrEmpty(uuid) && CreateFileTasks.TryRemove(uuid, out result);
        }

        /// <summary>删除临时文件（不存在或删不掉的跳过）。</summary>
        public static void DeleteFiles(List<string> files)
        {
            if (files == null) return;
            foreach (string file in files)
            {
                try
                {
                    if (!string.IsNullOrEmpty(file) && File.Exists(file)) File.Delete(file);
                }
                catch (Exception ex)
                {
                    BidQH360ClientLog.Client.Print.Error("删除临时文件失败：" + file, ex);
                }
            }
        }
        #endregion

        #region CSV
        /// <summary>
        /// 读备份的 CSV（Unicode，逗号分隔，首行为列名，备份助手写的格式）：每行按列名交给 convert，转换为 null 的行不要。
        /// 以引号开头的列（CsvField 写的）读到配对的引号为止，其中的逗号不分列；多出的逗号归最后一列（标签备份的最后一列是 JSON）。
        /// skipHeadless 为 true 时缺少列的行也交给 convert（缺的列为空串），否则跳过这样的行。
        /// </summary>
        public static List<T> GetListFromCsv<T>(string csvPath, Func<Dictionary<string, string>, T> convert, bool skipHeadless) where T : class
        {
            List<T> list = new List<T>();
            if (string.IsNullOrEmpty(csvPath) || !File.Exists(csvPath) || convert == null) return list;
            string[] lines = File.ReadAllLines(csvPath, Encoding.Unicode);
            if (lines.Length == 0) return list;
            string[] head = lines[0].Split(',');
            for (int i = 1; i < lines.Length; i++)
            {
                if (string.IsNullOrEmpty(lines[i])) continue;
                string[] cells = SplitCsvLine(lines[i], head.Length);
                if (cells.Length < head.Length && !skipHeadless) continue;
                Dictionary<string, string> row = new Dictionary<string, string>();
                for (int c = 0; c < head.Length; c++) row[head[c]] = c < cells.Length ? cells[c] : string.Empty;
                T item = convert(row);
                if (item != null) list.Add(item);
            }
            return list;
        }

        /// <summary>备份 CSV 的一个文本字段：含逗号或引号时加上引号（其中的引号写两遍），GetListFromCsv 读回原文。</summary>
        public static string CsvField(string text)
        {
            if (string.IsNullOrEmpty(text) || text.IndexOfAny(new[] { ',', '"' }) < 0) return text;
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>一行拆成至多 count 列：以引号开头的列读到配对的引号（"" 为一个引号），最后一列取余下的全部。</summary>
        private static string[] SplitCsvLine(string line, int count)
        {
            List<string> cells = new List<string>();
            int pos = 0;
            while (cells.Count < count - 1)
            {
                StringBuilder cell = new StringBuilder();
                if (pos < line.Length && line[pos] == '"')
                {
                    for (pos++; pos < line.Length; pos++)
                    {
                        if (line[pos] == '"' && (++pos >= line.Length || line[pos] != '"')) break;
                        cell.Append(line[pos]);
                    }
                }
                else
                {
                    int comma = line.IndexOf(',', pos);
                    if (comma < 0) comma = line.Length;
                    cell.Append(line, pos, comma - pos);
                    pos = comma;
                }
                cells.Add(cell.ToString());
                if (pos >= line.Length) return cells.ToArray();
                pos++;
            }
            cells.Add(line.Substring(pos));
            return cells.ToArray();
        }
        #endregion

        #region 云端文件
        /// <summary>云端保存的时间只到秒。</summary>
        public static DateTime GetShortDateTime(DateTime time)
        {
            return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
        }

        public static DateTime? GetShortDateTime(DateTime? time)
        {
            return time.HasValue ? GetShortDateTime(time.Value) : (DateTime?)null;
        }

        public static double ByteConvertToMB(long bytes)
        {
            return Math.Round(bytes / 1024d / 1024d, 2);
        }

        public static double ByteConvertToMB(List<long> sizes)
        {
            return ByteConvertToMB(sizes == null ? 0 : sizes.Sum());
        }

        /// <summary>云备份剩余的空间（字节）。</summary>
        public static long GetResidualCapacity()
        {
            Result<FileSoftDataLength_Rsp> r = APIServiceV2.GetSoftDataLength(new FileSoftDataLength_Req());
            long used = r != null && r.status == ResutStatus.成功 && r.body != null ? r.body.ul : 0;
            return Math.Max(0, AppGlobal.CloudBackupCapacity - used);
        }

        /// <summary>云备份的占用，如“1.25M/100M”。</summary>
        public static string GetFileOcc(object owner)
        {
            return ByteConvertToMB(AppGlobal.CloudBackupCapacity - GetResidualCapacity()) + "M/" + ByteConvertToMB(AppGlobal.CloudBackupCapacity) + "M";
        }

        /// <summary>某类云备份的全部文件。</summary>
        public static bool GetAllFSoftDataItem(EFileYunType yunType, out List<FileSoftData_ItemRsp> items, bool showError = true)
        {
            items = new List<FileSoftData_ItemRsp>();
            Result<iSearchData<FileSoftData_ItemRsp>> r = APIServiceV2.GetSoftData(new FileSoftData_QueryReq { ft = yunType });
            if (r == null || r.status != ResutStatus.成功 || r.body == null)
            {
                if (showError) BidQH360ClientLog.Client.Print.Error("获取云备份列表失败：" + (r == null ? string.Empty : r.GetFirstErroMsg()));
                return false;
            }
            if (r.body.data != null) items.AddRange(r.body.data);
            return true;
        }

        /// <summary>云端是否有这个文件。</summary>
        public static bool HaveFile(EFileYunType yunType, string fid, bool showError = true)
        {
            List<FileSoftData_ItemRsp> items;
            return GetAllFSoftDataItem(yunType, out items, showError) && items.Any(f => f.fid == fid);
        }

        /// <summary>云端是否已有同名（描述）而 id 不同的文件；有时给出它的 id。</summary>
        public static bool HaveFileWithDc(EFileYunType yunType, string fid, string name, out string resultFid)
        {
            resultFid = null;
            List<FileSoftData_ItemRsp> items;
            if (!GetAllFSoftDataItem(yunType, out items, false)) return false;
            FileSoftData_ItemRsp same = items.FirstOrDefault(f => f.dc == name && f.fid != fid);
            if (same == null) return false;
            resultFid = same.fid;
            return true;
        }

        /// <summary>文件夹中与云端文件同名（而 id 不同）的：文件夹 uuid → 改用云端文件 id 的文件夹（以它替换云端文件）。</summary>
        public static Dictionary<string, MBidFolder> CheckFileWithDc(EFileYunType yunType, List<BidFolderItemEx> folders)
        {
            Dictionary<string, MBidFolder> result = new Dictionary<string, MBidFolder>();
            List<FileSoftData_ItemRsp> items;
            if (folders == null || !GetAllFSoftDataItem(yunType, out items, false)) return result;
            foreach (BidFolderItemEx folder in folders)
            {
                string uuid = folder.QuickSearch == null || folder.QuickSearch.Value == null ? string.Empty : folder.QuickSearch.Value.ToString();
                FileSoftData_ItemRsp same = items.FirstOrDefault(f => f.dc == folder.Header && f.fid != uuid);
                if (same != null) result[uuid] = new MBidFolder { Folderuuid = same.fid };
            }
            return result;
        }

        /// <summary>删除云端文件。</summary>
        public static bool DelSoftDataFile(EFileYunType yunType, string fid, bool showError = true)
        {
            Result r = APIServiceV2.DelSoftDataFile(new FileSoftData_DelReq { ft = yunType, fids = new List<string> { fid } });
            bool ok = r != null && r.status == ResutStatus.成功;
            if (!ok && showError) BidQH360ClientLog.Client.Print.Error("删除云备份失败：" + (r == null ? string.Empty : r.GetFirstErroMsg()));
            return ok;
        }

        /// <summary>把备份文件上传到云端（同一 id 的文件被替换）。</summary>
        public static Result<YunFileDownUrlRsp> PutSoftData(DBKey key, EFileYunType yunType, string fid, string name, string filePath, out string message)
        {
            message = string.Empty;
            Result<YunFileDownUrlRsp> r = APIServiceV2.PutSoftData(new FileSoftData_SetReq { fid = fid, dc = name, fn = Path.GetFileName(filePath), ft = yunType }, new FileInfo(filePath));
            if (r == null) r = new Result<YunFileDownUrlRsp> { status = ResutStatus.Error };
            if (r.status != ResutStatus.成功) message = r.GetFirstErroMsg();
            return r;
        }
        #endregion

        #region 同步与恢复
        /// <summary>
        /// 比较一个备份的本地与云端：本地没有上传过的（云端无此文件，或本地更新）先上传，上传后不再下载（BackupObj 置空）；
        /// 云端较新时 Result 为 true（要下载）；两边时间相同为 null（只同步名称）；其余为 false。
        /// </summary>
        public static CheckBackupParameter<T> CheckBackup<T>(CheckBackupParameter<T> parameter)
        {
            if (parameter == null) return null;
            try
            {
                List<FileSoftData_ItemRsp> items;
                if (!GetAllFSoftDataItem(parameter.YunType, out items, false))
                {
                    parameter.Result = false;
                    return parameter;
                }
                FileSoftData_ItemRsp cloud = items.FirstOrDefault(f => f.fid == parameter.Backupuuid);
                parameter.FSoftDataItem = cloud;
                if (cloud == null || GetShortDateTime(cloud.cdd) < GetShortDateTime(parameter.UpdateTime))
                {
                    bool put = parameter.PutSoftData != null && parameter.PutSoftData(parameter.DbKey, parameter.BackupObj);
                    parameter.BackupObj = null;
                    parameter.Result = put ? (bool?)null : false;
                    return parameter;
                }
                if (GetShortDateTime(cloud.cdd) == GetShortDateTime(parameter.UpdateTime))
                {
                    parameter.Result = null;
                    return parameter;
                }
                parameter.Result = true;
                return parameter;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("比较云备份出错", ex);
                parameter.Result = false;
                return parameter;
            }
        }

        /// <summary>
        /// 从云端恢复一个备份：下载文件，以备份 id 为密码解压到临时目录，读出条目（GenerateItemsFromCsv），再写回数据库（UpdateDataBase）。
        /// </summary>
        public static bool UpdateData<T>(CheckBackupParameter<T> parameter)
        {
            if (parameter == null || parameter.FSoftDataItem == null) return false;
            string zip = Path.Combine(Bidding.ManagerFile.CurrentUserTempPath, parameter.Backupuuid + ".zip");
            string dir = Path.Combine(Bidding.ManagerFile.CurrentUserTempPath, parameter.Backupuuid);
            bool success = false;
            try
            {
                if (parameter.MCancel != null && parameter.MCancel.IsCancel) return false;
                parameter.SetMessage(EBackupStatus.StartDownload);
                Directory.CreateDirectory(Path.GetDirectoryName(zip));
                using (System.Net.WebClient client = new System.Net.WebClient())
                {
                    client.DownloadFile(new Uri(parameter.FSoftDataItem.url), zip);
                }
                parameter.SetMessage(EBackupStatus.DownloadComplete);

                parameter.SetMessage(EBackupStatus.StartUnZip);
                bool unzip = MyCompression.UnMakeZipFile(zip, dir, parameter.Backupuuid);
                parameter.SetMessage(EBackupStatus.UnZipComplete, unzip);
                if (!unzip) return false;

                parameter.TempDir = dir;
                parameter.SetMessage(EBackupStatus.StartAnalysisData);
                parameter.GenerateItemsFromCsv?.Invoke(parameter);
                parameter.SetMessage(EBackupStatus.AnalysisDataComplete);

                if (parameter.MCancel != null && parameter.MCancel.IsCancel) return false;
                parameter.SetMessage(EBackupStatus.StartUpdateData);
                success = parameter.UpdateDataBase != null && parameter.UpdateDataBase(parameter.DbKey, parameter);
                parameter.SetMessage(EBackupStatus.UpdateDataComplete, success);
                return success;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("恢复云备份出错：" + parameter.BackupName, ex);
                return false;
            }
            finally
            {
                parameter.SetMessage(EBackupStatus.Finish, success);
                DeleteFiles(new List<string> { zip });
                try
                {
                    if (Directory.Exists(dir)) Directory.Delete(dir, true);
                }
                catch (Exception ex)
                {
                    BidQH360ClientLog.Client.Print.Error("删除临时目录失败：" + dir, ex);
                }
            }
        }
        #endregion
    }
}
