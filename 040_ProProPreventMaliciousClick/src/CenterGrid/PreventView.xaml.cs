/*
 * Shows an account's protection summary: today's six counts in labels, a chart of the last three
 * or seven days, and a CSV export of that chart data. On Loaded, and whenever the account, date
 * range or refresh button changes, it first asks the server for the account's status on the UI
 * thread through the shared myAgainstServer. When the status is Open, it starts two background
 * fetches: today's counts through _asyncRefreshCount into refresh_callback, and the daily rows
 * through asyncGetInterceptList and GetInterceptList into callback. Otherwise it resets the chart
 * and offers the settings page. The account list comes from SettingChanged_Event, and the chosen
 * account is shared through ProjectMain.currentSelectedAccount. The six checkboxes choose up to
 * two series, held in firstCheckBox and secodeCheckBox, which DisplayChart draws in two colors.
 */
namespace Pro.ProPreventMaliciousClick.CenterGrid
{
    using Pro.Model.Common;
    using Pro.Common;
    using MelriRio;
    using Pro.Log;
    using Pro.ProjectInterfaces;
    using Pro.ProPreventMaliciousClick.Common;
    using Pro.ProPreventMaliciousClick.ChartView.View;
    using Pro.ProPreventMaliciousClick.Control;
    using Pro.ProPreventMaliciousClick.Enum;
    using Pro.ProPreventMaliciousClick.Model;
    using Pro.RoutedProtocol;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
using System.Threading.Tasks;
    using System.Windows.Controls;
    using System.Windows.Media;

    public partial class PreventView : UserControlTemplate
    {
        /// <summary>
        /// Holds the older of the two chosen chart series; DisplayChart draws it with the str_hong
        /// color. It is null when fewer than one series is tracked.
        /// </summary>
        private CheckBox firstCheckBox;

        /// <summary>
        /// While true, the checkbox handlers skip their slot bookkeeping. It is set around each
        /// IsChecked change these handlers make themselves, so that change is not treated as a user
        /// click.
        /// </summary>
        private bool ignore;

        /// <summary>
        /// Holds the newer of the two chosen chart series, drawn with the str_lv color. A third
        /// check pushes it into firstCheckBox, and unchecking it sets it to null.
        /// </summary>
        private CheckBox secodeCheckBox;

        /// <summary>
        /// Set by the CurrentAccount setter and read by PreventView_Loaded to decide whether a
        /// returning view must fetch data again.
        /// </summary>
        private bool isAccountChanged;

        /// <summary>
        /// Accounts offered in the SelectAccount dialog. It is created on the first
        /// SettingChanged_Event and holds only YiZhan-platform items, one per AccountID.
        /// </summary>
        private ObservableCollection<ISettingItem> AccountList;

        /// <summary>
        /// Backing field for CurrentAccount; write through the property so the label and
        /// isAccountChanged stay in step.
        /// </summary>
        private ISettingItem _currentAccount;

        /// <summary>
        /// Delegate that asyncGetInterceptList points at GetInterceptList and runs through Task.Run
        /// on each request.
        /// </summary>
        private asyncDaysData _asyncDaysData;

        /// <summary>
        /// Used by the status checks on the UI thread. Each call's outcome is read from Result
        /// right after that call.
        /// </summary>
        private MyAgainstServer myAgainstServer;

        /// <summary>
        /// Delegate that fetches today's counts; its MCount result is read by refresh_callback.
        /// </summary>
        private asyncRefreshCount _asyncRefreshCount;

        /// <summary>
        /// Target path chosen in Button_Export_Click and read by ExportMethod on its own thread, so
        /// it must be set before that thread starts.
        /// </summary>
        private string _filePath;

        /// <summary>
        /// True until the end of the first PreventView_Loaded. While it is true,
        /// ComboBox_Dates_SelectionChanged does nothing, and Loaded runs the one-time setup.
        /// </summary>
        private bool _isFirstLoad = true;

        /// <summary>
        /// Rows for the chart and the CSV. InitChartView rewrites it on the UI thread and
        /// GetInterceptList replaces it through the Dispatcher.
        /// </summary>
        private List<MReportDay> daysSource = new List<MReportDay>();

        /// <summary>
        /// The account whose data is shown. Setting it also rewrites Label_AccountName and derives
        /// isAccountChanged from the label's previous content.
        /// </summary>
        private ISettingItem CurrentAccount
        {
            get
            {
                return this._currentAccount;
            }
            set
            {
                this._currentAccount = value;
                // While the label is still null (nothing shown yet), isAccountChanged keeps its
                // old value.
                if (this.Label_AccountName.Content != null)
                {
                    // The label content and the new name are compared as objects: matching leaves
                    // isAccountChanged false, and differing sets it true.
                    if (this.Label_AccountName.Content == (object)this.CurrentAccount?.AccountName)
                    {
                        this.isAccountChanged = false;
                    }
                    else if (this.Label_AccountName.Content != (object)this.CurrentAccount?.AccountName)
                    {
                        this.isAccountChanged = true;
                    }
                }
                // The label is rewritten last, so the comparison above sees the name that was
                // shown before this set.
                this.Label_AccountName.Content = this.CurrentAccount == null ? null : this.CurrentAccount.AccountName;
            }
        }

