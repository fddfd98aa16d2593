/*
 * Handles account events and filter controls for the keyword bidding view, and applies incoming
 * bid updates to keyword rows. Account add, select, delete and switch handlers set or clear the
 * shared CurrentDbKey, then queue LoadClientData on TaskQueue so the reload runs off the UI
 * thread. Filter handlers store the search state for the current key through SetMainManager and
 * keep the filter control's labels in line with it. Bid update events are routed by type, and each
 * row is changed on the main form's thread; a field changes only when its matching flag on the
 * event is set.
 */
using Pro.BidShenma.Client.BidKeyword.Editor;
using Jw.Common;
using Jwsem.MainSDK.V2.MyModels.User;
using Pro.Bidding;
using Pro.Bidding.BidEnum;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Enum;
using static Pro.Bidding.Enum.BidEnum;
    using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using Pro.BidShenma.AccountManager;
using Pro.BidShenma.BidManager;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.UserControls.Filter;
using Pro.BidShenma.Common;
using Pro.BidShenma.Common.BidOperation;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.Common.FileHelper;
using System;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using FIFOTaskItem = Pro.BidQH360.Common.FIFOTaskItem;

namespace Pro.BidShenma.Client.BidKeyword
{
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Markup;

    /// <summary>
    /// BidKeywordSet.xaml 的交互逻辑
    /// </summary>
    public partial class BidKeywordSet : UserControl
    {
        #region "账户"

