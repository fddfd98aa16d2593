/*
 * Keeps the Sogou bidding grid in step with bid progress and handles the grid's toolbar, folder
 * and tree actions. Bid-progress and bid-completion events update keyword rows in MyListView and
 * task rows in MyListViewTask under _loadDataView_lock and _loadDataViewTask_lock. Along the way
 * they record per-keyword state in dicRuningBid, the snapshot-path maps, the rank caches and the
 * rank-change dictionaries. Rank-check results flow through RankFresh into the same rows and
 * caches and are also written to the keyword store. Button and combo handlers work on
 * MyListView.SelectedIndexs, change bidding rules or folder links through the Bll layer, then
 * rebind or reload the views.
 */
namespace Pro.ProBiddingAd.Sogou.CenterGrid
{
    using Common;
    using Control;
    using Editor;
    using Editor.View;
    using Model;
    using Pro.Analytics;
    using Pro.Bll.Sogou;
    using Pro.Common;
    using Pro.Common.Extensions;
    using MelriRio;
    using Pro.Model.Bidding;
    using Pro.Model.Sogou;
    using Pro.ProBiddingAd.Common;
    using Pro.ProBiddingAd.BaseSetManager;
    using Pro.ProjectInterfaces;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;

    public partial class BiddingSettings : UserControlTemplate
    {
        private void BiddingManager_UpdateBidInfo_Event(BidTemplate.MUpdateInfo info)
        {
            // Declared outside the first try so that the task-row update further down can still
            // read the keyword row found here; it stays null when no row matches.
            MBidKeywordView mBidKeywordView = null;
            try
            {
                // Guards the keyword rows. It is released before the task lock is taken, so the
                // two view locks are never held at once. This handler, like the completion
                // handler, takes _loadDataView_lock before dicRuningBid, which keeps the same lock
                // order in both.
                Monitor.Enter(_loadDataView_lock);
                lock (dicRuningBid)
                {
                    if (info.Status == Pro.Model.Bidding.ECompleteStatus.Start)
                    {
                        // Only a Start report adds the keyword to the running set.
                        // BiddingManager_CompleteBidding_Event removes it again when the bid
                        // finishes.
                        dicRuningBid[info.KeywordId.ToString()] = Pro.Model.Bidding.ECompleteStatus.Start;
                    }
                }
                // Rows are keyed by the keyword id as a string. When the keyword is not in the
                // current list page, the selected-keyword lookup is tried next.
                mBidKeywordView = MyListView.GetItem<MBidKeywordView>(info.KeywordId.ToString());
                var type = "搜索";
                if (mBidKeywordView == null)
                {
                    mBidKeywordView = this.GetSelectKeywordView(info.KeywordId.ToString());
                }
                // Row fields change only while the keyword is actively bidding; paused or stopped
                // rows keep their values and skip the task-price lookup fallback.
                if (mBidKeywordView != null && mBidKeywordView.BiddingPause == Pro.Model.Bidding.EBiddingPause.Bidding)
                {
                    // The first two characters of BiddingShowSetting choose the branch: the first
                    // branch updates the PC position, rank and snapshot, the second the mobile
                    // ones. Any other prefix skips both branches, but the online status and
                    // completion checks below still run.
                    type = mBidKeywordView.BiddingShowSetting.Substring(0, 2);
                    if (type == "搜索")
                    {
                        mBidKeywordView.PostionType = info.AdPostion.Postion;
                        mBidKeywordView.CurrentRank = info.AdPostion.Ranking;
                        // An initial-bid report carries only position data, so prices and the
                        // mobile ratio are overwritten only for later reports.
                        if (!info.IsIniBid)
                        {
                            mBidKeywordView.Price = info.Price;
                            mBidKeywordView.InitPrice = info.InitPrice;
                            mBidKeywordView.InitMobilePrice = info.InitMobilePrice;
                            mBidKeywordView.MobilePrice = info.MobilePrice;
                            mBidKeywordView.PriceRatio = info.MobileRatio;
                        }
                        mBidKeywordView.SnapShotPath = info.AdPostion.FileName;
                        // Add-or-replace of the PC snapshot path keyed by keyword id, so a
                        // repeated report for the same keyword does not throw on Add.
                        if (loadDataSnaptPath.ContainsKey(info.KeywordId.ToString()))
                        {
                            loadDataSnaptPath[info.KeywordId.ToString()] = mBidKeywordView.SnapShotPath;
                        }
                        else
                        {
                            loadDataSnaptPath.Add(info.KeywordId.ToString(), mBidKeywordView.SnapShotPath);
                        }
                        // The PC rank cache is refreshed only for keywords it already holds;
                        // unlike RankFresh, this handler never adds new entries.
                        if (dicRanks.ContainsKey(info.KeywordId.ToString()))
                        {
                            dicRanks[info.KeywordId.ToString()] = new MBidKeywordRank
                            {
                                PostionType = mBidKeywordView.PostionType,
                                Rank = mBidKeywordView.CurrentRank
                            };
                        }
                        long num;
                        // AccountId is held as text; the last-check list is updated only when it
                        // parses as a long. The third argument false marks a PC result, and the
                        // region is passed as empty.
                        if (long.TryParse(mBidKeywordView.AccountId, out num))
                        {
                            this.lastCheckRank.UpdateList(num, mBidKeywordView.KeyWordID, false, "", info.AdPostion.PreAdUrl, info.AdPostion.LastAdUrl);
                        }
                    }
                    else if (type == "移动")
                    {
                        mBidKeywordView.MobilePostionType = info.AdPostion.Postion;
                        mBidKeywordView.CurrentMobileRank = info.AdPostion.Ranking;
                        if (!info.IsIniBid)
                        {
                            mBidKeywordView.Price = info.Price;
                            mBidKeywordView.InitPrice = info.InitPrice;
                            mBidKeywordView.InitMobilePrice = info.InitMobilePrice;
                            mBidKeywordView.MobilePrice = info.MobilePrice;
                            mBidKeywordView.PriceRatio = info.MobileRatio;
                        }
                        mBidKeywordView.MobileSnapShotPath = info.AdPostion.FileName;
                        // Same add-or-replace as the PC branch, but into the mobile snapshot map.
                        if (loadDataSnaptMobilePath.ContainsKey(info.KeywordId.ToString()))
                        {
                            loadDataSnaptMobilePath[info.KeywordId.ToString()] = mBidKeywordView.MobileSnapShotPath;
                        }
                        else
                        {
                            loadDataSnaptMobilePath.Add(info.KeywordId.ToString(), mBidKeywordView.MobileSnapShotPath);
                        }
                        // As on the PC side, only existing mobile cache entries are replaced.
                        if (dicMobileRanks.ContainsKey(info.KeywordId.ToString()))
                        {
                            dicMobileRanks[info.KeywordId.ToString()] = new MBidKeywordRank
                            {
                                PostionType = mBidKeywordView.MobilePostionType,
                                Rank = mBidKeywordView.CurrentMobileRank
                            };
                        }
                        long num;
                        if (long.TryParse(mBidKeywordView.AccountId, out num))
                        {
                            // True marks this as a mobile result in the last-check list.
                            this.lastCheckRank.UpdateList(num, mBidKeywordView.KeyWordID, true, "", info.AdPostion.PreAdUrl, info.AdPostion.LastAdUrl);
                        }
                    }
                    // The raw keyword status from the report is cast straight to the Sogou status
                    // enum for both branches.
                    mBidKeywordView.OnlineStatus = (Pro.Model.Enum.SogouEnum.StatusAll)info.KeywordStatus;
                    // Either End or the raw status value 444 marks the row's bidding as Completed;
                    // every other status leaves BiddingStatus unchanged.
                    if (info.Status == Pro.Model.Bidding.ECompleteStatus.End || (int)info.Status == 444)
                    {
                        mBidKeywordView.BiddingStatus = Pro.Model.Bidding.EBiddingStatus.Completed;
                    }
                }
            }
            finally
            {
                Monitor.Exit(_loadDataView_lock);
            }
            try
            {
                // Task rows are guarded by their own lock and looked up by the task's uuid rather
                // than by keyword id.
                Monitor.Enter(_loadDataViewTask_lock);
                var mBidTaskView = MyListViewTask.GetItem<MBidTaskView>(info.Taskuuid.ToString());
                if (mBidTaskView != null)
                {
                    mBidTaskView.PostionType = info.AdPostion.Postion;
                    mBidTaskView.CurrentRank = info.AdPostion.Ranking;
                    // The task shows the mobile price for mobile-model bids and the PC price
                    // otherwise. When a keyword row was found, its price is used, which may be
                    // older than the report if the row was not in bidding mode.
                    if (info.isMobileBidModel)
                    {
                        mBidTaskView.Price = (mBidKeywordView == null) ? info.MobilePrice : mBidKeywordView.MobilePrice;
                    }
                    else
                    {
                        mBidTaskView.Price = (mBidKeywordView == null) ? info.Price : mBidKeywordView.Price;
                    }
                    // A finished bid sets the task row's status to End.
                    if (info.Status == Pro.Model.Bidding.ECompleteStatus.End || (int)info.Status == 444)
                    {
                        mBidTaskView.Status = Pro.Model.Bidding.ECompleteStatus.End;
                    }
                }
            }
            finally
            {
                Monitor.Exit(_loadDataViewTask_lock);
            }
        }