        /// <summary>
        /// Wires the UI events and starts the series slots at check_MalicIpCount and
        /// check_userCount. DisplayChart draws those two only while they are checked, so these
        /// defaults must name real boxes.
        /// </summary>
        public PreventView()
        {
            this.InitializeComponent();
            // SettingChanged_Event feeds MainControl_SettingChanged_Event, which keeps AccountList
            // in step with the settings.
            this.SettingChanged_Event += new SettingChanged_Event(this.MainControl_SettingChanged_Event);
            this.Button_Account.Click += new System.Windows.RoutedEventHandler(this.Button_Account_Click);
            this.Button_Refresh.Click += new System.Windows.RoutedEventHandler(this.Button_Refresh_Click);
            this.ComboBox_Dates.SelectionChanged += new SelectionChangedEventHandler(this.ComboBox_Dates_SelectionChanged);
            this.myAgainstServer = new MyAgainstServer();
            // Called through Task.Run so the count request runs on a thread-pool thread;
            // refresh_callback receives the result.
            this._asyncRefreshCount = this.RefreshDayInterceptCount;
            // All six checkboxes share the same two handlers, which tell the boxes apart through
            // e.OriginalSource.
            this.check_MalicIpCount.Checked += new System.Windows.RoutedEventHandler(this.CheckBox_Checked);
            this.check_MalicIpCount.Unchecked += new System.Windows.RoutedEventHandler(this.CheckBox_Unchecked);
            this.check_userCount.Checked += new System.Windows.RoutedEventHandler(this.CheckBox_Checked);
            this.check_userCount.Unchecked += new System.Windows.RoutedEventHandler(this.CheckBox_Unchecked);
            this.check_allVisitorCount.Checked += new System.Windows.RoutedEventHandler(this.CheckBox_Checked);
            this.check_allVisitorCount.Unchecked += new System.Windows.RoutedEventHandler(this.CheckBox_Unchecked);
            this.check_maliceVisitorCount.Checked += new System.Windows.RoutedEventHandler(this.CheckBox_Checked);
            this.check_maliceVisitorCount.Unchecked += new System.Windows.RoutedEventHandler(this.CheckBox_Unchecked);
            this.check_IpCount.Checked += new System.Windows.RoutedEventHandler(this.CheckBox_Checked);
            this.check_IpCount.Unchecked += new System.Windows.RoutedEventHandler(this.CheckBox_Unchecked);
            this.check_PVCount.Checked += new System.Windows.RoutedEventHandler(this.CheckBox_Checked);
            this.check_PVCount.Unchecked += new System.Windows.RoutedEventHandler(this.CheckBox_Unchecked);
            // Loaded can fire each time the view is shown again, so PreventView_Loaded splits
            // one-time setup from the per-show refresh.
            this.Loaded += new System.Windows.RoutedEventHandler(this.PreventView_Loaded);
            this.ignore = false;
            this.firstCheckBox = this.check_MalicIpCount;
            this.secodeCheckBox = this.check_userCount;
            this.Button_Export.Click += new System.Windows.RoutedEventHandler(this.Button_Export_Click);
        }

