/*
 * Keyword bidding panel logic in three parts: copying bid update events onto keyword view models,
 * refreshing keyword display state on the UI thread, and click handlers for folder, plan and group
 * actions. An update event carries an Is* flag beside each value, and only flagged values are
 * written, so a model keeps whatever a partial event leaves out. Folder and plan handlers follow
 * one pattern: send a click-tracking call, read the current selection, then pass DbKey and the ids
 * to FolderCommands, BidPauseController or a modal dialog. An empty or null selection returns
 * quietly. Most handlers catch exceptions and log them. Folder handlers also show a message
 * dialog, while pause handlers only log.
 */
using Pro.BidQH360;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.BidKeyword.Editor;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.BidQH360.Common.DataGrid;
using Pro.BidQH360.Enum;
using Pro.BidQH360.Model;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidTask;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Common;
using Pro.Bidding.Enum;
using static Pro.Bidding.Enum.BidEnum;
using Pro.Bidding.Model.Manager;
using Pro.Bidding.SQLite;
using PauseBatchUpdater;
using PauseStatus = Pro.BidQH360.Enum.QH360Enum.PauseStatus;
using BidKeyword.FolderActions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using WpfAnimatedGif;

namespace Pro.BidQH360.Client.BidKeyword
{
    /// <summary>
    /// BidKeywordSet.xaml 的交互逻辑
    /// </summary>
    public partial class BidKeywordSet : UserControl
    {

        #region 关键词出价


