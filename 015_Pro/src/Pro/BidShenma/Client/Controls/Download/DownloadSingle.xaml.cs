/*
 * Shows the plans of one account in a grid, lets the user filter and select them, and turns the
 * selection into a queued account download. When the control loads, a thread-pool worker fetches
 * the plan list, fills planViewModels and binds it to the grid on the UI thread; every UI update
 * from that worker goes through InvokeHelper.BeginInvoke. Radio buttons and the search box write
 * into searchModel and re-run Filter on the grid's view. ResultFilter stores the result of
 * GetValue, which checks the selection and the progress pool, and sure then starts the download
 * from that stored Result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using Jw.Common;
using Jw.Control;
using Jw.SDK;
using Jw.SDK.Feed.Huichuan;
using Jw.SDK.Feed.Huichuan.Model;
using Jw.SDK.Xiaolu;
using Pro.BidShenma.Client.BidKeyword;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Common;

namespace Pro.BidShenma.Client.Controls.Download;

public partial class DownloadSingle : UserControlPopup, IResultFilter<object>
{
    /// <summary>
    /// Account whose plans are listed; used for the auth lookup, the labels and DownloadPara.AccID.
    /// </summary>
    private long _accountId;
    private ObservableCollection<DownloadViewModel> planViewModels;
    /// <summary>
    /// Total plans loaded from the server, compared against the selected count so that a full
    /// selection downloads the whole account.
    /// </summary>
    private int plancount;
    private SearchModel searchModel;

    public DownloadSingle(long _accountId)
    {
        planViewModels = new ObservableCollection<DownloadViewModel>();
        plancount = 0;
        searchModel = new SearchModel();

        InitializeComponent();
        this._accountId = _accountId;
        checkBox_ClearOther.Checked += OnCheckClearOther_Checked;
        checkBox_ClearOther.Unchecked += OnCheckClearOther_Checked;
        // sure reads Result, so it acts only on data left there by an earlier ResultFilter call.
        base.CompletedEvent += sure;
        Init();
    }

    public Result<object> Result { get; private set; } = new Result<object>();

    /// <summary>
    /// Caches the validation result in Result so the completion handler can reuse it without
    /// reading the grid again.
    /// </summary>
    public override IResult ResultFilter()
    {
        Result = GetValue();
        return Result;
    }

    private void sure(UserControlPopup.ButtonType buttonType, UserControlPopup popup)
    {
        // A failed or never-computed Result has null Data, and then nothing is started.
        if (Result.Data == null) return;
        var para = Result.Data as DownloadPara;
        // Uses the same key that GetValue looks up in DownAccountPool, so this download is the
        // entry that later blocks a second one while it is stopped or waiting.
        var progressKey =
            SDKTools.GetProgressKey(
                EPlatform.ESEM, EProgressKeyFlag.DownloadReport | EProgressKeyFlag.ByAccId,
                para.AccID);
        var progressGroup = new ProgressGroup(para.AccName, Array.Empty<IProgress>());
        progressGroup.Key = progressKey;
        progressGroup.Tag = para.AccID;
        progressGroup.Over = ProgressOver.Confirm;
        var auth = Auth.GetAuth(EPlatform.ESEM, _accountId, DataOperation.Write);
        var accountDown = new AccountDown
        {
            Ids = para.ItemIds,
            DelLocalData = para.DelLocalData,
            IsSM = true
        };
        DownloadManager.DownloadAccount(auth, accountDown, progressGroup);
        // The group is registered in both the download pool and the history list, and the history
        // view is opened only if a handler is attached.
        AppGlobal.DownAccountPool.Add(progressGroup);
        HistoryTask.AddTask(progressGroup);
        HistoryTask.OpenHistoryTasks?.Invoke();
    }

    /// <summary>
    /// Fails when no plan is selected, or when this account already has a progress in Stop or Wait
    /// state. Any exception is logged and turned into a generic failure rather than being thrown.
    /// </summary>
    public Result<object> GetValue()
    {
        try
        {
            var result = DownAccount();
            if (result == null) return Result.Fail("账户下的计划不能为空!");
            var accountdownkey =
                SDKTools.GetProgressKey(EPlatform.ESEM, EProgressKeyFlag.DownloadReport | EProgressKeyFlag.ByAccId,
                    result.AccID);
            var progressByKey = AppGlobal.DownAccountPool.GetPogressByKey(accountdownkey);
            if (progressByKey != null && (progressByKey.State == ProgressState.Stop ||
                                          progressByKey.State == ProgressState.Wait))
                return Result.Fail("测算/下载在排队中，暂无法下载账户！");
            return Result.Success(result);
        }
        catch (Exception ex)
        {
            BidShenmaClientLog.Client.Print.Error("下载账户获取窗口数据 ", ex);
            return Result.Fail("获取数据出错，请重试");
        }
    }

    public void SetValue(object data)
    {
    }

    #region UI -- 公司账户下载

    /// <summary>
    /// The auth lookup is null-conditional, so a missing auth leaves the name label empty instead
    /// of throwing.
    /// </summary>
    private void Init()
    {
        try
        {
            var accName = Auth.GetAuth(EPlatform.ESEM, _accountId, DataOperation.Write)?.GetUserName();
            Label_Name.Content = accName;
            Label_ID.Content = _accountId;
            Loaded += DownloadSingle_Loaded;
            RadioButton_All.Click += RadioButton_All_Click;
            RadioButton_EnablePlans.Click += RadioButton_EnablePlans_Click;
            RadioButton_DisEnablePlans.Click += RadioButton_DisEnablePlans_Click;
            TextBox_SearchAccountPlan.TextChanged += TextBox_SearchAccountPlan_TextChanged;
            DataGrid_Plan.Sorting += DataGrid_Plan_Sorting;
        }
        catch (Exception ex)
        {
            BidShenmaClientLog.Client.Print.Error("公司账户下载窗口初始化 ", ex);
        }
    }

    /// <summary>
    /// Replaces any existing sort with a single description built from the clicked column's sort
    /// member path and its current direction; errors are logged.
    /// </summary>
    private void DataGrid_Plan_Sorting(object sender, DataGridSortingEventArgs e)
    {
        try
        {
            var view = (ListCollectionView)CollectionViewSource.GetDefaultView(DataGrid_Plan.ItemsSource);
            view.SortDescriptions.Clear();
            view.SortDescriptions.Add(new SortDescription
                { Direction = e.Column.SortDirection.Value, PropertyName = e.Column.SortMemberPath });
        }
        catch (Exception ex)
        {
            BidShenmaClientLog.Client.Print.Error("参与计划列表排序 ", ex);
        }
    }

    private void OnCheckClearOther_Checked(object sender, RoutedEventArgs e)
    {
    }

    private void TextBox_SearchAccountPlan_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
    {
        searchModel.SearchText = TextBox_SearchAccountPlan.Text.Trim();
        Search();
    }

    private void RadioButton_EnablePlans_Click(object sender, RoutedEventArgs e)
    {
        searchModel.IsSearchEnable = true;
        Search();
    }

    private void RadioButton_DisEnablePlans_Click(object sender, RoutedEventArgs e)
    {
        searchModel.IsSearchEnable = false;
        Search();
    }

    private void RadioButton_All_Click(object sender, RoutedEventArgs e)
    {
        // Clears the enable-state filter (null), so Filter keeps both paused and running plans.
        searchModel.PlatformType = (EPlatform)(-1);
        searchModel.IsSearchEnable = null;
        Search();
    }

    private void DownloadSingle_Loaded(object sender, RoutedEventArgs e)
    {
        // Loading runs on a thread-pool thread with the account id as its state, so the dialog
        // stays responsive while the server is queried.
        ThreadPool.QueueUserWorkItem(GetAccountsInfo, _accountId);
    }

    /// <summary>
    /// Runs off the UI thread. The plans are added to planViewModels before the collection is bound
    /// to the grid, and the binding happens on the UI thread. A pause value of null counts as
    /// running.
    /// </summary>
    private void GetAccountsInfo(object account)
    {
        try
        {
            SetLoadingToUI();
            var result = Group.SimpleList((long)account, new GroupList());
            // A non-success status shows a re-authorization message and stops; the finally block
            // still runs.
            if (result.Status != Return.EReturnStatus.Success)
            {
                SetData(false, "请重新授权!");
                return;
            }

            // Null Datas returns without a message, and plancount stays 0.
            if (result.Datas == null) return;
            plancount = result.Datas.Length;
            foreach (var info in result.Datas)
                planViewModels.Add(new DownloadViewModel
                {
                    ID = info.GroupId ?? 0L,
                    Name = info.GroupName,
                    Pause = info.Pause.HasValue && info.Pause.Value,
                    Platform = (int)EPlatform.ESEM,
                    ProSelected = true,
                    VOnlineStatus = info.Pause.HasValue && info.Pause.Value ? "暂停" : "在投"
                });
            // Selecting all rows after binding makes every plan selected by default, matching
            // ProSelected = true.
            if (plancount == 0)
                SetData(false, "无计划!");
            else
                InvokeHelper.BeginInvoke(SetMainManager.MainForm, () =>
                {
                    DataGrid_Plan.ItemsSource = planViewModels;
                    DataGrid_Plan.SetSelectedAll();
                });
        }
        catch (Exception ex)
        {
            BidShenmaClientLog.Client.Print.Error("从走价服务器获取账户下计划 ", ex);
            SetData(false, ex.Message);
        }
        finally
        {
            // Always queued, even after an error or an early return, so the loading state is
            // cleared and the search panel is re-enabled.
            InvokeHelper.BeginInvoke(SetMainManager.MainForm, () => { SetLoadingToUI(false); });
        }
    }

    /// <summary>
    /// Clearing the filter and assigning it again makes the view re-run Filter with the current
    /// searchModel values.
    /// </summary>
    private void Search()
    {
        try
        {
            var view = (ListCollectionView)CollectionViewSource.GetDefaultView(DataGrid_Plan.ItemsSource);
            view.Filter = null;
            view.Filter = Filter;
        }
        catch (Exception ex)
        {
            BidShenmaClientLog.Client.Print.Error("参与计划列表排序 ", ex);
        }
    }

    /// <summary>
    /// Safe to call from the worker thread because all control access is marshalled through
    /// BeginInvoke; the search panel is disabled while loading is shown.
    /// </summary>
    private void SetLoadingToUI(bool aValue = true)
    {
        try
        {
            InvokeHelper.BeginInvoke(SetMainManager.MainForm, () =>
            {
                Panel_Search.IsEnabled = !aValue;
                if (aValue)
                {
                    Label_Loading.Visibility = Visibility.Visible;
                    Label_Loading_Content.Visibility = Visibility.Visible;
                }
                else
                {
                    Label_Loading.Visibility = Visibility.Collapsed;
                    Label_Loading_Content.Visibility = Visibility.Collapsed;
                }
            });
        }
        catch (Exception ex)
        {
            BidShenmaClientLog.Client.Print.Error("公司账户下载窗口loading ", ex);
        }
    }

    /// <summary>
    /// Shows a status message in the loading label and sets the loading indicator's visibility from
    /// the loading flag.
    /// </summary>
    private void SetData(bool loading, string message)
    {
        InvokeHelper.BeginInvoke(SetMainManager.MainForm, () =>
        {
            Label_Loading.Visibility = loading ? Visibility.Visible : Visibility.Collapsed;
            Label_Loading_Content.Content = message;
        });
    }

    #region 搜索筛选

    /// <summary>
    ///     列表筛选功能
    /// </summary>
    private bool Filter(object obj)
    {
        var accountViewModel = obj as DownloadViewModel;
        // true keeps only running plans, false keeps only paused ones, and null skips this test.
        if (searchModel.IsSearchEnable.HasValue)
        {
            if (searchModel.IsSearchEnable == true && accountViewModel.Pause) return false;
            if (searchModel.IsSearchEnable == false && !accountViewModel.Pause) return false;
        }

        // Uses string.Contains, so the name match is ordinal and case-sensitive.
        if (!string.IsNullOrEmpty(searchModel.SearchText))
            return accountViewModel.Name.Contains(searchModel.SearchText);
        return true;
    }

    #endregion

    #region 获取(公司)下载账户信息

    /// <summary>
    /// Enumerates the view rather than planViewModels, so rows hidden by the current filter are
    /// never included. For example, with 5 plans loaded, a filter showing 3 and all 3 selected, the
    /// count is 3, which is not 5, so ItemIds holds those 3 IDs. With all 5 visible and selected,
    /// ItemIds is null.
    /// </summary>
    private DownloadPara DownAccount()
    {
        try
        {
            var itemObjs = (ListCollectionView)CollectionViewSource.GetDefaultView(DataGrid_Plan.ItemsSource);
            if (itemObjs == null || itemObjs.Count == 0) return null;
            var sources = new List<DownloadViewModel>();
            foreach (var itemObj in itemObjs)
            {
                var viewModel = itemObj as DownloadViewModel;
                if (!viewModel.ProSelected) continue;
                sources.Add(viewModel);
            }

            // Returns null when nothing is selected, and GetValue turns that into a failure
            // message.
            if (sources.Count == 0) return null;
            return new DownloadPara
            {
                AccID = _accountId,
                AccName = Label_Name.Content.ToString(),
                ItemIds = sources.Count == plancount ? null : sources.Select(a => a.ID).ToArray(),
                DelLocalData = checkBox_ClearOther.IsChecked.Value,
                FilterPlan = false
            };
        }
        catch (Exception ex)
        {
            BidShenmaClientLog.Client.Print.Error("下载账户信息 ", ex);
            return null;
        }
    }

    #endregion

    #endregion
}
