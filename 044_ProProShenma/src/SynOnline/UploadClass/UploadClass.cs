/*
 * Runs one upload pass for an account on a BackgroundWorker. StartUpload walks the account and
 * then each item type through delete, add and update steps, feeding ids in batches to per-type
 * uploader objects. Each batch adds to that type's processed and error counters and reports
 * progress. The ProgressChanged handler copies those counters into thirteen fixed rows of
 * UploadMessage. Totals come from InitAllCount on the first Loaded of the Uploading control, so
 * Uploads must be filled before then. Failures arrive through the uploaders' OnFailed events,
 * become extra error rows and are queued to an export task. At completion, GetUploadState picks
 * the final state and dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Pro.ProShenma.SynOnline.Upload;
using System.Windows.Controls;
using MelriRio;
using Pro.Bll.Shenma.Upload;
using Pro.Common.Extensions;
using Pro.Error.ShenmaError;
using System.Collections.ObjectModel;
using System.Net;
using System.Threading;
using Pro.Bll.Shenma;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.Model;
using Pro.Common;
using Pro.Model.Event;
using static Pro.Bll.ShenmaGlobal;
using Pro.Log;
using Pro.ProjectInterfaces;

namespace Pro.ProShenma.SynOnline.UploadClass
{
    /// <summary>
    /// Holds all run state in instance fields. StartUpload and the per-type steps write the
    /// counters while DoWork runs, and ProgressChanged, RunWorkerCompleted and MainControl_Closed
    /// read them. No method sets the counters back to zero, so a second StartUpload on the same
    /// instance would add onto the first run's numbers.
    /// </summary>
    public class UploadClass
    {
        /// <summary>
        /// Signature of OnErrorFileFinished; the argument is the export task's SaveFilePath at the
        /// end of a run.
        /// </summary>
        public delegate void GetErrorFilePath(string filePath);

        /// <summary>
        /// Processed counters, one per type. Each batch adds the number of ids it sent whether or
        /// not they failed, so these count attempts. ProgressChanged subtracts the matching error
        /// counter to get the success figure it shows.
        /// </summary>
        private int accountUploadCount;
        private int planUploadCount;
        private int groupUploadCount;
        private int keywordUploadCount;
        private int ideaUploadCount;
        private int sublinkUploadCount;
        private int phoneUploadCount;
        private int appUploadCount;
        private int cssUploadCount;
        private int advAppUploadCount;
        private int goldenUploadCount;
        private int imgLinkUploadCount;

        /// <summary>
        /// Sum of every per-type total from InitAllCount. GetUploadState and MainControl_Closed
        /// compare the processed and error sums against it.
        /// </summary>
        private int allCount;

        /// <summary>
        /// Per-type totals, filled by InitAllCount from the Uploads lists and shown as the total of
        /// each UploadMessage row. For the account it is 1 whenever an UpdateAccount list exists.
        /// </summary>
        private int allAccountCount;
        private int allPlanCount;
        private int allGroupCount;
        private int allKeywordCount;
        private int allIdeaCount;
        private int allSublinkCount;
        private int allPhoneCount;
        private int allAppCount;
        private int allCssCount;
        private int allAdvAppCount;
        private int allGoldenCount;
        private int allImgLinkCount;

        /// <summary>
        /// Per-type failure counters. Each batch adds the size of the result list its uploader
        /// hands back, which the code counts as that batch's failures.
        /// </summary>
        private int accountErrorCount;
        private int planErrorCount;
        private int groupErrorCount;
        private int keywordErrorCount;
        private int ideaErrorCount;
        private int sublinkErrorCount;
        private int phoneErrorCount;
        private int appErrorCount;
        private int cssErrorCount;
        private int advAppErrorCount;
        private int goldenErrorCount;
        private int imgLinkErrorCount;

        /// <summary>
        /// Products keep their own trio of counters, declared apart from the others but handled the
        /// same way, and are shown in row 12.
        /// </summary>
        private int productsUploadCount;
        private int allProductsCount;
        private int productsErrorCount;

        /// <summary>
        /// Read by MainControl_Closed, where zero on a finished run maps to Success and a value
        /// equal to allCount maps to Total.
        /// </summary>
        private int errorCount;

        /// <summary>
        /// Set by RunWorkerCompleted. MainControl_Closed uses it to tell a finished run from a
        /// window closed before the worker completed, which it reports as Abort.
        /// </summary>
        private bool isExecuted;

        /// <summary>
        /// The Uploading view this instance drives: its IsUserCancel flag is polled before every
        /// batch, and its progress bar and item list receive the updates.
        /// </summary>
        private Uploading _control;

        /// <summary>
        /// Set in StartUpload when a WebException escapes. GetUploadState checks it before any
        /// count, so a network failure outranks every other state.
        /// </summary>
        private bool isNetworkError;

        /// <summary>
        /// Exposed so the caller can start the run. Cancellation support is switched on, but the
        /// upload steps stop on _control.IsUserCancel rather than on CancellationPending.
        /// </summary>
        public BackgroundWorker BackWorker {get; private set; }

        /// <summary>
        /// Created anew in each DoWork and fed every failure by Uploader_OnFailed. Its SaveFilePath
        /// is handed to OnErrorFileFinished at completion.
        /// </summary>
        private AsyExportErrorTask asyExport;

        /// <summary>
        /// Raised once per completed run from RunWorkerCompleted, whether or not anything failed.
        /// </summary>
        public event GetErrorFilePath OnErrorFileFinished;

        /// <summary>
        /// Database key built from the account id in the constructor. It is used to load the
        /// account view model and, after the run, to set plan and group states.
        /// </summary>
        private DBKey aDBKey;

        private System.Collections.Generic.Dictionary<string, long> DicAddedPlanID = new System.Collections.Generic.Dictionary<string, long>();
        private System.Collections.Generic.Dictionary<string, long> DicAddedGroupID = new System.Collections.Generic.Dictionary<string, long>();

        /// <summary>
        /// Rows 0 to 12 are the per-type summaries in the order ShowMessage builds them, and
        /// ProgressChanged addresses them by those indexes. Failure messages from Uploader_OnFailed
        /// are appended after them. The property stays null until the first Loaded runs
        /// ShowMessage.
        /// </summary>
        public ObservableCollection<ShowViewMessage> UploadMessage
        {
            get;
            private set;
        }

        private ISettingItem _user = new ISettingItem();

        /// <summary>
        /// Ids to upload, keyed by operation. A missing key, or a null or empty list, skips that
        /// step. InitAllCount reads it on the first Loaded, so it has to be set before the control
        /// loads for the totals to be right.
        /// </summary>
        public System.Collections.Generic.Dictionary<UploadType, List<string>> Uploads { get; set; }
        public UploadMain MainControl { get; set; }
        /// <summary>
        /// Static, so it is shared by every instance. The first Loaded of any instance sets it, and
        /// only MainControl_Closed clears it. While it is set, later Loaded events skip
        /// InitAllCount, which adds with += and would double the totals if run twice.
        /// </summary>
        private static bool isPostBack;

        /// <summary>
        /// Wires the view, the window and the worker together. The control must be an Uploading:
        /// any other type leaves _control null, and the Loaded subscription below throws
        /// NullReferenceException. The key is built from user.AccountID, so user must not be null.
        /// </summary>
        public UploadClass(UserControl control, ISettingItem user,UploadMain mainControl)
        {
            isExecuted = false;
            isNetworkError = false;
            _user = user;
            aDBKey = new DBKey { Key = user.AccountID.ToString(), Type = DBType.ShenmaDBList };
            MainControl = mainControl;
            _control = control as Uploading;
            // Loaded computes the totals and builds the summary rows; Closed maps the run result
            // onto MainControl.State.
            _control.Loaded += Uploading_Loaded;
            MainControl.Closed += MainControl_Closed;
            BackWorker = new BackgroundWorker();
            // Required because every step calls ReportProgress, and BackgroundWorker throws
            // InvalidOperationException from ReportProgress when progress reporting is off.
            BackWorker.WorkerReportsProgress = true;
            BackWorker.DoWork += BackWorker_DoWork;
            BackWorker.ProgressChanged += BackWorker_ProgressChanged;
            BackWorker.RunWorkerCompleted += BackWorker_RunWorkerCompleted;
            BackWorker.WorkerSupportsCancellation = true;
        }
        /// <summary>
        /// Runs the account update and then each type's delete, add and update steps in this fixed
        /// order, on the worker thread. A user cancel only returns from the step that saw it. Each
        /// later step checks IsUserCancel again before its first batch, so the rest of the sequence
        /// falls through without sending anything.
        /// </summary>
        public void StartUpload()
        {
            try
            {   
                UpdateAccount();

                // Each type's processed counter accumulates over its delete, add and update steps.
                // Each step still computes its percent against its own list size.
                PlanUpload();
                GroupUpload();

                KeywordUpload();

                IdeaUpload();

                SublinkUpload();

                PhoneUpload();

                //手机APP广告
                AutoAppUpload();

                //强样式
                CssUpload();

                ProductsUpload();

                AdvAppUpload();

                GoldenUpload();

                ImgLinkUpload();
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining types. A WebException also sets
                // isNetworkError, so GetUploadState reports NetworkError. The exception is then
                // rethrown, which ends DoWork, runs its finally block and hands the error to
                // RunWorkerCompleted.
                if (ex is WebException)
                {
                    MyLog.Bll.Print.Error("网络出现异常:", ex);
                    isNetworkError = true;
                }
                MyLog.Bll.Print.Debug("Error StartUpload", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Plans are deleted, then added, then updated. The three steps share planUploadCount and
        /// planErrorCount, so row 1 shows their combined figures.
        /// </summary>
        private void PlanUpload()
        {
            PlanDelete();
            PlanAdd();
            PlanUpdate();
        }

        private void GroupUpload()
        {
            GroupDelete();
            GroupAdd();
            GroupUpdate();
        }

        private void KeywordUpload()
        {
            KeywordDelete();
            KeywordAdd();
            KeywordUpdate();
        }

        private void IdeaUpload()
        {
            IdeaDelete();
            IdeaAdd();
            IdeaUpdate();
        }

        private void SublinkUpload()
        {
            SublinkDelete();
            SublinkAdd();
            SublinkUpdate();
        }

        private void PhoneUpload()
        {
            PhoneDelete();
            PhoneAdd();
            PhoneUpdate();
        }

        /// <summary>
        /// Handles only the AddApp, UpdateApp and DeleteApp keys. The Manual app keys appear in
        /// this class only in InitAllCount's totals.
        /// </summary>
        private void AutoAppUpload()
        {
            AppDelete();
            AppAdd();
            AppUpdate();
        }

        private void CssUpload()
        {
            CssDelete();
            CssAdd();
            CssUpdate();
        }

        private void ProductsUpload()
        {
            ProductsDelete();
            ProductsAdd();
            ProductsUpdate();
        }

        private void ManualAdvAppUpload()
        {

        }

        private void AdvAppUpload()
        {
            AdvAppDelete();
            AdvAppAdd();
            AdvAppUpdate();
        }

        private void GoldenUpload()
        {
            GoldenDelete();
            GoldenAdd();
            GoldenUpdate();
        }

        private void ImgLinkUpload()
        {
            ImgLinkDelete();
            ImgLinkAdd();
            ImgLinkUpdate();
        }

        /// <summary>
        /// Sums the list sizes of every Uploads entry into its type's total and then into allCount,
        /// skipping null lists. The add, update and delete keys of one type fold into a single
        /// total: AddKeyword with 30 ids and DeleteKeyword with 5 give allKeywordCount 35. Totals
        /// are added onto rather than assigned, so the isPostBack guard in Uploading_Loaded keeps
        /// this to one call per window.
        /// </summary>
        private void InitAllCount()
        {
            // With Uploads null nothing is counted and allCount stays 0. GetUploadState then
            // returns Total, because the error sum 0 equals it.
            if (Uploads != null)
            {
                foreach (var upload in Uploads)
                {
                    switch (upload.Key)
                    {
                        case UploadType.AddPlan:
                        case UploadType.UpdatePlan:
                        case UploadType.DeletePlan:
                            if (upload.Value != null)
                                allPlanCount += upload.Value.Count;
                            break;
                        case UploadType.AddGroup:
                        case UploadType.UpdateGroup:
                        case UploadType.DeleteGroup:
                            if (upload.Value != null)
                                allGroupCount += upload.Value.Count;
                            break;
                        case UploadType.AddKeyword:
                        case UploadType.UpdateKeyword:
                        case UploadType.DeleteKeyword:
                            if (upload.Value != null)
                                allKeywordCount += upload.Value.Count;
                            break;
                        case UploadType.AddIdea:
                        case UploadType.UpdateIdea:
                        case UploadType.DeleteIdea:
                            if (upload.Value != null)
                                allIdeaCount += upload.Value.Count;
                            break;
                        case UploadType.AddSublink:
                        case UploadType.UpdateSublink:
                        case UploadType.DeleteSublink:
                            if (upload.Value != null)
                                allSublinkCount += upload.Value.Count;
                            break;
                        case UploadType.AddPhone:
                        case UploadType.UpdatePhone:
                        case UploadType.DeletePhone:
                            if (upload.Value != null)
                                allPhoneCount += upload.Value.Count;
                            break;
                        // Both the regular and the Manual app keys count toward allAppCount; the
                        // advance-app group below does the same for allAdvAppCount.
                        case UploadType.AddApp:
                        case UploadType.UpdateApp:
                        case UploadType.DeleteApp:
                        case UploadType.ManualAddApp:
                        case UploadType.ManualUpdateApp:
                        case UploadType.ManualDeleteApp:
                            if (upload.Value != null)
                                allAppCount += upload.Value.Count;
                            break;
                        case UploadType.AddCss:
                        case UploadType.UpdateCss:
                        case UploadType.DeleteCss:
                            if (upload.Value != null)
                                allCssCount += upload.Value.Count;
                            break;
                        case UploadType.AddAdvanceApp:
                        case UploadType.UpdateAdvanceApp:
                        case UploadType.DeleteAdvanceApp:
                        case UploadType.ManualAddAdvanceApp:
                        case UploadType.ManualUpdateAdvanceApp:
                        case UploadType.ManualDeleteAdvanceApp:
                            if (upload.Value != null)
                                allAdvAppCount += upload.Value.Count;
                            break;
                        case UploadType.AddAdvanceGolden:
                        case UploadType.UpdateAdvanceGolden:
                        case UploadType.DeleteAdvanceGolden:
                            if (upload.Value != null)
                                allGoldenCount += upload.Value.Count;
                            break;
                        case UploadType.AddAdvanceImgLink:
                        case UploadType.UpdateAdvanceImgLink:
                        case UploadType.DeleteAdvanceImgLink:
                            if (upload.Value != null)
                                allImgLinkCount += upload.Value.Count;
                            break;
                        case UploadType.AddProducts:
                        case UploadType.UpdateProducts:
                        case UploadType.DeleteProducts:
                            if (upload.Value != null)
                                allProductsCount += upload.Value.Count;
                            break;
                        // The account counts as one item whatever its list holds, matching
                        // UpdateAccount, which sends only the first id.
                        case UploadType.UpdateAccount:
                            if (upload.Value != null)
                                allAccountCount = 1;
                            break;
                    }
                }
                // Keyword, idea and every other type are summed together, so the overall total
                // mixes item kinds; only its comparison with the processed and error sums is used.
                allCount = allAccountCount + allPlanCount + allGroupCount + allKeywordCount + allIdeaCount + allSublinkCount + allPhoneCount + allAppCount + allCssCount + allAdvAppCount + allGoldenCount + allImgLinkCount + allProductsCount;
            }
        }

        /// <summary>
        /// Uploads only the first id in the UpdateAccount list, and only when the stored account
        /// view model is tagged UploadOnline. A null list throws NullReferenceException and an
        /// empty one throws ArgumentOutOfRangeException at [0]; StartUpload logs and rethrows
        /// either.
        /// </summary>
        private void UpdateAccount()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.UpdateAccount))
            {
                VAccount uploadingAccount = BAccount.GetViewModel(aDBKey, Uploads[UploadType.UpdateAccount][0]);
                if (uploadingAccount != null && uploadingAccount.Tag == ShenmaEnum.OnlineType.UploadOnline)
                {
                    if (_control.IsUserCancel)
                    {
                        return;
                    }
                    // Set again so the report below works out to 1 * 100 / 1 = 100, the account
                    // being a single item.
                    allAccountCount = 1;

                    var accountUploader = new AccountUploader(_user);
                    accountUploader.OnFailed += Uploader_OnFailed;
                    List<string> resultList = new List<string>();
                    // Update fills resultList with the failures. Their count goes to
                    // accountErrorCount, and ProgressChanged shows CalculateNum(1, errors) as the
                    // success figure.
                    accountUploader.Update(uploadingAccount, ref resultList);
                    ++accountUploadCount;
                    accountErrorCount += resultList.Count;
                    BackWorker.ReportProgress(allAccountCount * 100 / 1, UpdateMsgType.Account);
                }
            }
        }

        /// <summary>
        /// Adds plans one id per call rather than in batches, so progress moves per plan. With 4
        /// ids and no plan deletes before it, the reports are 25, 50, 75 and 100.
        /// </summary>
        private void PlanAdd()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.AddPlan))
            {
                var planAdd = Uploads[UploadType.AddPlan];
                if (planAdd != null && planAdd.Count > 0)
                {
                    //增加广告计划
                    var uploader = new PlanUploader(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    foreach (var addId in planAdd)
                    {
                        // Checked inside the loop, so a cancel stops before the next plan and
                        // keeps the ones already sent.
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var list = new List<string>();
                        // Wraps the single id in a one-item list, so each plan is its own request
                        // and its own failure list.
                        uploader.Add(new List<string>(){addId}, ref list);
                        ++planUploadCount;
                        planErrorCount += list.Count;
                        BackWorker.ReportProgress(planUploadCount * 100 / planAdd.Count, UpdateMsgType.Plan);
                    }
                }
            }
        }

        /// <summary>
        /// Sends groups in slices of a fixed 100 ids per call. The loop runs
        /// MyTools.GetForTimes(groupAdd, 100) times and fetches slice index with GetPerRangeItem.
        /// If 250 ids come back as slices of 100, 100 and 50, and no groups were deleted first, the
        /// reports are 40, 80 and 100.
        /// </summary>
        private void GroupAdd()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.AddGroup))
            {
                var groupAdd = Uploads[UploadType.AddGroup];
                if (groupAdd != null && groupAdd.Count > 0)
                {
                    //增加广告单元
                    var uploader = new GroupUploader(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(groupAdd, 100);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(groupAdd, index, 100);
                        var list = new List<string>();
                        uploader.Add(ranges, ref list);
                        // Adds the slice's real size rather than the batch size, so a short last
                        // slice is counted exactly.
                        groupUploadCount += ranges.Count;
                        groupErrorCount += list.Count;
                        BackWorker.ReportProgress(groupUploadCount * 100 / groupAdd.Count, UpdateMsgType.Group);
                    }
                }
            }
        }

        /// <summary>
        /// Batches like GroupAdd, but the slice size is ShenmaUploadNum.KeywordAdd. KeywordUploader
        /// fills a ref list with the failures, and its size goes to keywordErrorCount.
        /// </summary>
        private void KeywordAdd()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.AddKeyword))
            {
                var keywordAdd = Uploads[UploadType.AddKeyword];
                if (keywordAdd != null && keywordAdd.Count > 0)
                {

                    //增加关键词
                    var uploader = new KeywordUploader(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(keywordAdd, ShenmaUploadNum.KeywordAdd);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(keywordAdd, index, ShenmaUploadNum.KeywordAdd);
                        var list = new List<string>();
                        // A fresh list per slice keeps each batch's failures separate, so every
                        // count added to keywordErrorCount belongs to that slice alone.
                        uploader.Add(ranges, ref list);
                        keywordUploadCount += ranges.Count;
                        keywordErrorCount += list.Count;
                        BackWorker.ReportProgress(keywordUploadCount * 100 / keywordAdd.Count, UpdateMsgType.Keyword);
                    }
                }
            }
        }

        /// <summary>
        /// Batches by ShenmaUploadNum.IdeaAdd. Unlike the plan, group and keyword uploaders,
        /// CreativeUploader returns its failure list from Add instead of filling a ref parameter,
        /// and the error count comes from that return value.
        /// </summary>
        private void IdeaAdd()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.AddIdea))
            {
                var ideaAdd = Uploads[UploadType.AddIdea];
                if (ideaAdd != null && ideaAdd.Count > 0)
                {

                    //增加创意
                    var uploader = new CreativeUploader(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(ideaAdd, ShenmaUploadNum.IdeaAdd);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(ideaAdd, index, ShenmaUploadNum.IdeaAdd);
                        var list = uploader.Add(ranges);
                        ideaUploadCount += ranges.Count;
                        ideaErrorCount += list.Count;
                        BackWorker.ReportProgress(ideaUploadCount * 100 / ideaAdd.Count, UpdateMsgType.Idea);
                    }
                }
            }
        }

        /// <summary>
        /// Sublink adds, batched by ShenmaUploadNum.SublinkAdd. SublinksUpload returns the failures
        /// from Add, and progress goes to row 5 through UpdateMsgType.Sublink.
        /// </summary>
        private void SublinkAdd()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.AddSublink))
            {
                var sublinkAdd = Uploads[UploadType.AddSublink];
                if (sublinkAdd != null && sublinkAdd.Count > 0)
                {
                    //增加子链
                    var uploader = new SublinksUpload(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(sublinkAdd, ShenmaUploadNum.SublinkAdd);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(sublinkAdd, index, ShenmaUploadNum.SublinkAdd);
                        var list = uploader.Add(ranges);
                        sublinkUploadCount += ranges.Count;
                        sublinkErrorCount += list.Count;
                        BackWorker.ReportProgress(sublinkUploadCount * 100 / sublinkAdd.Count, UpdateMsgType.Sublink);
                    }
                }
            }
        }

        /// <summary>
        /// Phone adds, batched by ShenmaUploadNum.PhoneAdd, with failures returned from Add and
        /// progress reported to row 6.
        /// </summary>
        private void PhoneAdd()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.AddPhone))
            {
                var phoneAdd = Uploads[UploadType.AddPhone];
                if (phoneAdd != null && phoneAdd.Count > 0)
                {
                    //增加推广电话
                    var uploader = new PhoneUploader(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(phoneAdd, ShenmaUploadNum.PhoneAdd);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(phoneAdd, index, ShenmaUploadNum.PhoneAdd);
                        var list = uploader.Add(ranges);
                        phoneUploadCount += ranges.Count;
                        phoneErrorCount += list.Count;
                        BackWorker.ReportProgress(phoneUploadCount * 100 / phoneAdd.Count, UpdateMsgType.Phone);
                    }
                }
            }
        }

        /// <summary>
        /// App adds, batched by ShenmaUploadNum.APPAdd, with failures returned from Add and
        /// progress reported to row 7.
        /// </summary>
        private void AppAdd()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.AddApp))
            {
                var appAdd = Uploads[UploadType.AddApp];
                if (appAdd != null && appAdd.Count > 0)
                {
                    //增加推广APP
                    var uploader = new AppUpload(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(appAdd, ShenmaUploadNum.APPAdd);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(appAdd, index, ShenmaUploadNum.APPAdd);
                        var list = uploader.Add(ranges);
                        appUploadCount += ranges.Count;
                        appErrorCount += list.Count;
                        BackWorker.ReportProgress(appUploadCount * 100 / appAdd.Count, UpdateMsgType.App);
                    }
                }
            }
        }

        /// <summary>
        /// Style adds use ShenmaUploadNum.AdvanceIdeaAdd, the slice size shared by the products,
        /// advance-app, golden and image-link adds. Progress goes to row 8 through
        /// UpdateMsgType.AdvanceCss.
        /// </summary>
        private void CssAdd()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.AddCss))
            {
                var cssAdd = Uploads[UploadType.AddCss];
                if (cssAdd != null && cssAdd.Count > 0)
                {
                    //增加强样式
                    var uploader = new AdvanceCssUpload(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(cssAdd, ShenmaUploadNum.AdvanceIdeaAdd);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(cssAdd, index, ShenmaUploadNum.AdvanceIdeaAdd);
                        var list = uploader.Add(ranges);
                        cssUploadCount += ranges.Count;
                        cssErrorCount += list.Count;
                        BackWorker.ReportProgress(cssUploadCount * 100 / cssAdd.Count, UpdateMsgType.AdvanceCss);
                    }
                }
            }
        }

        /// <summary>
        /// Products adds share the AdvanceIdeaAdd slice size. They report UpdateMsgType.Products,
        /// which ProgressChanged routes to row 12, the last row ShowMessage builds.
        /// </summary>
        private void ProductsAdd()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.AddProducts))
            {
                var productsAdd = Uploads[UploadType.AddProducts];
                if (productsAdd != null && productsAdd.Count > 0)
                {
                    //增加其他高级创意
                    var uploader = new ProductsUploader(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(productsAdd, ShenmaUploadNum.AdvanceIdeaAdd);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(productsAdd, index, ShenmaUploadNum.AdvanceIdeaAdd);
                        var list = uploader.Add(ranges);
                        productsUploadCount += ranges.Count;
                        productsErrorCount += list.Count;
                        BackWorker.ReportProgress(productsUploadCount * 100 / productsAdd.Count, UpdateMsgType.Products);
                    }
                }
            }
        }

        /// <summary>
        /// Advance-app adds, sliced by AdvanceIdeaAdd, counted in advAppUploadCount and shown in
        /// row 9 through UpdateMsgType.AdvanceApp.
        /// </summary>
        private void AdvAppAdd()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.AddAdvanceApp))
            {
                var advAppAdd = Uploads[UploadType.AddAdvanceApp];
                if (advAppAdd != null && advAppAdd.Count > 0)
                {

                    //增加强样式
                    var uploader = new AdvanceAppUpload(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(advAppAdd, ShenmaUploadNum.AdvanceIdeaAdd);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(advAppAdd, index, ShenmaUploadNum.AdvanceIdeaAdd);
                        var list = uploader.Add(ranges);
                        advAppUploadCount += ranges.Count;
                        advAppErrorCount += list.Count;
                        BackWorker.ReportProgress(advAppUploadCount * 100 / advAppAdd.Count, UpdateMsgType.AdvanceApp);
                    }
                }
            }
        }

        /// <summary>
        /// Golden adds, sliced by AdvanceIdeaAdd, counted in goldenUploadCount and shown in row 10
        /// through UpdateMsgType.AdvanceGolden.
        /// </summary>
        private void GoldenAdd()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.AddAdvanceGolden))
            {
                var goldenAdd = Uploads[UploadType.AddAdvanceGolden];
                if (goldenAdd != null && goldenAdd.Count > 0)
                {

                    //增加强样式
                    var uploader = new AdvanceGoldenUpload(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(goldenAdd, ShenmaUploadNum.AdvanceIdeaAdd);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(goldenAdd, index, ShenmaUploadNum.AdvanceIdeaAdd);
                        var list = uploader.Add(ranges);
                        goldenUploadCount += ranges.Count;
                        goldenErrorCount += list.Count;
                        BackWorker.ReportProgress(goldenUploadCount * 100 / goldenAdd.Count, UpdateMsgType.AdvanceGolden);
                    }
                }
            }
        }

        /// <summary>
        /// Image-link adds, sliced by AdvanceIdeaAdd, counted in imgLinkUploadCount and shown in
        /// row 11 through UpdateMsgType.AdvanceImgLink.
        /// </summary>
        private void ImgLinkAdd()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.AddAdvanceImgLink))
            {
                var imgLinkAdd = Uploads[UploadType.AddAdvanceImgLink];
                if (imgLinkAdd != null && imgLinkAdd.Count > 0)
                {

                    //增加强样式
                    var uploader = new AdvanceImgLinkUpload(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(imgLinkAdd, ShenmaUploadNum.AdvanceIdeaAdd);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(imgLinkAdd, index, ShenmaUploadNum.AdvanceIdeaAdd);
                        var list = uploader.Add(ranges);
                        imgLinkUploadCount += ranges.Count;
                        imgLinkErrorCount += list.Count;
                        BackWorker.ReportProgress(imgLinkUploadCount * 100 / imgLinkAdd.Count, UpdateMsgType.AdvanceImgLink);
                    }
                }
            }
        }

        /// <summary>
        /// Public, unlike the other steps, so it can be called outside StartUpload; it reads the
        /// same Uploads and counters. Every plan id goes in one Update call with no batching. The
        /// single cancel check comes before that call, so a cancel cannot stop it partway.
        /// </summary>
        public void PlanUpdate()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.UpdatePlan))
            {
                var planUpdate = Uploads[UploadType.UpdatePlan];
                if (planUpdate != null && planUpdate.Count > 0)
                {
                    //修改广告计划
                    var uploader = new PlanUploader(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    if (_control.IsUserCancel)
                    {
                        return;
                    }
                    List<string> resultList = new List<string>();
                    uploader.Update(planUpdate, ref resultList);
                    // Adds the whole list at once, since the call covers every id; failures come
                    // from resultList.
                    planUploadCount += planUpdate.Count;
                    planErrorCount += resultList.Count;
                    BackWorker.ReportProgress(planUploadCount * 100 / planUpdate.Count, UpdateMsgType.Plan);
                }
            }
        }

        /// <summary>
        /// Group updates use the same fixed slice of 100 as GroupAdd and a ref failure list, adding
        /// onto the group counters left by the delete and add steps.
        /// </summary>
        private void GroupUpdate()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.UpdateGroup))
            {
                var groupUpdate = Uploads[UploadType.UpdateGroup];
                if (groupUpdate != null && groupUpdate.Count > 0)
                {
                    //修改广告单元
                    var uploader = new GroupUploader(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(groupUpdate, 100);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(groupUpdate, index, 100);
                        var list = new List<string>();
                        uploader.Update(ranges, ref list);
                        groupUploadCount += ranges.Count;
                        groupErrorCount += list.Count;
                        BackWorker.ReportProgress(groupUploadCount * 100 / groupUpdate.Count, UpdateMsgType.Group);
                    }
                }
            }
        }

        /// <summary>
        /// Keyword updates are sliced by ShenmaUploadNum.KeywordUpdate, which can differ from the
        /// add size. Failures come back through a ref list.
        /// </summary>
        private void KeywordUpdate()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.UpdateKeyword))
            {
                var keywordUpdate = Uploads[UploadType.UpdateKeyword];
                if (keywordUpdate != null && keywordUpdate.Count > 0)
                {

                    //修改关键词
                    var uploader = new KeywordUploader(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(keywordUpdate, ShenmaUploadNum.KeywordUpdate);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(keywordUpdate, index, ShenmaUploadNum.KeywordUpdate);
                        var list = new List<string>();
                        uploader.Update(ranges, ref list);
                        keywordUploadCount += ranges.Count;
                        keywordErrorCount += list.Count;
                        BackWorker.ReportProgress(keywordUploadCount * 100 / keywordUpdate.Count, UpdateMsgType.Keyword);
                    }
                }
            }
        }

        /// <summary>
        /// Idea updates are sliced by ShenmaUploadNum.IdeaUpdate, and CreativeUploader.Update
        /// returns the failure list.
        /// </summary>
        private void IdeaUpdate()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.UpdateIdea))
            {
                var ideaUpdate = Uploads[UploadType.UpdateIdea];
                if (ideaUpdate != null && ideaUpdate.Count > 0)
                {

                    //修改创意
                    var uploader = new CreativeUploader(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(ideaUpdate, ShenmaUploadNum.IdeaUpdate);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(ideaUpdate, index, ShenmaUploadNum.IdeaUpdate);
                        var list = uploader.Update(ranges);
                        ideaUploadCount += ranges.Count;
                        ideaErrorCount += list.Count;
                        BackWorker.ReportProgress(ideaUploadCount * 100 / ideaUpdate.Count, UpdateMsgType.Idea);
                    }
                }
            }
        }

        /// <summary>
        /// Sublink updates are sliced by ShenmaUploadNum.SublinkUpdate, with failures returned from
        /// Update.
        /// </summary>
        private void SublinkUpdate()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.UpdateSublink))
            {
                var sublinkUpdate = Uploads[UploadType.UpdateSublink];
                if (sublinkUpdate != null && sublinkUpdate.Count > 0)
                {

                    //修改子链
                    var uploader = new SublinksUpload(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(sublinkUpdate, ShenmaUploadNum.SublinkUpdate);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(sublinkUpdate, index, ShenmaUploadNum.SublinkUpdate);
                        var list = uploader.Update(ranges);
                        sublinkUploadCount += ranges.Count;
                        sublinkErrorCount += list.Count;
                        BackWorker.ReportProgress(sublinkUploadCount * 100 / sublinkUpdate.Count, UpdateMsgType.Sublink);
                    }
                }
            }
        }

        /// <summary>
        /// Phone updates are sliced by ShenmaUploadNum.PhoneUpdate, with failures returned from
        /// Update.
        /// </summary>
        private void PhoneUpdate()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.UpdatePhone))
            {
                var phoneUpdate = Uploads[UploadType.UpdatePhone];
                if (phoneUpdate != null && phoneUpdate.Count > 0)
                {

                    //修改推广电话
                    var uploader = new PhoneUploader(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(phoneUpdate, ShenmaUploadNum.PhoneUpdate);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(phoneUpdate, index, ShenmaUploadNum.PhoneUpdate);
                        var list = uploader.Update(ranges);
                        phoneUploadCount += ranges.Count;
                        phoneErrorCount += list.Count;
                        BackWorker.ReportProgress(phoneUploadCount * 100 / phoneUpdate.Count, UpdateMsgType.Phone);
                    }
                }
            }
        }

        /// <summary>
        /// App updates are sliced by ShenmaUploadNum.APPUpdate, with failures returned from Update,
        /// reporting to row 7.
        /// </summary>
        private void AppUpdate()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.UpdateApp))
            {
                var appUpdate = Uploads[UploadType.UpdateApp];
                if (appUpdate != null && appUpdate.Count > 0)
                {

                    //修改推广APP
                    var uploader = new AppUpload(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(appUpdate, ShenmaUploadNum.APPUpdate);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(appUpdate, index, ShenmaUploadNum.APPUpdate);
                        var list = uploader.Update(ranges);
                        appUploadCount += ranges.Count;
                        appErrorCount += list.Count;
                        BackWorker.ReportProgress(appUploadCount * 100 / appUpdate.Count, UpdateMsgType.App);
                    }
                }
            }
        }

        /// <summary>
        /// Style updates use ShenmaUploadNum.AdvanceIdeaUpdate, shared with the products,
        /// advance-app, golden and image-link updates.
        /// </summary>
        private void CssUpdate()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.UpdateCss))
            {
                var cssUpdate = Uploads[UploadType.UpdateCss];
                if (cssUpdate != null && cssUpdate.Count > 0)
                {

                    //修改强样式
                    var uploader = new AdvanceCssUpload(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(cssUpdate, ShenmaUploadNum.AdvanceIdeaUpdate);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(cssUpdate, index, ShenmaUploadNum.AdvanceIdeaUpdate);
                        var list = uploader.Update(ranges);
                        cssUploadCount += ranges.Count;
                        cssErrorCount += list.Count;
                        BackWorker.ReportProgress(cssUploadCount * 100 / cssUpdate.Count, UpdateMsgType.AdvanceCss);
                    }
                }
            }
        }

        /// <summary>
        /// Products updates are sliced by AdvanceIdeaUpdate and report to row 12.
        /// </summary>
        private void ProductsUpdate()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.UpdateProducts))
            {
                var productsUpdate = Uploads[UploadType.UpdateProducts];
                if (productsUpdate != null && productsUpdate.Count > 0)
                {
                    //修改其他高级创意
                    var uploader = new ProductsUploader(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(productsUpdate, ShenmaUploadNum.AdvanceIdeaUpdate);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(productsUpdate, index, ShenmaUploadNum.AdvanceIdeaUpdate);
                        var list = uploader.Update(ranges);
                        productsUploadCount += ranges.Count;
                        productsErrorCount += list.Count;
                        BackWorker.ReportProgress(productsUploadCount * 100 / productsUpdate.Count, UpdateMsgType.Products);
                    }
                }
            }
        }

        /// <summary>
        /// Advance-app updates are sliced by AdvanceIdeaUpdate and report to row 9.
        /// </summary>
        private void AdvAppUpdate()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.UpdateAdvanceApp))
            {
                var advAppUpdate = Uploads[UploadType.UpdateAdvanceApp];
                if (advAppUpdate != null && advAppUpdate.Count > 0)
                {

                    //修改强样式
                    var uploader = new AdvanceAppUpload(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(advAppUpdate, ShenmaUploadNum.AdvanceIdeaUpdate);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(advAppUpdate, index, ShenmaUploadNum.AdvanceIdeaUpdate);
                        var list = uploader.Update(ranges);
                        advAppUploadCount += ranges.Count;
                        advAppErrorCount += list.Count;
                        BackWorker.ReportProgress(advAppUploadCount * 100 / advAppUpdate.Count, UpdateMsgType.AdvanceApp);
                    }
                }
            }
        }

        /// <summary>
        /// Golden updates are sliced by AdvanceIdeaUpdate and report to row 10.
        /// </summary>
        private void GoldenUpdate()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.UpdateAdvanceGolden))
            {
                var goldenUpdate = Uploads[UploadType.UpdateAdvanceGolden];
                if (goldenUpdate != null && goldenUpdate.Count > 0)
                {

                    //修改强样式
                    var uploader = new AdvanceGoldenUpload(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(goldenUpdate, ShenmaUploadNum.AdvanceIdeaUpdate);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(goldenUpdate, index, ShenmaUploadNum.AdvanceIdeaUpdate);
                        var list = uploader.Update(ranges);
                        goldenUploadCount += ranges.Count;
                        goldenErrorCount += list.Count;
                        BackWorker.ReportProgress(goldenUploadCount * 100 / goldenUpdate.Count, UpdateMsgType.AdvanceGolden);
                    }
                }
            }
        }

        /// <summary>
        /// Image-link updates are sliced by AdvanceIdeaUpdate and report to row 11.
        /// </summary>
        private void ImgLinkUpdate()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.UpdateAdvanceImgLink))
            {
                var imgLinkUpdate = Uploads[UploadType.UpdateAdvanceImgLink];
                if (imgLinkUpdate != null && imgLinkUpdate.Count > 0)
                {

                    //修改強樣式
                    var uploader = new AdvanceImgLinkUpload(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(imgLinkUpdate, ShenmaUploadNum.AdvanceIdeaUpdate);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(imgLinkUpdate, index, ShenmaUploadNum.AdvanceIdeaUpdate);
                        var list = uploader.Update(ranges);
                        imgLinkUploadCount += ranges.Count;
                        imgLinkErrorCount += list.Count;
                        BackWorker.ReportProgress(imgLinkUploadCount * 100 / imgLinkUpdate.Count, UpdateMsgType.AdvanceImgLink);
                    }
                }
            }
        }

        /// <summary>
        /// First plan step, so planUploadCount starts from these deletes. All ids go in one Delete
        /// call with a ref failure list, and the cancel check runs once before it.
        /// </summary>
        private void PlanDelete()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.DeletePlan))
            {
                var planDelete = Uploads[UploadType.DeletePlan];
                if (planDelete != null && planDelete.Count > 0)
                {
                    //删除广告计划
                    var uploader = new PlanUploader(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    if (_control.IsUserCancel)
                    {
                        return;
                    }
                    var list = new List<string>();
                    uploader.Delete(planDelete, ref list);
                    planUploadCount += planDelete.Count;
                    planErrorCount += list.Count;
                    BackWorker.ReportProgress(planUploadCount * 100 / planDelete.Count, UpdateMsgType.Plan);
                }
            }
        }

        /// <summary>
        /// Group deletes go in slices of 10, smaller than the 100 used for group adds and updates.
        /// Cancel is checked once before the uploader is created and again before each slice.
        /// </summary>
        private void GroupDelete()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.DeleteGroup))
            {
                var groupDelete = Uploads[UploadType.DeleteGroup];
                if (groupDelete != null && groupDelete.Count > 0)
                {

                    //删除广告单元
                    if (_control.IsUserCancel)
                    {
                        return;
                    }
                    var uploader = new GroupUploader(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(groupDelete, 10);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(groupDelete, index, 10);
                        var list = new List<string>();
                        uploader.Delete(ranges, ref list);
                        groupUploadCount += ranges.Count;
                        groupErrorCount += list.Count;
                        BackWorker.ReportProgress(groupUploadCount * 100 / groupDelete.Count, UpdateMsgType.Group);
                    }
                }
            }
        }

        /// <summary>
        /// First keyword step, so keywordUploadCount here counts only deletes. Slices use
        /// ShenmaUploadNum.KeywordDelete, and failures come back through a ref list.
        /// </summary>
        private void KeywordDelete()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.DeleteKeyword))
            {
                var keywordDelete = Uploads[UploadType.DeleteKeyword];
                if (keywordDelete != null && keywordDelete.Count > 0)
                {

                    //删除关键词
                    var uploader = new KeywordUploader(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(keywordDelete, ShenmaUploadNum.KeywordDelete);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(keywordDelete, index, ShenmaUploadNum.KeywordDelete);
                        var list = new List<string>();
                        uploader.Delete(ranges, ref list);
                        keywordUploadCount += ranges.Count;
                        keywordErrorCount += list.Count;
                        BackWorker.ReportProgress(keywordUploadCount * 100 / keywordDelete.Count, UpdateMsgType.Keyword);
                    }
                    // If the slices added up to fewer ids than the list holds, the counter is
                    // raised to the list size and 100 percent is reported, so the row treats every
                    // delete id as processed. A cancel returns before this point, so the top-up
                    // happens only when the loop ran to its end.
                    if (keywordUploadCount < keywordDelete.Count)
                    {
                        keywordUploadCount = keywordDelete.Count;
                        BackWorker.ReportProgress(keywordUploadCount * 100 / keywordDelete.Count, UpdateMsgType.Keyword);
                    }
                }
            }
        }

        /// <summary>
        /// Idea deletes are sliced by ShenmaUploadNum.IdeaDelete, with failures returned from
        /// Delete, followed by the same end-of-loop top-up as keyword deletes.
        /// </summary>
        private void IdeaDelete()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.DeleteIdea))
            {
                var ideaDelete = Uploads[UploadType.DeleteIdea];
                if (ideaDelete != null && ideaDelete.Count > 0)
                {

                    //删除创意
                    var uploader = new CreativeUploader(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(ideaDelete, ShenmaUploadNum.IdeaDelete);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(ideaDelete, index, ShenmaUploadNum.IdeaDelete);
                        var list = uploader.Delete(ranges);
                        ideaUploadCount += ranges.Count;
                        ideaErrorCount += list.Count;
                        BackWorker.ReportProgress(ideaUploadCount * 100 / ideaDelete.Count, UpdateMsgType.Idea);
                    }
                    // Raises ideaUploadCount to the delete list size when the slices covered fewer
                    // ids, and reports 100 percent for row 4.
                    if (ideaUploadCount < ideaDelete.Count)
                    {
                        ideaUploadCount = ideaDelete.Count;
                        BackWorker.ReportProgress(ideaUploadCount * 100 / ideaDelete.Count, UpdateMsgType.Idea);
                    }
                }
            }
        }

        /// <summary>
        /// Sublink deletes are sliced by ShenmaUploadNum.SublinkDelete, with the same end-of-loop
        /// top-up.
        /// </summary>
        private void SublinkDelete()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.DeleteSublink))
            {
                var sublinkDelete = Uploads[UploadType.DeleteSublink];
                if (sublinkDelete != null && sublinkDelete.Count > 0)
                {
                    //删除子链
                    var uploader = new SublinksUpload(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(sublinkDelete, ShenmaUploadNum.SublinkDelete);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(sublinkDelete, index, ShenmaUploadNum.SublinkDelete);
                        var list = uploader.Delete(ranges);
                        sublinkUploadCount += ranges.Count;
                        sublinkErrorCount += list.Count;
                        BackWorker.ReportProgress(sublinkUploadCount * 100 / sublinkDelete.Count, UpdateMsgType.Sublink);
                    }
                    // Tops sublinkUploadCount up to the delete list size, as the keyword deletes
                    // do.
                    if (sublinkUploadCount < sublinkDelete.Count)
                    {
                        sublinkUploadCount = sublinkDelete.Count;
                        BackWorker.ReportProgress(sublinkUploadCount * 100 / sublinkDelete.Count, UpdateMsgType.Sublink);
                    }
                }
            }
        }

        /// <summary>
        /// Phone deletes are sliced by ShenmaUploadNum.PhoneDelete, with the same end-of-loop
        /// top-up.
        /// </summary>
        private void PhoneDelete()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.DeletePhone))
            {
                var phoneDelete = Uploads[UploadType.DeletePhone];
                if (phoneDelete != null && phoneDelete.Count > 0)
                {

                    //删除推广电话
                    var uploader = new PhoneUploader(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(phoneDelete, ShenmaUploadNum.PhoneDelete);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(phoneDelete, index, ShenmaUploadNum.PhoneDelete);
                        var list = uploader.Delete(ranges);
                        phoneUploadCount += ranges.Count;
                        phoneErrorCount += list.Count;
                        BackWorker.ReportProgress(phoneUploadCount * 100 / phoneDelete.Count, UpdateMsgType.Phone);
                    }
                    // Tops phoneUploadCount up to the delete list size, as the keyword deletes do.
                    if (phoneUploadCount < phoneDelete.Count)
                    {
                        phoneUploadCount = phoneDelete.Count;
                        BackWorker.ReportProgress(phoneUploadCount * 100 / phoneDelete.Count, UpdateMsgType.Phone);
                    }
                }
            }
        }

        /// <summary>
        /// App deletes are sliced by ShenmaUploadNum.APPDelete, with the same end-of-loop top-up.
        /// </summary>
        private void AppDelete()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.DeleteApp))
            {
                var appDelete = Uploads[UploadType.DeleteApp];
                if (appDelete != null && appDelete.Count > 0)
                {

                    //删除推广APP
                    var uploader = new AppUpload(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(appDelete, ShenmaUploadNum.APPDelete);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(appDelete, index, ShenmaUploadNum.APPDelete);
                        var list = uploader.Delete(ranges);
                        appUploadCount += ranges.Count;
                        appErrorCount += list.Count;
                        BackWorker.ReportProgress(appUploadCount * 100 / appDelete.Count, UpdateMsgType.App);
                    }
                    // Tops appUploadCount up to the delete list size, as the keyword deletes do.
                    if (appUploadCount < appDelete.Count)
                    {
                        appUploadCount = appDelete.Count;
                        BackWorker.ReportProgress(appUploadCount * 100 / appDelete.Count, UpdateMsgType.App);
                    }
                }
            }
        }

        /// <summary>
        /// Style deletes use ShenmaUploadNum.AdvanceIdeaDelete. Unlike the keyword, idea, sublink,
        /// phone and app deletes, no top-up follows the loop, so the counter holds only the slice
        /// sizes actually sent.
        /// </summary>
        private void CssDelete()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.DeleteCss))
            {
                var cssDelete = Uploads[UploadType.DeleteCss];
                if (cssDelete != null && cssDelete.Count > 0)
                {
                    //删除强样式
                    var uploader = new AdvanceCssUpload(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(cssDelete, ShenmaUploadNum.AdvanceIdeaDelete);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(cssDelete, index, ShenmaUploadNum.AdvanceIdeaDelete);
                        var list = uploader.Delete(ranges);
                        cssUploadCount += ranges.Count;
                        cssErrorCount += list.Count;
                        BackWorker.ReportProgress(cssUploadCount * 100 / cssDelete.Count, UpdateMsgType.AdvanceCss);
                    }
                }
            }
        }

        /// <summary>
        /// Products deletes are sliced by AdvanceIdeaDelete with failures returned from Delete; no
        /// top-up follows.
        /// </summary>
        private void ProductsDelete()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.DeleteProducts))
            {
                var productsDelete = Uploads[UploadType.DeleteProducts];
                if (productsDelete != null && productsDelete.Count > 0)
                {
                    //删除其他高级创意
                    var uploader = new ProductsUploader(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(productsDelete, ShenmaUploadNum.AdvanceIdeaDelete);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(productsDelete, index, ShenmaUploadNum.AdvanceIdeaDelete);
                        var list = uploader.Delete(ranges);
                        productsUploadCount += ranges.Count;
                        productsErrorCount += list.Count;
                        BackWorker.ReportProgress(productsUploadCount * 100 / productsDelete.Count, UpdateMsgType.Products);
                    }
                }
            }
        }

        /// <summary>
        /// Advance-app deletes are sliced by AdvanceIdeaDelete, counted toward row 9; no top-up
        /// follows.
        /// </summary>
        private void AdvAppDelete()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.DeleteAdvanceApp))
            {
                var advAppDelete = Uploads[UploadType.DeleteAdvanceApp];
                if (advAppDelete != null && advAppDelete.Count > 0)
                {

                    //删除强样式
                    var uploader = new AdvanceAppUpload(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(advAppDelete, ShenmaUploadNum.AdvanceIdeaDelete);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(advAppDelete, index, ShenmaUploadNum.AdvanceIdeaDelete);
                        var list = uploader.Delete(ranges);
                        advAppUploadCount += ranges.Count;
                        advAppErrorCount += list.Count;
                        BackWorker.ReportProgress(advAppUploadCount * 100 / advAppDelete.Count, UpdateMsgType.AdvanceApp);
                    }
                }
            }
        }

        /// <summary>
        /// Golden deletes are sliced by AdvanceIdeaDelete, counted toward row 10; no top-up
        /// follows.
        /// </summary>
        private void GoldenDelete()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.DeleteAdvanceGolden))
            {
                var goldenDelete = Uploads[UploadType.DeleteAdvanceGolden];
                if (goldenDelete != null && goldenDelete.Count > 0)
                {

                    //删除强样式
                    var uploader = new AdvanceGoldenUpload(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(goldenDelete, ShenmaUploadNum.AdvanceIdeaDelete);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(goldenDelete, index, ShenmaUploadNum.AdvanceIdeaDelete);
                        var list = uploader.Delete(ranges);
                        goldenUploadCount += ranges.Count;
                        goldenErrorCount += list.Count;
                        BackWorker.ReportProgress(goldenUploadCount * 100 / goldenDelete.Count, UpdateMsgType.AdvanceGolden);
                    }
                }
            }
        }

        /// <summary>
        /// Image-link deletes are sliced by AdvanceIdeaDelete, counted toward row 11; no top-up
        /// follows.
        /// </summary>
        private void ImgLinkDelete()
        {
            if (Uploads != null && Uploads.ContainsKey(UploadType.DeleteAdvanceImgLink))
            {
                var imgLinkDelete = Uploads[UploadType.DeleteAdvanceImgLink];
                if (imgLinkDelete != null && imgLinkDelete.Count > 0)
                {

                    //强样式
                    var uploader = new AdvanceImgLinkUpload(_user);
                    //监听错误事件
                    uploader.OnFailed += Uploader_OnFailed;
                    int i = MyTools.GetForTimes(imgLinkDelete, ShenmaUploadNum.AdvanceIdeaDelete);
                    for (int index = 0; index < i; index++)
                    {
                        if (_control.IsUserCancel)
                        {
                            return;
                        }
                        var ranges = MyTools.GetPerRangeItem(imgLinkDelete, index, ShenmaUploadNum.AdvanceIdeaDelete);
                        var list = uploader.Delete(ranges);
                        imgLinkUploadCount += ranges.Count;
                        imgLinkErrorCount += list.Count;
                        BackWorker.ReportProgress(imgLinkUploadCount * 100 / imgLinkDelete.Count, UpdateMsgType.AdvanceImgLink);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the static isPostBack so the next upload window recomputes its totals on Loaded.
        /// It then sets MainControl.State from the run: Abort if the worker never completed,
        /// otherwise Success when errorCount is 0, Total when it equals allCount, and Partial in
        /// between. This assignment replaces whatever RunWorkerCompleted stored earlier.
        /// </summary>
        void MainControl_Closed(object sender, EventArgs e)
        {
            isPostBack = false;
            if (isExecuted)
            {
                if (errorCount > 0)
                {
                    if (errorCount == allCount)
                    {
                        MainControl.State = ShenmaEnum.UploadState.Total;
                    }
                    else
                    {
                        MainControl.State = ShenmaEnum.UploadState.Partial;
                    }
                }
                else
                {
                    MainControl.State = ShenmaEnum.UploadState.Success;
                }
            }
            else
            {
                MainControl.State = ShenmaEnum.UploadState.Abort;
            }
        }

        /// <summary>
        /// Turns one upload failure into an error row and an export entry. The uploaders raise
        /// OnFailed while DoWork runs, so the body is wrapped in ThreadContext.BeginInvoke against
        /// MainControl, the same helper ShowMessage uses for binding the list.
        /// </summary>
        void Uploader_OnFailed(object sender, UploadFailedArgs e)
        {
            ThreadContext.BeginInvoke(() =>
            {
                ShowViewMessage aMessage = null;

                // Placeholders are the item-type header, the item name in angle brackets, the
                // reason and the error code.
                string tempString = "{0}<{1}>上传失败，原因：{2}，错误代码：{3}";
                string msgHeader = e.ItemType.GetAttachBinderData();
                string msgName = (!string.IsNullOrEmpty(e.ItemName)?e.ItemName:"");
                string msgReason = "";
                // Positive codes are looked up in ShenmaHeaderError. An unknown code leaves the
                // reason empty, so the event's own texts are used in the fallback below.
                if (e.ErrCode > 0)
                {
                    long tempErrorCode = e.ErrCode;
                    var isExistError = ShenmaHeaderError.ExistErrorCode(tempErrorCode.ToString());
                    if (isExistError)
                    {
                        msgReason = ShenmaHeaderError.GetErrorMessage(tempErrorCode.ToString());
                    }
                    else
                    {
                        msgReason = "";
                    }
                    // Code 805 prefers the event's own texts over the table: ExtenMessage first,
                    // then Message, and the table text only when both are empty.
                    if (tempErrorCode == 805)
                    {
                        if (!string.IsNullOrEmpty(e.ExtenMessage))
                        {
                            msgReason = e.ExtenMessage;
                        }
                        else if (!string.IsNullOrEmpty(e.Message))
                        {
                            msgReason = e.Message;
                        }
                        else
                        {
                            msgReason = ShenmaHeaderError.GetErrorMessage(tempErrorCode.ToString());
                        }
                    }
                }
                // Fallback for zero, negative or unlisted codes: ExtenMessage and Message are
                // joined with no separator, so "a" and "b" give "ab". With both empty a fixed
                // unknown-error text is used, so msgReason is never empty after this block.
                if (string.IsNullOrEmpty(msgReason))
                {
                    if (!string.IsNullOrEmpty(e.ExtenMessage))
                    {
                        msgReason += e.ExtenMessage;
                    }
                    if (!string.IsNullOrEmpty(e.Message))
                    {
                        msgReason += e.Message;
                    }
                    if (string.IsNullOrEmpty(msgReason))
                    {
                        msgReason += "未知错误";
                    }
                }
                // A negative ErrCode prints the no-code marker; zero and positive codes print as
                // numbers. For example, code 805 with ExtenMessage "x" shows reason "x" and code
                // 805.
                string tempString1 = string.Format(tempString,
                    msgHeader, 
                    msgName,
                    msgReason,
                    e.ErrCode < 0 ? "无" : e.ErrCode.ToString());

                aMessage = new ShowViewMessage(tempString1);
                aMessage.IsErrorMessage = true;
                // Appended after the thirteen summary rows, so the indexes ProgressChanged writes
                // to stay put.
                UploadMessage.Add(aMessage);
                if (!string.IsNullOrEmpty(msgReason))
                {
                    // Writes the resolved reason back into the event, so the export task records
                    // the same text as the row on screen.
                    e.Message = msgReason;
                }
                // asyExport is created in DoWork, so this relies on failures arriving only after
                // the worker has started.
                asyExport.AddWork(e);
            }, MainControl);
        }

        /// <summary>
        /// Loaded can fire more than once for a WPF control, for example when it is re-added to the
        /// visual tree. The static isPostBack flag limits InitAllCount to the first time, while
        /// ShowMessage rebuilds the rows on every load.
        /// </summary>
        private void Uploading_Loaded(object sender, RoutedEventArgs e)
        {
            if (!isPostBack)
            {
                #region ---初始计算数量---

                InitAllCount();

                #endregion
            }
            isPostBack = true;

            ShowMessage();
        }

        /// <summary>
        /// Maps the counters to a final state. tempSuccessCount is the processed sum, failures
        /// included. Checks run in order and the first match wins: a network error; every item
        /// failed or nothing was processed (Total); all processed with no failures (Success); then
        /// anything unprocessed or any real success (Partial).
        /// </summary>
        ShenmaEnum.UploadState GetUploadState()
        {
            if (isNetworkError)
            {
                return ShenmaEnum.UploadState.NetworkError;
            }
            int tempErrorCount = accountErrorCount + planErrorCount
                + groupErrorCount + keywordErrorCount + ideaErrorCount
                + sublinkErrorCount + phoneErrorCount + appErrorCount
                + cssErrorCount + advAppErrorCount + goldenErrorCount + imgLinkErrorCount + productsErrorCount;
            int tempSuccessCount = accountUploadCount + planUploadCount
                + groupUploadCount + keywordUploadCount + ideaUploadCount
                + sublinkUploadCount + phoneUploadCount + appUploadCount
                + cssUploadCount + advAppUploadCount + goldenUploadCount + imgLinkUploadCount + productsUploadCount;

            // Worked cases with allCount 10: 10 processed and 0 errors gives Success; 10 processed
            // and 3 errors gives Partial, since 10 - 3 > 0; a cancel after 4 processed with no
            // errors gives Partial, since 10 - 4 > 0; 10 errors gives Total.
            if (tempErrorCount == allCount || tempSuccessCount == 0)
            {
                return ShenmaEnum.UploadState.Total;
            }
            if (tempSuccessCount == allCount && tempErrorCount ==0)
            {
                return ShenmaEnum.UploadState.Success;
            }
            if ((allCount - tempSuccessCount) > 0 || (tempSuccessCount - tempErrorCount) > 0)
            {
                return ShenmaEnum.UploadState.Partial;
            }
            if (tempErrorCount==0 && tempSuccessCount ==0)
            {
                return ShenmaEnum.UploadState.None;
            }
            if ((tempErrorCount + tempSuccessCount) > 0 && (tempErrorCount + tempSuccessCount) < allCount)
            {
                return ShenmaEnum.UploadState.Abort;
            }
            return ShenmaEnum.UploadState.Total;
        }

        /// <summary>
        /// Runs after DoWork ends, including when StartUpload threw. It marks the run executed,
        /// flags the export task with IsWorkAbort, swaps the Upload button for Close, and maps
        /// GetUploadState to MainControl.State and a dialog.
        /// </summary>
        private void BackWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            isExecuted = true;

            asyExport.IsWorkAbort = true;

            MainControl.Button_Upload.Visibility = System.Windows.Visibility.Hidden;
            MainControl.Button_Close.Visibility = System.Windows.Visibility.Visible;

            var tempState = GetUploadState();
            // Export is made visible only for Total and Partial, the states with failures. A
            // network error is stored as Partial with its own dialog, and None leaves state and
            // buttons as they are.
            switch (tempState)
            {
                case ShenmaEnum.UploadState.Total:
                    MainControl.State = ShenmaEnum.UploadState.Total;
                    MelriRio.MessageDialog.Show("上传完成，全部失败！", "提示", System.Windows.MessageBoxButton.OK);
                    MainControl.Button_Export.Visibility = Visibility.Visible;
                    break;
                case ShenmaEnum.UploadState.Success:
                    MainControl.State = ShenmaEnum.UploadState.Success;
                    MelriRio.MessageDialog.Show("上传完成，全部成功！", "提示", System.Windows.MessageBoxButton.OK);
                    break;
                case ShenmaEnum.UploadState.Partial:
                    MainControl.State = ShenmaEnum.UploadState.Partial;
                    MelriRio.MessageDialog.Show("上传完成，部分成功！", "提示", System.Windows.MessageBoxButton.OK);
                    MainControl.Button_Export.Visibility = Visibility.Visible;
                    break;
                case ShenmaEnum.UploadState.NetworkError:
                    MainControl.State = ShenmaEnum.UploadState.Partial;
                    MelriRio.MessageDialog.Show("上传终止，网络异常！", "提示", System.Windows.MessageBoxButton.OK);
                    break;
                case ShenmaEnum.UploadState.None:
                    break;
            }
            // Hands over the export file path whatever the state, so the subscriber may receive a
            // path for a run with no failures.
            if (OnErrorFileFinished != null)
            {
                OnErrorFileFinished.Invoke(asyExport.SaveFilePath);
            }

            System.GC.Collect();
        }

        /// <summary>
        /// BackgroundWorker raises this through the synchronization context captured when the run
        /// started. ReportProgress posts asynchronously, so the counters read here may already
        /// include batches sent after the report, while the percent comes from the event args.
        /// Every type case moves the one shared bar, so it shows the percent of whichever step
        /// reported last.
        /// </summary>
        private void BackWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is UpdateMsgType)
            {
                UpdateMsgType tempState = (UpdateMsgType)e.UserState;
                switch (tempState)
                {
                    case UpdateMsgType.Account:
                        // Account success is CalculateNum(1, errors): 1 with no failure, 0 with
                        // one.
                        UploadMessage[0].ShowSuccCount = CalculateNum(1, accountErrorCount);
                        UploadMessage[0].ShowFailCount = accountErrorCount;
                        _control.UploadingProgress.Value = e.ProgressPercentage;
                        break;
                    case UpdateMsgType.Plan:
                        UploadMessage[1].ShowSuccCount = CalculateNum(planUploadCount, planErrorCount);
                        UploadMessage[1].ShowFailCount = planErrorCount;
                        _control.UploadingProgress.Value = e.ProgressPercentage;
                        break;
                    case UpdateMsgType.Group:
                        UploadMessage[2].ShowSuccCount = CalculateNum(groupUploadCount, groupErrorCount);
                        UploadMessage[2].ShowFailCount = groupErrorCount;
                        _control.UploadingProgress.Value = e.ProgressPercentage;
                        break;
                    case UpdateMsgType.Keyword:
                        UploadMessage[3].ShowSuccCount = CalculateNum(keywordUploadCount, keywordErrorCount);
                        UploadMessage[3].ShowFailCount = keywordErrorCount;
                        _control.UploadingProgress.Value = e.ProgressPercentage;
                        break;
                    case UpdateMsgType.Idea:
                        UploadMessage[4].ShowSuccCount = CalculateNum(ideaUploadCount, ideaErrorCount);
                        UploadMessage[4].ShowFailCount = ideaErrorCount;
                        _control.UploadingProgress.Value = e.ProgressPercentage;
                        break;
                    case UpdateMsgType.Sublink:
                        UploadMessage[5].ShowSuccCount = CalculateNum(sublinkUploadCount, sublinkErrorCount);
                        UploadMessage[5].ShowFailCount = sublinkErrorCount;
                        _control.UploadingProgress.Value = e.ProgressPercentage;
                        break;
                    case UpdateMsgType.Phone:
                        UploadMessage[6].ShowSuccCount = CalculateNum(phoneUploadCount, phoneErrorCount);
                        UploadMessage[6].ShowFailCount = phoneErrorCount;
                        _control.UploadingProgress.Value = e.ProgressPercentage;
                        break;
                    case UpdateMsgType.App:
                        UploadMessage[7].ShowSuccCount = CalculateNum(appUploadCount, appErrorCount);
                        UploadMessage[7].ShowFailCount = appErrorCount;
                        _control.UploadingProgress.Value = e.ProgressPercentage;
                        break;
                    case UpdateMsgType.AdvanceCss:
                        UploadMessage[8].ShowSuccCount = CalculateNum(cssUploadCount, cssErrorCount);
                        UploadMessage[8].ShowFailCount = cssErrorCount;
                        _control.UploadingProgress.Value = e.ProgressPercentage;
                        break;
                    case UpdateMsgType.AdvanceApp:
                        UploadMessage[9].ShowSuccCount = CalculateNum(advAppUploadCount, advAppErrorCount);
                        UploadMessage[9].ShowFailCount = advAppErrorCount;
                        _control.UploadingProgress.Value = e.ProgressPercentage;
                        break;
                    case UpdateMsgType.AdvanceGolden:
                        UploadMessage[10].ShowSuccCount = CalculateNum(goldenUploadCount, goldenErrorCount);
                        UploadMessage[10].ShowFailCount = goldenErrorCount;
                        _control.UploadingProgress.Value = e.ProgressPercentage;
                        break;
                    case UpdateMsgType.AdvanceImgLink:
                        UploadMessage[11].ShowSuccCount = CalculateNum(imgLinkUploadCount, imgLinkErrorCount);
                        UploadMessage[11].ShowFailCount = imgLinkErrorCount;
                        _control.UploadingProgress.Value = e.ProgressPercentage;
                        break;
                    case UpdateMsgType.Products:
                        UploadMessage[12].ShowSuccCount = CalculateNum(productsUploadCount, productsErrorCount);
                        UploadMessage[12].ShowFailCount = productsErrorCount;
                        _control.UploadingProgress.Value = e.ProgressPercentage;
                        break;
                    // Sent once from DoWork's finally block, after the upload steps. The keys of
                    // the static UploadParent.DicGroupUuid and DicPlanUuid are copied with ToList
                    // before ClearDic empties them, so the thread below works on its own lists.
                    case UpdateMsgType.None:
                        //计划
                        List<string> ThreadGroupUuidList = new List<string>();
                        List<string> ThreadPlanUuidList = new List<string>();
                        if (UploadParent.DicGroupUuid.Count > 0)
                        {
                            ThreadGroupUuidList = UploadParent.DicGroupUuid.Keys.ToList();
                        }
                        if (UploadParent.DicPlanUuid.Count > 0)
                        {
                            ThreadPlanUuidList = UploadParent.DicPlanUuid.Keys.ToList();
                        }
                        // BGroup.SetGroupState and BPlan.SetPlanState run with aDBKey on a
                        // separate background thread, so the database work does not block this
                        // handler, and IsBackground keeps the thread from holding the process
                        // open.
                        new Thread(() => 
                            {
                                if (ThreadGroupUuidList.Count > 0)
                                {
                                    BGroup.SetGroupState(aDBKey, ThreadGroupUuidList);
                                }
                                if (ThreadPlanUuidList.Count > 0)
                                {
                                    BPlan.SetPlanState(aDBKey, ThreadPlanUuidList);
                                }
                            }
                        ) { IsBackground = true }.Start();
                        UploadParent.ClearDic();
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Success figure shown in a row: processed minus failed, floored at 0. For example, 10
        /// processed with 3 failed gives 7; 2 processed with 5 failure entries gives 0; a negative
        /// processed count returns 0 at once.
        /// </summary>
        private int CalculateNum(int num1,int num2)
        {
            if (num1 < 0)
            {
                return 0;
            }
            int outNum = num1 - num2;
            if (outNum < 0)
            {
                return 0;
            }
            return outNum;
        }

        /// <summary>
        /// Runs on a thread-pool thread. Clearing UploadParent first means the None step later sets
        /// states only for ids gathered in this run. A fresh AsyExportErrorTask is started before
        /// any upload, so Uploader_OnFailed has a target from the first batch on.
        /// </summary>
        private void BackWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            //清空每次上传所创建静态字典
            UploadParent.ClearDic();

            asyExport = new AsyExportErrorTask();
            asyExport.Start();

            try
            {
                StartUpload();
            }
            finally
            {
                // Percent 0 with None triggers the state update after all types are done. It also
                // runs when StartUpload throws, so items already uploaded keep their states.
                BackWorker.ReportProgress(0, UpdateMsgType.None);
            }
        }

        /// <summary>
        /// Builds a new UploadMessage with one summary row per type, in the order ProgressChanged's
        /// indexes expect, so adding, removing or reordering a row here means changing those
        /// indexes too. Each row starts from its total in InitAllCount and zero for the two counts.
        /// A new collection on every Loaded drops failure rows appended before, and the view is
        /// bound through ThreadContext.BeginInvoke against _control.
        /// </summary>
        private void ShowMessage()
        {
            UploadMessage = new ObservableCollection<ShowViewMessage>();
            UploadMessage.Add(new ShowViewMessage("账户", allAccountCount, 0, 0));
            UploadMessage.Add(new ShowViewMessage("推广计划", allPlanCount, 0, 0));
            UploadMessage.Add(new ShowViewMessage("推广单元", allGroupCount, 0, 0));
            UploadMessage.Add(new ShowViewMessage("关键词", allKeywordCount, 0, 0));
            UploadMessage.Add(new ShowViewMessage("创意", allIdeaCount, 0, 0));
            UploadMessage.Add(new ShowViewMessage("推广子链", allSublinkCount, 0, 0));
            UploadMessage.Add(new ShowViewMessage("推广电话", allPhoneCount, 0, 0));
            UploadMessage.Add(new ShowViewMessage("推广APP", allAppCount, 0, 0));
            UploadMessage.Add(new ShowViewMessage("图文强样式", allCssCount, 0, 0));
            UploadMessage.Add(new ShowViewMessage("APP强样式", allAdvAppCount, 0, 0));
            UploadMessage.Add(new ShowViewMessage("黄金地带", allGoldenCount, 0, 0));
            UploadMessage.Add(new ShowViewMessage("图文双子链", allImgLinkCount, 0, 0));
            UploadMessage.Add(new ShowViewMessage("其他高级创意", allProductsCount, 0, 0));
            ThreadContext.BeginInvoke(() =>
            {
                _control.UploadingInfo.ItemsSource = UploadMessage;
            }, _control);
        }
    }
}