        /// <summary>
        /// [方法]UI更新
        /// </summary>
        /// <param name="tempModel"></param>
        /// <param name="bidUpdateEvent"></param>
        private void ApplyKeywordUpdate(MBidKeywordView tempModel, BidUpdateUIEvent bidUpdateEvent)
        {
            ///首次显示广告位
            if (bidUpdateEvent.IsAdPostion && bidUpdateEvent.AdPostion != null)
            {
                // Runs only when the flag is set and the position is non-null, so a flagged event
                // with a null position keeps the previous position and URLs. The position object
                // and each of its URL fields are copied as one group.
                tempModel.MBMadpostionCur = bidUpdateEvent.AdPostion;
                tempModel.PreAdUrl = bidUpdateEvent.AdPostion.PreAdUrl;
                tempModel.BidUrl = bidUpdateEvent.AdPostion.BidUrl;
                tempModel.LastAdUrl = bidUpdateEvent.AdPostion.LastAdUrl;
                tempModel.FirstAdUrl = bidUpdateEvent.AdPostion.FirstAdUrl;
                tempModel.SecAdUrl = bidUpdateEvent.AdPostion.SecAdUrl;
                tempModel.ThdAdUrl = bidUpdateEvent.AdPostion.ThdAdUrl;
                tempModel.FourAdUrl = bidUpdateEvent.AdPostion.FourAdUrl;
                tempModel.FifAdUrl = bidUpdateEvent.AdPostion.FifAdUrl;

                // The snapshot path comes from the position's FileHtml field, not from a separate
                // event field.
                tempModel.MBSnapShotPath = bidUpdateEvent.AdPostion.FileHtml;
            }

            //出价暂停
            if (bidUpdateEvent.IsBiddingPause) tempModel.BiddingPause = bidUpdateEvent.BiddingPause;

            //出价状态
            if (bidUpdateEvent.IsBiddingStatus) tempModel.BiddingStatus = bidUpdateEvent.BiddingStatus;

            //完结状态
            if (bidUpdateEvent.IsCompleteStatus) tempModel.Status = bidUpdateEvent.CompleteStatus;

            //入队移动初始出价
            if (bidUpdateEvent.IsInitMobilePrice) tempModel.InitMBPrice = bidUpdateEvent.InitMobilePrice;

            //入队pc初始出价
            if (bidUpdateEvent.IsInitPcPrice) tempModel.InitPCPrice = bidUpdateEvent.InitPcPrice;

            //关键词状态
            if (bidUpdateEvent.IsKeywordStatus) tempModel.OnlineStatus = bidUpdateEvent.KeywordStatus;

            //移动出价
            if (bidUpdateEvent.IsMobilePrice) tempModel.MBPrice = bidUpdateEvent.MobilePrice;

            //移动系数
            if (bidUpdateEvent.IsMobileRatio) tempModel.PriceRatio = bidUpdateEvent.MobileRatio;

            //pc出价
            if (bidUpdateEvent.IsPcPrice) tempModel.PCPrice = bidUpdateEvent.PcPrice;


            //首次广告位
            if (bidUpdateEvent.IsFirstAdPostion) tempModel.MBMadpostionOrg = bidUpdateEvent.FirstAdPostion;


            //排名变更
            if (bidUpdateEvent.IsPostionChange) tempModel.PostionChange = bidUpdateEvent.PostionChange;


            //入队出价变更，更新
            if (bidUpdateEvent.IsPriceChange)
            {
                // Both the mobile and PC change fields take the same PriceChange value. Status is
                // written twice in this method, first from CompleteStatus and later from Status.
                // When an event sets both flags, the later write wins: CompleteStatus Complete
                // plus Status Running leaves Running.
                tempModel.MBPriceChange = bidUpdateEvent.PriceChange;
                tempModel.PCPriceChange = bidUpdateEvent.PriceChange;
            }

            //出价记录
            if (bidUpdateEvent.IsStatus) tempModel.Status = bidUpdateEvent.Status;

            //完结日期
            if (bidUpdateEvent.IsCompleteTime) tempModel.FinishDate = bidUpdateEvent.CompleteTime;

            //推广展位
            if (bidUpdateEvent.IsLookingType)
            {
                //推广展位
                if (bidUpdateEvent.LookingType == EPostionType.TKH)
                {
                    // TKH is the only position type that clears IsNotMBShowing; every other
                    // LookingType sets it to true.
                    tempModel.IsNotMBShowing = false;
                }
                else
                {
                    tempModel.IsNotMBShowing = true;
                }
            }

            //默认地域更新
            if (bidUpdateEvent.IsChangeDefaultRegion)
            {
                tempModel.DefaultRegion = bidUpdateEvent.DefaultRegion;
                // Called after DefaultRegion is assigned, so anything it derives from the region
                // sees the new value rather than the old one.
                tempModel.SetRuleDescript();
            }

            //报表数据更新
            if (bidUpdateEvent.IsShowReport)
            {
                // Counts are copied unchanged, while each cost and rate value goes through
                // Math.Round(x, 2). That call rounds midpoints to even by default, so 1.125
                // becomes 1.12 and 1.375 becomes 1.38.
                tempModel.RClick = bidUpdateEvent.RClick;
                tempModel.RCost = Math.Round(bidUpdateEvent.RCost, 2);
                // Only the click-through rate is stored as text. The rounded number is formatted
                // with the current culture, so 3.456 rounds to 3.46 and is stored as "3.46", or
                // with a comma under a culture that uses one.
                tempModel.RVCtr = Math.Round(bidUpdateEvent.RCtr, 2).ToString();
                tempModel.RCpc = Math.Round(bidUpdateEvent.RCpc, 2);
                tempModel.RImpression = bidUpdateEvent.RImpression;
                // Conversation, customer and message figures arrive as current and Sum pairs, each
                // copied from its own event field.
                tempModel.Conversation = bidUpdateEvent.Conversation;
                tempModel.SumConversation = bidUpdateEvent.SumConversation;
                tempModel.Customer = bidUpdateEvent.Customer;
                tempModel.SumCustomer = bidUpdateEvent.SumCustomer;
                tempModel.Message = bidUpdateEvent.Message;
                tempModel.SumMessage = bidUpdateEvent.SumMessage;
                tempModel.ConversationCost = Math.Round(bidUpdateEvent.ConversationCost, 2);
                tempModel.SumConversationCost = Math.Round(bidUpdateEvent.SumConversationCost, 2);
                tempModel.CustomerCost = Math.Round(bidUpdateEvent.CustomerCost, 2);
                tempModel.SumCustomerCost = Math.Round(bidUpdateEvent.SumCustomerCost, 2);
                tempModel.MessageCost = Math.Round(bidUpdateEvent.MessageCost, 2);
                tempModel.SumMessageCost = Math.Round(bidUpdateEvent.SumMessageCost, 2);
                tempModel.Itr = Math.Round(bidUpdateEvent.Itr, 2);
                tempModel.Car = Math.Round(bidUpdateEvent.Car, 2);
                tempModel.Wsr = Math.Round(bidUpdateEvent.Wsr, 2);
                // The Wx fields and the conversion-type fields below all follow one rule: the
                // count is copied as is and its Cost partner is rounded to two places.
                tempModel.ClickWx = bidUpdateEvent.ClickWx;
                tempModel.ClickWxCost = Math.Round(bidUpdateEvent.ClickWxCost, 2);
                tempModel.ClickBtnWx = bidUpdateEvent.ClickBtnWx;
                tempModel.ClickBtnWxCost = Math.Round(bidUpdateEvent.ClickBtnWxCost, 2);
                tempModel.CopyWx = bidUpdateEvent.CopyWx;
                tempModel.CopyWxCost = Math.Round(bidUpdateEvent.CopyWxCost, 2);
                tempModel.OpenWx = bidUpdateEvent.OpenWx;
                tempModel.OpenWxCost = Math.Round(bidUpdateEvent.OpenWxCost, 2);
                tempModel.ScanWx = bidUpdateEvent.ScanWx;
                tempModel.ScanWxCost = Math.Round(bidUpdateEvent.ScanWxCost, 2);
                tempModel.Submit = bidUpdateEvent.Submit;
                tempModel.SubmitCost = Math.Round(bidUpdateEvent.SubmitCost, 2);
                tempModel.Phone = bidUpdateEvent.Phone;
                tempModel.PhoneCost = Math.Round(bidUpdateEvent.PhoneCost, 2);
                tempModel.Download = bidUpdateEvent.Download;
                tempModel.DownloadCost = Math.Round(bidUpdateEvent.DownloadCost, 2);
                tempModel.Register = bidUpdateEvent.Register;
                tempModel.RegisterCost = Math.Round(bidUpdateEvent.RegisterCost, 2);
                tempModel.Login = bidUpdateEvent.Login;
                tempModel.LoginCost = Math.Round(bidUpdateEvent.LoginCost, 2);
                tempModel.Dialogue = bidUpdateEvent.Dialogue;
                tempModel.DialogueCost = Math.Round(bidUpdateEvent.DialogueCost, 2);
                tempModel.Cart = bidUpdateEvent.Cart;
                tempModel.CartCost = Math.Round(bidUpdateEvent.CartCost, 2);
                tempModel.Order = bidUpdateEvent.Order;
                tempModel.OrderCost = Math.Round(bidUpdateEvent.OrderCost, 2);
                tempModel.Payment = bidUpdateEvent.Payment;
                tempModel.PaymentCost = Math.Round(bidUpdateEvent.PaymentCost, 2);
                tempModel.Signup = bidUpdateEvent.Signup;
                tempModel.SignupCost = Math.Round(bidUpdateEvent.SignupCost, 2);
                tempModel.Activity = bidUpdateEvent.Activity;
                tempModel.ActivityCost = Math.Round(bidUpdateEvent.ActivityCost, 2);
                tempModel.TConv1 = bidUpdateEvent.TConv1;
                tempModel.TConv1Cost = Math.Round(bidUpdateEvent.TConv1Cost, 2);
                tempModel.TConv2 = bidUpdateEvent.TConv2;
                tempModel.TConv2Cost = Math.Round(bidUpdateEvent.TConv2Cost, 2);
                tempModel.TConv3 = bidUpdateEvent.TConv3;
                tempModel.TConv3Cost = Math.Round(bidUpdateEvent.TConv3Cost, 2);

                // An average rank of exactly zero is shown as a fixed string-table text instead of
                // a number. Any other value is formatted with a format string also read from the
                // table, so AvgRank holds text either way.
                if (bidUpdateEvent.AvgRank == 0)
                    tempModel.AvgRank = ResourceStrings.StringTable.Get(7980);
                else
                    tempModel.AvgRank = bidUpdateEvent.AvgRank.ToString(ResourceStrings.StringTable.Get(17746));
            }

            //秒杀出价-右侧边栏看的
            if (bidUpdateEvent.IsMaxBidMBPrice) tempModel.MaxBidMBPrice = bidUpdateEvent.MaxBidMBPrice;
        }