        /// <summary>
        /// Handles two kinds of add. On a first add, the new account becomes the current one and
        /// the view reloads. On a later add, CurrentDbKey is left alone and only that account's
        /// status is refreshed.
        /// </summary>
        private void AccountList_Account_AddEvent(object sender, AccountEventArgs args)
        {
            try
            {
                // On a first add, a null account resets the display through ToDisplayCenter(null)
                // and stops there, before CurrentDbKey is touched.
                if(args.IsFirstAdd)
                {
                    MBidAccount maccount = args.Account;

                    if (maccount == null)
                    {
                        BidKeywordHelper.ToDisplayCenter(null);
                        return;
                    }

                    // The database key is the account id as text, so account 1001 gives key
                    // "1001". The same format is used in the delete handler's comparison.
                    var dbKey = $"{maccount.AccountId}";
                    CurrentDbKey.Key = dbKey;
                    // Dispatcher.Invoke blocks until the UI thread has run this. The quick-search
                    // state is built from the account-name box, the search box and its exact-match
                    // flag, and the filter template text, all read on the UI thread.
                    Dispatcher.Invoke(new Action(() =>
                    {
                        SetMainManager.KeywordSearch_SetQuickSearchStrList(maccount, Tbx_AccountName.Text, TextBox_Search.Text, TextBox_Search.IsExact, aFilterControl.FilterTemplateContext);

                        Button_AddOneButton.Visibility = Visibility.Visible;
                    }));

                    // Only the id and name columns are requested. A null result means no stored
                    // account row was found for the new key.
                    MAccount acconut = BAccount.GetList(CurrentDbKey, new EAccount[] { EAccount.AccountId, EAccount.AccountName });
                    if (acconut == null && args.IsShowDownLoadTip)
                    {
                        Dispatcher.Invoke(new Action(() => {

                            ShowMessageTip((int)EResultCode.Success, "账户完成下载成功");
                        }));
                    }

                    //重新取出客户端数据通过异步队列
                    FIFOTaskItem taskItem = new FIFOTaskItem(LoadClientData, null);
                    // The reload is queued after CurrentDbKey has been set, so the queued load
                    // runs against the new account.
                    TaskQueue.AddTask(taskItem);
                }
                else
                {
                    // On a later add, a null account is ignored and no reset of the display is
                    // made.
                    MBidAccount maccount = args.Account;

                    if (maccount == null)
                        return;

                    // A separate key with the current Type but this account's id, so the lookup
                    // below targets the added account and CurrentDbKey keeps pointing at the
                    // selected one.
                    var curkey = new DBKey()
                    {
                        Type = CurrentDbKey.Type,
                        Key = $"{maccount.AccountId}"
                    };

                    MAccount acconut = BAccount.GetList(curkey, new EAccount[] { EAccount.AccountId, EAccount.AccountName });
                    if (acconut == null)
                    {
                        Dispatcher.Invoke(new Action(() => {

                            ShowMessageTip((int)EResultCode.Success, "账户完成下载成功");
                        }));
                    }

                    //异步刷新当前账户状态
                    AppGlobal.AsyFreshAllAccountStatus(maccount.AccountId);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so a failed add leaves CurrentDbKey as it was when the
                // failure happened.
                BidShenmaClientLog.Client.Print.Error("AccountList_Account_AddEvent111", ex);
            }
        }

        /// <summary>
        /// Calls the add handler directly with a null sender, for account adds that don't come from
        /// the account list event.
        /// </summary>
        private void RaiseAccountAdded(AccountEventArgs args)
        {
            AccountList_Account_AddEvent(null, args);
        }

        /// <summary>
        /// Public entry for deletes made outside the account list: it wraps the account in event
        /// args and runs the same handler as the list's delete event.
        /// </summary>
        public void DeleteAccountHandler(MBidAccount maccount)
        {
            AccountEventArgs args = new AccountEventArgs();
            args.Account = maccount;

            AccountList_Account_DeleteEvent(null, args);
        }

        /// <summary>
        /// 删除账户事件处理
        /// </summary>
        private void AccountList_Account_DeleteEvent(object sernder, AccountEventArgs args)
        {
            try
            {
                // A null account means there is nothing to delete, and the view is not reloaded.
                MBidAccount maccont = args.Account;
                if (maccont == null)
                    return;

                //关闭当前账户文件 [Close the current account data file.]
                BidDeleteDataOper.AsyDeleteAccount(maccont.AccountId);

                // The view is reset only when no account is current or the deleted account is the
                // current one. Deleting any other account leaves the view alone. Example: current
                // key "1001", deleted id 1002, so nothing is reloaded.
                if (string.IsNullOrEmpty(CurrentDbKey.Key) || CurrentDbKey.Key == $"{maccont.AccountId}")
                {
                    // The key is cleared before the reload is queued, so the queued load no longer
                    // refers to the deleted account.
                    CurrentDbKey.Key = string.Empty;

                    FIFOTaskItem taskItem = new FIFOTaskItem(LoadClientData, null);
                    TaskQueue.AddTask(taskItem);
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("AccountList_Account_DeleteEvent111", ex);
            }
        }

        /// <summary>
        /// 主窗体切换账户
        /// </summary>
        public void UserAccountChanger()
        {
            // Switching user drops the current account key, then queues a reload in the same way a
            // delete of the current account does.
            CurrentDbKey.Key = string.Empty;

            FIFOTaskItem taskItem = new FIFOTaskItem(LoadClientData, null);
            TaskQueue.AddTask(taskItem);
        }

        /// <summary>
        /// Runs when a different account is picked in the list. It clears the quick-search tree,
        /// makes the picked account current, records usage and queues two tasks: the data reload
        /// and then the download check.
        /// </summary>
        private void AccountList_SelectedChanged_Event(object sender, AccountEventArgs args)
        {
            try
            {
                // Flags the backup helper to reload for the newly selected account.
                FolderBackupHelper.NeedReload = true;

                // The tree is cleared first, so quick-search entries from the old account don't
                // stay visible, even when the new selection is null.
                Dispatcher.Invoke(new Action(() =>
                {
                    Tree_QuickSearchTree.Items.Clear();
                }));

                MBidAccount maccount = args.Account;
                if (maccount == null)
                {
                    BidKeywordHelper.ToDisplayCenter(null);
                    return;
                }

                CurrentDbKey.Key = $"{maccount.AccountId}";

                #region "账户使用记录统计"
                //账户使用记录统计
                RecordUsing recordUsing = new RecordUsing()
                {
                    Plat = 8,
                    Proid = EProduct.BidShenma,
                    Accid = maccount.AccountId
                };
                // The usage record goes out through the async API call, so selection doesn't wait
                // on it.
                APIServiceV2.AsynRecordUsing(recordUsing);
                #endregion

                Dispatcher.Invoke(new Action(() =>
                {
                    Button_AddOneButton.Visibility = Visibility.Visible;
                }));

                //重新取出客户端数据
                FIFOTaskItem taskItem = new FIFOTaskItem(LoadClientData, new object[0]);
                // Queued before the download check below, so the data reload is placed ahead of it
                // in the queue.
                TaskQueue.AddTask(taskItem);
                //检查当前账户数据通过异步队列
                FIFOTaskItem taskItem1 = new FIFOTaskItem(LoadAccountFromTask, new object[] { maccount });
                // The account is passed as the only element, which matches the length check in
                // LoadAccountFromTask.
                TaskQueue.AddTask(taskItem1);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("AccountList_SelectedChanged_Event22", ex);
            }
        }

        /// <summary>
        /// Runs from the task queue. It expects a one-element array holding the account. If no
        /// stored account row exists for CurrentDbKey yet, it shows a "downloading" tip and the
        /// progress bar. In every case it then saves the current key as the default account.
        /// </summary>
        private void LoadAccountFromTask(object[] args)
        {
            #region "检查当前账户是否下载完成"
            //检查当前账户是否下载完成
            if (args != null && args.Length == 1)
            {
                // An element that is not an MAccount gives null here, which skips the download
                // check, but the default key is still saved below.
                MAccount account = args[0] as MAccount;
                if (account != null)
                {
                    bool isDisplayReady = false;

                    //快速显示
                    if (!isDisplayReady)
                    {
                        // Uses CurrentDbKey, not the passed account, so the check reflects
                        // whichever account is current when the task runs.
                        MAccount acconut = BAccount.GetList(CurrentDbKey, new EAccount[] { EAccount.AccountId, EAccount.AccountName });
                        if (acconut == null)
                        {
                            Dispatcher.Invoke(new Action(() =>
                            {
                                ShowMessageTip((int)EResultCode.Success, "正在下载中,请稍后...");

                                // The progress bar is shown only if it is not already visible, so
                                // repeated selections don't stack show calls. Its panel is made
                                // visible through ControlEachOtherManager before ShowProgressBar
                                // runs.
                                if(aProgressBarMainSearch.IsShowing==false)
                                {
                                    ControlEachOtherParam viewAndLogin = new ControlEachOtherParam();
                                    viewAndLogin.StackPanelId = (int)MainFormBaseControlStackPaneEnum.aProgressBarMainSearch;
                                    viewAndLogin.ViewOrLogin = true;
                                    ControlEachOtherManager.ControlStackPaneEntity(viewAndLogin);

                                    aProgressBarMainSearch.ShowProgressBar();
                                }
                            }));
                        }
                    }
                }
            }
            #endregion

            //保存默认加载账户
            SaveDefaultAccountKey();
        }

        /// <summary>
        /// Stores the current account key in an INI file under the user data path, so the same
        /// account can be loaded by default next time. Failures are only logged.
        /// </summary>
        private void SaveDefaultAccountKey()
        {
            try
            {
                // The file is written only when a non-empty current key exists and differs from
                // AppGlobal.DefaultLoadKey, which avoids rewriting an unchanged value.
                if (SetMainManager.CurrentDBKey != null && !string.IsNullOrEmpty(SetMainManager.CurrentDBKey.Key) && AppGlobal.DefaultLoadKey.ToString() != SetMainManager.CurrentDBKey.Key)
                {
                    string iniPath = Path.Combine(ManagerFile.UserDataPath, StringResources.StringTable.GetString(2738));
                    IniFileHelper iniFile = new IniFileHelper(iniPath);
                    // The entry name joins a string-table prefix, the product name and the user's
                    // Uid, so each product and user pair gets its own default. Example: product
                    // BidShenma and Uid 42 give the prefix followed by "BidShenma42".
                    iniFile.WriteString(StringResources.StringTable.GetString(24724), StringResources.StringTable.GetString(46252) + EProduct.BidShenma.ToString() + AppGlobal.CurrentUser.Uid.ToString(), SetMainManager.CurrentDBKey.Key);
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("SaveDefaultAccountKey", ex);
            }
        }

        private void OnStatusIgnored(string name, string value)
        {
        }

        #endregion "账户"

        #region Inline Hanlder

        /// <summary>
        /// Reads the stored template filter for the current account. If it is empty, it clears the
        /// stored template and hides the template area. Otherwise it shows the template text and
        /// focuses the filter control.
        /// </summary>
        private void OnFilterTemplateMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                string quickSearchTemplate = SetMainManager.KeywordSearch_GetQuickSearchStrList(ESearchDataType.Template, CurrentDbKey, false, null);
                if (string.IsNullOrEmpty(quickSearchTemplate))
                {
                    // Resets the stored template entry to null, so an empty template leaves no
                    // stored entry behind.
                    SetMainManager.KeywordSearch_SetQuickSearchStrList(ESearchDataType.Template, CurrentDbKey, null);

                    aFilterControl.FilterTemplateVisibility = Visibility.Collapsed;
                }
                else
                {
                    aFilterControl.FilterTemplateVisibility = Visibility.Visible;

                    aFilterControl.FilterTemplateContext = quickSearchTemplate;

                    //聚焦弹出层
                    aFilterControl.Focus();
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("FilterPopped_Click111", ex);
            }
        }

        /// <summary>
        /// 全部
        /// </summary>
        private void OnQuickSearchTreeReset(object sender, RoutedEventArgs e)
        {
            try
            {
                #region "设置全部快选文本"

                // Clears the stored template filter for the current account, then selects the
                // first tree item, which acts as the "all" entry.
                SetMainManager.KeywordSearch_SetQuickSearchStrList(ESearchDataType.Template, CurrentDbKey, null);

                // Needs at least one item in the tree. An empty tree throws here, and the
                // exception is logged by the catch below.
                TreeViewItemEx allQuickSearchTexObj = (TreeViewItemEx)Tree_QuickSearchTree.Items[0];
                allQuickSearchTexObj.IsSelected = true;

                #endregion
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("aFiter_AllButton_Click111", ex);
            }
        }

        /// <summary>
        /// 搜索文本过滤
        /// </summary>
        private void OnSearchTextFilter(object sender, RoutedEventArgs e)
        {
            try
            {
                // Works like the template handler, but for the text filter, and passes the search
                // box's exact-match flag so the stored text matches how it will be searched.
                string quickSearchTemplate = SetMainManager.KeywordSearch_GetQuickSearchStrList(ESearchDataType.Text, CurrentDbKey, TextBox_Search.IsExact, null);
                if (string.IsNullOrEmpty(quickSearchTemplate))
                {
                    SetMainManager.KeywordSearch_SetQuickSearchStrList(ESearchDataType.Text, CurrentDbKey, null);

                    aFilterControl.FilterTextVisibility = Visibility.Collapsed;
                }
                else
                {
                    aFilterControl.FilterTextVisibility = Visibility.Visible;

                    aFilterControl.FilterTextContext = quickSearchTemplate;

                    //聚焦弹出层
                    aFilterControl.Focus();
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("aFilterControl_AccountButton_Click111", ex);
            }
        }

        /// <summary>
        /// 清除当前输入框搜索条件
        /// </summary>
        private void OnClearSearchText(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clearing the text box alone would leave the stored text filter in place, so the
                // stored text entry is reset too.
                TextBox_Search.Text = string.Empty;

                SetMainManager.KeywordSearch_SetQuickSearchStrList(ESearchDataType.Text, CurrentDbKey, null);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("ClearSearchTextbox_Click111", ex);
            }
        }

        private void OnFilterToggled(object sender, RoutedEventArgs e)
        {
            try
            {
                // OriginalSource is the toggle that was actually clicked, even when the event
                // bubbles up from a child control.
                ToggleButton toggleButton = e.OriginalSource as ToggleButton;
                // Toggles without a Tag are ignored, as are sources that are not ToggleButtons.
                if (toggleButton == null || toggleButton.Tag == null)
                    return;

                // The two toggles are told apart by comparing their Name with string-table
                // entries.
                if (toggleButton.Name == StringResources.StringTable.GetString(46664))
                    SetMainManager.ToggleBidding(toggleButton);

                if (toggleButton.Name == StringResources.StringTable.GetString(46694))
                {
                    // The cancel flag is cleared before rank display starts, so an earlier cancel
                    // doesn't stop the new run.
                    BidShowRankManager.IsCancel = false;
                    SetMainManager.ToggleShowRank(toggleButton);
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("OnFilterToggled", ex);
            }
        }

        /// <summary>
        /// 异步规则过滤器单个删除
        /// </summary>
        private void OnFilterLabelRemoved(object sender, RoutedEventArgs e)
        {
            try
            {
                // Drops the column filter being held, before the removed column is recorded.
                ColumnSearchManager.CurrentFilter = null;

                FilterLabel customFilter = sender as FilterLabel;

                // Passes the removed label's column, so only that column's advanced filter is
                // cleared from the stored search state.
                SetMainManager.KeywordSearch_SetQuickSearchStrList(ESearchDataType.AdvanceFilter, CurrentDbKey, customFilter.FilterColumn);

                #region "删除规则过滤器标记"

                //删除规则过滤器标记
                for (int i = 0; i < aFilterControl.HeaderList.Count; i++)
                {
                    // Only the first header with a matching column is removed, because of the
                    // break.
                    if (aFilterControl.HeaderList[i].FilterColumn == customFilter.FilterColumn)
                    {
                        aFilterControl.HeaderList.RemoveAt(i);
                        break;
                    }
                }
                #endregion

                // The label is hidden and then taken out of the wrap panel, so the control's
                // header list, the panel and the stored state all leave this column out.
                customFilter.Visibility = Visibility.Collapsed;

                aFilterControl.MainWrapPanel.Children.Remove(customFilter);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("RuleFilterDelete_Click111", ex);
            }
        }

        /// <summary>
        /// 异步规则过滤器批量删除
        /// </summary>
        private void OnClearAllFilters(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clears the search box as well, because the stored reset below covers every
                // filter type, including text.
                if (TextBox_Search.Text != string.Empty)
                    TextBox_Search.Text = string.Empty;

                ColumnSearchManager.CurrentFilter = null;

                // Relies on the header labels taking up the first HeaderList.Count children of the
                // wrap panel. This runs before HeaderList is cleared, because clearing it first
                // would make the count zero and remove nothing.
                aFilterControl.MainWrapPanel.Children.RemoveRange(0, aFilterControl.HeaderList.Count);
                aFilterControl.HeaderList.Clear();

                // ESearchDataType.All resets every kind of stored filter for the current account
                // in one call.
                SetMainManager.KeywordSearch_SetQuickSearchStrList(ESearchDataType.All, CurrentDbKey, null);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("RuleFilterBatchDelete_Click111", ex);
            }
        }

        #endregion

        /// <summary>
        /// Shows the latest bid log line in the tips area. BeginInvoke queues the change without
        /// blocking the thread that logs.
        /// </summary>
        private void OnPrintLog(object sender, BidPrintLogEvent e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // Replaces the earlier tip, so only the most recent log line is shown.
                TextBlock_MessageTips.Inlines.Clear();
                Run run = new Run("日志提示：" + e.Log);
                TextBlock_MessageTips.Inlines.Add(run);
            }));
        }

