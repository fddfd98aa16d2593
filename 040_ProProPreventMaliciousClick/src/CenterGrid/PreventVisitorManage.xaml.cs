/*
 * Shows one page of recent visitor records for the selected account, lets each row's IP be added
 * to or removed from the blacklist, and exports visitors to a CSV file. On load or after an
 * account change, the account's protection status is checked first. Only an open status then
 * triggers a visitor fetch; otherwise the list is cleared and the user is prompted toward the
 * settings page. Requests run either on the UI thread through the shared myAgainstServer, or on
 * pool threads through the Func fields, which create their own server objects. Their continuations
 * hand results back through the Dispatcher. The account list is kept current by the
 * settings-changed event and passed to the account selection dialog.
 */
using Microsoft.Windows.Controls;
using Microsoft.Win32;
using Pro.Common;
using Pro.Common.Extensions;
using MelriRio;
using MelriRio.Component;
using Pro.Log;
using Pro.Model.General;
using Pro.ProjectInterfaces;
using Pro.ProjectInterfaces.Model;
using Pro.ProPreventMaliciousClick.Common;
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
using System.Windows.Documents;
using System.Windows.Input;

namespace Pro.ProPreventMaliciousClick.CenterGrid
{
    /// <summary>
    /// PreventVisitorManage.xaml 的交互逻辑
    /// </summary>
    public partial class PreventVisitorManage : UserControlTemplate
    {
        private bool _isLoad = true; // 页面是否加载完成

        /// <summary>
        /// Each Func field is run through Task.Run, so its target runs on a thread-pool thread
        /// and must not touch UI elements without the Dispatcher.
        /// </summary>
        private Func<long, int, Dictionary<string, MGetVisitorResult>> FuncVisit;   //获取访客数据的函数
        private Func<string, string, string, bool> FuncAddBlackList;    // 添加IP到黑名单的方法
        private Func<string, string, bool> FuncDeleteIPFromBList;      //删除黑名单中的IP
        /// <summary>
        /// Written only by the CurrentAccount setter: true when the label held a different name
        /// before the assignment.
        /// </summary>
        private bool isAccountChanged;//前后账户是否发生变化

        /// <summary>
        /// Accounts offered by the selection dialog, created on the first settings-changed event.
        /// It holds only the one platform type this page accepts, with one entry per AccountID.
        /// </summary>
        ObservableCollection<ISettingItem> AccountList;     // 账户列表

        private ISettingItem _currentAccount;   // 当前选择账户
        /// <summary>
        /// The setter compares against the label before overwriting it, so the label must still
        /// hold the previous account name when this runs. Assigning null (the chosen account was
        /// removed) counts as a change when the label holds a name.
        /// </summary>
        private ISettingItem CurrentAccount     // 当前选择账户
        {
            get { return _currentAccount; }
            set
            {
                _currentAccount = value;
                if (Label_AccountName.Content != null)
                {
                    if (Label_AccountName.Content == CurrentAccount?.AccountName)
                    {
                        isAccountChanged = false;
                    }
                    else if (Label_AccountName.Content != CurrentAccount?.AccountName)
                    {
                        isAccountChanged = true;
                    }
                }
                Label_AccountName.Content = CurrentAccount?.AccountName;
            }
        }



        /// <summary>
        /// Filled by getUserIpBlacklist with the non-empty entries of its last reply, and cleared
        /// at the start of each call.
        /// </summary>
        List<string> OnlineIps = new List<string>();    // 检索返回的IP列表
        /// <summary>
        /// IPs taken from the whitelist reply on load; IsWhiteIp checks them before any blacklist
        /// request is sent.
        /// </summary>
        List<string> whiteips = new List<string>(); // 白名单IP


        /// <summary>
        /// Shared server object for requests made on the UI thread (status checks, blacklist fetch)
        /// and on the load-time whitelist thread. Each caller reads Result immediately after its
        /// own request.
        /// </summary>
        MyAgainstServer myAgainstServer;    // 统一请求类

        #region 数据属性
        private int _allRecordNum = 0;  // 记录条数
        private int _currentPage = 1;   // 当前页码
        private int _totalPage = 0; // 总页数