        /// <summary>
        /// 这个不用异步，bll改好的任务执行器，使用的是同步！
        /// </summary>
        /// <param name="keywordIds"></param>
        private void RefreshDisplayData(List<long> keywordIds)
        {
            // Ids are first filtered on the calling thread, keeping only those whose display data
            // exists at that moment. Display data is therefore looked up twice for each kept id.
            List<long> upkeywordids = new List<long>();
            foreach (long keywordId in keywordIds)
            {
                if (BBidKeyword.GetDisplayData(keywordId) != null) upkeywordids.Add(keywordId);
            }

            //更新UI界面
            this.Dispatcher.Invoke(new Action(() =>
            {
                //更新ui状态
                List<long> removekeywordids = new List<long>();
                // This loop runs inside Dispatcher.Invoke, which blocks the calling thread until
                // the UI thread has finished the whole pass.
                foreach (long keywordId in upkeywordids)
                {
                    // Display data is fetched again because it may have disappeared between the
                    // filter above and this UI-thread pass; a null result skips the id.
                    var temp = BBidKeyword.GetDisplayData(keywordId);
                    if (temp == null)
                    {
                        // Such ids are collected and removed after the loop, because removing them
                        // inside the foreach would throw InvalidOperationException for a modified
                        // collection.
                        removekeywordids.Add(keywordId);
                        continue;
                    }

                    // Each id gets two independent checks, and each check records its outcome in
                    // BidPriceSkipHistory. A true completion result calls CompleteStatus and false
                    // calls Update; the bidding-status check then does the same with
                    // BiddingStatus. An id that fails both checks has Update called twice.
                    bool result = PriceShowAction.UpdateAndShowComplete(temp);
                    if (result) BidPriceSkipHistory.CompleteStatus(keywordId);
                    else BidPriceSkipHistory.Update(keywordId);

                    bool result2 = PriceShowAction.UpdateBiddingStatus(temp);
                    if (result2) BidPriceSkipHistory.BiddingStatus(keywordId);
                    else BidPriceSkipHistory.Update(keywordId);
                }
                foreach (long delid in removekeywordids)
                {
                    upkeywordids.Remove(delid);

                }
            }));
        }

