/*
 * Shows a progress window for one account's data download, running the work on a background thread
 * and turning each progress callback into a row of the on-screen list. Window_Loaded picks a job
 * from IsDownQuality: DownloadStart runs a whole-account download through BAccountDown, and
 * DownloadQuality reads online plan IDs from the local database, then fetches keyword quality,
 * keyword status and idea status. Both callbacks create a row per progress type with
 * AddShowMessage, keep it in dicLabels, and later rewrite its text with SetLabelContent. The close
 * button's enabled state drives the auto-close countdown. The Closing handler, _startDown,
 * canClose and the static BAccountDown.IsCancel flag together coordinate cancelling a running
 * whole-account download.
 */
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.API.Shenma.Model;
using Pro.Model.Common;
using Pro.Bll.Shenma;
using Pro.Bll.Shenma.DownQualityStatus;
using System.Windows.Threading;
using Pro.Error.ShenmaError;
using MelriRio;
using Pro.Log;

namespace Pro.ProShenma.SynOnline.Download
{
    /// <summary>
    /// DownloadProgress.xaml 的交互逻辑
    /// </summary>
    public partial class DownloadProgress : FixedWindow
    {
        /// <summary>
        /// Ticks once a second, but only after Button_Close_IsEnabledChanged starts it. Each tick
        /// counts leftSeconds down and closes the window when it reaches zero.
        /// </summary>
        DispatcherTimer closeTimer = new DispatcherTimer();
        /// <summary>
        /// 倒数计时
        /// </summary>
        int leftSeconds = 2;
        /// <summary>
        /// DownloadStart's worker thread waits on this after the download call returns. The Closing
        /// handler sets it to false while its confirmation dialog is open, and back to true when
        /// the user answers Yes. This keeps the worker from closing the window while the question
        /// is still pending.
        /// </summary>
        bool canClose = true;//是否可关闭下载窗口
        /// <summary>
        /// Holds one status label per progress type. AddShowMessage creates each label, and both
        /// callbacks look it up to rewrite its text. The dictionary is also the lock object for
        /// adding rows. When a progress type reports a second time, it reuses its first row instead
        /// of adding a new one.
        /// </summary>
        Dictionary<EnumProgressType, Label> dicLabels = new Dictionary<EnumProgressType, Label>();
        /// <summary>
        /// 是否下载全部数据（创意、关键词）
        /// </summary>
        public bool IsDownAll { get; set; }
        /// <summary>
        /// 是否删除数据库中其他计划和单元的数据
        /// </summary>
        public bool IsDeleteOther { get; set; }
        /// <summary>
        /// 是否只下载质量度
        /// </summary>
        public bool IsDownQuality { get; set; }
        /// <summary>
        /// 搜索推广后台计划IDs  --用于账户下载
        /// </summary>
        public long[] PlanIds { get; set; }
        /// <summary>
        /// 账户下载出现的轶事物料
        /// </summary>
        public ShenmaEnum.AccountDownState DownState { get; set; }
        /// <summary>
        /// Set to 1 only while DownloadStart is inside BeginDownLoadAccount, and the Closing
        /// handler asks for confirmation only when it is 1. The quality job never sets it, so
        /// closing the window during a quality update is not questioned.
        /// </summary>
        private int _startDown = 0;//标识开始下载
        /// <summary>
        /// Holds the account settings. They are handed to every business object created here, shown
        /// as the account name, and used as the key of the local plan query.
        /// </summary>
        private ISettingItem _user;
        /// <summary>
        /// Wires the one-second timer, the close-button handlers and the Closing handler. No
        /// download starts here; the work begins when the window loads. The option properties can
        /// therefore still be set between construction and showing.
        /// </summary>
        public DownloadProgress(ISettingItem User)
        {
            InitializeComponent();
            closeTimer.Interval = TimeSpan.FromMilliseconds(1000);
            closeTimer.Tick += new EventHandler(closeTimer_Tick);
            this.Button_Close.Click += Button_Close_Click;
            this.Button_Close.IsEnabledChanged += Button_Close_IsEnabledChanged;
            this.Closing += _mControl_Closing;
            //
            _user = User;
        }

        /// <summary>
        /// Takes leftSeconds from its start value of 2. The first tick shows 2 and lowers the value
        /// to 1, and the second shows 1 and lowers it to 0. The third tick finds 0, stops the timer
        /// and closes the window, about three seconds after the countdown began.
        /// </summary>
        void closeTimer_Tick(object sender, EventArgs e)
        {
            // The countdown label becomes visible on the first tick. The disabled branch of
            // Button_Close_IsEnabledChanged hides it again.
            if (this.Label_Close.Visibility != Visibility.Visible)
                this.Label_Close.Visibility = Visibility.Visible;
            //当倒数计时为0时停止时钟，关闭窗口
            if (leftSeconds == 0)
            {
                closeTimer.Stop();
                this.Close();
            }
            else
            {
                string s = string.Format("{0}秒后窗口自动关闭", leftSeconds);
                this.Label_Close.Content = s;
                leftSeconds--;
            }
        }

