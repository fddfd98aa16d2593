/*
 * Applies incoming bid update events to keyword row view models, refreshes the displayed rows and
 * adjusts each keyword's pause index from its completion status, all on the BidKeywordSet control.
 * Updates arrive as BidUpdateUIEvent objects whose Is* flags say which fields carry data; only
 * those fields are copied, and display refreshes are marshalled onto the UI thread through the
 * Dispatcher. The folder menu handlers record a click with TrackBiddingManager, then pass the
 * current database key and the selected keyword ids or folder id to BidFolderActions. The plan and
 * group handlers send a pause or enable request through KeywordPauseService and then update the
 * selected tree rows to match. A last handler opens the account budget dialog.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using Jw.Control;
using System;
using System.Collections.Generic;
using System.Data.SQLite;



using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Input;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.Controls.GridTreeView;
using Pro.BidShenma.Common;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Enum;


using Pro.BidShenma.Client.BidKeyword.Editor;

using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;

using Pro.BidShenma.Common.DataGrid;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidTask;
using Pro.Bidding.SQLite;
using Jw.Login.V4;
using Pro.BidShenma.BidManager.Enum;
using Pro.Common;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Common;
using BidFolderTasks;
using BidKeywordPause;
using static Pro.Bidding.Enum.BidEnum;
using PauseStatus = Pro.Model.Enum.ShenmaEnum.PauseStatus;
using GridTreeView = Pro.BidShenma.Client.Controls.GridTreeView;

namespace Pro.BidShenma.Client.BidKeyword
{
    /// <summary>
    /// BidKeywordSet.xaml 的交互逻辑
    /// </summary>
    public partial class BidKeywordSet : UserControl
    {
        /// <summary>
        /// Module and click codes sent with each folder-menu click through
        /// TrackBiddingManager.ClickV2Async; the numbers are passed on as they stand and are not
        /// read anywhere else in this class.
        /// </summary>
        private const EBiddingModuleCodeV2 FolderMenuModule = EBiddingModuleCodeV2.列表功能;
        private const long FolderEditByIdCode = 3001000L;
        private const long FolderDeleteCode = 3002000L;
        private const long FolderEditCode = 3003000L;
        private const long FolderSelectCode = 3004000L;
        private const long FolderRemoveCode = 3005000L;

        /// <summary>
        /// Copies one update event onto a keyword row. Each Is* flag gates its own fields, so a
        /// partial update leaves every other property unchanged. Status can be written twice: first
        /// from CompleteStatus, then from Status. If both flags are set, the later Status
        /// assignment wins.
        /// </summary>
        private void ApplyUpdateToView(MBidKeywordView bmKeyword, BidUpdateUIEvent e)
        {
            // The ad-position block needs both the flag and a non-null AdPostion. All the ranked
            // ad URLs and the snapshot path (taken from FileHtml) are replaced together, so they
            // always describe the same position result.
            if (e.IsAdPostion && e.AdPostion != null)
            {
                bmKeyword.MBMadpostionCur = e.AdPostion;
                bmKeyword.PreAdUrl = e.AdPostion.PreAdUrl;
                bmKeyword.BidUrl = e.AdPostion.BidUrl;
                bmKeyword.LastAdUrl = e.AdPostion.LastAdUrl;
                bmKeyword.FirstAdUrl = e.AdPostion.FirstAdUrl;
                bmKeyword.SecAdUrl = e.AdPostion.SecAdUrl;
                bmKeyword.ThdAdUrl = e.AdPostion.ThdAdUrl;
                bmKeyword.FourAdUrl = e.AdPostion.FourAdUrl;
                bmKeyword.FifAdUrl = e.AdPostion.FifAdUrl;
                bmKeyword.MBSnapShotPath = e.AdPostion.FileHtml;
            }
            if (e.IsBiddingPause) bmKeyword.BiddingPause = e.BiddingPause;
            if (e.IsBiddingStatus) bmKeyword.BiddingStatus = e.BiddingStatus;
            if (e.IsCompleteStatus) bmKeyword.Status = e.CompleteStatus;
            if (e.IsInitMobilePrice) bmKeyword.InitMBPrice = e.InitMobilePrice;
            if (e.IsInitPcPrice) bmKeyword.InitPCPrice = e.InitPcPrice;
            if (e.IsKeywordStatus) bmKeyword.OnlineStatus = e.KeywordStatus;
            if (e.IsMobilePrice) bmKeyword.MBPrice = e.MobilePrice;
            if (e.IsMobileRatio) bmKeyword.PriceRatio = e.MobileRatio;
            if (e.IsPcPrice) bmKeyword.PCPrice = e.PcPrice;
            if (e.IsFirstAdPostion) bmKeyword.MBMadpostionOrg = e.FirstAdPostion;
            if (e.IsPostionChange) bmKeyword.PostionChange = e.PostionChange;
            // The single PriceChange value is written to both the mobile and the PC price-change
            // columns.
            if (e.IsPriceChange)
            {
                bmKeyword.MBPriceChange = e.PriceChange;
                bmKeyword.PCPriceChange = e.PriceChange;
            }
            // Runs after the CompleteStatus assignment above, so when both flags are set this
            // value is what the row keeps.
            if (e.IsStatus) bmKeyword.Status = e.Status;
            if (e.IsCompleteTime) bmKeyword.FinishDate = e.CompleteTime;
            if (e.IsLookingType)
            {
                // Only the 搜索结果区域 position type clears IsNotMBShowing. Every other EPostionType
                // sets it to true.
                if (e.LookingType == EPostionType.搜索结果区域)
                    bmKeyword.IsNotMBShowing = false;
                else
                    bmKeyword.IsNotMBShowing = true;
            }
            if (e.IsChangeDefaultRegion)
            {
                bmKeyword.DefaultRegion = e.DefaultRegion;
                // Called after DefaultRegion is assigned, so the rule description is rebuilt with
                // the new region already in place.
                bmKeyword.SetRuleDescript();
            }
            if (e.IsShowReport)
            {
                bmKeyword.RClick = e.RClick;
                // Report money and rate figures are rounded to two decimals before display, e.g.
                // 3.14159 becomes 3.14. Ctr is stored as text with a percent sign: a value of 1.5
                // rounds to 1.5 and shows as "1.5%", not "1.50%".
                bmKeyword.RCost = Math.Round(e.RCost, 2);
                bmKeyword.RCtr = Math.Round(e.RCtr, 2) + "%";
                bmKeyword.RCpc = Math.Round(e.RCpc, 2);
                bmKeyword.RImpression = e.RImpression;

                bmKeyword.Conversation = e.Conversation;
                bmKeyword.SumConversation = e.SumConversation;
                bmKeyword.Customer = e.Customer;
                bmKeyword.SumCustomer = e.SumCustomer;
                bmKeyword.Message = e.Message;
                bmKeyword.SumMessage = e.SumMessage;
                bmKeyword.ConversationCost = Math.Round(e.ConversationCost, 2);
                bmKeyword.SumConversationCost = Math.Round(e.SumConversationCost, 2);
                bmKeyword.CustomerCost = Math.Round(e.CustomerCost, 2);
                bmKeyword.SumCustomerCost = Math.Round(e.SumCustomerCost, 2);
                bmKeyword.MessageCost = Math.Round(e.MessageCost, 2);
                bmKeyword.SumMessageCost = Math.Round(e.SumMessageCost, 2);
                bmKeyword.Itr = Math.Round(e.Itr, 2);
                bmKeyword.Car = Math.Round(e.Car, 2);
                bmKeyword.Wsr = Math.Round(e.Wsr, 2);

                bmKeyword.ClickWx = e.ClickWx;
                bmKeyword.ClickWxCost = Math.Round(e.ClickWxCost, 2);
                bmKeyword.ClickBtnWx = e.ClickBtnWx;
                bmKeyword.ClickBtnWxCost = Math.Round(e.ClickBtnWxCost, 2);
                bmKeyword.CopyWx = e.CopyWx;
                bmKeyword.CopyWxCost = Math.Round(e.CopyWxCost, 2);
                bmKeyword.OpenWx = e.OpenWx;
                bmKeyword.OpenWxCost = Math.Round(e.OpenWxCost, 2);
                bmKeyword.ScanWx = e.ScanWx;
                bmKeyword.ScanWxCost = Math.Round(e.ScanWxCost, 2);
                bmKeyword.Submit = e.Submit;
                bmKeyword.SubmitCost = Math.Round(e.SubmitCost, 2);
                bmKeyword.Phone = e.Phone;
                bmKeyword.PhoneCost = Math.Round(e.PhoneCost, 2);
                bmKeyword.Download = e.Download;
                bmKeyword.DownloadCost = Math.Round(e.DownloadCost, 2);
                bmKeyword.Register = e.Register;
                bmKeyword.RegisterCost = Math.Round(e.RegisterCost, 2);
                bmKeyword.Login = e.Login;
                bmKeyword.LoginCost = Math.Round(e.LoginCost, 2);
                bmKeyword.Dialogue = e.Dialogue;
                bmKeyword.DialogueCost = Math.Round(e.DialogueCost, 2);
                bmKeyword.Cart = e.Cart;
                bmKeyword.CartCost = Math.Round(e.CartCost, 2);
                bmKeyword.Order = e.Order;
                bmKeyword.OrderCost = Math.Round(e.OrderCost, 2);
                bmKeyword.Payment = e.Payment;
                bmKeyword.PaymentCost = Math.Round(e.PaymentCost, 2);
                bmKeyword.Signup = e.Signup;
                bmKeyword.SignupCost = Math.Round(e.SignupCost, 2);
                bmKeyword.Activity = e.Activity;
                bmKeyword.ActivityCost = Math.Round(e.ActivityCost, 2);
                bmKeyword.TConv1 = e.TConv1;
                bmKeyword.TConv1Cost = Math.Round(e.TConv1Cost, 2);
                bmKeyword.TConv2 = e.TConv2;
                bmKeyword.TConv2Cost = Math.Round(e.TConv2Cost, 2);
                bmKeyword.TConv3 = e.TConv3;
                bmKeyword.TConv3Cost = Math.Round(e.TConv3Cost, 2);
                // A zero average rank is shown as "-" rather than a number. Any other value uses
                // two fixed decimals, e.g. 2.5 shows as "2.50".
                if (e.AvgRank == 0)
                    bmKeyword.AvgRank = "-";
                else
                    bmKeyword.AvgRank = e.AvgRank.ToString("F2");
            }

            if (e.IsMaxBidMBPrice) bmKeyword.MaxBidMBPrice = e.MaxBidMBPrice;
        }

        /// <summary>
        /// Keeps only the ids that BBidKeyword.GetDisplayData returns data for, then pushes them to
        /// the static CurrentDbKey. Dispatcher.Invoke runs that call synchronously on the UI
        /// thread, so this method can be called from a worker thread and returns only after the
        /// grid has the items. An empty input still results in one call, with an empty list.
        /// </summary>
        private void RefreshDisplayedKeywords(List<long> upkeywordids)
        {
            List<long> upkeywordids2 = new List<long>();
            foreach (var upkeywordid in upkeywordids)
            {
                var tdata = BBidKeyword.GetDisplayData(upkeywordid);
                // Ids with no display data are dropped silently, so AddBiddingDataItems never
                // receives them.
                if (tdata == null) continue;
                upkeywordids2.Add(upkeywordid);
            }
            this.Dispatcher.Invoke(() =>
            {
                BidKeywordSet.CurrentDbKey.AddBiddingDataItems(upkeywordids2);
            }
            );
        }
        /// <summary>
        /// Recomputes a keyword's pause index from a status update. Non-status events and 完成 are
        /// ignored, as are keywords with no entry in BindingDataIndex. 等待中 maps to the 等待中 pause
        /// index, and 依赖关键词下线 or 等待上线 maps to None. For any other status the event's Task must be
        /// an MTask: only when its Count is zero does the index become 等待中, otherwise it is left as
        /// it was.
        /// </summary>
        private void UpdatePauseIndexForStatus(BidUpdateUIEvent tUIEvent)
        {
            if (tUIEvent.IsStatus == false) return;//只处理状态
            if (tUIEvent.Status == ECompleteStatus.完成) return;
            var ltIndex = BBidKeyword.BindingDataIndex.GetDicData(tUIEvent.KeywordId);
            if (ltIndex == null) return;
            if (tUIEvent.Status == ECompleteStatus.等待中)
            {
                ltIndex.BidPauseIndex = DataValueIndex.GetBiddingPauseIndex(EBiddingPause.等待中);
            }
            else if (tUIEvent.Status == ECompleteStatus.依赖关键词下线 || tUIEvent.Status == ECompleteStatus.等待上线)
            {

                ltIndex.BidPauseIndex = DataValueIndex.GetBiddingPauseIndex(EBiddingPause.None);
            }
            else
            {
                // Direct cast, so a Task of another type throws InvalidCastException here instead
                // of being skipped.
                var task = (MTask)tUIEvent.Task;
                if (task.Count == 0)
                {
                    ltIndex.BidPauseIndex = DataValueIndex.GetBiddingPauseIndex(EBiddingPause.等待中);
                }
            }
        }
        /// <summary>
        /// Returns false straight away outside trial mode. In trial mode it shows the bidding tip
        /// on the UI thread, waits for that call to finish, and returns true so the caller can stop
        /// the search.
        /// </summary>
        private bool IsTrySearch()
        {
            if (!AppGlobal.IsTrial) return false;
            this.Dispatcher.Invoke(() =>
            {
                AccountTo_BiddingTip("");
            });
            return AppGlobal.IsTrial;
        }

        /// <summary>
        /// Records the click, then asks BidFolderActions to add a folder for the current database
        /// key. Any exception is logged and reported in a message dialog instead of being rethrown
        /// into the WPF event pipeline.
        /// </summary>
        private void OnRefreshClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(FolderMenuModule, FolderEditCode, "", "");
                BidFolderActions.AddFolder(CurrentDbKey);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("暂停出价失败！", ex);
                MessageDialog.Show("暂停出价失败！", "提示");
            }
        }

        /// <summary>
        /// Edits the folder assignment for the selected keywords. When TryGetSelectedKeywordIds
        /// returns false, nothing is sent to BidFolderActions. The out parameter replaces the list
        /// created just above.
        /// </summary>
        private void OnSelectedKeywordsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(FolderMenuModule, FolderEditCode, "", "");
                List<long> keywordIndex = new List<long>();
                if (!TryGetSelectedKeywordIds(out keywordIndex)) return;
                BidFolderActions.EditFolder(CurrentDbKey, keywordIndex);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("暂停出价失败！", ex);
                MessageDialog.Show("暂停出价失败！", "提示");
            }
        }

        /// <summary>
        /// Sends an empty keyword list to EditFolder, so no keyword ids go with the call. Unlike
        /// the other folder handlers, it records no tracking click.
        /// </summary>
        private void OnClearAllClick(object sender, RoutedEventArgs e)
        {
            try
            {
                List<long> keywordIndex = new List<long>();
                BidFolderActions.EditFolder(CurrentDbKey, keywordIndex);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("暂停出价失败！", ex);
                MessageDialog.Show("暂停出价失败！", "提示");
            }
        }
        /// <summary>
        /// Removes folder assignments for the selected keywords, using the same selection check as
        /// the edit handler.
        /// </summary>
        private void OnBatchActionClick(object sender, RoutedEventArgs e)
        {
            try
            {

                TrackBiddingManager.ClickV2Async(FolderMenuModule, FolderRemoveCode, "", "");
                List<long> keywordIndex = new List<long>();
                if (!TryGetSelectedKeywordIds(out keywordIndex)) return;
                BidFolderActions.RemoveFolders(CurrentDbKey, keywordIndex);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("暂停出价失败！", ex);
                MessageDialog.Show("暂停出价失败！", "提示");
            }
        }

        /// <summary>
        /// Passes the selected keyword ids to SelectFolders after the same selection check.
        /// </summary>
        private void OnSecondBatchActionClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(FolderMenuModule, FolderSelectCode, "", "");
                List<long> keywordIndex = new List<long>();
                if (!TryGetSelectedKeywordIds(out keywordIndex)) return;
                BidFolderActions.SelectFolders(CurrentDbKey, keywordIndex);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("暂停出价失败！", ex);
                MessageDialog.Show("暂停出价失败！", "提示");
            }
        }

        /// <summary>
        /// Edits a folder chosen in the folder list. The folder tab (index 1) must be active and an
        /// item selected. The item must also be a BiddingFolder whose QuickSearch.Value holds the
        /// folder id; otherwise the user is told the selection is not a bidding folder.
        /// </summary>
        private void OnFolderQuickSearchClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(FolderMenuModule, FolderEditByIdCode, "", "");
                if (TabControl_AccountFolder.SelectedIndex != 1 || ListView_BiddingFolder.SelectedItem == null)
                {
                    MessageDialog.Show("请先选择竞价文件夹！", "提示");
                    return;
                }
                BidFolderItemEx folderItem = ListView_BiddingFolder.SelectedItem as BidFolderItemEx;
                if (folderItem.ItemType == TreeItemType.BiddingFolder && folderItem.QuickSearch != null && folderItem.QuickSearch.Value != null)
                {
                    // QuickSearch.Value is cast to string. A non-string value throws, and the
                    // catch below turns that into the edit-failed message.
                    string folderId = (string)folderItem.QuickSearch.Value;
                    BidFolderActions.EditFolderById(CurrentDbKey, folderId);
                }
                else
                {
                    MessageDialog.Show("所选项不是竞价文件夹！", "提示");
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("编辑文件夹失败！", ex);
                MessageDialog.Show("编辑文件夹失败！", "提示");
            }
        }

        /// <summary>
        /// Deletes the selected bidding folder after the same tab, selection and item-type checks
        /// as the edit handler, plus a confirmation prompt.
        /// </summary>
        private void OnFolderQuickSearchConfirmClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(FolderMenuModule, FolderDeleteCode, "", "");
                if (TabControl_AccountFolder.SelectedIndex != 1 || ListView_BiddingFolder.SelectedItem == null)
                {
                    MessageDialog.Show("请先选择竞价文件夹！", "提示");
                    return;
                }
                BidFolderItemEx folderItem = ListView_BiddingFolder.SelectedItem as BidFolderItemEx;
                if (folderItem.ItemType == TreeItemType.BiddingFolder && folderItem.QuickSearch != null && folderItem.QuickSearch.Value != null)
                {
                    // Any answer other than Yes, including closing the dialog, returns without
                    // deleting.
                    if (MessageDialog.Show("确定要删除文件夹【" + folderItem.Header + "】吗？", "提示", MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;
                    string folderId = (string)folderItem.QuickSearch.Value;
                    BidFolderActions.DeleteFolder(CurrentDbKey, folderId);
                }
                else
                {
                    MessageDialog.Show("所选项不是竞价文件夹！", "提示");
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("删除文件夹失败！", ex);
                MessageDialog.Show("删除文件夹失败！", "提示");
            }
        }
        /// <summary>
        /// 获得选择计划
        /// </summary>
        private List<long> GetSelectedTreeIds(bool isGrouIndex)
        {
            try
            {
                List<long> planIndex = new List<long>();
                List<long> grouIndex = new List<long>();
                // GetSelectPlans fills both lists and also receives the flag. With isGrouIndex
                // true the method returns the list written to planIndex, and with false the one
                // written to grouIndex. Callers pass false for plans and true for groups. Any
                // exception is logged and turns into a null result, which callers treat like an
                // empty selection.
                SetMainManager.treeViewHelper.GetSelectPlans(out grouIndex, out planIndex, isGrouIndex);
                if (isGrouIndex) return planIndex; else return grouIndex;
            }
            catch (System.Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return null;
            }
        }
        #region 部分计划暂停
        /// <summary>
        /// Pauses the selected plans. Their ids go in the plan argument of RunPauseWithProgress,
        /// with null for groups. The tree rows are updated afterwards from the tree's own selected
        /// Plan items. If the service call throws, the tree is left unchanged and the error is only
        /// logged, with no dialog.
        /// </summary>
        private void OnPausePlansClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.关键词列表_菜单, (long)EFCodes.BiddingKeywordMenuListEFCode.下线计划, "", "");
                var plans = GetSelectedTreeIds(false);
                if (plans == null || plans.Count == 0) return;
                KeywordPauseService task = new KeywordPauseService();
                task.RunPauseWithProgress(CurrentDbKey, plans, null, PauseStatus.暂停);
                //改变状态
                List<long> paus = SetMainManager.treeViewHelper.GetSelectedItemIndex(GridTreeView.TreeViewItemType.Plan);
                // UpdatePause takes false for paused rows and true for enabled rows, matching the
                // PauseStatus just sent.
                foreach (long index in paus)
                {
                    SetMainManager.treeViewHelper.UpdatePause(index, false);
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("暂停计划失败！", ex);
            }

        }

        /// <summary>
        /// Mirror of the plan pause handler: it sends PauseStatus.启用 for the selected plans, then
        /// marks the selected Plan rows as enabled.
        /// </summary>
        private void OnResumePlansClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.关键词列表_菜单, (long)EFCodes.BiddingKeywordMenuListEFCode.上线计划, "", "");
                var plans = GetSelectedTreeIds(false);
                if (plans == null || plans.Count == 0) return;
                KeywordPauseService task = new KeywordPauseService();
                task.RunPauseWithProgress(CurrentDbKey, plans, null, PauseStatus.启用);
                List<long> paus = SetMainManager.treeViewHelper.GetSelectedItemIndex(GridTreeView.TreeViewItemType.Plan);
                foreach (long index in paus)
                {
                    SetMainManager.treeViewHelper.UpdatePause(index, true);
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("启用计划失败！", ex);
            }

        }
        #endregion
        #region 部分推广组暂停
        /// <summary>
        /// Pauses the selected promotion groups. The ids go in the second (group) argument with
        /// null plans, and the selected Group rows in the tree are then marked paused.
        /// </summary>
        private void OnPauseGroupsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.关键词列表_菜单, (long)EFCodes.BiddingKeywordMenuListEFCode.暂停推广组, "", "");
                var gruops = GetSelectedTreeIds(true);
                if (gruops == null || gruops.Count == 0) return;
                KeywordPauseService task = new KeywordPauseService();
                task.RunPauseWithProgress(CurrentDbKey, null, gruops, PauseStatus.暂停);
                List<long> paus = SetMainManager.treeViewHelper.GetSelectedItemIndex(GridTreeView.TreeViewItemType.Group);
                foreach (long index in paus)
                {
                    SetMainManager.treeViewHelper.UpdatePause(index, false);
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("暂停推广组失败！", ex);
            }
        }

        /// <summary>
        /// Enables the selected promotion groups and marks the selected Group rows in the tree as
        /// enabled. Failures are logged only.
        /// </summary>
        private void OnResumeGroupsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.关键词列表_菜单, (long)EFCodes.BiddingKeywordMenuListEFCode.上线推广组, "", "");
                var gruops = GetSelectedTreeIds(true);
                if (gruops == null || gruops.Count == 0) return;
                KeywordPauseService task = new KeywordPauseService();
                task.RunPauseWithProgress(CurrentDbKey, null, gruops, PauseStatus.启用);
                List<long> paus = SetMainManager.treeViewHelper.GetSelectedItemIndex(GridTreeView.TreeViewItemType.Group);
                foreach (long index in paus)
                {
                    SetMainManager.treeViewHelper.UpdatePause(index, true);
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("启用推广组失败！", ex);
            }
        }
        #endregion
        #region 预算
        /// <summary>
        /// Opens the account budget editor as a modal dialog owned by the main window, so this
        /// handler blocks until it closes. Nothing opens when the current database key has no Key.
        /// There is no try/catch here, so exceptions from the dialog are not caught by this
        /// handler.
        /// </summary>
        private void OnAccountBudgetClick(object sender, RoutedEventArgs e)
        {
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.关键词列表_菜单, (long)EFCodes.BiddingKeywordMenuListEFCode.账户预算, "", "");
            if (BidKeywordSet.CurrentDbKey.Key == null) return;
            AccountBudgetEdit fm = new AccountBudgetEdit(CurrentDbKey);
            fm.Owner = Application.Current.MainWindow;
            fm.ShowDialog();
        }
        #endregion
    }
}
