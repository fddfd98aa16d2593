/*
 * A popup window that lists the Sogou accounts currently in use and those from the account
 * history, with their counts and the account quota. The constructor starts a background thread
 * that fetches the history, and it also hooks the Loaded event to fill in the current accounts.
 * Both paths read from and write to the shared AppGlobal state. The worker thread stores the
 * fetched history in AppGlobal.UserHistoryAccounts and then passes every control update to the UI
 * thread through the Dispatcher. Both paths fill the current-accounts grid, so it is filled
 * whichever of them finishes first.
 */
using System;
using System.Threading;
using System.Windows;
using Jw.Common;
using Jwsem.MainSDK;
using Jwsem.MainSDK.Api;
using Pro.Bidding.Model.Common;
using Pro.BidSogou.Client.Common;
using Pro.BidSogou.Client.ExControls.Windows;
using Pro.BidSogou.Common;

namespace Pro.BidSogou.Client.BidKeyword.Editor
{
    /// <summary>
    /// AccountAddDetail.xaml 的交互逻辑
    /// 账户添加详情
    /// </summary>
    public partial class AccountAddDetail : PopupWindow
    {
        public AccountAddDetail()
        {
            InitializeComponent();

            //加载历史账户
            var thread = new Thread(GetHistoryAccountList) {IsBackground = true};
            // The fetch can finish before or after the window loads, and either order leaves the
            // grids filled. IsBackground keeps this thread from holding the process open after the
            // window's app exits.
            thread.Start();
            //拿到界面当前账户
            Loaded += ViewShow;
        }

        /// <summary>
        /// 拿到界面当前账户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewShow(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null list leaves the grid and the count label untouched, rather than showing
                // zero.
                if (AppGlobal.CurrentAccounts != null)
                {
                    DataGrid_Current.ItemsSource = AppGlobal.CurrentAccounts;
                    Label_CurrentCount.Content = AppGlobal.CurrentAccounts.Count;
                }

                // The label shows the per-account quota for Sogou when a user is logged in, and
                // the fallback text otherwise.
                if (AppGlobal.CurrentUser != null)
                    Label_Count.Content =
                        AppGlobal.CurrentUser.GetPerAccTotalCountByPT(EPlatform.Sogou);
                else
                {
                    Label_Count.Content = "未登陆";
                }
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error("请求当前账户失败", ex);
            }
        }



        /// <summary>
        /// 加载历史账户
        /// </summary>
        private void GetHistoryAccountList()
        {
            try
            {
                //加载历史账户
                var mResult =
                    new UserService().GetAccListHistory(new[] {EPlatform.Sogou});

                // On a failed status or an empty body, the method logs and returns, so the history
                // grid and its count stay unset.
                if (mResult.Status != EResutStatus.Ok || mResult.Body == null)
                {
                    BidSogouClientLog.Client.Print.Error("加载历史账户失败:" + mResult.Status);
                    return;
                }

                // This global is set on the worker thread before the dispatch, because the queued
                // lambda reads it again for the added-accounts total.
                AppGlobal.UserHistoryAccounts = mResult.Body;
                // WPF controls may only be touched on the thread that owns them. BeginInvoke
                // queues the updates there and returns at once, so the worker thread ends right
                // after this call.
                Dispatcher.BeginInvoke(new Action(() =>
                                                      {
                                                          if (AppGlobal.CurrentAccounts != null)
                                                          {
                                                              DataGrid_Current.ItemsSource = AppGlobal.CurrentAccounts;
                                                              Label_CurrentCount.Content =
                                                                  AppGlobal.CurrentAccounts.Count;
                                                          }

                                                          var mBidAccounts =
                                                              new MBidAccounts();
                                                          // Each history entry becomes a bid account that
                                                          // carries only its id and name, so that it can be
                                                          // bound to the grid.
                                                          foreach (var item in mResult.Body)
                                                          {
                                                              var tbidaccount =
                                                                  new MBidAccount
                                                                      {
                                                                          AccountId=item.AccID,
                                                                          AccountName=item.AccName
                                                                      };

                                                              mBidAccounts.Add(tbidaccount);
                                                          }
                                                          DataGrid_History.ItemsSource = mBidAccounts;
                                                          Label_HistoryCount.Content =
                                                              mBidAccounts.Count;

                                                          // The added-accounts label holds the user's accounts
                                                          // plus the history accounts. For example, 3 plus 5
                                                          // shows 8.
                                                          if (AppGlobal.UserProductPermission != null
                                                              && AppGlobal.UserAccounts != null && AppGlobal.CurrentUser!=null)
                                                          {
                                                              Label_Count.Content =
                                                                  AppGlobal.CurrentUser.GetPerAccTotalCountByPT(
                                                                      EPlatform.Sogou);
                                                              Label_Added.Content =
                                                                  AppGlobal.UserAccounts.Count +
                                                                  AppGlobal.UserHistoryAccounts.Count;

                                                          }
                                                      }));
            }
            catch (Exception ex)
            {
                // This catch covers only the fetch and the queuing. The queued lambda runs later
                // on the UI thread, outside this try block.
                BidSogouClientLog.Client.Print.Error("请求当前账户失败", ex);
            }
        }

    }
}