        /// <summary>
        /// Holds the worker running either job. Because it is a background thread, it does not keep
        /// the process alive once the application's foreground threads end.
        /// </summary>
        private Thread thread;
        /// <summary>
        /// Starts exactly one job, chosen by IsDownQuality, and sizes the bar for it: 3 steps for
        /// the quality job and 15 for the whole-account download. AddShowMessage advances the bar
        /// by one for each new row and stops at Maximum. This handler runs on the UI thread, while
        /// all download work and callbacks happen on the started thread.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (IsDownQuality)
                {
                    thread = new Thread(DownloadQuality);
                    thread.IsBackground = true;
                    thread.Start();
                    Rectprogress.Maximum = 3;
                    Rectprogress.Minimum = 0;

                }
                else
                {
                    thread = new Thread(DownloadStart);
                    thread.IsBackground = true;
                    thread.Start();
                    Rectprogress.Maximum = 15;
                    Rectprogress.Minimum = 0;
                }
                Label_AccountName.Text = _user.AccountName;
                Circleprogress.Star();
                Rectprogress.Star();
            }
            catch (Exception ex)
            {
                // Only errors raised here on the UI thread are logged, such as a failure to start
                // the thread. Exceptions inside the worker are handled by the two job methods
                // themselves.
                MyLog.Shenma.Print.Error("下载账户信息或质量度错误:" + ex);
            }
        }
        /// <summary>
        /// 截获下载窗口权限并根据权限设置，设置自动关闭下载窗口
        /// </summary>
        private void Button_Close_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The countdown starts only when DownState is already Completed at the moment the
            // button becomes enabled. The failure paths in both callbacks set DownState to Error
            // before enabling the button, inside the same dispatched action, so this check sees
            // Error and the window stays open.
            if (Button_Close.IsEnabled)
            {
                //若下载出错则不自动关闭，等用户关闭
                if (DownState == ShenmaEnum.AccountDownState.Completed)
                    closeTimer.Start();
            }
            else
            {
                // Disabling stops the timer, refreshes the label text from the current leftSeconds
                // and hides it. leftSeconds itself is not reset, so a later restart continues the
                // countdown from where it stopped.
                closeTimer.Stop();
                string s = string.Format("{0}秒后窗口自动关闭", leftSeconds);
                this.Label_Close.Content = s;
                this.Label_Close.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Calling Close raises Closing, so a click during a running whole-account download still
        /// goes through the confirmation dialog.
        /// </summary>
        private void Button_Close_Click(object sender, RoutedEventArgs args)
        {
            this.Close();
        }

        /// <summary>
        /// Runs on the worker thread. It subscribes accountDown_AsyncDownCallback and calls
        /// BeginDownLoadAccount with PlanIds, IsDeleteOther and false. The code after that call
        /// treats the call's return as the end of the download, whether it finished, failed or was
        /// cancelled.
        /// </summary>
        private void DownloadStart()
        {
            _startDown = 1;
            // IsCancel is static, so every BAccountDown shares it, and it is cleared before this
            // run. The Closing handler and the catch block below both set it to 1. The end of this
            // method then reads it to decide whether to close the window.
            BAccountDown.IsCancel = 0;
            BAccountDown dao = new BAccountDown(_user);
            dao.AsyncDownCallback += new AsyncDownCallbackMethod(accountDown_AsyncDownCallback);

            try
            {
                // Copied onto the business object before the download starts, so later changes to
                // the window property have no effect on this run.
                dao.IsDownAll = IsDownAll;
                dao.BeginDownLoadAccount(PlanIds, IsDeleteOther, false);
            }
            catch (Exception ex)
            {
                // Marks the run as cancelled, so after an error the tail of this method closes the
                // window once the user has dismissed the message.
                BAccountDown.IsCancel = 1;
                // A WebException gets a fixed network message. Any other exception shows a fixed
                // failure text instead of its own message, and in both cases the full exception is
                // written to the log.
                if (ex is WebException)
                {
                    MyLog.Bll.Print.Error("网络出现异常:", ex);
                    MessageDialog.Show("网络出现异常,请稍后重试", "提示信息", MessageBoxButton.OK);
                }
                else
                {
                    string s = "下载账户失败";
                    string err = ex.Message;
                    if (err != null)
                    {
                        // An exception message that contains this word is shown to the user
                        // verbatim. Every other message is replaced by the fixed text above, so
                        // only this kind of error reaches the dialog unchanged.
                        if (err.Contains("配额"))
                            s = err;
                    }
                    MyLog.Bll.Print.Error("整账户下载出现异常", ex);
                    MessageDialog.Show(s, "提示信息", MessageBoxButton.OK);
                }
            }
            // Cleared once the download call has returned, so any close attempt after this point
            // goes through without a confirmation dialog.
            _startDown = 0;
            // Waits in one-second steps while canClose is false. That is the case while the
            // Closing handler's dialog is open, and the handler sets it back to true only when the
            // user answers Yes.
            while (!canClose)
            {
                Thread.Sleep(1000);
            }
            // A cancellation, from a user's Yes or from the catch block, clears the shared flag
            // and closes the window. Close must run on the window's dispatcher thread, so from
            // this worker it is posted with BeginInvoke. After a normal finish the flag stays 0
            // and the window is left to the countdown.
            if (BAccountDown.IsCancel == 1)
            {
                BAccountDown.IsCancel = 0;
                if (this.Dispatcher.CheckAccess())
                    this.Close();
                else
                    this.Dispatcher.BeginInvoke(new System.Action(() =>
                    {
                        this.Close();
                    }));

            }
        }

        /// <summary>
        /// 下载质量度、状态
        /// </summary>
        private void DownloadQuality()
        {
            //获取推广计划ID
            List<long> planids = new List<long>();
            // A single filter, Tag equal to the Online value, selects only plans marked online in
            // the local plan table. The DBKey picks the Plan table for this account.
            var w = new Model.SqlWhere();
            w.ColumnName = "Tag";
            w.Search = Model.SearchSign.Equal;
            w.Value = Model.Enum.QH360Enum.OnlineType.Online;
            var wheres = new List<Model.SqlWhere> { w };
            Model.DBKey dbkey = new Model.DBKey() { Type = Model.DBType.Plan, Key = _user.AccountID };
            // The reader callback collects every PlanID, converted with MyConvert.ToLong. A null
            // reader leaves the list empty, which leads to the early return below.
            BPlan.GetDataReader(dbkey, wheres, null, null, null, (reader) =>
            {
                if (reader == null)
                    return;
                while (reader.Read())
                {
                    planids.Add(Pro.Common.MyConvert.ToLong(reader[EPlan.PlanID.ToString()]));
                }
            }, EPlan.PlanID);
            // With no online plans, the user is told to download the account first and the thread
            // ends. No callback fires, so no row is added and neither DownState nor the close
            // button changes.
            if (planids.Count == 0)
            {
                MessageDialog.Show("该账户下没有数据，请先下载账户数据再进行更新操作", "提示信息", MessageBoxButton.OK);
                return;
            }
            // Reports through downQuailty_AsyncDownCallback, the same handler that the idea-status
            // step below uses.
            KeywordQualityStatus dao = new KeywordQualityStatus(_user);
            dao.AsyncDownCallback += new AsyncDownCallbackMethod(downQuailty_AsyncDownCallback);
            try
            {
                //质量度、状态
                if (planids != null && planids.Count > 0)
                {
                    // DownLoadStaus10Quality takes a List<object>, so each long ID is boxed into a
                    // new list.
                    List<object> planIds = new List<object>();
                    foreach (long id in planids)
                        planIds.Add(id);
                    // Keyword quality and status are fetched first, then idea status through
                    // DownloadIdeaStatus on this same thread. An exception in the first call skips
                    // the second.
                    dao.DownLoadStaus10Quality(planIds);
                }
                //创意状态
                DownloadIdeaStatus(planids);
            }
            catch (Exception ex)
            {
                // Errors from either step land here. Unlike DownloadStart, this path does not set
                // IsCancel or close the window, so the user reads the message and closes the
                // window by hand.
                if (ex is WebException)
                {
                    MyLog.Bll.Print.Error("网络出现异常:", ex);
                    MessageDialog.Show("网络出现异常,请稍后重试", "提示信息", MessageBoxButton.OK);
                }
                else
                {
                    string content = "更新质量度和状态出现异常";
                    MyLog.Bll.Print.Error(content, ex);
                    MessageDialog.Show(content, "提示信息", MessageBoxButton.OK);
                }
            }

        }

        /// <summary>
        /// Handles progress events from the quality job. ProgressType selects the row and State
        /// selects the action. Download creates the row, while Downloading, Completed and Failed
        /// rewrite its text. Notfound is ignored except for idea status. A save step's Failed state
        /// shows a bare failure text.
        /// </summary>
        void downQuailty_AsyncDownCallback(Result aMyResHeader, AsyncDownEventArgs aResult)
        {
            Label CurrentLabel = null;
            // Leaves CurrentLabel null when no row exists for this progress type yet.
            dicLabels.TryGetValue(aResult.ProgressType, out CurrentLabel);

            //出现异常时，设置权限为可关闭状态
            if (aResult.State == EnumState.Failed)
            {
                // Any Failed event, whatever its type, marks DownState as Error and enables the
                // close button on the UI thread. Setting the state first makes
                // Button_Close_IsEnabledChanged skip the countdown.
                MelriRio.ThreadContext.InvokeOnCheck(new Action(() =>
                {
                    DownState = ShenmaEnum.AccountDownState.Error;
                    Button_Close.IsEnabled = true;
                }), this);
            }
            switch (aResult.ProgressType)
            {
                case EnumProgressType.DownLoadKeywordDeviceType:
                    //质量度
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "下载质量度", "获取中...");
                            break;
                        case EnumState.Failed:
                            string s = string.Empty;
                            // The reason comes from the first failure code in the response header,
                            // mapped through ShenmaHeaderError.GetErrorMessage. Without a header
                            // failure, the event's Data text is used instead. With neither, the
                            // row shows the failure prefix followed by an empty reason.
                            if (aMyResHeader != null && aMyResHeader.Res != null && aMyResHeader.Res.failures != null && aMyResHeader.Res.failures.Length > 0)
                            {
                                var code = aMyResHeader.Res.failures[0].code;
                                s = ShenmaHeaderError.GetErrorMessage(code.ToString());
                            }
                            else if (aResult.Data != null)
                            {
                                s = aResult.Data.ToString();
                            }
                            SetLabelContent(CurrentLabel, string.Format("失败:{0}", s));
                            break;

                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "成功");
                            break;
                        case EnumState.Downloading:
                            // Data carries progress text, which is appended after the fetching
                            // prefix.
                            SetLabelContent(CurrentLabel, string.Format("获取中...{0}", aResult.Data.ToString()));
                            break;
                        case EnumState.Notfound:
                            break;
                    }
                    break;
                // Keyword status follows the same pattern as keyword quality above, including how
                // the failure reason is chosen.
                case EnumProgressType.DownKeywordStatus:
                    //状态
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "下载关键词状态", "获取中...");
                            break;
                        case EnumState.Failed:
                            string s = string.Empty;
                            if (aMyResHeader != null && aMyResHeader.Res != null && aMyResHeader.Res.failures != null && aMyResHeader.Res.failures.Length > 0)
                            {
                                var code = aMyResHeader.Res.failures[0].code;
                                s = ShenmaHeaderError.GetErrorMessage(code.ToString());
                            }
                            else if (aResult.Data != null)
                            {
                                s = aResult.Data.ToString();
                            }
                            SetLabelContent(CurrentLabel, string.Format("失败:{0}", s));
                            break;

                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "成功");
                            break;
                        case EnumState.Downloading:
                            SetLabelContent(CurrentLabel, string.Format("获取中...{0}", aResult.Data.ToString()));
                            break;
                        case EnumState.Notfound:
                            break;
                    }
                    break;
                // Idea status follows the same pattern, except that Notfound also records a state.
                case EnumProgressType.DownIdeaStatus:
                    //创意状态
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "下载创意状态", "获取中...");
                            break;
                        case EnumState.Failed:
                            string s = string.Empty;
                            if (aMyResHeader != null && aMyResHeader.Res != null && aMyResHeader.Res.failures != null && aMyResHeader.Res.failures.Length > 0)
                            {
                                var code = aMyResHeader.Res.failures[0].code;
                                s = ShenmaHeaderError.GetErrorMessage(code.ToString());
                            }
                            else if (aResult.Data != null)
                            {
                                s = aResult.Data.ToString();
                            }
                            SetLabelContent(CurrentLabel, string.Format("失败:{0}", s));
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "成功");
                            break;
                        case EnumState.Downloading:
                            SetLabelContent(CurrentLabel, string.Format("获取中...{0}", aResult.Data.ToString()));
                            break;
                        case EnumState.Notfound:
                            // This records NotFound without enabling the close button. A later
                            // DataLoading completion in this callback overwrites it with
                            // Completed.
                            DownState = ShenmaEnum.AccountDownState.NotFound;//没有数据时 回调返回NotFound
                            break;
                    }
                    break;
                // In the save steps, Downloading carries an UpdateAsyncCallbackEvnetResult with
                // counts. For example, with CurrentNumber 40 and Totality 200 the row reads the
                // saving prefix followed by 40/200.
                case EnumProgressType.SaveKeywordStatus:
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "保存关键词数据：", "开始保存");
                            break;
                        case EnumState.Failed:
                            SetLabelContent(CurrentLabel, "失败");
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "成功");
                            break;
                        case EnumState.Downloading:
                            // Data is converted with the as operator, so it must be an
                            // UpdateAsyncCallbackEvnetResult for the count text to be built.
                            var mUpdateAsyncCallbackEvnetResult = aResult.Data as Model.UpdateAsyncCallbackEvnetResult;
                            SetLabelContent(CurrentLabel,
                                $"保存中{mUpdateAsyncCallbackEvnetResult.CurrentNumber}/{mUpdateAsyncCallbackEvnetResult.Totality}");
                            break;
                        case EnumState.Notfound:
                            break;
                    }
                    break;
                // Saving idea status uses the same count display as saving keyword status.
                case EnumProgressType.SaveIdeaStatus:
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "保存创意状态：", "开始保存");
                            break;
                        case EnumState.Failed:
                            SetLabelContent(CurrentLabel, "失败");
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "成功");
                            break;
                        case EnumState.Downloading:
                            var mUpdateAsyncCallbackEvnetResult = aResult.Data as Model.UpdateAsyncCallbackEvnetResult;
                            SetLabelContent(CurrentLabel,
                                $"保存中{mUpdateAsyncCallbackEvnetResult.CurrentNumber}/{mUpdateAsyncCallbackEvnetResult.Totality}");
                            break;
                        case EnumState.Notfound:
                            break;
                    }
                    break;
                // DataLoading completion is the end signal of the quality job. It sets Completed
                // and then enables the close button, which starts the auto-close countdown. Unlike
                // the whole-account callback, it does not stop the progress animations.
                case EnumProgressType.DataLoading:
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "数据加载中：", "数据加载中");
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "任务全部完成");
                            DownState = ShenmaEnum.AccountDownState.Completed;
                            MelriRio.ThreadContext.InvokeOnCheck(new Action(() =>
                            {
                                Button_Close.IsEnabled = true;
                            }), this);
                            break;
                        // No action here: the general Failed check at the top has already set
                        // Error and enabled the button.
                        case EnumState.Failed:
                            break;
                        case EnumState.Notfound:
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// 获取创意状态
        /// </summary>
        /// <param name="pIds"></param>
        private void DownloadIdeaStatus(List<long> pIds)
        {
            // Reports through the quality callback and passes the plan IDs as an array. Any
            // exception is rethrown to DownloadQuality's catch block, which logs it and shows a
            // message.
            IdeaStatus dao = new IdeaStatus(_user);
            dao.AsyncDownCallback += new AsyncDownCallbackMethod(downQuailty_AsyncDownCallback);
            try
            {
                dao.DownloadIdeaStatus(pIds.ToArray());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Handles progress events from the whole-account download, using the same row model as the
        /// quality callback. The stages are the request, file generation, file download, deletion
        /// of old data, a save step for each kind of data, and the final DataLoading. Some failures
        /// also record a more specific DownState.
        /// </summary>
        void accountDown_AsyncDownCallback(Result aMyResHeader, AsyncDownEventArgs aResult)
        {
            Label CurrentLabel = null;
            dicLabels.TryGetValue(aResult.ProgressType, out CurrentLabel);
            //出现异常时，设置权限为可关闭状态
            if (aResult.State == EnumState.Failed)
            {
                MelriRio.ThreadContext.InvokeOnCheck(new Action(() =>
                {
                    DownState = ShenmaEnum.AccountDownState.Error;
                    Button_Close.IsEnabled = true;
                }), this);
            }
            switch (aResult.ProgressType)
            {
                // A partial failure with Notfound only records NotFound. No row is shown for it.
                case EnumProgressType.AccountFailPart:
                    switch (aResult.State)
                    {
                        case EnumState.Notfound:
                            DownState = ShenmaEnum.AccountDownState.NotFound;
                            break;
                    }
                    break;
                case EnumProgressType.AccountRequest:
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "下载请求", "发送");
                            break;
                        case EnumState.Failed:
                            // Records a request-specific failure state. Like Error, it is not
                            // Completed, so the countdown never starts after this failure.
                            DownState = ShenmaEnum.AccountDownState.BadRequest;
                            string s = string.Empty;
                            if (aMyResHeader != null && aMyResHeader.Res != null && aMyResHeader.Res.failures != null && aMyResHeader.Res.failures.Length > 0)
                            {
                                var code = aMyResHeader.Res.failures[0].code;
                                s = ShenmaHeaderError.GetErrorMessage(code.ToString());
                            }
                            else if (aResult.Data != null)
                            {
                                s = aResult.Data.ToString();
                            }
                            SetLabelContent(CurrentLabel, string.Format("失败:{0}", s));
                            break;

                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "成功");
                            break;
                    }
                    break;
                case EnumProgressType.AccountRequestFile:
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "文件状态", "请求中");
                            break;
                        case EnumState.Failed:
                            // Records a failure state specific to the file request; its reason
                            // text is chosen the same way as for the request stage.
                            DownState = ShenmaEnum.AccountDownState.RequestError;
                            string s = string.Empty;
                            if (aMyResHeader != null && aMyResHeader.Res != null && aMyResHeader.Res.failures != null && aMyResHeader.Res.failures.Length > 0)
                            {
                                s = ShenmaHeaderError.GetErrorMessage(aMyResHeader.Res.failures[0].code.ToString());
                            }
                            else if (aResult.Data != null)
                            {
                                s = aResult.Data.ToString();
                            }
                            SetLabelContent(CurrentLabel, string.Format("失败:{0}", s));
                            break;

                        case EnumState.Completed:
                            // Data is the elapsed TimeSpan, formatted by GetTimeSpanStr. While the
                            // file is still being generated, Downloading reports the time waited
                            // so far with the same cast.
                            var useTime = (TimeSpan)aResult.Data;
                            SetLabelContent(CurrentLabel, string.Format("成功用时:{0}", Pro.Common.MyTools.GetTimeSpanStr(useTime)));
                            break;
                        case EnumState.Downloading:
                            useTime = (TimeSpan)aResult.Data;
                            SetLabelContent(CurrentLabel, string.Format("等待文件生成中...{0}", Pro.Common.MyTools.GetTimeSpanStr(useTime)));
                            break;
                    }
                    break;
                case EnumProgressType.AccountDownloadFile:
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "下载账户文件：", "开始下载");
                            break;
                        case EnumState.Failed:
                            DownState = ShenmaEnum.AccountDownState.DownloadFileError;
                            SetLabelContent(CurrentLabel, "文件下载失败，请重新下载");
                            break;

                        case EnumState.Completed:
                            // Data is a long array. Only its first element is shown, formatted as
                            // a file size by GetFileSizeStr. A null array, or one shorter than two
                            // elements, returns without touching the row.
                            long[] temp = (long[])aResult.Data;
                            if (temp == null || temp.Length < 2)
                                return;
                            SetLabelContent(CurrentLabel, string.Format("成功下载:{0}", Pro.Common.MyTools.GetFileSizeStr(temp[0])));
                            break;
                        case EnumState.Downloading:
                            temp = (long[])aResult.Data;
                            if (temp == null || temp.Length < 2)
                                return;
                            SetLabelContent(CurrentLabel, string.Format("下载中:{0}", Pro.Common.MyTools.GetFileSizeStr(temp[0])));
                            break;
                    }
                    break;
                case EnumProgressType.DeductPlanData:
                    switch (aResult.State)
                    {
                        // Deleting old data shows a row, and only its Completed state changes the
                        // text.
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "删除历史数据：", "开始删除");
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "删除成功");
                            break;
                        case EnumState.Failed:
                            break;
                        case EnumState.Downloading:
                            break;
                        case EnumState.Notfound:
                            break;
                    }
                    break;
                case EnumProgressType.SaveAccountData:
                    switch (aResult.State)
                    {
                        // Saving account data shows only fixed texts, with no counts from Data.
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "保存账户数据：", "开始保存");
                            break;
                        case EnumState.Failed:
                            SetLabelContent(CurrentLabel, "保存失败");
                            break;

                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "保存成功");
                            break;
                        case EnumState.Downloading:
                            SetLabelContent(CurrentLabel, "保存中");
                            break;
                    }
                    break;
                case EnumProgressType.AccountDataLnTo://之前版本下载账户用的是gettreeapi获取所有推广计划id，当前版本中使用的是查询数据库方式
                    switch (aResult.State)
                    {
                        // This row reports fetching the list of online plan IDs and has no
                        // in-progress text.
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "获取线上计划id列表：", "开始获取");
                            break;
                        case EnumState.Failed:
                            SetLabelContent(CurrentLabel, "获取失败");
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "获取成功");
                            break;
                    }
                    break;
                // This and every following save step share one pattern: Download adds a titled
                // row, Failed and Completed show fixed texts, and Downloading appends Data's text
                // after the saving prefix.
                case EnumProgressType.SavePlanData:
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "保存计划数据：", "开始保存");
                            break;
                        case EnumState.Failed:
                            SetLabelContent(CurrentLabel, "保存失败");
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "保存成功");
                            break;
                        case EnumState.Downloading:
                            SetLabelContent(CurrentLabel, $"保存中 {aResult.Data.ToString()}");
                            break;
                    }
                    break;
                case EnumProgressType.SaveUnitData:
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "保存单元数据：", "开始保存");
                            break;
                        case EnumState.Failed:
                            SetLabelContent(CurrentLabel, "保存失败");
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "保存成功");
                            break;
                        case EnumState.Downloading:
                            SetLabelContent(CurrentLabel, $"保存中 {aResult.Data.ToString()}");
                            break;
                    }
                    break;
                case EnumProgressType.SaveWordData:
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "保存关键词数据：", "开始保存");
                            break;
                        case EnumState.Failed:
                            SetLabelContent(CurrentLabel, "保存失败");
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "保存成功");
                            break;
                        case EnumState.Downloading:
                            SetLabelContent(CurrentLabel, $"保存中 {aResult.Data.ToString()}");
                            break;
                    }
                    break;
                case EnumProgressType.SaveIdeaData:
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "保存创意数据：", "开始保存");
                            break;
                        case EnumState.Failed:
                            SetLabelContent(CurrentLabel, "保存失败");
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "保存成功");
                            break;
                        case EnumState.Downloading:
                            SetLabelContent(CurrentLabel, $"保存中 {aResult.Data.ToString()}");
                            break;
                    }
                    break;
                case EnumProgressType.SaveSublinkData:
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "保存子链数据：", "开始保存");
                            break;
                        case EnumState.Failed:
                            SetLabelContent(CurrentLabel, "保存失败");
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "保存成功");
                            break;
                        case EnumState.Downloading:
                            SetLabelContent(CurrentLabel, $"保存中 {aResult.Data.ToString()}");
                            break;
                    }
                    break;
                case EnumProgressType.SaveMobileType:
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "保存电话数据：", "开始保存");
                            break;
                        case EnumState.Failed:
                            SetLabelContent(CurrentLabel, "保存失败");
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "保存成功");
                            break;
                        case EnumState.Downloading:
                            SetLabelContent(CurrentLabel, $"保存中 {aResult.Data.ToString()}");
                            break;
                    }
                    break;
                case EnumProgressType.SaveAppData:
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "保存App数据：", "开始保存");
                            break;
                        case EnumState.Failed:
                            SetLabelContent(CurrentLabel, "保存失败");
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "保存成功");
                            break;
                        case EnumState.Downloading:
                            SetLabelContent(CurrentLabel, $"保存中 {aResult.Data.ToString()}");
                            break;
                    }
                    break;
                case EnumProgressType.SavePictorialTopData:
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "保存图文强样式数据：", "开始保存");
                            break;
                        case EnumState.Failed:
                            SetLabelContent(CurrentLabel, "保存失败");
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "保存成功");
                            break;
                        case EnumState.Downloading:
                            SetLabelContent(CurrentLabel, $"保存中 {aResult.Data.ToString()}");
                            break;
                    }
                    break;
                case EnumProgressType.SaveAppTopData:
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "保存App强样式数据：", "开始保存");
                            break;
                        case EnumState.Failed:
                            SetLabelContent(CurrentLabel, "保存失败");
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "保存成功");
                            break;
                        case EnumState.Downloading:
                            SetLabelContent(CurrentLabel, $"保存中 {aResult.Data.ToString()}");
                            break;
                    }
                    break;
                case EnumProgressType.SavePictorialDubboneData:
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "保存图文双子链数据：", "开始保存");
                            break;
                        case EnumState.Failed:
                            SetLabelContent(CurrentLabel, "保存失败");
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "保存成功");
                            break;
                        case EnumState.Downloading:
                            SetLabelContent(CurrentLabel, $"保存中 {aResult.Data.ToString()}");
                            break;
                    }
                    break;
                case EnumProgressType.SaveGoldenAreaDara:
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "保存黄金地带数据：", "开始保存");
                            break;
                        case EnumState.Failed:
                            SetLabelContent(CurrentLabel, "保存失败");
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "保存成功");
                            break;
                        case EnumState.Downloading:
                            SetLabelContent(CurrentLabel, $"保存中 {aResult.Data.ToString()}");
                            break;
                    }
                    break;

                //---星云数据
                case EnumProgressType.SaveHotspotData:
                    // These save steps repeat the same pattern as the earlier save steps, each
                    // with its own row title.
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "保存爆款展台:", "开始保存");
                            break;
                        case EnumState.Failed:
                            SetLabelContent(CurrentLabel, "保存失败");
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "保存成功");
                            break;
                        case EnumState.Downloading:
                            SetLabelContent(CurrentLabel, $"保存中 {aResult.Data.ToString()}");
                            break;
                    }
                    break;
                case EnumProgressType.SaveBannerData:
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "获取星云横幅:", "开始保存");
                            break;
                        case EnumState.Failed:
                            SetLabelContent(CurrentLabel, "保存失败");
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "保存成功");
                            break;
                        case EnumState.Downloading:
                            SetLabelContent(CurrentLabel, $"保存中 {aResult.Data.ToString()}");
                            break;
                    }
                    break;


                // DataLoading completion ends the whole-account download. It sets Completed, then,
                // on the UI thread, enables the close button, which starts the countdown. It also
                // stops both progress animations and forces a garbage collection, waiting for
                // pending finalizers. A failure here also sets Error directly.
                case EnumProgressType.DataLoading:
                    switch (aResult.State)
                    {
                        case EnumState.Download:
                            AddShowMessage(aResult.ProgressType, "数据加载中：", "数据加载中");
                            break;
                        case EnumState.Failed:
                            DownState = ShenmaEnum.AccountDownState.Error;
                            break;
                        case EnumState.Completed:
                            SetLabelContent(CurrentLabel, "任务全部完成");
                            DownState = ShenmaEnum.AccountDownState.Completed;
                            MelriRio.ThreadContext.InvokeOnCheck(new Action(() =>
                            {
                                Button_Close.IsEnabled = true;
                                this.Rectprogress.Stop();
                                this.Circleprogress.Stop();
                                GC.Collect();
                                GC.WaitForPendingFinalizers();
                            }), this);
                            break;
                        case EnumState.Downloading:
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Adds a row without a tooltip.
        /// </summary>
        private void AddShowMessage(EnumProgressType type, string title, string msg)
        {
            AddShowMessage(type, title, msg, string.Empty);
        }

        /// <summary>
        /// Adds one row per progress type, on the UI thread by way of InvokeOnCheck. The check and
        /// the add run together under a lock, so a repeated Download event for the same type adds
        /// no second row and does not move the bar.
        /// </summary>
        private void AddShowMessage(EnumProgressType type, string title, string msg, string tooltip)
        {
            MelriRio.ThreadContext.InvokeOnCheck(new Action(() =>
            {
                lock (dicLabels)
                {
                    if (dicLabels.ContainsKey(type))
                        return;
                    Label lb = new Label();
                    lb.Margin = new Thickness(20, 0, 0, 0);
                    dicLabels.Add(type, lb);
                    Grid g = new Grid();
                    // The row has two columns: a fixed 120-pixel column holding the right-aligned
                    // title, and a star column holding the status label in the remaining width.
                    g.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(120, GridUnitType.Pixel) });
                    g.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                    Label t = new Label();
                    t.SetValue(Grid.ColumnProperty, 0);
                    t.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    t.Content = title;
                    lb.SetValue(Grid.ColumnProperty, 1);
                    lb.Content = msg;
                    if (string.IsNullOrEmpty(tooltip))
                        lb.ToolTip = null;
                    else
                        lb.ToolTip = tooltip;
                    g.Children.Add(t);
                    g.Children.Add(lb);
                    // Each new row also advances the bar by one. For example, in the quality job
                    // with Maximum 3, the first three new rows fill the bar, and any later rows
                    // leave it at 3.
                    listBox_mess.Items.Add(g);
                    dicLabels[type] = lb;
                    // Scrolls the newest row into view, so the current stage stays visible as the
                    // list grows.
                    listBox_mess.ScrollIntoView(g);
                    //进度条，不让移动到最后 ，避免看着不真实
                    if (Rectprogress.Value < Rectprogress.Maximum)
                        Rectprogress.Value += 1d;
                }
            }), this);
        }

        /// <summary>
        /// Updates the text without a tooltip, which clears the label's tooltip.
        /// </summary>
        private void SetLabelContent(Label aLabel, string content)
        {
            SetLabelContent(aLabel, content, string.Empty);
        }

        /// <summary>
        /// Posts the update to the label's own dispatcher with BeginInvoke, so it returns at once
        /// and can be called from worker threads. Updates are applied in the order they are posted.
        /// aLabel must not be null, because its Dispatcher is read first. Callers here pass an
        /// empty tooltip, so every update clears the tooltip.
        /// </summary>
        private void SetLabelContent(Label aLabel, string content, string tooltip)
        {
            aLabel.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                aLabel.Content = content;
                if (string.IsNullOrEmpty(tooltip))
                    aLabel.ToolTip = null;
                else
                    aLabel.ToolTip = this.ToolTip;
            }), null);
        }

        /// <summary>
        /// Asks for confirmation only while a whole-account download is running. Yes sets the
        /// shared cancel flag and lets the close go ahead, and No cancels the close. When
        /// _startDown is 0, including during the quality job, the window closes without a question.
        /// </summary>
        void _mControl_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_startDown == 1)
            {
                // Holding canClose false while the dialog is open keeps the worker from acting on
                // the flags until the user has answered.
                canClose = false;
                MessageBoxResult _r = MessageDialog.Show(this, "正在下载数据，是否确认关闭", "物料下载", MessageBoxButton.YesNo);
                if (_r == MessageBoxResult.Yes)
                {
                    // The end of DownloadStart reads this value, then clears it and closes the
                    // window.
                    BAccountDown.IsCancel = 1;
                    canClose = true;
                }
                else
                    e.Cancel = true;
            }
        }
    }
}