        private void BiddingManager_CompleteBidding_Event(BiddingSogouManager.CompleteBiddingInfo biddingInfo)
        {
            try
            {
                // Taken before the lookup, so rows are not rebound or reloaded while the final bid
                // state is copied onto them.
                Monitor.Enter(_loadDataView_lock);
                var mBidKeywordView = this.MyListView.GetItem<MBidKeywordView>(biddingInfo.KeywordId.ToString());
                if (mBidKeywordView == null)
                {
                    mBidKeywordView = this.GetSelectKeywordView(biddingInfo.KeywordId.ToString());
                }
                if (mBidKeywordView != null)
                {
                    // Status, pause state and overall status always come from the completed
                    // bidding record, whatever the row showed before.
                    mBidKeywordView.BiddingStatus = biddingInfo.Bidding.BiddingStatus;
                    mBidKeywordView.BiddingPause = biddingInfo.Bidding.BiddingPause;
                    mBidKeywordView.Status = biddingInfo.Bidding.Status;
                    if (mBidKeywordView.BiddingPause != Pro.Model.Bidding.EBiddingPause.Bidding)
                    {
                        mBidKeywordView.BiddingStatus = biddingInfo.Bidding.BiddingStatus;
                        // A zero keyword status leaves the row's current online status in place
                        // instead of overwriting it.
                        if (biddingInfo.Bidding.KeywordStatus != 0)
                        {
                            mBidKeywordView.OnlineStatus = (Pro.Model.Enum.SogouEnum.StatusAll)biddingInfo.Bidding.KeywordStatus;
                        }
                    }
                    // Removes the entry added by the Start report in
                    // BiddingManager_UpdateBidInfo_Event, so the keyword no longer counts as
                    // running.
                    lock (this.dicRuningBid)
                    {
                        if (this.dicRuningBid.ContainsKey(mBidKeywordView.KeyWordID.ToString()))
                        {
                            this.dicRuningBid.Remove(mBidKeywordView.KeyWordID.ToString());
                        }
                    }
                    mBidKeywordView.BidUrl = biddingInfo.Bidding.BidUrl;
                    mBidKeywordView.PreAdUrl = biddingInfo.Bidding.PreAdUrl;
                    mBidKeywordView.LastAdUrl = biddingInfo.Bidding.LastAdUrl;
                    mBidKeywordView.RankChange = biddingInfo.PCRankChange;
                    mBidKeywordView.MobileRankChange = biddingInfo.MobileRankChange;
                    mBidKeywordView.PCPriceChange = biddingInfo.PCPriceChange;
                    mBidKeywordView.MobilePriceChange = biddingInfo.MobilePriceChange;
                    mBidKeywordView.Ways = biddingInfo.Bidding.Ways;
                    string key = biddingInfo.KeywordId.ToString();
                    // Both change dictionaries are upserts keyed by keyword id. The PC one
                    // replaces the value by Remove then Add, and the mobile one by the indexer.
                    if (this.PCrankchangeDictionary.ContainsKey(key))
                    {
                        this.PCrankchangeDictionary.Remove(key);
                        this.PCrankchangeDictionary.Add(key, mBidKeywordView.RankChange);
                    }
                    else
                    {
                        this.PCrankchangeDictionary.Add(key, mBidKeywordView.RankChange);
                    }
                    if (this.mobileRankChangeDictionary.ContainsKey(key))
                    {
                        this.mobileRankChangeDictionary[key] = mBidKeywordView.MobileRankChange;
                    }
                    else
                    {
                        this.mobileRankChangeDictionary.Add(key, mBidKeywordView.MobileRankChange);
                    }
                }
                // Reschedules the task-refresh timer to fire once after 4000 ms, because the
                // infinite period makes it one-shot. A burst of completions keeps pushing it back,
                // so one refresh follows about 4 seconds after the last completion. This runs even
                // when no row was found.
                this.timertaskrefresh.Change(4000, Timeout.Infinite);
            }
            catch (Exception exception)
            {
                // Failures are logged and swallowed so the bidding manager's event raise is not
                // disturbed; the finally block still releases the view lock.
                Log.MyLog.BiddingSogou.Print.Error("调价完成通知失败", exception);
            }
            finally
            {
                Monitor.Exit(_loadDataView_lock);
            }
        }

