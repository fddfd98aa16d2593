/*
 * Downloads the full data of one advertising account from the remote split-download service and
 * replaces that account's local SQLite copy with it. BeginDownLoadAccount drives the run in a
 * fixed order. getFileId requests a file and polls until it is ready. getUnZipFile downloads and
 * unzips the pieces and sorts the CSV files by kind. The account, plan, group, idea and keyword
 * files are then parsed into models and written inside one transaction on the account's database.
 * Plans and groups go first because they fill planNames and groupNames, which decide which idea
 * and keyword rows are kept; ideas and keywords are then parsed on two parallel threads. Progress
 * and failures go to the AsyncDownCallback event through SendMessage, and the IsCancel flag is
 * checked between steps and inside loops to stop early and trigger a rollback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using BidSogouLog = Pro.BidSogou.Common.BidSogouLog;
using Pro.BidSogou.Model.Config;
using Pro.BidSogou.Bll.BidData;
using Pro.BidSogou.Enum.Download;
using Pro.BidSogou.Model;
using Pro.BidSogou.Model.BidData;
using Pro.BidSogou.Model.BidData.ColumnName;
using Pro.BidSogou.Model.PublicData;
using Pro.Bidding;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.Common;
using Pro.Common.HttpRequest;
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.Enum;
using S = Jwsem.sogouapi.Sogou.AccountSplitDownloadService;
using Pro.BidSogou.Dal.BidData;
using System.IO;
using Pro.Review;
using Pro.BidSogou.Enum.Review;
using Pro.BidSogou.Common;
using LumenWorks.Framework.IO.Csv;
using Pro.BidSogou.Enum;
using Pro.BidSogou.Enum;
using System.Net;
using System.Threading;
using Pro.Common.Tools;
using Pro.BidSogou.Enum.Log;
using System.Runtime.InteropServices;
using Pro.BidSogou.Model.BidData.TIndex;
using System.Data.SQLite;

namespace Pro.BidSogou.Bll.Download
{
    /// <summary>
    /// 全账户下载
    /// </summary>
    public class BAllAccountDown
    {
        /// <summary>
        /// 计划列索引
        /// </summary>
        private PlanIndex pi;
        /// <summary>
        /// 推广组Excel索引
        /// </summary>
        private GroupIndex gi;

        /// <summary>
        /// Positions of the creative (idea) CSV columns, set from the header in saveIdeaDataFromUrl
        /// and read by initIdea. Only header names that match a case are assigned, so a column
        /// missing from a file keeps whatever position it held before.
        /// </summary>
        private IdeaIndex ei;
        /// <summary>
        /// 关键词Excel索引
        /// </summary>
        private KeywordIndex k;

        /// <summary>
        /// 数据库链接
        /// </summary>
        private DBKey DBKey;
        /// <summary>
        /// 当前下载账户
        /// </summary>
        private MBAcountAddOfJeson currentAccount;

        /// <summary>
        /// Service client built in the constructor from sHeader; getFileId uses it both to request
        /// the account file and to poll its status.
        /// </summary>
        private ServiceAccountSplitDownload accountDown;
        /// <summary>
        /// Credentials copied from the current account in the constructor and sent with every
        /// service call.
        /// </summary>
        private SogouAuthHeader sHeader;

        /// <summary>
        /// Assigned in BeginDownLoadAccount before any keyword is parsed, because initKeyword
        /// passes it to rules.InsertThenReturnCmd.
        /// </summary>
        private SQLiteConnection conn;

        /// <summary>
        /// Maps an account ID to its sorted region codes. analysisAccount fills it from the account
        /// file, and initPlan compares each plan's regions with it to decide whether the plan uses
        /// the account's regions.
        /// </summary>
        private Dictionary<long, int[]> regions = new Dictionary<long, int[]>();

        /// <summary>
        /// Builds one rule command per keyword in initKeyword; the commands are written in batches
        /// by SaveKeywordDataFromUrl.
        /// </summary>
        private DBidKeywordRules rules = new DBidKeywordRules();

        /// <summary>
        /// Code page 936 text encoding, used to read every downloaded CSV file, including the
        /// account file in analysisAccount.
        /// </summary>
        private Encoding encoding = Encoding.GetEncoding(936);

        private DateTime startTime = DateTime.Now;

        public System.Collections.Hashtable reginsTable = null;

        /// <summary>
        /// 下载文件大小总和
        /// </summary>
        private long downSum = 0;

        /// <summary>
        /// Plan ID to the default region stored before the old rows are deleted; initPlan uses it
        /// to keep a plan's earlier default region when that region still applies.
        /// </summary>
        private Dictionary<long, int> regionNames = new Dictionary<long, int>();

        /// <summary>
        /// 开始取消赋值为0，取消完成赋值1
        /// </summary>
        public static int StartCancel = 0;

        /// <summary>
        /// 是否全部成功。由于修改失败再重试，需要判断是否全部成功
        /// </summary>
        public bool IsAllSucessed { get; set; }

        /// <summary>
        /// 是否下载全账户
        /// </summary>
        public bool IsDownAll { get; set; }

        /// <summary>
        /// 是否完成
        /// </summary>
        public bool IsFinish { get; set; }

        /// <summary>
        /// 是否取消
        /// </summary>
        public bool IsCancel { get; set; }

        /// <summary>
        /// 下载计时器
        /// </summary>
        private Timer downTimer = null;

        /// <summary>
        /// Idea IDs accepted in the current run; initIdea drops any later row with an ID already
        /// here. Reset at the start of each BeginDownLoadAccount.
        /// </summary>
        private List<long> ideaIds = new List<long>();

        /// <summary>
        /// Plans accepted in this run, keyed by plan ID. initPlan uses it to drop duplicate plan
        /// rows, and initIdea and initKeyword use it to drop rows whose plan was not accepted and
        /// to read the plan's name, price ratio and default region.
        /// </summary>
        private Dictionary<long, MPlanGroupInfo> planNames = new Dictionary<long, MPlanGroupInfo>();
        /// <summary>
        /// Groups accepted in this run, keyed by group ID; initGroup drops duplicates with it, and
        /// ideas and keywords read the group's name and price from it.
        /// </summary>
        private Dictionary<long, MPlanGroupInfo> groupNames = new Dictionary<long, MPlanGroupInfo>();
        /// <summary>
        /// Account rows parsed by analysisAccount, then written by BAccountBase.Insert.
        /// </summary>
        private List<MAccount> accounts = null;

        /// <summary>
        /// 下载进度回调
        /// </summary>
        public event AsyncDownCallbackMethod AsyncDownCallback;

        /// <summary>
        /// 账户下载
        /// </summary>
        /// <param name="currentaccount">当前账户</param>
        public BAllAccountDown(MBAcountAddOfJeson currentaccount)
        {
            // The four credentials come from the account and the token from the shared token
            // library; the service client is built from this header. The DBKey is keyed by the
            // account ID, so every database call in the class goes to this account's own database.
            this.currentAccount = currentaccount; sHeader = new SogouAuthHeader();
            sHeader.Agentusername = currentaccount.AgentName;
            sHeader.Agentpassword = currentaccount.AgentPassword;
            sHeader.Username = currentaccount.AccountName;
            sHeader.Password = currentaccount.Password;
            sHeader.Token = TokenLibrary.SogouUserToken;
            this.accountDown = new ServiceAccountSplitDownload(sHeader);
            DBKey = new DBKey() { Type = DBType.Account, Key = this.currentAccount.AccountID.ToString() };
        }

        /// <summary>
        /// 开始下载账户数据
        /// </summary>
        /// <param name="planIds">计划ID列表</param>
        /// <param name="isDeleteOther">是否删除其他计划</param>
        public void BeginDownLoadAccount(long[] planIds, bool isDeleteOther)
        {
            // Per-run lookups are reset so IDs from an earlier run on the same instance are not
            // taken as duplicates.
            ideaIds = new List<long>();
            planNames.Clear();
            groupNames.Clear();
            string fileId = string.Empty;
            string filepath = string.Empty;
            try
            {
                // getFileId and getUnZipFile send their own failure messages, so a false result
                // only needs a return; IsFinish is still set by the outer finally block.
                if (!getFileId(planIds, out fileId, out filepath))
                {
                    return;
                }
                // Each cancel check reports the stage that has just finished, so the listener can
                // show where the run stopped.
                if (IsCancel)
                {
                    SendMessage(null, EnumState.Cancel, EnumProgressType.DownFileAccount);
                    return;
                }
                DownFileNames aDownFiles = new DownFileNames();
                if (!getUnZipFile(fileId, filepath, out aDownFiles))
                {
                    return;
                }
                if (IsCancel)
                {
                    SendMessage(null, EnumState.Cancel, EnumProgressType.UnMakeZipFileAccount);
                    return;
                }
                SendMessage(null, EnumState.Ready, EnumProgressType.AnalyticAccount);
                // The account file is parsed before the transaction opens. It also fills the
                // regions map that initPlan needs later.
                accounts = analysisAccount(aDownFiles.AccountFilePaths, encoding);
                SendMessage(null, EnumState.Success, EnumProgressType.AnalyticAccount);
                // The connection is fetched before the transaction begins and kept in conn for
                // initKeyword's rule commands.
                conn = ManagerConnection.GetSQLiteConnection(DBKey);
                try
                {
                    // Everything from here to the commit runs in one transaction. Any exception
                    // thrown by a save step lands in the catch below, which rolls back.
                    ManagerConnection.BeginTransaction(DBKey);
                    //获取地域
                    this.getRegionNames(DBKey, regionNames);
                    SendMessage(null, EnumState.Ready, EnumProgressType.SaveAccount);
                    // All account rows are deleted with no conditions and replaced by the parsed
                    // ones. A false result throws, so the catch rolls back and reports failure for
                    // every save stage.
                    if (!BAccountBase.Delete(DBKey, null))
                    {
                        SendMessage(null, EnumState.Failure, EnumProgressType.SaveAccount);
                        throw new Exception("更新账户数据失败。");
                    }
                    if (!BAccountBase.Insert(DBKey, accounts))
                    {
                        SendMessage(null, EnumState.Failure, EnumProgressType.SaveAccount);
                        throw new Exception("更新账户数据失败。");
                    }
                    SendMessage(null, EnumState.Success, EnumProgressType.SaveAccount);

                    // Returning here still runs the finally block below, which sees IsCancel set
                    // and rolls the transaction back.
                    if (IsCancel)
                    {
                        SendMessage(null, EnumState.Cancel, EnumProgressType.None);
                        return;
                    }
                    // deletehistoryData reports its own failure and returns false. The rollback
                    // happens here because IsCancel is false, so the finally block would not undo
                    // anything.
                    if (!deletehistoryData(planIds, isDeleteOther))
                    {
                        ManagerConnection.RollBackTransaction(DBKey);
                        return;
                    }
                    if (IsCancel)
                    {
                        SendMessage(null, EnumState.Cancel, EnumProgressType.None);
                        return;
                    }

                    // Plans and groups are saved first and in order, because initIdea and
                    // initKeyword drop every row whose plan or group is not already in planNames
                    // and groupNames. These methods return false only on cancellation, and the
                    // finally block then rolls back.
                    if (!savePlanDataFromUrl(aDownFiles.PlanFilePaths)) { return; };
                    if (!saveGroupDataFromUrl(aDownFiles.GroupFilePaths)) { return; };
                    // Ideas and keywords are parsed at the same time on two threads that write
                    // into the same transaction. An exception on either thread sets IsCancel,
                    // which stops the other thread's read loop and leads to the rollback.
                    Thread threadIdea = new Thread(delegate()
                    {
                        try
                        {
                            if (!saveIdeaDataFromUrl(aDownFiles.IdeaFilePaths)) return;
                        }
                        catch (Exception e)
                        {
                            IsCancel = true;
                            SendMessage(null, EnumState.Failure, EnumProgressType.SaveIdea);
                            BidSogouLog.BidSogou.Print.Error("创意下载线程出现异常", e);
                        }
                    });
                    threadIdea.Start();
                    Thread threadKeyword = new Thread(delegate()
                    {
                        try
                        {
                            if (!SaveKeywordDataFromUrl(aDownFiles.KeywordFilePaths)) return;
                        }
                        catch (Exception e)
                        {
                            IsCancel = true;
                            SendMessage(null, EnumState.Failure, EnumProgressType.SaveKeyword);
                            BidSogouLog.BidSogou.Print.Error("关键词下载线程出现异常", e);
                        }
                    });
                    threadKeyword.Start();
                    // Both threads are joined so that the commit only happens after every idea and
                    // keyword batch has been written or abandoned.
                    threadIdea.Join();
                    threadKeyword.Join();
                    if (IsCancel)
                    {
                        SendMessage(null, EnumState.Cancel, EnumProgressType.None);
                        return;
                    }
                    // The commit's result is the only thing that sets IsAllSucessed here. A
                    // cancelled run returns before this commit, and the finally block below
                    // rolls it back.
                    this.IsAllSucessed = ManagerConnection.CommitTransaction(DBKey);

                    // The rules cache is refreshed right after the commit, so it always reflects
                    // what the database now holds.
                    BBidKeywordRules.Refresh(DBKey);

                    // Once the commit has run, a cancel here only skips the final Over messages.
                    if (IsCancel)
                    {
                        SendMessage(null, EnumState.Cancel, EnumProgressType.None);
                        return;
                    }
                    // Over is reported only when the commit returned true; a false commit sends no
                    // closing message.
                    if (this.IsAllSucessed)
                    {
                        SendMessage(null, EnumState.Ready, EnumProgressType.Over);
                        SendMessage(null, EnumState.Success, EnumProgressType.Over);
                    }
                }
                catch (Exception ex)
                {
                    // The rollback is attempted here, and IsCancel is reset so the finally block
                    // does not roll back a second time.
                    try
                    {
                        ManagerConnection.RollBackTransaction(DBKey);
                        this.IsCancel = false;
                    }
                    catch (Exception)
                    {
                        BidSogouLog.BidSogou.Print.Error("数据库出现异常，回滚事务失败", ex);
                    }
                    // The failing stage is not tracked, so a failure carrying the exception text
                    // is sent for each of the five save stages.
                    SendMessage(null, EnumState.Failure, EnumProgressType.SaveAccount, ex.Message);
                    SendMessage(null, EnumState.Failure, EnumProgressType.SavePlan, ex.Message);
                    SendMessage(null, EnumState.Failure, EnumProgressType.SaveGroup, ex.Message);
                    SendMessage(null, EnumState.Failure, EnumProgressType.SaveKeyword, ex.Message);
                    SendMessage(null, EnumState.Failure, EnumProgressType.SaveIdea, ex.Message);
                    BidSogouLog.BidSogou.Print.Error("全账户下载出现未知错误。", ex);
                }
                finally
                {
                    // Covers every cancel return inside the transaction, and failures on the idea
                    // and keyword threads, which only set IsCancel. Resetting the flag lets the
                    // same instance run again.
                    if (this.IsCancel)
                    { 
                        try
                        {
                            ManagerConnection.RollBackTransaction(DBKey);
                            this.IsCancel = false;
                        }
                        catch (Exception e)
                        {
                            BidSogouLog.BidSogou.Print.Error("数据库出现异常，回滚事务失败", e);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions raised outside the transaction block, such as an unreadable account
                // file in analysisAccount, are only logged here; no failure message is sent.
                BidSogouLog.BidSogou.Print.Error("账户下载出现异常。", ex);
            }
            finally
            {
                // Set on every exit path, including early returns and exceptions.
                this.IsFinish = true;
            }
        }

        /// <summary>
        /// 下载数据文件地址与文件保存路径
        /// </summary>
        /// <param name="planIds">推广计划ID列表</param>
        /// <param name="fileId">输出文件ID</param>
        /// <param name="filePath">下载文件状态返回JSon数据</param>
        public bool getFileId(long[] planIds, out string fileId, out string filePath)
        {
            // Both outputs are set first so they are defined on every return path.
            filePath = string.Empty;
            fileId = string.Empty;
            MyResHeader resHeader = null;
            try
            {
                // One key/value option is attached to the request with a fixed value.
                S.StringMapItemType optIncludeReportTimeFrom = new S.StringMapItemType();
                optIncludeReportTimeFrom.key = "includeReportTimeFrom";
                optIncludeReportTimeFrom.value = "20130601";
                S.SplitAccountFileType request = new S.SplitAccountFileType();
                // A null or empty plan list sends no plan filter; otherwise only the given plan
                // IDs are requested.
                if (planIds == null || planIds.Length == 0)
                    request.cpcPlanIds = null;
                else
                    request.cpcPlanIds = planIds;
                request.includeQuality = true;
                request.includeTemp = false;
                request.opt = new S.OptType();
                request.opt.optString = new S.StringMapItemType[] { optIncludeReportTimeFrom };
                this.SendMessage(null, EnumState.Ready, EnumProgressType.GetFileID);
                resHeader = accountDown.GetAccountFile(request, ref fileId);
                // The request counts as successful only when the response has no failures and a
                // non-empty file ID came back.
                if (!(resHeader.failures == null && fileId != null) || string.IsNullOrEmpty(fileId))
                {
                    this.SendMessage(resHeader, EnumState.Failure, EnumProgressType.GetFileID);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // resHeader is still null here when GetAccountFile itself threw.
                SendMessage(resHeader, EnumState.Failure, EnumProgressType.GetFileID, ex.Message);
                BidSogouLog.BidSogou.Print.Error("获取账户文件下载ID失败，与搜狗交互出错。", ex);
                return false;
            }

            // Second phase: poll the file status until the service reports it ready.
            try
            {
                TimeSpan timeSpan; DateTime timeStart = DateTime.Now;
                // A System.Threading.Timer calls this about every second, starting after 100 ms,
                // on a pool thread, so the listener receives elapsed-time messages from that
                // thread while the loop below waits.
                TimerCallback timerDelageDown = delegate(object o)
                {
                    timeSpan = DateTime.Now - timeStart;
                    this.SendMessage(resHeader, EnumState.Active, EnumProgressType.GetFileStatus, timeSpan);
                };
                downTimer = new Timer(timerDelageDown, null, 100, 1000);
                SendMessage(null, EnumState.Ready, EnumProgressType.GetFileStatus);
                // Polls every two seconds. Status 1 means ready and -1 means failed; any other
                // value keeps polling. Only cancellation or an exception ends the loop early,
                // since there is no attempt limit.
                int status = 0;
                do
                {
                    if (IsCancel)
                    {
                        // Change(-1, -1) stops the timer; each exit path below does the same so no
                        // elapsed-time messages arrive after the method returns.
                        downTimer.Change(-1, -1);
                        return false;
                    }
                    Thread.Sleep(2000);
                    resHeader = accountDown.GetAccountFileStatus(fileId, ref status, ref filePath);
                    if (status == -1)
                    {
                        SendMessage(resHeader, EnumState.Failure, EnumProgressType.GetFileStatus);
                        downTimer.Change(-1, -1);
                        return false;
                    }
                } while (status != 1);
                // Even with status 1, failures on the last status response make the step fail.
                if (resHeader.failures != null)
                {
                    SendMessage(resHeader, EnumState.Failure, EnumProgressType.GetFileStatus);
                    downTimer.Change(-1, -1);
                    return false;
                }
                downTimer.Change(-1, -1);
                // The success message carries the total time spent waiting, as a TimeSpan.
                SendMessage(resHeader, EnumState.Success, EnumProgressType.GetFileStatus, DateTime.Now - timeStart);
                return true;
            }
            catch (Exception ex)
            {
                downTimer.Change(-1, -1);
                SendMessage(resHeader, EnumState.Failure, EnumProgressType.GetFileStatus, ex.Message);
                BidSogouLog.BidSogou.Print.Error("查询文件下载状态失败，与搜狗交互出错。", ex);
                return false;
            }


        }

        /// <summary>
        /// 解析文件数据文件路径
        /// </summary>
        /// <param name="fileId">文件Id</param>
        /// <param name="filePath">下载文件保存路径</param>
        /// <param name="aDownFiles">分类文件数组</param>
        public bool getUnZipFile(string fileId, string filePath, out DownFileNames aDownFiles)
        {
            // aDownFiles is assigned first so the caller gets an object even when this method
            // returns false.
            aDownFiles = new DownFileNames();
            // Zips go into a folder named after the file ID under the user's download path, and
            // extracted files go into its FileData subfolder; both are created when missing.
            string fileFolderPath = Path.Combine(ManagerFile.CurrentUserDownAccountDataPath, fileId);
            if (!Directory.Exists(fileFolderPath))
            {
                Directory.CreateDirectory(fileFolderPath);
            }

            string unZipFilesPathName = Path.Combine(fileFolderPath, "FileData");
            if (!Directory.Exists(unZipFilesPathName))
            {
                Directory.CreateDirectory(unZipFilesPathName);
            }

            try
            {
                SendMessage(null, EnumState.Ready, EnumProgressType.DownFileAccount);
                // filePath holds the JSON text returned by the status call, not a disk path. It
                // must report done as 1 and contain at least one material item.
                AccountFilePath accountFilePath = MyJson.Deserialize<AccountFilePath>(filePath);
                if (!(accountFilePath != null && accountFilePath.done == 1 && accountFilePath.materialList != null) || !(accountFilePath.materialList.Count > 0))
                {
                    BidSogouLog.BidSogou.Print.Error("文件数据为空。");
                    SendMessage(null, EnumState.Failure, EnumProgressType.DownFileAccount);
                    return false;
                }

                List<string> ZipfilePaths = new List<string>();
                // downSum is reset so the byte counter downAccountFile reports covers only this
                // run's files.
                downSum = 0;
                // Only items with status 1 and at least one fid are downloaded; other items are
                // skipped without a message. Each fid is used directly as a download URL.
                foreach (AccountFilePathItem itemMaterial in accountFilePath.materialList)
                {
                    if (!(itemMaterial.status == 1 && itemMaterial.fid != null) || !(itemMaterial.fid.Count > 0))
                    {
                        continue;
                    }
                    foreach (string fid in itemMaterial.fid)
                    {
                        int type = itemMaterial.type;
                        string url = fid;
                        // The saved name is the item type, an underscore and a new GUID, for
                        // example "3_<guid>.zip", so files from the same item never overwrite each
                        // other.
                        string saveFilePath = Path.Combine(fileFolderPath, type + "_" + MyTools.NewGuid() + ".zip");
                        // downAccountFile returns an empty string after a non-network error. A
                        // WebException is rethrown and ends up in the catch below.
                        string path = downAccountFile(url, saveFilePath, true);
                        if (string.IsNullOrEmpty(path))
                        {
                            BidSogouLog.BidSogou.Print.Error("文件数据为空。");
                            SendMessage(null, EnumState.Failure, EnumProgressType.DownFileAccount);
                            return false;
                        }
                        ZipfilePaths.Add(path);
                    }
                }
                SendMessage(null, EnumState.Success, EnumProgressType.DownFileAccount);

                SendMessage(null, EnumState.Ready, EnumProgressType.UnMakeZipFileAccount);
                // Every zip is extracted into the same FileData folder, and the first extraction
                // that fails ends the step.
                foreach (string filePathName in ZipfilePaths)
                {
                    bool IsSuccess = MyCompression.UnMakeZipFile(filePathName, unZipFilesPathName, "");
                    if (!IsSuccess)
                    {
                        SendMessage(null, EnumState.Failure, EnumProgressType.UnMakeZipFileAccount);
                        return false;
                    }
                }
                SendMessage(null, EnumState.Success, EnumProgressType.UnMakeZipFileAccount);

                // Extracted files are sorted by the word between underscores in their names. For
                // example "123_keyword_1.csv" matches with "keyword" and goes to KeywordFilePaths.
                // Names that do not match, or end in anything other than .csv or .csv.gz, are
                // ignored. Campaign files become plan files, adgroup files group files, and
                // creative files idea files.
                DirectoryInfo dirInfo = new DirectoryInfo(unZipFilesPathName);
                FileInfo[] files = dirInfo.GetFiles();
                aDownFiles.FileFolderPath = unZipFilesPathName;
                foreach (FileInfo file in files)
                {
                    Regex r = new Regex(@".*[_](account|adgroup|campaign|keyword|creative)[_]\d*\.(?:csv|csv\.gz)$", RegexOptions.IgnoreCase);
                    Match m = r.Match(file.Name);
                    if (!m.Success)
                    {
                        continue;
                    }
                    // The match ignores case, so the captured word is lowered before the switch
                    // compares it.
                    string EnumFile = m.Groups[1].ToString().ToLower();
                    switch (EnumFile)
                    {
                        case "account":
                            aDownFiles.AccountFilePaths.Add(file.FullName);
                            break;
                        case "campaign":
                            aDownFiles.PlanFilePaths.Add(file.FullName);
                            break;
                        case "adgroup":
                            aDownFiles.GroupFilePaths.Add(file.FullName);
                            break;
                        case "keyword":
                            aDownFiles.KeywordFilePaths.Add(file.FullName);
                            break;
                        case "creative":
                            aDownFiles.IdeaFilePaths.Add(file.FullName);
                            break;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception in this part, including a rethrown download WebException, is
                // reported as a GetDownFilePath failure.
                SendMessage(null, EnumState.Failure, EnumProgressType.GetDownFilePath, ex.Message);
                BidSogouLog.BidSogou.Print.Error("获取文件目录出错。", ex);
                return false;
            }
        }

        /// <summary>
        /// 获取旧数据的地域ID
        /// </summary>
        /// <param name="dbbkey"></param>
        /// <param name="regionNames"></param>
        private void getRegionNames(DBKey dbbkey, Dictionary<long, int> regionNames)
        {
            // Reads only the ID and default region of each stored plan. Errors are logged and
            // swallowed, leaving the map partly filled or empty, and initPlan then just keeps its
            // computed default region.
            try
            {
                EPlan[] enums = { EPlan.PlanId, EPlan.DefaultRegion };
                List<MPlan> plans = BPlanBase.GetList(dbbkey, null, null, null, null, enums);
                foreach (MPlan plan in plans)
                {
                    // A later entry for the same plan ID overwrites an earlier one.
                    regionNames[plan.PlanId] = plan.DefaultRegion.ToInt();
                }
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("获取旧数据地域失败。", ex);
            }
        }

        /// <summary>
        /// 保存获取的计划数据
        /// </summary>
        /// <param name="localpaths">计划数据文件路径</param>
        private bool savePlanDataFromUrl(List<string> localpaths)
        {
            // Counts accepted plans across all plan files; the running count is sent as progress
            // data.
            long i = 0;
            List<MPlan> plans = new List<MPlan>();
            string[] headers = null;
            SendMessage(null, EnumState.Ready, EnumProgressType.SavePlan);
            foreach (string localpath in localpaths)
            {
                if (string.IsNullOrEmpty(localpath))
                {
                    continue;
                }
                // The reader treats the first row as the header. Parse errors raise
                // csv_ParseError, which logs the error and skips the bad line.
                using (CsvReader csv = new CsvReader(new StreamReader(localpath, encoding), true))
                {
                    csv.DefaultParseErrorAction = ParseErrorAction.RaiseEvent;
                    csv.ParseError += new EventHandler<ParseErrorEventArgs>(csv_ParseError);
                    headers = csv.GetFieldHeaders();
                    // The exception reaches the catch in BeginDownLoadAccount, which rolls back
                    // the transaction.
                    if (headers == null || headers.Length == 0)
                        throw new Exception("计划文件为空。");
                   
                    //头部
                    for (int j = 0; j < headers.Length; j++)
                    {
                        string header = headers[j];
                        switch (header)
                        {
                            case "campaignId":
                                pi.IdIndex = j;
                                break;
                            case "name":
                                pi.NameIndex = j;
                                break;
                            case "budget":
                                pi.BudgetIndex = j;
                                break;
                            case "regionCode":
                                pi.regionCodeIndex = j;
                                break;
                            case "regionName":
                                pi.regionNameIndex = j;
                                break;
                            case "excludeIp":
                                pi.excludeIpIndex = j;
                                break;
                            case "negWords":
                                pi.negWordsIndex = j;
                                break;
                            case "exactNegWords":
                                pi.exactNegWordsIndex = j;
                                break;
                            case "schedule":
                                pi.scheduleIndex = j;
                                break;
                            case "BOT":
                                pi.bOTIndex = j;
                                break;
                            case "showProb":
                                pi.showProbIndex = j;
                                break;
                            case "pause":
                                pi.pauseIndex = j;
                                break;
                            case "joinUnion":
                                pi.joinUnionIndex = j;
                                break;
                            case "untionPrice":
                                pi.untionPriceIndex = j;
                                break;
                            case "status":
                                pi.statusIndex = j;
                                break;
                            case "mobilePriceRate":
                                pi.mobilePriceRateIndex = j;
                                break;
                            default:
                                break;
                        }
                    }

                    // One timestamp per file is used as CreateTime and UpdateTime for all its
                    // rows.
                    DateTime timeSort = DateTime.Now;

                    while (csv.ReadNextRecord())
                    {
                        // Returning false disposes the reader, and the finally block in
                        // BeginDownLoadAccount rolls back.
                        if (IsCancel)
                            return false;
                        string[] line = new string[csv.FieldCount];
                        csv.CopyCurrentRecordTo(line);
                        MPlan p = null;
                        // initPlan leaves p null for a plan ID that was already accepted, so the
                        // first row for each plan wins across all plan files.
                        initPlan(line, timeSort, out p);
                        if (p != null)
                        {
                            plans.Add(p);
                            SendMessage(null, EnumState.Active, EnumProgressType.SavePlan, ++i);
                        }
                    }
                }
            }
            // All plans from all files are inserted in a single call after reading; groups, ideas
            // and keywords are written in batches instead.
            if (!BPlanBase.Insert(DBKey, plans))
                throw new Exception("更新计划数据失败。");
            plans.Clear();
            SendMessage(null, EnumState.Success, EnumProgressType.SavePlan);
            return true;
        }

        /// <summary>
        /// 保存获取的推广组数据
        /// </summary>
        /// <param name="localpaths">推广组数据文件路径</param>
        private bool saveGroupDataFromUrl(List<string> localpaths)
        {
            // Counts accepted groups across all group files for progress messages.
            long i = 0;
            List<MGroup> groups = new List<MGroup>();
            string[] headers = null;
            SendMessage(null, EnumState.Ready, EnumProgressType.SaveGroup);
            foreach (string localpath in localpaths)
            {
                if (string.IsNullOrEmpty(localpath))
                {
                    continue;
                }
                using (CsvReader csv = new CsvReader(new StreamReader(localpath, encoding), true))
                {
                    csv.DefaultParseErrorAction = ParseErrorAction.RaiseEvent;
                    csv.ParseError += new EventHandler<ParseErrorEventArgs>(csv_ParseError);
                    headers = csv.GetFieldHeaders();
                    if (headers == null || headers.Length == 0)
                        throw new Exception("推广组文件为空。");
                    
                    //推广组文件头部
                    for (int j = 0; j < headers.Length; j++)
                    {
                        string header = headers[j];
                        switch (header)
                        {
                            case "campaignId":
                                gi.planIdIndex = j;
                                break;
                            case "adgroupId":
                                gi.adgroupIdIndex = j;
                                break;
                            case "name":
                                gi.nameIndex = j;
                                break;
                            case "price":
                                gi.priceIndex = j;
                                break;
                            case "pause":
                                gi.pauseIndex = j;
                                break;
                            case "status":
                                gi.statusIndex = j;
                                break;
                        }
                    }
                    // One timestamp per file is shared by all groups read from it.
                    DateTime timeSort = DateTime.Now;
                    while (csv.ReadNextRecord())
                    {
                        if (IsCancel)
                            return false;
                        string[] line = new string[csv.FieldCount];
                        csv.CopyCurrentRecordTo(line);
                        MGroup p = null;
                        // initGroup leaves p null for a repeated group ID, so the first row wins.
                        initGroup(line, timeSort, out p);
                        if (p != null)
                        {
                            groups.Add(p);
                            SendMessage(null, EnumState.Active, EnumProgressType.SaveGroup, ++i);
                        }

                        // Batches are flushed once they pass 1000 rows, so each insert holds 1001
                        // groups and memory stays bounded for large accounts.
                        if (groups.Count > 1000)
                        {
                            if (!BGroupBase.Insert(DBKey, groups))
                                throw new Exception("更新推广组数据失败。");
                            groups.Clear();
                        }
                    }
                }
                // The rest of each file is flushed before the next file is opened.
                if (groups.Count > 0)
                {
                    if (!BGroupBase.Insert(DBKey, groups))
                        throw new Exception("更新推广组数据失败。");
                    groups.Clear();
                }
            }
            SendMessage(null, EnumState.Success, EnumProgressType.SaveGroup);
            return true;
        }

        /// <summary>
        /// 保存获取的创意数据
        /// </summary>
        /// <param name="localpaths">创意数据文件路径</param>
        private bool saveIdeaDataFromUrl(List<string> localpaths)
        {
            // p is reused for every row; initIdea sets it back to null first, so a rejected row
            // never adds the previous idea again.
            List<MIdea> ideas = new List<MIdea>();
            MIdea p = null;
            long i = 0;
            string[] headers = null;
            // Runs on its own thread, in parallel with SaveKeywordDataFromUrl.
            SendMessage(null, EnumState.Ready, EnumProgressType.SaveIdea);
            foreach (string localpath in localpaths)
            {
                if (string.IsNullOrEmpty(localpath))
                {
                    continue;
                }
                using (CsvReader csv = new CsvReader(new StreamReader(localpath, encoding), true))
                {
                    csv.DefaultParseErrorAction = ParseErrorAction.RaiseEvent;
                    csv.ParseError += new EventHandler<ParseErrorEventArgs>(csv_ParseError);
                    headers = csv.GetFieldHeaders();
                    if (headers == null || headers.Length == 0)
                        throw new Exception("创意文件为空。");
                    
                    // Same header mapping as the other files; only matching column names set
                    // positions in ei.
                    for (int j = 0; j < headers.Length; j++)
                    {
                        string header = headers[j];
                        switch (header)
                        {
                            case "campaignId":
                                ei.planIdIndex = j;
                                break;
                            case "adgroupId":
                                ei.adgroupIdIndex = j;
                                break;
                            case "creativeId":
                                ei.creativeIdIndex = j;
                                break;
                            case "title":
                                ei.titleIndex = j;
                                break;
                            case "description1":
                                ei.description1 = j;
                                break;
                            case "description2":
                                ei.description2 = j;
                                break;
                            case "visitUrl":
                                ei.visitUrl = j;
                                break;
                            case "showUrl":
                                ei.showUrl = j;
                                break;
                            case "MobileVisitUrl":
                                ei.mobileVisitUrl = j;
                                break;
                            case "MobileShowUrl":
                                ei.mobileShowUrl = j;
                                break;
                            case "pause":
                                ei.pauseIndex = j;
                                break;
                            case "status":
                                ei.statusIndex = j;
                                break;
                        }
                    }
                    // One timestamp per file is shared by all ideas read from it.
                    DateTime timeSort = DateTime.Now;
                    while (csv.ReadNextRecord())
                    {
                        if (IsCancel)
                            return false;
                        string[] line = new string[csv.FieldCount];
                        csv.CopyCurrentRecordTo(line);
                        // initIdea rejects rows whose plan or group was not accepted and rows with
                        // an idea ID already seen.
                        initIdea(line, timeSort, out p);
                        if (p != null)
                        {
                            ideas.Add(p);
                            SendMessage(null, EnumState.Active, EnumProgressType.SaveIdea, ++i);
                        }
                        // Ideas are flushed in batches of 501, a smaller batch than the 1001 used
                        // for groups and keywords.
                        if (ideas.Count > 500)
                        {
                            if (!BIdeaBase.Insert(DBKey, ideas))
                                throw new Exception("更新点击ideas失败。");
                            ideas.Clear();
                        }
                    }
                }
                // The rest of each file is written before the next file is opened.
                if (ideas.Count > 0)
                {
                    if (!BIdeaBase.Insert(DBKey, ideas))
                        throw new Exception("更新点击ideas失败。");
                    ideas.Clear();
                }
            }
            SendMessage(null, EnumState.Success, EnumProgressType.SaveIdea);
            return true;
        }

        /// <summary>
        /// 保存获取的关键词数据
        /// </summary>
        /// <param name="localpaths">关键词数据文件路径</param>
        private bool SaveKeywordDataFromUrl(List<string> localpaths)
        {
            // Counts accepted keywords across all keyword files for progress messages.
            long i = 0;
            List<MBidKeyword> bidKeywords = new List<MBidKeyword>();
            // Holds one rule command per keyword, in the same order as bidKeywords.
            List<ICommand> rulesList = new List<ICommand>();
            string[] headers = null;
            // Runs on its own thread, in parallel with saveIdeaDataFromUrl.
            SendMessage(null, EnumState.Ready, EnumProgressType.SaveKeyword);

            foreach (string localpath in localpaths)
            {
                // Unlike the other save methods, paths are not checked for being empty before the
                // file is opened.
                using (CsvReader csv = new CsvReader(new StreamReader(localpath, encoding), true))
                {
                    csv.DefaultParseErrorAction = ParseErrorAction.RaiseEvent;
                    csv.ParseError += new EventHandler<ParseErrorEventArgs>(csv_ParseError);
                    headers = csv.GetFieldHeaders();
                    if (headers == null || headers.Length == 0)
                        throw new Exception("关键词文件为空。");
                    
                    // Header names are matched exactly, so "visiturl" and "MobileVisiturl" here
                    // differ in case from the idea file's URL columns.
                    for (int j = 0; j < headers.Length; j++)
                    {
                        string header = headers[j];
                        switch (header)
                        {
                            case "campaignId":
                                k.planIdIndex = j;
                                break;
                            case "adgroupId":
                                k.adgroupIdIndex = j;
                                break;
                            case "keywordId":
                                k.keywordIdIndex = j;
                                break;
                            case "keyword":
                                k.keywordIndex = j;
                                break;
                            case "price":
                                k.priceIndex = j;
                                break;
                            case "visiturl":
                                k.visiturlIndex = j;
                                break;
                            case "MobileVisiturl":
                                k.mobileVisiturlIndex = j;
                                break;
                            case "matchType":
                                k.matchTypeIndex = j;
                                break;
                            case "pause":
                                k.pauseIndex = j;
                                break;
                            case "status":
                                k.statusIndex = j;
                                break;
                            case "PCQuality":
                                k.PCQualityIndex = j;
                                break;
                            case "MobileQuality":
                                k.MobileQualityIndex = j;
                                break;
                        }
                    }

                    // One timestamp per file is shared by all keywords read from it.
                    DateTime timeSort = DateTime.Now;

                    while (csv.ReadNextRecord())
                    {
                        if (IsCancel)
                            return false;
                        string[] line = new string[csv.FieldCount];
                        csv.CopyCurrentRecordTo(line);
                        MBidKeyword kw = null;
                        ICommand rule = null;
                        initKeyword(line, timeSort, out kw, out rule);
                        // A keyword and its rule are added together, so the two lists keep the
                        // same length and order.
                        if (kw != null)
                        {
                            bidKeywords.Add(kw);
                            rulesList.Add(rule);
                            SendMessage(null, EnumState.Active, EnumProgressType.SaveKeyword, ++i);
                        }
                        // Once past 1000 rows, the keywords are inserted first and then their
                        // rules, and both lists are cleared together.
                        if (bidKeywords.Count > 1000)
                        {
                            if (!BBidKeywordBase.Insert(DBKey, bidKeywords))
                                throw new Exception("更新关键词数据失败。");
                            if (!BBidKeywordRules.Insert(DBKey, rulesList))
                                throw new Exception("更新关键词数据失败。");
                            bidKeywords.Clear();
                            rulesList.Clear();
                        }
                    }
                    // After each file, the running total is sent again.
                    SendMessage(null, EnumState.Active, EnumProgressType.SaveKeyword, i);
                }
                // The remainder of each file is flushed; these inserts run even when both lists
                // are empty.
                if (!BBidKeywordBase.Insert(DBKey, bidKeywords))
                    throw new Exception("更新关键词数据失败。");
                if (!BBidKeywordRules.Insert(DBKey, rulesList))
                    throw new Exception("更新关键词数据失败。");
                bidKeywords.Clear();
                rulesList.Clear();
            }
            SendMessage(null, EnumState.Success, EnumProgressType.SaveKeyword);
            return true;
        }

        /// <summary>
        /// 从文件URL下载账户数据文件
        /// </summary>
        /// <param name="url">文件URL</param>
        /// <param name="saveFilePath">保存文件路径</param>
        /// <param name="isAccountFile">是否账户文件</param>
        /// <returns>保存文件路径</returns>
        private string downAccountFile(string url, string saveFilePath, bool isAccountFile)
        {
            // Both slots receive the running byte total, because this method never reads the
            // response length.
            long[] fileLength = new long[2];

            HttpWebRequest fromRemote = null;
            try
            {
                fromRemote = (HttpWebRequest)HttpWebRequest.Create(url);
                // Setting Proxy to null bypasses any system proxy. GetFileFromUrl only does this
                // when the proxy setting is off.
                fromRemote.Proxy = null;
                fromRemote.Headers.Set("Pragma", "no-cache");
                using (HttpWebResponse httpWebResponse = (HttpWebResponse)fromRemote.GetResponse())
                {
                    using (Stream stream = httpWebResponse.GetResponseStream())
                    {
                        using (FileStream fs = new FileStream(saveFilePath, FileMode.Create))
                        {
                            // Reads in 1 KB chunks. downSum keeps adding across every file of the
                            // run, since getUnZipFile resets it only once before the loop.
                            byte[] byBuffer = new byte[1024];
                            int iBytesSize = 0;
                            iBytesSize = stream.Read(byBuffer, 0, 1024);
                            while (iBytesSize > 0)
                            {
                                // On cancel the loop stops and the partly written file's path is
                                // still returned; BeginDownLoadAccount checks IsCancel once
                                // getUnZipFile returns.
                                if (IsCancel)
                                    break;
                                fs.Write(byBuffer, 0, iBytesSize);
                                downSum += iBytesSize;
                                iBytesSize = stream.Read(byBuffer, 0, 1024);
                                fileLength[0] = downSum;
                                fileLength[1] = downSum;
                                SendMessage(null, EnumState.Active, EnumProgressType.DownFileAccount, fileLength);
                            }
                        }
                    }
                    httpWebResponse.Close();
                }
            }
            catch (WebException ex)
            {
                // Network errors are logged, reported and rethrown to getUnZipFile's catch. Other
                // errors abort the request and return an empty string, which getUnZipFile treats
                // as a failed download.
                BidSogouLog.BidSogou.Print.Error("文件下载网络异常，状态：" + ex.Status.ToString() + "，信息：" + ex.Message, ex);
                SendMessage(null, EnumState.Failure, EnumProgressType.DownFileAccount, "文件下载失败。");
                throw;
            }
            catch (Exception ex)
            {
                if (fromRemote != null)
                {
                    fromRemote.Abort();
                    fromRemote = null;
                }
                BidSogouLog.BidSogou.Print.Error("从URL获取文件出现网络错误。", ex);
                SendMessage(null, EnumState.Failure, EnumProgressType.DownFileAccount, "下载文件出错。");
                return "";
            }
            return saveFilePath;
        }

        /// <summary>
        /// 根据文件路径从文件URL下载文件
        /// </summary>
        /// <param name="saveFilePath">保存文件路径</param>
        /// <param name="url">文件URL</param>
        /// <param name="type">下载文件类型</param>
        /// <returns>保存文件路径，解压后文件路径</returns>
        public string GetFileFromUrl(string saveFilePath, string url, EDownType type)
        {
            // Picks the progress stage to report from the download type; any other type keeps the
            // account stage.
            EnumProgressType dowm = EnumProgressType.DownFileAccount;
            switch (type)
            {
                case EDownType.DownAccount:
                    dowm = EnumProgressType.DownFileAccount;
                    break;
                case EDownType.DownPlan:
                    dowm = EnumProgressType.DownFileCampaign;
                    break;
                case EDownType.DownGroup:
                    dowm = EnumProgressType.DownFileAdgroup;
                    break;
                case EDownType.DownKeyword:
                    dowm = EnumProgressType.DownFileKeyword;
                    break;
                case EDownType.DownIdea:
                    dowm = EnumProgressType.DownFileCreative;
                    break;
                case EDownType.DownSublink:
                    dowm = EnumProgressType.DownFileSublink;
                    break;
                case EDownType.DownMobileSublink:
                    dowm = EnumProgressType.DownFileMobileSublink;
                    break;
                default:
                    break;
            }
            // An empty URL is reported as a failure at once, and the empty string tells the caller
            // nothing was saved.
            if (string.IsNullOrEmpty(url))
            {
                SendMessage(null, EnumState.Failure, dowm);
                return "";
            }
            // downStatus counts the bytes of this file only, unlike downSum in downAccountFile.
            long downStatus = 0;
            long totalSize = 0;
            long[] fileLength = new long[2];

            HttpWebRequest fromRemote = null;
            try
            {
                fromRemote = (HttpWebRequest)HttpWebRequest.Create(url);
                // The system proxy is cleared only when the configured proxy is switched off.
                if (!HttpRequestConfig.IsProxyOpen)
                    fromRemote.Proxy = null;
                fromRemote.Headers.Set("Pragma", "no-cache");
                using (HttpWebResponse httpWebResponse = (HttpWebResponse)fromRemote.GetResponse())
                {
                    // ContentLength is -1 when the server sends no length, so the total slot can
                    // be -1 while the bytes-so-far slot grows.
                    totalSize = httpWebResponse.ContentLength;
                    fileLength[1] = totalSize;
                    using (Stream stream = httpWebResponse.GetResponseStream())
                    {
                        using (FileStream fs = new FileStream(saveFilePath, FileMode.Create))
                        {
                            byte[] byBuffer = new byte[512];
                            int iBytesSize = 0;
                            iBytesSize = stream.Read(byBuffer, 0, 512);
                            while (iBytesSize > 0)
                            {
                                // On cancel the partial file is left on disk and an empty string
                                // is returned without a failure message.
                                if (IsCancel)
                                    return "";
                                fs.Write(byBuffer, 0, iBytesSize);
                                downStatus += iBytesSize;
                                fileLength[0] = downStatus;
                                iBytesSize = stream.Read(byBuffer, 0, 512);
                                SendMessage(null, EnumState.Active, dowm, fileLength);
                            }
                        }
                    }
                    httpWebResponse.Close();
                }
            }
            catch (Exception ex)
            {
                // Every exception aborts the request and is reported as a failure, but only
                // network errors are logged.
                if (fromRemote != null)
                {
                    fromRemote.Abort();
                    fromRemote = null;
                }
                if (ex is WebException)
                    BidSogouLog.BidSogou.Print.Error("从URL获取文件出现网络错误。", ex);
                SendMessage(null, EnumState.Failure, dowm, "文件下载失败。");
                return "";
            }

            try
            {
                // The download is unzipped as gzip into a path where every ".gz" is replaced by
                // ".csv", for example "x_keyword.gz" becomes "x_keyword.csv". A false result is a
                // failure. An exception is logged as info and the file is treated as not
                // compressed, and the same replaced path is returned either way.
                bool IsSuccess = MyCompression.UnMakeGZipFile(saveFilePath, saveFilePath.Replace(".gz", ".csv"));
                if (!IsSuccess)
                {
                    SendMessage(null, EnumState.Failure, dowm, "文件下载失败。");
                    return "";
                }
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Info("文件存在未压缩文件。", ex);
                //下载文件不需要解压。
            }
            SendMessage(null, EnumState.Success, dowm, fileLength);
            return saveFilePath.Replace(".gz", ".csv");
        }



        /// <summary>
        /// 初始化Plan
        /// </summary>
        /// <param name="line"></param>
        private void initPlan(string[] line, DateTime dt, out MPlan p)
        {
            // p stays null for any row that is rejected.
            p = null;

            MPlan plan = new MPlan();
            plan.AccountID = currentAccount.AccountID;
            plan.CreateTime = dt;
            plan.UpdateTime = dt;
            plan.Tag = SogouEnum.OnlineType.Default; //标志该推广计划为在线下载的。


            // The duplicate check comes right after the ID is parsed, so for each plan ID only its
            // first row across all plan files is kept.
            long plan_id = MyConvert.ToLong(line[pi.IdIndex]);
            plan.PlanId = plan_id;
            //账户比较
            if (planNames.ContainsKey(plan_id))
                return;
            string plan_name = line[pi.NameIndex];
            plan.PlanName = plan_name;

            plan.Budget = MyConvert.ToDouble(line[pi.BudgetIndex]);

            // Region codes are separated by whitespace and sorted, for example "3 1 2" gives
            // [1,2,3]. Leading whitespace makes an empty first token, which stays 0 in the array,
            // so "  5" gives [0,5].
            string regions = line[pi.regionCodeIndex];
            int[] regionsAccount = null, newplanReg = null;
            // regionsAccount stays null when the account file gave no regions for this account.
            this.regions.TryGetValue(currentAccount.AccountID, out regionsAccount);
            if (!string.IsNullOrEmpty(regions))
            {
                int[] sumRegs = new int[0];
                string[] regs = Regex.Split(regions, @"\s+");
                sumRegs = new int[regs.Length];
                for (int i = 0; i < sumRegs.Length; i++)
                {
                    if (string.IsNullOrEmpty(regs[i]))
                        continue;
                    sumRegs[i] = MyConvert.ToInt(regs[i]);
                }
                newplanReg = sumRegs.OrderBy(c => c).ToArray();
                // A plan whose sorted regions equal the account's is marked as using the account
                // regions; the regions are stored as JSON in both cases.
                if (MyTools.ArrayCompare(newplanReg, regionsAccount))
                {
                    plan.IsAccountRegions = System.Convert.ToInt16(true);
                    plan.Regions = MyJson.SerializeObject(newplanReg);
                }
                else
                    plan.Regions = MyJson.SerializeObject(newplanReg);
            }
            else
            {
                // An empty region column means the plan takes the account's region list and is
                // marked as using it.
                plan.IsAccountRegions = System.Convert.ToInt16(true);
                newplanReg = regionsAccount;
                plan.Regions = MyJson.SerializeObject(newplanReg);
            }
            //默认区域
            if (newplanReg.Length == 1 && newplanReg[0].ToString() == RegionManager.AllRegionItem.areacode)
                plan.DefaultRegion = "101000";
            else
            {
                int minReg = newplanReg[0];
                foreach (int planReg in newplanReg)
                    if (minReg > planReg)
                        minReg = planReg;
                plan.DefaultRegion = minReg.ToString();
            }
            // When an earlier default region exists for this plan and differs from the computed
            // one, the old one is kept if the plan's regions contain it or its parent area code,
            // or if the first region is "0". For example, an old default 201 with regions
            // [100,201] stays 201 instead of becoming 100.
            if (regionNames != null && regionNames.Count > 0)
            {
                if (regionNames.ContainsKey(plan.PlanId))
                {
                    string region = regionNames[plan.PlanId].ToString();
                    if (!string.Equals(plan.DefaultRegion, region))
                    {
                        string[] oldforplanReg = MyJson.Deserialize<string[]>(plan.Regions);
                        string pcode = RegionBiddingManager.GetRegionItemByCode(region.ToString()).parentareacode;
                        if (oldforplanReg.Contains(region) || oldforplanReg.Contains(pcode) || string.Equals(oldforplanReg[0], "0"))
                        {
                            plan.DefaultRegion = region.ToString();
                        }
                    }
                }
            }

            // The pause text is read as a boolean and stored as 0 or 1.
            plan.Pause = System.Convert.ToInt16(MyConvert.ToBool(line[pi.pauseIndex]));
            plan.OnlineStatus = MyConvert.ToInt(line[pi.statusIndex]);
            //移动溢价比例
            plan.PriceRatio = MyConvert.ToDouble(line[pi.mobilePriceRateIndex]);
            // The plan itself gets price-ratio type 1, while the copy in planNames below gets 0.
            plan.PriceRatioType = 1;

            plan.Pinyin = PinYinConverter.GetFirst(plan.PlanName);
            // Only accepted plans are recorded. Keywords read the price ratio and default region
            // from this entry, and ideas and keywords are dropped when their plan ID is missing
            // here.
            planNames[plan.PlanId] = new MPlanGroupInfo()
            {
                Name = plan.PlanName,
                PriceRatio = plan.PriceRatio,
                PriceRatioType = 0,
                DefaultRegion = plan.DefaultRegion.ToInt()
            };
            p = plan;
        }

        /// <summary>
        /// 初始化Group
        /// </summary>
        /// <param name="line"></param>
        private void initGroup(string[] line, DateTime dt, out MGroup p)
        {
            // p stays null for a repeated group ID.
            p = null;
            MGroup group = new MGroup();
            group.CreateTime = dt;
            group.UpdateTime = dt;
            //plan_id
            long planIDNo = MyConvert.ToLong(line[gi.planIdIndex]);
            group.PlanID = planIDNo;
            long group_id = MyConvert.ToLong(line[gi.adgroupIdIndex]);
            if (groupNames.ContainsKey(group_id))
                return;
            //adgroupID
            group.GroupID = group_id;
            //group_name
            group.GroupName = line[gi.nameIndex];
            //price
            group.Price = MyConvert.ToDouble(line[gi.priceIndex]);
            //pause
            group.Pause = System.Convert.ToInt16(MyConvert.ToBool(line[gi.pauseIndex]));
            //pinyin
            group.Pinyin = PinYinConverter.GetFirst(group.GroupName);
            group.OnlineStatus = MyConvert.ToInt(line[gi.statusIndex]);
            // Only accepted groups are recorded. The stored Price is the fallback for keywords
            // whose own price is zero or less.
            groupNames[group.GroupID] = new MPlanGroupInfo()
            {
                Name = group.GroupName,
                PriceRatio = group.PriceRatio,
                PriceRatioType = group.PriceRatioType,
                Price = group.Price
            };
            p = group;
        }


        /// <summary>
        /// 将获取关键词数据封装到MKeyword对象
        /// </summary>
        /// <param name="line">一行记录</param>
        /// <returns></returns>
        private void initKeyword(string[] line, DateTime dt, out MBidKeyword p, out ICommand rule)
        {
            // Both outputs stay null when the row is rejected, so the caller adds neither the
            // keyword nor a rule.
            p = null;
            rule = null;
            MBidKeyword kw = new MBidKeyword();
            kw.CreateTime = dt;
            kw.UpdateTime = dt;
            //plan
            kw.PlanID = MyConvert.ToLong(line[k.planIdIndex]);
            // A keyword is kept only when both its plan and its group were accepted from this
            // download's files.
            if (!planNames.ContainsKey(kw.PlanID)) return;
            MPlanGroupInfo plan = planNames[kw.PlanID];
            //group
            kw.GroupID = MyConvert.ToLong(line[k.adgroupIdIndex]);
            if (!groupNames.ContainsKey(kw.GroupID)) return;
            MPlanGroupInfo group = groupNames[kw.GroupID];
            kw.KeywordID = MyConvert.ToLong(line[k.keywordIdIndex]);
            kw.Keyword = line[k.keywordIndex];
            // The repeat tag is computed from the keyword text alone.
            kw.KRepeatTag = MyTools.GetRepeatTag(new[] { kw.Keyword });
            double keyword_price = MyConvert.ToDouble(line[k.priceIndex]);
            // A price of zero or less falls back to the group price; for example 0 with a group
            // price of 1.5 gives 1.5 for both the PC price and the initial PC price.
            if (keyword_price <= 0)
                keyword_price = group.Price;
            kw.PCPrice = keyword_price;
            kw.InitPCPrice = keyword_price;
            kw.Visiturl = line[k.visiturlIndex];
            kw.MobileVisiturl = line[k.mobileVisiturlIndex];
            kw.MatchType = (SogouEnum.MatchType)MyConvert.ToInt(line[k.matchTypeIndex]);
            kw.Pause = (SogouEnum.PauseStatus)System.Convert.ToInt16(MyConvert.ToBool(line[k.pauseIndex]));
            kw.OnlineStatus = (SogouEnum.OnlineStatus)MyConvert.ToInt(line[k.statusIndex]);
            kw.PCQuality = MyConvert.ToInt(line[k.PCQualityIndex]);
            if (k.MobileQualityIndex > 0)
                kw.MobileQuality = MyConvert.ToInt(line[k.MobileQualityIndex]);
            kw.PlanName = plan.Name;
            kw.GroupName = group.Name;
            //移动溢价价格
            kw.InitMobilePrice = plan.PriceRatio * kw.PCPrice;
            kw.MobilePrice = plan.PriceRatio * kw.PCPrice;
            kw.PriceRatio = plan.PriceRatio;
            kw.PriceRatioType = SogouEnum.PriceRatioType.MobileRatio;
            // The length is the keyword's byte count in the system default encoding, not its
            // character count.
            kw.KeywordLength = Encoding.Default.GetByteCount(kw.Keyword);
            //pinyin
            kw.Pinyin = PinYinConverter.GetFirst(kw.Keyword);
            kw.AccountName = currentAccount.AccountName;
            kw.AccountID = currentAccount.AccountID;
            //匹配规则
            rule = rules.InsertThenReturnCmd(conn, kw.KeywordID, plan.DefaultRegion);
            p = kw;
        }

        /// <summary>
        /// 初始化Idea
        /// </summary>
        /// <param name="line"></param>
        private void initIdea(string[] line, DateTime dt, out MIdea p)
        {
            // p stays null when the plan or group was not accepted or the idea ID was already
            // seen.
            p = null;
            MIdea idea = new MIdea();
            idea.CreateTime = dt;
            idea.UpdateTime = dt;
            //plan
            idea.PlanID = MyConvert.ToLong(line[ei.planIdIndex]);
            if (!planNames.ContainsKey(idea.PlanID)) return;
            MPlanGroupInfo plan = planNames[idea.PlanID];
            //group
            idea.GroupID = MyConvert.ToLong(line[ei.adgroupIdIndex]);
            if (!groupNames.ContainsKey(idea.GroupID)) return;
            MPlanGroupInfo group = groupNames[idea.GroupID];
            //Idea
            idea.IdeaID = MyConvert.ToLong(line[ei.creativeIdIndex]);
            // The ID is checked only after the plan and group checks, so a rejected row does not
            // reserve its ID. For each idea ID the first accepted row wins.
            if (!ideaIds.Contains(idea.IdeaID))
                ideaIds.Add(idea.IdeaID);
            else
                return;
            //title
            idea.Title = line[ei.titleIndex];
            //description1
            idea.Description1 = line[ei.description1];
            //description2
            idea.Description2 = line[ei.description2];
            //visitUrl
            idea.VisitUrl = line[ei.visitUrl];
            //showUrl
            idea.ShowUrl = line[ei.showUrl];
            //MobileVisitUrl
            idea.MobileVisitUrl = line[ei.mobileVisitUrl];
            //mobileShowUrl
            idea.MobileShowUrl = line[ei.mobileShowUrl];
            //Pause
            idea.Pause = System.Convert.ToInt16(MyConvert.ToBool(line[ei.pauseIndex]));
            //online_status
            idea.OnlineStatus = (int)MyConvert.ToLong(line[ei.statusIndex]);
            p = idea;
        }

        /// <summary>
        /// 保存csv文件格式错误返回信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void csv_ParseError(object sender, ParseErrorEventArgs e)
        {
            // Logs the parse error and tells the reader to skip to the next line, so one bad row
            // does not end the whole file.
            BidSogouLog.BidSogou.Print.Error("Csv文件解析出错。", e.Error);
            e.Action = ParseErrorAction.AdvanceToNextLine;
        }

        /// <summary>
        /// 删除历史数据
        /// </summary>
        /// <param name="SqlWheres"></param>
        private void deletehistory(List<SqlWhere> SqlWheres)
        {
            // Ideas, keywords, groups and plans are deleted in that order, with the same
            // conditions applied to each table.
            BIdeaBase.Delete(DBKey, SqlWheres);
            BBidKeywordBase.Delete(DBKey, SqlWheres);
            BGroupBase.Delete(DBKey, SqlWheres);
            BPlanBase.Delete(DBKey, SqlWheres);
        }

        /// <summary>
        /// 删除下载账户的历史数据
        /// </summary>
        /// <param name="planIds">计划ID列表</param>
        /// <param name="isDeleteOther">是否删除其他计划</param>
        private bool deletehistoryData(long[] planIds, bool isDeleteOther)
        {
            try
            {
                SendMessage(null, EnumState.Ready, EnumProgressType.DeleteHistoryData);
                List<SqlWhere> wheres = new List<SqlWhere>();
                // A null or empty plan list, or isDeleteOther, passes an empty condition list.
                // Otherwise only rows whose plan ID is in planIds are deleted; for [10,20] that
                // means rows of plans 10 and 20.
                if ((planIds == null || planIds.Length == 0) | isDeleteOther)
                    wheres = new List<SqlWhere>();
                else
                    wheres = new List<SqlWhere>()
                { 
                    new SqlWhere()
                    {
                        ColumnName = EPlan.PlanId.ToString(),
                        Search = SearchSign.ContainsIn,
                        Value = planIds
                    }
                };
                deletehistory(wheres);
                SendMessage(null, EnumState.Success, EnumProgressType.DeleteHistoryData);
                return true;
            }
            catch (Exception ex)
            {
                // The error is reported and false is returned, and the caller then rolls back.
                BidSogouLog.BidSogou.Print.Error("删除历史数据出错。", ex);
                SendMessage(null, EnumState.Failure, EnumProgressType.DeleteHistoryData);
                return false;
            }
        }

        /// <summary>
        /// 解析账户文件路径
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="encoding">编码。可为null</param>
        /// <returns>word-value</returns>
        private List<MAccount> analysisAccount(List<string> filePath, Encoding encoding)
        {
            // Returns an empty list when no account file exists. Only the first account file is
            // read.
            if (filePath == null)
                return new List<MAccount>();
            if (filePath.Count <= 0)
                return new List<MAccount>();
            string path = filePath[0];
            ReadCSV csvReader = new ReadCSV();
            List<MAccount> values = new List<MAccount>();
            using (StreamReader sr = new StreamReader(path, encoding))
            {
                bool IsHead = true;
                //账户文件头部
                int[] headerIndex = new int[9];
                while (true)
                {
                    string readLine = sr.ReadLine();
                    if (readLine == null) { break; }
                    string[] line = csvReader.GetReadLine(readLine);
                    if (line == null && line.Length == 0) { continue; }
                    int length = 0;
                    // The first line is treated as the header and every later line as one account
                    // row.
                    if (IsHead)
                    {
                        length = line.Length;
                        for (int i = 0; i < length; i++)
                        {
                            string header = line[i];
                            switch (header)
                            {
                                case "accountID":
                                    headerIndex[0] = i;
                                    break;
                                case "balance":
                                    headerIndex[1] = i;
                                    break;
                                case "totalCost":
                                    headerIndex[2] = i;
                                    break;
                                case "totalPay":
                                    headerIndex[3] = i;
                                    break;
                                case "budget":
                                    headerIndex[4] = i;
                                    break;
                                case "regions":
                                    headerIndex[5] = i;
                                    break;
                                case "accessableuser":
                                    headerIndex[6] = i;
                                    break;
                                case "accessableTpen":
                                    headerIndex[7] = i;
                                    break;
                                case "domains":
                                    headerIndex[8] = i;
                                    break;
                            }
                        }
                        IsHead = false;
                    }
                    else
                    {
                        MAccount account = new MAccount();
                        // The name comes from the current account, not from the file.
                        account.AccountName = currentAccount.AccountName;
                        account.CreateTime = DateTime.Now;
                        account.UpdateTime = DateTime.Now;
                        length = line.Length;
                        // Each field is read only when the row has enough columns for its
                        // position.
                        if (length > headerIndex[0])
                        {
                            account.AccountID = MyConvert.ToLong(line[headerIndex[0]]);
                        }
                        if (length > headerIndex[1])
                            account.Balance = MyConvert.ToDouble(line[headerIndex[1]]);
                        if (length > headerIndex[2])
                            account.TotalCost = MyConvert.ToDouble(line[headerIndex[2]]);
                        if (length > headerIndex[3])
                            account.TotalPay = MyConvert.ToDouble(line[headerIndex[3]]);
                        if (length > headerIndex[4])
                        {
                            double budget = MyConvert.ToDouble(line[headerIndex[4]]);
                            account.Budget = budget;
                        }
                        if (length > headerIndex[5])
                        {
                            string regions = line[headerIndex[5]].ToString();
                            int[] sumRegs = new int[0];
                            // Regions are parsed as in initPlan and stored sorted as JSON. The map
                            // entry is keyed by the current account's ID rather than the row's,
                            // and only the first list seen for that ID is kept.
                            if (!string.IsNullOrEmpty(regions))
                            {
                                string[] regs = Regex.Split(regions, @"\s+");
                                sumRegs = new int[regs.Length];
                                for (int i = 0; i < sumRegs.Length; i++)
                                {
                                    if (string.IsNullOrEmpty(regs[i]))
                                        continue;
                                    sumRegs[i] = MyConvert.ToInt(regs[i]);
                                }
                                int[] reg = sumRegs.OrderBy(c => c).ToArray<int>();
                                account.Regions = MyJson.SerializeObject(reg);
                                if (!this.regions.ContainsKey(currentAccount.AccountID))
                                    this.regions.Add(currentAccount.AccountID, reg);
                            }
                        }
                        if (length > headerIndex[8])
                        {
                            string domains = line[headerIndex[8]].ToString();
                            // Domains are split on whitespace and stored as a JSON array.
                            string[] domai = Regex.Split(domains, @"\s+");
                            account.domains = MyJson.SerializeObject(domai);
                        }
                        values.Add(account);
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// 发送下载状态
        /// </summary>
        private void SendMessage(MyResHeader resHeader, EnumState state, EnumProgressType progressType)
        {
            // Sends the same message with no data.
            SendMessage(resHeader, state, progressType, null);
        }

        /// <summary>
        /// 发送下载状态及数据
        /// </summary>
        private void SendMessage(MyResHeader resHeader, EnumState state, EnumProgressType progressType, object data)
        {
            // With no subscriber the message is only logged. Otherwise the handler runs on the
            // calling thread, which may be the timer thread or one of the idea and keyword
            // threads.
            if (AsyncDownCallback == null)
            {
                BidSogouLog.BidSogou.Print.Info("未注册下载回调事件。");
            }
            else
            {
                AsyncDownEventArgs args = new AsyncDownEventArgs();
                args.ProgressType = progressType;
                args.State = state;
                args.Data = data;
                AsyncDownCallback(resHeader, args);
            }
        }
    }
}
