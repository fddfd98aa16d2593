/*
 * Downloads a whole advertising account, or only chosen plans, from the remote split-download API
 * and rebuilds the account's local SQLite copy. BeginDownLoadAccount drives the sequence.
 * getFileId asks for a file ID, polls until the server reports the package ready, and collects the
 * package URLs. getUnZipFile downloads and extracts the packages and sorts the CSVs by report
 * type. Then, inside one transaction, old rows are deleted and the account, plans and groups are
 * inserted, followed by ideas and keywords on two parallel threads. Plans and groups must be saved
 * first because the row converters share lookup dictionaries that the idea and keyword converters
 * need, and progress, failure and cancel are reported through the AsyncDownCallback event.
 */
using System;
using System.CodeDom;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using CsvReader;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.MyEnum;
using Jwsem.sogouapi.Model;
using Pro.BidSogou.AccountManager.Model;
using Pro.BidSogou.Bll.BidData;
using Pro.BidSogou.Common;
using Pro.BidSogou.Dal.BidData;
using Pro.BidSogou.Enum.Download;
using static Pro.BidSogou.Enum.SogouEnum;
using Pro.BidSogou.Model;
using Pro.BidSogou.Model.BidData;
using Pro.BidSogou.Model.BidData.ColumnName;
using Pro.BidSogou.Model.Config;
using Pro.Bidding;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.Common;
using Pro.Common.HttpRequest;
using Pro.Common.Tools;
using MBidKeyword = Pro.BidSogou.Model.BidData.MBidKeyword;
using MatchType = Pro.BidSogou.Enum.SogouEnum.MatchType;

namespace Pro.BidSogou.Bll.Download
{
    /// <summary>
    /// 账户全量下载
    /// </summary>
    public class BAllAccountDown
    {
        public static int StartCancel = 0;
        #region 封装类
        /// <summary>
        /// Column positions in a plan CSV. SavePlan fills them from the header row and
        /// SetCampaignData reads them. A header that is missing leaves its field at the struct
        /// default 0, so that value is read from the first column.
        /// </summary>
        private struct EPlanIndex
        {
            public int IdIndex;
            public int NameIndex;
            public int BudgetIndex;
            public int regionCodeIndex;
            public int regionNameIndex;
            public int excludeIpIndex;
            public int negWordsIndex;
            public int exactNegWordsIndex;
            public int scheduleIndex;
            public int bOTIndex;
            public int showProbIndex;
            public int pauseIndex;
            public int joinUnionIndex;
            public int untionPriceIndex;
            public int statusIndex;
            public int mobilePriceRateIndex;
        }
        /// <summary>
        /// Column positions in a group CSV. SaveGroup fills them from each file's header and
        /// SetAdGroupData reads them; unmatched headers leave their field at 0.
        /// </summary>
        private struct EGroupIndex
        {
            public int planIdIndex;
            public int IdIndex;
            public int NameIndex;
            public int priceIndex;
            public int phonePriceIndex;
            public int pauseIndex;
            public int statusIndex;
        }
        /// <summary>
        /// Column positions in a creative (idea) CSV. SaveIdea fills them from the header and
        /// SetCreativeData reads them; unmatched headers leave their field at 0.
        /// </summary>
        private struct EIdeaIndex
        {
            public int planIdIndex;
            public int GroupIdIndex;
            public int IdIndex;
            public int titleIndex;
            public int description1Index;
            public int description2Index;
            public int visitUrlIndex;
            public int showUrlIndex;
            public int MobilevisitUrlIndex;
            public int MobileshowUrlIndex;
            public int pauseIndex;
            public int OnlineStatusIndex;
        }
        /// <summary>
        /// Column positions in a keyword CSV. SaveKeyword fills them from the header and
        /// SetKeywordData reads them. AccountIDIndex is passed to BTabs.SetKeywordTabs rather than
        /// stored on the row.
        /// </summary>
        private struct EKeywordIndex
        {
            public int PlanIDIndex;
            public int GroupIDIndex;
            public int AccountIDIndex;
            public int KeywordIDIndex;
            public int keywordIndex;
            public int matchTypeIndex;
            public int priceIndex;
            public int visitUrlIndex;
            public int pauseIndex;
            public int keywordStatusIndex;
            public int pCQualityIndex;
            public int mobileQualityIndex;
            public int MobileVisitUrl;
        }
        #endregion
        #region 属性设置
        /// <summary>
        /// 下载任务是否成功
        /// </summary>
        public bool IsAllSucessed { get; set; }
        /// <summary>
        /// 开始下载
        /// </summary>
        public bool IsDownAll { get; set; }
        /// <summary>
        /// 任务是否完成
        /// </summary>
        public bool IsFinish { get; set; }
        /// <summary>
        /// 任务是否取消
        /// </summary>
        public bool IsCancel { get; set; }

        #endregion

        
        #region 私有变量
        /// <summary>
        /// The header positions live in instance fields and are rewritten from each file's header
        /// before that file's rows are read. Two files of the same kind with different column
        /// orders therefore each use their own positions. The idea and keyword threads write to
        /// separate structs, so they do not overwrite each other.
        /// </summary>
        EPlanIndex isPlanIndex = new EPlanIndex();
        EGroupIndex isGroupIndex = new EGroupIndex();
        EIdeaIndex isIdeaIndex = new EIdeaIndex();
        EKeywordIndex isKeywordIndex = new EKeywordIndex();
        /// <summary>
        /// Selects this account's user database by account ID. Every insert, delete and transaction
        /// call in the download goes through this key, so all of them share one transaction.
        /// </summary>
        DBKey _sQLiteKey;
        /// <summary>
        /// API client built from the account's API-token header. It sends the file-ID request and
        /// every status poll in getFileId.
        /// </summary>
        AccountSplitDownloadService accountSplitdownSvc;
        ApiHeader _apiHeader;
        /// <summary>
        /// Supplies the AccountID and AccountName that are stamped on account, plan and keyword
        /// rows, and the key under which the account regions are stored.
        /// </summary>
        MBAcountAddOfJeson _currentAccount;
        //触发回调
        event AsyncDownCallbackMethod _asyncDownCallback;
        //账户所在区域Key值对
        private Dictionary<long, int[]> accountRegionsPair = new Dictionary<long, int[]>();
        /// <summary>
        /// Builds one rule command per keyword in SetKeywordData; SaveKeyword batches these
        /// commands next to the keyword rows.
        /// </summary>
        DBidKeywordRules _bidKeywordRules = new DBidKeywordRules();

        /// <summary>
        /// Every downloaded CSV, the account file included, is decoded with the GBK code page.
        /// </summary>
        private Encoding _encoding = Encoding.GetEncoding("GBK");
        //当前下载时间
        private DateTime _currentDownTime = DateTime.Now;

        //计划默认区域值对
        public Hashtable reginsTable = null;
        //下载的字节总和
        private Int64 _byteTual = 0;
        //下载锁
        private object _fileThreadObj = MyTools.NewGuid();
        //下载计时器
        private System.Threading.Timer _fileTimer = null;
        //计划ID、默认数据
        private Dictionary<long, int> dicPlanIdRegions = new Dictionary<long, int>();
        //创意ID集合
        private List<long> _ideaIds = new List<long>();
        //账户数据库连接
        private SQLiteConnection _sQLiteConnection = null;

        /// <summary>
        /// Maps plan ID to the plan name, mobile price ratio and final default region, filled by
        /// SetCampaignData. A plan ID already in the map is skipped, and ideas and keywords whose
        /// plan is missing are dropped.
        /// </summary>
        private Dictionary<long, DownToJson> dicPlanNameRatio = new Dictionary<long, DownToJson>();
        /// <summary>
        /// Maps group ID to the group name and price, filled by SetAdGroupData. Ideas and keywords
        /// whose group is missing are dropped, and keywords fall back to this price.
        /// </summary>
        private Dictionary<long, DownToJson> dicAdGroupNamePrice = new Dictionary<long, DownToJson>();

        // 账户余额信息
        private List<MAccount> _listAccount = null;
        #endregion
        /// <summary>
        /// Only prepares state: it resolves the account's API-token header, builds the
        /// split-download client from it, and points the database key at the user database named by
        /// the account ID. No network or database work happens until BeginDownLoadAccount.
        /// </summary>
        public BAllAccountDown(MBAcountAddOfJeson currentaccount)
        {
            this._currentAccount = currentaccount;
            _apiHeader = AppGlobal.GetAuthHeader(currentaccount.AccountID, ETokenType.Api);
            accountSplitdownSvc = new AccountSplitDownloadService(_apiHeader);
            _sQLiteKey = new DBKey()
            {
                Type = DBType.User,
                Key = _currentAccount.AccountID.ToString()
            };


         }