        private void But_Delete_Click(object sender, RoutedEventArgs e)
        {
            Pro.Analytics.TrackingManager.Click2(Pro.Analytics.TrackingModuleCode.Sogou调价, 7, "删除调价规则");
            List<string> selectedIndexs = this.MyListView.SelectedIndexs;
            if (selectedIndexs.Count <= 0)
            {
                MessageDialog.Show("请先选择需要清除规则的调价关键词！", "提示");
            }
            else
            {
                // Resolves the selected keyword ids to their stored bidding rules. Keywords
                // without a rule drop out here and are not deleted.
                List<Pro.Model.Bidding.MBidding> list = Pro.Bll.Bidding.BBidding.GetList(this.aDBKeyBid, selectedIndexs);
                if (list != null && list.Count > 0)
                {
                    // Clears each keyword from BiddinguuidManager, the same registry
                    // Cbox_Folder_SelectionChanged checks with DicFind to decide whether a keyword
                    // has a rule.
                    list.ForEach(delegate(Pro.Model.Bidding.MBidding c)
                    {
                        BiddinguuidManager.DicRemove(c.KeywordId.ToString());
                    });
                }
                // Delete returns how many rules were removed. The log entries, confirmation and
                // reloads below happen only when that count is above zero.
                int num = Pro.Bll.Bidding.BBidding.Delete(this.aDBKeyBid, list);
                if (num > 0)
                {
                    foreach (Pro.Model.Bidding.MBidding current in list)
                    {
                        // Writes one log line per deleted keyword with a millisecond timestamp; 3
                        // is the level passed to the log display.
                        BidTemplate_DisplayBiddingLog_Event("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff") + "]关键词“" + current.Keyword + "” 请求手动取消调价", 3);
                    }
                    Span span = new Span();
                    span.Inlines.Add(new Run("已经删除了"));
                    span.Inlines.Add(new Run(num.ToString())
                    {
                        Foreground = Brushes.Red
                    });
                    span.Inlines.Add(new Run("个调价关键词"));
                    MessageDialog.Show(Application.Current.MainWindow, span, "提示", MessageBoxButton.OK, (long)num);
                    // For a cache-backed account the list is rebound and a full reload is queued
                    // on the thread pool. Otherwise loadDataView(true) reloads directly. The task
                    // list is reloaded in both cases.
                    if (this.aDBKey.Type == Pro.Model.DBType.Cache)
                    {
                        this.MyListView.Rebinding();
                        ThreadPool.QueueUserWorkItem(new WaitCallback(this.Loading), null);
                    }
                    else
                    {
                        this.loadDataView(true);
                    }
                    this.loadDataViewTask();
                }
            }
        }

