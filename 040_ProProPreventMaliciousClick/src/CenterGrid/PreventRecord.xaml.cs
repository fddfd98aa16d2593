/*
 * Shows the visitor-interception records of one selected account as a paged grid, with an IP
 * search and a CSV export. Loading or choosing an account first checks its protection status on
 * the UI thread, and only an open status leads to a fetch; other statuses send the user to the
 * settings page. Page fetches run GetInterceptList on the thread pool, and callBack puts the rows
 * into the grid through the Dispatcher. GetInterceptList also sets TotalPage, AllRecordNum and
 * CurrentPage, whose setters update the pager through the Dispatcher so they can be set from
 * worker threads. The account list is kept from settings-change events and fed to the
 * account-selection dialog.
 */
using Pro.Common;
using MelriRio;
using Pro.Log;
using Pro.ProjectInterfaces;
using Pro.ProPreventMaliciousClick.Common;
using static Pro.ProPreventMaliciousClick.Common.GET.ReslutModel;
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
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace Pro.ProPreventMaliciousClick.CenterGrid
{
    public partial class PreventRecord : UserControlTemplate
    {         
        /// <summary>
        /// Set by the export button so that the next GetInterceptList call leaves the pager alone;
        /// GetInterceptList clears it again after any call that gets paging data.
        /// </summary>
        private bool _isExport = false;

        /// <summary>
        /// 当前页
        /// </summary>
        private int _currentPage = 1;
        /// <summary>
        /// The setter can run on a worker thread, so the labels and buttons are updated through the
        /// Dispatcher, reading CurrentPage and TotalPage at the time the delegate runs.
        /// </summary>
        public int CurrentPage
        {
            get { return _currentPage; }
            set
            {
                _currentPage = value;
                this.Dispatcher.BeginInvoke(new Action(
                  delegate
                  {
                      TextBlock_CurrentPage.Text = _currentPage.ToString();
                      // The previous-page button is off on page 1, and the next-page button is off
                      // when the page equals TotalPage; with 5 pages, page 5 disables only the
                      // next-page button.
                      Button_Last.IsEnabled = (CurrentPage == 1 ? false : true);
                      Button_Next.IsEnabled = (CurrentPage == TotalPage ? false : true);
                  }));
            }
        }
        /// <summary>
        /// 总页数
        /// </summary>
        private int _totalPage;

        /// <summary>
        /// Set from GetInterceptList before CurrentPage, so the next-page check in the CurrentPage
        /// setter compares against the new total.
        /// </summary>
        public int TotalPage
        {
            get { return _totalPage; }
            set
            {
                _totalPage = value;
                this.Dispatcher.BeginInvoke(new Action(
                  delegate
                  {
                      TextBlock_TotalPage.Text = _totalPage.ToString();
                  }));
            }
        }
        /// <summary>
        /// 全部记录数
        /// </summary>
        private int _allRecordNum;

        public int AllRecordNum
        {
            get { return _allRecordNum; }
            set
            {
                _allRecordNum = value;
                this.Dispatcher.BeginInvoke(new Action(
                  delegate
                  {
                      AllNum.Text = _allRecordNum.ToString();
                  }));
            }
        }

        /// <summary>
        /// Accounts of the one platform type this control accepts, built only from settings-change
        /// events; it stays null until the first event arrives.
        /// </summary>
        ObservableCollection<ISettingItem> AccountList;
        ISettingItem _currentAccount;
        
        /// <summary>
        /// The setter also shows the account name, or clears the label when set to null.
        /// </summary>
        private ISettingItem CurrentAccount
        {
            get { return _currentAccount; }
            set
            {
                _currentAccount = value;
                Label_AccountName.Content = CurrentAccount == null ? null : CurrentAccount.AccountName;
            }
        }

        /// <summary>
        /// Shared server object used by the status checks on the UI thread; GetInterceptList makes
        /// its own instance instead.
        /// </summary>
        private MyAgainstServer myAgainstServer;

        /// <summary>
        /// Page size for normal paged fetches.
        /// </summary>
        private int pagingSize = 100;
        /// <summary>
        /// Page size for search and export, so that one request for page 1 returns the whole date
        /// range.
        /// </summary>
        private int unpageingSize = 90000000;
        /// <summary>
        /// Number of days subtracted from today for the start of the fetch range; the date combo
        /// box sets it to 2 or 6.
        /// </summary>
        private int startDays = 3;
        // 全局黑名单原因
        private string strReason = "";
        /// <summary>
        /// 实时拦截数据抓取类
        /// </summary>
        private DelRecordData _delRecordData = null;
        /// <summary>
        /// A second delegate over the same method, so the export has its own task and result,
        /// separate from the paged fetch.
        /// </summary>
        private Func<string, int, int, int, List<MBlackList>> FuncGetExportData = null;
        /// <summary>
        /// 查询展示的数据视图
        /// </summary>
        private ListCollectionView searchView;

        /// <summary>
        /// Rows for the CSV file, filled by the continuation in the export click and read by
        /// ExportMethod.
        /// </summary>
        List<MBlackList> exportList = null;

        /// <summary>
        /// 导出文件位置
        /// </summary>
        private string _filePath;

        public PreventRecord()
        {
            InitializeComponent();
            // The first fetch waits for Loaded, since it needs the account that is stored in
            // ProjectMain.
            Loaded += PreventRecord_Loaded;

            SettingChanged_Event += MainControl_SettingChanged_Event;
            Button_Account.Click += Button_Account_Click;

            Button_Last.Click += Button_Last_Click;
            Button_Next.Click += Button_Next_Click;
            // The paged fetch goes through this delegate and the export through FuncGetExportData;
            // both point at GetInterceptList.
            _delRecordData = GetInterceptList;

            FuncGetExportData = GetInterceptList;

            Button_Export.Click += Button_Export_Click;

            TextBox_Search.KeyDown += TextBox_Search_KeyDown;
            TextBox_Search.LostFocus += TextBox_Search_LostFocus;

            Button_Search.Click += Button_Search_Click;
            Button_Search_Clear.Click += Button_Search_Clear_Click;
            ComboBox_ExportDates.SelectionChanged += ComboBox_ExportDates_SelectionChanged;
            TextBlock_CurrentPage.KeyDown += TextBlock_CurrentPage_KeyDown;

            myAgainstServer = new MyAgainstServer();
        }

      
        // 搜索当前页
        private void TextBlock_CurrentPage_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                string value = TextBlock_CurrentPage.Text;
                int result;
                // Any number is shown as the current page, but a fetch happens only when it lies
                // between 1 and TotalPage; with 5 pages, entering 8 shows 8 and loads nothing.
                if (int.TryParse(value, out result))
                {
                    CurrentPage = result;
                    if (CurrentPage > 0 && CurrentPage <= TotalPage)
                    {
                        asyncGetPreventList(CurrentAccount.AccountID, CurrentPage, startDays);
                    }
                }
            }
        }

        // 日期查询
        private void ComboBox_ExportDates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem cmb = ComboBox_ExportDates.SelectedItem as ComboBoxItem;
            // Tag "3" gives 2, so the range runs from two days before today up to tomorrow; any
            // other tag gives 6. The new range always restarts at page 1.
            startDays = cmb.Tag.ToString() == "3" ? 2 : 6;
            asyncGetPreventList(CurrentAccount.AccountID, 1, startDays);
        }

        // 清除该账户下的关键字搜索
        private void Button_Search_Clear_Click(object sender, RoutedEventArgs e)
        {
            TextBox_Search.Text = "";
            // Shows the account list until the refetch below clears the grid and callBack puts the
            // current page back.
            ListView_Record.ItemsSource = AccountList;
            if (searchView != null)
            {
                // The filter is reset to accept every row, so a later reuse of the view shows all
                // records.
                searchView.Filter = p =>
                {
                    return true;
                };
            }
            Button_Search_Clear.Visibility = Visibility.Hidden;

            asyncGetPreventList(CurrentAccount.AccountID, CurrentPage, startDays);
        }

        // 根据关键字查询
        private void Button_Search_Click(object sender, RoutedEventArgs e)
        {
            // 根据当前账户查询全部记录
            List<MBlackList> searchSource = new List<MBlackList>();
            // The thread is joined at once, so the UI thread waits until every record in the range
            // has been fetched.
            Thread thread = new Thread(() =>
            {

                // Page 1 with the large page size asks for all records of the range, so the search
                // covers more than the page on screen.
                searchSource = GetInterceptList(CurrentAccount.AccountID, 1, startDays, unpageingSize);
            });
            thread.IsBackground = true;
            thread.Start();
            thread.Join();

            // 在指定账户的记录中查询指定的记录
            searchView = (ListCollectionView)CollectionViewSource.GetDefaultView(searchSource);

            if (TextBox_Search.Text.Trim().Length > 0)
            {
                var search = TextBox_Search.Text.Trim();
                // Keeps rows whose IP contains the entered text as a substring; "192.168" matches
                // every address that holds it.
                searchView.Filter = p =>
                {
                    return ((MBlackList)p).ip.Contains(search);
                };
                Button_Search_Clear.Visibility = Visibility.Visible;

                ListView_Record.ItemsSource = searchView;

                // The pager is hidden because the filtered view is not paged; callBack shows it
                // again on the next page fetch.
                BottomPanel.Visibility = Visibility.Hidden;
                Border_ChartView_Running.Visibility = Visibility.Hidden;
            }
            else
            {
                // With empty text only the filter is removed; the grid keeps whatever source it
                // had.
                if (searchView.Filter != null)
                {
                    searchView.Filter = null;
                }
            }
        }

        private void TextBox_Search_LostFocus(object sender, RoutedEventArgs e)
        {
            // Keeps the clear button shown while text is left in the box after leaving it.
            if (!string.IsNullOrEmpty(TextBox_Search.Text))
            {
                Button_Search_Clear.Visibility = Visibility.Visible;
            }
        }

        private void TextBox_Search_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter in the search box acts the same as the search button.
                Button_Search_Click(sender, new RoutedEventArgs());
            }
        }

        private void ExportMethod()
        {
            try
            {
                // An empty or missing list writes nothing, so no file is created.
                if (exportList == null || exportList.Count <= 0) return;

                // 数据流输出到文件  
                using (StreamWriter sw = new StreamWriter(_filePath, false, Encoding.UTF8))
                {
                    // 表头  
                    string headstr = "日期,用户ID,IP,地域,访客行为,处理措施";
                    sw.Write(headstr);
                    sw.Write("\r\n");

                    foreach(var item in exportList)
                    {
                        sw.Write(item.date + ",");
                        sw.Write(item.uuid + ",");
                        sw.Write(item.ip + ",");
                        // The region is quoted so that a comma inside it does not split the CSV
                        // column.
                        sw.Write("\"" + item.region + "\",");
                        // The behaviour and action columns both come from isMalice: a malicious
                        // visit reads as blacklisted, any other visit as normal with no action.
                        sw.Write(item.isMalice?"恶意访问,":"正常访问,");
                        sw.Write(item.isMalice?"已加入黑名单,":"无,");
                        sw.Write("\r\n");
                    }
                }
            }
            catch (Exception exc)
            {
                // Write failures are logged and not shown to the user.
                MyLog.MyAgainstServer.Print.Error("访客日志数据导出出错", exc);
            }
        }

        private void Button_Export_Click(object sender, RoutedEventArgs e)
        {
            // Makes the export's own fetch skip the pager update in GetInterceptList.
            _isExport = true;
            exportList = new List<MBlackList>();
            // Tag "3" gives 2 days back and tag "7" gives 6, the same mapping as the date combo
            // box; any other tag keeps 6.
            int days = 6;
            ComboBoxItem viewitem = ComboBox_ExportDates.SelectedItem as ComboBoxItem;
            if (viewitem.Tag.ToString() == "3")
            {
                days = 2;
            }
            if (viewitem.Tag.ToString() == "7")
            {
                days = 6;
            }
            // The fetch starts before the save dialog opens, so it runs while the user picks a
            // file; the continuation swaps in the full list when it finishes.
            Task.Run(() => FuncGetExportData(CurrentAccount.AccountID, 1, days, unpageingSize)).ContinueWith((ar) =>
            {
                if (ar != null)
                {
                    exportList = ar.Result;
                }
            });
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            // The default name is the account name, a fixed label and a yyMMddHHmmss timestamp, so
            // repeated exports get different names.
            saveFileDialog.FileName = CurrentAccount.AccountName + "_防恶意访客日志_" + DateTime.Now.ToString("yyMMddHHmmss");
            saveFileDialog.DefaultExt = ".csv";
            saveFileDialog.Filter = "csv|*.csv";
            // ShowDialog returns a nullable bool; true means a file was chosen, and only then is
            // the file written.
            if ((bool)saveFileDialog.ShowDialog())
            {
                _filePath = saveFileDialog.FileName;
                // ExportMethod uses whatever exportList holds when it runs; if the fetch has not
                // yet stored its result, the list is the empty one set above and nothing is
                // written.
                Thread thread = new Thread(ExportMethod);
                thread.IsBackground = true;
                thread.Start();
            }
        }

        /// <summary>
        /// 点击下一页按钮
        /// </summary>
        private void Button_Next_Click(object sender, RoutedEventArgs e)
        {
            // Compares the fields directly; at the last page the click does nothing.
            if (_currentPage < _totalPage)
            {
                CurrentPage += 1;
                asyncGetPreventList(CurrentAccount.AccountID, CurrentPage, startDays);
            }

        }
    

        /// <summary>
        /// 点击上一页按钮
        /// </summary>
        private void Button_Last_Click(object sender, RoutedEventArgs e)
        {
            // On page 1 the click does nothing, so the page never drops below 1.
            if (CurrentPage > 1)
            {
                CurrentPage -= 1;
                asyncGetPreventList(CurrentAccount.AccountID, CurrentPage, startDays);
            }

        }

        private void PreventRecord_Loaded(object sender, RoutedEventArgs e)
        {
            // Takes the account chosen elsewhere in the program, so returning to this control
            // keeps the selection.
            CurrentAccount = ProjectMain.currentSelectedAccount == null ? null : ProjectMain.currentSelectedAccount;
            if (CurrentAccount == null)
            {
                // With no account, the user is told to pick one and the selection dialog opens
                // after OK; nothing is fetched in this call.
                if (MessageDialog.Show("请选择账户！", "提示信息", MessageBoxButton.OK) == MessageBoxResult.OK)
                {
                    ShowAccountControl();
                }
                return;
            }
            // The status check runs on the UI thread and blocks it until the server answers.
            var preventStatus = CheckPreventStatus(CurrentAccount.AccountID);
            if (preventStatus == PreventStatus.Open)
            {
                asyncGetPreventList(CurrentAccount.AccountID, 1, startDays);
            }
            else
            {
                // Clears any rows of an earlier account before sending the user to settings.
                ListView_Record.ItemsSource = null;

                GotoSetControl(preventStatus);
            }
        }

        #region 账户选择
        private void Button_Account_Click(object sender, RoutedEventArgs e)
        {
            ShowAccountControl();
        }

        /// <summary>
        /// Opens the modal account picker over the main window with the current account
        /// preselected; nothing happens if the dialog is cancelled.
        /// </summary>
        private void ShowAccountControl()
        {
            SelectAccount selectAccount = new SelectAccount();
            selectAccount.ItemsSource = AccountList;
            selectAccount.Owner = System.Windows.Application.Current.MainWindow;
            selectAccount.SelectedAccount = CurrentAccount != null ? CurrentAccount : null;
            selectAccount.ShowDialog();
            if (selectAccount.ReturnResult)
            {
                // Reloads only when the chosen account differs by ID, so picking the same account
                // again keeps the current page.
                if (CurrentAccount == null || CurrentAccount.AccountID != selectAccount.SelectedAccount.AccountID)
                {
                    // Stores the choice in ProjectMain as well, which is where Loaded reads it.
                    ProjectMain.currentSelectedAccount=CurrentAccount = selectAccount.SelectedAccount;
                    Label_AccountName.Content = CurrentAccount.AccountName;
                    var preventStatus = CheckPreventStatus(CurrentAccount.AccountID);
                    if (preventStatus == PreventStatus.Open)
                    {
                        asyncGetPreventList(CurrentAccount.AccountID, 1, startDays);
                    }
                    else
                    {
                        ListView_Record.ItemsSource = null;

                        GotoSetControl(preventStatus);
                    }
                }
            }
        }

        /// <summary>
        /// Closed and paused accounts each show their own message and open the settings page after
        /// OK; any other status returns without a prompt.
        /// </summary>
        private void GotoSetControl(PreventStatus status)
        {

            switch (status)
            {
                case PreventStatus.Close:
                    if (MessageDialog.Show("该账户未开启防恶意点击服务，前往设置界面开启！", "提示信息", MessageBoxButton.OK) == MessageBoxResult.OK)
                    {
                        ProjectMain.gotocontrol("防护设置");
                    }
                    break;
                case PreventStatus.Pause:
                    if (MessageDialog.Show("该账户已暂停防恶意点击服务，前往设置界面开启！", "提示信息", MessageBoxButton.OK) == MessageBoxResult.OK)
                    {
                        ProjectMain.gotocontrol("防护设置");
                    }
                    break;
                default: return;
            }
        }
        /// <summary>
        /// Applies the account changes of one settings event to AccountList in order: adds, then
        /// removals, then updates.
        /// </summary>
        private void MainControl_SettingChanged_Event(ISettings iSettings)
        {
            if (AccountList == null)
            {
                AccountList = new ObservableCollection<ISettingItem>();
            }
            if (iSettings.AddItem != null)
            {
                foreach (var accountItem in iSettings.AddItem)
                {
                    // An existing entry with the same ID is removed before the platform check, so
                    // an added item of another platform still removes the old entry.
                    if (AccountList.Any(i => i.AccountID == accountItem.AccountID))
                    {
                        AccountList.Remove(AccountList.FirstOrDefault(i => i.AccountID == accountItem.AccountID));
                    }

                    if (accountItem.Platform == PlatformType.BaiduPC)
                    {
                        AccountList.Add(accountItem);
                    }
                }
            }

            if (iSettings.RemoveItem != null)
            {
                foreach (var accountItem in iSettings.RemoveItem)
                {

                    // Removal only happens for items of the accepted platform, and an ID not in
                    // the list removes nothing.
                    if (accountItem.Platform == PlatformType.BaiduPC)
                    {
                        AccountList.Remove(AccountList.FirstOrDefault(i => i.AccountID == accountItem.AccountID));
                    }
                }
            }

            if (iSettings.UpdateItems != null)
            {
                foreach (var updateItem in iSettings.UpdateItems)
                {
                    if (updateItem.Platform == PlatformType.BaiduPC)
                    {
                        //更新数据对象
                        ISettingItem OldAccount = AccountList.Where(i => i.AccountID == updateItem.AccountID).First();
                        AccountList.Remove(OldAccount);
                        AccountList.Add(updateItem);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 展示拦截数据
        /// </summary>
        /// <param name="accid"></param>
        /// <param name="currentpage"></param>
        /// <param name="startDays"></param>
        private void asyncGetPreventList(string accid, int currentpage, int startDays)
        {
            // Task.Run runs GetInterceptList on a thread-pool thread, and callBack
            // also runs there. The grid is cleared right away so that stale rows are not shown
            // while loading.
            Task.Run(() => _delRecordData(accid, currentpage, startDays, pagingSize)).ContinueWith(callBack);
            ListView_Record.ItemsSource = null;
            strReason = "超过您设定的拦截条件";
        }

        /// <summary>
        /// ContinueWith passes the finished task, which implements IAsyncResult, so the cast gets
        /// the fetched rows back.
        /// </summary>
        private void callBack(IAsyncResult result)
        {
            if (result != null)
            {
                var lists = ((Task<List<MBlackList>>)result).Result;
                // The rows are set on the UI thread, and the pager that a search hid is shown
                // again.
                this.Dispatcher.BeginInvoke(new Action(delegate
                {
                    ListView_Record.ItemsSource = lists;
                    BottomPanel.Visibility = Visibility.Visible;
                }));
            }
        }

        /// <summary>
        /// 拉取防护记录数据
        /// </summary>
        /// <param name="accountid"></param>
        /// <param name="currentpage"></param>
        /// <param name="startDate"></param>
        /// <param name="pagesize"></param>
        /// <returns></returns>
        private List<MBlackList> GetInterceptList(string accountid, int currentpage, int startDate, int pagesize)
        {
            try
            {
                // The page fetch, the export and the search run this on threads of their own beside
                // the UI thread's status checks, so each call takes its own server object.
                MyAgainstServer myAgainstServer = new MyAgainstServer();
                MGetInterceptListParams taskParams = new MGetInterceptListParams(Convert.ToInt64(accountid));
                // The range runs from startDate days before today to tomorrow; with startDate 2 on
                // the 10th of a month it runs from the 8th to the 11th, so the whole of today is
                // included.
                taskParams.startDate = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddDays(-startDate).Date);
                taskParams.endDate = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddDays(1).Date);
                taskParams.pageSize = pagesize;
                taskParams.currentPage = currentpage;
                taskParams.network = "BAIDU";
                List<MBlackList> resultList = new List<MBlackList>();
                // A failed call, a missing result or missing paging data each give an empty list
                // instead of an exception.
                if (myAgainstServer.GetVisitorInfoList(taskParams) != TaskResult.Succeed)
                {
                    return new List<MBlackList>();
                }
                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return new List<MBlackList>();
                }
                // 获取分页信息
                if (myAgainstServer.Result.paging == null)
                {
                    return new List<MBlackList>();
                }
                else
                {
                    // Only fetches outside an export set the pager, and these setters send their
                    // UI updates through the Dispatcher.
                    if (!_isExport)
                    {
                        PagingModel pagingModel = myAgainstServer.Result.paging;
                        TotalPage = pagingModel.totalPages;
                        AllRecordNum = pagingModel.totalRecords;
                        CurrentPage = currentpage;
                    }
                }
                // Reset after every call that got this far, so the pager is skipped for one call
                // only.
                _isExport = false;
                // The server result is turned back into a JSON string and read as a list of
                // records.
                resultList = MyJson.Deserialize<List<MBlackList>>(myAgainstServer.Result.result.ToString());

                for (int i = 0; i < resultList.Count; i++)
                {
                    // Records without an IP are dropped; i is decremented so the record that moved
                    // into this slot is checked too.
                    if (string.IsNullOrEmpty(resultList[i].ip))
                    {
                        resultList.RemoveAt(i);
                        i--;
                        continue;
                    }
                    // The date arrives as a number string, which MyTools turns into a DateTime,
                    // and is then rewritten as yyyy-MM-dd HH:mm:ss text.
                    resultList[i].date = string.Format("{0:yyyy-MM-dd HH:mm:ss}", MyTools.GetJavaCalendarTimeInMillisToDateTime(Convert.ToInt64(resultList[i].date)));
                }
                return resultList;
            }
            catch (Exception e)
            {
                // Any error, including a bad account ID or date, is logged and gives an empty
                // list.
                MyLog.MyAgainstServer.Print.Error("防护日志，获取最近一个月数据失败", e);
                return new List<MBlackList>();
            }
        }

        /// <summary>
        /// 检查开启状态
        /// </summary>
        /// <param name="accountid"></param>
        private PreventStatus CheckPreventStatus(string accountid)
        {

            try
            {
                MCheckFxMaliceStatusParams taskParams = new MCheckFxMaliceStatusParams(Convert.ToInt64(accountid));

                if (myAgainstServer.checkFxMaliceStatus(taskParams) != TaskResult.Succeed)
                {
                    return PreventStatus.Close;
                }
                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return PreventStatus.Close;
                }

                // The result is compared as text, so only the exact string "True" counts as open.
                if (myAgainstServer.Result.result.ToString() == "True")
                {
                    return PreventStatus.Open;
                }

                return CheckIsOld(accountid);
            }
            catch (Exception e)
            {
                MyLog.MyAgainstServer.Print.Error("检测账户是否开始防恶意点击失败", e);
                return PreventStatus.Close;
            }
        }

        /// <summary>
        /// 检查是否开启过防护
        /// </summary>
        /// <param name="accountid"></param>
        private PreventStatus CheckIsOld(string accountid)
        {
            try
            {
                MCheckFxMaliceStatusParams taskParams = new MCheckFxMaliceStatusParams(Convert.ToInt64(accountid));

                if (myAgainstServer.CheckIsOld(taskParams) != TaskResult.Succeed)
                {
                    return PreventStatus.Close;
                }
                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return PreventStatus.Close;
                }

                if (myAgainstServer.Result.result.ToString() == "True")
                {
                    return PreventStatus.Pause;
                }

                return PreventStatus.Close;
            }
            catch (Exception e)
            {
                MyLog.MyAgainstServer.Print.Error("检测账户是否开启过失败", e);
                return PreventStatus.Close;
            }
        }

        /// <summary>
        /// Selects all text on mouse-down; marking the event handled stops the TextBox's own mouse
        /// handling, which would move the caret and undo the selection.
        /// </summary>
        private void GridTextBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null)
            {
                return;
            }

            tb.Focus();
            tb.SelectAll();
            e.Handled = true;
        }
    }
  
}