        /// <summary>
        /// Maps a status event onto the keyword's BidPauseIndex. Events without IsStatus, Running
        /// events and keywords missing from BindingDataIndex leave the index untouched.
        /// </summary>
        private void UpdateBidPauseIndex(BidUpdateUIEvent bidUpdateUIEvent)
        {
            //2、更新 暂停出价 状态，暂停数据改变
            if (bidUpdateUIEvent.IsStatus)
            {
                // Running returns before the lookup, so a running keyword keeps whatever pause
                // index it already had.
                if (bidUpdateUIEvent.Status == ECompleteStatus.Running)
                {
                    return;
                }

                var keywordData = BBidKeyword.BindingDataIndex.GetDicData(bidUpdateUIEvent.KeywordId);
                if (keywordData == null) return;

                // An explicit BiddingPause is handled before the task check, so it sets Pause no
                // matter how many items the task holds.
                if (bidUpdateUIEvent.Status == ECompleteStatus.BiddingPause)
                {
                    keywordData.BidPauseIndex = DataValueIndex.GetBiddingPauseIndex(
                        EBiddingPause.Pause);
                    return;
                }

                // Both finished statuses map the index to EBiddingPause.Unknow rather than Pause.
                if (bidUpdateUIEvent.Status == ECompleteStatus.Complete
                    || bidUpdateUIEvent.Status == ECompleteStatus.BadWordComplete)
                {
                    keywordData.BidPauseIndex = DataValueIndex.GetBiddingPauseIndex(
                        EBiddingPause.Unknow);
                    return;
                }

                // Only statuses other than Running, BiddingPause, Complete and BadWordComplete
                // reach this point, and the explicit cast requires Task to hold an MTask. A task
                // with Count 0 sets Pause, while Count 3 leaves the index as it was.
                MTask task = (MTask)bidUpdateUIEvent.Task;
                if (task.Count == 0)
                {
                    keywordData.BidPauseIndex = DataValueIndex.GetBiddingPauseIndex(
                        EBiddingPause.Pause);
                    return;
                }
            }
        }

        #endregion



        #region 凭投面板 

        /// <summary>
        /// [方法]判断试用是否过期
        /// </summary>
        /// <returns></returns>
        private bool CheckAndNotifyTrial()
        {
            // Outside trial mode this returns false at once and shows nothing.
            if (AppGlobal.IsTrial == false) return false;

            //弹出试用提示
            this.Dispatcher.Invoke(new Action(ShowTrialTip));

            // Invoke waits for ShowTrialTip to run on the UI thread, then the flag is read again,
            // so the result reflects IsTrial after the tip was shown.
            return AppGlobal.IsTrial;
        }
        #endregion 凭投面板

