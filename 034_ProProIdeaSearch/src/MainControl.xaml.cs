/*
 * Runs a keyword search for ad ideas and shows the results a screenful at a time in a list view
 * with a detail pane. A search event stores the keywords and starts a BackgroundWorker, which
 * passes them to IdeaSearchManager.DoSearch and then starts a background thread that reads ideas
 * one at a time from the manager's pool. The refresh button starts another thread that reads the
 * next batch from the same pool. Both loaders share dataSource, which is bound to the list, and
 * DicShowItem, which drops ideas already shown. StopBackWorker and the workThread field tell a
 * running loader that it has been replaced. The control also gives IdeaSearchManager two delegates
 * that route Baidu account requests through Routed_Event, and it keeps a static account list in
 * step with setting changes.
 */
using Jwsem.Tracking;
using Pro.Analytics;
using Pro.Common;
using MelriRio;
using MelriRio.Component;
using Pro.Log;
using Pro.Model;
using Pro.Model.Permissions;
using Pro.PromotePlatformBaidu;
using Pro.ProIdeaSearch.Common;
using Pro.ProIdeaSearch.Control;
using Pro.ProIdeaSearch.Model;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;

namespace Pro.ProIdeaSearch
{
    /// <summary>
    /// MainControl.xaml 的交互逻辑
    /// </summary>
    public partial class MainControl : UserControlTemplate
    {
        /// <summary>
        /// Static, so every instance shares it; AccountManager_SettingChanged_Event adds, removes
        /// and replaces entries in it, always skipping QH360 items.
        /// </summary>
        public static List<ISettingItem> AccountInfos = new List<ISettingItem>();

        /// <summary>
        /// Stop flag read only by LoadIdeaData, both before and after each blocking pool read;
        /// search and refresh set it, and DoWork clears it just before starting a new loader.
        /// </summary>
        private bool StopBackWorker = false;
        /// <summary>
        /// The newest loader thread; LoadFreshData compares it with Thread.CurrentThread and
        /// returns without touching the list once a newer thread has replaced it.
        /// </summary>
        private System.Threading.Thread workThread;

        private System.ComponentModel.BackgroundWorker BackWorkerManage = new System.ComponentModel.BackgroundWorker();
        /// <summary>
        /// Every lock on dataSource uses this per-instance string as its monitor.
        /// </summary>
        private string DataSourceLock = MyTools.NewGuid();
        private ObservableCollection<MIdea> dataSource = new ObservableCollection<MIdea>();
        /// <summary>
        /// Keyed by IdeaTitle followed directly by ShowUrl; both loaders and IdeaSourceAdd use it
        /// to drop ideas already in the list, and IdeaSourceClear empties it together with
        /// dataSource.
        /// </summary>
        private Dictionary<string, MIdea> DicShowItem = new Dictionary<string, MIdea>();
        /// <summary>
        /// Each loader runs this many loop passes and adds at most one idea per pass, so a batch
        /// holds at most 12 ideas.
        /// </summary>
        private int ShowCount = 12/*一屏展示数量*/;

        // 搜索关键字
        private List<string> SearchKeywords = new List<string>();

        public MainControl()
        {
            InitializeComponent();

            // 初始化账户路由器
            IdeaSearchManager.GetBaiduAccount = GetBaiduAccount;
            IdeaSearchManager.CallbackBaiduAccount = CallbackBaiduAccount;

            this.SettingChanged_Event += AccountManager_SettingChanged_Event;

            this.Loaded += MainControl_Loaded;

            ListView_Idea.SelectionChanged += ListView_Idea_SelectionChanged;
            IdeaSearch.SearchEvent += IdeaSearch_Click;
            IdeaRefresh.Click += IdeaRefresh_Click;
            IdeaExport.Click += IdeaExport_Click;

            // Binding to the collection itself means every Insert, RemoveAt and Clear below shows
            // up in the list without further calls.
            ListView_Idea.ItemsSource = dataSource;


            // 初始化就绪状态
            InitReady();

            // DoWork only hands the keywords over and starts the loader thread, so
            // RunWorkerCompleted fires soon after, not when the loading is finished.
            BackWorkerManage.DoWork += BackWorkerManage_DoWork;
            BackWorkerManage.ProgressChanged += BackWorkerManage_ProgressChanged;
            BackWorkerManage.RunWorkerCompleted += BackWorkerManage_RunWorkerCompleted;
            BackWorkerManage.WorkerSupportsCancellation = true;
            BackWorkerManage.WorkerReportsProgress = true;
            
        }


