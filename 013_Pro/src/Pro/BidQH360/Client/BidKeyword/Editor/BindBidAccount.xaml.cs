using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Jw.Common;
using System.Threading;
using Jwsem.AdSDK;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Common;
using Pro.Bidding.Model.Common;
using Jwsem.MainSDK.V2.MyEnums;
using Pro.BidQH360.AccountManager;
using Pro.BidQH360.Client.ExControls.Windows;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// BindBidAccount.xaml 的交互逻辑
    /// </summary>
    public partial class BindBidAccount : PopupWindow
    {
        /// <summary>
        /// Occurs when an account has been bound.
        /// </summary>
        public event AccountEventHandler Account_AddEvent;

        /// <summary>
        /// Initializes a new instance of the <see cref="BindBidAccount"/> class.
        /// </summary>
        public BindBidAccount()
        {
            InitializeComponent();
            this.Loaded += BindBidAccount_Loaded;
        }

        /// <summary>
        /// Handles the Loaded event of the BindBidAccount control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void BindBidAccount_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // When no user is logged in, the list stays empty, but search is still wired up.
                if (AppGlobal.CurrentUser != null)
                    ListView_PlatformAccount.ItemsSource = AppGlobal.CurrPlatAccounts;
                // SearchText is passed as the callback that the search box invokes with its text.
                TextBox_Plat_Search.SetSearchInfo(SearchText);
            }
            catch (Exception ex)
            {
                Pro.Common.Log.CommonLog.ServicesAPI.Print.Error("GetMainAccountAsync", ex);
            }
        }

        /// <summary>
        /// Platforms the account list double click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void Platform_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The row Border handles MouseLeftButtonDown, so a single click does nothing. Only the
            // second press of a double click binds the account.
            if (e.ClickCount == 2 && e.LeftButton == MouseButtonState.Pressed)
            {
                var sender_btn = sender as Border;
                var account = sender_btn.Tag as MBidAccount;
                if (account == null)
                    return;

                BindAccount(account);
            }
        }

        /// <summary>
        /// Handles the Click event of the Association_Click control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void Association_Click(object sender, RoutedEventArgs e)
        {
            var sender_btn = sender as Button;
            if (sender_btn == null)
                return;
            var account = sender_btn.Tag as MBidAccount;
            if (account == null)
                return;

            BindAccount(account);
        }

        /// <summary>
        /// Binds the account.
        /// </summary>
        /// <param name="account">The account.</param>
        private void BindAccount(MBidAccount account)
        {
            // The bind call and its result handling run on a thread-pool thread, so the UI stays
            // responsive. For that reason, every UI touch below goes through a dispatcher or
            // through InvokeHelper.
            ThreadPool.QueueUserWorkItem(n =>
            {
                try
                {
                    //绑定百度账号
                    var result = APIServiceV2.ActiveBidAcc(new Jwsem.MainSDK.V2.MyModels.User.AccAdd()
                    {
                         Aid = account.AccountId,
                          AName = account.AccountName,
                           LName = account.AccountName,
                            Proid = (EProduct)113,
                             Plat = (EPlatform)Jw.Common.EBidType.baidu,
                             AccessToken = account.AccessToken
                    });
                    if (result.status== ResutStatus.成功)
                    {
                        // The account list is refreshed before the event is raised, so handlers
                        // see the new account in AppGlobal.CurrentAccounts. IsFirstAdd is true
                        // only when that count is exactly 1 after the refresh.
                        AppGlobal.FreshAccountList();
                        // Handlers are invoked on the worker thread, not the UI thread.
                        if (Account_AddEvent != null)
                            Account_AddEvent(this, new AccountEventArgs() { Account = account, IsFirstAdd = AppGlobal.CurrentAccounts.Count == 1, IsShowDownLoadTip = true });
                    }
                    else
                    {
                        // Only the status codes 10007 and 100905 are treated as a permission
                        // refusal that opens the upgrade window. Every other failure shows the
                        // server's description, or a generic text when the description is empty.
                        if (result.head.s != 10007 && result.head.s != 100905)
                        {
                            ShowMessage(string.IsNullOrEmpty(result.head?.des) ? "未知错误" : result.head?.des);
                            return;
                        }

                        ShowPermissionDeniedWindow(account);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are only logged here. A failed call therefore gives the user no
                    // message.
                    BidQH360ClientLog.Client.Print.Error("uer", ex);
                }
            });
        }

        /// <summary>
        /// Shows the permission denied window.
        /// </summary>
        /// <param name="account">The account.</param>
        private void ShowPermissionDeniedWindow(MBidAccount account)
        {
            // The upgrade window is shown on the main form's thread and owned by the main form,
            // not by this popup.
            InvokeHelper.Invoke(SetMainManager.MainForm, new Action(() => PaymentManager.ShowPermissionDeniedWindow(SetMainManager.MainForm)), "", 0);
        }

        /// <summary>
        /// Shows the message.
        /// </summary>
        /// <param name="message">The message.</param>
        private void ShowMessage(string message)
        {
            // Dispatcher.Invoke blocks the worker thread until the dialog closes.
            this.Dispatcher.Invoke(() => { MessageDialog.Show(message, "提示"); });
        }

        /// <summary>
        /// Searches the text.
        /// </summary>
        /// <param name="text">The text.</param>
        private void SearchText(string text)
        {
            // Replacing Filter re-evaluates the whole list on each search. The match is
            // case-sensitive and ordinal on the name, the ID digits, or the pinyin.
            ListView_PlatformAccount.Items.Filter = new Predicate<object>(obj =>
            {
                var searchObj = obj as MBidAccount;
                // This assumes every item is an MBidAccount whose AccountName and
                // AccountNamePinyin are non-null.
                if (searchObj.AccountName.Contains(text)
                    || searchObj.AccountId.ToString().Contains(text)
                    || searchObj.AccountNamePinyin.Contains(text))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            });
        }
    }
}