        /// <summary>
        /// Runs the one-time setup on the first load, then resolves the current account from the
        /// shared selection and either starts the fetches or resets the view. A later load
        /// refetches only if isAccountChanged says the shared account differs from the one shown.
        /// </summary>
        private void PreventView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_isFirstLoad)
            {
                // InitComoboBox sets SelectedIndex, which raises SelectionChanged; _isFirstLoad is
                // still true, so that handler ignores it.
                InitComoboBox();
                // Draws three zero rows so the chart is not blank before the first fetch finishes.
                InitChartView();
                // An account ID held in ProjectMain is matched against AccountList by AccountID.
                // When several items match, the last one wins; when none matches, the shared
                // selection is left as it was.
                if (!string.IsNullOrEmpty(ProjectMain.accountID))
                {
                    foreach (var item in AccountList)
                    {
                        if (item.AccountID == ProjectMain.accountID)
                        {
                            ProjectMain.currentSelectedAccount = item;
                        }
                    }
                }
            }
            // Assigning through the property updates the label and sets isAccountChanged when
            // another page picked a different account.
            CurrentAccount = ProjectMain.currentSelectedAccount == null ? null : ProjectMain.currentSelectedAccount;
            if (CurrentAccount == null)
            {
                if (MessageDialog.Show("请选择账户！", "提示信息", System.Windows.MessageBoxButton.OK) == System.Windows.MessageBoxResult.OK)
                {
                    ShowAccountControl();
                }
            }
            else if (CurrentAccount != null)
            {
                // Runs on the UI thread and blocks it for the server call.
                var status = CheckPreventStatus(CurrentAccount.AccountID);
                if (status == PreventStatus.Open)
                {
                    // On a re-show with the same account, the labels and chart are left as they
                    // were and nothing is fetched.
                    if (isAccountChanged || _isFirstLoad)
                    {
                        // Today's counts and the daily rows are fetched on separate pool threads,
                        // so their results may arrive in either order.
                        Task.Run(() => _asyncRefreshCount(CurrentAccount.AccountID, DateTime.Now)).ContinueWith(refresh_callback);
                        // SelectedValue is the MyItem.Value string because InitComoboBox sets
                        // SelectedValuePath to Value.
                        if (ComboBox_Dates.SelectedValue.ToString() == "最近三天")
                        {
                            asyncGetInterceptList(CurrentAccount.AccountID, 3);
                        }
                        else if (ComboBox_Dates.SelectedValue.ToString() == "最近七天")
                        {
                            asyncGetInterceptList(CurrentAccount.AccountID, 7);
                        }
                    }
                }
                else
                {
                    // Clears the chart control, then InitChartView puts zero labels and three zero
                    // rows back before the settings prompt.
                    ClearReport();
                    InitChartView();
                    GotoSetControl(status);
                }
            }
            // Cleared only after the first pass, so SelectionChanged starts reacting from the next
            // selection on.
            _isFirstLoad = false;
        }

        /// <summary>
        /// Refreshes only today's label counts; the chart rows are not fetched again here.
        /// </summary>
        private void Button_Refresh_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // CheckAccountIsNull may open the account dialog, but this click still ends here;
            // ShowAccountControl handles any new pick itself.
            if (this.CheckAccountIsNull())
            {
                return;
            }

            var status = this.CheckPreventStatus(this.CurrentAccount.AccountID);
            if (status == PreventStatus.Open)
            {
                Task.Run(() => this._asyncRefreshCount(this.CurrentAccount.AccountID, DateTime.Now)).ContinueWith(this.refresh_callback);
                return;
            }

            // Only Close and Pause reach this line, and each shows its own prompt.
            this.GotoSetControl(status);
        }

        private void Button_Account_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.ShowAccountControl();
        }

        /// <summary>
        /// Reacts to a range change by refetching today's counts and the rows for the new range.
        /// Any exception is logged and swallowed, so the UI thread keeps running.
        /// </summary>
        private void ComboBox_Dates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Skips the change raised by InitComoboBox during the first load, before any
                // account has been resolved.
                if (!_isFirstLoad)
                {
                    if (CurrentAccount == null)
                    {
                        if (MessageDialog.Show("请选择账户！", "提示信息", System.Windows.MessageBoxButton.OK) == System.Windows.MessageBoxResult.OK)
                        {
                            ShowAccountControl();
                        }
                    }
                    var status = CheckPreventStatus(CurrentAccount.AccountID);
                    if (status == PreventStatus.Open)
                    {
                        Task.Run(() => _asyncRefreshCount(CurrentAccount.AccountID, DateTime.Now)).ContinueWith(refresh_callback);
                        //刷新今天实时拦截数据
                        //根据下拉框查看实时拦截数据
                        if (ComboBox_Dates.SelectedValue.ToString() == "最近三天")
                        {
                            asyncGetInterceptList(CurrentAccount.AccountID, 3);
                        }
                        else if (ComboBox_Dates.SelectedValue.ToString() == "最近七天")
                        {
                            asyncGetInterceptList(CurrentAccount.AccountID, 7);
                        }
                        else
                        {
                            MyLog.MyAgainstServer.Print.Error("概况图表，没有请求的时间范围！");
                        }
                    }
                    else
                    {
                        MyLog.MyAgainstServer.Print.Info("没有打开接口！");
                        // Resets labels and rows to zeros so the old account's figures are not
                        // left on screen.
                        this.InitChartView();
                        GotoSetControl(status);
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.MyAgainstServer.Print.Error("方法 ComboBox_Dates_SelectionChanged 异常:" + ex.Message, ex);
            }
        }

        /// <summary>
        /// Puts the view into a zeroed state: six labels show "0", and daysSource gets three zero
        /// rows, then the chart is redrawn. Must run on the UI thread, since it touches labels and
        /// daysSource.
        /// </summary>
        private void InitChartView()
        {
            Label_IpCount.Content = "0";
            Label_UserCount.Content = "0";
            Label_VVCount.Content = "0";
            Label_UVCount.Content = "0";
            Label_MalicePVCount.Content = "0";
            Label_PVCount.Content = "0";

            daysSource.Clear();
            // d runs from 1 to 3, so the rows are yesterday, two days ago and three days ago, each
            // at midnight, newest first.
            for (int d = 1; d <= 3; d++)
            {
                MReportDay reportDay = new MReportDay();
                reportDay.IpCount = 0;
                reportDay.UserCount = 0;
                reportDay.RDateTime = DateTime.Now.AddDays(-d).Date;
                daysSource.Add(reportDay);
            }
            DisplayChart();
        }

        /// <summary>
        /// Applies account changes from the settings: adds, removes and replacements, keyed by
        /// AccountID, and it keeps only YiZhan-platform accounts.
        /// </summary>
        private void MainControl_SettingChanged_Event(ISettings iSettings)
        {
            // Created on demand because this event can arrive before or after the view loads.
            if (AccountList == null)
            {
                AccountList = new ObservableCollection<ISettingItem>();
            }

            if (iSettings.AddItem != null)
            {
                foreach (ISettingItem item in iSettings.AddItem)
                {
                    // An added account already in the list (by AccountID) is removed first,
                    // so adding it again does not duplicate it. It is put back only if it
                    // is YiZhan.
                    if (AccountList.Any(i => i.AccountID == item.AccountID))
                    {
                        AccountList.Remove(AccountList.FirstOrDefault(i => i.AccountID == item.AccountID));
                    }
                    if (item.Platform == PlatformType.YiZhan)
                    {
                        AccountList.Add(item);
                    }
                }
            }
            if (iSettings.RemoveItem != null)
            {
                foreach (ISettingItem item in iSettings.RemoveItem)
                {
                    if (item.Platform == PlatformType.YiZhan)
                    {
                        // Removing an ID that is not in the list passes null to Remove, which then
                        // leaves the list unchanged.
                        AccountList.Remove(AccountList.FirstOrDefault(i => i.AccountID == item.AccountID));
                        // Every page reads the chosen account on Loaded; a removed one is no longer chosen.
                        if (ProjectMain.currentSelectedAccount != null && ProjectMain.currentSelectedAccount.AccountID == item.AccountID)
                            ProjectMain.currentSelectedAccount = null;
                    }
                }
            }

            if (iSettings.UpdateItems != null)
            {
                foreach (var it in iSettings.UpdateItems)
                {
                    // Each update swaps the stored item for the new one by AccountID, so the
                    // updated account moves to the end of the list.
                    if (it.Platform == PlatformType.YiZhan)
                    {
                        var item = AccountList.Where(i => i.AccountID == it.AccountID).First();
                        AccountList.Remove(item);
                        AccountList.Add(it);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the range box with two items whose Text and Value are the same string. The
        /// handlers compare against those strings, so they must stay in step with these items.
        /// </summary>
        private void InitComoboBox()
        {
            ComboBox_Dates.DisplayMemberPath = "Text";
            ComboBox_Dates.SelectedValuePath = "Value";
            List<MyItem> list = new List<MyItem>();
            list.Add(new MyItem()
            {
                Text = "最近三天",
                Value = "最近三天"
            });
            list.Add(new MyItem()
            {
                Text = "最近七天",
                Value = "最近七天"
            });
            ComboBox_Dates.ItemsSource = list;
            // Selects the three-day item by default; this raises SelectionChanged, which the
            // handler skips during the first load.
            ComboBox_Dates.SelectedIndex = 0;
        }

        /// <summary>
        /// Tells the user why no data is shown. For Close and Pause, OK leads to the settings
        /// control by its name; Open does nothing.
        /// </summary>
        private void GotoSetControl(PreventStatus status)
        {
            switch (status)
            {
                case PreventStatus.Open:
                    break;
                case PreventStatus.Close:
                    if (MessageDialog.Show("该账户未开启防恶意点击服务，前往设置界面开启！", "提示信息", System.Windows.MessageBoxButton.OK) == System.Windows.MessageBoxResult.OK)
                    {
                        ProjectMain.gotocontrol("防护设置");
                    }
                    break;
                case PreventStatus.Pause:
                    if (MessageDialog.Show("该账户已暂停防恶意点击服务，前往设置界面开启！", "提示信息", System.Windows.MessageBoxButton.OK) == System.Windows.MessageBoxResult.OK)
                    {
                        ProjectMain.gotocontrol("防护设置");
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns true when no account is chosen, after offering the account dialog; callers
        /// return at once on true.
        /// </summary>
        private bool CheckAccountIsNull()
        {
            if (this.CurrentAccount == null)
            {
                if (MessageDialog.Show("请选择账户！", "提示信息", System.Windows.MessageBoxButton.OK) == System.Windows.MessageBoxResult.OK)
                {
                    this.ShowAccountControl();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens a modal account picker over the main window with AccountList as its items and the
        /// current account preselected. Only a confirmed pick of a different AccountID changes
        /// anything.
        /// </summary>
        private void ShowAccountControl()
        {
            SelectAccount selectAccount = new SelectAccount();
            selectAccount.ItemsSource = this.AccountList;
            selectAccount.Owner = System.Windows.Application.Current.MainWindow;
            selectAccount.SelectedAccount = this.CurrentAccount != null ? this.CurrentAccount : null;
            selectAccount.ShowDialog();
            if (selectAccount.ReturnResult)
            {
                if (this.CurrentAccount == null || this.CurrentAccount.AccountID != selectAccount.SelectedAccount.AccountID)
                {
                    // Sets the shared selection and the local property together, so other pages
                    // and this view's label agree.
                    ProjectMain.currentSelectedAccount = this.CurrentAccount = selectAccount.SelectedAccount;
                    // Then runs the same status flow as PreventView_Loaded for the new account.
                    var status = this.CheckPreventStatus(this.CurrentAccount.AccountID);
                    if (status == PreventStatus.Open)
                    {
                        Task.Run(() => _asyncRefreshCount(CurrentAccount.AccountID, DateTime.Now)).ContinueWith(refresh_callback);
                        // Picks 3 or 7 days from the range box's selected value, as the other
                        // handlers do.
                        if (this.ComboBox_Dates.SelectedValue == "最近三天")
                        {
                            this.asyncGetInterceptList(this.CurrentAccount.AccountID, 3);
                        }
                        else if (this.ComboBox_Dates.SelectedValue == "最近七天")
                        {
                            this.asyncGetInterceptList(this.CurrentAccount.AccountID, 7);
                        }
                    }
                    else
                    {
                        this.InitChartView();
                        GotoSetControl(status);
                    }
                }
            }
        }

        /// <summary>
        /// Turns the server reply into a PreventStatus. "True" from checkFxMaliceStatus means Open;
        /// any other reply goes on to CheckIsOld. A failed call, a missing result or an exception
        /// (including a non-numeric account ID in Convert.ToInt64) gives Close.
        /// </summary>
        private PreventStatus CheckPreventStatus(string accountid)
        {
            try
            {
                MCheckFxMaliceStatusParams checkMaliceParams = new MCheckFxMaliceStatusParams(Convert.ToInt64(accountid));
                // Uses the shared field, whose Result holds only the reply to this last call.
                if (this.myAgainstServer.checkFxMaliceStatus(checkMaliceParams) != TaskResult.Succeed)
                {
                    return PreventStatus.Close;
                }
                if (this.myAgainstServer.Result == null || this.myAgainstServer.Result.result == null)
                {
                    return PreventStatus.Close;
                }
                if (this.myAgainstServer.Result.result.ToString() == "True")
                {
                    return PreventStatus.Open;
                }
                // Not currently open, so ask whether the account was open before, to tell Pause
                // from Close.
                return CheckIsOld(accountid);
            }
            catch (Exception ex)
            {
                MyLog.MyAgainstServer.Print.Error("检测账户是否开始防恶意点击失败", ex);
                return PreventStatus.Close;
            }
        }

        /// <summary>
        /// Second step of the status check. A "True" reply from CheckIsOld gives Pause, and every
        /// other outcome, failures included, gives Close.
        /// </summary>
        private PreventStatus CheckIsOld(string accountid)
        {
            try
            {
                MCheckFxMaliceStatusParams checkMaliceParams = new MCheckFxMaliceStatusParams(Convert.ToInt64(accountid));
                // Overwrites myAgainstServer.Result left by checkFxMaliceStatus, so the result
                // must be read right after this call.
                if (this.myAgainstServer.CheckIsOld(checkMaliceParams) != TaskResult.Succeed)
                {
                    return PreventStatus.Close;
                }
                if (this.myAgainstServer.Result == null || this.myAgainstServer.Result.result == null)
                {
                    return PreventStatus.Close;
                }
                if (this.myAgainstServer.Result.result.ToString() == "True")
                {
                    return PreventStatus.Pause;
                }
                return PreventStatus.Close;
            }
            catch (Exception ex)
            {
                MyLog.MyAgainstServer.Print.Error("检测账户是否开启过失败", ex);
                return PreventStatus.Close;
            }
        }

        /// <summary>
        /// Runs on the pool thread when the count fetch ends. Reading the result and the label
        /// updates go through the Dispatcher because only the UI thread may touch the labels.
        /// RefreshDayInterceptCount catches its own exceptions, so server errors reach here as an
        /// empty MCount rather than as a throw.
        /// </summary>
        private void refresh_callback(IAsyncResult result)
        {
            if (result != null)
            {
                base.Dispatcher.BeginInvoke(new Action(delegate
                {
                    // The task has already finished when the continuation runs, so Result returns
                    // at once without blocking.
                    var dayCount = ((Task<MCount>)result).Result;
                    // Values are shown as the MCount fields hold them; an empty MCount from a
                    // failure shows its default fields.
                    this.Label_IpCount.Content = dayCount.ipCount;
                    this.Label_UserCount.Content = dayCount.uuidCount;

                    this.Label_VVCount.Content = dayCount.vvCount;
                    this.Label_UVCount.Content = dayCount.uvCount;
                    this.Label_MalicePVCount.Content = dayCount.malicePvCount;
                    this.Label_PVCount.Content = dayCount.pvCount;
                }));
            }
        }

        /// <summary>
        /// Fetches today's counts for one account on a pool thread, with date used as both start
        /// and end day in yyyy-MM-dd form. It uses its own MyAgainstServer, so it does not touch
        /// the field the UI thread reads. A failure or exception returns a new MCount.
        /// </summary>
        private MCount RefreshDayInterceptCount(String accountid, DateTime date)
        {
            try
            {
                MyAgainstServer myAgainstServer = new MyAgainstServer();
                MGetInterceptCountParams ipparams = new MGetInterceptCountParams(Convert.ToInt64(accountid));
                ipparams.startDate = string.Format("{0:yyyy-MM-dd}", date.Date);
                ipparams.endDate = string.Format("{0:yyyy-MM-dd}", date.Date);
                if (myAgainstServer.GetInterceptCountByDay(ipparams) != TaskResult.Succeed)
                {
                    return new MCount();
                }
                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return new MCount();
                }
                // The reply is a JSON list of MCount, and only its first element is used as
                // today's counts.
                var result = MyJson.Deserialize<List<MCount>>(myAgainstServer.Result.result.ToString());

                if (result != null)
                {
                    return result[0];
                }
                return new MCount();
            }
            catch (Exception ex)
            {
                MyLog.MyAgainstServer.Print.Error("获取今天拦截的用户数和IP数失败", ex);
                return new MCount();
            }
        }

        /// <summary>
        /// Shows the busy overlay and starts GetInterceptList for the last startDay days on a pool
        /// thread. callback hides the overlay and redraws once it ends.
        /// </summary>
        private void asyncGetInterceptList(string accountid, int startDay)
        {
            this.Border_ChartView_Running.Visibility = System.Windows.Visibility.Visible;
            _asyncDaysData = null;
            // The delegate is set again on each call and only read inside the Task.Run lambda.
            _asyncDaysData = this.GetInterceptList;
            Task.Run(() => _asyncDaysData(accountid, startDay)).ContinueWith(callback);
        }

        /// <summary>
        /// Runs after GetInterceptList returns. Both the overlay change and DisplayChart need the
        /// UI thread, so they go through the Dispatcher.
        /// </summary>
        private void callback(IAsyncResult result)
        {
            if (result != null)
            {
                base.Dispatcher.BeginInvoke(new Action(delegate
                {
                    this.Border_ChartView_Running.Visibility = System.Windows.Visibility.Collapsed;
                    // GetInterceptList queued its daysSource swap on the Dispatcher before
                    // returning, and this work is queued later at the same priority, so
                    // DisplayChart reads the new rows.
                    this.DisplayChart();
                }));
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread through _asyncDaysData and uses its own MyAgainstServer,
        /// not the field. daysSource is replaced at the end on the UI thread, so a failed call
        /// leaves it empty and an exception partway through leaves only the rows added so far.
        /// </summary>
        private void GetInterceptList(String accountid, int startDay)
        {
            List<MReportDay> rows = new List<MReportDay>();
            try
            {
                MyAgainstServer myAgainstServer = new MyAgainstServer();
                MGetInterceptCountParams ipparams = new MGetInterceptCountParams(
                    Convert.ToInt64(accountid));
                // The range ends yesterday and starts startDay days back. For 7 it covers the
                // seven days before today, and today's counts come from RefreshDayInterceptCount
                // instead.
                ipparams.startDate = string.Format("{0:yyyy-MM-dd}", DateTime.Now.Date.AddDays(-startDay));
                ipparams.endDate = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddDays(-1).Date);

                if (myAgainstServer.GetInterceptCountByDay(ipparams) != TaskResult.Succeed)
                {
                    return;
                }
                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return;
                }
                var result = MyJson.Deserialize<List<MCount>>(myAgainstServer.Result.result.ToString());

                // Reads exactly startDay entries from the reply, one per day in the server's
                // order.
                for (int i = 0; i < startDay; i++)
                {
                    // time is a Java-style epoch value in milliseconds, turned into a DateTime for
                    // the row's date.
                    var date = MyTools.GetJavaCalendarTimeInMillisToDateTime(result[i].time);

                    var reportDay = new MReportDay();
                    // Only ipCount and uuidCount are tested. When either is null the whole row is
                    // zeros, and otherwise all six fields go through int.Parse.
                    if (result[i].ipCount != null && result[i].uuidCount != null)
                    {
                        reportDay.IpCount = int.Parse(result[i].ipCount);
                        reportDay.UserCount = int.Parse(result[i].uuidCount);
                        reportDay.pvCount = int.Parse(result[i].pvCount);
                        reportDay.malicePvCount = int.Parse(result[i].malicePvCount);
                        reportDay.uvCount = int.Parse(result[i].uvCount);
                        reportDay.vvCount = int.Parse(result[i].vvCount);
                    }
                    else
                    {
                        reportDay.IpCount = 0;
                        reportDay.UserCount = 0;
                        reportDay.pvCount = 0;
                        reportDay.malicePvCount = 0;
                        reportDay.uvCount = 0;
                        reportDay.vvCount = 0;
                    }
                    reportDay.RDateTime = date;
                    rows.Add(reportDay);
                }
            }
            catch (Exception ex)
            {
                MyLog.MyAgainstServer.Print.Error("获取最近拦截数据失败", ex);
            }
            finally
            {
                // Runs on every path, including the early returns, so each call ends by publishing
                // whatever rows it built.
                base.Dispatcher.BeginInvoke(new Action(delegate
                {
                    daysSource = rows;
                }));
            }
        }

        /// <summary>
        /// Clears the chart control only; labels and daysSource keep their values.
        /// </summary>
        public void ClearReport()
        {
            ChartView_Account.ClearControl();
        }

        /// <summary>
        /// Builds up to two ChartViewHelper series from daysSource, one per chosen checkbox slot:
        /// the first slot takes str_hong and the second str_lv, and whatever is built is handed to
        /// ChartView_Account. Must run on the UI thread. An empty daysSource makes Max throw, which
        /// is logged, and the chart keeps its previous drawing.
        /// </summary>
        private void DisplayChart()
        {
            try
            {
                ChartViewHelper chartViewHelper_hong = null;
                ChartViewHelper chartViewHelper_lv = null;
                string str_hong = "#E67E22";
                string str_lv = "#2ECC71";

                // A slot counts only while its box is still checked; a box name outside the switch
                // builds nothing.
                if (firstCheckBox != null && firstCheckBox.IsChecked == true)
                {
                    // The field drawn follows these cases: check_IpCount draws vvCount and
                    // check_PVCount draws uvCount.
                    switch (firstCheckBox.Name)
                    {
                        case "check_MalicIpCount":
                            {
                                chartViewHelper_hong = new ChartViewHelper();
                                chartViewHelper_hong.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString(str_hong));
                                chartViewHelper_hong.Data = daysSource;
                                chartViewHelper_hong.LineName = "IpCount";
                                Int64 max_hong = 0;
                                Double max_di_hong = 0;
                                // The axis maximum is the series maximum rounded up to a whole
                                // number: 12 stays 12, and 12.5 would become 13 through the
                                // truncating cast plus 1.
                                max_di_hong = daysSource.Max(x => x.IpCount);
                                if (max_di_hong == (Int64)max_di_hong)
                                {
                                    max_hong = (Int64)max_di_hong;
                                }
                                else
                                {
                                    max_hong = (Int64)max_di_hong + 1;
                                }
                                chartViewHelper_hong.Maximum = max_hong;
                                chartViewHelper_hong.ValueBindName = "IpCount";
                                chartViewHelper_hong.ValueMeaasge = "恶意IP数";
                                chartViewHelper_hong.ValueUnit = "个";
                            }
                            break;
                        case "check_userCount":
                            {
                                chartViewHelper_hong = new ChartViewHelper();
                                chartViewHelper_hong.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString(str_hong));
                                chartViewHelper_hong.Data = daysSource;
                                chartViewHelper_hong.LineName = "UserCount";
                                Int64 max_hong = 0;
                                Double max_di_hong = 0;
                                max_di_hong = daysSource.Max(x => x.UserCount);
                                if (max_di_hong == (Int64)max_di_hong)
                                {
                                    max_hong = (Int64)max_di_hong;
                                }
                                else
                                {
                                    max_hong = (Int64)max_di_hong + 1;
                                }
                                chartViewHelper_hong.Maximum = max_hong;
                                chartViewHelper_hong.ValueBindName = "UserCount";
                                chartViewHelper_hong.ValueMeaasge = "恶意访客";
                                chartViewHelper_hong.ValueUnit = "个";
                            }
                            break;
                        case "check_allVisitorCount":
                            {
                                chartViewHelper_hong = new ChartViewHelper();
                                chartViewHelper_hong.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString(str_hong));
                                chartViewHelper_hong.Data = daysSource;
                                chartViewHelper_hong.LineName = "pvCount";
                                Int64 max_hong = 0;
                                Double max_di_hong = 0;
                                max_di_hong = daysSource.Max(x => x.pvCount);
                                if (max_di_hong == (Int64)max_di_hong)
                                {
                                    max_hong = (Int64)max_di_hong;
                                }
                                else
                                {
                                    max_hong = (Int64)max_di_hong + 1;
                                }
                                chartViewHelper_hong.Maximum = max_hong;
                                chartViewHelper_hong.ValueBindName = "pvCount";
                                chartViewHelper_hong.ValueMeaasge = "浏览量";
                                chartViewHelper_hong.ValueUnit = "个";
                            }
                            break;
                        case "check_maliceVisitorCount":
                            {
                                chartViewHelper_hong = new ChartViewHelper();
                                chartViewHelper_hong.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString(str_hong));
                                chartViewHelper_hong.Data = daysSource;
                                chartViewHelper_hong.LineName = "malicePvCount";
                                Int64 max_hong = 0;
                                Double max_di_hong = 0;
                                max_di_hong = daysSource.Max(x => x.malicePvCount);
                                if (max_di_hong == (Int64)max_di_hong)
                                {
                                    max_hong = (Int64)max_di_hong;
                                }
                                else
                                {
                                    max_hong = (Int64)max_di_hong + 1;
                                }
                                chartViewHelper_hong.Maximum = max_hong;
                                chartViewHelper_hong.ValueBindName = "malicePvCount";
                                chartViewHelper_hong.ValueMeaasge = "恶意浏览量";
                                chartViewHelper_hong.ValueUnit = "个";
                            }
                            break;
                        case "check_IpCount":
                            {
                                chartViewHelper_hong = new ChartViewHelper();
                                chartViewHelper_hong.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString(str_hong));
                                chartViewHelper_hong.Data = daysSource;
                                chartViewHelper_hong.LineName = "vvCount";
                                Int64 max_hong = 0;
                                Double max_di_hong = 0;
                                max_di_hong = daysSource.Max(x => x.vvCount);
                                if (max_di_hong == (Int64)max_di_hong)
                                {
                                    max_hong = (Int64)max_di_hong;
                                }
                                else
                                {
                                    max_hong = (Int64)max_di_hong + 1;
                                }
                                chartViewHelper_hong.Maximum = max_hong;
                                chartViewHelper_hong.ValueBindName = "vvCount";
                                chartViewHelper_hong.ValueMeaasge = "访问次数";
                                chartViewHelper_hong.ValueUnit = "个";
                            }
                            break;
                        case "check_PVCount":
                            {
                                chartViewHelper_hong = new ChartViewHelper();
                                chartViewHelper_hong.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString(str_hong));
                                chartViewHelper_hong.Data = daysSource;
                                chartViewHelper_hong.LineName = "uvCount";
                                Int64 max_hong = 0;
                                Double max_di_hong = 0;
                                max_di_hong = daysSource.Max(x => x.uvCount);
                                if (max_di_hong == (Int64)max_di_hong)
                                {
                                    max_hong = (Int64)max_di_hong;
                                }
                                else
                                {
                                    max_hong = (Int64)max_di_hong + 1;
                                }
                                chartViewHelper_hong.Maximum = max_hong;
                                chartViewHelper_hong.ValueBindName = "uvCount";
                                chartViewHelper_hong.ValueMeaasge = "独立访客";
                                chartViewHelper_hong.ValueUnit = "个";
                            }
                            break;
                        default: break;
                    }
                }
                // Same mapping and rounding as the first slot, but with the str_lv color.
                if (secodeCheckBox != null && secodeCheckBox.IsChecked == true)
                {
                    switch (secodeCheckBox.Name)
                    {
                        case "check_MalicIpCount":
                            {
                                chartViewHelper_lv = new ChartViewHelper();
                                chartViewHelper_lv.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString(str_lv));
                                chartViewHelper_lv.Data = daysSource;
                                chartViewHelper_lv.LineName = "IpCount";
                                Int64 max_lv = 0;
                                Double max_di_lv = 0;
                                max_di_lv = daysSource.Max(x => x.IpCount);
                                if (max_di_lv == (Int64)max_di_lv)
                                {
                                    max_lv = (Int64)max_di_lv;
                                }
                                else
                                {
                                    max_lv = (Int64)max_di_lv + 1;
                                }
                                chartViewHelper_lv.Maximum = max_lv;
                                chartViewHelper_lv.ValueBindName = "IpCount";
                                chartViewHelper_lv.ValueMeaasge = "恶意IP数";
                                chartViewHelper_lv.ValueUnit = "个";
                            }
                            break;
                        case "check_userCount":
                            {
                                chartViewHelper_lv = new ChartViewHelper();
                                chartViewHelper_lv.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString(str_lv));
                                chartViewHelper_lv.Data = daysSource;
                                chartViewHelper_lv.LineName = "UserCount";
                                Int64 max_lv = 0;
                                Double max_di_lv = 0;
                                max_di_lv = daysSource.Max(x => x.UserCount);
                                if (max_di_lv == (Int64)max_di_lv)
                                {
                                    max_lv = (Int64)max_di_lv;
                                }
                                else
                                {
                                    max_lv = (Int64)max_di_lv + 1;
                                }
                                chartViewHelper_lv.Maximum = max_lv;
                                chartViewHelper_lv.ValueBindName = "UserCount";
                                chartViewHelper_lv.ValueMeaasge = "恶意访客";
                                chartViewHelper_lv.ValueUnit = "个";
                            }
                            break;
                        case "check_allVisitorCount":
                            {
                                chartViewHelper_lv = new ChartViewHelper();
                                chartViewHelper_lv.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString(str_lv));
                                chartViewHelper_lv.Data = daysSource;
                                chartViewHelper_lv.LineName = "pvCount";
                                Int64 max_lv = 0;
                                Double max_di_lv = 0;
                                max_di_lv = daysSource.Max(x => x.pvCount);
                                if (max_di_lv == (Int64)max_di_lv)
                                {
                                    max_lv = (Int64)max_di_lv;
                                }
                                else
                                {
                                    max_lv = (Int64)max_di_lv + 1;
                                }
                                chartViewHelper_lv.Maximum = max_lv;
                                chartViewHelper_lv.ValueBindName = "pvCount";
                                chartViewHelper_lv.ValueMeaasge = "浏览量";
                                chartViewHelper_lv.ValueUnit = "个";
                            }
                            break;
                        case "check_maliceVisitorCount":
                            {
                                chartViewHelper_lv = new ChartViewHelper();
                                chartViewHelper_lv.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString(str_lv));
                                chartViewHelper_lv.Data = daysSource;
                                chartViewHelper_lv.LineName = "malicePvCount";
                                Int64 max_lv = 0;
                                Double max_di_lv = 0;
                                max_di_lv = daysSource.Max(x => x.malicePvCount);
                                if (max_di_lv == (Int64)max_di_lv)
                                {
                                    max_lv = (Int64)max_di_lv;
                                }
                                else
                                {
                                    max_lv = (Int64)max_di_lv + 1;
                                }
                                chartViewHelper_lv.Maximum = max_lv;
                                chartViewHelper_lv.ValueBindName = "malicePvCount";
                                chartViewHelper_lv.ValueMeaasge = "恶意浏览量";
                                chartViewHelper_lv.ValueUnit = "个";
                            }
                            break;
                        case "check_IpCount":
                            {
                                chartViewHelper_lv = new ChartViewHelper();
                                chartViewHelper_lv.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString(str_lv));
                                chartViewHelper_lv.Data = daysSource;
                                chartViewHelper_lv.LineName = "vvCount";
                                Int64 max_lv = 0;
                                Double max_di_lv = 0;
                                max_di_lv = daysSource.Max(x => x.vvCount);
                                if (max_di_lv == (Int64)max_di_lv)
                                {
                                    max_lv = (Int64)max_di_lv;
                                }
                                else
                                {
                                    max_lv = (Int64)max_di_lv + 1;
                                }
                                chartViewHelper_lv.Maximum = max_lv;
                                chartViewHelper_lv.ValueBindName = "vvCount";
                                chartViewHelper_lv.ValueMeaasge = "访问次数";
                                chartViewHelper_lv.ValueUnit = "个";
                            }
                            break;
                        case "check_PVCount":
                            {
                                chartViewHelper_lv = new ChartViewHelper();
                                chartViewHelper_lv.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString(str_lv));
                                chartViewHelper_lv.Data = daysSource;
                                chartViewHelper_lv.LineName = "uvCount";
                                Int64 max_lv = 0;
                                Double max_di_lv = 0;
                                max_di_lv = daysSource.Max(x => x.uvCount);
                                if (max_di_lv == (Int64)max_di_lv)
                                {
                                    max_lv = (Int64)max_di_lv;
                                }
                                else
                                {
                                    max_lv = (Int64)max_di_lv + 1;
                                }
                                chartViewHelper_lv.Maximum = max_lv;
                                chartViewHelper_lv.ValueBindName = "uvCount";
                                chartViewHelper_lv.ValueMeaasge = "独立访客";
                                chartViewHelper_lv.ValueUnit = "个";
                            }
                            break;
                        default: break;
                    }
                }


                // With both slots built, both are drawn together; with one, only that one; with
                // neither, SetDisplay is not called and the old drawing stays.
                if (chartViewHelper_hong != null && chartViewHelper_lv != null)
                {
                    ChartView_Account.SetDisplay(chartViewHelper_hong, chartViewHelper_lv);
                }
                else if (chartViewHelper_hong != null)
                {
                    ChartView_Account.SetDisplay(chartViewHelper_hong);
                }
                else if (chartViewHelper_lv != null)
                {
                    ChartView_Account.SetDisplay(chartViewHelper_lv);
                }
            }
            catch (Exception ex)
            {
                MyLog.MyAgainstServer.Print.Error("防护概况图表失败", ex);
            }
        }

        /// <summary>
        /// Tracks the checked box in the free slot. When both slots are full, it unchecks the older
        /// box and shifts slots, so at most two series are drawn. For example, with first A and
        /// second B, checking C unchecks A and leaves first B and second C.
        /// </summary>
        private void CheckBox_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Skips the Checked events raised while XAML sets initial IsChecked values before the
            // view has loaded.
            if (this.IsLoaded)
            {
                // When ignore is set, the check came from CheckBox_Unchecked re-checking a box, so
                // the slots stay and only the redraw runs.
                if (!ignore)
                {
                    CheckBox checkBox = e.OriginalSource as CheckBox;
                    if (this.firstCheckBox == null)
                    {
                        this.firstCheckBox = checkBox;
                    }
                    else if (this.secodeCheckBox == null)
                    {
                        this.secodeCheckBox = checkBox;
                    }
                    else
                    {
                        ignore = true;
                        // Raises CheckBox_Unchecked for the old box; with ignore set, that handler
                        // only redraws and does not touch the slots.
                        this.firstCheckBox.IsChecked = false;
                        ignore = false;
                        this.firstCheckBox = this.secodeCheckBox;
                        this.secodeCheckBox = checkBox;
                    }
                }

                this.DisplayChart();
            }
        }

        /// <summary>
        /// Frees the slot of the box the user unchecked, moving the second slot up when the first
        /// is freed. If no box would stay checked, it re-checks the box and returns, so at least
        /// one series stays selected.
        /// </summary>
        private void CheckBox_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.IsLoaded)
            {
                if (!ignore)
                {
                    CheckBox checkBox = e.OriginalSource as CheckBox;
                    // Tests all six boxes, so the rule holds whichever box was unchecked last.
                    if (this.check_MalicIpCount.IsChecked == false && this.check_userCount.IsChecked == false && this.check_allVisitorCount.IsChecked == false && this.check_maliceVisitorCount.IsChecked == false && this.check_IpCount.IsChecked == false && this.check_PVCount.IsChecked == false)
                    {
                        ignore = true;
                        // This re-check raises CheckBox_Checked, which sees ignore, skips its
                        // bookkeeping and redraws.
                        checkBox.IsChecked = true;
                        ignore = false;
                        return;
                    }

                    // Slots are matched by control Name, not by reference.
                    if (this.secodeCheckBox != null && checkBox.Name.Equals(this.secodeCheckBox.Name))
                    {
                        this.secodeCheckBox = null;
                    }
                    else if (this.firstCheckBox != null && checkBox.Name.Equals(this.firstCheckBox.Name))
                    {
                        this.firstCheckBox = this.secodeCheckBox;
                        this.secodeCheckBox = null;
                    }
                }

                DisplayChart();
            }
        }

        /// <summary>
        /// Maps each DayOfWeek to the single-character weekday label used in the CSV's last column.
        /// The final return is reached only for a value outside the seven enum members.
        /// </summary>
        private string GetDayOfWeek(DayOfWeek day)
        {
            switch (day)
            {
                case DayOfWeek.Monday:
                    return "一";

                case DayOfWeek.Tuesday:
                    return "二";

                case DayOfWeek.Wednesday:
                    return "三";

                case DayOfWeek.Thursday:
                    return "四";

                case DayOfWeek.Friday:
                    return "五";

                case DayOfWeek.Saturday:
                    return "六";

                case DayOfWeek.Sunday:
                    return "日";
            }
            return "星期";
        }

        /// <summary>
        /// Writes daysSource as a CSV to _filePath on the export thread. An empty or null list
        /// writes no file, and any exception is logged.
        /// </summary>
        private void ExportMethod()
        {
            try
            {
                // 判断数据
                if (daysSource == null || daysSource.Count <= 0)
                {
                    return;
                }
                // 创建文件
                using (System.IO.StreamWriter sw = new StreamWriter(this._filePath, false, Encoding.UTF8))
                {
                    // 写入标题
                    sw.Write("恶意IP数,访问次数,恶意访客,独立访客,恶意浏览量,浏览量,时间,星期");
                    sw.Write("\r\n");
                    // 循环写入数据
                    foreach (MReportDay item in daysSource)
                    {
                        sw.Write(item.IpCount + ",");
                        sw.Write(item.vvCount + ",");
                        sw.Write(item.UserCount + ",");
                        sw.Write(item.uvCount + ",");
                        sw.Write(item.malicePvCount + ",");
                        sw.Write(item.pvCount + ",");
                        // ToShortDateString uses the current culture's short date format.
                        sw.Write(item.RDateTime.ToShortDateString() + ",");
                        sw.Write(this.GetDayOfWeek(item.RDateTime.DayOfWeek) + ",");
                        sw.Write("\r\n");
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.MyAgainstServer.Print.Error("概览数据导出出错", ex);
            }
        }

        /// <summary>
        /// Asks for a .csv path, named after the account plus a yyMMddHHmmss stamp, then writes the
        /// current chart rows on a background thread. Requires a chosen account; a cancelled dialog
        /// does nothing.
        /// </summary>
        private void Button_Export_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.CheckAccountIsNull())
            {
                return;
            }

            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.FileName = this.CurrentAccount.AccountName + "_防恶意_" + DateTime.Now.ToString("yyMMddHHmmss");
            saveFileDialog.DefaultExt = ".csv";
            saveFileDialog.Filter = "csv|*.csv";
            bool? flag = saveFileDialog.ShowDialog();
            // ShowDialog returns a nullable bool, and GetValueOrDefault is true only for a
            // confirmed choice.
            if (flag.GetValueOrDefault() && flag != null)
            {
                // Stored in the field before the thread starts, because ExportMethod takes no
                // arguments and reads it from there.
                this._filePath = saveFileDialog.FileName;
                ThreadStart start = new ThreadStart(this.ExportMethod);
                // A background thread does not keep the process alive on exit, so an export still
                // running then may stop partway.
                new Thread(start) { IsBackground = true }.Start();
            }
        }
    }
}