        #region 下载账户数据
        /// <summary>
        /// Runs the whole download. planIds limits it to those plans, where null or empty means the
        /// whole account, and isDeleteOther widens the delete step so the plan filter is dropped.
        /// Each step returns early on failure or cancel. The outer finally sets IsFinish on every
        /// path, including exceptions, so callers can poll it to learn that the run ended.
        /// </summary>
        public void BeginDownLoadAccount(List<long> planIds, bool isDeleteOther)
        {
            //key 状态集合
            _ideaIds = new List<long>();
            // Filled by getFileId with the URLs of the download packages.
            var filePath = new List<string>();//件ID集合
            string netFileId = string.Empty;
            string localZipDir = string.Empty;

            try
            {
                // getFileId reports its own failures through the callback, so a false return only
                // needs to stop the run.
                if (!getFileId(planIds, out netFileId, out filePath)) return;
                // The status loop appends the material list on every polling round, so a URL can
                // appear more than once. Distinct keeps one download for each URL.
                filePath = filePath.Distinct().ToList();
                if (IsCancel)
                {
                    OnAsyncDownCallback(null, EnumState.Cancel, EnumProgressType.DownFileAccount);
                    return;
                }
                DownFileNames aDownFiles = new DownFileNames();
                // Downloads and extracts every package, then fills aDownFiles with the CSV paths
                // grouped by report type.
                if (!getUnZipFile(netFileId, filePath, out aDownFiles)) return;
                if (IsCancel)
                {
                    OnAsyncDownCallback(null, EnumState.Cancel, EnumProgressType.UnMakeZipFileAccount);
                    return;
                }
                //提前解析账户文件
                OnAsyncDownCallback(null, EnumState.Ready, EnumProgressType.AnalyticAccount);
                // The account file is parsed before the transaction starts. GetAccount also stores
                // the account's sorted region list in accountRegionsPair, and SetCampaignData
                // later compares each plan's regions with it.
                _listAccount = GetAccount(aDownFiles.AccountFilePaths, _encoding);
                OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.AnalyticAccount);


                // The connection is taken here because SetKeywordData needs it for the rule
                // commands.
                _sQLiteConnection = ManagerConnection.GetSQLiteConnection(_sQLiteKey);
                // Everything from here to the commit runs inside one transaction. A thrown
                // exception goes to the catch below, and a cancel return goes to the finally; both
                // roll back.
                try
                {
                    // 始终保持在这么一个事物里面。异常回滚。
                    ManagerConnection.BeginTransaction(_sQLiteKey);

                    // 更新默认区域
                    CreateDefaultRegionsDictionary(_sQLiteKey, dicPlanIdRegions);

                    // The old plan default regions were read into dicPlanIdRegions just before
                    // this, while the old plan rows still exist. The account row is then replaced
                    // by a delete followed by an insert, and a failure in either one throws, which
                    // rolls the transaction back.
                    OnAsyncDownCallback(null, EnumState.Ready, EnumProgressType.SaveAccount);
                    if (false == BAccountBase.Delete(_sQLiteKey, null))
                    {
                        OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.SaveAccount);
                        throw new Exception(VeltenixConstText.s_accountDeleteFailure);
                    }
                    if (!BAccountBase.Insert(_sQLiteKey, _listAccount))
                    {
                        OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.SaveAccount);
                        throw new Exception(VeltenixConstText.s_accountDeleteFailure);
                    }
                    OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.SaveAccount);

                    // A return here leaves IsCancel true, so the finally below rolls back the
                    // account rows that were already written.
                    if (IsCancel)
                    {
                        OnAsyncDownCallback(null, EnumState.Cancel, EnumProgressType.None);
                        return;
                    }
                    // DeleteHistoryData has already reported its failure. Setting IsCancel makes
                    // the finally roll back.
                    if (!DeleteHistoryData(planIds, isDeleteOther)) { IsCancel = true; return; }
                    if (IsCancel)
                    {
                        OnAsyncDownCallback(null, EnumState.Cancel, EnumProgressType.None);
                        return;
                    }
                    // Plans, then groups, must be saved before ideas and keywords start, because
                    // SetCreativeData and SetKeywordData drop rows whose plan or group is not in
                    // the dictionaries these two fill. A false return means a cancel, and the
                    // finally rolls back.
                    if (!SavePlan(aDownFiles.PlanFilePaths)) return;
                    if (!SaveGroup(aDownFiles.GroupFilePaths)) return;

