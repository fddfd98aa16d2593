/*
 * Backs the account manager control. It holds the observable account list, the per-platform add
 * commands and the two grid lengths that switch between the list pane and the description pane. An
 * add command runs a platform logon, registers the account through ServiceManage.AccountAdd, and
 * then hands a one-item add set to the owning AccountManager through SettingChanging, along with a
 * routed event. AccountManager_SettingChanged_Event applies add, remove and update sets to
 * AccountList and queues background loading of balance and keyword figures. A delete confirms with
 * the user, deletes on the service and plays a fade-and-collapse storyboard. When the storyboard
 * completes, the row, the local databases and the bidding rows are removed, and the removal is
 * reported back through SettingChanging.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Pro.DeskTopVip.WServices;
using Pro.Log;
using Pro.Model;
using System.Collections.ObjectModel;
using Pro.ProjectInterfaces.Model;
using Pro.ProjectInterfaces;
using Pro.Model.General;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Windows.Controls;
using System.Threading;

using API = Pro.API;
using Baidu = Pro.API.Baidu;
using QH360 = Pro.API.QH360;
using Sogou = Pro.API.Sogou;

using Pro.DalSqlite.Common;
using Pro.Bll.Bidding;

namespace Pro.DeskTopVip.AccountControl.Model
{
    /// <summary>
    /// Every property setter raises OnPropertyChanged with its own name, even when the value is
    /// unchanged. Owner comes from the base class, and every handler here checks that its runtime
    /// type is exactly AccountManager before acting.
    /// </summary>
    public class MAccountManager : OwnerNotifyModel
    {

        #region 字段/属性/事件

        /// <summary>
        /// Created in the constructor and then changed in place with Insert, Add and Remove. Those
        /// changes rely on the collection's own notifications. Only replacing the whole collection
        /// through AccountList raises a property change.
        /// </summary>
        private ObservableCollection<MAccountItem> _AccountList;
        private string _SearchFilter;
        private ICommand _SearchCommand;
        /// <summary>
        /// Built once in the constructor, each wrapping one platform's login-and-add handler. All
        /// three handlers ignore the command parameter.
        /// </summary>
        private ICommand _BaiduAddCommand;
        private ICommand _QH360AddCommand;
        private ICommand _SogouAddCommand;

        /// <summary>
        /// These two are always set together in AccountManager_SettingChanged_Event. One is 1* and
        /// the other 0*, so only one pane takes the space at a time.
        /// </summary>
        private GridLength _ListGridLength;
        private GridLength _DescGridLength;

        /// <summary>
        /// True from just before the delete storyboard begins until the end of
        /// storyboard_Completed. While it is set, AccountItemDelete_Event returns at once, so only
        /// one deletion animates at a time.
        /// </summary>
        private bool onGoing = false;
        /// <summary>
        /// Built on the first delete and reused afterwards. Its Completed handler is attached only
        /// when it is built, so reusing it does not stack handlers.
        /// </summary>
        private Storyboard storyboard = null;
        /// <summary>
        /// The row whose service-side delete succeeded and whose animation is running.
        /// storyboard_Completed reads it to find the list entry and build the removal setting, then
        /// resets it to null.
        /// </summary>
        private MAccountItem deleteItem = null;

        public ObservableCollection<MAccountItem> AccountList
        {
            get { return _AccountList; }
            set
            {
                _AccountList = value;
                base.OnPropertyChanged("AccountList");
            }
        }

        public string SearchFilter
        {
            get { return _SearchFilter; }
            set
            {
                _SearchFilter = value;
                base.OnPropertyChanged("SearchFilter");
            }
        }

        public ICommand SearchCommand
        {
            get { return _SearchCommand; }
            set
            {
                _SearchCommand = value;
                base.OnPropertyChanged("SearchCommand");
            }
        }

        public ICommand BaiduAddCommand
        {
            get { return _BaiduAddCommand; }
            set
            {
                _BaiduAddCommand = value;
                base.OnPropertyChanged("BaiduAddCommand");
            }
        }

        public ICommand QH360AddCommand
        {
            get { return _QH360AddCommand; }
            set
            {
                _QH360AddCommand = value;
                base.OnPropertyChanged("QH360AddCommand");
            }
        }



        public ICommand SogouAddCommand
        {
            get { return _SogouAddCommand; }
            set
            {
                _SogouAddCommand = value;
                base.OnPropertyChanged("SogouAddCommand");
            }
        }

        public GridLength ListGridLength
        {
            get { return _ListGridLength; }
            set
            {
                _ListGridLength = value;
                base.OnPropertyChanged("ListGridLength");
            }
        }

        public GridLength DescGridLength
        {
            get { return _DescGridLength; }
            set
            {
                _DescGridLength = value;
                base.OnPropertyChanged("DescGridLength");
            }
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// The list must exist before any settings arrive, because
        /// AccountManager_SettingChanged_Event inserts into it. The add commands are assigned
        /// through their setters, so they raise change notifications during construction.
        /// </summary>
        public MAccountManager()
        {
            _AccountList = new ObservableCollection<MAccountItem>();
            BaiduAddCommand = new ExcuteCommand(BaiduLoginAddExcute);
            QH360AddCommand = new ExcuteCommand(QH360LoginAddExcute);
            SogouAddCommand = new ExcuteCommand(SogouLoginAddExcute);
        }

        #endregion


        #region 百度账户添加/登陆命令

        /// <summary>
        /// Flow: log on, stop on an error message (logged and shown) or on a null account (silent
        /// cancel), register with the service, and on success send the setting to the owner and
        /// raise a routed event. The ISettingItem is built before AccountAdd because account is
        /// passed by ref and can be replaced by that call. After success, the returned uuid and
        /// state are copied into it.
        /// </summary>
        private void BaiduLoginAddExcute(object param)
        {
            if (Owner != null && Owner.GetType() == typeof(AccountManager))
            {
                AccountManager ownerControl = Owner as AccountManager;

                Account account = null;

                // The empty name and password are passed through as they are. BaiduLogon takes the
                // name and password it actually uses from the logon model, not from these
                // arguments.
                string reMessage = BaiduLogon(string.Empty, string.Empty, true, ref account);
                if (!string.IsNullOrEmpty(reMessage))
                {
                    MyLog.DeskTop.Print.Error("账户管理命令操作异常:" + reMessage);
                    MyMessageDialog.Show(@"账户登陆/添加失败，请重试。
错误信息:" + reMessage);
                    return;
                }
                else if (account == null)
                {
                    // An empty message with a null account comes from the Error-state branch of
                    // BaiduLogon. It ends the command without a dialog.
                    return;
                }

                // Snapshot of the logon result taken before AccountAdd. CustomerId and AccountUuid
                // are filled in only after the service returns the uuid.
                ISettingItem settingitem = new ISettingItem()
                {
                    AccountID = account.accountId,
                    AccountName = account.accountName,
                    AccessToken = account.token,
                    Platform = (RoutedProtocol.PlatformType)account.platform,
                    State = (StateType)account.state,
                    AccountPassword = account.password
                };

                // account goes in by ref, so afterwards it holds whatever the service wrote back,
                // including the accountUuid and state read in the Success branch.
                MyResultHeader result = ServiceManage.AccountAdd(ref account);

                //登陆/添加 操作埋点
                if (result != null && account != null)
                {
                    // The analytics payload is the result code's enum name, an underscore and the
                    // account name, for example Success_ followed by the name.
                    Analytics.AnalyticsManager.RecordEvnet(Analytics.EnumEvnet.账户管理新增百度用户, result.Code.ToString() + "_" + account.accountName);
                }

                // Only Success continues. Every other code is logged with its message and code and
                // shown to the user, and nothing is added to the list or settings.
                switch (result.Code)
                {
                    case MyResultHeader.ErrorCode.Success:
                        {
                            ISettings ISettings = new ISettings();
                            ISettings.AddItem = new List<ISettingItem>();

                            // The service-assigned uuid serves as both customer id and uuid.
                            // CreateAccountItem later names the row Customer_ plus this value, and
                            // deletion passes it to AccountDelete.
                            settingitem.CustomerId = settingitem.AccountUuid = account.accountUuid;
                            settingitem.State = (StateType)account.state;

                            ISettings.AddItem.Add(settingitem);
                            // A one-item AddItem list. When such a set reaches
                            // AccountManager_SettingChanged_Event, the item is inserted at index 0
                            // rather than appended, so the new account shows first.
                            ownerControl.SettingChanging(ISettings);

                            // The routed event carries the same settingitem as its Value, tagged
                            // with the Baidu add operation.
                            ownerControl.Routed_Event(new RoutedProtocol.Routed()
                            {
                                Navigation = RoutedProtocol.NavigationType.账户管理,
                                Operation = RoutedProtocol.OperationType.账户管理_用户按钮_添加账户百度,
                                Value = settingitem
                            });
                        }

                        break;
                    default:
                        MyLog.DeskTop.Print.Error("账户添加/登陆失败。" + result.Message + "(" + result.Code + ")");
                        MyMessageDialog.Show("账户登陆/添加失败，请重试。", result);
                        break;
                }
            }
        }

        /// <summary>
        /// 百度账户登陆
        /// </summary>
        /// <param name="accountname">账户名</param>
        /// <param name="password">账户密码，密码为空时以缓存方式登陆</param>
        /// <returns>错误信息，登陆成功或取消时为空</returns>
        private string BaiduLogon(string accountname, string password, bool ischange, ref Account account)
        {
            // The arguments go to MyServicePath.Logon with three further flags fixed at true,
            // false and false. Error state returns an empty message and leaves account as the
            // caller passed it. NotCache or No returns the root-account message. Any other state
            // goes on to check the account through the API.
            var logonModel = Pro.PromotePlatformBaidu.MyServicePath.Logon(accountname, password, ischange, true, false);
            if (logonModel.State == Pro.PromotePlatformBaidu.LogonModel.EState.Error)
            {
                return string.Empty;
            }
            else if (logonModel.State == Pro.PromotePlatformBaidu.LogonModel.EState.NotCache ||
                     logonModel.State == Pro.PromotePlatformBaidu.LogonModel.EState.No)
            {
                return @"账户名或账户密码错误,请使用根账户登录。";
            }

            /*当前的登陆方式全部是根账户登陆*/
            Baidu.BaiduAuthHeader authHeader = new Baidu.BaiduAuthHeader();
            // The header uses the logon model's name and password rather than the method's
            // parameters. This lets the add command pass empty strings.
            authHeader.Username = logonModel.AccountName;
            authHeader.Password = logonModel.AccountPassword;
            // The token is the fixed string -18, both here and in the resulting Account.
            // LoadingDataBaidu falls back to the same value when a stored token is empty.
            authHeader.Token = "-18";
            authHeader.Target = string.Empty;
            authHeader.AccessToken = string.Empty;

            Baidu.ServiceAccount service = new Baidu.ServiceAccount(authHeader);

            var accountinfo = new Baidu.AccountService.AccountInfoType();
            // GetAccountInfo gets null as its first argument and fills accountinfo by ref. A
            // non-null Failures array ends the logon.
            var reHeader = service.GetAccountInfo(null, ref accountinfo);

            if (reHeader.Failures != null)
            {
                // Only the first failure's text is returned, and the add handler shows it in its
                // dialog.
                return reHeader.Failures[0].ToString();
            }

            //本次登陆成功，缓存账户
            long userID = accountinfo.userid;
            // The numeric userid returned by the API, as a string, is cached together with this
            // method's own accountname and password arguments.
            Pro.PromotePlatformBaidu.BaiduLogon.SetAccount(userID.ToString(), accountname, password);

            // account is assigned only here, so every early return above leaves the caller's
            // variable untouched. accountUuid and state are not set by this method; AccountAdd
            // supplies them later.
            account = new Account();
            account.accountId = accountinfo.userid.ToString();
            account.accountName = authHeader.Username;
            account.password = logonModel.AccountPassword;
            account.platform = (int)RoutedProtocol.PlatformType.Baidu;
            account.token = "-18";

            return string.Empty;
        }

        #endregion

        #region 360账户添加登陆命令

        /// <summary>
        /// Same flow as the Baidu add, plus one guard: an account whose id is empty or the string 0
        /// is rejected before AccountAdd. Here the error dialog does not include reMessage; the
        /// message goes only to the log.
        /// </summary>
        private void QH360LoginAddExcute(object param)
        {
            if (Owner != null && Owner.GetType() == typeof(AccountManager))
            {
                AccountManager ownerControl = Owner as AccountManager;
                Account account = null;

                string reMessage = QH360Logon(string.Empty, string.Empty, true, ref account);
                if (!string.IsNullOrEmpty(reMessage))
                {
                    MyLog.DeskTop.Print.Error("账户管理命令操作异常:" + reMessage);
                    MyMessageDialog.Show(@"账户登陆/添加失败，请重试。");

                    return;
                }
                else if (account == null)
                {
                    return;
                }
                else if (string.IsNullOrEmpty(account.accountId) || account.accountId == "0")
                {
                    MyLog.DeskTop.Print.Error("账户管理命令操作异常:" + reMessage);
                    MyMessageDialog.Show(@"账户登陆/添加失败，账户ID为0，请重试。");
                    return;
                }

                ISettingItem settingitem = new ISettingItem()
                {
                    AccountID = account.accountId,
                    AccountName = account.accountName,
                    AccessToken = account.token,
                    Platform = (RoutedProtocol.PlatformType)account.platform,
                    State = (StateType)account.state,
                    AccountPassword = account.password
                };

                // account is passed by ref, so accountUuid is read from whatever the service wrote
                // back.
                MyResultHeader result = ServiceManage.AccountAdd(ref account);
                //注册添加 操作埋点
                if (result != null && account != null)
                {
                    // Payload is the result code name, an underscore and the account name, as in
                    // the Baidu path.
                    Analytics.AnalyticsManager.RecordEvnet(Analytics.EnumEvnet.账户管理新增360用户, result.Code.ToString() + "_" + account.accountName);
                }

                switch (result.Code)
                {
                    case MyResultHeader.ErrorCode.Success:

                        // Unlike the Baidu and Sogou paths, State on settingitem keeps the value
                        // read before AccountAdd.
                        settingitem.CustomerId = settingitem.AccountUuid = account.accountUuid;

                        // The initializer holds only this item, so the owner receives a one-item
                        // add set and the row goes to the top of the list.
                        ISettings ISettings = new ISettings()
                        {
                            AddItem = new List<ISettingItem>() { settingitem }
                        };

                        ownerControl.SettingChanging(ISettings);

                        ownerControl.Routed_Event(new RoutedProtocol.Routed()
                        {
                            Navigation = RoutedProtocol.NavigationType.账户管理,
                            Operation = RoutedProtocol.OperationType.账户管理_用户按钮_添加账户360,
                            Value = settingitem
                        });
                        break;
                    default:
                        MyLog.DeskTop.Print.Error("账户添加/登陆失败。" + result.Message + "(" + result.Code + ")");
                        MyMessageDialog.Show("账户登陆/添加失败，请重试。", result);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns an empty string on success or on an Error-state cancel, and a user-facing
        /// message otherwise. account is reset to null first, so every path except success leaves
        /// the caller with null. That is why the callers' null checks cover the Error state.
        /// </summary>
        private string QH360Logon(string accountname, string password, bool ischange, ref Account account)
        {
            account = null;
            var logonModel = Pro.PromotePlatformQH360.QH360Logon.Logon(accountname, password, ischange);
            if (logonModel.State == Pro.PromotePlatformQH360.LogonModel.EState.Error)
            {
                return string.Empty;
            }
            else if (logonModel.State == Pro.PromotePlatformQH360.LogonModel.EState.NotCache ||
                     logonModel.State == Pro.PromotePlatformQH360.LogonModel.EState.No)
            {
                return @"账户名或账户密码错误,请使用根账户登录。";
            }

            // The auth header is looked up by the logon model's AccountName, not by the
            // accountname argument.
            QH360.QH360AuthHeader authheader = Pro.PromotePlatformQH360.QH360Logon.GetAuthHeaderByName(logonModel.AccountName);
            QH360.APIAccount apiaccount = new QH360.APIAccount(authheader);

            var accountinfo = new QH360.Model.MAccountInfo();
            QH360.Model.Result header = apiaccount.getInfo(ref accountinfo);
            // Failures count only when the array is non-null and non-empty. Any failure gives a
            // generic retry message, and the failure details are dropped.
            if (header.Failures != null && header.Failures.Length > 0)
            {
                return @"登录异常，请重试。";
            }
            else if (accountinfo == null || accountinfo.uid == 0)
            {
                // A null info object or a uid of 0 gets its own message, and account stays null.
                return @"登录的根账户为XX-推广通根账户，无法获取账户信息。";
            }

            account = new Account();
            account.accountId = accountinfo.uid.ToString();
            account.accountName = accountinfo.userName;
            account.password = logonModel.AccountPassword;
            account.platform = (int)RoutedProtocol.PlatformType.QH360;
            // Unlike Baidu's fixed token, the 360 account keeps the access token from the
            // looked-up header, and it becomes settingitem.AccessToken.
            account.token = authheader.accessToken;

            return string.Empty;
        }

        #endregion

        #region 搜狗账户添加登陆命令

        /// <summary>
        /// Mirrors the Baidu add path, but the logon is delegated to AccountLogon.SogouLogon. A
        /// non-empty return is shown with the error text, and an empty return with a null account
        /// is a silent cancel. On success, the uuid and refreshed state are copied into the setting
        /// before it is sent to the owner.
        /// </summary>
        private void SogouLoginAddExcute(object param)
        {
            if (Owner != null && Owner.GetType() == typeof(AccountManager))
            {
                AccountManager ownerControl = Owner as AccountManager;
                Account account = null;

                // This handler treats the return exactly like BaiduLogon's: a non-empty string is
                // an error message to display.
                string reMessage = AccountLogon.SogouLogon(string.Empty, string.Empty, true, ref account);
                if (!string.IsNullOrEmpty(reMessage))
                {
                    MyLog.DeskTop.Print.Error("账户管理命令操作异常:" + reMessage);
                    MyMessageDialog.Show(@"账户登陆/添加失败，请重试。
错误信息:" + reMessage);
                    return;
                }
                else if (account == null)
                {
                    return;
                }

                ISettingItem settingitem = new ISettingItem()
                {
                    AccountID = account.accountId,
                    AccountName = account.accountName,
                    AccessToken = account.token,
                    Platform = (RoutedProtocol.PlatformType)account.platform,
                    State = (StateType)account.state,
                    AccountPassword = account.password
                };

                // account is passed by ref and is read again afterwards for the uuid and state.
                MyResultHeader result = ServiceManage.AccountAdd(ref account);
                //登录/注册添加 操作埋点
                if (result != null && account != null)
                {
                    // Payload is the result code name, an underscore and the account name.
                    Analytics.AnalyticsManager.RecordEvnet(Analytics.EnumEvnet.账户管理新增搜狗用户, result.Code.ToString() + "_" + account.accountName);
                }

                switch (result.Code)
                {
                    case MyResultHeader.ErrorCode.Success:
                        {
                            ISettings ISettings = new ISettings();
                            ISettings.AddItem = new List<ISettingItem>();

                            settingitem.CustomerId = settingitem.AccountUuid = account.accountUuid;
                            settingitem.State = (StateType)account.state;

                            ISettings.AddItem.Add(settingitem);
                            ownerControl.SettingChanging(ISettings);

                            ownerControl.Routed_Event(new RoutedProtocol.Routed()
                            {
                                Navigation = RoutedProtocol.NavigationType.账户管理,
                                Operation = RoutedProtocol.OperationType.账户管理_用户按钮_添加账户搜狗,
                                Value = settingitem
                            });
                        }

                        break;
                    default:
                        MyLog.DeskTop.Print.Error("账户添加/登陆失败。" + result.Message + "(" + result.Code + ")");
                        MyMessageDialog.Show("账户登陆/添加失败，请重试。", result);
                        break;
                }
            }
        }

        #endregion

        #region 方法/事件

        /// <summary>
        /// 账户设置改变时发送此事件,添加,更新,删除账户按照传参个数进行不同的操作
        /// </summary>
        /// <param name="iSettings"></param>
        public void AccountManager_SettingChanged_Event(ISettings iSettings)
        {
            // Applied in this order: adds, then removes, then updates, then the pane layout. Each
            // list may be null and is then skipped. A null iSettings throws at this first access.
            if (iSettings.AddItem != null)
            {
                //加载单个账户的数据
                bool flag = iSettings.AddItem.Count == 1;
                foreach (var item in iSettings.AddItem)
                {
                    // flag is true only for a one-item add, which inserts at index 0. Larger
                    // batches append in their given order. For example, three items give Add, Add,
                    // Add, while one item gives Insert(0).
                    var uitem = CreateAccountItem(item);
                    if (flag)
                    {
                        AccountList.Insert(0, uitem);
                    }
                    else
                    {
                        AccountList.Add(uitem);
                    }

                    // Only QH360 and SMP accounts are cached in their platform logon store here.
                    // Sogou and any other platform fall to default and cache nothing.
                    switch (item.Platform)
                    {
                        case RoutedProtocol.PlatformType.QH360:
                            Pro.PromotePlatformQH360.QH360Logon.SetAccount(item);
                            break;
                        case RoutedProtocol.PlatformType.SMP:
                            Pro.PromotePlatformBaidu.BaiduLogon.SetAccount(item);
                            break;
                        default:
                            break;
                    }

                    // Detail loading runs on a thread-pool thread, so network calls do not block
                    // this method. The row is already in the list and shows its *** placeholders
                    // until the loader replaces them.
                    System.Threading.ThreadPool.QueueUserWorkItem(o =>
                    {
                        UpdateMAccountItemData(uitem, item);
                    });
                }
            }

            if (iSettings.RemoveItem != null)
            {
                foreach (var item in iSettings.RemoveItem)
                {
                    // Matching is by AccountID only. A setting with no matching row is skipped, so
                    // removing an account that is already gone does nothing.
                    var userItem = FindAccountItem(item);
                    if (userItem != null)
                    {
                        AccountList.Remove(userItem);
                    }
                }
            }

            if (iSettings.UpdateItems != null)
            {
                foreach (var item in iSettings.UpdateItems)
                {
                    // An update changes only the password, token, platform and item state of the
                    // first row with the same AccountID. No reload is started.
                    UpdateAccountItem(item);
                }
            }

            #region 切换布局

            // Reads ownerControl.Settings.Count after this batch has been applied. Zero shows only
            // the description pane (list 0*, description 1*), and any other count shows only the
            // list.
            if (Owner != null && Owner.GetType() == typeof(AccountManager))
            {
                AccountManager ownerControl = Owner as AccountManager;
                if (ownerControl.Settings.Count == 0)
                {
                    ListGridLength = new GridLength(0, GridUnitType.Star);
                    DescGridLength = new GridLength(1, GridUnitType.Star);
                }
                else
                {
                    ListGridLength = new GridLength(1, GridUnitType.Star);
                    DescGridLength = new GridLength(0, GridUnitType.Star);
                }
            }
            #endregion
        }

        /// <summary>
        /// 根据ISettingItem创建一个新的账户
        /// </summary>
        /// <param name="settingitem"></param>
        /// <returns></returns>
        private MAccountItem CreateAccountItem(Pro.ProjectInterfaces.ISettingItem settingitem)
        {
            // Copies identity and credentials from the setting and resets ItemState to Default.
            // Every figure the background loader fills later starts as ***.
            MAccountItem uitem = new MAccountItem();
            uitem.AccountId = settingitem.AccountID;
            uitem.AccountPassword = settingitem.AccountPassword;
            uitem.AccountToken = settingitem.AccessToken;
            uitem.CustomerId = settingitem.CustomerId;
            uitem.State = settingitem.State;
            uitem.ItemState = MAccountItemState.Default;
            uitem.PlatType = settingitem.Platform;
            uitem.AccountName = settingitem.AccountName;

            // Name is Customer_ followed by CustomerId. A null CustomerId gives just Customer_,
            // because string concatenation treats null as empty.
            uitem.Name = "Customer_" + settingitem.CustomerId;
            uitem.Balance = "***";
            uitem.OverplusDays = "***";
            uitem.KeyWords = "***";
            uitem.AverageCost = "***";
            uitem.BindingWords = "***";

            // Both row events are wired to this manager, so delete and rebind requests raised by a
            // row come back to AccountItemDelete_Event and uitem_AccountReBinding_Event.
            uitem.AccountDelete_Event += new MAccountRoutedEvent(AccountItemDelete_Event);
            uitem.AccountReBinding_Event += new MAccountRoutedEvent(uitem_AccountReBinding_Event);

            return uitem;
        }

        /// <summary>
        /// 根据ISettingItem查询对应的MAccountItem
        /// </summary>
        /// <param name="settingitem"></param>
        /// <returns></returns>
        private MAccountItem FindAccountItem(ISettingItem settingitem)
        {
            // Linear scan that returns the first row whose AccountId equals the setting's
            // AccountID by string equality, or null. With duplicate ids, the earliest row wins.
            MAccountItem item = null;
            foreach (var one in AccountList)
            {
                if (one.AccountId == settingitem.AccountID)
                {
                    item = one;
                    break;
                }
            }
            return item;
        }

        /// <summary>
        /// 根据settingitem 更新一个账户
        /// </summary>
        /// <param name="settingitem"></param>
        private void UpdateAccountItem(ISettingItem settingitem)
        {
            // Same first-match lookup as FindAccountItem, written inline. With no match, the
            // update is silently dropped.
            MAccountItem uitem = null;
            foreach (var one in AccountList)
            {
                if (one.AccountId == settingitem.AccountID)
                {
                    uitem = one;
                    break;
                }
            }

            if (uitem != null)
            {
                uitem.AccountPassword = settingitem.AccountPassword;
                uitem.AccountToken = settingitem.AccessToken;
                // Resetting to Default clears any ReBinding or ReLogon mark left by an earlier
                // load.
                uitem.ItemState = MAccountItemState.Default;
                uitem.PlatType = settingitem.Platform;
            }
        }

        /// <summary>
        /// 账户重新绑定事件
        /// </summary>
        /// <param name="model"></param>
        private void uitem_AccountReBinding_Event(MAccountItem model)
        {
            // Logs the row's account on again on its own platform, using the stored AccountName,
            // an empty password and ischange false. The row's existing CustomerId is kept as the
            // uuid, and a one-item UpdateItems set goes to the owner. A failure message is logged,
            // shown as a generic dialog, and returns before AccountUpdate. A null account returns
            // silently.
            if (Owner != null && Owner.GetType() == typeof(AccountManager))
            {
                AccountManager ownerControl = Owner as AccountManager;

                if (model == null)
                {
                    return;
                }

                Account account = null;
                ISettingItem settingitem = null;

                switch (model.PlatType)
                {
                    case RoutedProtocol.PlatformType.SMP:
                        #region

                        string smpmessage = BaiduLogon(model.AccountName, string.Empty, false, ref account);

                        if (!string.IsNullOrEmpty(smpmessage))
                        {
                            MyLog.DeskTop.Print.Error("快照修复失败:" + smpmessage);
                            MyMessageDialog.Show("快照修复失败");

                            return;
                        }
                        else if (account == null)
                        {
                            return;
                        }

                        // The uuid is not fetched again. The row's CustomerId is written into
                        // account so the service update and the setting refer to the existing
                        // record.
                        account.accountUuid = model.CustomerId;

                        settingitem = new ISettingItem()
                        {
                            AccountID = account.accountId,
                            AccountName = account.accountName,
                            AccessToken = account.token,
                            Platform = (RoutedProtocol.PlatformType)account.platform,
                            State = (StateType)account.state,
                            AccountPassword = account.password
                        };

                        // UpdateAccountItem matches rows by AccountID, so the id returned by the
                        // logon must equal the row's id for the local update to land.
                        settingitem.CustomerId = settingitem.AccountUuid = account.accountUuid;

                        ownerControl.SettingChanging(new ISettings()
                        {
                            UpdateItems = new List<ISettingItem>() { settingitem }
                        });

                        #endregion
                        break;
                    case RoutedProtocol.PlatformType.QH360:
                        #region

                        string qh360message = QH360Logon(model.AccountName, string.Empty, false, ref account);
                        if (!string.IsNullOrEmpty(qh360message))
                        {
                            MyLog.DeskTop.Print.Error("快照修复失败:" + qh360message);
                            MyMessageDialog.Show("快照修复失败");

                            return;
                        }
                        else if (account == null)
                        {
                            return;
                        }

                        account.accountUuid = model.CustomerId;

                        settingitem = new ISettingItem()
                        {
                            AccountID = account.accountId,
                            AccountName = account.accountName,
                            AccessToken = account.token,
                            Platform = (RoutedProtocol.PlatformType)account.platform,
                            State = (StateType)account.state,
                            AccountPassword = account.password
                        };

                        settingitem.CustomerId = settingitem.AccountUuid = account.accountUuid;

                        ISettings ISettings = new ISettings()
                        {
                            UpdateItems = new List<ISettingItem>() { settingitem }
                        };

                        ownerControl.SettingChanging(ISettings);
                        #endregion
                        break;
                    case RoutedProtocol.PlatformType.Sogou:
                        #region

                        string sougoMessage = AccountLogon.SogouLogon(model.AccountName, string.Empty, false, ref account);
                        if (!string.IsNullOrEmpty(sougoMessage))
                        {
                            MyLog.DeskTop.Print.Error("快照修复失败:" + sougoMessage);
                            MyMessageDialog.Show("快照修复失败");

                            return;
                        }
                        else if (account == null)
                        {
                            return;
                        }

                        account.accountUuid = model.CustomerId;

                        settingitem = new ISettingItem()
                        {
                            AccountID = account.accountId,
                            AccountName = account.accountName,
                            AccessToken = account.token,
                            Platform = (RoutedProtocol.PlatformType)account.platform,
                            State = (StateType)account.state,
                            AccountPassword = account.password
                        };

                        settingitem.CustomerId = settingitem.AccountUuid = account.accountUuid;

                        ISettings iSettings = new ISettings()
                        {
                            UpdateItems = new List<ISettingItem>() { settingitem }
                        };

                        ownerControl.SettingChanging(iSettings);
                        #endregion
                        break;
                }

                // Runs after whichever platform branch completed and sends the refreshed account,
                // with its kept uuid, to the service.
                ServiceManage.AccountUpdate(account);
            }
        }

        /// <summary>
        /// 账户删除事件
        /// </summary>
        /// <param name="model"></param>
        public void AccountItemDelete_Event(MAccountItem model)
        {
            // While an earlier delete animation is running, further delete requests are dropped
            // without a prompt.
            if (onGoing)
            {
                return;
            }

            if (Owner != null && Owner.GetType() == typeof(AccountManager))
            {
                AccountManager ownerControl = Owner as AccountManager;

                if (model == null)
                {
                    return;
                }

                // A Yes/No confirmation. Any answer other than Yes cancels before anything is
                // deleted.
                var dialogResult = MelriRio.MessageDialog.Show("确定要删除账户[" + model.AccountName + "]\n删除后所有有尝试/调价数据将不可恢复", "账户删除", MessageBoxButton.YesNo);
                if (dialogResult != MessageBoxResult.Yes)
                {
                    return;
                }

                ISettings ISettings = new ISettings();

                // The service delete uses CustomerId, the uuid stored at add time, and happens
                // before the animation. The row and local data stay until the storyboard
                // completes.
                MyResultHeader result = ServiceManage.AccountDelete(model.CustomerId);
                //删除 操作埋点
                Analytics.AnalyticsManager.RecordEvnet(Analytics.EnumEvnet.账户管理删除用户, result.Code.ToString() + "_" + model.CustomerId);
                if (result.Code != MyResultHeader.ErrorCode.Success)
                {
                    MyLog.DeskTop.Print.Error("账户删除失败" + result.Message + "(" + result.Code + ")");
                    MyMessageDialog.Show("账户删除失败,请重试", result);

                    return;
                }
                else
                {
                    // Kept for storyboard_Completed, which runs after the 500 ms animation ends.
                    deleteItem = model;

                    // The row's container is found from the model's index in
                    // ListView_Account.Items. The first Border in its visual tree becomes the
                    // storyboard target.
                    var container = ownerControl.ListView_Account.ItemContainerGenerator.ContainerFromIndex(ownerControl.ListView_Account.Items.IndexOf(model));
                    Border border = GetChild<Border>(container);

                    if (storyboard == null)
                    {
                        storyboard = GetDeleteItemStoryBoard();
                    }

                    // SetTarget replaces any target left from an earlier run, so the single cached
                    // storyboard animates whichever row is being deleted now.
                    Storyboard.SetTarget(storyboard, border);
                    // Raised just before Begin and lowered at the end of storyboard_Completed.
                    onGoing = true;
                    storyboard.Begin();
                }
            }
        }

        /// <summary>
        /// 递归访问visual, 读取visual的子元素
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public T GetChild<T>(DependencyObject obj) where T : DependencyObject
        {
            // Depth-first search for the first descendant whose runtime type is exactly T; a
            // subclass of T does not match. Each child is tested and then searched, and the first
            // hit stops both the loop and the recursion. A leaf returns null because the loop
            // never runs, and a subtree with no match returns null, so the cast yields null when
            // nothing is found.
            DependencyObject res = null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                res = VisualTreeHelper.GetChild(obj, i);
                if (res != null && res.GetType() == typeof(T))
                {
                    break;
                }

                if (res != null)
                {
                    res = GetChild<T>(res);
                    if (res != null && res.GetType() == typeof(T))
                    {
                        break;
                    }
                }
            }
            return res as T;
        }

        /// <summary>
        /// Runs when the delete animation ends. It finds the live row by the remembered AccountId
        /// and removes it, then builds a one-item RemoveItem set from deleteItem. Next it drops the
        /// account's local database and bidding rows, passes the set to the owner, and resets
        /// onGoing and deleteItem.
        /// </summary>
        void storyboard_Completed(object sender, EventArgs e)
        {
            if (deleteItem != null && Owner != null && Owner.GetType() == typeof(AccountManager))
            {
                AccountManager ownerControl = Owner as AccountManager;
                MAccountItem model = null;
                foreach (var one in AccountList)
                {
                    if (one.AccountId == deleteItem.AccountId)
                    {
                        model = one;
                        break;
                    }
                }
                if (model != null)
                {
                    AccountList.Remove(model);
                }

                #region 删除用户后恢复

                // The removal setting is built from deleteItem rather than from the found row, so
                // it is sent even when no matching row was left in the list.
                ISettings iSettings = new ISettings();
                iSettings.RemoveItem = new List<ISettingItem>();
                iSettings.RemoveItem.Add(new ISettingItem()
                {
                    CustomerId = deleteItem.CustomerId,
                    AccountID = deleteItem.AccountId,
                    AccountName = deleteItem.AccountName,
                    Platform = deleteItem.PlatType,
                    State = deleteItem.State
                });

                #endregion

                #region 删除用户后恢复

                //删除数据库
                if (model != null)
                {
                    //删除账户
                    AccountList.Remove(model);

                    #region 删除数据库


                    // key addresses the account's own database by AccountId, and bidKey addresses
                    // the bidding store of the same platform. For a platform other than SMP, QH360
                    // or Sogou, both Type values keep DBKey's defaults.
                    var key = new DBKey();
                    var bidKey = new DBKey();
                    key.Key = model.AccountId.ToString();
                    switch (model.PlatType)
                    {
                        case RoutedProtocol.PlatformType.SMP:
                            key.Type = DBType.BAIDU;
                            bidKey.Type = DBType.BAIDU_BID;
                            break;
                        case RoutedProtocol.PlatformType.QH360:
                            key.Type = DBType.QIHU360;
                            bidKey.Type = DBType.QIHU360_BID;
                            break;
                        case RoutedProtocol.PlatformType.Sogou:
                            key.Type = DBType.SogouCPC;
                            bidKey.Type = DBType.SogouCPC_Bid;
                            break;
                        default:
                            break;
                    }

                    // When DeleteDataBase returns false, ClearDataBase is called on the same key
                    // instead.
                    bool flag = ManagerConnection.DeleteDataBase(key);

                    if (!flag)
                    {
                        ManagerConnection.ClearDataBase(key);
                    }
                    #endregion

                    #region 清除竞价页数据

                    // All bidding entries for this AccountId are fetched from the platform's bid
                    // store and deleted in one call.
                    var allBiddings = BBidding.GetBiddingsByAccountid(bidKey, model.AccountId.ToString());
                    BBidding.Delete(bidKey, allBiddings);

                    #endregion
                }

                // The removal set reaches the owner only after the row and the local data have
                // been removed.
                ownerControl.SettingChanging(iSettings);

                #endregion

                onGoing = false;
                deleteItem = null;
            }
        }

        /// <summary>
        /// 账户列表元素删除动画
        /// </summary>
        /// <returns></returns>
        private Storyboard GetDeleteItemStoryBoard()
        {
            //生成storyboard和动画
            Storyboard sb = new Storyboard();

            // Two 500 ms animations run in parallel: opacity of the element named Account_UItem
            // goes from 1 to 0, and the Height of List_Item shrinks from 95 to 1. The row fades
            // while it collapses. Completed is hooked here, so every Begin of the cached
            // storyboard ends in storyboard_Completed.
            DoubleAnimation uitemDoubleAnimation = new DoubleAnimation();
            uitemDoubleAnimation.From = 1;
            uitemDoubleAnimation.To = 0;
            uitemDoubleAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(500d));
            Storyboard.SetTargetName(uitemDoubleAnimation, "Account_UItem");
            Storyboard.SetTargetProperty(uitemDoubleAnimation, new PropertyPath("(Grid.Opacity)"));

            DoubleAnimation listDoubleAnimation = new DoubleAnimation();
            listDoubleAnimation.From = 95;
            listDoubleAnimation.To = 1;
            listDoubleAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(500d));
            Storyboard.SetTargetName(listDoubleAnimation, "List_Item");
            Storyboard.SetTargetProperty(listDoubleAnimation, new PropertyPath("Height"));

            sb.Children.Add(uitemDoubleAnimation);
            sb.Children.Add(listDoubleAnimation);

            sb.Completed += storyboard_Completed;

            return sb;
        }

        /// <summary>
        /// 根据账户取其相关详细数据
        /// </summary>
        /// <param name="model"></param>
        /// <param name="item"></param>
        public void UpdateMAccountItemData(MAccountItem model, ISettingItem item = null)
        {
            // Dispatches on PlatType, and item is passed only to the 360 loader for its re-logon.
            // Platforms other than SMP, QH360 and Sogou load nothing and keep their ***
            // placeholders.
            switch (model.PlatType)
            {
                case RoutedProtocol.PlatformType.SMP:
                    LoadingDataBaidu(model);
                    break;
                case RoutedProtocol.PlatformType.QH360:
                    LoadingData360(model, item);
                    break;
                case RoutedProtocol.PlatformType.Sogou:
                    LoadingDataSogou(model);
                    break;
            }
        }

        /// <summary>
        /// Fills Balance, KeyWords, OverplusDays, AverageCost and BindingWords for a Baidu row. If
        /// the account-info call fails, the row is marked ReBinding for code 8202 and ReLogon
        /// otherwise, and loading stops. If the report call fails, loading stops after balance and
        /// keyword count are set. Any exception marks the row ReBinding.
        /// </summary>
        private void LoadingDataBaidu(MAccountItem model)
        {
            try
            {
                #region 完善账户的其余信息
                //获取账户的基本信息
                var authHeader = new Baidu.BaiduAuthHeader();
                authHeader.Username = model.AccountName;
                authHeader.Password = model.AccountPassword;
                // An empty or null stored token falls back to -18, the value BaiduLogon stores on
                // add.
                if (string.IsNullOrEmpty(model.AccountToken))
                {
                    authHeader.Token = "-18";
                }
                else
                {
                    authHeader.Token = model.AccountToken;
                }

                var serviceAccount = new Baidu.ServiceAccount(authHeader);
                var accountInfo = new Baidu.AccountService.AccountInfoType();
                var reHeaderp = serviceAccount.GetAccountInfo(null, ref accountInfo);

                if (reHeaderp.Failures != null)
                {
                    // Only the first failure's Code decides the state.
                    if (reHeaderp.Failures[0].Code == 8202)
                    {
                        model.ItemState = MAccountItemState.ReBinding;
                    }
                    else
                    {
                        model.ItemState = MAccountItemState.ReLogon;
                    }
                    // Returning here leaves every figure at ***, and only ItemState changes.
                    return;
                }

                //登陆百度成功
                //缓存账户
                long userID = accountInfo.userid;
                // A successful info call caches the account again under its numeric userid, as
                // BaiduLogon does on add.
                Pro.PromotePlatformBaidu.BaiduLogon.SetAccount(userID.ToString(), model.AccountName, model.AccountPassword);

                model.Balance = accountInfo.balance.ToString();

                //账户篇
                DBKey dbKey = new DBKey()
                {
                    Type = DBType.BAIDU,
                    Key = model.AccountId
                };

                //读取账户数据
                var account = new Bll.Baidu.BAccount();
                // Built inline with the same type and key as dbKey. dbKey itself is reused for the
                // bid store further down.
                var accData = Pro.Bll.Baidu.BAccount.GetAccountData(new DBKey() { Type = DBType.BAIDU, Key = model.AccountId });

                //关键词数量
                model.KeyWords = accData.KeywordCount.ToString();

                //账户消耗 
                var reportService = new Baidu.ServiceReport(authHeader);
                var reportModel = new Baidu.ReportService.RealTimeRequestType();
                // The order of this array fixes the KPI positions: 0 impression, 1 click, 2 cost,
                // 3 position, 4 account, 5 adgroup, 6 keyword. The loop reads positions 1, 2, 3
                // and 6.
                reportModel.performanceData = new string[] { "impression", "click", "cost", "position", "account", "adgroup", "keyword" };
                // The report window starts at midnight 15 days ago and ends at this moment
                // yesterday. The split point weekSplit is not truncated to midnight, so which
                // bucket a row dated 8 days ago lands in depends on the time portion
                // Convert.ToDateTime gives it.
                var startDay = DateTime.Now.AddDays(-15);
                startDay = new DateTime(startDay.Year, startDay.Month, startDay.Day);
                var weekSplit = DateTime.Now.AddDays(-8);

                reportModel.startDate = startDay;
                reportModel.endDate = DateTime.Now.AddDays(-1);
                reportModel.levelOfDetails = 0;
                reportModel.reportType = 2;
                reportModel.statRangeSpecified = true;
                reportModel.statRange = 2;
                reportModel.deviceSpecified = true;
                reportModel.unitOfTimeSpecified = true;
                reportModel.unitOfTime = 5;
                reportModel.device = 0;

                Baidu.ReportService.RealTimeResultType[] results = null;

                // The same auth header is reused for the report. A report failure returns and
                // leaves OverplusDays, AverageCost and BindingWords at ***.
                reHeaderp = reportService.GetRealTimeData(reportModel, ref results);
                if (reHeaderp.Failures != null)
                {
                    return;
                }
                if (results != null)
                {
                    int total1 = 0,
                        total2 = 0;
                    double cost1 = 0,
                           cost2 = 0,
                           click1 = 0,
                           click2 = 0;
                    int accountWords1 = 0,
                        accountWords2 = 0,
                        adgroupWords1 = 0,
                        adgroupWords2 = 0;
                    double keywords1 = 0,
                           keywords2 = 0;

                    foreach (var one in results)
                    {
                        // Rows dated at or before weekSplit (now minus 8 days, time of day kept)
                        // go to bucket 2. Later rows go to bucket 1, and only bucket 1 feeds the
                        // average and the days-left figure. KPI indexes follow the order of
                        // performanceData above.
                        if (weekSplit >= Convert.ToDateTime(one.date))
                        {
                            // Example: at 10:00 on day D, weekSplit is D-8 at 10:00. A row for D-8
                            // that parses to midnight is earlier and goes here to bucket 2, while
                            // a row for D-7 goes to bucket 1.
                            total2 += 1;
                            cost2 += Convert.ToDouble(one.KPIs[2]);
                            click2 += Convert.ToDouble(one.KPIs[1]);
                            accountWords2 += Convert.ToInt32(Convert.ToDouble(one.KPIs[2]));
                            adgroupWords2 += Convert.ToInt32(Convert.ToDouble(one.KPIs[3]));
                            keywords2 += Convert.ToDouble(one.KPIs[6]);
                        }
                        else
                        {
                            total1 += 1;
                            cost1 += Convert.ToDouble(one.KPIs[2]);
                            click1 += Convert.ToDouble(one.KPIs[1]);
                            accountWords1 += Convert.ToInt32(Convert.ToDouble(one.KPIs[2]));
                            adgroupWords1 += Convert.ToInt32(Convert.ToDouble(one.KPIs[3]));
                            keywords1 += Convert.ToDouble(one.KPIs[6]);
                        }
                    }

                    //预计可支持天数
                    model.OverplusDays = cost1 > 0 ? Convert.ToInt32(Convert.ToDouble(model.Balance) / (cost1 / 7)).ToString() : "***";
                    // Both figures divide cost1 by 7, however many rows fell into bucket 1. For
                    // example, balance 700 with cost1 140 gives 20 per day, so OverplusDays is 35
                    // and AverageCost is 20.00. Cost1 150 gives 32.67 days, which Convert.ToInt32
                    // rounds to 33. With cost1 0, days stays *** and the average shows 0.00.
                    model.AverageCost = string.Format("{0:N2}", (cost1 / 7));

                    //绑定关键词
                    dbKey = new DBKey()
                    {
                        Type = DBType.BAIDU_BID,
                        Key = string.Empty
                    };

                    // The bound keyword count is read from the bid store with an empty key and
                    // filtered by AccountId.
                    model.BindingWords = BBidding.GetBiddingCountByAccountid(dbKey, model.AccountId).ToString();
                }
                #endregion
            }
            catch (Exception error)
            {
                // Any exception leaves the item in ReBinding state.
                model.ItemState = MAccountItemState.ReBinding;
                MyLog.BaiduAPI.Print.Error("API网络错误", error);
                return;
            }
        }

        /// <summary>
        /// Looks up the cached 360 auth header by AccountId and returns at once if none exists,
        /// keeping the placeholders. On failure code 80102 it calls LogonAgain and, if that
        /// succeeds, repeats getInfo with a fresh header. With no failures, Balance and Quotas are
        /// set. A first failure code of 70002 marks the row ReBinding, and any other code marks it
        /// ReLogon.
        /// </summary>
        private void LoadingData360(MAccountItem model, ISettingItem item = null)
        {
            try
            {
                #region 完善账户的其余信息
                //获取账户的基本信息
                var authHeader = Pro.PromotePlatformQH360.QH360Logon.GetAuthHeaderByUserID(model.AccountId);
                if (authHeader == null)
                {
                    return;
                }
                var accountinfo = new QH360.Model.MAccountInfo();
                QH360.Model.Result res = null;
                var apiaccount = new QH360.APIAccount(authHeader);
                res = apiaccount.getInfo(ref accountinfo);

                //返回码为80102时，尝试重新登陆
                if (res.Failures != null && res.Failures.Length > 0 && res.Failures[0].code == 80102)
                {
                    // item is null when UpdateMAccountItemData was called without a setting, and
                    // it is passed to LogonAgain as it is.
                    if (Pro.PromotePlatformQH360.QH360Logon.LogonAgain(model.AccountId, item))
                    {
                        authHeader = Pro.PromotePlatformQH360.QH360Logon.GetAuthHeaderByUserID(model.AccountId);
                        apiaccount = new QH360.APIAccount(authHeader);
                        res = apiaccount.getInfo(ref accountinfo);
                    }
                }

                // Balance and quota are set only when there are no failures (none, or an empty
                // list).
                if ((res.Failures == null || res.Failures.Length == 0) && accountinfo != null)
                {
                    //当前剩余现金余额
                    model.Balance = accountinfo.balance.ToString();
                    model.Quotas = res.QuotaRemain;
                }
                else if (res.Failures[0].code == 70002)
                {
                    model.ItemState = MAccountItemState.ReBinding;
                }
                else
                {
                    model.ItemState = MAccountItemState.ReLogon;
                }

                // Unlike the Baidu loader, this path reads the local keyword count even after a
                // failed info call.
                DBKey dbKey = new DBKey()
                {
                    Type = DBType.QIHU360,
                    Key = model.AccountId
                };

                //读取账户数据
                var accData = Bll.QH360.BAccount.GetAccountData(dbKey);

                //关键词数量
                model.KeyWords = accData.KeywordCount.ToString();

                #endregion
            }
            catch (Exception error)
            {
                model.ItemState = MAccountItemState.ReBinding;
                MyLog.BaiduAPI.Print.Error("API网络错误", error);
                return;
            }
        }

        /// <summary>
        /// Sogou rows log on with a password produced by GeneratePwd from the name and stored
        /// password, plus token -1. A null failures list with non-null info sets Balance. A first
        /// failure code of 8 marks the row ReBinding, and any other code marks it ReLogon. The
        /// local keyword count is read afterwards, and exceptions go to the Sogou API log and mark
        /// the row ReBinding.
        /// </summary>
        private void LoadingDataSogou(MAccountItem model)
        {
            try
            {
                #region 完善账户的其余信息
                //获取账户的基本信息
                var authHeader = new Sogou.SogouAuthHeader();
                Sogou.Common.ApiGetPassword encryption = new Sogou.Common.ApiGetPassword();
                authHeader.Username = model.AccountName;
                authHeader.Password = encryption.GeneratePwd(model.AccountName, model.AccountPassword, false);
                authHeader.Token = "-1";

                var serviceAccount = new Sogou.Services.ServiceAccount(authHeader);
                var accountInfo = new Sogou.AccountService.AccountInfoType();
                var reHeaderp = serviceAccount.GetAccountInfo(ref accountInfo);

                if (reHeaderp.failures == null && accountInfo != null)
                {
                    //当前剩余现金余额
                    model.Balance = accountInfo.balance.ToString();
                }
                else if (reHeaderp.failures[0].code == 8)
                {
                    model.ItemState = MAccountItemState.ReBinding;

                }
                else
                {
                    model.ItemState = MAccountItemState.ReLogon;
                }


                DBKey dbKey = new DBKey()
                {
                    Type = DBType.SogouCPC,
                    Key = model.AccountId
                };

                //读取账户数据
                var accData = Pro.Bll.Sogou.BAccount.GetAccountData(dbKey);

                //关键词数量
                model.KeyWords = accData.KeywordCount.ToString();

                #endregion
            }
            catch (Exception error)
            {
                model.ItemState = MAccountItemState.ReBinding;
                MyLog.SogouAPI.Print.Error("API网络错误", error);
                return;
            }
        }

        #endregion
    }
}
