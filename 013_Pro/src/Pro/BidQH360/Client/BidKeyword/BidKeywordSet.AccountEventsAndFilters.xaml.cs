/*
 * Responds to account, filter, search and bid-engine events for the keyword bidding screen of this
 * partial control. Deleting or selecting an account updates the shared DbKey.Key and queues
 * LoadKeywordData on taskQueueManager; a selection change also queues LoadAccountTask after it,
 * which checks the account's stored data and then saves the current key as the user's default in
 * an ini file. Filter and search handlers ask SetMainManager to rebuild its filters and then show,
 * fill or hide the matching parts of aFilterControl. Log and bid-update events are marshalled to
 * the UI thread before they are written into the log documents or copied onto the keyword's
 * display model.
 */
using Jwsem.MainSDK.V2.MyModels.User;
using Jw.Common;
using Jwsem.qh360api;
using Pro.BidQH360.AccountManager;
using Pro.BidQH360.BidManager;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.BidKeyword.Editor;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.Controls;
using Pro.BidQH360.Client.ExControls.UserControls.Filter;
using Pro.BidQH360.Common;
using Pro.BidQH360.Common.BidOperation;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.Bidding;
using Pro.Bidding.BidEnum;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Enum;
using static Pro.Bidding.Enum.BidEnum;
using Pro.Bidding.Model.Common;
using Pro.Bidding.Model.Manager;
using Pro.Bidding.SQLite;
using Pro.Common;
using Pro.Common.FileHelper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pro.BidQH360.Client.BidKeyword
{

    /// <summary>
    /// BidKeywordSet.xaml 的交互逻辑
    /// </summary>
    public partial class BidKeywordSet : UserControl
    {
        #region AccountList_Account_DeleteEvent
        /// <summary>
        /// Handles removal of an account from the account list. The account's data is always queued
        /// for deletion, but the keyword grid reloads only when the removed account is the one
        /// shown, or when no account is shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AccountList_Account_DeleteEvent(object sender, AccountEventArgs args)
        {
            try
            {
                MBidAccount curAccount = args.Account;

                // An event without an account is ignored, so nothing is deleted or reloaded.
                if (curAccount == null)
                {
                    return;
                }

                // The delete request is sent before the key check, so it happens whichever account
                // is currently shown.
                BidDeleteDataOper.AsyDeleteAccount(curAccount.AccountId);

                // Example: with Key "123", deleting account 123 clears the key and reloads;
                // deleting account 456 leaves the key and the grid unchanged.
                if (String.IsNullOrEmpty(DbKey.Key) || DbKey.Key == curAccount.AccountId.ToString())
                {
                    DbKey.Key = String.Empty;

                    // LoadKeywordData is queued with no arguments, so it reads the now-empty
                    // DbKey.Key.
                    FIFOTaskItem item = new FIFOTaskItem(LoadKeywordData, null);
                    taskQueueManager.AddTask(item);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failure here does not reach the
                // account list that raised the event.
                BidQH360ClientLog.Client.Print.Error("AccountList_Account_DeleteEvent", ex);
            }
        } 
        #endregion

        #region AccountList_SelectedChanged_Event
        /// <summary>
        /// Handles a new account selection by switching the shared key, reporting the use, starting
        /// the long-pull connection, and then queueing the keyword load followed by the account
        /// check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AccountList_SelectedChanged_Event(object sender, AccountEventArgs args)
        {
            try
            {
                // This flag is set before the null check, so it is raised even when the selection
                // is cleared.
                FolderBackupHelper.NeedReload = true;
                
                MBidAccount account = args.Account;

                if (account == null)
                {
                    // A cleared selection resets the centre display and queues no work.
                    BidKeywordHelper.ToDisplayCenter(null);
                    return;
                }

                // The key must change before the tasks are queued, because LoadKeywordData and
                // LoadAccountTask both read DbKey.Key when they run.
                DbKey.Key = account.AccountId.ToString();

                // Records the account's use together with the product type and the account id.
                APIServiceV2.AsynRecordUsing(new RecordUsing() { Plat = 1, Proid = AppGlobal.ProductType, Accid = account.AccountId });

                // The long-pull connection is started through the main form, using the account's
                // keyword-task and account-task URLs.
                InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                {
                    MQHelper.StartLongPullConnect(account.LongKeywordTaskUrl, account.LongAccountTaskUrl);
                });

                // Queued first, so the keyword data for the new key is loaded before the account
                // task below runs.
                FIFOTaskItem itemSelectedChanged = new FIFOTaskItem(LoadKeywordData, null);
                taskQueueManager.AddTask(itemSelectedChanged);

                // The account is passed as the task's argument and arrives in LoadAccountTask as
                // args[0].
                FIFOTaskItem finishItem = new FIFOTaskItem(LoadAccountTask, account);
                taskQueueManager.AddTask(finishItem);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("AccountList_SelectedChanged_Event", ex);
            }
        } 
        #endregion

        /// <summary>
        /// Queued task that runs after a selection change. If an account is given and has no local
        /// bid data, it looks up the stored account and shows a prompt when none is found; it then
        /// saves the current key as the user's default in every case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadAccountTask(object[] args)
        {
            // Only a single-argument call is inspected; any other call skips straight to
            // SaveDefaultLoadKey.
            if (args != null && args.Length == 1)
            {
                MAccount account = args[0] as MAccount;
                
                if (account != null)
                {
                    bool isLocalBid = false;

                    // In editor-bid mode, an account whose id is present in BidBalancePriceCache
                    // counts as a local bid, and the store lookup below is skipped for it.
                    if (AppGlobal.IsEditorBid)
                    {
                        if (BidKeywordHelper.BidBalancePriceCache.Count > 0)
                            isLocalBid = BidKeywordHelper.BidBalancePriceCache.ContainsKey(DbKey.Key.ToLong());
                    }

                    if (!isLocalBid)
                    {
                        // A null result means nothing is stored for the current key, and the user
                        // is then shown a prompt.
                        MAccount accountListModel = BAccount.GetList(DbKey, EAccount.AccountID);

                        if (accountListModel == null)
                        {
                            // Dispatcher.Invoke runs the dialog on the control's UI thread,
                            // whichever thread runs the queued task, and it waits until the dialog
                            // closes.
                            this.Dispatcher.Invoke(() =>
                            {
                                try
                                {
                                    string msg = PromptMessage.StoreYmlContext;

                                    // Users who have not paid get the free-version text added
                                    // after four spaces.
                                    if (!AppGlobal.CurrentUser.Ispay)
                                        msg += "    " + PromptMessage.FreeVersionStoreContext;

                                    PopWindow mwindow = new PopWindow(msg);
                                    mwindow.ShowDialog();
                                }
                                catch { }
                            });
                        }
                    }
                }
            }

            // Runs even when args are missing or the account was not an MAccount.
            SaveDefaultLoadKey();
        }

        /// <summary>
        /// Writes SetMainManager.CurrentDBKey.Key to the user's ini file as the default account
        /// folder, but only when it differs from AppGlobal.DefaultLoadKey.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveDefaultLoadKey()
        {
            try
            {
                // A missing or empty current key writes nothing.
                if (SetMainManager.CurrentDBKey != null
                    && !string.IsNullOrEmpty(SetMainManager.CurrentDBKey.Key))
                {
                    if (AppGlobal.DefaultLoadKey.ToString() != SetMainManager.CurrentDBKey.Key)
                    {
                        string userIniPath = Path.Combine(ManagerFile.UserDataPath, AppGlobal.Context.UserIniFileName);
                        IniFileHelper iniHepler = new IniFileHelper(userIniPath);

                        // The ini key is the product type followed directly by the user id, both
                        // as strings; for example, product type 5 and uid 1001 give "51001".
                        iniHepler.WriteString(AppGlobal.Context.SectionDefaultAccountFolder, AppGlobal.ProductType.ToString() + AppGlobal.CurrentUser.Uid.ToString(), SetMainManager.CurrentDBKey.Key);
                    }
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("CheckAccountFolder", ex);
            }
        }

        #region Button_FilterResult_Click
        /// <summary>
        /// Rebuilds the filter-type conditions for the current key. An empty result clears that
        /// filter and hides the template row; otherwise the row shows the returned text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Button_FilterResult_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                string data = SetMainManager.RefreshFilterAndGetString(ESearchDataType.FilterType, DbKey);

                if (String.IsNullOrEmpty(data))
                {
                    SetMainManager.RefreshSearchByFilterControl(ESearchDataType.FilterType, DbKey, null);

                    aFilterControl.FilterTemplateVisibility = Visibility.Collapsed;
                }
                else
                {
                    aFilterControl.FilterTemplateVisibility = Visibility.Visible;
                    aFilterControl.FilterTemplateContext = data;
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("Button_FilterResult_Click", ex);
            }
        } 
        #endregion

        #region SelectFirstTreeItem
        /// <summary>
        /// Clears the filter-type conditions and then selects the first quick-search tree node.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectFirstTreeItem(object sender, RoutedEventArgs e)
        {
            try
            {
                SetMainManager.RefreshSearchByFilterControl(ESearchDataType.FilterType, DbKey, null);

                // An empty tree makes Items[0] throw, and a first item that is not a
                // TreeViewItemEx leaves subCTreeItem null; both errors are caught and logged
                // below.
                TreeViewItemEx subCTreeItem = Tree_QuickSearchTree.Items[0] as TreeViewItemEx;
                subCTreeItem.IsSelected = true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("Button_ClearFilter_Click", ex);
            }
        } 
        #endregion

        #region ToggleFilterText
        /// <summary>
        /// Applies the search box text as a filter, using its exact-match setting. Empty result
        /// text clears the search filter and hides its row; otherwise the row is shown, filled and
        /// focused.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToggleFilterText(object sender, RoutedEventArgs e)
        {
            try
            {
                string data = SetMainManager.RefreshFilterAndGetString(ESearchDataType.SearchType, DbKey, TextBox_Search.IsExact);

                if (string.IsNullOrEmpty(data))
                {
                    SetMainManager.RefreshSearchByFilterControl(ESearchDataType.SearchType, DbKey, null);

                    aFilterControl.FilterTextVisibility = Visibility.Collapsed;
                }
                else
                {
                    aFilterControl.FilterTextVisibility = Visibility.Visible;
                    aFilterControl.FilterTextContext = data;
                    aFilterControl.Focus();
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("Button_SearchResult_Click", ex);
            }
        } 
        #endregion

        #region ClearSearchText
        /// <summary>
        /// Empties the search box and then removes the search-type conditions for the current key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearSearchText(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox_Search.Text = string.Empty;

                SetMainManager.RefreshSearchByFilterControl(ESearchDataType.SearchType, DbKey, null);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("Button_ClearSearch_Click", ex);
            }
        }
        #endregion

        #region OnToggleButtonChecked
        /// <summary>
        /// Shared Checked handler for toggle buttons, told apart by name. Buttons without a Tag are
        /// ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnToggleButtonChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // OriginalSource is used so that the button that raised the routed event is found
                // even when the handler sits on a parent element.
                System.Windows.Controls.Primitives.ToggleButton clickButton = e.OriginalSource as System.Windows.Controls.Primitives.ToggleButton;

                if (clickButton == null || clickButton.Tag == null) return;

                if (clickButton.Name == "Button_Analyse")
                {
                    SetMainManager.DoIsAnalyse(clickButton);
                }

                if (clickButton.Name == "Button_def")
                {
                    // The cancel flag is reset before a bid run starts, so a cancel left over from
                    // an earlier run does not stop this one.
                    BidShowRankManager.IsCancel = false;

                    SetMainManager.DoBidActivity(clickButton);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("Button_StartBid_Click", ex);
            }
        } 
        #endregion

        #region RemoveFilterLabel 筛选标签
        /// <summary>
        /// Removes one column filter: it clears the current column filter, refreshes the
        /// header-type search for that column, drops the first HeaderList entry for the column and
        /// removes the label from the panel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveFilterLabel(object sender, RoutedEventArgs e)
        {
            try
            {
                ColumnSearchManager.CurrentFilter = null;

                FilterLabel filterLabel = sender as FilterLabel;
                // A sender that is not a FilterLabel gives null here, and the resulting exception
                // is caught and logged.
                SetMainManager.RefreshSearchByFilterControl(ESearchDataType.HeaderType, DbKey, filterLabel.FilterColumn);

                // Stops after the first match, so only one entry per column is removed.
                for (int i = 0; i < aFilterControl.HeaderList.Count; i++)
                {
                    if (aFilterControl.HeaderList[i].FilterColumn == filterLabel.FilterColumn)
                    {
                        aFilterControl.HeaderList.RemoveAt(i);
                        break;
                    }
                }

                filterLabel.Visibility = System.Windows.Visibility.Collapsed;
                aFilterControl.MainWrapPanel.Children.Remove(filterLabel);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("FilterTextChangedEvent", ex);
            }
        } 
        #endregion

        #region CrossUnCheckBox_Click
        /// <summary>
        /// Clears every search and filter condition: the search text, the current column filter,
        /// the keyword search list and all header labels, then refreshes once with no type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CrossUnCheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (TextBox_Search.Text != String.Empty)
                {
                    TextBox_Search.Text = String.Empty;
                }

                ColumnSearchManager.CurrentFilter = null;
                SetMainManager.DataSearchKeyword.Clear();
                // Assumes the header labels are the first children of the panel, one for each
                // HeaderList entry; it must run before HeaderList.Clear, because it uses that
                // count.
                aFilterControl.MainWrapPanel.Children.RemoveRange(0, aFilterControl.HeaderList.Count);
                aFilterControl.HeaderList.Clear();

                // default(ESearchDataType) is the enum's zero value.
                SetMainManager.RefreshSearchByFilterControl(default(ESearchDataType), DbKey, null);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("RemoveFilterType", ex);
            }
        } 
        #endregion

        /// <summary>
        /// Sends each bid log message to the log document for its position type. BeginInvoke queues
        /// this on the UI thread without making the caller wait.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPrintLog(object sender, BidPrintLogEvent e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                switch (e.PostionType)
                {
                    // PC left, mobile and PC customer messages all go to the same main log.
                    case EPostionType.PCLeft:
                        {
                            FlowDocument_Log.OnPrintLog(e.Message);
                        }
                        break;
                    case EPostionType.Mobile:
                        {
                            FlowDocument_Log.OnPrintLog(e.Message);
                        }
                        break;
                    case EPostionType.PCCustomer:
                        {
                            FlowDocument_Log.OnPrintLog(e.Message);
                        }
                        break;
                    case EPostionType.BaiduSMS:
                        {
                            FlowDocument_LogBaiduSMS.OnPrintLog(e.Message);
                        }
                        break;
                    case EPostionType.MobileAssistantSMS:
                        {
                            FlowDocument_LogMobileAssistantSMS.OnPrintLog(e.Message);
                        }
                        break;
                    case EPostionType.HFKUrl:
                        {
                            FlowDocument_LogHFK.OnPrintLog(e.Message);
                        }
                        break;
                    case EPostionType.ActionReport:
                        {
                            FlowDocument_LogBidReport.OnPrintLog(e.Message);
                        }
                        break;
                    // Unmatched position types are written only to the client event log.
                    default:
                        {
                            //未知日志类型，请查看
                            BidQH360ClientLog.Client.BidEvent.InfoFormat("未知日志类型，请查看:" + e.Message);
                        }
                        break;
                }
            }));
        }

        #region OnBidUpdateUI

        /// <summary>
        /// Routes a bid-engine UI update by its type. Looking-type updates only refresh the keyword
        /// row, and the current/next variant also updates the rank display. Report updates go only
        /// to NotifyBidStatus, and every other type runs the general handler and the pause index
        /// before refreshing the row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBidUpdateUI(object sender, BidUpdateUIEvent e)
        {
            try
            {
                if (e.UIOperType == EBidUpdateUIType.CurNextLookingTypeCustomerForKeyword)
                {
                    RefreshKeywordDisplay(sender, e);
                    ShowRank_TaskChange(sender);
                }
                else if (e.UIOperType == EBidUpdateUIType.LookingTypeCustomerForKeyword)
                {
                    RefreshKeywordDisplay(sender, e);
                }
                else if (e.UIOperType == EBidUpdateUIType.Report)
                {
                    NotifyBidStatus(e);
                }
                else
                {
                    HandleBidUpdateUI(e);
                    UpdateBidPauseIndex(e);
                    RefreshKeywordDisplay(sender, e);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("Button_StartBid_Click", ex);
            }
        } 
        #endregion

        /// <summary>
        /// Copies an update onto the keyword's display model on the main form's thread. Keywords
        /// with no display data are skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshKeywordDisplay(object sender, BidUpdateUIEvent e)
        {
            if (BBidKeyword.GetDisplayData(e.KeywordId) == null) return;

            InvokeHelper.Invoke(SetMainManager.MainForm, () =>
            {
                // The display data is looked up again inside the invoke, at the time it runs.
                // Mobile updates go to ApplyKeywordUpdate, and all other devices go to
                // ApplyUpdateToView.
                if (e.Device == EDeviceType.Mobile) ApplyKeywordUpdate(BBidKeyword.GetDisplayData(e.KeywordId), e);
                else ApplyUpdateToView(BBidKeyword.GetDisplayData(e.KeywordId), e);
            });
        }

        /// <summary>
        /// Copies only the parts of the update whose Is… flag is set, so fields the event does not
        /// carry keep their current values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyUpdateToView(MBidKeywordView keywordView, BidUpdateUIEvent e)
        {
            // An ad-position update replaces the current position together with every ad URL and
            // the snapshot path taken from it.
            if (e.IsAdPostion && e.AdPostion != null)
            {
                keywordView.PCMadpostionCur = e.AdPostion;
                keywordView.PreAdUrl = e.AdPostion.PreAdUrl;
                keywordView.BidUrl = e.AdPostion.BidUrl;
                keywordView.LastAdUrl = e.AdPostion.LastAdUrl;
                keywordView.FirstAdUrl = e.AdPostion.FirstAdUrl;
                keywordView.SecAdUrl = e.AdPostion.SecAdUrl;
                keywordView.ThdAdUrl = e.AdPostion.ThdAdUrl;
                keywordView.FourAdUrl = e.AdPostion.FourAdUrl;
                keywordView.FifAdUrl = e.AdPostion.FifAdUrl;
                keywordView.PCSnapShotPath = e.AdPostion.FileHtml;
            }
            if (e.IsBiddingPause) keywordView.BiddingPause = e.BiddingPause;
            if (e.IsBiddingStatus) keywordView.BiddingStatus = e.BiddingStatus;
            // CompleteStatus and Status both write Status; if both flags are set, the later Status
            // assignment wins.
            if (e.IsCompleteStatus) keywordView.Status = e.CompleteStatus;
            if (e.IsInitMobilePrice) keywordView.InitMBPrice = e.InitMobilePrice;
            if (e.IsInitPcPrice) keywordView.InitPCPrice = e.InitPcPrice;
            if (e.IsKeywordStatus) keywordView.OnlineStatus = e.KeywordStatus;
            if (e.IsMobilePrice) keywordView.MBPrice = e.MobilePrice;
            if (e.IsMobileRatio) keywordView.PriceRatio = e.MobileRatio;
            if (e.IsPcPrice) keywordView.PCPrice = e.PcPrice;
            if (e.IsFirstAdPostion) keywordView.PCMadpostionOrg = e.FirstAdPostion;
            if (e.IsPostionChange) keywordView.PostionChange = e.PostionChange;
            // One price change value is written to both the mobile and the PC change fields.
            if (e.IsPriceChange)
            {
                keywordView.MBPriceChange = e.PriceChange;
                keywordView.PCPriceChange = e.PriceChange;
            }
            if (e.IsStatus) keywordView.Status = e.Status;
            if (e.IsCompleteTime) keywordView.FinishDate = e.CompleteTime;
            if (e.IsLookingType)
            {
                // The view object is locked while IsNotPCShowing is set. Only ChangeAD marks the
                // PC ad as showing; every other looking type sets it to not showing.
                lock (keywordView)
                {
                    if (e.LookingType == EPostionType.ChangeAD) keywordView.IsNotPCShowing = false;
                    else keywordView.IsNotPCShowing = true;
                }
            }
            if (e.IsChangeDefaultRegion)
            {
                keywordView.DefaultRegion = e.DefaultRegion;
                // The rule description is rebuilt after the region changes, so it reflects the new
                // default region.
                keywordView.SetRuleDescript();
            }
            // Report metrics: counts are copied as they are, while costs and rates are rounded to
            // two decimals with Math.Round, which rounds midpoints to even by default.
            if (e.IsShowReport)
            {
                keywordView.RClick = e.RClick;
                keywordView.RCost = Math.Round(e.RCost, 2);
                // CTR becomes text with a percent sign; for example, 3.456 gives "3.46%".
                keywordView.RVCtr = Math.Round(e.RCtr, 2).ToString() + "%";
                keywordView.RCpc = Math.Round(e.RCpc, 2);
                keywordView.RImpression = e.RImpression;

                keywordView.Conversation = e.Conversation;
                keywordView.SumConversation = e.SumConversation;
                keywordView.Customer = e.Customer;
                keywordView.SumCustomer = e.SumCustomer;
                keywordView.Message = e.Message;
                keywordView.SumMessage = e.SumMessage;
                keywordView.ConversationCost = Math.Round(e.ConversationCost, 2);
                keywordView.SumConversationCost = Math.Round(e.SumConversationCost, 2);
                keywordView.CustomerCost = Math.Round(e.CustomerCost, 2);
                keywordView.SumCustomerCost = Math.Round(e.SumCustomerCost, 2);
                keywordView.MessageCost = Math.Round(e.MessageCost, 2);
                keywordView.SumMessageCost = Math.Round(e.SumMessageCost, 2);

                keywordView.Itr = Math.Round(e.Itr, 2);
                keywordView.Car = Math.Round(e.Car, 2);
                keywordView.Wsr = Math.Round(e.Wsr, 2);

                keywordView.ClickWx = e.ClickWx;
                keywordView.ClickWxCost = Math.Round(e.ClickWxCost, 2);

                keywordView.ClickBtnWx = e.ClickBtnWx;
                keywordView.ClickBtnWxCost = Math.Round(e.ClickBtnWxCost, 2);

                keywordView.CopyWx = e.CopyWx;
                keywordView.CopyWxCost = Math.Round(e.CopyWxCost, 2);

                keywordView.OpenWx = e.OpenWx;
                keywordView.OpenWxCost = Math.Round(e.OpenWxCost, 2);

                keywordView.ScanWx = e.ScanWx;
                keywordView.ScanWxCost = Math.Round(e.ScanWxCost, 2);

                keywordView.Submit = e.Submit;
                keywordView.SubmitCost = Math.Round(e.SubmitCost, 2);

                keywordView.Phone = e.Phone;
                keywordView.PhoneCost = Math.Round(e.PhoneCost, 2);

                keywordView.Download = e.Download;
                keywordView.DownloadCost = Math.Round(e.DownloadCost, 2);

                keywordView.Register = e.Register;
                keywordView.RegisterCost = Math.Round(e.RegisterCost, 2);

                keywordView.Login = e.Login;
                keywordView.LoginCost = Math.Round(e.LoginCost, 2);

                keywordView.Dialogue = e.Dialogue;
                keywordView.DialogueCost = Math.Round(e.DialogueCost, 2);

                keywordView.Cart = e.Cart;
                keywordView.CartCost = Math.Round(e.CartCost, 2);

                keywordView.Order = e.Order;
                keywordView.OrderCost = Math.Round(e.OrderCost, 2);

                keywordView.Payment = e.Payment;
                keywordView.PaymentCost = Math.Round(e.PaymentCost, 2);

                keywordView.Signup = e.Signup;
                keywordView.SignupCost = Math.Round(e.SignupCost, 2);

                keywordView.Activity = e.Activity;
                keywordView.ActivityCost = Math.Round(e.ActivityCost, 2);

                keywordView.TConv1 = e.TConv1;
                keywordView.TConv1Cost = Math.Round(e.TConv1Cost, 2);

                keywordView.TConv2 = e.TConv2;
                keywordView.TConv2Cost = Math.Round(e.TConv2Cost, 2);

                keywordView.TConv3 = e.TConv3;
                keywordView.TConv3Cost = Math.Round(e.TConv3Cost, 2);

                // An average rank of 0 is shown as the unknown-rank text.
                if (e.AvgRank == 0)
                {
                    keywordView.AvgRank = "排名未知";
                }
                else
                {
                    // The "#00.0#" format gives at least two integer digits and one or two
                    // decimals; for example, 3.5 gives "03.5" and 7 gives "07.0".
                    keywordView.AvgRank = e.AvgRank.ToString("#00.0#");
                }
            }
            // The maximum PC bid price is applied outside the report block, so it updates even
            // without report data.
            if (e.IsMaxBidPCPrice) keywordView.MaxBidPCPrice = e.MaxBidPCPrice;
        }

    }
}