                    // Ideas and keywords are saved at the same time on two threads, using the same
                    // database key and transaction. An exception on either thread sets IsCancel.
                    // The other thread checks IsCancel on every row, so it stops at its next
                    // record and the run is rolled back below.
                    Thread threadIdea = new Thread(() =>
                    {
                        try
                        {
                            // A false return means a cancel, which is already recorded in
                            // IsCancel.
                            if (!SaveIdea(aDownFiles.IdeaFilePaths)) return;
                        }
                        catch (Exception ex)
                        {
                            IsCancel = true;
                            OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.SaveIdea);
                            BidSogouLog.BidSogou.Print.Error(VeltenixConstText.s_saveIdeaFailure, ex);
                        }
                    });
                    threadIdea.Start();
                    Thread threadkeyword = new Thread(() =>
                    {
                        try
                        {
                            // A false return means a cancel. As with the idea thread, only an
                            // exception sends a failure callback.
                            if (!SaveKeyword(aDownFiles.KeywordFilePaths)) return;
                        }
                        catch (Exception ex)
                        {
                            IsCancel = true;
                            OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.SaveKeyword);
                            BidSogouLog.BidSogou.Print.Error(VeltenixConstText.s_saveKeywordFailure, ex);
                        }
                    });
                    threadkeyword.Start();

                    // Both threads are joined before the commit decision, so no batch insert can
                    // run after the commit or rollback.
                    threadIdea.Join();
                    threadkeyword.Join();
                    // IsCancel is checked before the commit. If a worker thread failed, the
                    // rollback in finally undoes the uncommitted work.
                    if (IsCancel)
                    {
                        OnAsyncDownCallback(null, EnumState.Cancel, EnumProgressType.None);
                        return;
                    }
                    // IsAllSucessed reflects only the commit result. UpdateIdeaMaxId runs after
                    // the commit whatever that result was.
                    IsAllSucessed = ManagerConnection.CommitTransaction(_sQLiteKey);
                    BBidKeywordRules.UpdateIdeaMaxId(_sQLiteKey);
                    if (IsAllSucessed)
                    {
                        // A successful run sends Over as Ready and then Success, so listeners that
                        // wait for either state both fire.
                        OnAsyncDownCallback(null, EnumState.Ready, EnumProgressType.Over);
                        OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.Over);
                    }
                }
                catch (Exception ex)
                {
                    // Failures thrown by the steps above arrive here, for example a failed account
                    // delete or a failed batch insert. The transaction is rolled back and IsCancel
                    // is cleared so the finally does not roll back again. The failing step is not
                    // tracked, so every save stage is reported as failed with the exception
                    // message.
                    try
                    {
                        ManagerConnection.RollBackTransaction(_sQLiteKey);
                        IsCancel = false;
                    }
                    catch (Exception)
                    {
                        // The rollback error itself is not logged; the log entry carries the
                        // exception that caused the rollback.
                        BidSogouLog.BidSogou.Print.Error(VeltenixConstText.s_rollBackTransactionError2, ex);
                    }

                    //异常都走一下
                    OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.SaveAccount, ex.Message);
                    OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.SavePlan, ex.Message);
                    OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.SaveGroup, ex.Message);
                    OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.SaveKeyword, ex.Message);
                    OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.SaveIdea, ex.Message);

                    BidSogouLog.BidSogou.Print.Error(VeltenixConstText.s_savedDownLoadDataFailure, ex);
                }
                finally
                {
                    // Cancel paths that returned without throwing still have the transaction open.
                    // This rollback undoes their writes, and clearing IsCancel means the next call
                    // on this instance starts uncancelled.
                    if (IsCancel)
                    {
                        try
                        {
                            ManagerConnection.RollBackTransaction(_sQLiteKey);
                            IsCancel = false;
                        }
                        catch (Exception ex)
                        {
                            BidSogouLog.BidSogou.Print.Error(VeltenixConstText.s_rollBackTransactionError2, ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors outside the transaction, such as an unreadable account file, are only
                // logged here; no callback is sent.
                BidSogouLog.BidSogou.Print.Error(VeltenixConstText.s_unkownError, ex);
            }
            finally
            {
                //全部线程结束了
                IsFinish = true;
            }
        }
        /// <summary>
        /// 获取样本文件FileID
        /// <param>planIds:设置指定计划，传入null为全部账户。</param>
        /// </summary>
        public bool getFileId(List<long> planIds, out string fileId, out List<string> filePath)
        {
            // Works in two phases. First it requests a file ID for the given plans, or for all
            // plans when the list is null or empty. Then it polls that ID every 2 seconds until
            // the server reports Success or Failed, collecting package URLs on every round. fileId
            // is set only when the first phase succeeds. Every failure path sends a GetFileID or
            // GetFileStatus failure callback before returning false.
            filePath = new List<string>();
            fileId = string.Empty;
            string _fileId = string.Empty;
            var apiResultAccount = new ApiResult<accountSplitDownloadGetAccountFileIdRsp>();
            try
            {
                // The request carries this single key/value pair in opt.optString. Quality columns
                // are requested and temporary data is excluded.
                StringMapItem item = new StringMapItem();
                item.key = "includeAllAdgroup";
                item.value = "templist";

                var _accountReq = new accountSplitDownloadGetAccountFileIdReq();

                // A null or empty list is sent as null cpcPlanIds rather than an empty list.
                if (null == planIds || planIds.Count <= 0) { _accountReq.cpcPlanIds = null; } else { _accountReq.cpcPlanIds = planIds; }
                _accountReq.includeQuality = true;
                _accountReq.includeTemp = false;
                _accountReq.opt = new OptType();
                _accountReq.opt.optString = new List<StringMapItem> { item };

                OnAsyncDownCallback(null, EnumState.Ready, EnumProgressType.GetFileID);

                apiResultAccount = accountSplitdownSvc.getAccountFileId(_accountReq);
                if (apiResultAccount.status != ResultStatus.OK)
                {
                    OnAsyncDownCallback(apiResultAccount, EnumState.Failure, EnumProgressType.GetFileID);
                    return false;
                }
                // The request counts as failed when the status is OK but the returned ID is empty.
                _fileId = apiResultAccount.body.accountFileId;

                if (string.IsNullOrEmpty(_fileId))
                {
                    OnAsyncDownCallback(apiResultAccount, EnumState.Failure, EnumProgressType.GetFileID);
                    return false;
                }
                fileId = _fileId;
            }
            catch (Exception exs)
            {
                // Exceptions in the first phase, including a response with no body, are reported
                // with their message and logged.
                OnAsyncDownCallback(apiResultAccount, EnumState.Failure, EnumProgressType.GetFileID, exs.Message);
                BidSogouLog.BidSogou.Print.Error(VeltenixConstText.s_getFileIdFailure, exs);
                return false;
            }
            #region 查询ID状态
            // Starts non-null so the timer callback and the catch can pass it to listeners before
            // the first poll returns.
            var resSplitHeader = new ApiResult<accountSplitDownloadGetAccountSplitFileStatusRsp>();
            try
            {
                DateTime dtStart = DateTime.Now;
                // timeSum starts at zero; the timer callback replaces it with the elapsed time on
                // each tick.
                TimeSpan timeSum = dtStart - dtStart;
                // Runs on a thread-pool thread once a second and reports the time elapsed since
                // polling began as Active progress. It reads resSplitHeader, which the loop
                // replaces on every round.
                var timerCallback = new TimerCallback((o) =>
                {
                    timeSum = DateTime.Now - dtStart;
                    OnAsyncDownCallback(resSplitHeader, EnumState.Active, EnumProgressType.GetFileStatus, timeSum);
                });
                // Starts after 100 ms and fires every second until Change(-1, -1) stops it on
                // Success or Failed. It is disposed when polling ends on any path.
                _fileTimer = new System.Threading.Timer(timerCallback, null, 100, 1000);

                // Ready is sent once, before the first poll; Active ticks then come from the
                // timer.
                OnAsyncDownCallback(null, EnumState.Ready, EnumProgressType.GetFileStatus);
                do
                {
                    // A cancel is checked before each poll, so the longest wait is one 2-second
                    // sleep plus one request.
                    if (IsCancel)
                    {
                        OnAsyncDownCallback(resSplitHeader, EnumState.Cancel, EnumProgressType.GetFileStatus);
                        return false;
                    }
                    resSplitHeader = accountSplitdownSvc.getAccountSplitFileStatus(new accountSplitDownloadGetAccountSplitFileStatusReq { accountFileId = _fileId });
                    // A null result, a non-OK status or a missing body each end the polling as a
                    // failure. The result is patched first so the failure callback always receives
                    // a body marked Failed. For example, a null result becomes a NET_ERROR result
                    // with a Failed body.
                    if (null == resSplitHeader || resSplitHeader.status != ResultStatus.OK || resSplitHeader.body == null)
                    {
                        if (null == resSplitHeader)
                        {
                            resSplitHeader = new ApiResult<accountSplitDownloadGetAccountSplitFileStatusRsp> { status = ResultStatus.NET_ERROR };
                            BidSogouLog.BidSogou.Print.Error("httpClient==null || apiResult==null");
                        }
                        if (null == resSplitHeader.body)
                        {
                            resSplitHeader.body = new accountSplitDownloadGetAccountSplitFileStatusRsp { isGenerated = EGeneratedStaus.Failed };
                            BidSogouLog.BidSogou.Print.Error("没有检测到文件状态");
                        }
                        // Forced to Failed even when a body is present, because the status was not
                        // OK.
                        resSplitHeader.body.isGenerated = EGeneratedStaus.Failed;
                        OnAsyncDownCallback(resSplitHeader, EnumState.Failure, EnumProgressType.GetFileStatus, resSplitHeader.desc);
                        BidSogouLog.BidSogou.Print.Error(resSplitHeader.desc);
                        return false;
                    }

                    // The fid lists of every material are appended on each round. If a round
                    // before Success already lists files, the same URLs are added again;
                    // BeginDownLoadAccount removes the duplicates with Distinct.
                    accountSplitDownloadAccountFilePathType downType = resSplitHeader.body.GetAccountFilePath();
                    if (null != downType && null != downType.materialList && downType.materialList.Count > 0)
                    {
                        foreach (var item in downType.materialList)
                        {
                            if (null != item && null != item.fid && item.fid.Count > 0)
                            {
                                filePath.AddRange(item.fid);
                            }
                        }
                    }
                    // 是否线程退出
                    lock (_fileThreadObj)
                    {
                        // Only Failed and Success end the loop; any other state sleeps and polls
                        // again. Change(-1, -1) stops the progress timer before the final
                        // callback, so no new tick is scheduled after it.
                        var hac = resSplitHeader.body.isGenerated;
                        switch (hac)
                        {
                            case EGeneratedStaus.Failed:
                                _fileTimer.Change(-1, -1);
                                // The failure callback carries the text that GetAttachBinderData
                                // returns for the Failed state.
                                OnAsyncDownCallback(resSplitHeader, EnumState.Failure, EnumProgressType.GetFileStatus, resSplitHeader.body.isGenerated.GetAttachBinderData());
                                return false;
                            case EGeneratedStaus.Success:
                                _fileTimer.Change(-1, -1);
                                // The success callback carries the total polling time as a
                                // TimeSpan.
                                OnAsyncDownCallback(resSplitHeader, EnumState.Success, EnumProgressType.GetFileStatus, DateTime.Now - dtStart);
                                return true;
                            default:
                                // 缺省分支
                                break;
                        }
                    }
                    // With a 1-second timer and a 2-second sleep, listeners see about two Active
                    // ticks per poll.
                    Thread.Sleep(2000);
                } while (true);
            }
            catch (Exception ex)
            {
                // Errors during polling, for example a thrown request, are reported with the last
                // status result and end the polling with false.
                OnAsyncDownCallback(resSplitHeader, EnumState.Failure, EnumProgressType.GetFileStatus, ex.Message);
                BidSogouLog.BidSogou.Print.Error(VeltenixConstText.s_downFileIdFailure, ex);
                return false;
            }
            finally
            {
                if (null != _fileTimer)
                {
                    _fileTimer.Dispose();
                    _fileTimer = null;
                }
            }
            #endregion
        }

        /// <summary>
        /// Reads only the first account CSV. Its first non-empty line is the header, which maps
        /// column names to EAccount slots, and every later non-empty line becomes an MAccount. A
        /// column missing from the header keeps slot 0, and each field is read only when the row is
        /// longer than its slot index. A missing or empty path list returns an empty list.
        /// </summary>
        List<MAccount> GetAccount(List<string> accountfilePath, Encoding encdingType)
        {
            //余额
            if (null == accountfilePath || !(accountfilePath.Count > 0)) return new List<MAccount>();
            // Any further account files are ignored.
            var filePath = accountfilePath[0];
            ReadCSV readCSV = new ReadCSV();
            var tAccount = new List<MAccount>();
            using (StreamReader sr = new StreamReader(filePath, encdingType))
            {
                bool isFirst = true;
                // One slot for each EAccount member, indexed by casting the enum value.
                var isAccIndex = new int[System.Enum.GetValues(typeof(EAccount)).Length];
                while (true)
                {
                    string result = sr.ReadLine();
                    if (result == null)
                    {
                        break;
                    }
                    // ReadCSV splits the raw line into fields.
                    string[] resLine = readCSV.GetReadLine(result);
                    // Blank lines are skipped, both before the header and between rows.
                    if ((null == resLine || resLine.Length == 0)) continue;
                    var readLenth = 0;
                    if (isFirst)
                    {
                        readLenth = resLine.Length;
                        for (int index = 0; index < readLenth; index++)
                        {
                            switch (resLine[index])
                            {
                                case VeltenixConstText.s_accAccountId: isAccIndex[(int)EAccount.AccountID] = index; break;
                                case VeltenixConstText.s_accBalance: isAccIndex[(int)EAccount.Balance] = index; break;
                                case VeltenixConstText.s_accTotalCost: isAccIndex[(int)EAccount.TotalCost] = index; break;
                                case VeltenixConstText.s_accTotalPay: isAccIndex[(int)EAccount.TotalPay] = index; break;
                                case VeltenixConstText.s_accDailyBudget: isAccIndex[(int)EAccount.Budget] = index; break;
                                case VeltenixConstText.s_accDeliveryRegions: isAccIndex[(int)EAccount.Regions] = index; break;
                                case VeltenixConstText.s_accDomains: isAccIndex[(int)EAccount.domains] = index; break;
                            }
                        }
                        isFirst = false;
                        continue;
                    }
                    // The account name comes from the current account, not from the file.
                    MAccount item = new MAccount();
                    item.AccountName = _currentAccount.AccountName;
                    item.CreateTime = DateTime.Now;
                    item.UpdateTime = DateTime.Now;

                    int resLineCount = resLine.Length;

                    if (resLineCount > isAccIndex[(int)EAccount.AccountID])
                    {
                        item.AccountID = MyConvert.ToLong(resLine[isAccIndex[(int)EAccount.AccountID]]);
                    }

                    if (resLineCount > isAccIndex[(int)EAccount.Balance]) item.Balance = MyConvert.ToDouble(resLine[isAccIndex[(int)EAccount.Balance]]);

                    //花费
                    if (resLineCount > isAccIndex[(int)EAccount.TotalCost]) item.TotalCost = MyConvert.ToDouble(resLine[isAccIndex[(int)EAccount.TotalCost]]);

                    //回款
                    if (resLineCount > isAccIndex[(int)EAccount.TotalPay]) item.TotalPay = MyConvert.ToDouble(resLine[isAccIndex[(int)EAccount.TotalPay]]);

                    //日预算
                    if (resLineCount > isAccIndex[(int)EAccount.Budget])
                    {
                        double budget = MyConvert.ToDouble(resLine[isAccIndex[(int)EAccount.Budget]]);
                        item.Budget = budget;
                    }

                    //投放地区
                    if (resLineCount > isAccIndex[(int)EAccount.Regions])
                    {
                        // A region string such as "310|110|120" becomes [310, 110, 120] and then
                        // the sorted [110, 120, 310], which is stored as JSON. Empty segments stay
                        // 0, so "110||120" gives [0, 110, 120].
                        var regionsStr = resLine[isAccIndex[(int)EAccount.Regions]].ToString();
                        int[] regionsInt = new int[0];
                        if (!string.IsNullOrEmpty(regionsStr))
                        {
                            // The pipe is escaped because Regex.Split treats its pattern as a
                            // regular expression.
                            string regionspliCode = "\\|";
                            string[] regionspliStr = System.Text.RegularExpressions.Regex.Split(regionsStr, regionspliCode);
                            regionsInt = new int[regionspliStr.Length];
                            for (int i = 0; i < regionsInt.Length; i++)
                            {
                                if (string.IsNullOrEmpty(regionspliStr[i])) continue;
                                regionsInt[i] = MyConvert.ToInt(regionspliStr[i]);
                            }
                            // SetCampaignData compares this sorted array with each plan's sorted
                            // regions.
                            var reginsInt = regionsInt.OrderBy(m => m).ToArray();
                            item.Regions = MyJson.SerializeObject(reginsInt);
                            // Only the first row with regions is stored. The key is the current
                            // account ID, not the ID in the row.
                            if (!accountRegionsPair.ContainsKey(_currentAccount.AccountID))
                                accountRegionsPair.Add(_currentAccount.AccountID, reginsInt);
                        }
                    }

                    // Domains are split on the pipe and stored as a JSON string array. Regex.Split
                    // on an empty string returns one empty element, so an empty field gives [""].
                    if (resLineCount > isAccIndex[(int)EAccount.domains])
                    {
                        var spliType = resLine[isAccIndex[(int)EAccount.domains]].ToString();
                        string spliTypeCode = "\\|";
                        string[] spliTypeArray = System.Text.RegularExpressions.Regex.Split(spliType, spliTypeCode);
                        item.domains = MyJson.SerializeObject(spliTypeArray);
                    }

                    tAccount.Add(item);
                }
            }
            return tAccount;
        }
        /// <summary>
        /// 下载并解压文件
        /// <param>saveFilePath:要保存到的本地地址.</param>
        /// <param>url:请求的url地址.</param>
        /// </summary>
        public string GetFileFromUrl(string saveFilePath, string url, EDownType type)
        {
            // Maps the download type to its progress kind; an unlisted type keeps DownFileAccount.
            // The method streams url into saveFilePath in 512-byte chunks, gunzips the file to the
            // same path without ".gz" and returns that path. A missing URL, a cancel, a request
            // error or an unpack error returns an empty string.
            var progressType = EnumProgressType.DownFileAccount;
            switch (type)
            {
                case EDownType.DownAccount:
                    progressType = EnumProgressType.DownFileAccount;
                    break;
                case EDownType.DownPlan:
                    progressType = EnumProgressType.DownFileCampaign;
                    break;
                case EDownType.DownGroup:
                    progressType = EnumProgressType.DownFileAdgroup;
                    break;
                case EDownType.DownKeyword:
                    progressType = EnumProgressType.DownFileKeyword;
                    break;
                case EDownType.DownIdea:
                    progressType = EnumProgressType.DownFileCreative;
                    break;
                case EDownType.DownSublink:
                    progressType = EnumProgressType.DownFileSublink;
                    break;
                case EDownType.DownMobileSublink:
                    progressType = EnumProgressType.DownFileMobileSublink;
                    break;
                default:
                    break;
            }
            if (string.IsNullOrEmpty(url))
            {
                OnAsyncDownCallback(null, EnumState.Failure, progressType);
                return "";
            }
            // pro[0] holds the bytes received so far and pro[1] holds the response's
            // ContentLength, which HttpWebResponse gives as -1 when the server sends no length.
            // The same array instance is passed with every progress callback.
            Int64 totalByte = 0;
            Int64 rateByte = 0;
            long[] pro = new long[2];
            HttpWebRequest request = null;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(url);
                // Setting Proxy to null makes the request skip the system default proxy when the
                // application's proxy setting is off.
                if (HttpRequestConfig.IsProxyOpen == false) request.Proxy = null;

                request.Headers.Set("Pragma", "a=fnjnqnof");
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    totalByte = response.ContentLength;
                    pro[1] = totalByte;
                    using (System.IO.Stream responseStream = response.GetResponseStream())
                    {
                        using (System.IO.FileStream streamWriter = new FileStream(saveFilePath, FileMode.Create))
                        {
                            byte[] read = new byte[512];
                            int readCount = 0;
                            readCount = responseStream.Read(read, 0, 512);
                            while (readCount > 0)
                            {
                                // A cancel returns at once. The using blocks close the file
                                // stream, and no failure callback is sent.
                                if(IsCancel)
                                    return "";
                                streamWriter.Write(read, 0, readCount);
                                rateByte = rateByte + readCount;
                                pro[0] = rateByte;
                                readCount = responseStream.Read(read, 0, 512);
                                // The callback comes after the next read but carries the byte
                                // count written so far. For example, after two full chunks pro[0]
                                // is 1024.
                                OnAsyncDownCallback(null, EnumState.Active, progressType, pro);
                            }
                        }
                    }
                    response.Close();
                }
                
            }
            catch (Exception ex)
            {
                // Any exception aborts the request, but only a WebException is logged. Every
                // exception sends the failure callback with the same fixed text.
                if (request != null)
                {
                    request.Abort();
                    request = null;
                }
                if (ex is WebException)
                    BidSogouLog.BidSogou.Print.Error(VeltenixConstText.s_netOfDownFailure, ex);
                OnAsyncDownCallback(null, EnumState.Failure, progressType, VeltenixConstText.s_customFormParamError);
                return "";
            }
            try
            {
                // Replace removes every ".gz" in the path, not just a trailing one; "data_1.gz"
                // extracts to "data_1".
                var isUnZip = MyCompression.UnMakeGZipFile(saveFilePath, saveFilePath.Replace(".gz", ""));//解压文件
                if (!isUnZip)
                {
                    // A failed unpack is reported as a failure and "" is returned.
                    OnAsyncDownCallback(null, EnumState.Failure, progressType);
                    return "";
                }
            }
            catch (Exception ex1)
            {
                // An exception while unpacking is logged and reported as a failure.
                BidSogouLog.BidSogou.Print.Error(VeltenixConstText.s_unGzipError, ex1);
                OnAsyncDownCallback(null, EnumState.Failure, progressType);
                return "";
            }
            // Success repeats the final byte counts.
            OnAsyncDownCallback(null, EnumState.Success, progressType, pro);
            return saveFilePath.Replace(".gz", "");
        }

        /// <summary>
        /// Subscribers receive the ApiResult, if there is one, together with an AsyncDownEventArgs
        /// that holds the progress type, the state and the payload.
        /// </summary>
        public event AsyncDownCallbackMethod AsyncDownCallback
        {
            add { _asyncDownCallback += value; }
            remove { _asyncDownCallback -= value; }
        }

        /// <summary>
        /// Convenience overload with no payload.
        /// </summary>
        private void OnAsyncDownCallback(ApiResult apiResult, EnumState state, EnumProgressType progressType)
        {
            OnAsyncDownCallback(apiResult, state, progressType, null);
        }
        /// <summary>
        /// Invokes the subscribers on the calling thread. Events from the status timer and from the
        /// idea and keyword threads therefore reach listeners on those threads. With no subscriber
        /// the event is logged at info level and dropped.
        /// </summary>
        private void OnAsyncDownCallback(ApiResult apiResult, EnumState state, EnumProgressType progressType, object data)
        {
            if (null == _asyncDownCallback)
            {
                BidSogouLog.BidSogou.Print.Info(VeltenixConstText.s_notSetDownLoadCallbackMethod);
                return;
            }
            var args = new AsyncDownEventArgs();
            args.ProgressType = progressType;
            args.State = state;
            args.Data = data;
            _asyncDownCallback(apiResult, args);
        }
        #region 保存到数据库

        /// <summary>
        /// Converts every plan CSV and keeps all plans in memory, then inserts them in one call at
        /// the end with no batching. It returns false only on a cancel, when nothing has been
        /// inserted yet. A missing header or a failed insert throws, and BeginDownLoadAccount's
        /// catch rolls the transaction back.
        /// </summary>
        private bool SavePlan(List<string> planfilePath)
        {
            long iSaveC = 0;
            List<MPlan> arrayPlan = new List<MPlan>();
            string[] arrayList = null;
            OnAsyncDownCallback(null, EnumState.Ready, EnumProgressType.SavePlan);
            foreach (var filePath in planfilePath)
            {
                // Empty paths are skipped.
                if (string.IsNullOrEmpty(filePath)) continue;
                // The reader treats the first line as headers. Parse errors raise an event that
                // csv_ParseError handles by skipping the bad line.
                using (CsvReader.CsvReader csv = new CsvReader.CsvReader(new StreamReader(filePath, _encoding), true))
                {
                    csv.DefaultParseErrorAction = CsvReader.ParseErrorAction.RaiseEvent;
                    csv.ParseError += new EventHandler<CsvReader.Events.ParseErrorEventArgs>(csv_ParseError);
                    arrayList = csv.GetFieldHeaders();
                    // A file without a header row aborts the whole download.
                    if (null == arrayList || arrayList.Length == 0) throw new Exception(VeltenixConstText.s_planRecodrError);
                    for (int i = 0; i < arrayList.Length; i++)
                    {
                        switch (arrayList[i])
                        {
                            case VeltenixConstText.s_planId: isPlanIndex.IdIndex = i; break;
                            case VeltenixConstText.s_planName: isPlanIndex.NameIndex = i; break;
                            case VeltenixConstText.s_planBudget: isPlanIndex.BudgetIndex = i; break;
                            case VeltenixConstText.s_planRegionCode: isPlanIndex.regionCodeIndex = i; break;
                            case VeltenixConstText.s_planRegionName: isPlanIndex.regionNameIndex = i; break;
                            case VeltenixConstText.s_planExcludeIp: isPlanIndex.excludeIpIndex = i; break;
                            case VeltenixConstText.s_planNegWords: isPlanIndex.negWordsIndex = i; break;
                            case VeltenixConstText.s_planExactNegWords: isPlanIndex.exactNegWordsIndex = i; break;
                            case VeltenixConstText.s_planSchedule: isPlanIndex.scheduleIndex = i; break;
                            case VeltenixConstText.s_planBidOnlyTarget: isPlanIndex.bOTIndex = i; break;
                            case VeltenixConstText.s_planShowProp: isPlanIndex.showProbIndex = i; break;
                            case VeltenixConstText.s_planPause: isPlanIndex.pauseIndex = i; break;
                            case VeltenixConstText.s_planJoinUnion: isPlanIndex.joinUnionIndex = i; break;
                            case VeltenixConstText.s_planUnionPrice: isPlanIndex.untionPriceIndex = i; break;
                            case VeltenixConstText.s_planStatus: isPlanIndex.statusIndex = i; break;
                            case VeltenixConstText.s_planMobilePriceRatio: isPlanIndex.mobilePriceRateIndex = i; break;
                        }
                    }
                    // Every row of one file gets the same create and update time.
                    var dtNow = DateTime.Now;
                    while (csv.ReadNextRecord())
                    {
                        // A cancel is checked on every row.
                        if (IsCancel) return false;
                        string[] tmparrayList = new string[csv.FieldCount];
                        csv.CopyCurrentRecordTo(tmparrayList);
                        MPlan modelData = null;
                        // SetCampaignData leaves modelData null for a plan ID seen earlier in this
                        // run; such rows are not counted.
                        SetCampaignData(tmparrayList, dtNow, out modelData);
                        if (null != modelData)
                        {
                            arrayPlan.Add(modelData);
                            // Active progress carries the running count of converted rows across
                            // all plan files.
                            OnAsyncDownCallback(null, EnumState.Active, EnumProgressType.SavePlan, ++iSaveC);
                        }
                    }
                }
            }
            
            if (!BPlanBase.Insert(_sQLiteKey, arrayPlan)) throw new Exception(VeltenixConstText.s_planInsertFailure);
            
            arrayPlan.Clear();
            OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.SavePlan);
            return true;
        }

        /// <summary>
        /// Same header-then-rows pattern as SavePlan, but rows are inserted in batches: the buffer
        /// is flushed once it holds more than 1000 rows, so batches have 1001 rows, and again after
        /// each file. Rows from earlier batches stay in the transaction until commit or rollback.
        /// </summary>
        private bool SaveGroup(List<string> groupfilePath)
        {
            long iSaveC = 0;
            List<MGroup> arrayGroup = new List<MGroup>();
            string[] arrayList = null;
            OnAsyncDownCallback(null, EnumState.Ready, EnumProgressType.SaveGroup);
            foreach (var filePath in groupfilePath)
            {
                if (string.IsNullOrEmpty(filePath)) continue;
                using (CsvReader.CsvReader csv = new CsvReader.CsvReader(new StreamReader(filePath, _encoding), true))
                {
                    csv.DefaultParseErrorAction = CsvReader.ParseErrorAction.RaiseEvent;
                    csv.ParseError += new EventHandler<CsvReader.Events.ParseErrorEventArgs>(csv_ParseError);
                    arrayList = csv.GetFieldHeaders();
                    // A file without headers throws and aborts the download.
                    if (null == arrayList || arrayList.Length == 0) throw new Exception(VeltenixConstText.s_adGroupRecodrError);
                    for (int i = 0; i < arrayList.Length; i++)
                    {
                        switch (arrayList[i])
                        {
                            case VeltenixConstText.s_planId: isGroupIndex.planIdIndex = i; break;
                            case VeltenixConstText.s_adGroupId: isGroupIndex.IdIndex = i; break;
                            case VeltenixConstText.s_adGroupname: isGroupIndex.NameIndex = i; break;
                            case VeltenixConstText.s_adGroupprice: isGroupIndex.priceIndex = i; break;
                            case VeltenixConstText.s_phonePrice: isGroupIndex.phonePriceIndex = i; break;
                            case VeltenixConstText.s_parentPause: isGroupIndex.pauseIndex = i; break;
                            case VeltenixConstText.s_adGroupStatus: isGroupIndex.statusIndex = i; break;
                        }
                    }
                    var dtNow = DateTime.Now;
                    while (csv.ReadNextRecord())
                    {
                        if (IsCancel) return false;
                        string[] tmparrayList = new string[csv.FieldCount];
                        csv.CopyCurrentRecordTo(tmparrayList);
                        MGroup modelData = null;
                        // SetAdGroupData returns null for a group ID seen earlier in this run.
                        SetAdGroupData(tmparrayList, dtNow, out modelData);
                        if (null != modelData)
                        {
                            arrayGroup.Add(modelData);
                            OnAsyncDownCallback(null, EnumState.Active, EnumProgressType.SaveGroup, ++iSaveC);
                        }

                        // The check runs after every record, even when that record was dropped.
                        if (arrayGroup.Count > 1000)
                        {
                            if (!BGroupBase.Insert(_sQLiteKey, arrayGroup)) throw new Exception(VeltenixConstText.s_adGroupInsertFailure);
                            arrayGroup.Clear();
                        }
                        
                    }
                }
                // Whatever is left after each file is flushed before the next file's header is
                // read.
                if (arrayGroup.Count > 0)
                {
                    if (!BGroupBase.Insert(_sQLiteKey, arrayGroup)) throw new Exception(VeltenixConstText.s_adGroupInsertFailure);
                    arrayGroup.Clear();
                }
            }
            
            OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.SaveGroup);
            return true;
        }
        /// <summary>
        /// Runs on its own thread alongside SaveKeyword. It follows the same header-then-rows
        /// pattern and flushes once the buffer holds more than 500 ideas, so batches have 501 rows,
        /// plus the rest after each file. A cancel returns false and leaves earlier batches for the
        /// rollback.
        /// </summary>
        private bool SaveIdea(List<string> ideafilePath)
        {
            List<MIdea> arrayIdea = new List<MIdea>();
            MIdea modelData = null;
            long iSaveC = 0;
            string[] arrayList = null;
            OnAsyncDownCallback(null, EnumState.Ready, EnumProgressType.SaveIdea);
            foreach (var filePath in ideafilePath)
            {
                if (string.IsNullOrEmpty(filePath)) continue;
                using (CsvReader.CsvReader csv = new CsvReader.CsvReader(new StreamReader(filePath, _encoding), true))
                {
                    csv.DefaultParseErrorAction = CsvReader.ParseErrorAction.RaiseEvent;
                    csv.ParseError += new EventHandler<CsvReader.Events.ParseErrorEventArgs>(csv_ParseError);
                    arrayList = csv.GetFieldHeaders();
                    // A headerless idea file throws; on this thread that sets IsCancel and sends a
                    // SaveIdea failure.
                    if (null == arrayList || arrayList.Length == 0) throw new Exception(VeltenixConstText.s_ideaRecodrError);
                    for (int i = 0; i < arrayList.Length; i++)
                    {
                        switch (arrayList[i])
                        {
                            case VeltenixConstText.s_planId: isIdeaIndex.planIdIndex = i; break;
                            case VeltenixConstText.s_adGroupId: isIdeaIndex.GroupIdIndex = i; break;
                            case VeltenixConstText.s_adCreativeId: isIdeaIndex.IdIndex = i; break;
                            case VeltenixConstText.s_title: isIdeaIndex.titleIndex = i; break;
                            case VeltenixConstText.s_description: isIdeaIndex.description1Index = i; break;
                            case VeltenixConstText.s_description2: isIdeaIndex.description2Index = i; break;
                            case VeltenixConstText.s_visitUrl: isIdeaIndex.visitUrlIndex = i; break;
                            case VeltenixConstText.s_showUrl: isIdeaIndex.showUrlIndex = i; break;
                            case VeltenixConstText.s_mobileVisitUrl: isIdeaIndex.MobilevisitUrlIndex = i; break;
                            case VeltenixConstText.s_mobileShowUrl: isIdeaIndex.MobileshowUrlIndex = i; break;
                            case VeltenixConstText.s_adCreativePause: isIdeaIndex.pauseIndex = i; break;
                            case VeltenixConstText.s_adCreativeStatus: isIdeaIndex.OnlineStatusIndex = i; break;

                        }

                    }
                    var dtNow = DateTime.Now;
                    while (csv.ReadNextRecord())
                    {
                        if (IsCancel) return false;
                        string[] tmparrayList = new string[csv.FieldCount];
                        csv.CopyCurrentRecordTo(tmparrayList);
                        // SetCreativeData sets modelData to null for ideas whose plan or group was
                        // not loaded in this run or whose ID was already seen. modelData is
                        // declared outside the loop but is reset on every call.
                        SetCreativeData(tmparrayList, dtNow, out modelData);
                        if (null != modelData)
                        {
                            arrayIdea.Add(modelData);
                            OnAsyncDownCallback(null, EnumState.Active, EnumProgressType.SaveIdea, ++iSaveC);
                        }

                        // Flushing at 501 rows keeps memory bounded for large creative files.
                        if (arrayIdea.Count > 500)
                        {
                            if (!BIdeaBase.Insert(_sQLiteKey, arrayIdea)) throw new Exception(VeltenixConstText.s_ideaInsertFailure);
                            arrayIdea.Clear();
                        }

                    }
                }
                if (arrayIdea.Count > 0)
                {
                    if (!BIdeaBase.Insert(_sQLiteKey, arrayIdea)) throw new Exception(VeltenixConstText.s_ideaInsertFailure);
                    arrayIdea.Clear();
                }
            }
            
            OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.SaveIdea);
            return true;
        }
        /// <summary>
        /// Runs on its own thread alongside SaveIdea. Each converted keyword adds its row to one
        /// list and its rule command to a second list at the same position, and both lists are
        /// inserted together. They are flushed once they hold more than 1000 entries and after
        /// every file, so rules never lag their keywords by more than one batch.
        /// </summary>
        private bool SaveKeyword(List<string> keywordfilePath)
        {
            var arrayBidKeyword = new List<MBidKeyword>();
            var arraySqliteQuery = new List<ICommand>();
            string[] arrayList = null;
            long iSaveC = 0;

            OnAsyncDownCallback(null, EnumState.Ready, EnumProgressType.SaveKeyword);
            foreach (var filePath in keywordfilePath)
            {
                using (CsvReader.CsvReader csv = new CsvReader.CsvReader(new StreamReader(filePath, _encoding), true))
                {
                    csv.DefaultParseErrorAction = CsvReader.ParseErrorAction.RaiseEvent;
                    csv.ParseError += new EventHandler<CsvReader.Events.ParseErrorEventArgs>(csv_ParseError);
                    arrayList = csv.GetFieldHeaders();
                    // A headerless keyword file throws; on this thread that sets IsCancel and
                    // sends a SaveKeyword failure.
                    if (null == arrayList || arrayList.Length == 0) throw new Exception(VeltenixConstText.s_keywordRecodrError);
                    for (int i = 0; i < arrayList.Length; i++)
                    {
                        string pos = arrayList[i];
                        switch (pos)
                        {
                            case VeltenixConstText.s_planId: isKeywordIndex.PlanIDIndex = i; break;
                            case VeltenixConstText.s_parentAdgroupId: isKeywordIndex.GroupIDIndex = i; break;
                            case VeltenixConstText.s_keywordid: isKeywordIndex.KeywordIDIndex = i; break;
                            case VeltenixConstText.s_keyword: isKeywordIndex.keywordIndex = i; break;
                            case VeltenixConstText.s_keyMatchType: isKeywordIndex.matchTypeIndex = i; break;
                            case VeltenixConstText.s_keyPrice: isKeywordIndex.priceIndex = i; break;
                            case VeltenixConstText.s_keyVisitUrl: isKeywordIndex.visitUrlIndex = i; break;
                            case VeltenixConstText.s_keyPause: isKeywordIndex.pauseIndex = i; break;
                            case VeltenixConstText.s_keyStatus: isKeywordIndex.keywordStatusIndex = i; break;
                            case VeltenixConstText.s_pcQuality: isKeywordIndex.pCQualityIndex = i; break;
                            case VeltenixConstText.s_mobileQuality: isKeywordIndex.mobileQualityIndex = i; break;
                            case VeltenixConstText.s_mobileVisitUrl: isKeywordIndex.MobileVisitUrl = i; break;
                            case VeltenixConstText.s_keyAccountId: isKeywordIndex.AccountIDIndex = i; break;

                        }
                    }
                    var dtNow = DateTime.Now;
                    while (csv.ReadNextRecord())
                    {
                        if (IsCancel) return false;
                        string[] tmparrayList = new string[csv.FieldCount];
                        csv.CopyCurrentRecordTo(tmparrayList);
                        MBidKeyword modelBidKeyword = null;
                        ICommand query = null;
                        // Both outputs stay null when the keyword's plan or group was not loaded
                        // in this run.
                        SetKeywordData(tmparrayList, dtNow, out modelBidKeyword, out query);
                        if (null != modelBidKeyword)
                        {
                            arrayBidKeyword.Add(modelBidKeyword);
                            arraySqliteQuery.Add(query);
                            OnAsyncDownCallback(null, EnumState.Active, EnumProgressType.SaveKeyword, ++iSaveC);
                        }

                        // Keyword rows are written before their rules; if either insert fails the
                        // exception rolls the transaction back.
                        if (arrayBidKeyword.Count > 1000)
                        {
                            if (!BBidKeywordBase.Insert(_sQLiteKey, arrayBidKeyword)) throw new Exception("out of keyword");
                            if (!BBidKeywordRules.Insert(_sQLiteKey, arraySqliteQuery)) throw new Exception("out of keyword");
                            arrayBidKeyword.Clear();
                            arraySqliteQuery.Clear();
                        }
                    }
                    // After each file, the count of keywords converted so far is sent again.
                    OnAsyncDownCallback(null, EnumState.Active, EnumProgressType.SaveKeyword, iSaveC);
                }
                // Flushes whatever is left after each file, in the same order as the batches: rows
                // first, then rules.
                if (!BBidKeywordBase.Insert(_sQLiteKey, arrayBidKeyword)) throw new Exception("out of keyword");
                if (!BBidKeywordRules.Insert(_sQLiteKey, arraySqliteQuery)) throw new Exception("out of keyword");
                arrayBidKeyword.Clear();
                arraySqliteQuery.Clear();

            }

            OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.SaveKeyword);
            return true;
        }


        #endregion

        /// <summary>
        /// 创建计划默认区域集合
        /// </summary>
        private void CreateDefaultRegionsDictionary(DBKey _sQLiteKey, Dictionary<long, int> dicPlanIdWithRegions)
        {
            // Loads PlanId and DefaultRegion of the plans already stored into the given
            // dictionary. This has to happen before DeleteHistoryData removes them. Errors are
            // only logged, so the dictionary may stay partly or wholly empty, and SetCampaignData
            // then keeps the freshly computed default.
            try
            {

                // Only the two needed columns are read.
                var columns = new EPlan[] { EPlan.PlanId, EPlan.DefaultRegion };
                var plans = BPlanBase.GetList(_sQLiteKey, null, null, null, null, columns);

                // 缓存后一次设置字典值。
                foreach (var item in plans)
                {
                    // DefaultRegion is converted to an int with ToInt. A repeated plan ID
                    // overwrites the earlier entry.
                    dicPlanIdWithRegions[item.PlanId] = item.DefaultRegion.ToInt();
                }
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error(VeltenixConstText.s_cannotOpenPlanCsv, ex);
            }
        }
        /// <summary>
        /// 计划数据转换
        /// </summary>
        private void SetCampaignData(string[] records, DateTime dateNow, out MPlan modelPlanData)
        {
            // Converts one plan row. It returns null when the plan ID is already in
            // dicPlanNameRatio. A plan with an empty region code takes the account regions and is
            // flagged IsAccountRegions. Otherwise its codes are split, sorted and compared with
            // the account regions. The default region is then computed and may be kept from the
            // previous download.
            modelPlanData = null;
            MPlan item = new MPlan();
            item.AccountID = _currentAccount.AccountID;
            item.CreateTime = dateNow;
            item.UpdateTime = dateNow;
            item.Tag = OnlineType.Default;

            // The ID is parsed before the duplicate check, so a repeat returns before any other
            // field is read.
            long planId = MyConvert.ToLong(records[isPlanIndex.IdIndex]);
            item.PlanId = planId;
            if (dicPlanNameRatio.ContainsKey(planId)) return;
            var planName = records[isPlanIndex.NameIndex];
            item.PlanName = planName;

            item.Budget = MyConvert.ToDouble(records[isPlanIndex.BudgetIndex]);
            var planRegionCode = records[isPlanIndex.regionCodeIndex];
            int[] accountRegions = null;
            int[] regionIntSort = null;
            // accountRegions stays null when GetAccount stored no regions for the account.
            accountRegionsPair.TryGetValue(_currentAccount.AccountID, out accountRegions);
            if (!string.IsNullOrEmpty(planRegionCode))
            {
                string regionspliCode = "\\|";
                string[] regionspliStr = System.Text.RegularExpressions.Regex.Split(planRegionCode, regionspliCode);
                // Empty segments stay 0, the same as in the account parsing.
                var regionsInt = new int[regionspliStr.Length];
                for (int i = 0; i < regionsInt.Length; i++)
                {
                    if (string.IsNullOrEmpty(regionspliStr[i])) continue;
                    regionsInt[i] = MyConvert.ToInt(regionspliStr[i]);
                }
                regionIntSort = regionsInt.OrderBy(m => m).ToArray();
                // When the sorted plan regions equal the account regions, the plan is flagged as
                // using account regions. Both branches store the same sorted array.
                if (MyTools.ArrayCompare(regionIntSort, accountRegions) == true)
                {
                    item.IsAccountRegions = 1;
                    item.Regions = MyJson.SerializeObject(regionIntSort);
                }
                else
                    item.Regions = MyJson.SerializeObject(regionIntSort);
            }
            else
            {
                // An empty region code inherits the account regions. If those are null,
                // regionIntSort stays null and the all-region default applies below.
                item.IsAccountRegions = 1;
                regionIntSort = accountRegions;
                item.Regions = MyJson.SerializeObject(regionIntSort);
            }

            // regionIntSort is null when the plan has no region code and GetAccount stored no
            // account regions. That case, like a single region equal to the all-region area code,
            // maps to the all-region default. Otherwise the smallest code is used, for example
            // [310, 110, 120] gives "110".
            if (null == regionIntSort || (regionIntSort.Length == 1 && regionIntSort[0].ToString() == RegionManager.AllRegionItem.areacode))
                item.DefaultRegion = VeltenixConstText.s_allRegionDefault;
            else
            {
                // Scans for the smallest code in the region list.
                int minRegion = regionIntSort[0];
                foreach (int region in regionIntSort)
                {
                    if (minRegion > region) minRegion = region;
                }
                item.DefaultRegion = minRegion.ToString();
            }

            // When the computed default differs from the one stored before, the old default is
            // kept if the new Regions list contains it or its parent code, is null, or starts with
            // the all-region code. For example, with an old default of 130, new Regions [120, 310]
            // and neither 130 nor its parent in the list, the new default 120 stays.
            if (null != dicPlanIdRegions && dicPlanIdRegions.Count > 0)
            {
                if (dicPlanIdRegions.ContainsKey(item.PlanId))
                {
                    string oldDefaultRegion = dicPlanIdRegions[item.PlanId].ToString();
                    if (!string.Equals(item.DefaultRegion, oldDefaultRegion))
                    {
                        // Regions is read back as strings so the entries compare with the string
                        // default-region codes.
                        string[] regions = MyJson.Deserialize<string[]>(item.Regions);
                        // Looks up the parent area of the old default region through the bidding
                        // region table.
                        string parentCode = RegionBiddingManager.GetRegionItemByCode(oldDefaultRegion).parentareacode;
                        if (null == regions || regions.Contains(oldDefaultRegion) || regions.Contains(parentCode) || string.Equals(regions[0], VeltenixConstText.s_allRegionCode))
                        {
                            item.DefaultRegion = oldDefaultRegion;
                        }
                    }
                }
            }

            // The pause flag becomes 0 or 1.
            item.Pause = Convert.ToInt16(MyConvert.ToBool(records[isPlanIndex.pauseIndex]));
            item.OnlineStatus = MyConvert.ToInt(records[isPlanIndex.statusIndex]);
            // The mobile price ratio is stored with PriceRatioType 1.
            item.PriceRatio = MyConvert.ToDouble(records[isPlanIndex.mobilePriceRateIndex]);
            item.PriceRatioType = 1;
            // The first letters in pinyin of the plan name are stored for search.
            item.Pinyin = PinYinConverter.GetFirst(item.PlanName);
            // Caches the plan's name, mobile ratio and final default region. RegionsInt is passed
            // on to InitRule for every keyword of this plan.
            dicPlanNameRatio[item.PlanId] = new DownToJson() { NameStr = item.PlanName, RatioDub = item.PriceRatio, RatioType = 0, RegionsInt = item.DefaultRegion.ToInt() };
            
            modelPlanData = item;
        }
        private void SetAdGroupData(string[] records, DateTime dateNow, out MGroup modelData)
        {
            // Converts one group row. It returns null when the group ID is already in
            // dicAdGroupNamePrice. The parent plan ID is read from the row and stored as is.
            modelData = null;
            MGroup item = new MGroup();
            item.CreateTime = dateNow;
            item.UpdateTime = dateNow;

            long planID = MyConvert.ToLong(records[isGroupIndex.planIdIndex]);
            item.PlanID = planID;
            long groupID = MyConvert.ToLong(records[isGroupIndex.IdIndex]);
            if (dicAdGroupNamePrice.ContainsKey(groupID)) return;
            item.GroupID = groupID;
            item.GroupName = records[isGroupIndex.NameIndex];
            item.Price = MyConvert.ToDouble(records[isGroupIndex.priceIndex]);
            item.Pause = Convert.ToInt16(MyConvert.ToBool(records[isGroupIndex.pauseIndex]));
            item.Pinyin = PinYinConverter.GetFirst(item.GroupName);
            item.OnlineStatus = MyConvert.ToInt(records[isGroupIndex.statusIndex]);

            // PriceRatio and PriceRatioType are cached with whatever values MGroup holds, because
            // this method does not set them. AdGroupPrice is the price that keywords fall back to.
            dicAdGroupNamePrice[item.GroupID] = new DownToJson() { NameStr = item.GroupName, RatioDub = item.PriceRatio, RatioType = item.PriceRatioType,AdGroupPrice=item.Price };
            
            modelData = item;
        }
        private void SetCreativeData(string[] records, DateTime dateNow, out MIdea modelData)
        {
            // Filters in this order: the plan must have been loaded in this run, then the group,
            // then the idea ID must be new. The first failing filter leaves modelData null.
            modelData = null;
            MIdea item = new MIdea();
            item.CreateTime = dateNow;
            item.UpdateTime = dateNow;

            long planID = MyConvert.ToLong(records[isIdeaIndex.planIdIndex]);
            item.PlanID = planID;
            if (!dicPlanNameRatio.ContainsKey(item.PlanID)) return;
            DownToJson pmodel = dicPlanNameRatio[item.PlanID];
            long groupID = MyConvert.ToLong(records[isIdeaIndex.GroupIdIndex]);
            item.GroupID = groupID;
            if (!dicAdGroupNamePrice.ContainsKey(item.GroupID)) return;
            long IdeaId = MyConvert.ToLong(records[isIdeaIndex.IdIndex]);
            item.IdeaID = IdeaId;
            // The ID is recorded before the text fields are read, so the first row with an ID
            // wins.
            if (!_ideaIds.Contains(item.IdeaID)) _ideaIds.Add(item.IdeaID); else return;
            item.Title = records[isIdeaIndex.titleIndex];
            item.Description1 = records[isIdeaIndex.description1Index];
            item.Description2 = records[isIdeaIndex.description2Index];
            item.VisitUrl = records[isIdeaIndex.visitUrlIndex];
            item.ShowUrl = records[isIdeaIndex.showUrlIndex];
            item.MobileVisitUrl = records[isIdeaIndex.MobilevisitUrlIndex];
            item.MobileShowUrl = records[isIdeaIndex.MobileshowUrlIndex];
            item.Pause = Convert.ToInt16(MyConvert.ToBool(records[isIdeaIndex.pauseIndex]));
            // The status is parsed as a long and then narrowed to int.
            item.OnlineStatus = (int)MyConvert.ToLong(records[isIdeaIndex.OnlineStatusIndex]);

            modelData = item;
        }
        private void SetKeywordData(string[] records, DateTime dateNow, out MBidKeyword modelBidKeyword, out ICommand query)
        {
            // Builds a keyword row and its rule-initialising command. Both outputs stay null when
            // the keyword's plan or group was not loaded in this run, and the caller then skips
            // the row.
            modelBidKeyword = null;
            query = null;
            MBidKeyword modelData = new MBidKeyword();
            modelData.CreateTime = dateNow;
            modelData.UpdateTime = dateNow;

            long iPlanId = MyConvert.ToLong(records[isKeywordIndex.PlanIDIndex]);
            modelData.PlanID = iPlanId;
            if (!dicPlanNameRatio.ContainsKey(modelData.PlanID)) return;
            DownToJson modelPlanNameRatio = dicPlanNameRatio[modelData.PlanID];


            modelData.GroupID = MyConvert.ToLong(records[isKeywordIndex.GroupIDIndex]);
            if (!dicAdGroupNamePrice.ContainsKey(modelData.GroupID)) return;
            DownToJson modelAdGroupNamePrice = dicAdGroupNamePrice[modelData.GroupID];
            
            modelData.KeywordID = MyConvert.ToLong(records[isKeywordIndex.KeywordIDIndex]);
            modelData.Keyword = records[isKeywordIndex.keywordIndex];
            // The repeat tag is computed from the keyword text alone.
            modelData.KRepeatTag = MyTools.GetRepeatTag(new string[] { modelData.Keyword });
            double PCPrice = MyConvert.ToDouble(records[isKeywordIndex.priceIndex]);
            // A price that is zero or negative falls back to the group price; for example, a price
            // of 0 with a group price of 1.5 gives a PC price of 1.5.
            if (PCPrice <= 0) PCPrice = modelAdGroupNamePrice.AdGroupPrice;
            modelData.PCPrice = PCPrice;
            // InitPCPrice starts equal to PCPrice.
            modelData.InitPCPrice = PCPrice;
            modelData.Visiturl = records[isKeywordIndex.visitUrlIndex];
            modelData.MobileVisiturl = records[isKeywordIndex.MobileVisitUrl];
            // The match type, pause and online status come from integers in the CSV and are cast
            // straight to their enums.
            modelData.MatchType = (MatchType)MyConvert.ToInt(records[isKeywordIndex.matchTypeIndex]);
            modelData.Pause = (PauseStatus)Convert.ToInt16(MyConvert.ToBool(records[isKeywordIndex.pauseIndex]));
            modelData.OnlineStatus = (OnlineStatus)MyConvert.ToInt(records[isKeywordIndex.keywordStatusIndex]);
            modelData.PCQuality = MyConvert.ToInt(records[isKeywordIndex.pCQualityIndex]);
            // The mobile quality is read only when its column index is above 0.
            if (isKeywordIndex.mobileQualityIndex > 0)
                modelData.MobileQuality = MyConvert.ToInt(records[isKeywordIndex.mobileQualityIndex]);

            // The plan and group names are copied from the caches, not from the keyword file.
            modelData.PlanName = modelPlanNameRatio.NameStr;
            modelData.GroupName = modelAdGroupNamePrice.NameStr;


            // Mobile price is the plan's mobile ratio times the PC price; a ratio of 1.2 on a PC
            // price of 2.0 gives 2.4.
            modelData.InitMobilePrice = modelPlanNameRatio.RatioDub * modelData.PCPrice;
            modelData.MobilePrice = modelPlanNameRatio.RatioDub * modelData.PCPrice;
            modelData.PriceRatio = modelPlanNameRatio.RatioDub;
            modelData.PriceRatioType = PriceRatioType.MobileRatio;
            // The length is the byte count under Encoding.Default, so it depends on the platform's
            // default encoding.
            modelData.KeywordLength = System.Text.Encoding.Default.GetByteCount(modelData.Keyword);

            modelData.Pinyin = PinYinConverter.GetFirst(modelData.Keyword);
            modelData.AccountName = _currentAccount.AccountName;
            modelData.AccountID = _currentAccount.AccountID;
            //将关键词根据条件设置到对应标签中
            BTabs.SetKeywordTabs(_sQLiteKey, modelData,MyConvert.ToLong(records[isKeywordIndex.AccountIDIndex]));
            // The rule command uses the shared connection and the plan's final default region. It
            // is collected here and executed in batches by SaveKeyword.
            query =_bidKeywordRules.InitRule(_sQLiteConnection, modelData.KeywordID, modelPlanNameRatio.RegionsInt);
            modelBidKeyword = modelData;
        }

        /// <summary>
        /// Logs the parse error and tells the reader to move to the next line, so one bad line does
        /// not stop the file.
        /// </summary>
        private void csv_ParseError(object sender, CsvReader.Events.ParseErrorEventArgs e)
        {
            BidSogouLog.BidSogou.Print.Error(VeltenixConstText.s_csvParseError, e.Error);
            e.Action = ParseErrorAction.AdvanceToNextLine;
        }

        /// <summary>
        /// Applies the same filter to ideas, keywords, groups and then plans, children before
        /// parents, and then resyncs the online tabs. Exceptions propagate to the caller, which
        /// reports them.
        /// </summary>
        private void DeleteHistoryData(List<SqlWhere> where)
        {
            BIdeaBase.Delete(_sQLiteKey, where); 
            BBidKeywordBase.Delete(_sQLiteKey, where); 
            BGroupBase.Delete(_sQLiteKey, where); 
            BPlanBase.Delete(_sQLiteKey, where);
            BTabs.SyncOnlineTabs(_sQLiteKey);
        }
        /// <summary>
        /// 删除所有关键词相关数据，被删除关键词包含指定计划ID的对应数据。传入null为全部关键词数据。
        /// </summary>
        /// <param name="planIds">计划ID</param>
        /// <returns>操作成功返回true，否则false</returns>
        private bool DeleteHistoryData(List<long> planIds, bool isDeleteOther)
        {
            // The filter is empty when planIds is null or empty or when isDeleteOther is set;
            // otherwise it is PlanId IN planIds. For example, planIds [5, 7] with isDeleteOther
            // false deletes only rows whose PlanId is 5 or 7. Any exception returns false after a
            // failure callback.
            try
            {
                OnAsyncDownCallback(null, EnumState.Ready, EnumProgressType.DeleteHistoryData);
                var where = new List<SqlWhere>();
                if (null == planIds || !(planIds.Count > 0) || isDeleteOther) where = new List<SqlWhere>(); else where = new List<SqlWhere> { new SqlWhere { ColumnName = EPlan.PlanId.ToString(), Search = SearchSign.In, Value = planIds.ToArray() } };
                DeleteHistoryData(where);
                OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.DeleteHistoryData);
                return true;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error(VeltenixConstText.s_deleteDBFailure, ex);
                OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.DeleteHistoryData);
                return false;
            }
        }

        #region 解压数据
        public bool getUnZipFile(string fileId, List<string> filePath, out DownFileNames aDownFiles)
        {
            // Creates the folder named after fileId under the user's download-data path, with a
            // CompressFile subfolder. It downloads every URL into the fileId folder, extracts
            // every package into CompressFile, and then sorts the extracted files by report type.
            // A failed download or extraction returns false.
            aDownFiles = new DownFileNames();
            string downFileDir = Path.Combine(ManagerFile.CurrentUserDownAccountDataPath, fileId);
            if (!Directory.Exists(downFileDir)) Directory.CreateDirectory(downFileDir);
            string compressdir = Path.Combine(downFileDir, "CompressFile");
            if (!Directory.Exists(compressdir)) Directory.CreateDirectory(compressdir);
            try
            {
                OnAsyncDownCallback(null, EnumState.Ready, EnumProgressType.DownFileAccount);
                List<string> zipPaths = new List<string>();
                // The byte counter is reset so the progress covers this download only.
                _byteTual = 0;
                foreach (var item in filePath)
                {
                    var webfilePath = 0;
                    var url = item;
                    // Every package is saved as "0_" plus a new GUID plus ".gz", so names do not
                    // collide.
                    var locafilePath = Path.Combine(downFileDir, webfilePath + "_" + MyTools.NewGuid() + ".gz");

                    // The three-argument call selects the private overload, which only saves the
                    // file and does not unzip it. A WebException rethrown there lands in the catch
                    // below.
                    var locaZipPath = GetFileFromUrl(url, locafilePath, true);
                    // An empty path means the download failed or threw something other than a
                    // WebException.
                    if (string.IsNullOrEmpty(locaZipPath))
                    {
                        BidSogouLog.BidSogou.Print.Error("子线程返回的文件为空");
                        OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.DownFileAccount);
                        return false;
                    }
                    zipPaths.Add(locaZipPath);
                }
                OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.DownFileAccount);

                OnAsyncDownCallback(null, EnumState.Ready, EnumProgressType.UnMakeZipFileAccount);
                foreach (var item in zipPaths)
                {
                    // All packages extract into the same CompressFile folder.
                    bool isDo = MyCompression.UnMakeZipFile(item, compressdir, "", false);
                    if (!isDo)
                    {
                        OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.UnMakeZipFileAccount);
                        return false;
                    }
                }
                OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.UnMakeZipFileAccount);
                var dir = new DirectoryInfo(compressdir);
                var files = dir.GetFiles();

                aDownFiles.FileFolderPath = compressdir;
                foreach (var fi in files)
                {
                    // Matches names of the form report_<type>_<digit>.csv, ignoring case. For
                    // example, "REPORT_Keyword_3.csv" gives the type "keyword".
                    var rgx = new System.Text.RegularExpressions.Regex(@"^report_(?<test>\w+)_\d.csv", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    var mc = rgx.Match(fi.Name);
                    if (!mc.Success) { continue; }

                    // Files whose type is none of the five listed, or that do not match, are
                    // ignored.
                    switch (mc.Groups["test"].ToString().ToLower())
                    {
                        case "account":
                            aDownFiles.AccountFilePaths.Add(fi.FullName); break;
                        case "campaign":
                            aDownFiles.PlanFilePaths.Add(fi.FullName); break;
                        case "adgroup":
                            aDownFiles.GroupFilePaths.Add(fi.FullName); break;
                        case "keyword":
                            aDownFiles.KeywordFilePaths.Add(fi.FullName); break;
                        case "creative":
                            aDownFiles.IdeaFilePaths.Add(fi.FullName); break;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions, including the rethrown WebException, are reported under
                // GetDownFilePath rather than under the download stage.
                OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.GetDownFilePath, ex.Message);
                BidSogouLog.BidSogou.Print.Error(VeltenixConstText.s_getUnZipAccountFileFailure, ex);
                return false;
            }
        }
        /// <summary>
        /// Streams url into saveFilePath in 1 KB chunks and returns that path without decompressing
        /// it; extraction is left to getUnZipFile. A cancel stops the copy loop.
        /// </summary>
        private string GetFileFromUrl(string url, string saveFilePath, bool isDeleteGzFile)
        {
            long[] _iByte = new long[2];
            Int64 TotalByte = 0;
            HttpWebRequest request = null;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(url);
                if (HttpRequestConfig.IsProxyOpen == false) request.Proxy = null;

                request.Headers.Set("Pragma", "a=fnjnqnof");
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    TotalByte = response.ContentLength;
                    using (System.IO.Stream responseStream = response.GetResponseStream())
                    {
                        using (System.IO.FileStream streamWriter = new FileStream(saveFilePath, FileMode.Create))
                        {
                            byte[] read = new byte[1024];
                            int count = 0;
                            count = responseStream.Read(read, 0, 1024);
                            while (count > 0)
                            {
                                if (IsCancel)
                                    break;
                                streamWriter.Write(read, 0, count);
                                count = responseStream.Read(read, 0, 1024);

                                // Adds the size of the chunk just read, before it is written. The
                                // sum runs across every package since getUnZipFile reset it.
                                _byteTual = _byteTual + count;
                                _iByte[0] = _byteTual;
                                // Both slots of the progress array carry the same running total.
                                _iByte[1] = _byteTual;
                                OnAsyncDownCallback(null, EnumState.Active, EnumProgressType.DownFileAccount, _iByte);
                            }
                        }
                    }
                    response.Close();
                }
                
            }
            catch (WebException ex)
            {
                // A WebException is logged with its status, reported as a failure and rethrown to
                // getUnZipFile.
                BidSogouLog.BidSogou.Print.Error(VeltenixConstText.s_netOfDownSucess + ex.Status.ToString() + VeltenixConstText.s_netOfDownSucessWebException + ex.Message, ex);
                OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.DownFileAccount, VeltenixConstText.s_customFormParamError);
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception aborts the request and returns an empty string, which
                // getUnZipFile treats as a failed download.
                if (request != null)
                {
                    request.Abort();
                    request = null;
                }
                BidSogouLog.BidSogou.Print.Error(VeltenixConstText.s_netOfDownFailure, ex);
                OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.DownFileAccount, VeltenixConstText.s_downFileFailure);
                return "";
            }
            return saveFilePath;

        }

        #endregion
        #endregion
    }
}
