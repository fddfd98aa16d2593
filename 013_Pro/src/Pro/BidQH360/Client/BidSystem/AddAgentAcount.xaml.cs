/*
 * Shows a copy of the caller's account list in a popup and lets the user filter it and add the
 * selected account under an agent login. Clicking Add starts a background thread that runs
 * QueryAccount with the selected item. QueryAccount sends the agent name and password together
 * with that account's token to LoginManager. On success it updates or inserts the account in the
 * shared AppGlobal stores, notifies AccountAddUIHandler when this was the first account, and
 * refreshes the account's status. Every change to the UI from that thread goes through the
 * window's Dispatcher, and the Add button stays disabled while a request is running.
 */
using Pro.BidQH360.AccountManager;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Common;
using Jw.Common;
using Pro.BidQH360.Client.ExControls.Controls;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Client;
using Pro.Bidding.Model.Common;
using Jwsem.qh360api.Common;
using Jwsem.qh360api.ICore;
using Pro.BidSogou.AccountManager.AccountHandler;
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.MyModels.User;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pro.BidQH360.Client.BidSystem
{
    /// <summary>
    /// .xaml 的交互逻辑
    /// </summary>
    public partial class AddAgentAcount : PopupWindow
    {
        /// <summary>
        /// Filled in the constructor with each element of the caller's collection, so adding or
        /// removing items there does not change this list; the elements themselves are shared
        /// objects.
        /// </summary>
        private MBAccountAddViews allAcoutList;
        /// <summary>
        /// These agent credentials go into every add request as ParName and ParPwd.
        /// </summary>
        private string agentName = string.Empty;
        private string agentPass = string.Empty;

        public AddAgentAcount(MBAccountAddViews _sourceAccList,string _agentName,string _agentPwd)
        {
            InitializeComponent();
            // The list is bound in the Loaded handler rather than here.
            this.Loaded += new RoutedEventHandler(initControl);
            this.Label_SpeedTS.Total = 10;
            this.allAcoutList = new MBAccountAddViews();
            foreach (MBAccountAddView av in _sourceAccList)
            {
                allAcoutList.Add(av);
            }
            this.agentName = _agentName;
            this.agentPass = _agentPwd;
            this.TextBox_Filter.TextChanged += new TextChangedEventHandler(filter_TextChanged);
            this.Button_SearchClear.Click += new RoutedEventHandler(TextBox_SearchClear);
        }

        void TextBox_SearchClear(object sender, RoutedEventArgs e)
        {
            this.TextBox_Filter.Text = string.Empty;
        }

        /// <summary>
        /// Each keystroke replaces the view's filter predicate, and assigning Filter re-evaluates
        /// the list. A blank or whitespace-only filter removes filtering and shows the search
        /// button in place of the clear button.
        /// </summary>
        void filter_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.Lable_Ts.Content = "";
            string filter = TextBox_Filter.Text.Trim();
            if (string.IsNullOrEmpty(filter))
            {
                this.ListView_Account.Items.Filter = null;
                this.Button_SearchClear.Visibility = Visibility.Collapsed;
                this.Button_Search.Visibility = Visibility.Visible;
                return;
            }
            else
            {
                this.Button_Search.Visibility = Visibility.Collapsed;
                this.Button_SearchClear.Visibility = Visibility.Visible;
                this.ListView_Account.Items.Filter = delegate(Object obj)
                {
                    MBAccountAddView bAccountData = obj as MBAccountAddView;
                    // Matching is a case-sensitive substring test on the name, the ID as text, or
                    // AccountNamePinyin; for example "123" matches AccountID 51234. Every item
                    // must be an MBAccountAddView with non-null name fields, or this line throws.
                    if (bAccountData.AccountName.Contains(filter) || bAccountData.AccountID.ToString().Contains(filter) || bAccountData.AccountNamePinyin.Contains(filter))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                };
            }
        }

        void initControl(object sender, RoutedEventArgs e)
        {
            this.ListView_Account.ItemsSource = allAcoutList;
            this.ListView_Account.SelectionChanged += new SelectionChangedEventHandler(ListView_Account_SelectionChanged);
        }

        /// <summary>
        /// Without a selection nothing happens after the tracking call. The catch covers only
        /// creating and starting the thread; errors in QueryAccount are handled inside it.
        /// </summary>
        private void Button_AddAccount_Click(object sender, RoutedEventArgs e)
        {
            Pro.BidQH360.Common.TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.BidAccountSet, 5000000L, "添加新账号", "");
            try
            {
                MBAccountAddView loginData = this.ListView_Account.SelectedItem as MBAccountAddView;
                if (loginData != null)
                {
                    // The blocking login call runs off the UI thread; background threads do not
                    // keep the process alive on exit.
                    Thread accountSynThread = new Thread(new ParameterizedThreadStart(QueryAccount));
                    accountSynThread.IsBackground = true;
                    accountSynThread.Start(loginData);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("添加账户失败！", ex);
                MessageDialog.Show("添加账户失败！");
            }
        }

        void ListView_Account_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        void Lable_Ts_MouseDoubleClick(object sender, RoutedEventArgs e)
        {

        }

        void Button_LoginResouce_Click(object sender, RoutedEventArgs e)
        {
            
        }


        /// <summary>
        /// Runs on the worker thread, so every control it touches is reached through
        /// Dispatcher.Invoke or SetBottomMsgLabel.
        /// </summary>
        void QueryAccount(object loginData)
        {
            try
            {
                base.Dispatcher.Invoke(new Action(() =>
                {
                    this.Button_AddAccount.IsEnabled = false;
                }));
                // Clears any message left over from the previous attempt before the request is
                // sent.
                this.SetBottomMsgLabel("");
                MBAccountAddView _LoginData = loginData as MBAccountAddView;
                if (_LoginData == null)
                {
                    // Returning here still runs the finally block, so the button is enabled again.
                    return;
                }
                // Read before the add, so it is true only when the store was empty before this
                // account was added.
                bool isFirstAdd = AppGlobal.CurrentAccounts.Count == 0;
                // The request carries exactly one account, whose login name is set to its account
                // name.
                AccAdds addParma = new AccAdds { ParName= agentName,ParPwd= agentPass,Plat= Jw.Common.EPlatform.NumberAccount,Proid= Jw.Common.EProduct.ExclusiveNumberAccount,Accs=new List<AccAdd> { new AccAdd { Aid=_LoginData.AccountID, AName= _LoginData.AccountName , LName = _LoginData.AccountName, AccessToken = _LoginData.Token,Plat = Jw.Common.EPlatform.NumberAccount, Proid = Jw.Common.EProduct.ExclusiveNumberAccount} } };
                LoginResult loginResult =  LoginManager.LoginBidAccountAdds(addParma);
                if (loginResult.Status == ResultStaus.Success && loginResult.Data!=null)
                {
                    ResAccAdds _agentData = loginResult.Data as ResAccAdds;
                    InvokeHelper.InvokeOnCheck(this, () =>
                    {
                        // A null result means the account is not yet in CurrentAccounts, and the
                        // else branch creates it.
                        MBidAccount _oldClientData = AppGlobal.CurrentAccounts[_LoginData.AccountID];
                        if (_oldClientData != null)
                        {
                            _oldClientData.LoginName = _LoginData.AccountName;
                            // The stored password is blanked, and the account's token is saved as
                            // its AccessToken.
                            _oldClientData.Password = "";
                            _oldClientData.PA_ID = _agentData.Parid;
                            _oldClientData.PA_Name = _agentData.ParName;
                            _oldClientData.AccessToken = _LoginData.Token;
                        }
                        else
                        {
                            MBidAccount loginAccount = new MBidAccount
                            {
                                AccountId = _LoginData.AccountID,
                                AccessToken = _LoginData.Token,
                                AccountName = _LoginData.AccountName,
                                LoginName = _LoginData.AccountName,
                                Password = "",
                                BidStatus = Pro.Bidding.Enum.BidEnum.ECompleteStatus.AccountLogin,
                                PA_ID = _agentData.Parid,
                                PA_Name = _agentData.ParName,
                                UpdateTime = DateTime.Now,
                                ValidTime = DateTime.Now
                            };
                            AppGlobal.CurrentAccounts[_LoginData.AccountID] = loginAccount; //添加登录的登录成功的账号
                            ResAccList redLoginResult = new ResAccList
                            {
                                AToken = _LoginData.Token,
                                Aid = _LoginData.AccountID,
                                AName = _LoginData.AccountName,
                                AppKey = APIConfig.ApiKey,
                                ARole = AccRole.Normal,
                                Plat= Jw.Common.EPlatform.NumberAccount,
                                Proid = Jw.Common.EProduct.ExclusiveNumberAccount,
                            };
                            // Only newly created accounts are appended to UserAccounts; existing
                            // ones just get their fields refreshed above.
                            AppGlobal.UserAccounts.Add(redLoginResult);
                        }
                    });
                    // The event is built from UserAccounts[0], which is not necessarily the
                    // account just added if the list already had entries.
                    if (AppGlobal.AccountAddUIHandler != null && isFirstAdd && AppGlobal.UserAccounts.Count > 0)
                    {
                        AccountEventArgs _eventArg = new AccountEventArgs
                        {
                            Account = AppGlobal.GetCurrentAccount(AppGlobal.UserAccounts[0].Aid),
                            IsFirstAdd = true,
                            IsShowDownLoadTip = false
                        };
                        AppGlobal.AccountAddUIHandler(_eventArg);
                    }
                    AppGlobal.AsyFreshAllAccountStatus(_LoginData.AccountID);
                    SetBottomMsgLabel("添加账号" + _LoginData.AccountName + "成功");
                    // Skips the status messages below; the finally block still re-enables the
                    // button.
                    return;
                }
                // AccTokenInvalid and other failures are shown in red. DBExits is shown in green
                // as an informational message.
                if (loginResult.Status == ResultStaus.AccTokenInvalid)
                {
                    SetBottomMsgLabel("登录失败！密码或账号不存在！", true);
                }
                else if (loginResult.Status == ResultStaus.DBExits)
                {
                    SetBottomMsgLabel("添加账号" + _LoginData.AccountName + "存在", false);
                }
                else
                {
                    SetBottomMsgLabel("添加账号失败，账号" + _LoginData.AccountName, true);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the login call or the dispatched update, ends
                // up here with a generic message and a log entry.
                SetBottomMsgLabel("获取账号失败！", true);
                BidQH360ClientLog.Client.Print.Error("添加账户操作失败！", ex);
            }
            finally
            {
                // Runs on every exit path, including early returns and exceptions, so the button
                // is always re-enabled.
                base.Dispatcher.Invoke(new Action(() =>
                {
                    this.Button_AddAccount.IsEnabled = true;
                }));

            }
        }



        /// <summary>
        /// Uses a synchronous Dispatcher.Invoke, so it can be called from the worker thread and
        /// returns only after the label is updated. Each call sets both text and colour: red when
        /// isErro is true, green otherwise.
        /// </summary>
        void SetBottomMsgLabel(string msg ,bool isErro = false)
        {
            base.Dispatcher.Invoke(new Action(() =>
            {
                this.Lable_Ts.Content = msg;
                if (isErro)
                {
                    this.Lable_Ts.Foreground = new SolidColorBrush(Color.FromRgb(255, 0, 0));
                }
                else
                {
                    this.Lable_Ts.Foreground = new SolidColorBrush(Colors.Green);
                }
            }));
        }

    }
}