        #region 百度账户  路由投递和接收路由

        /// <summary>
        /// Sends a routed request with Value 1 and returns null when there is no result, the result
        /// failed or it has no value; otherwise it reads the value's string form as JSON into an
        /// AInfo.
        /// </summary>
        private AInfo GetBaiduAccount()
        {
            ResultRouted res = Routed_Event(new Routed()
            {
                Navigation = NavigationType.ProIdeaSearch,
                Operation = OperationType.LoadBaiduRouted,
                Value = 1
            });

            if (res == null || res.State == ResultRouted.EState.fail || res.Value == null)
            {
                return null;
            }

            return MyJson.Deserialize<AInfo>(res.Value.ToString());
        }

        /// <summary>
        /// Routes only the account's a field back, and the routed result is not used.
        /// </summary>
        private void CallbackBaiduAccount(AInfo ai)
        {
            ResultRouted res = Routed_Event(new Routed()
            {
                Navigation = NavigationType.ProIdeaSearch,
                Operation = OperationType.CallbackBaiduRouted,
                Value = ai.a
            });
        }

        #endregion

        #region 导出创意

        private void IdeaExport_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(TrackingModuleCode.BaiduItem, 5, "导出", EDepth.Layer2);

            // Takes a locked copy of the list; an empty or missing list exports nothing and shows
            // no message.
            List<MIdea> ds = GetIdeaSource();
            if (ds != null && ds.Count > 0)
            {
                ExportSearchIdea es = new ExportSearchIdea(ds);
                es.ExcuteExport();
                // A null ExportSuccess shows no message at all; only true or false produce the
                // success or failure dialog.
                if (es.ExportSuccess != null)
                {
                    if (es.ExportSuccess.Value)
                    {
                        MessageDialog.Show("导出成功", "提示");
                    }
                    else
                    {
                        MessageDialog.Show("导出失败", "提示");
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 查询结束
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackWorkerManage_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            // Search and refresh are turned back on as soon as DoWork returns, while its loader
            // thread may still be adding ideas.
            SetCanSearch(true);
        }

        private void BackWorkerManage_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        /// <summary>
        /// Runs on the worker thread. It disables searching, passes the keywords to DoSearch, stops
        /// any earlier loader, clears the list and starts a new loader thread running LoadIdeaData.
        /// Any exception is logged, and the worker then completes as usual.
        /// </summary>
        private void BackWorkerManage_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                SetCanSearch(false);

                IdeaSearchManager.DoSearch(SearchKeywords);

                // ×强制中断
                if (workThread != null && workThread.IsAlive)
                {
                    StopBackWorker = true;
                    // Waits up to 10,000 ms for the old loader to see StopBackWorker and return,
                    // then aborts it.
                    if (workThread.Join(10000) == false)
                        workThread.Abort();
                    workThread = null;
                }

                // ○创建新线程
                StopBackWorker = false;
                // The flag must be cleared before the new thread starts, or LoadIdeaData would
                // return at its first check.
                IdeaSourceClear();
                workThread = new Thread(() =>
                {
                    LoadIdeaData();
                });
                workThread.IsBackground = true;
                workThread.Start();
            }
            catch (Exception ex)
            {
                MyLog.IdeaSearch.Print.Error("拓展创意时失败：", ex);
            }
        }

        #region 菜单 页面事件
        private void ListView_Idea_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When the selection is cleared, the detail view is emptied and the plain border is
            // shown again.
            if (ListView_Idea.SelectedItem != null)
            {
                Idea_View.SetIdea(ListView_Idea.SelectedItem as MIdea);
                aBorder_Focus.Visibility = Visibility.Visible;
                aBorder.Visibility = Visibility.Collapsed;
            }
            else
            {
                Idea_View.ClearView();
                aBorder_Focus.Visibility = Visibility.Collapsed;
                aBorder.Visibility = Visibility.Visible;
            }
        }

        private void IdeaSearch_Click(object sender, EventArgs e)
        {
            // The keyword list arrives as the event sender; a null or empty list starts nothing.
            List<string> keywords = sender as List<string>;

            SearchKeywords = keywords;
            if (SearchKeywords != null && SearchKeywords.Count > 0)
            {
                // Makes a loader that is already running in LoadIdeaData stop at its next check;
                // DoWork then waits for it before starting a new one.
                StopBackWorker = true;
                IdeaSourceClear();
                InitRunning();
                // BackgroundWorker.RunWorkerAsync throws InvalidOperationException if the worker
                // is still busy. SetCanSearch(false) in DoWork turns the search control off while
                // it runs.
                BackWorkerManage.RunWorkerAsync();
            }
        }