        #region "帐户数据变化通知"

        /// <summary>
        /// Routes bid updates by type. Ad-position updates refresh the row and the rank task. A
        /// clear refreshes only the row. Search-data updates only notify account status. Any other
        /// type runs the general handler, then updates the pause index, then refreshes the row.
        /// </summary>
        private void OnBidUpdateUI(object sender, BidUpdateUIEvent e)
        {
            try
            {
                // Each of the special types returns early, so none of them reaches the general
                // update path below.
                if (e.UIOperType == EBidUpdateUIType.Addadpos)
                {
                    RefreshKeywordView(sender, e);

                    ShowRank_TaskChange(sender);

                    return;
                }

                //清理主页搜词界面
                if (e.UIOperType == EBidUpdateUIType.ClearUIOper)
                {
                    RefreshKeywordView(sender, e);

                    return;
                }

                // Search-data updates don't touch any keyword row, only the account status.
                if (e.UIOperType == EBidUpdateUIType.UpdateSearchData)
                {
                    NotifyAccountStatus(e);

                    return;
                }

                // This is the overload that takes just the event, run before the pause-index
                // update and the row refresh.
                OnBidUpdateUI(e);

                UpdatePauseIndexForStatus(e);

                RefreshKeywordView(sender, e);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("BidKeywordList_UpdateUIEvent111", ex);
            }
        }

