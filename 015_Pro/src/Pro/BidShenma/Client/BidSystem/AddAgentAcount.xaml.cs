/*
 * Lets the user pick one account from a supplied set and attach it as a child account under an
 * agent parent account whose name and password are passed in. The constructor copies the accounts
 * into the window's own collection, which is bound to the list when the window loads. Typing in
 * the filter box narrows the list through MatchesFilter. Clicking add hands the selected entry to
 * DoAddAgentAccount on a background thread, which calls LoginManager.AddAgentAccounts, updates the
 * global account collections on the UI thread and reports the outcome through SetLab, with the add
 * button disabled while the call runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Pro.BidShenma.AccountManager;
using Pro.BidSogou.AccountManager.AccountHandler;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.Common;
using Pro.BidShenma.Common;
using Pro.BidShenma.DBFactory.Model.BidConfig;
using static Pro.Bidding.Enum.BidEnum;
using Jwsem.MainSDK.V2.MyModels.User;

using Jw.Common;
using Pro.Bidding.Model.Common;

namespace Pro.BidShenma.Client.BidSystem
{
    public partial class AddAgentAcount : PopupWindow
    {
        /// <summary>
        /// Window-owned collection bound to ListView_Account and filled once in the constructor, so
        /// later additions to the caller's list do not show up here.
        /// </summary>
        private MBAccountAddViews SourceSemtScanResultViews = new MBAccountAddViews();

        /// <summary>
        /// Parent agent credentials kept from the constructor and sent with every add request built
        /// in DoAddAgentAccount.
        /// </summary>
        private string paName = string.Empty;
        private string paPwd = string.Empty;
        /// <summary>
        /// 登录人帐户及密码
        /// </summary>
        /// <param name="_sourceAccList">账户</param>
        /// <param name="_agentName">代理帐户</param>
        /// <param name="_agentPwd">代理密码</param>
        public AddAgentAcount(MBAccountAddViews _sourceAccList, string _agentName, string _agentPwd)
        {
            InitializeComponent();
            this.Loaded += MainWin_Loaded;
            Label_SpeedTS.Total = 10;

            // Items are added one by one, so the view and the caller share the same item objects
            // but not the same collection.
            foreach (var item in _sourceAccList)
            {
                SourceSemtScanResultViews.Add(item);
            }
            paName = _agentName;
            paPwd = _agentPwd;

            TextBox_Filter.TextChanged += AccountAssistantWin_TextChanged;
            Button_SearchClear.Click += Button_SearchClear_Click;
        }

        private void Button_SearchClear_Click(object sender, RoutedEventArgs e)
        {
            TextBox_Filter.Text = string.Empty;
        }

        private void AccountAssistantWin_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any earlier result message is cleared whenever the filter text changes.
            Lable_Ts.Content = "";
            var filter = TextBox_Filter.Text.Trim();
            // Empty or whitespace-only text removes the filter and shows the search button;
            // otherwise the clear button replaces it.
            if (string.IsNullOrEmpty(filter))
            {
                ListView_Account.Items.Filter = null;
                Button_SearchClear.Visibility = Visibility.Collapsed;
                Button_Search.Visibility = Visibility.Visible;
            }
            else
            {
                Button_Search.Visibility = Visibility.Collapsed;
                Button_SearchClear.Visibility = Visibility.Visible;
                // The lambda captures the trimmed text of this change; each later edit replaces
                // the predicate, which refreshes the view.
                ListView_Account.Items.Filter = obj => MatchesFilter(obj, filter);
            }
        }

        private void MainWin_Loaded(object sender, RoutedEventArgs e)
        {
            // The SelectionChanged handler is attached at the same time the list is bound.
            ListView_Account.ItemsSource = SourceSemtScanResultViews;
            ListView_Account.SelectionChanged += ListView_Account_SelectionChanged;
        }

        private void Button_AddAccount_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The click is tracked before anything else, even when no row is selected.
            TrackBiddingManager.ClickV2Async(Pro.BidShenma.Common.EBiddingModuleCodeV2.AddAgentParent, 5000000L, "添加代理子账户", "");   // 追踪事件 5000000
            try
            {
                // Nothing happens when no row is selected; the selected view is passed to the
                // thread as its start argument.
                MBAccountAddView loginData = this.ListView_Account.SelectedItem as MBAccountAddView;
                if (loginData != null)
                {
                    // The add runs off the UI thread; as a background thread it does not keep the
                    // process alive on exit.
                    Thread addAccThread = new Thread(DoAddAgentAccount)
                    {
                        IsBackground = true //设置为后台线程
                    };
                    addAccThread.Start(loginData);
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading the selection or starting the thread is logged and
                // reported as a bad selection.
                BidShenmaClientLog.Client.Print.Error("cDWkdGFvtS", ex);
                Pro.BidShenma.Client.ExControls.Windows.MessageDialog.Show("您选择的账户有误，请重新选择正确的账户!");
            }
        }

        private void ListView_Account_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        { 
        
        }

        /// <summary>
        /// Runs on the worker thread started by Button_AddAccount_Click; every UI change goes
        /// through the dispatcher, and the finally block re-enables the button on every path,
        /// including the early return and exceptions.
        /// </summary>
        private void DoAddAgentAccount(object a)
        {
            MBAccountAddView loginData = a as MBAccountAddView;
            try
            {
                base.Dispatcher.Invoke(delegate
                {
                    Button_AddAccount.IsEnabled = false;
                });
                // Clears the previous message before the request.
                SetLab("");

                if (loginData == null)
                {
                    return;
                }
                // Taken before the add: true only when no accounts were loaded yet, which later
                // decides whether the first-add event is raised.
                bool isHisAcc = AppGlobal.CurrentAccounts.Count == 0;
                // The request carries the parent credentials and one child entry whose account
                // name is used as both display name and login name, together with the view's
                // token.
                AccAdds accAdds = new AccAdds()
                {
                    ParName = paName,
                    ParPwd = paPwd,
                    Plat = Jw.Common.EPlatform.Win7,
                    Proid = Jw.Common.EProduct.DWClientV3_NoAd,
                    Accs = new List<AccAdd>() 
                    {
                    new AccAdd(){ Aid = loginData.AccountID, AName = loginData.AccountName, LName = loginData.AccountName, AccessToken = loginData.Token, Plat = Jw.Common.EPlatform.Win7, Proid = Jw.Common.EProduct.DWClientV3_NoAd }
                    }
                };

                // Blocking call whose Status selects one of the messages below.
                LoginResult foo = LoginManager.AddAgentAccounts(accAdds);

                // Success without Data falls through to the last, generic failure message.
                if (foo.Status == ResultStaus.Success && foo.Data != null)
                {
                    ResAccAdds agentData = foo.Data as ResAccAdds;
                    // The global account collections are changed inside a UI-thread invoke.
                    InvokeHelper.InvokeOnCheck(this, delegate 
                    {
                        // 此账户存在
                        Bidding.Model.Common.MBidAccount bidAcc = AppGlobal.CurrentAccounts[loginData.AccountID];
                        // A known account gets the new parent ID and name and a refreshed token,
                        // with its password blanked; an unknown one is created and also added to
                        // UserAccounts as a main-role entry.
                        if (bidAcc != null)
                        {
                            bidAcc.LoginName = loginData.AccountName;
                            bidAcc.Password = "";
                            bidAcc.PA_ID = agentData.Parid;
                            bidAcc.PA_Name = agentData.ParName;
                            bidAcc.AccessToken = loginData.Token;
                        }
                        else
                        {
                            Bidding.Model.Common.MBidAccount a_ = new Bidding.Model.Common.MBidAccount()
                            {
                                AccountId = loginData.AccountID,
                                AccessToken = loginData.Token,
                                AccountName = loginData.AccountName,
                                LoginName = loginData.AccountName,
                                Password = "",
                                BidStatus = ECompleteStatus.SellFlag,               // 更新账户状态
                                PA_ID = agentData.Parid,
                                PA_Name = agentData.ParName,
                                UpdateTime = DateTime.Now,
                                ValidTime = DateTime.Now
                            };

                            AppGlobal.CurrentAccounts[loginData.AccountID] = a_;            // 有加入时先处理内存
                            ResAccList resAccList = new ResAccList()
                            {
                                AToken = loginData.Token,
                                Aid = loginData.AccountID,
                                AName = loginData.AccountName,
                                ARole = Jwsem.MainSDK.V2.AccRole.Main,
                                Plat = Jw.Common.EPlatform.Win7,
                                Proid = Jw.Common.EProduct.DWClientV3_NoAd
                            };
                            AppGlobal.UserAccounts.Add(resAccList);
                        };
                    }, "", 0);
                    // 触发账户加载事件
                    if (AppGlobal.AccountAddUIHandler != null && isHisAcc && AppGlobal.UserAccounts.Count > 0)
                    { 
                        // Raised only when there were no accounts before this add and UserAccounts
                        // now has entries; it reports the first user account as a first add, with
                        // no download tip.
                        AccountEventArgs ba = new AccountEventArgs()
                        {
                            Account = AppGlobal.GetCurrentAccount(AppGlobal.UserAccounts.First().Aid),
                            IsFirstAdd = true,
                            IsShowDownLoadTip = false
                        };
                        AppGlobal.AccountAddUIHandler(ba);
                    }
                    // 加载其他账户信息
                    AppGlobal.AsyFreshAllAccountStatus(loginData.AccountID);
                    // 处理结果
                    SetLab("添加代理 " + loginData.AccountName + " 成功", false);
                }
                else if (foo.Status == ResultStaus.MultipleLoginError)
                {
                    // Each known failure status gets its own red message.
                    SetLab("添加代理 子账号失败, 代理账户已被其他浏览器登录", true);
                }
                else if (foo.Status == ResultStaus.AccError)
                {
                    SetLab("添加代理 " + loginData.AccountName + " 子账号失败, 账户与代理信息不匹配!", true);
                }
                else
                {
                    // Any other status, including success without data, shows only the account
                    // name in red.
                    SetLab("添加代理 " + loginData.AccountName, true);
                }
            }
            catch (Exception ex)
            {
                // Exceptions show a generic failure and are logged with the full exception.
                SetLab("添加代理 失败", true);
                BidShenmaClientLog.Client.Print.Error("【添加子账户】\r\n", ex);
            }
            finally
            {
                base.Dispatcher.Invoke(delegate
                {
                    Button_AddAccount.IsEnabled = true;
                });
            }
        }

        /// <summary>
        /// Writes msg to Lable_Ts from any thread through Dispatcher.Invoke, which waits until the
        /// UI thread has applied it; isErro picks red and anything else green, so SetLab("") also
        /// resets the color to green.
        /// </summary>
        private void SetLab(string msg, bool isErro = false)
        { 
            base.Dispatcher.Invoke(delegate
            {
                this.Lable_Ts.Content = msg;
                if (isErro)
                {
                    this.Lable_Ts.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                }
                else 
                {
                    this.Lable_Ts.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Green);
                }
            });
        }


        /// <summary>
        /// Case-sensitive substring match on the account name or the decimal text of the account
        /// ID; for example, filter "12" keeps an account with ID 51234 even if its name lacks "12".
        /// </summary>
        private static bool MatchesFilter(object obj, string filter)
        {
            MBAccountAddView psr = obj as MBAccountAddView;
            if (psr.AccountName.Contains(filter) || psr.AccountID.ToString().Contains(filter))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