        #region 文件夹


        /// <summary>
        /// 新增文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAccountToolClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tracking call comes before the folder action, so the click is counted even
                // when AddNewFolder throws.
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Account, 3003000, ResourceStrings.StringTable.Get(47688), "");

                FolderCommands.AddNewFolder(DbKey);
            }
            catch (Exception ex)
            {
                // The error is logged with the exception and the user sees a message from the
                // string table, so exceptions from this block do not leave the click handler.
                BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.Get(47720), ex);
                ExControls.Windows.MessageDialog.Show(ResourceStrings.StringTable.Get(47720), ResourceStrings.StringTable.Get(4378));
            }
        }

        private void OnEnableKeywordsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Account, 3003000, ResourceStrings.StringTable.Get(47688), "");

                List<Int64> ids = new List<Int64>();
                // The empty list is only a placeholder that TryGetSelectedIds replaces through
                // out. A false result ends the click with nothing sent to FolderCommands.
                if (!TryGetSelectedIds(out ids)) return;

                // This handler and OnEditAllFoldersClick share EditSelectedFolders: here it
                // receives the selection, there an empty list.
                FolderCommands.EditSelectedFolders(DbKey, ids);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.Get(47720), ex);
                ExControls.Windows.MessageDialog.Show(ResourceStrings.StringTable.Get(47720), ResourceStrings.StringTable.Get(4378));
            }
        }

        private void OnEditAllFoldersClick(object sender, RoutedEventArgs e)
        {
            try
            {
                List<Int64> ids = new List<Int64>();
                // Unlike the other folder handlers, this one sends no tracking call and reads no
                // selection; EditSelectedFolders always receives an empty list here.
                FolderCommands.EditSelectedFolders(DbKey, ids);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.Get(47720), ex);
                ExControls.Windows.MessageDialog.Show(ResourceStrings.StringTable.Get(47720), ResourceStrings.StringTable.Get(4378));
            }
        }

        private void OnDisableKeywordsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Tracked under its own code before the selection is read, so the click is counted
                // even when TryGetSelectedIds returns false.
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Account, 3005000, ResourceStrings.StringTable.Get(47740), "");

                List<Int64> ids = new List<Int64>();
                if (!TryGetSelectedIds(out ids)) return;

                // The selection goes to ResetFolderRuleMode, and the catch below uses a different
                // string-table message from the edit handlers.
                FolderCommands.ResetFolderRuleMode(DbKey, ids);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.Get(47772), ex);
                ExControls.Windows.MessageDialog.Show(ResourceStrings.StringTable.Get(47772), ResourceStrings.StringTable.Get(4378));
            }
        }

        private void OnDeleteKeywordsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Account, 3004000, ResourceStrings.StringTable.Get(47800), "");

                List<Int64> ids = new List<Int64>();
                if (!TryGetSelectedIds(out ids)) return;

                // The selection goes to SelectFolderTarget. The catch logs one string-table
                // message but shows a different one in the dialog.
                FolderCommands.SelectFolderTarget(DbKey, ids);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.Get(47832), ex);
                ExControls.Windows.MessageDialog.Show(ResourceStrings.StringTable.Get(47858), ResourceStrings.StringTable.Get(4378));
            }
        }

        /// <summary>
        /// 编辑选中的出价文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnQuickSearchClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Tracking comes before the tab and selection check, so a click that is refused is
                // still counted.
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Account, 3001000, ResourceStrings.StringTable.Get(47882), "");

                // Editing needs the second tab (index 1) and a selected list item. If either is
                // missing, a message is shown and no folder call is made.
                if (TabControl_AccountFolder.SelectedIndex != 1 || ListView_BiddingFolder.SelectedItem == null)
                {
                    ExControls.Windows.MessageDialog.Show(ResourceStrings.StringTable.Get(47908), ResourceStrings.StringTable.Get(4378));
                    return;
                }

                BidFolderItemEx item = ListView_BiddingFolder.SelectedItem as BidFolderItemEx;
                // Only a BiddingFolder item whose QuickSearch holds a non-null Value is editable.
                // That Value is cast to string and used as the folder id, so a non-string value
                // throws into the catch below.
                if (item.ItemType == TreeItemType.BiddingFolder && item.QuickSearch != null && item.QuickSearch.Value != null)
                {
                    string folderId = (string)item.QuickSearch.Value;
                    FolderCommands.EditFolder(DbKey, folderId);
                }
                else
                {
                    ExControls.Windows.MessageDialog.Show(ResourceStrings.StringTable.Get(47932), ResourceStrings.StringTable.Get(4378));
                    return;
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.Get(47960), ex);
                ExControls.Windows.MessageDialog.Show(ResourceStrings.StringTable.Get(47980), ResourceStrings.StringTable.Get(4378));
            }
        }

        /// <summary>
        /// 删除选中的出价文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeleteBiddingFolderClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Deleting a folder sends no tracking call but applies the same tab and selection
                // check as editing.
                if (TabControl_AccountFolder.SelectedIndex != 1 || ListView_BiddingFolder.SelectedItem == null)
                {
                    ExControls.Windows.MessageDialog.Show(ResourceStrings.StringTable.Get(47998), ResourceStrings.StringTable.Get(4378));
                    return;
                }

                BidFolderItemEx item = ListView_BiddingFolder.SelectedItem as BidFolderItemEx;
                if (item.ItemType == TreeItemType.BiddingFolder && item.QuickSearch != null && item.QuickSearch.Value != null)
                {
                    // The prompt places the folder's Header between two string-table parts. Any
                    // answer other than Yes returns without deleting.
                    if (ExControls.Windows.MessageDialog.Show(ResourceStrings.StringTable.Get(48022) + item.Header + ResourceStrings.StringTable.Get(48048), ResourceStrings.StringTable.Get(4378), MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;

                    string folderId = (string)item.QuickSearch.Value;
                    // The folder id is read from the same QuickSearch value that editing uses.
                    FolderCommands.DeleteFolder(DbKey, folderId);
                }
                else
                {
                    ExControls.Windows.MessageDialog.Show(ResourceStrings.StringTable.Get(48056), ResourceStrings.StringTable.Get(4378));
                    return;
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.Get(48084), ex);
                ExControls.Windows.MessageDialog.Show(ResourceStrings.StringTable.Get(48104), ResourceStrings.StringTable.Get(4378));
            }
        }

        #endregion

        #region 计划

        #region 计划选择功能


        /// <summary>
        /// 勾选的计划-开启出价
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void OnPausePlansClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Plan, 1001000, ResourceStrings.StringTable.Get(48122), "");

                // This takes the ticked plans and passes them as the first list, and leaves the
                // second list null. PauseStatus.Resume is used here.
                List<Int64> tBidProjectId = GetSelectedPlanIds(false);
                // A null list, meaning GetSelectedPlanIds failed, or an empty one returns without
                // calling the controller or touching the tree.
                if (tBidProjectId == null || tBidProjectId.Count == 0) return;

                // A new BidPauseController is built for each click.
                BidPauseController controller = new BidPauseController();
                controller.RunPauseUpdate(DbKey, tBidProjectId, null, PauseStatus.Resume);

                // The tree is updated only after RunPauseUpdate returns. If that call throws, the
                // catch only logs, no tree item changes and no dialog is shown.
                foreach (var item in tBidProjectId)
                {
                    // false marks each plan as not paused, which agrees with the Resume just sent.
                    SetMainManager.treeViewHelper.UpdatePause(item, false);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.Get(48148), ex);
            }
        }

        /// <summary>
        /// 勾选的计划-暂停出价
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void OnResumePlansClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Plan, 1002000, ResourceStrings.StringTable.Get(48184), "");

                // This also acts on the ticked plans, but with PauseStatus.Stop. The tree then
                // marks them as paused.
                List<Int64> tBidProjectId = GetSelectedPlanIds(false);
                if (tBidProjectId == null || tBidProjectId.Count == 0) return;

                BidPauseController controller = new BidPauseController();
                controller.RunPauseUpdate(DbKey, tBidProjectId, null, PauseStatus.Stop);

                foreach (var item in tBidProjectId)
                {
                    // true agrees with the Stop sent above; the flag given to UpdatePause has to
                    // match the PauseStatus, or the tree shows a state different from the one
                    // sent.
                    SetMainManager.treeViewHelper.UpdatePause(item, true);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.Get(48210), ex);
            }
        }


        /// <summary>
        /// 勾选的推广组-开启出价
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void OnPauseTreeItemsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Plan, 1003000, ResourceStrings.StringTable.Get(48246), "");

                //搜索计划
                List<Int64> tBidProjectId = GetSelectedPlanIds(true);
                // The list here comes from the second out argument of GetSelectPlans, read through
                // GetSelectPlanIds(true), even though the variable keeps the plan-style name.
                if (tBidProjectId == null || tBidProjectId.Count == 0) return;

                BidPauseController controller = new BidPauseController();
                // The ids go in the second slot with null in the first, the reverse of the two
                // plan handlers.
                controller.RunPauseUpdate(DbKey, null, tBidProjectId, PauseStatus.Resume);

                foreach (var item in tBidProjectId)
                {
                    // Group ids are passed to the same UpdatePause call the plan handlers use.
                    SetMainManager.treeViewHelper.UpdatePause(item, false);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.Get(48270), ex);
            }
        }

        /// <summary>
        /// 勾选的推广组-暂停出价
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void OnResumeTreeItemsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Plan, 1004000, ResourceStrings.StringTable.Get(48308), "");

                //搜索计划
                List<Int64> tBidProjectId = GetSelectedPlanIds(true);
                if (tBidProjectId == null || tBidProjectId.Count == 0) return;

                BidPauseController controller = new BidPauseController();
                // Stop on the ticked groups. The tree marks them as paused afterward.
                controller.RunPauseUpdate(DbKey, null, tBidProjectId, PauseStatus.Stop);

                foreach (var item in tBidProjectId)
                {
                    SetMainManager.treeViewHelper.UpdatePause(item, true);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.Get(48332), ex);
            }
        }

        /// <summary>
        /// 调整账户预算
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAccountBudgetEditClick(object sender, RoutedEventArgs e)
        {
            // Tracking runs before the DbKey check, so the click is counted even when no key is
            // set and no dialog opens.
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Plan, 1005000, ResourceStrings.StringTable.Get(48370), "");

            if (DbKey.Key == null) return;

            // The dialog is modal and owned by the main window, so ShowDialog blocks this handler
            // until it closes. With no try/catch here, an exception from the dialog leaves the
            // handler.
            AccountBudgetEdit view = new AccountBudgetEdit(DbKey);
            view.Owner = Application.Current.MainWindow;
            view.ShowDialog();
        }

        /// <summary>
        /// 从右边树菜单中获取要操纵的 计划id
        /// </summary>
        /// <param name="isSelectCheck">true则获取勾选的推广组，false则获取勾选的计划</param>
        /// <returns></returns>
        private List<Int64> GetSelectedPlanIds(bool isSelectCheck)
        {
            // On any failure the error is logged and null is returned, which is why each caller
            // tests for null before Count.
            try
            {
                //获取选中计划缓存
                List<Int64> tKeysPlan;
                // Both lists are declared without values because GetSelectPlans assigns them as
                // out arguments.
                List<Int64> tKeysPlanNotCheck;

                // GetSelectPlans fills both lists: the ticked plans are the first out argument and,
                // with isSelectCheck, the ticked groups the second.
                SetMainManager.treeViewHelper.GetSelectPlans(out tKeysPlanNotCheck, out tKeysPlan, isSelectCheck);

                // true returns the ticked groups, and false the ticked plans.
                if (isSelectCheck) return tKeysPlan;
                return tKeysPlanNotCheck;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return null;
            }
        }



        #endregion

        #region 折叠菜单点击事件

        /// <summary>
        /// 调整计划预算
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPlanBudgetEditClick(object sender, RoutedEventArgs e)
        {
            // As with the account budget, tracking runs first and there is no try/catch around the
            // dialog.
            TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Plan, 1007000, ResourceStrings.StringTable.Get(48400), "");
            // Plan budgets are edited for the ticked plans, the same set the first two pause
            // handlers use.
            List<Int64> tBidProjectId = GetSelectedPlanIds(false);
            // No ticked plans, or a failed read, returns without opening the dialog.
            if (tBidProjectId == null || tBidProjectId.Count == 0) return;

            // The dialog receives DbKey and the ticked plan ids, and runs modally over the main
            // window.
            PlanBudgetEdit view = new PlanBudgetEdit(DbKey, tBidProjectId);
            view.Owner = Application.Current.MainWindow;
            view.ShowDialog();
        }

        #endregion

        #endregion 计划
    }
}