        /// <summary>
        /// Looks up the display row by the event's keyword id. A keyword with no row ends the
        /// update with nothing changed. The changes are applied on the main form's thread through
        /// InvokeHelper.
        /// </summary>
        private void RefreshKeywordView(object sender, BidUpdateUIEvent e)
        {
            MBidKeywordView model = BBidKeyword.GetDisplayData(e.KeywordId);
            if (model == null)
                return;

            InvokeHelper.Invoke(SetMainManager.MainForm, new Action(() =>
            {
                ApplyKeywordUpdate(model, e);
            }), "", 0);
        }

        /// <summary>
        /// Copies only the event fields whose Is flag is set onto the row, so an event can carry a
        /// partial update and leave the other columns unchanged.
        /// </summary>
        private void ApplyKeywordUpdate(MBidKeywordView model, BidUpdateUIEvent e)
        {
            #region 更新消费前位置
            //更新消费前位置
            if (e.IsAdPostion && (e.AdPostion != null))
            {
                // All ad URLs, the current position and the snapshot path come from one AdPostion
                // object, and they change only when that object is present.
                model.PCMadpostionCur = e.AdPostion;
                model.PreAdUrl = e.AdPostion.PreAdUrl;
                model.BidUrl = e.AdPostion.BidUrl;
                model.LastAdUrl = e.AdPostion.LastAdUrl;
                model.FirstAdUrl = e.AdPostion.FirstAdUrl;
                model.SecAdUrl = e.AdPostion.SecAdUrl;
                model.ThdAdUrl = e.AdPostion.ThdAdUrl;
                model.FourAdUrl = e.AdPostion.FourAdUrl;
                model.FifAdUrl = e.AdPostion.FifAdUrl;
                model.PCSnapShotPath = e.AdPostion.FileHtml;
            }
            #endregion
            if (e.IsBiddingPause) model.BiddingPause = e.BiddingPause; //暂停竞价
            if (e.IsBiddingStatus) model.BiddingStatus = e.BiddingStatus; //竞价阶段
            // Status is set here and also set again below when IsStatus is true. If both flags are
            // set, e.Status wins because it is applied later.
            if (e.IsCompleteStatus) model.Status = e.CompleteStatus; //本次完成状态
            if (e.IsInitMobilePrice) model.InitMBPrice = e.InitMobilePrice; //原始移动出价
            if (e.IsInitPcPrice) model.InitPCPrice = e.InitPcPrice; //原始电脑出价
            if (e.IsKeywordStatus) model.OnlineStatus = e.KeywordStatus; //关键词状态
            if (e.IsMobilePrice) model.MBPrice = e.MobilePrice; //移动出价
            if (e.IsMobileRatio) model.PriceRatio = e.MobileRatio; //移动溢价比
            if (e.IsPcPrice) model.PCPrice = e.PcPrice; //电脑出价
                                                        //消费前后位置
            if (e.IsFirstAdPostion) model.PCMadpostionOrg = e.FirstAdPostion; //消费前初始位置
            // The position change between before and after spending.
            if (e.IsPostionChange) model.PostionChange = e.PostionChange; //消费前消费后位置变化
            // One price change value is written to both the mobile and PC change columns.
            if (e.IsPriceChange) //消费前后价格变化
            {
                model.MBPriceChange = e.PriceChange;
                model.PCPriceChange = e.PriceChange;
            }

            if (e.IsStatus) model.Status = e.Status; //状态
            if (e.IsCompleteTime) model.FinishDate = e.CompleteTime; //完成时间

            //投放         @param: LooingType  投放类型,100:投放不展现，40：投放展现
            if (e.IsLookingType)
            {
                // The row is locked while the visibility flag is set. A value of IsDisplayed40
                // means shown, and any other value marks the keyword as not showing on PC.
                lock (model)
                {
                    if (e.LookingType == EPostionType.IsDisplayed40)
                        model.IsNotPCShowing = false;
                    else
                        model.IsNotPCShowing = true;
                }
            }

            // Report figures are copied as a block. Counts are copied as they are, and costs and
            // rates are rounded to two decimals.
            if (e.IsShowReport)
            {
                model.RClick = e.RClick;
                // Math.Round with no mode rounds halves to even, so a cost of 1.125 becomes 1.12
                // and not 1.13.
                model.RCost = Math.Round(e.RCost, 2);
                // The click rate is stored as text with a percent sign. Example: 3.456 becomes
                // "3.46%".
                model.RCtr = Math.Round(e.RCtr, 2) + "%";
                model.RCpc = Math.Round(e.RCpc, 2);
                model.RImpression = e.RImpression;

                model.Conversation = e.Conversation;
                model.SumConversation = e.SumConversation;
                model.Customer = e.Customer;
                model.SumCustomer = e.SumCustomer;
                model.Message = e.Message;
                model.SumMessage = e.SumMessage;
                model.ConversationCost = Math.Round(e.ConversationCost, 2);
                model.SumConversationCost = Math.Round(e.SumConversationCost, 2);
                model.CustomerCost = Math.Round(e.CustomerCost, 2);
                model.SumCustomerCost = Math.Round(e.SumCustomerCost, 2);
                model.MessageCost = Math.Round(e.MessageCost, 2);
                model.SumMessageCost = Math.Round(e.SumMessageCost, 2);
                model.Itr = Math.Round(e.Itr, 2);
                model.Car = Math.Round(e.Car, 2);
                model.Wsr = Math.Round(e.Wsr, 2);
                model.ClickWx = e.ClickWx;
                model.ClickWxCost = Math.Round(e.ClickWxCost, 2);
                model.ClickBtnWx = e.ClickBtnWx;
                model.ClickBtnWxCost = Math.Round(e.ClickBtnWxCost, 2);
                model.CopyWx = e.CopyWx;
                model.CopyWxCost = Math.Round(e.CopyWxCost, 2);
                model.OpenWx = e.OpenWx;
                model.OpenWxCost = Math.Round(e.OpenWxCost, 2);
                model.ScanWx = e.ScanWx;
                model.ScanWxCost = Math.Round(e.ScanWxCost, 2);
                model.Submit = e.Submit;
                model.SubmitCost = Math.Round(e.SubmitCost, 2);
                model.Phone = e.Phone;
                model.PhoneCost = Math.Round(e.PhoneCost, 2);
                model.Download = e.Download;
                model.DownloadCost = Math.Round(e.DownloadCost, 2);
                model.Register = e.Register;
                model.RegisterCost = Math.Round(e.RegisterCost, 2);
                model.Login = e.Login;
                model.LoginCost = Math.Round(e.LoginCost, 2);
                model.Dialogue = e.Dialogue;
                model.DialogueCost = Math.Round(e.DialogueCost, 2);
                model.Cart = e.Cart;
                model.CartCost = Math.Round(e.CartCost, 2);
                model.Order = e.Order;
                model.OrderCost = Math.Round(e.OrderCost, 2);
                model.Payment = e.Payment;
                model.PaymentCost = Math.Round(e.PaymentCost, 2);
                model.Signup = e.Signup;
                model.SignupCost = Math.Round(e.SignupCost, 2);
                model.Activity = e.Activity;
                model.ActivityCost = Math.Round(e.ActivityCost, 2);
                model.TConv1 = e.TConv1;
                model.TConv1Cost = Math.Round(e.TConv1Cost, 2);
                model.TConv2 = e.TConv2;
                model.TConv2Cost = Math.Round(e.TConv2Cost, 2);
                model.TConv3 = e.TConv3;
                model.TConv3Cost = Math.Round(e.TConv3Cost, 2);

                // An average rank of zero is shown as "----". Any other value is formatted to one
                // decimal, so 2.34 is shown as "2.3".
                if (e.AvgRank == 0)
                    model.AvgRank = "----";
                else
                    model.AvgRank = (e.AvgRank).ToString("f1");
            }

            // The maximum PC bid is handled outside the report block, so it can change without
            // report data.
            if (e.IsMaxBidPCPrice) model.MaxBidPCPrice = e.MaxBidPCPrice;
        }

        #endregion "帐户数据变化通知"
    }
}