        /// <summary>
        /// 记录条数
        /// </summary>
        public int AllRecordNum
        {
            // The field changes at once, while the text update is queued to the UI thread, so
            // callBack can assign it from a worker thread.
            set
            {
                _allRecordNum = value;
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    AllNum.Text = _allRecordNum.ToString();
                }), null);

            }
            get { return _allRecordNum; }
        }

        /// <summary>
        /// 总页数
        /// </summary>
        public int TotalPage
        {
            set
            {
                _totalPage = value;
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    TextBlock_TotalPage.Text = _totalPage.ToString();
                }), null);

            }
            get { return _totalPage; }
        }

        /// <summary>
        /// 当前页码
        /// </summary>
        public int CurrentPage
        {
            set
            {
                _currentPage = value;
                // The lambda reads CurrentPage and TotalPage when it runs, not when it is queued.
                // Example: with TotalPage 3, moving to page 3 disables Button_Next, and moving to
                // page 1 disables Button_Last.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    TextBlock_CurrentPage.Text = _currentPage.ToString();
                    Button_Last.IsEnabled = CurrentPage == 1 ? false : true;
                    Button_Next.IsEnabled = CurrentPage == TotalPage ? false : true;
                }), null);

            }
            get { return _currentPage; }
        }



        #endregion
        /// <summary>
        /// Points at the same GetVisitor as FuncVisit, but a separate delegate gives the export
        /// its own task.
        /// </summary>
        private Func<long, int, Dictionary<string, MGetVisitorResult>> FuncGetExportData;
        /// <summary>
        /// Rows for the CSV file, replaced on every export click and filled by the continuation of
        /// the export fetch.
        /// </summary>
        private ObservableCollection<VisitorViewModel> ExportData;

        /// <summary>
        /// Set from the save dialog on the UI thread, then read by ExportMethod on its background
        /// thread.
        /// </summary>
        private string _filePath;

        /// <summary>
        /// Wires the control's events and points the Func fields at this class's request methods;
        /// both the list fetch and the export fetch go to GetVisitor.
        /// </summary>
        public PreventVisitorManage()
        {
            InitializeComponent();
            myAgainstServer = new MyAgainstServer();
            this.Loaded += PreventRecord_Loaded;
            this.SettingChanged_Event += MainControl_SettingChanged_Event;
            this.Button_Account.Click += Button_Account_Click; ;
            this.Button_Last.Click += Button_Last_Click; ;
            this.Button_Next.Click += Button_Next_Click; ;
            this.Button_Export.Click += Button_Export_Click;
            FuncGetExportData = GetVisitor;
            FuncVisit = GetVisitor;
            FuncAddBlackList = AddIpBlackList;
            FuncDeleteIPFromBList = DeleteIPFromBList;
        }
        /// <summary>
        /// 这是导出方法
        /// </summary>
        private void ExportMethod()
        {
            try
            {
                // A missing or empty export set ends here, before the file is opened, so no file
                // is created.
                if (ExportData == null || ExportData.Count <= 0)
                {
                    return;
                }

                // Overwrites any existing file, and Encoding.UTF8 makes the writer emit a byte
                // order mark at the start.
                using (StreamWriter sw = new StreamWriter(this._filePath, false, Encoding.UTF8))
                {
                    //根据dataGrid控件列顺序写入对应标题
                    string value = "日期,用户ID,IP,地域,历史访问次数,属性,操作";
                    sw.Write(value);
                    sw.Write("\r\n");

                    foreach (var item in ExportData)
                    {
                        // date holds a number string, which is converted to a long, turned into a
                        // DateTime by the MyTools helper and written as yyyy-MM-dd HH:mm:ss. Every
                        // field here is followed by a comma, the last one too, so data rows end
                        // with a trailing comma while the header row does not.
                        string aa = string.Format("{0:yyyy-MM-dd HH:mm:ss}", MyTools.GetJavaCalendarTimeInMillisToDateTime(Convert.ToInt64(item.date))) + ",";
                        sw.Write(aa);
                        aa = item.uuid;
                        sw.Write(aa + ",");
                        aa = item.ip;
                        sw.Write(aa + ",");
                        // region is wrapped in double quotes so that commas inside it stay in one
                        // column.
                        aa = "\"" + item.region + "\"";
                        sw.Write(aa + ",");
                        aa = item.count + ",";
                        sw.Write(aa);
                        // isMalice drives two columns: the visit status and the blacklist action.
                        aa = item.isMalice == true ? "恶意访问," : "正常访问,";
                        sw.Write(aa);
                        aa = item.isMalice == true ? "已加入黑名单," : "无,";
                        sw.Write(aa);
                        sw.Write("\r\n");
                    }
                }

            }
            catch (Exception ex1)
            {
                MyLog.MyAgainstServer.Print.Error("访客日志数据导出出错", ex1);
            }
        }


        #region 事件方法

        private void Button_Export_Click(object sender, RoutedEventArgs e)
        {
            // A fresh collection on each click; the continuation below fills it on a pool thread
            // with rows that carry no command.
            this.ExportData = new ObservableCollection<VisitorViewModel>();
            // Requests page 1 for the current account. CurrentAccount must be set, because
            // AccountID is read here on the UI thread.
            Task.Run(() => FuncGetExportData(CurrentAccount.AccountID.ToInt64(), 1)).ContinueWith((ar) =>
            {
                if (ar != null)
                {
                    var dic = ar.Result;
                    foreach (var item in dic)
                    {
                        this.ExportData.Add(new VisitorViewModel(item.Value));
                    }
                }
            });
            SaveFileDialog sfd = new SaveFileDialog();
            // Default file name is the account name, a fixed label and a 12-digit yyMMddHHmmss
            // timestamp.
            sfd.FileName = CurrentAccount.AccountName + "_防恶意访客_" + DateTime.Now.ToString("yyMMddHHmmss");
            sfd.DefaultExt = ".csv";
            sfd.Filter = "csv|*.csv";
            bool? result = sfd.ShowDialog();
            if (result == true)
            {
                this._filePath = sfd.FileName;
                // IsBackground means this writer thread does not keep the process alive at exit.
                var threadExport = new Thread(ExportMethod)
                {
                    IsBackground = true
                };
                threadExport.Start();
            }

        }

        private void Button_Next_Click(object sender, RoutedEventArgs e)
        {
            // Compares the fields directly: nothing happens on the last page, or while _totalPage
            // is still 0.
            if (_currentPage < _totalPage)
            {
                // The setter updates the page label and buttons before the fetch for the new page
                // starts.
                CurrentPage++;
                asyncGetVisitors(CurrentAccount.AccountID, CurrentPage);
            }
        }

        private void Button_Last_Click(object sender, RoutedEventArgs e)
        {
            // Page 1 is the floor; at page 1 the setter disables Button_Last.
            if (CurrentPage > 1)
            {
                CurrentPage--;
                asyncGetVisitors(CurrentAccount.AccountID, CurrentPage);
            }
        }

        /// <summary>
        /// 账户按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Account_Click(object sender, RoutedEventArgs e)
        {
            ShowAccountControl();
        }

        /// <summary>
        /// 页面加载完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreventRecord_Loaded(object sender, RoutedEventArgs e)
        {
            _isLoad = true;
            // Takes the globally selected account each time the control loads; the setter also
            // updates the label and isAccountChanged.
            this.CurrentAccount = ProjectMain.currentSelectedAccount == null ? null : ProjectMain.currentSelectedAccount;
            if (CurrentAccount == null)
            {
                // With no account, the user is asked to pick one, and the status check and fetches
                // are skipped for this load.
                if (MessageDialog.Show("请选择账户！", "提示信息", MessageBoxButton.OK) == MessageBoxResult.OK)
                {
                    ShowAccountControl();
                }
                return;
            }

            // Open loads the visitors; Pause and Close clear the list and show the matching
            // prompt.
            PreventStatus status = CheckPreventStatus(CurrentAccount.AccountID);
            if (status == Enum.PreventStatus.Open)
            {
                // 获取数据
                asyncGetVisitors(CurrentAccount.AccountID);
            }
            else
            {
                ListView_Visitor.ItemsSource = null;
                GotoSetControl(status);
            }
            // The whitelist is read on a separate thread, and Join makes Loaded wait for it, so
            // whiteips is filled before the handler returns.
            Thread getWhiteIpThread = new Thread(() =>
            {
                GetIPWhiteList(CurrentAccount.AccountID);
            });
            getWhiteIpThread.IsBackground = true;
            getWhiteIpThread.Start();
            getWhiteIpThread.Join();
        }

        /// <summary>
        /// asy获取访客
        /// </summary>
        /// <param name="accid">账号id</param>
        /// <param name="currentpage">当前页，默认值1</param>
        void asyncGetVisitors(string accid, int currentpage = 1)
        {
            // Shows the busy overlay; callBack hides it once the rows are bound.
            Border_ChartView_Running.Visibility = Visibility.Visible;
            Task.Run(() => FuncVisit(accid.ToInt64(), currentpage)).ContinueWith(callBack);
            // Runs right after the task starts, so the old page disappears while the new one
            // loads.
            ListView_Visitor.ItemsSource = null;
        }

        /// <summary>
        /// Continuation of the FuncVisit task. ContinueWith passes in the finished task, so the
        /// IAsyncResult is cast back to its Task type, and reading Result does not block.
        /// </summary>
        void callBack(IAsyncResult result)
        {
            if (result != null)
            {
                Dictionary<string, MGetVisitorResult> listrsult = ((Task<Dictionary<string, MGetVisitorResult>>)result).Result;
                if (listrsult == null)
                {
                    MyLog.MyAgainstServer.Print.Error("访客管理，获取数据为空");
                    return;
                }
                else
                {
                    // Rows are built on the pool thread; only the binding is sent to the UI
                    // thread. Each row's command routes its button to changeStatus_excute.
                    ObservableCollection<VisitorViewModel> VisitSource = new ObservableCollection<VisitorViewModel>();
                    foreach (var item in listrsult)
                    {
                        VisitSource.Add(new VisitorViewModel(item.Value) { command_Operation = new ExcuteCommand(this.changeStatus_excute) });
                    }

                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        ListView_Visitor.ItemsSource = VisitSource;
                        // Counts the rows of this page, at most the page size GetVisitor asks for,
                        // not a server-side total.
                        this.AllRecordNum = VisitSource.Count;
                        Border_ChartView_Running.Visibility = Visibility.Collapsed;
                    }), null);

                }
            }
        }

        /// <summary>
        /// 切换访客状态
        /// </summary>
        /// <param name="param"></param>
        void changeStatus_excute(object param)
        {

            // selecteditem keeps the clicked row for AddBlackListCallBack, which marks whichever
            // row is stored there when it runs. The local item holds the same row for the request
            // lambdas.
            VisitorViewModel item = selecteditem = param as VisitorViewModel;

            // A malicious row is unmarked at once and its IP deletion request starts. A normal row
            // stays unmarked until the add request reports success.
            if (selecteditem.isMalice == true)
            {
                selecteditem.isMalice = false;
                Task.Run(() => FuncDeleteIPFromBList(CurrentAccount.AccountID, item.ip)).ContinueWith(DeleteIPFromBListCallBack);
                return;
            }

            Task.Run(() => FuncAddBlackList(CurrentAccount.AccountID, item.ip, item.uuid)).ContinueWith(AddBlackListCallBack);
        }

        #endregion

        /// <summary>
        /// 用户文本框获得鼠标焦点时全选:如果不用Style写也可以用Binding
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridTextBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBox selectionFilter = sender as TextBox;
            // Only TextBox senders are handled; any other sender keeps its normal mouse behaviour.
            if (selectionFilter == null) return;

            selectionFilter.Focus();
            selectionFilter.SelectAll();
            // Marking the event handled stops the default mouse-down from placing the caret and
            // undoing the selection just made.
            e.Handled = true;
        }

        /// <summary>
        /// 获取访客，异步方法
        /// </summary>
        /// <param name="accountid"></param>
        /// <param name="currentpage"></param>
        /// <returns></returns>
        private Dictionary<string, MGetVisitorResult> GetVisitor(long accountid, int currentpage)
        {
            try
            {
                currentpage = 1;
                // Runs on a pool thread beside the whitelist thread and the UI thread's calls, so it
                // takes its own server object: Result holds only the latest call's answer.
                MyAgainstServer myAgainstServer = new MyAgainstServer();
                MGetVisitorParams data = new MGetVisitorParams(accountid);
                data.network = NetWork.BAIDU.ToString();
                // 固定的日期
                data.startDate = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddDays(-2).Date);
                data.endDate = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddDays(1).Date);
                data.currentPage = currentpage;
                // At most 100 visitors come back per request.
                data.pageSize = 100;
                if (TaskResult.Succeed != myAgainstServer.GetVisitor(data))
                {

                    // Each failure path returns an empty dictionary rather than null.
                    return new Dictionary<string, MGetVisitorResult>();
                }

                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {

                    return new Dictionary<string, MGetVisitorResult>();
                }
                var page = myAgainstServer.Result.paging;
                // result is JSON text keyed by string, and each value becomes one
                // MGetVisitorResult row.
                return MyJson.Deserialize<Dictionary<string, MGetVisitorResult>>(myAgainstServer.Result.result.ToString());


            }
            catch (Exception ex1)
            {
                MyLog.MyAgainstServer.Print.Error("访客管理，获取数据失败", ex1);

                return new Dictionary<string, MGetVisitorResult>();
            }

        }

        /// <summary>
        /// 添加ip到黑名单, 异步方法
        /// </summary>
        /// <param name="ips"></param>
        private bool AddIpBlackList(string accountid, string ips, string vid)
        {
            try
            {
                // whiteips is filled on load; an IP found there gets a dialog and no request is
                // sent.
                if (IsWhiteIp(ips))
                {
                    MessageDialog.Show("该IP在白名单里，不能添加到黑名单！", "提示信息", MessageBoxButton.OK);
                    return false;
                }
                // Runs on a pool thread from a row's click, beside other requests: own server object.
                MyAgainstServer myAgainstServer = new MyAgainstServer();
                MAddIpUserBlacklistParams dataparam = new MAddIpUserBlacklistParams(Convert.ToInt64(accountid));
                dataparam.ips = ips;
                dataparam.vid = vid;
                if (TaskResult.Succeed != myAgainstServer.AddIpUserBlacklist(dataparam))
                {
                    return false;
                }

                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return false;
                }

                // Only the exact text True in the reply's result counts as success; anything else
                // returns false.
                if (myAgainstServer.Result.result.ToString() == "True")
                {

                    return true;
                }
                else
                {
                    return false;
                }


            }
            catch (Exception ex1)
            {
                MyLog.MyAgainstServer.Print.Error("添加黑名单失败", ex1);

                return false;
            }
        }

        /// <summary>
        /// 删除黑名单中的IP，异步方法
        /// </summary>
        /// <param name="ips"></param>
        private bool DeleteIPFromBList(string accountid, string ips)
        {

            try
            {

                // Runs on a pool thread from a row's click, beside other requests: own server object.
                MyAgainstServer myAgainstServer = new MyAgainstServer();
                MDeleteIPFromBListParams delparam = new MDeleteIPFromBListParams(Convert.ToInt64(accountid));
                delparam.ips = ips;
                delparam.network = NetWork.BAIDU.ToString();
                if (TaskResult.Succeed != myAgainstServer.DeleteIPFromBList(delparam))
                {
                    return false;
                }

                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return false;
                }

                if (myAgainstServer.Result.result.ToString() == "True")
                {
                    //删除成功
                    return true;
                }
                else
                {
                    //删除失败
                    return false;
                }
            }
            catch (Exception ex1)
            {
                MyLog.MyAgainstServer.Print.Error("删除黑名单里的IP失败", ex1);

                return false;
            }

        }

        private void AddBlackListCallBack(IAsyncResult result)
        {
            if (result != null)
            {
                // Result of the completed add task; false leaves the row unmarked.
                var flag = ((Task<bool>)result).Result;
                if (flag == true)
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Marks the row on the UI thread, and the bound view refreshes through the
                        // row's change notification.
                        this.selecteditem.isMalice = true;
                    }), null);
                }

            }
        }
        private void DeleteIPFromBListCallBack(IAsyncResult result)
        {
        }


        #region Method<<对vm的IP进行一些查询设置操作

        /// <summary>
        /// 查询账户是否开启过防恶意点击
        /// </summary>
        /// <param name="accountid"></param>
        /// <returns></returns>
        private PreventStatus CheckPreventStatus(string accountid)
        {
            // Uses the shared server object on the caller's thread; any failed request, missing
            // result or exception counts as Close.
            try
            {

                MCheckFxMaliceStatusParams data = new MCheckFxMaliceStatusParams(Convert.ToInt64(accountid));

                if (myAgainstServer.checkFxMaliceStatus(data) != TaskResult.Succeed)
                {
                    return PreventStatus.Close;
                }

                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return PreventStatus.Close;
                }

                if (myAgainstServer.Result.result.ToString() == "True")
                {
                    return PreventStatus.Open;
                }
                else
                {
                    // When the service is not on, CheckIsOld decides between Pause and Close.
                    return CheckIsOld(accountid);
                }


            }
            catch (Exception ex1)
            {
                MyLog.MyAgainstServer.Print.Error("检测账户是否开始防恶意点击失败", ex1);

                return PreventStatus.Close;
            }
        }


        /// <summary>
        /// 查询账户是否开启过防恶意点击
        /// </summary>
        /// <param name="accountid"></param>
        /// <returns></returns>
        private PreventStatus CheckIsOld(string accountid)
        {
            try
            {

                MCheckFxMaliceStatusParams data = new MCheckFxMaliceStatusParams(Convert.ToInt64(accountid));

                if (myAgainstServer.CheckIsOld(data) != TaskResult.Succeed)
                {
                    return PreventStatus.Close;
                }

                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return PreventStatus.Close;
                }

                // True here means Pause, so the whole chain yields Open, Pause or Close.
                if (myAgainstServer.Result.result.ToString() == "True")
                {
                    return PreventStatus.Pause;
                }
                else
                {
                    return PreventStatus.Close;
                }
            }
            catch (Exception ex1)
            {
                MyLog.MyAgainstServer.Print.Error("检测账户是否开启过失败", ex1);

                return PreventStatus.Close;
            }
        }


        /// <summary>
        /// 获取自定义黑名单
        /// </summary>
        /// <param name="accountid"></param>
        public string getUserIpBlacklist(string accountid)
        {
            // Refills OnlineIps and builds a comma-joined string of the non-empty entries.
            // Example: a reply of a,,b gives OnlineIps [a, b] and returns a,b, with a trailing
            // comma. On an exception, the string built so far is returned.
            string ips = "";
            OnlineIps.Clear();
            try
            {

                MGetUserIpBlacklistParams data = new MGetUserIpBlacklistParams(Convert.ToInt64(accountid));

                if (TaskResult.Succeed != myAgainstServer.GetUserBlackList(data))
                {
                    return "";
                }

                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return "";
                }
                string[] str = myAgainstServer.Result.result.ToString().Split(',');
                if (str == null)
                {
                    return "";
                }

                foreach (var item in str)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        OnlineIps.Add(item);
                        ips += item + ",";
                    }
                }


                return ips;
            }
            catch (Exception ex1)
            {
                MyLog.MyAgainstServer.Print.Error("获取自定义黑名单失败", ex1);

                return ips;
            }
        }

        /// <summary>
        /// 获取ip白名单
        /// </summary>
        private void GetIPWhiteList(string accountid)
        {
            // Cleared first so that entries from an earlier account do not remain.
            whiteips.Clear();

            MGetIpWhiteListParams data = new MGetIpWhiteListParams(accountid.ToInt64());

            data.network = NetWork.BAIDU.ToString();

            //请求服务器
            if (TaskResult.Succeed != myAgainstServer.GetIpWhiteList(data))
            {
                return;
            }

            if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
            {
                return;
            }

            // The reply is a JSON object; only its keys are kept as IPs, and its values are
            // ignored.
            Dictionary<string, string> datas = MyJson.Deserialize<Dictionary<string, string>>(myAgainstServer.Result.result.ToString()); ;


            //增加IP白名单
            foreach (var item in datas)
            {
                whiteips.Add(item.Key);
            }

        }

        private bool IsWhiteIp(string ip)
        {
            // Exact string match; Find returns null when no entry equals ip.
            string addIp = whiteips.Find(x => x == ip);
            if (addIp != null)
            {


                return true;
            }

            return false;
        }
        #endregion



        #region Method<<账户操作

        /// <summary>
        /// The row most recently passed to changeStatus_excute; AddBlackListCallBack reads it on
        /// the UI thread.
        /// </summary>
        private VisitorViewModel selecteditem;
        /// <summary>
        /// 账户设置
        /// </summary>
        private void ShowAccountControl()
        {
            // A modal dialog over the main window that lists AccountList and preselects the
            // current account.
            SelectAccount selectAccountControl = new SelectAccount();
            selectAccountControl.ItemsSource = AccountList;
            selectAccountControl.Owner = Application.Current.MainWindow;
            selectAccountControl.SelectedAccount = CurrentAccount != null ? CurrentAccount : null;
            selectAccountControl.ShowDialog();
            if (selectAccountControl.ReturnResult)
            {
                // 不是同一个账户则进行更新和查询，否则就展示数据不查询
                if (CurrentAccount == null || (CurrentAccount.AccountID != selectAccountControl.SelectedAccount.AccountID))
                {
                    // Updates the global selection and this page's account together, then repeats
                    // the load-time status check for the new account.
                    ProjectMain.currentSelectedAccount = CurrentAccount = selectAccountControl.SelectedAccount;
                    PreventStatus status = CheckPreventStatus(CurrentAccount.AccountID);
                    if (status == Enum.PreventStatus.Open)
                    {
                        asyncGetVisitors(CurrentAccount.AccountID);
                    }
                    else
                    {
                        GotoSetControl(status);
                    }
                }
            }
        }


        void GotoSetControl(PreventStatus status)
        {
            // Open falls to default and does nothing. Close and Pause differ only in the prompt
            // text; confirming either opens the settings page by its title.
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
                default:
                    break;
            }
        }

        #endregion

        /// <summary>
        /// 账户发送改变
        /// </summary>
        /// <param name="iSettings"></param>
        private void MainControl_SettingChanged_Event(ISettings iSettings)
        {
            // Created on first use.
            if (AccountList == null)
            {
                AccountList = new ObservableCollection<ISettingItem>();
            }

            // 添加
            if (iSettings.AddItem != null)
            {
                foreach (ISettingItem item in iSettings.AddItem)
                {
                    // An entry with the same AccountID is removed before adding, so a re-sent
                    // account replaces the old one instead of appearing twice. An item of another
                    // platform is removed here but not added back.
                    if (AccountList.Any(i => i.AccountID == item.AccountID))
                    {
                        AccountList.Remove(AccountList.FirstOrDefault(i => i.AccountID == item.AccountID));
                    }
                    if (item.Platform == PlatformType.BaiduPPC)
                    {
                        AccountList.Add(item);
                    }
                }
            }

            // 移除
            if (iSettings.RemoveItem != null)
            {
                foreach (var item in iSettings.RemoveItem)
                {
                    // When the account is absent, FirstOrDefault yields null, and removing null
                    // leaves the list unchanged.
                    if (item.Platform == PlatformType.BaiduPPC)
                    {
                        AccountList.Remove(AccountList.FirstOrDefault(i => i.AccountID == item.AccountID));
                    }
                }
            }

            // 更新
            if (iSettings.UpdateItems != null)
            {
                foreach (ISettingItem it in iSettings.UpdateItems)
                {
                    if (it.Platform == PlatformType.BaiduPPC)
                    {

                        // Expects the account to be listed already, since First throws
                        // InvalidOperationException otherwise. The updated item is re-added at the
                        // end, so its position moves.
                        var temp = AccountList.Where(i => i.AccountID == it.AccountID).First();
                        AccountList.Remove(temp);
                        AccountList.Add(it);
                    }
                }
            }
        }
    }
}
