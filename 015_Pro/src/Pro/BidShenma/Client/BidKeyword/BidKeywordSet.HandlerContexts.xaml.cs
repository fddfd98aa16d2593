/*
 * Nested helper classes for the bidding keyword screen, each bundling the values one UI action
 * needs with the method that performs it against the owning BidKeywordSet. Most of them hold an
 * Owner reference plus a few captured values, so the caller fills the fields first and then
 * invokes the method. Some only read and write controls: quick search layout, the start button,
 * header refresh flags, the log list and grid rows. Others confirm with a message dialog before
 * switching or removing an account, deleting folders or starting downloads, and record the choice
 * in a field for the caller to read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Pro.BidShenma.Client.BidKeyword.Editor;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.Bidding.BidEnum;
using static Pro.Bidding.Enum.BidEnum;
using Pro.Bidding.BidHandler;
using Pro.BidShenma.Client.Download;
using Pro.Bidding.Model.Common;
using Pro.BidShenma.Client.BidSystem;
using Pro.BidShenma.Model.Config;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Client.Converter;
using BidFolderTasks;
using Pro.Model.ProConfig;
using Pro.BidShenma.Client.ExControls.AttachedProperty;

namespace Pro.BidShenma.Client.BidKeyword
{
    public partial class BidKeywordSet : UserControl
    {
        #region 快捷筛选
        private sealed partial class QuickSearchLoader
        {
            /// <summary>
            /// Sets up the quick search panel from expandItems, height and advid. It then builds
            /// the tree from the quick search items with the saved search template item added last.
            /// Finally it shows or hides the filter template text according to the chosen template.
            /// </summary>
            internal void LoadQuickSearch2()
            {
                // A null expandItems means no saved expansion state, so only the row height is
                // applied and the toggle button is left as it is.
                if (expandItems != null)
                {
                    // When "searchbtn" is listed, the row is sized directly to height and the
                    // button is unchecked; otherwise the row height is left to the converter below
                    // and the button is checked.
                    if (expandItems.Contains("searchbtn"))
                    {
                        Owner.QuickSearch_Row.Height = new GridLength(height, GridUnitType.Pixel);
                        Owner.Button_QuickSearch.IsChecked = false;
                    }
                    else
                    {
                        // Both the converter's pre and open sizes are set to height, so the
                        // binding restores the same pixel height it would have set directly. A
                        // missing resource skips this step but still checks the button.
                        var temp = (QuickSearchGridHeightToBoolConverter)Owner.Grid_Main.FindResource("QuickSearchGridHeightToBoolConverter");
                        if (temp != null)
                        {
                            temp.pre = new GridLength(height);
                            temp.open = new GridLength(height);
                        }
                        Owner.Button_QuickSearch.IsChecked = true;
                    }
                }
                else
                {
                    Owner.QuickSearch_Row.Height = new GridLength(height, GridUnitType.Pixel);
                }

                Search.SearchTemplateManager templateManager = new Search.SearchTemplateManager();
                TreeViewItemEx searchItem;
                // LoadingSetting returns the template tree node and, through searchItem, the
                // template entry whose filter is applied below; searchItem may be null.
                var temp1 = templateManager.LoadingSetting(advid, out searchItem);
                QuickSearchManager quicksearchManager = new QuickSearchManager();
                var treeItems = quicksearchManager.LoadingSetting(expandItems);
                // The template node is added after the quick search nodes, so it always comes last
                // in the tree.
                Owner.Tree_QuickSearchTree.ItemsSource = treeItems;
                treeItems.Add(temp1);
                if (searchItem != null)
                {
                    string temp = SetMainManager.GetTemplateFilter(ESearchDataType.BidKeywordData, CurrentDbKey, false, searchItem);
                    // An empty filter string resets the stored filter for the current database key
                    // to null and hides the template text; a non-empty one is shown as the
                    // template context.
                    if (string.IsNullOrEmpty(temp) == true)
                    {
                        SetMainManager.LoadTemplateFilter(ESearchDataType.BidKeywordData, CurrentDbKey, null);
                        Owner.aFilterControl.FilterTemplateVisibility = Visibility.Collapsed;
                    }
                    else
                    {
                        Owner.aFilterControl.FilterTemplateVisibility = Visibility.Visible;
                        Owner.aFilterControl.FilterTemplateContext = temp;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Carries the ad configuration and ad record that the statistics call needs.
        /// </summary>
        private sealed class AdActionContext
        {
            public Jwsem.AdSDK.Model.Response.Res_Ad_Conf aConf;
            public Jwsem.AdSDK.Model.Response.Res_Ad_Get aGet;
        }

        private sealed class AdActionWorker
        {
            public bool result;
            public AdActionContext Context;

            /// <summary>
            /// Reports NormalLogin statistics for the ad and sets result to true, but only when
            /// BuyBid succeeds; on failure result keeps its prior value.
            /// </summary>
            internal void TryBuyAd()
            {
                if (SetMainManager.BuyBid("LxqG5jYfGXZ1E9"))
                {
                    Jwsem.AdSDK.AdOperate.Stats(Context.aConf, Context.aGet, Jwsem.AdSDK.MyEnum.EStatsType.NormalLogin);
                    result = true;
                }
            }
        }

        private sealed class DrawerCloser
        {
            public Jw.Control.JwDrawer _JwDrawer;

            internal void OnCloseClick(object sender, RoutedEventArgs e)
            {
                this._JwDrawer.IsOpen = false;
            }
        }

        private sealed class FolderDeleteContext
        {
            public DeleteFolderTip DeleteTip;
            public List<string> folderIds;

            /// <summary>
            /// When both boxes are checked, online folders are deleted first and local folders
            /// second, both for the current database key; with neither checked nothing is deleted.
            /// </summary>
            internal void ApplyFolderDelete(object state)
            {
                if (DeleteTip.OnLineChecked == true) BidFolderActions.DeleteOnlineFolders(CurrentDbKey, folderIds);
                if (DeleteTip.LocalChecked == true) BidFolderActions.DeleteFolders(CurrentDbKey, folderIds);
            }
        }

        private sealed class AccountInitContext
        {
            public long accountId;
            public BidKeywordSet Owner;

            /// <summary>
            /// Looks up accountId in CurrentAccounts and uses that entry both as the selected item
            /// and for the displayed account name.
            /// </summary>
            internal void SelectAccount()
            {
                Owner.ComboBox_Account.SelectedItem = Pro.BidShenma.Common.AppGlobal.CurrentAccounts[accountId];
                Owner.ComboBox_Account.SelectedText = Pro.BidShenma.Common.AppGlobal.CurrentAccounts[accountId].AccountName;
            }
        }

        private sealed class RestoreContext
        {
            public int curTaskCount;
            public BidKeywordSet Owner;
        }

        private sealed class ExistConfirmContext
        {
            public bool? isExists;
            public RestoreContext Context;

            /// <summary>
            /// Sets the progress bar maximum to 100 before asking whether the curTaskCount running
            /// bids may be closed. Yes stores true and No stores false. Cancel leaves isExists
            /// unchanged, so a caller that starts it at null can tell a cancel apart.
            /// </summary>
            internal void ConfirmExisting()
            {
                Context.Owner.progressBar_Once.Maximum = 100;
                var dialogResult = MessageDialog.Show(SetMainManager.MainForm, "当前有 " + Context.curTaskCount + " 个关键词正在出价，需要先关闭！", "提示", MessageBoxButton.YesNoCancel);
                if (dialogResult == MessageBoxResult.Yes)
                {
                    isExists = true;
                }
                else if (dialogResult == MessageBoxResult.No)
                {
                    isExists = false;
                }
            }
        }

        #region 开始出价
        private sealed class StartBiddingContext
        {
            public BidKeywordSet Owner;
            public bool isallloop;

            /// <summary>
            /// Disables the start button, typically for the duration of a start; UpdateStartButton
            /// later re-enables it only when isallloop is false.
            /// </summary>
            internal void DisableStartButton()
            {
                Owner.Button_StartBidTask.IsEnabled = false;
            }

            internal void UpdateStartButton()
            {
                Owner.Button_StartBidTask.IsEnabled = !isallloop;
            }
        }
        #endregion

        private sealed class StartBiddingState
        {
            public int allStartCount;
        }

        private sealed class KeywordDialogContext
        {
            public string strDisplay;
            public bool isReturn;
            public StartBiddingState Context;

            /// <summary>
            /// Shows the selection dialog with the start count and message, modally over the main
            /// form, and stores its result in isReturn.
            /// </summary>
            internal void ShowKeywordDialog()
            {
                KeywordSelectedDialog dailog = new KeywordSelectedDialog(Context.allStartCount, strDisplay);
                dailog.Owner = SetMainManager.MainForm;
                isReturn = dailog.ShowDialog().Value;
            }
        }

        private sealed class PauseTargetContext
        {
            public List<long> targetKeyowrds;
        }

        private sealed class PauseConfirmContext
        {
            public string strDisplay;
            public bool isReturn;
            public PauseTargetContext Context;

            /// <summary>
            /// Same dialog as the start case, sized by the number of target keywords for a pause.
            /// </summary>
            internal void ShowTargetDialog()
            {
                KeywordSelectedDialog dailog = new KeywordSelectedDialog(Context.targetKeyowrds.Count, strDisplay);
                dailog.Owner = SetMainManager.MainForm;
                isReturn = dailog.ShowDialog().Value;
            }
        }

        #region 出价情况
        private sealed class RankContext
        {
            public Dictionary<long, List<long>> mDictionary;
            public EDeviceType type;
            public bool isBidRegion;

            /// <summary>
            /// The rank dialog is constructed in every case, but when isBidRegion is true the
            /// method returns before giving it an owner or showing it.
            /// </summary>
            internal void ShowRankDialog()
            {
                BidShowRank dialog = new BidShowRank(mDictionary, type, isBidRegion);
                if (isBidRegion) return;
                dialog.Owner = SetMainManager.MainForm;
                dialog.ShowDialog();
            }
        }

        private sealed class RankInvokeContext
        {
            public EDeviceType type;
            public BidKeywordSet Owner;

            /// <summary>
            /// PC updates go to the first header control and mobile updates to the second; any
            /// other device type, or a null header, changes nothing. ClearRefresh mirrors this with
            /// false.
            /// </summary>
            internal void SetRefresh()
            {
                if (type == EDeviceType.PCDevice && Owner.FirstHeaderControl != null) RefreshAttach.SetIsRefresh(Owner.FirstHeaderControl, true);
                else if (type == EDeviceType.MobileDevice && Owner.SecondHeaderControl != null) RefreshAttach.SetIsRefresh(Owner.SecondHeaderControl, true);
            }

            internal void ClearRefresh()
            {
                if (type == EDeviceType.PCDevice && Owner.FirstHeaderControl != null) RefreshAttach.SetIsRefresh(Owner.FirstHeaderControl, false);
                else if (type == EDeviceType.MobileDevice && Owner.SecondHeaderControl != null) RefreshAttach.SetIsRefresh(Owner.SecondHeaderControl, false);
            }
        }
        #endregion

        /// <summary>
        /// 账户添加功能
        /// </summary>
        private sealed class AccountNotifyContext
        {
            public MBidAccount account;
            public BidKeywordSet Owner;

            /// <summary>
            /// Only changes the displayed name; the selected item and the database key stay as they
            /// were.
            /// </summary>
            internal void SetAccountText()
            {
                Owner.ComboBox_Account.SelectedText = account.AccountName;
            }

            /// <summary>
            /// On Yes, starts a download for the account with its name, password and id; the second
            /// array element is false. It does not change the current selection.
            /// </summary>
            internal void ConfirmDownloadAccount()
            {
                if (MessageDialog.Show("确定要切换到账户" + account.AccountName + "]吗？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    var model = new MBAcountAddOfJeson { AccountName = account.AccountName, Password = account.Password, AccountID = account.AccountId };
                    DownloadManager.DownloadData(new object[] { model, false });
                }
            }
        }

        /// <summary>
        /// 一键登录所需操作
        /// </summary>
        private sealed class AccountDownloadContext
        {
            public MBidAccount account;
            public BidKeywordSet Owner;

            /// <summary>
            /// After confirmation the steps run in order: clear the display centre, select the
            /// account, and set CurrentDbKey.Key to the account id as text. Only then do
            /// Button_Grab_Note and the download run, so anything they read from CurrentDbKey sees
            /// the new account.
            /// </summary>
            internal void ConfirmAndDownload()
            {
                if (MessageDialog.Show("确定要切换到账户" + account.AccountName + "]吗？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    //清除正在出价的任务单元
                    BidKeywordHelper.ToDisplayCenter(null);

                    //选中指定账户
                    Owner.ComboBox_Account.SelectedItem = account;
                    Owner.ComboBox_Account.SelectedText = account.AccountName;
                    CurrentDbKey.Key = account.AccountId.ToString();
                    //执行添加操作
                    Owner.Button_Grab_Note(null);
                    var model = new MBAcountAddOfJeson { AccountName = account.AccountName, Password = account.Password, AccountID = account.AccountId };
                    DownloadManager.DownloadData(new object[] { model, false });
                }
            }
        }

        /// <summary>
        /// 过滤账户
        /// </summary>
        private sealed class AccountClearContext
        {
            public MBidAccount account;
            public BidKeywordSet Owner;

            /// <summary>
            /// Shows the account's name in the combo box and then empties the account search text
            /// box.
            /// </summary>
            internal void ClearAccountSearch()
            {
                Owner.ComboBox_Account.SelectedText = account.AccountName;
                Owner.TextBox_SearchAccount.Clear();
            }
        }

        private sealed class AccountRemoveContext
        {
            public MAccount account;
            public BidKeywordSet Owner;

            /// <summary>
            /// On Yes, calls the same handler as the download account button, passing null for both
            /// sender and event arguments.
            /// </summary>
            internal void ConfirmRemoveAccount()
            {
                if (MessageDialog.Show("确定要注销当前账户[" + account.AccountName + "]吗？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    Owner.OnDownloadAccountClick(null, null);
                }
            }
        }

        #region 程序运行日志信息

        private sealed class PrintLogContext
        {
            public BidKeywordSet Owner;
            public BidPrintLogEvent PrintEvent;

            /// <summary>
            /// Queues a line of the form "yyyy-MM-dd HH:mm:ss | message" and scrolls the list to
            /// its current last item. The queued line may not be in Items yet, so the scroll
            /// targets whatever is last now. With an empty list the index is -1 and the exception
            /// is logged, not rethrown.
            /// </summary>
            internal void AppendLog()
            {
                try
                {
                    Owner.PendingLogs.Enqueue(PrintEvent.CreateTime.ToString("yyyy-MM-dd HH:mm:ss") + " | " + PrintEvent.log);
                    //刷新后将当前行滚动到可见区域
                    Owner.ListBox_DisplayLog.ScrollIntoView(Owner.ListBox_DisplayLog.Items[Owner.ListBox_DisplayLog.Items.Count - 1]);
                }
                catch (Exception x)
                {
                    BidShenmaClientLog.BidKeyword.Print.Error("写入日志异常", x);
                }
            }
        }

        #endregion

        private sealed class UpdateUIContext
        {
            public BidKeywordSet Owner;
            public BidUpdateUIEvent Update;

            /// <summary>
            /// Finds the first grid row whose KeywordID matches the update and stops there. Mobile
            /// updates go to ApplyUpdateToView and every other device type goes to
            /// ApplyKeywordUpdate. Any exception is logged and swallowed.
            /// </summary>
            internal void ApplyUpdate()
            {
                try
                {
                    MBidKeywordView findmodel = null;
                    foreach (var item in Owner.GridList.Items)
                    {
                        findmodel = item as MBidKeywordView;
                        if (findmodel != null && findmodel.KeywordID == Update.KeywordId)
                        {
                            if (Update.Device == EDeviceType.MobileDevice) Owner.ApplyUpdateToView(findmodel, Update);
                            else Owner.ApplyKeywordUpdate(findmodel, Update);
                            break;
                        }
                    }
                }
                catch (Exception X)
                {
                    BidShenmaClientLog.BidKeyword.Print.Error(X);
                }
            }
        }

        private sealed class DisplayRefreshContext
        {
            public List<long> upkeywordids;
            public BidKeywordSet Owner;

            /// <summary>
            /// For each id, every matching grid row is reset to started, crawling ranking and
            /// waiting, with no early break, so duplicate rows for one keyword are all reset. An
            /// exception stops the loop partway and is logged.
            /// </summary>
            internal void ResetKeywordStatus()
            {
                try
                {
                    foreach (var item in upkeywordids)
                    {
                        foreach (var g in Owner.GridList.Items)
                        {
                            MBidKeywordView findmodel = g as MBidKeywordView;
                            if (findmodel != null && findmodel.KeywordID == item)
                            {
                                findmodel.BiddingPause = EBiddingPause.Start;
                                findmodel.BiddingStatus = EBiddingStatus.CrawlingRanking;
                                findmodel.Status = ECompleteStatus.Wait;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    BidShenmaClientLog.BidKeyword.Print.Error("刷新关键词当前状态异常，抓取排名时", ex);
                }
            }
        }
    }
}