        private void Cbox_Folder_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The finally block resets SelectedIndex to -1, which raises this event again; this
            // guard makes that second call do nothing.
            if (this.Cbox_Folder.SelectedIndex >= 0)
            {
                try
                {
                    List<string> selectedIndexs = this.MyListView.SelectedIndexs;
                    if (selectedIndexs.Count <= 0)
                    {
                        MessageDialog.Show("请先选择需要移动文件夹的关键词！", "提示");
                    }
                    else
                    {
                        if (this.Cbox_Folder.SelectionBoxItem != null && this.Cbox_Folder.SelectedIndex != -1)
                        {
                            Pro.Model.Bidding.MFolder mFolder = new Pro.Model.Bidding.MFolder();
                            // The selected combo entry is either a folder object or a ComboBoxItem
                            // tagged "newfolder". The tagged item is turned into a placeholder
                            // folder with IsNewFolder set.
                            Pro.Model.Bidding.MFolder mFolder2 = this.Cbox_Folder.SelectedItem as Pro.Model.Bidding.MFolder;
                            ComboBoxItem comboBoxItem = this.Cbox_Folder.SelectedItem as ComboBoxItem;
                            if (comboBoxItem != null && comboBoxItem.Tag == "newfolder")
                            {
                                mFolder2 = new Pro.Model.Bidding.MFolder
                                {
                                    Folderuuid = "newfolder",
                                    Name = "新建调价文件夹",
                                    IsNewFolder = true
                                };
                            }
                            if (mFolder2 != null)
                            {
                                if (mFolder2 != null)
                                {
                                    Pro.Bll.Bidding.BFolder bFolder = new Pro.Bll.Bidding.BFolder();
                                    bool flag = false;
                                    List<string> list = new List<string>();
                                    List<string> list2 = new List<string>();
                                    // Splits the selection into keywords that have a bidding rule
                                    // (list2) and keywords that do not (list). Only list2 can be
                                    // put into a folder.
                                    foreach (string current in selectedIndexs)
                                    {
                                        if (BiddinguuidManager.DicFind(current))
                                        {
                                            list2.Add(current);
                                        }
                                        else
                                        {
                                            list.Add(current);
                                        }
                                    }
                                    // For a new folder, the dialog fills mFolder; cancelling
                                    // returns early, and the finally block still clears the combo.
                                    // The folder is then saved with no keywords, and the folder
                                    // list reloads only when the save reports success.
                                    if (mFolder2.IsNewFolder)
                                    {
                                        AddBiddingFolder ad = new AddBiddingFolder(mFolder);
                                        ad.AdvancedPanel_Header.Digital = (long)selectedIndexs.Count;
                                        ad.Owner = Application.Current.MainWindow;
                                        ad.ShowDialog();
                                        if (!ad.DialogResult.Value)
                                        {
                                            return;
                                        }
                                        mFolder.Serverid = this.CurrentUserId;
                                        bFolder.SaveFolder(this.aDBKeyBid, mFolder, new List<string>(), out flag);
                                        if (flag)
                                        {
                                            this.reloadfolder();
                                        }
                                        // Forced true after creating a folder so that the
                                        // all-have-rules path below skips its confirmation,
                                        // because the user already confirmed in the creation
                                        // dialog.
                                        flag = true;
                                    }
                                    else
                                    {
                                        mFolder = mFolder2;
                                    }
                                    // When every selected keyword has a rule, they are all moved
                                    // after an optional confirmation. When none has a rule, a
                                    // notice is shown and nothing changes. In a mixed selection
                                    // the user confirms with both counts shown.
                                    if (list2.Count == selectedIndexs.Count)
                                    {
                                        if (!flag)
                                        {
                                            Span span = new Span();
                                            span.Inlines.Add(new Run("确定要将所选择的关键词添加到"));
                                            span.Inlines.Add(new Run(mFolder.Name)
                                            {
                                                Foreground = Brushes.Blue
                                            });
                                            span.Inlines.Add(new Run("?"));
                                            MessageBoxResult messageBoxResult = MessageDialog.Show(Application.Current.MainWindow, span, "添加至调价文件夹", MessageBoxButton.OKCancel, (long)selectedIndexs.Count);
                                            if (messageBoxResult != MessageBoxResult.OK)
                                            {
                                                return;
                                            }
                                        }
                                        bFolder.ResetFolder(this.aDBKeyBid, mFolder, list2);
                                    }
                                    else
                                    {
                                        if (list.Count == selectedIndexs.Count)
                                        {
                                            Span span = new Span();
                                            span.Inlines.Add(new Run("所选择的关键词均无调价规则不能加入调价文件夹。"));
                                            MessageDialog.Show(Application.Current.MainWindow, span, "添加至调价文件夹", MessageBoxButton.OK, (long)selectedIndexs.Count);
                                            return;
                                        }

                                        // Example: with 5 keywords selected and 3 with rules, the
                                        // message shows 3 to be added and 2 rejected, and
                                        // ResetFolder receives only the 3 ids in list2.
                                        Span span1 = new Span();
                                        span1.Inlines.Add(new Run("确定要将所选择的"));
                                        span1.Inlines.Add(new Run(list2.Count.ToString())
                                        {
                                            Foreground = Brushes.Red
                                        });
                                        span1.Inlines.Add(new Run("个关键词添加到 "));
                                        span1.Inlines.Add(new Run(mFolder.Name)
                                        {
                                            Foreground = Brushes.Blue
                                        });
                                        span1.Inlines.Add(new Run("?"));
                                        span1.Inlines.Add(new LineBreak());
                                        span1.Inlines.Add(new Run("注：其中"));
                                        span1.Inlines.Add(new Run(list.Count.ToString())
                                        {
                                            Foreground = Brushes.Red
                                        });
                                        span1.Inlines.Add(new Run("个关键词无调价规则不能加入调价文件夹。"));
                                        MessageBoxResult messageBoxResult = MessageDialog.Show(Application.Current.MainWindow, span1, "添加至调价文件夹", MessageBoxButton.OKCancel, (long)selectedIndexs.Count);
                                        if (messageBoxResult != MessageBoxResult.OK)
                                        {
                                            return;
                                        }
                                        bFolder.ResetFolder(this.aDBKeyBid, mFolder, list2);
                                    }
                                    this.MyListView.Rebinding();
                                }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    Log.MyLog.BiddingSogou.Print.Error("将关键词添加到调价文件夹失败：", exception);
                }
                finally
                {
                    this.Cbox_Folder.SelectedIndex = -1;
                }
            }
        }

        private List<Pro.ProBiddingAd.Common.EditorItemInf> getEditorItemInfs(List<Pro.Model.Sogou.VKeyWord> keys, long accountid, List<Pro.Model.Bidding.MBiddingAll> bids)
        {
            // Builds one editor item per keyword, in the input order. Each bid is found by a
            // linear search on KeywordId, so the cost grows with keys times bids.
            List<Pro.ProBiddingAd.Common.EditorItemInf> list = new List<Pro.ProBiddingAd.Common.EditorItemInf>();
            foreach (Pro.Model.Sogou.VKeyWord current in keys)
            {
                Pro.ProBiddingAd.Common.EditorItemInf editorItemInf = new Pro.ProBiddingAd.Common.EditorItemInf();
                Pro.Model.Bidding.MBiddingAll mBiddingAll = bids.Find((Pro.Model.Bidding.MBiddingAll c) => c.KeywordId == current.KeyWordID);
                // Keywords without a matching bid keep the default Bidinguuid and Folderuuid of a
                // new EditorItemInf.
                if (mBiddingAll != null)
                {
                    editorItemInf.Bidinguuid = mBiddingAll.Biddinguuid;
                    editorItemInf.Folderuuid = mBiddingAll.Folderuuid;
                }
                editorItemInf.AccountId = accountid;
                editorItemInf.Keyworduuid = current.KeyWorduuid;
                editorItemInf.KeywordId = current.KeyWordID;
                editorItemInf.Serveruuid = string.Empty;
                editorItemInf.PlanID = current.PlanID;
                editorItemInf.Keyword = current.KeyWord;
                editorItemInf.GroupId = current.GroupID;
                list.Add(editorItemInf);
            }
            return list;
        }

        private bool ValidSelectedItem(List<Pro.ProBiddingAd.Common.EditorItemInf> ListEditor)
        {
            // Returns true for a non-empty list. A null or empty list shows the select-first
            // prompt and returns false, so callers can stop with a single check.
            if (ListEditor != null && ListEditor.Count > 0)
            {
                return true;
            }
            MessageDialog.Show("请先选择要操作的记录！", "提示");
            return false;
        }

        public void EditFolderExcute(object sender)
        {
            MyTreeViewItem myTreeViewItem = sender as MyTreeViewItem;
            if (myTreeViewItem != null)
            {
                // Only bidding-folder tree items can be edited; other item types and non-tree
                // senders are ignored.
                if (myTreeViewItem.ItemType == Pro.Model.TreeModels.TreeItemType.BiddingFolderItem)
                {
                    Pro.Model.Bidding.MFolder mFolder = Pro.Bll.Bidding.BFolder.GetMFolder(this.aDBKeyBid, myTreeViewItem.ItemId);
                    if (mFolder != null)
                    {
                        EditBiddingFolder editBiddingFolder = new EditBiddingFolder(mFolder);
                        editBiddingFolder.Owner = Application.Current.MainWindow;
                        editBiddingFolder.ShowDialog();
                        // The dialog edits mFolder in place, so after OK its Name is the new name
                        // used for the tree header and the combo entry.
                        if (editBiddingFolder.DialogResult.Value)
                        {
                            myTreeViewItem.Header = mFolder.Name;
                            // Renames the matching folder in the combo list, skipping the
                            // "newfolder" placeholder, so the combo shows the new name without
                            // reloading the folder list. The loop stops at the first matching
                            // uuid.
                            foreach (object current in this.Cbox_Folder.Items)
                            {
                                Pro.Model.Bidding.MFolder mFolder2 = current as Pro.Model.Bidding.MFolder;
                                if (mFolder2 != null && !(mFolder2.Folderuuid == "newfolder"))
                                {
                                    if (myTreeViewItem.ItemId == mFolder2.Folderuuid)
                                    {
                                        mFolder2.Name = mFolder.Name;
                                        break;
                                    }
                                }
                            }
                            this.loadDataView(true);
                        }
                    }
                }
            }
        }

        private void But_FolderRemove_Click(object sender, RoutedEventArgs e)
        {
            List<string> selectedIndexs = this.MyListView.SelectedIndexs;
            if (selectedIndexs.Count <= 0)
            {
                MessageDialog.Show("请选择需要移出文件夹的调价关键词！", "提示");
            }
            else
            {
                // Only keywords with a stored bidding rule are unlinked from their folder; ids
                // without a rule are dropped by the lookup.
                List<Pro.Model.Bidding.MBidding> list = Pro.Bll.Bidding.BBidding.GetList(this.aDBKeyBid, selectedIndexs);
                List<string> list2 = new List<string>();
                foreach (Pro.Model.Bidding.MBidding current in list)
                {
                    list2.Add(current.KeywordId.ToString());
                }
                Pro.Bll.Bidding.BFolder bFolder = new Pro.Bll.Bidding.BFolder();
                // The view refreshes only when the relation delete reports success. A cache-backed
                // account only rebinds, while other accounts reload from storage.
                if (bFolder.DeleteFolderRelation(this.aDBKeyBid, list2.ToArray()))
                {
                    if (this.aDBKey.Type == Pro.Model.DBType.Cache)
                    {
                        this.MyListView.Rebinding();
                    }
                    else
                    {
                        this.loadDataView(true);
                    }
                }
            }
        }

        private void But_Ranking_Click(object sender, RoutedEventArgs e)
        {
            this.CommonViewRank(0);
        }
        /// <summary>
        /// Applies a rank-check result to the row, the rank caches and the stored snapshot path.
        /// Only the reports of the page's rank check (CheckRanking keys them Sogou) are handled;
        /// other types do nothing.
        /// </summary>
        private void RankFresh(SetKeywordModule KeywordModule)
        {
            try
            {
                if (KeywordModule != null)
                {
                    if (KeywordModule.DBkey.Type == Pro.Model.DBType.Sogou)
                    {
                        // A result still in the GetRanking state is recorded as rank -2, a
                        // placeholder that forces the general promotion position type. A finished
                        // result uses the reported rank and position type.
                        int num = 0;
                        if (KeywordModule.State == RankSate.GetRanking)
                        {
                            num = -2;
                        }
                        else
                        {
                            num = KeywordModule.Rank;
                        }
                        Pro.Model.Bidding.EPostionType postionType = Pro.Model.Bidding.EPostionType.手机推广;
                        if (num == -2)
                        {
                            postionType = Pro.Model.Bidding.EPostionType.通用推广;
                        }
                        else
                        {
                            postionType = KeywordModule.PostionType;
                        }
                        // The last-check list is updated before taking the view lock and
                        // regardless of whether a row is shown.
                        this.lastCheckRank.UpdateList(KeywordModule.AccountId, KeywordModule.KeywordId, KeywordModule.IsMobile, KeywordModule.Region, KeywordModule.PreAdUrl, KeywordModule.LastAdUrl);
                        try
                        {
                            Monitor.Enter(_loadDataView_lock);
                            MBidKeywordView mBidKeywordView = this.MyListView.GetItem<MBidKeywordView>(KeywordModule.KeywordId.ToString());
                            // The mobile and PC branches are mirrors: each writes its own rank,
                            // position type, snapshot path and the shared previous and next ad
                            // URLs onto the row when it is visible.
                            if (KeywordModule.IsMobile)
                            {
                                if (mBidKeywordView != null)
                                {
                                    mBidKeywordView.CurrentMobileRank = num;
                                    mBidKeywordView.MobilePostionType = postionType;
                                    mBidKeywordView.MobileSnapShotPath = KeywordModule.MobileSnapShotPath;
                                    mBidKeywordView.PreAdUrl = KeywordModule.PreAdUrl;
                                    mBidKeywordView.LastAdUrl = KeywordModule.LastAdUrl;
                                }
                                // The snapshot path is written to the keyword store only for a
                                // finished result, so a rank-in-progress placeholder never
                                // overwrites a stored path.
                                if (num != -2)
                                {
                                    BKeyword.Update(KeywordModule.DBkey, new MKeyWord
                                    {
                                        KeyWorduuid = KeywordModule.Keyworduuid,
                                        MobileSnapShotPath = KeywordModule.MobileSnapShotPath
                                    }, null);
                                }
                                // The indexer inserts or replaces, so the cache gets an entry even
                                // for keywords it did not yet hold. The rank handler only replaces
                                // existing entries.
                                this.dicMobileRanks[KeywordModule.KeywordId.ToString()] = new MBidKeywordRank
                                {
                                    Rank = num,
                                    PostionType = postionType
                                };
                            }
                            else
                            {
                                if (mBidKeywordView != null)
                                {
                                    mBidKeywordView.CurrentRank = num;
                                    mBidKeywordView.PostionType = postionType;
                                    mBidKeywordView.SnapShotPath = KeywordModule.SnapShotPath;
                                    mBidKeywordView.PreAdUrl = KeywordModule.PreAdUrl;
                                    mBidKeywordView.LastAdUrl = KeywordModule.LastAdUrl;
                                }
                                if (num != -2)
                                {
                                    BKeyword.Update(KeywordModule.DBkey, new MKeyWord
                                    {
                                        KeyWorduuid = KeywordModule.Keyworduuid,
                                        SnapShotPath = KeywordModule.SnapShotPath
                                    }, null);
                                }
                                this.dicRanks[KeywordModule.KeywordId.ToString()] = new MBidKeywordRank
                                {
                                    Rank = num,
                                    PostionType = postionType
                                };
                            }
                        }
                        finally
                        {
                            Monitor.Exit(_loadDataView_lock);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure is logged and swallowed, including one thrown while the view lock is
                // held; the inner finally has already released the lock.
                Log.MyLog.BiddingSogou.Print.Error("查看排名异常：", exception);
            }
        }
        private void But_Modify_Click(object sender, RoutedEventArgs e)
        {
            List<string> selectedIndexs = this.MyListView.SelectedIndexs;
            if (selectedIndexs.Count <= 0)
            {
                MessageDialog.Show("请先选择需要修改价格的关键词！", "提示");
            }
            else
            {
                // The dialog edits prices for the selected keywords in this account; the list is
                // rebound only when the dialog closes with OK.
                KeywordPriceEdit keywordPriceEdit = new KeywordPriceEdit(this.aDBKey, selectedIndexs)
                {
                    Owner = Application.Current.MainWindow
                };
                keywordPriceEdit.ShowDialog();
                if (keywordPriceEdit.DialogResult.Value)
                {
                    this.MyListView.Rebinding();
                }
            }
        }

        private void But_MathType_Click(object sender, RoutedEventArgs e)
        {
            List<string> selectedIndexs = this.MyListView.SelectedIndexs;
            if (selectedIndexs.Count <= 0)
            {
                MessageDialog.Show("请先选择需要修改匹配模式的关键词！", "提示");
            }
            else
            {
                // Same pattern as the price edit, for match mode: the list is rebound only after
                // OK.
                KeywordMathTypeEdit keywordMathTypeEdit = new KeywordMathTypeEdit(this.aDBKey, selectedIndexs)
                {
                    Owner = Application.Current.MainWindow
                };
                keywordMathTypeEdit.ShowDialog();
                if (keywordMathTypeEdit.DialogResult.Value)
                {
                    this.MyListView.Rebinding();
                }
            }
        }

        private void LeftSearchView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            MyTreeViewItem myTreeViewItem = e.NewValue as MyTreeViewItem;
            if (myTreeViewItem != null)
            {
                string text = string.Empty;
                Pro.Model.TreeModels.TreeItemType itemType = myTreeViewItem.ItemType;
                // Only rank-group and group tree items produce a filter label, built from the
                // quick-search type and value. Any other item clears the label, and the data view
                // reloads in every case.
                if (itemType == Pro.Model.TreeModels.TreeItemType.RankGroup || itemType == Pro.Model.TreeModels.TreeItemType.Group)
                {
                    switch (myTreeViewItem.QuickSearch.Type)
                    {
                        case EQuickSearch.HaveBid:
                            text = "已设置调价规则";
                            break;
                        case EQuickSearch.NotBid:
                            text = "未设置调价规则";
                            break;
                        case EQuickSearch.BiddingPause:
                            // The stored quick-search value is cast to int and then to the enum,
                            // whose attached display text completes the label.
                            text = "调价" + ((Pro.Model.Bidding.EBiddingPause)(int)myTreeViewItem.QuickSearch.Value).GetAttachBinderData();
                            break;
                        case EQuickSearch.BiddingStatus:
                            text = "调价状态 " + myTreeViewItem.Header;
                            break;
                        case EQuickSearch.Quality:
                            text = "质量度 " + ((int)myTreeViewItem.QuickSearch.Value).ToString();
                            break;
                        case EQuickSearch.MatchType:
                            text = "匹配模式 " + ((Pro.Model.Enum.SogouEnum.MatchType)(int)myTreeViewItem.QuickSearch.Value).GetAttachBinderData();
                            break;
                        case EQuickSearch.BiddingCompleteStatus:
                            text = "调价详情 " + myTreeViewItem.Header;
                            break;
                        case EQuickSearch.BiddingWay:
                            text = "运行方式 " + myTreeViewItem.Header;
                            break;
                        default:
                            break;
                    }
                }
                this.Filter_LabelControl.FilterTemplateContext = text;
                this.loadDataView(true);
            }
        }

        private void BiddingSettings_ChildMenuClick_Event(object sender, RoutedEventArgs e)
        {
        }

        private void BiddingSettings_MenuLeaved_Event()
        {
        }

        private void Box_Visible_Checked(object sender, RoutedEventArgs e)
        {
            var vsize = this.SearchPanel.RenderSize;
            // The panel's height is remembered only when it exceeds the 30-pixel collapsed height,
            // so collapsing never overwrites the saved size.
            if (vsize.Height > 30)
            {
                this.leftsearchviewheight = this.SearchPanel.RenderSize.Height;
            }
            // Checked restores the saved height, while unchecked or null collapses the row to 30.
            // Example: a panel 220 tall collapses to 30 and, when checked again, returns to 220.
            this.Search_Row.Height = (this.Box_Visible.IsChecked.HasValue && this.Box_Visible.IsChecked.Value) ? new GridLength(this.leftsearchviewheight) : new GridLength(30);
        }

        private void SelectedIndexsChangedTask(int count)
        {
            // Shows the number of selected task rows in the task selection label.
            this.Lb_SelectedTask.Content = count;
        }
    }
}