        /// <summary>
        ///采集下一批创意
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IdeaRefresh_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(TrackingModuleCode.BaiduItem, 4, "换一批", EDepth.Layer2);

            // Stops a running LoadIdeaData and leaves the flag set; no refresh starts while DoWork
            // is still running.
            StopBackWorker = true;

            if (BackWorkerManage.IsBusy)
            {
                return;
            }

            IdeaSourceClear();
            InitRunning();

            IdeaSourceClear();
            // Replacing workThread is what stops an older LoadFreshData, which never reads
            // StopBackWorker.
            workThread = new Thread(() =>
            {
                LoadFreshData();
            });
            workThread.IsBackground = true;
            workThread.Start();

        }

        /// <summary>
        /// 異步添加
        /// </summary>
        private void LoadFreshData()
        {
            try
            {
                // Reads up to ShowCount ideas from the pool, where each read blocks. A null read
                // means the pool is empty and ends the batch. If an idea is already shown, one
                // more is read in its place; the batch ends if that one is null or also shown. For
                // example, if the third read repeats an earlier idea and the fourth is new, the
                // fourth fills the third slot.
                int showitemcount = MyConvert.ToInt(ShowCount);

                for (int i = 0; i < showitemcount; i++)
                {
                    // ※阻塞
                    MIdea item = IdeaSearchManager.ReadPoolData();
                    if (item == null)
                    {
                        break;
                    }

                    // 重复值
                    MIdea repeated = null;
                    if (DicShowItem.TryGetValue(item.IdeaTitle + item.ShowUrl, out repeated))
                    {
                        //// 采集第二数据
                        MIdea item2 = IdeaSearchManager.ReadPoolData();
                        if (item2 == null)
                        {
                            // 池子里没有了
                            break;
                        }

                        MIdea repeated2 = null;
                        if (DicShowItem.TryGetValue(item2.IdeaTitle + item2.ShowUrl, out repeated2))
                        {
                            // 2条记录都重复
                            break;
                        }
                        else
                        {
                            // Checked right before each list change, so a thread replaced during
                            // the blocking read adds nothing.
                            if (workThread != Thread.CurrentThread)
                            {
                                return;
                            }

                            // Order matters: InitShowData hides the state overlays, and LoadBegin
                            // makes sure a Loading item ends the list. IdeaSourceAdd then inserts
                            // at Count - 1, which on an empty list would be index -1.
                            InitShowData();

                            // 追加loading
                            LoadBegin();


                            IdeaSourceAdd(new List<MIdea>() { item2 });
                        }
                    }
                    else
                    {
                        if (workThread != Thread.CurrentThread)
                        {
                            return;
                        }

                        InitShowData();

                        // 追加loading
                        LoadBegin();


                        IdeaSourceAdd(new List<MIdea>() { item });
                    }
                }

                if (workThread != Thread.CurrentThread)
                {
                    return;
                }

                // Removes the trailing Loading item; it is skipped when a newer thread has taken
                // over.
                LoadComplete();
            }
            catch (Exception ex)
            {
                MyLog.IdeaSearch.Print.Error("换一批创意时失败：", ex);
            }
            finally
            {
                // Runs after a break, an empty pool or an exception alike, so the "nothing found"
                // overlay replaces the spinner whenever the current loader's list ended up empty.
                if (workThread == Thread.CurrentThread && (dataSource == null || dataSource.Count == 0))
                {
                    InitNothing();
                }
            }
        }


        // 线程耗时操作
        private void LoadIdeaData()
        {
            try
            {
                // Same batch logic as LoadFreshData, but it stops on StopBackWorker instead of by
                // comparing threads.
                if (StopBackWorker)
                {
                    return;
                }

                int showitemcount = MyConvert.ToInt(ShowCount);

                for (int i = 0; i < showitemcount; i++)
                {
                    if (StopBackWorker)
                    {
                        return;
                    }

                    // ※阻塞
                    MIdea item = IdeaSearchManager.ReadPoolData();

                    // Checked again after the blocking read, so an idea read after a stop was
                    // requested is dropped rather than added to a list that has since been
                    // cleared.
                    if (StopBackWorker)
                    {
                        return;
                    }

                    if (item == null)
                    {
                        break;
                    }

                    // 重复值
                    MIdea repeated = null;
                    if (DicShowItem.TryGetValue(item.IdeaTitle + item.ShowUrl, out repeated))
                    {
                        //// 采集第二数据
                        MIdea item2 = IdeaSearchManager.ReadPoolData();
                        if (item2 == null)
                        {
                            // 池子里没有了
                            break;
                        }

                        MIdea repeated2 = null;
                        if (DicShowItem.TryGetValue(item2.IdeaTitle + item2.ShowUrl, out repeated2))
                        {
                            // 2条记录都重复
                            break;
                        }
                        else
                        {
                            if (StopBackWorker)
                            {
                                return;
                            }

                            InitShowData();

                            // 追加loading
                            LoadBegin();


                            IdeaSourceAdd(new List<MIdea>() { item2 });
                        }
                    }
                    else
                    {
                        if (StopBackWorker)
                        {
                            return;
                        }

                        InitShowData();

                        // 追加loading
                        LoadBegin();


                        IdeaSourceAdd(new List<MIdea>() { item });
                    }
                }

                if (StopBackWorker)
                {
                    return;
                }

                LoadComplete();

                // Reached only after a normal finish. A stop-flag return or an exception leaves
                // the overlays as they were.
                if (dataSource == null || dataSource.Count == 0)
                {
                    InitNothing();
                }
            }
            catch (Exception ex)
            {
                MyLog.IdeaSearch.Print.Error("拓展创意LoadIdeaData时失败：", ex);
            }
        }

        #endregion

        #region 页面数据调用

        private void MainControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region 请求回来的数据接口

        /// <summary>
        /// Applies the added, removed and updated accounts from a settings change, then reloads the
        /// permissions used by the detail view and MRole.
        /// </summary>
        private void AccountManager_SettingChanged_Event(ISettings iSettings)
        {
            if (iSettings.AddItem != null)
            {
                foreach (ISettingItem item in iSettings.AddItem)
                {
                    if (item.Platform != PlatformType.QH360)
                    {
                        AccountInfos.Add(item);
                    }
                }
            }

            if (iSettings.RemoveItem != null)
            {
                foreach (ISettingItem item in iSettings.RemoveItem)
                {
                    if (item.Platform != PlatformType.QH360)
                    {
                        // Removes every account listed in RemoveItem, whatever its platform, as
                        // soon as any one of them is not QH360; later passes find nothing left to
                        // remove.
                        AccountInfos.RemoveAll(p => iSettings.RemoveItem.Contains(p));
                    }
                }
            }

            if (iSettings.UpdateItems != null)
            {
                foreach (var it in iSettings.UpdateItems)
                {
                    if (it.Platform != PlatformType.QH360)
                    {
                        // When no account with that AccountID is found, Find returns null,
                        // Remove(null) removes nothing, and the updated item is simply added.
                        ISettingItem item = AccountInfos.Find(p => { return p.AccountID == it.AccountID; });
                        AccountInfos.Remove(item);
                        AccountInfos.Add(it);

                    }
                }
            }

            PIdeaSearch ideas = GetPermission<PIdeaSearch>(ProjectType.ProIdeaSearch);
            // When no idea-search permission is found, a default PIdeaSearch is used so Idea_View
            // always gets an object.
            if (ideas == null)
            {
                // 创建默认权限
                ideas = new PIdeaSearch();
            }
            Idea_View.ideas = ideas;


            PBaiduManager manager = GetPermission<PBaiduManager>(ProjectType.ProBaidu);

            MRole.PBM = manager;
        }

        #endregion

        #region 创意数据

        /// <summary>
        /// The three state overlays are used one at a time. InitReady, InitRunning and InitNothing
        /// each make one of them visible, and InitShowData hides all three.
        /// </summary>
        private void InitReady()
        {
            ThreadContext.InvokeOnCheck(() => {
                Border_Idea_Nothing.Visibility = Visibility.Collapsed;
                Border_Idea_Running.Visibility = Visibility.Collapsed;
                Border_Idea_Ready.Visibility = Visibility.Visible;
            }, this);
        }

        private void InitRunning()
        {
            ThreadContext.InvokeOnCheck(() => {
                Border_Idea_Nothing.Visibility = Visibility.Collapsed;
                Border_Idea_Running.Visibility = Visibility.Visible;
                Border_Idea_Ready.Visibility = Visibility.Collapsed;
            }, this);
        }

        private void InitNothing()
        {
            ThreadContext.InvokeOnCheck(() => {
                Border_Idea_Nothing.Visibility = Visibility.Visible;
                Border_Idea_Running.Visibility = Visibility.Collapsed;
                Border_Idea_Ready.Visibility = Visibility.Collapsed;
            }, this);
        }

        private void InitShowData()
        {
            ThreadContext.InvokeOnCheck(() => {
                // Only borders that are not already collapsed are written, so calling this once
                // per added idea changes nothing after the first call.
                if (Border_Idea_Nothing.Visibility != Visibility.Collapsed)
                {
                    Border_Idea_Nothing.Visibility = Visibility.Collapsed;
                }

                if (Border_Idea_Running.Visibility != Visibility.Collapsed)
                {
                    Border_Idea_Running.Visibility = Visibility.Collapsed;
                }

                if (Border_Idea_Ready.Visibility != Visibility.Collapsed)
                {
                    Border_Idea_Ready.Visibility = Visibility.Collapsed;
                }
            }, this);
        }

        #region 异步数据处理

        /// <summary>
        /// 添加创意开始
        /// </summary>
        private void LoadBegin()
        {
            // Appends a Loading placeholder unless the last item already is one, so the list never
            // ends with two placeholders however often this is called. Insert at Count is the same
            // as appending.
            ThreadContext.InvokeOnCheck(() => {
                lock (DataSourceLock)
                {
                    if (dataSource.Count > 0)
                    {
                        MIdea last = dataSource[dataSource.Count - 1];
                        if (last.Loading == false)
                        {
                            dataSource.Insert(dataSource.Count, new MIdea() { Loading = true });
                        }
                    }
                    else
                    {
                        // 数据集是空的
                        dataSource.Insert(dataSource.Count, new MIdea() { Loading = true });
                    }
                }
            }, this);
        }

        /// <summary>
        /// 添加创意完成
        /// </summary>
        private void LoadComplete()
        {
            // Removes the last item only if it is the Loading placeholder, so calling it on an
            // empty or finished list does nothing.
            ThreadContext.InvokeOnCheck(() => {
                lock (DataSourceLock)
                {
                    // 移除 Loading项
                    if (dataSource.Count > 0)
                    {
                        MIdea last = dataSource[dataSource.Count - 1];
                        if (last.Loading == true)
                        {
                            dataSource.RemoveAt(dataSource.Count - 1);
                        }
                    }
                }
            }, this);
        }

        // ○添加
        private void IdeaSourceAdd(List<MIdea> list)
        {
            // Inserts each new idea just before the trailing Loading item. For example, [A, B,
            // Loading] has Count 3, so C goes in at index 2, giving [A, B, C, Loading]. A key
            // already in DicShowItem is skipped, so duplicates are checked a second time under the
            // lock.
            if (list != null && list.Count > 0)
            {
                ThreadContext.InvokeOnCheck(() => {
                    lock (DataSourceLock)
                    {
                        foreach (MIdea item in list)
                        {
                            MIdea value;
                            if (!DicShowItem.TryGetValue(item.IdeaTitle + item.ShowUrl, out value))
                            {
                                DicShowItem.Add(item.IdeaTitle + item.ShowUrl, item);

                                // 插入倒数第二条！最后一条是Loading项，数据源集合插入是从[0]开始
                                dataSource.Insert(dataSource.Count - 1, item);
                            }
                        }
                    }
                }, this);
            }
        }

        // ○清空
        private void IdeaSourceClear()
        {
            // Empties both the key dictionary and the bound list, so ideas dropped from the screen
            // can be shown again later.
            ThreadContext.InvokeOnCheck(() => {
                DicShowItem.Clear();
                dataSource.Clear();
            }, this);
        }

        /// <summary>
        /// Returns a copy made under the lock, so the caller can iterate it while loaders keep
        /// changing dataSource.
        /// </summary>
        private List<MIdea> GetIdeaSource()
        {
            List<MIdea> ms;

            lock (DataSourceLock)
            {
                ms = dataSource.ToList();
            }

            return ms;
        }


        /// <summary>
        /// Turns the search control and the refresh button on or off together.
        /// </summary>
        private void SetCanSearch(bool b)
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                IdeaSearch.SetCanSearch(b);
                IdeaRefresh.IsEnabled = b;
            }, this);
        }


        #endregion
        #endregion
    }
}
