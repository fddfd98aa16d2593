/*
 * Handles the toolbar, folder-combo and rank-column actions of the Shenma bidding keyword grid,
 * and supplies the comparers used when that grid is sorted by rank, exception status, backup price
 * or display rules. Most handlers read the selected keyword ids from MyListView.SelectedIndexs,
 * load or change the matching bidding rows in the store named by aDBKeyBid, and then refresh
 * through MyListView.Rebinding, loadDataView and loadDataViewTask. RankFresh writes rank results
 * into dicRanks and dicMobileRanks, and RankToInt and MobileRankToInt read them back as sort
 * scores. The BiddinguuidManager cache links the handlers: deleting rules removes keywords from
 * it, and only keywords still in it can be put into a bidding folder. Every comparer flips its
 * sign when aSqlSort.Order is Desc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


using Pro.Model;
using Pro.Analytics;
using Pro.Model.Analytics;
using Pro.Model.Bidding;
using Pro.Model.Shenma;
using Pro.Bll.Bidding;
using Pro.Bll.Shenma;
using Pro.Log;
using Pro.Common;
using Pro.Model.TreeModels;
using Pro.Bll;
using MelriRio;
using MelriRio.Component;
using Pro.ProjectInterfaces;
using Pro.ProBiddingAd.Common;
using Pro.ProBiddingAd.Shenma.Model;
using Pro.ProBiddingAd.Shenma.Editor.View;
using Pro.ProBiddingAd.Shenma.Control;
using Pro.ProBiddingAd.Shenma.Common;
using Pro.ProBiddingAd.Shenma.Editor;
using Pro.ProBiddingAd.BaseSetManager;
using System.Windows.Controls.Primitives;
using Pro.ProBiddingAd.Baidu.CenterGrid;
using System.Windows.Documents;

namespace Pro.ProBiddingAd.Shenma.CenterGrid
{
    using App = Pro.DeskTopVip.App;
    /// <summary>
    /// BiddingSettings.xaml 的交互逻辑
    /// </summary>
    public partial class BiddingSettings : UserControlTemplate
    {
        /// <summary>
        /// Deletes the bidding rules of the selected keywords. Each keyword id is dropped from the
        /// BiddinguuidManager cache before the store delete. Cbox_Folder_SelectionChanged decides
        /// through DicFind whether a keyword has a rule, so a stale cache entry would still let a
        /// keyword with no rule into a folder.
        /// </summary>
        private void But_Delete_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(TrackingModuleCode.调价管理插件, 7, "删除调价规则");
            List<string> keywordIdList = MyListView.SelectedIndexs;
            if (keywordIdList.Count <= 0)
            {
                MessageDialog.Show("请先选择需要清除规则的调价关键词！", "提示");
                return;
            }
            List<MBidding> list = BBidding.GetList(aDBKeyBid, keywordIdList);
            if (list != null && list.Count > 0)
            {
                list.ForEach(_mBidding =>
                {
                    BiddinguuidManager.DicRemove(_mBidding.KeywordId.ToString());
                });
            }
            // num is the number of rows the store reports as deleted. It drives the dialog, the
            // analytics record and the decrement of the keyword-count label, so nothing after this
            // line runs when it is zero.
            int num = BBidding.Delete(aDBKeyBid, list);
            if (num > 0)
            {
                foreach (var item in list)
                {
                    // The "ffff" format gives ten-thousandths of a second, so log lines written in
                    // the same loop can still be told apart.
                    BidTemplate_DisplayBiddingLog_Event("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff") + "]关键词“" + item.Keyword + "” 请求手动取消调价", BiddingOperateType.操作);
                }
                Span span = new Span();
                span.Inlines.Add(new Run("已经删除了"));
                span.Inlines.Add(new Run(num.ToString()) { Foreground = Brushes.Red });
                span.Inlines.Add(new Run("个调价关键词"));
                // The analytics event is a small JSON object: operation type Remove in T and the
                // deleted count in N.
                MBiddingInfo log = new MBiddingInfo();
                log.T = EType.Remove;
                log.N = num;
                AnalyticsManager.RecordEvnet(EnumEvnet.DBbidding, MyJson.SerializeObject(log));
                MessageDialog.Show(App.Current.MainWindow, span, "提示", MessageBoxButton.OK, num);
                // The account keyword-rule view only needs its current rows rebound. Every other
                // view is reloaded in full, because deleted rules change which keywords it lists.
                if (aDBKey.Type == DBType.账户关键词调价规则)
                {
                    MyListView.Rebinding();
                }
                else
                {
                    loadDataView(true);
                }
                // The task list is reloaded too, because the queued tasks of the deleted rules
                // belong to that list.
                loadDataViewTask();
                int number;
                // The label is decremented locally and not recounted. For example, "12" with num 3
                // becomes 9. If the label does not parse as an integer, it is left as it is.
                if (int.TryParse(Lb_BidKeywordNum.Content.ToString(),out number))
                {
                    Lb_BidKeywordNum.Content = number - num;
                }
            }
        }

        /// <summary>
        /// 修改调价文件夹
        /// </summary>
        /// <param name="sender"></param>
        public void EditFolderExcute(object sender)
        {
            // Acts only on bidding-folder tree nodes. The folder is loaded by the node's ItemId,
            // and nothing happens if the store has no such folder.
            TrackingManager.Click2(TrackingModuleCode.调价管理插件, 8, "修改调价文件夹");
            MyTreeViewItem item = sender as MyTreeViewItem;
            if (item == null || item.ItemType != TreeItemType.TreeBiddingFolderSub)
            {
                return;
            }
            MFolder mFolder = BFolder.GetMFolder(aDBKeyBid, item.ItemId);
            if (mFolder == null)
            {
                return;
            }
            EditBiddingFolder edit = new EditBiddingFolder(mFolder);
            edit.Owner = App.Current.MainWindow;
            edit.ShowDialog();
            // After OK the name is read back from mFolder, so the tree header and the combo entry
            // show whatever name the dialog left in that object.
            if (edit.DialogResult.Value)
            {
                item.Header = mFolder.Name;
                // Cbox_Folder mixes MFolder entries with the "newfolder" create option. The loop
                // skips that option and renames only the first folder whose Folderuuid equals the
                // node's ItemId.
                foreach (var _item in Cbox_Folder.Items)
                {
                    MFolder _comItem = _item as MFolder;
                    if (_comItem != null)
                    {
                        if (_comItem.Folderuuid != "newfolder")
                        {
                            if (item.ItemId == _comItem.Folderuuid)
                            {
                                _comItem.Name = mFolder.Name;
                                break;
                            }
                        }
                    }
                }
                loadDataView(true);
            }
        }

        /// <summary>
        /// 移除文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void But_FolderRemove_Click(object sender, RoutedEventArgs e)
        {
            // Unlinks the selected keywords from their bidding folders. Only keywords that still
            // have a bidding row are unlinked, because the ids sent to DeleteFolderRelation come
            // from the loaded rows and not from the raw selection.
            TrackingManager.Click2(TrackingModuleCode.调价管理插件, 9, "移除调价文件夹");
            List<string> keywordIds = MyListView.SelectedIndexs;
            if (keywordIds.Count <= 0)
            {
                MessageDialog.Show("请选择需要移除文件夹的调价关键词！", "提示");
                return;
            }
            List<MBidding> list = BBidding.GetList(aDBKeyBid, keywordIds);
            List<string> strList = new List<string>();
            foreach (var item in list)
            {
                strList.Add(item.KeywordId.ToString());
            }
            BFolder folder = new BFolder();
            if (folder.DeleteFolderRelation(aDBKeyBid,strList.ToArray()))
            {
                if (aDBKey.Type == DBType.账户关键词调价规则)
                {
                    MyListView.Rebinding();
                }
                else
                {
                    // The grid is refreshed only when the store reports that the relations were
                    // deleted.
                    loadDataView(true);
                }
            }
        }

        /// <summary>
        /// 暂停调价
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void But_Pause_Click(object sender, RoutedEventArgs e)
        {
            // Pauses the selected keywords' bidding. pauseCount is the number of rows the store
            // reports as paused, and the log, dialog and refreshes run only when it is above zero.
            TrackingManager.Click2(TrackingModuleCode.调价管理插件, 13, "暂停调价");
            List<string> keywordIds = MyListView.SelectedIndexs;
            if (keywordIds.Count <= 0)
            {
                MelriRio.MessageDialog.Show("请先选择需要暂停的调价关键词！", "提示");
                return;
            }
            List<MBidding> list = BBidding.GetList(aDBKeyBid, keywordIds);
            int pauseCount = BBidding.BiddingPause(aDBKeyBid, list);
            if (pauseCount > 0)
            {
                foreach (var item in list)
                {
                    BidTemplate_DisplayBiddingLog_Event("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff") + "]关键词“" + item.Keyword + "” 请求手动暂停调价", BiddingOperateType.操作);
                }
                Span span = new Span();
                span.Inlines.Add(new Run("已经暂停了"));
                span.Inlines.Add(new Run(pauseCount.ToString()) { Foreground = Brushes.Red });
                span.Inlines.Add(new Run("个调价关键词"));
                MessageDialog.Show(App.Current.MainWindow, span, "提示", MessageBoxButton.OK, pauseCount);
                // Unlike delete, pause always rebinds the current rows, because paused keywords
                // stay in every view.
                MyListView.Rebinding();
                loadDataViewTask();
            }
        }

        /// <summary>
        /// 新增修改调价文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cbox_Folder_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The combo works as an action menu: the finally block resets SelectedIndex to -1,
            // which raises this event again, and this guard ends that second call at once.
            if (Cbox_Folder.SelectedIndex < 0)
            {
                return;
            }
            try
            {
                List<string> keyIds = MyListView.SelectedIndexs;
                if (keyIds.Count <= 0)
                {
                    MelriRio.MessageDialog.Show("请先选择需要移动文件夹的关键词！", "提示");
                    return;
                }
                //选择的是None才不处理；否则一直执行处理流程
                if (Cbox_Folder.SelectionBoxItem == null || Cbox_Folder.SelectedIndex == -1)
                {
                    return;
                }
                // folder stays empty unless the user creates a new folder, in which case the
                // AddBiddingFolder dialog fills it. Otherwise it is replaced by the selected
                // existing folder.
                MFolder folder = new MFolder();
                //获取当前选中的文件夹
                MFolder _folder = Cbox_Folder.SelectedItem as MFolder;
                // The create option is a plain ComboBoxItem whose Tag is "newfolder", so it is
                // turned into an MFolder placeholder with IsNewFolder set. Existing folders come
                // through as MFolder items.
                ComboBoxItem item = Cbox_Folder.SelectedItem as ComboBoxItem;
                if (item != null)
                {
                    if (item.Tag.ToString() == "newfolder")
                    {
                        _folder = new MFolder
                        {
                            Folderuuid = "newfolder",
                            Name = "新建调价文件夹",
                            IsNewFolder = true
                        };
                    }
                }
                if (_folder == null)
                {
                    return;
                }
                BFolder bLL = new BFolder();
                {
                    bool isEditor = false;
                    List<string> keyitems = new List<string>();
                    List<string> cannotBidding = new List<string>();
                    // Splits the selection into keywords that have a bidding rule, which are found
                    // in the cache, and those that do not. Only the first group is ever written to
                    // a folder.
                    foreach (string item1 in keyIds)
                    {
                        //判断新增的对象是否存在调价缓存集合中
                        bool flag = BiddinguuidManager.DicFind(item1);
                        if (!flag)
                        {
                            cannotBidding.Add(item1);
                            continue;
                        }
                        else
                        {
                            keyitems.Add(item1);
                        }
                    }
                    // New-folder path: the folder is saved with no keywords first, and the
                    // selected keywords are attached afterwards by ResetFolder. Cancelling the
                    // dialog ends the handler with nothing saved.
                    if (_folder.IsNewFolder)
                    {
                        TrackingManager.Click2(TrackingModuleCode.调价管理插件, 14, "新增调价文件夹");
                        AddBiddingFolder addBidFolder = new AddBiddingFolder(folder);
                        // The dialog header shows the full selection count, including keywords
                        // that will be turned away for lacking a rule.
                        addBidFolder.AdvancedPanel_Header.Digital = keyIds.Count;
                        addBidFolder.Owner = App.Current.MainWindow;
                        addBidFolder.ShowDialog();
                        if (addBidFolder.DialogResult.Value)
                        {
                            folder.Serverid = base.CurrentUserId;
                            bLL.SaveFolder(aDBKeyBid, folder, new List<string>(), out isEditor);
                            // reloadfolder runs only when SaveFolder sets isEditor, so that the
                            // new folder appears in the folder lists.
                            if (isEditor)
                            {
                                reloadfolder();
                            } 
                            // isEditor is then forced to true to mean that the user has already
                            // confirmed in the create dialog. Because of this, the all-eligible
                            // branch below skips its second confirmation.
                            isEditor = true;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        folder = _folder;
                    }
                    // When every selected keyword has a rule, an existing folder still asks for
                    // confirmation, and a folder created above goes straight to ResetFolder.
                    if (keyitems.Count == keyIds.Count)
                    {
                        if (!isEditor)
                        {
                            Span s = new Span();
                            s.Inlines.Add(new Run("确定要将所选择的关键词添加到"));
                            s.Inlines.Add(new Run(folder.Name) { Foreground = Brushes.Blue });
                            s.Inlines.Add(new Run("?"));
                            MessageBoxResult result = MessageDialog.Show(App.Current.MainWindow, s, "添加至调价文件夹", MessageBoxButton.OKCancel, keyIds.Count);
                            if (result != MessageBoxResult.OK)
                            {
                                return;
                            }
                        } 
                        bLL.ResetFolder(aDBKeyBid, folder, keyitems);
                    }
                    else
                    {
                        // When no selected keyword has a rule, nothing is attached. A folder
                        // created above in this call remains saved and empty.
                        if (cannotBidding.Count == keyIds.Count)
                        {
                            Span s = new Span();
                            s.Inlines.Add(new Run("所选择的关键词均无调价规则不能加入调价文件夹。"));
                            MessageDialog.Show(App.Current.MainWindow, s, "添加至调价文件夹", MessageBoxButton.OK, keyIds.Count);
                            return;
                        }
                        else
                        {
                            // Partial case, which always asks for confirmation even for a new
                            // folder. For example, with 5 keywords selected and 3 found in the
                            // cache, the dialog says 3 will be added and notes that 2 have no
                            // rule.
                            Span s = new Span();
                            s.Inlines.Add(new Run("确定要将所选择的"));
                            s.Inlines.Add(new Run(keyitems.Count.ToString()) { Foreground = Brushes.Red });
                            s.Inlines.Add(new Run("个关键词添加到 "));
                            s.Inlines.Add(new Run(folder.Name) { Foreground = Brushes.Blue });
                            s.Inlines.Add(new Run("?"));
                            s.Inlines.Add(new LineBreak());
                            s.Inlines.Add(new Run("注：其中"));
                            s.Inlines.Add(new Run(cannotBidding.Count.ToString()) { Foreground = Brushes.Red });
                            s.Inlines.Add(new Run("个关键词无调价规则不能加入调价文件夹。"));
                            MessageBoxResult result = MessageDialog.Show(App.Current.MainWindow, s, "添加至调价文件夹", MessageBoxButton.OKCancel, keyIds.Count);
                            if (result != MessageBoxResult.OK)
                            {
                                return;
                            }
                            bLL.ResetFolder(aDBKeyBid, folder, keyitems);
                        }
                    }
                    MyListView.Rebinding();
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged. The user sees no message, and the finally block still
                // resets the combo.
                MyLog.BiddingShenma.Print.Error("将关键词添加到调价文件夹失败：", ex);
            }
            finally
            {
                Cbox_Folder.SelectedIndex = -1;
            }
        }

        private void But_Ranking_Click(object sender, RoutedEventArgs e)
        {
            CommonViewRank(1);
        }

        /// <summary>
        /// 刷新排名列的内容
        /// </summary>
        private void RankFresh(SetKeywordModule KeywordModule)
        {
            try
            {
                ii++;
                if (KeywordModule == null)
                {
                    return;
                }
                // Ranks are applied only for the Shenma accounts' keywords (the key 查看排名 queues
                // them under). Other platforms' updates are ignored.
                if (KeywordModule.DBkey.Type != Pro.Model.DBType.Shenma)
                {
                    return;
                }
                // The last-check record is updated for every Shenma result, failed checks
                // included, before the rank is interpreted.
                lastCheckRank.UpdateList(KeywordModule.AccountId, KeywordModule.KeywordId, KeywordModule.IsMobile, KeywordModule.Region, KeywordModule.PreAdUrl, KeywordModule.LastAdUrl);
                // -2 is the marker for a failed check. It is tested below to choose the 异常
                // position and to skip persisting the snapshot.
                int rank = 0;
                EPostionType postionType = EPostionType.PhoneFirst;
                if (KeywordModule.State == RankSate.Exception)
                {
                    rank = -2;
                }
                else
                {
                    rank = KeywordModule.Rank;
                }
                if (rank == -2)
                {
                    postionType = EPostionType.异常;
                }
                else
                {
                    postionType = KeywordModule.PostionType;
                }
                MBidKeywordView viewItem;
                // Takes the same lock as list loading, so the row lookup and the dictionary writes
                // do not interleave with a reload of MyListView.
                lock (_loadDataView_lock)
                {
                    viewItem = MyListView.GetItem<MBidKeywordView>(KeywordModule.KeywordId.ToString());
                    if (KeywordModule.IsMobile)
                    {
                        if (viewItem != null)
                        {
                            viewItem.CurrentMobileRank = rank;
                            viewItem.MobilePostionType = postionType;
                            viewItem.MobileSnapShotPath = KeywordModule.MobileSnapShotPath;
                            viewItem.SnapShotRegion = KeywordModule.Region;
                            viewItem.PreAdUrl = KeywordModule.PreAdUrl;
                            viewItem.LastAdUrl = KeywordModule.LastAdUrl;
                        }
                        // A failed check does not write its snapshot path, so the keyword's stored
                        // mobile snapshot from the last good check is kept.
                        if (rank != -2)
                        {
                            BKeyWord.Update(KeywordModule.DBkey, new MKeyWord { KeyWorduuid = KeywordModule.Keyworduuid, MobileSnapShotPath = KeywordModule.MobileSnapShotPath });
                        }
                        // The rank is stored even when the row is not loaded, so sorting can still
                        // score that keyword later. A newer result for the same id replaces the
                        // older one.
                        dicMobileRanks[KeywordModule.KeywordId.ToString()] = new MBidKeywordRank
                        {
                            Rank = rank,
                            PostionType = postionType
                        };

                    }
                    else
                    {
                        if (viewItem != null)
                        {
                            viewItem.CurrentRank = rank;
                            viewItem.PostionType = postionType;
                            viewItem.SnapShotPath = KeywordModule.SnapShotPath;
                            viewItem.SnapShotRegion = KeywordModule.Region;
                            viewItem.PreAdUrl = KeywordModule.PreAdUrl;
                            viewItem.LastAdUrl = KeywordModule.LastAdUrl;
                        }
                        if (rank != -2)
                        {
                            // Same rule as the mobile branch: only successful checks update the
                            // stored PC snapshot path.
                            BKeyWord.Update(KeywordModule.DBkey, new MKeyWord { KeyWorduuid = KeywordModule.Keyworduuid, SnapShotPath = KeywordModule.SnapShotPath });
                        }
                        dicRanks[KeywordModule.KeywordId.ToString()] = new MBidKeywordRank
                        {
                            Rank = rank,
                            PostionType = postionType
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("查看排名异常：", ex);
            }
        }

        /// <summary>
        /// Opens the rank-check window with keyword ids grouped by account id. In the non-folder
        /// case aDBKey.Key must parse to a non-zero account id; otherwise no window opens.
        /// </summary>
        private void ShowCheckRanking(List<string> TargetIndexsList, bool? ismobile)
        {
            // A folder node's keywords can span accounts, so keyword ids are grouped by account.
            // Otherwise aDBKey.Key is read as a single account id.
            if (aDBKey.Type == DBType.Bidding && aDBKey.Key == null)
            {
                // The store groups the ids by owning account, for example account 7 with two
                // keywords and account 9 with one.
                Dictionary<long, List<string>> indexKeywordIdsDic = BBidding.GetMAccountAndKeywordIds(aDBKey, TargetIndexsList);
                CheckRanking ranking = new CheckRanking(indexKeywordIdsDic);
                ranking.Owner = App.Current.MainWindow;
                ranking.ShowDialog();
            }
            else
            {
                long aid = 0;
                if (long.TryParse(aDBKey.Key, out aid))
                {
                    if (aid != 0)
                    {
                        Dictionary<long, List<string>> aidAndkeyword = new Dictionary<long, List<string>>();
                        // All ids are sent under that one account without checking which account
                        // each keyword belongs to.
                        aidAndkeyword.Add(aid, TargetIndexsList);
                        CheckRanking ranking = new CheckRanking(aidAndkeyword);
                        ranking.Owner = App.Current.MainWindow;
                        ranking.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Collects the keywords for a PC rank check. A non-empty selection takes precedence over
        /// the row whose button was clicked. Keywords in dicRuningBid are skipped, so 4 selected
        /// with 1 bidding gives 3 checked. The warning appears only when nothing is left.
        /// </summary>
        private void ColumnRankShow_Click(object sender, RoutedEventArgs e)
        {
            List<string> keywordIdList = MyListView.SelectedIndexs;
            List<string> itemidlist = new List<string>();
            if (keywordIdList == null || keywordIdList.Count < 1)
            {
                Button button = sender as Button;
                if (button == null)
                {
                    return;
                }
                MBidKeywordView item = button.Tag as MBidKeywordView;
                if (item == null)
                {
                    return;
                }
                // With no selection, the clicked row's button Tag supplies the single keyword, and
                // it is refused outright if that keyword is bidding.
                if (dicRuningBid.ContainsKey(item.KeyWordID.ToString()))
                {
                    MelriRio.MessageDialog.Show("正在调价的关键词不能查看排名！", "提示");
                    return;
                }
                itemidlist.Add(item.KeyWordID.ToString());
            }
            else
            {
                foreach (var item in keywordIdList)
                {
                    if (dicRuningBid.ContainsKey(item))
                    {
                        continue;
                    }
                    itemidlist.Add(item);
                }
                if (itemidlist.Count <= 0)
                {
                    MelriRio.MessageDialog.Show("正在调价的关键词不能查看排名！", "提示");
                    return;
                }
            }
            ShowCheckRanking(itemidlist, false);
        }

        /// <summary>  
        /// 处理查看排名及查看反代码的共同部分  
        /// Deal with the CommonPart of Viewing ranking and viewing the coutle  
        /// </summary>  
        /// <param name="editInfos">存储查看结果</param>  
        /// <param name="mItem">获取的遍历元素</param>  
        private static void GetRankWords(List<EditorItemInf> editInfos, MBidKeywordView mItem)
        {
            EditorItemInf item = new EditorItemInf();
            item.Keyworduuid = mItem.Keyworduuid;
            item.KeywordId = mItem.KeyWordID;
            item.Serveruuid = string.Empty;
            item.Bidinguuid = mItem.Biddinguuid;
            item.PlanID = mItem.PlanId;
            item.Keyword = mItem.KeyWord;
            item.GroupId = mItem.GroupID;
            editInfos.Add(item);
        }

        /// <summary>
        /// Mobile variant of ColumnRankShow_Click with the same selection and bidding-keyword
        /// filtering. Only the true flag passed on differs.
        /// </summary>
        private void ColumnMobileRankShow_Click(object sender, RoutedEventArgs e)
        {
            List<string> keywordIdList = MyListView.SelectedIndexs;
            List<string> itemidlist = new List<string>();
            if (keywordIdList == null || keywordIdList.Count < 1)
            {
                Button button = sender as Button;
                if (button == null)
                {
                    return;
                }
                MBidKeywordView item = button.Tag as MBidKeywordView;
                if (item == null)
                {
                    return;
                }
                if (dicRuningBid.ContainsKey(item.KeyWordID.ToString()))
                {
                    MelriRio.MessageDialog.Show("正在调价的关键词不能查看排名！", "提示");
                    return;
                }
                itemidlist.Add(item.KeyWordID.ToString());
            }
            else
            {
                foreach (var item in keywordIdList)
                {
                    if (dicRuningBid.ContainsKey(item))
                    {
                        continue;
                    }
                    itemidlist.Add(item);
                }
                if (itemidlist.Count <= 0)
                {
                    MelriRio.MessageDialog.Show("正在调价的关键词不能查看排名！", "提示");
                    return;
                }
            }
            ShowCheckRanking(itemidlist, true);
        }

        /// <summary>
        /// 修改关键词出价
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void But_Modify_Click(object sender, RoutedEventArgs e)
        {
            List<string> keywordIdList = MyListView.SelectedIndexs;
            if (keywordIdList.Count <= 0)
            {
                MelriRio.MessageDialog.Show("请先选择需要修改价格的关键词！", "提示");
                return;
            }
            // The callback runs when the price change finishes. Dispatcher.Invoke moves the banner
            // hiding and the rebind onto the control's thread, whatever thread makes the call.
            var res = new KeywordPriceEdit(aDBKey, keywordIdList, (obj) =>
            {
                base.Dispatcher.Invoke(new Action(() =>
                {
                    Border_Running.Visibility = Visibility.Collapsed;
                    MyListView.Rebinding();
                }));
            });
            res.Owner = App.Current.MainWindow;
            bool? rs = res.ShowDialog();
            // The banner is shown only after OK and is hidden only by the callback above. If the
            // dialog returns without OK, the banner stays as it was.
            if (rs.Value)
            {
                Border_Running.Visibility = Visibility.Visible;
                Border_Running_Text.Text = "关键词价格修改中，请稍后...";
            }
        }

        /// <summary>
        /// 修改关键词匹配模式
        /// </summary>
        private void But_MathType_Click(object sender, RoutedEventArgs e)
        {
            List<string> keywordIdList = MyListView.SelectedIndexs;
            if (keywordIdList.Count <= 0)
            {
                MelriRio.MessageDialog.Show("请先选择需要修改匹配模式的关键词！", "提示");
                return;
            }
            // Rows are rebound only when the match-type dialog returns true.
            KeywordMathTypeEdit keywordMath = new KeywordMathTypeEdit(aDBKey, keywordIdList);
            keywordMath.Owner = App.Current.MainWindow;
            if (keywordMath.ShowDialog().Value)
            {
                MyListView.Rebinding();
            }
        }

        private void Button_Insert_Click(object sender, RoutedEventArgs e)
        {
            // Moves the selected tasks to the front of the queue. The task list reloads only if
            // the store reports at least one task moved.
            if (MyListViewTask.SelectedIndexs.Count <= 0)
            {
                MelriRio.MessageDialog.Show("请先选择需要插队的任务！", "提示");
                return;
            }
            if (BTask.TaskStick(aDBKeyBid, MyListViewTask.SelectedIndexs) > 0)
            {
                loadDataViewTask();
            }
        }

        private void Button_Remove_Click(object sender, RoutedEventArgs e)
        {
            if (MyListViewTask.SelectedIndexs.Count <= 0)
            {
                MelriRio.MessageDialog.Show("请先选择需要移除的任务！", "提示");
                return;
            }
            // Tasks are removed by pausing the bidding rules behind them: task uuids are mapped to
            // bidding uuids, and a null mapping ends the handler.
            List<string> biddinguuids = BTask.GetBiddinguuidByTaskuuid(aDBKeyBid, MyListViewTask.SelectedIndexs);
            if (biddinguuids == null)
            {
                return;
            }

            if (BBidding.BiddingPause(aDBKeyBid, biddinguuids.ToArray()))
            {
                MyListView.Rebinding();
                loadDataViewTask();
            }
        }

        /// <summary>
        /// Orders two keyword ids by their PC rank score from RankToInt, returning -1, 0 or 1. For
        /// example, 首位 rank 1 scores 5 and 前3 rank 2 scores 3.5, so ascending returns 1 for that
        /// pair and Desc returns -1. Equal scores give 0 in either order.
        /// </summary>
        private int ExCompareRank(string xid, string yid)
        {
            double xrank = RankToInt(xid);
            double yrank = RankToInt(yid);
            int retrank = 0;
            if (xrank == yrank)
            {
                retrank = 0;
            }
            else
            {
                retrank = xrank > yrank ? 1 : -1;
            }

            if (retrank != 0)
            {
                if (aSqlSort.Order == Order.Desc)
                {
                    retrank = -retrank;
                }
            }
            return retrank;
        }

        /// <summary>
        /// Same scoring and Desc flip as ExCompareRank, but scores come from dicMobileRanks through
        /// MobileRankToInt.
        /// </summary>
        private int ExCompareMobileRank(string xid, string yid)
        {
            double xrank = MobileRankToInt(xid);
            double yrank = MobileRankToInt(yid);
            int retrank = 0;
            if (xrank == yrank)
            {
                retrank = 0;
            }
            else
            {
                retrank = xrank > yrank ? 1 : -1;
            }

            if (retrank != 0)
            {
                if (aSqlSort.Order == Order.Desc)
                {
                    retrank = -retrank;
                }
            }
            return retrank;
        }

        /// <summary>
        /// Orders by the SortIndex that ExceptionToInt finds for each keyword's status, using
        /// double.CompareTo and flipping the result for Desc.
        /// </summary>
        private int ExCompareException(string xid, string yid)
        {
            double xrank = ExceptionToInt(xid);
            double yrank = ExceptionToInt(yid);
            int retrank = 0;
            retrank = xrank.CompareTo(yrank);
            if (retrank != 0)
            {
                if (aSqlSort.Order == Order.Desc)
                {
                    retrank = -retrank;
                }
            }
            return retrank;
        }

        /// <summary>
        /// Orders by the initial price of the loaded row. Ids with no loaded row score -1, so in
        /// ascending order they come before rows whose price is zero or more.
        /// </summary>
        private int ExComparePriceBackup(string xid, string yid)
        {
            double xrank = PriceBackupToInt(xid);
            double yrank = PriceBackupToInt(yid);
            int retrank = 0;
            retrank = xrank.CompareTo(yrank);
            if (retrank != 0)
            {
                if (aSqlSort.Order == Order.Desc)
                {
                    retrank = -retrank;
                }
            }
            return retrank;
        }

        private double PriceBackupToInt(string itemid)
        {
            double ret = 0;
            MBidKeywordView bv = MyListView.GetItem<MBidKeywordView>(itemid);
            if (bv != null)
            {
                ret = bv.InitPrice;
            }
            else
            {
                ret = -1;
            }
            return ret;
        }

        /// <summary>
        /// Turns a keyword's stored PC rank into a sort score. The position gives a base (首位 4, 前3
        /// 3, 异常 2, 非首页 1, PhoneFirst 0), and a non-zero rank adds 1/rank. For example, 首位 rank 2
        /// scores 4.5 and 非首页 rank 0 scores 1. Keywords without an entry, or with another position,
        /// score -1.
        /// </summary>
        private double RankToInt(string itemid)
        {
            double ret = 0;
            MBidKeywordRank br;
            if (dicRanks.TryGetValue(itemid, out br))
            {
                switch (br.PostionType)
                {
                    case EPostionType.PhoneFirst:
                        ret = 0;
                        break;
                    case EPostionType.首位:
                        ret = 4;
                        double r1 = Convert.ToDouble(br.Rank);
                        if (r1 != 0)
                        {
                            // The division is skipped for rank 0. Note that 前3 rank 1 scores 4.0,
                            // the same as 首位 with rank 0.
                            ret = ret + 1 / r1;
                        }
                        break;
                    case EPostionType.前3:
                        ret = 3;
                        double r2 = Convert.ToDouble(br.Rank);
                        if (r2 != 0)
                        {
                            ret = ret + 1 / r2;
                        }
                        break;
                    case EPostionType.异常:
                        ret = 2;
                        double r3 = Convert.ToDouble(br.Rank);
                        if (r3 != 0)
                        {
                            // Results from RankFresh with position 异常 always carry rank -2, so
                            // they score 2 - 0.5 = 1.5, the same as 非首页 rank 2.
                            ret = ret + 1 / r3;
                        }
                        break;
                    case EPostionType.非首页:
                        ret = 1;
                        double r4 = Convert.ToDouble(br.Rank);
                        if (r4 != 0)
                        {
                            ret = ret + 1 / r4;
                        }
                        break;
                    default:
                        ret = -1;
                        break;
                }
            }
            else
            {
                ret = -1;
            }
            return ret;
        }

        /// <summary>
        /// Same scoring as RankToInt, read from the mobile rank dictionary, so PC and mobile sorts
        /// stay independent.
        /// </summary>
        private double MobileRankToInt(string itemid)
        {
            double ret = 0;
            MBidKeywordRank br;
            if (dicMobileRanks.TryGetValue(itemid, out br))
            {
                switch (br.PostionType)
                {
                    case EPostionType.PhoneFirst:
                        ret = 0;
                        break;
                    case EPostionType.首位:
                        ret = 4;
                        double r1 = Convert.ToDouble(br.Rank);
                        if (r1 != 0)
                        {
                            ret = ret + 1 / r1;
                        }
                        break;
                    case EPostionType.前3:
                        ret = 3;
                        double r2 = Convert.ToDouble(br.Rank);
                        if (r2 != 0)
                        {
                            ret = ret + 1 / r2;
                        }
                        break;
                    case EPostionType.异常:
                        ret = 2;
                        double r3 = Convert.ToDouble(br.Rank);
                        if (r3 != 0)
                        {
                            ret = ret + 1 / r3;
                        }
                        break;
                    case EPostionType.非首页:
                        ret = 1;
                        double r4 = Convert.ToDouble(br.Rank);
                        if (r4 != 0)
                        {
                            ret = ret + 1 / r4;
                        }
                        break;
                    default:
                        ret = -1;
                        break;
                }
            }
            else
            {
                ret = -1;
            }
            return ret;
        }

        /// <summary>
        /// Returns the sort index of a keyword's completion status. The status is looked up once in
        /// bidAll and cached in dicExceptions. The index is read through reflection from the
        /// ExceptionInfoAttribute on that ECompleteStatus member, so every member reached here must
        /// carry that attribute. Keywords with no known status score 3.
        /// </summary>
        private double ExceptionToInt(string itemId)
        {
            ECompleteStatus err;
            if (!dicExceptions.ContainsKey(itemId))
            {
                // Only ids missing from the cache are searched for. Once cached, a status is not
                // refreshed from bidAll here.
                MBiddingAll item = bidAll.Find(bidall => bidall.KeywordId.ToString() == itemId);
                if (item != null)
                {
                    dicExceptions[itemId] = item.Status;
                }
            }
            if (dicExceptions.TryGetValue(itemId, out err))
            {
                Type type = typeof(ECompleteStatus);
                MemberInfo[] memberInfo = type.GetMember(err.ToString());
                object[] arr = memberInfo[0].GetCustomAttributes(typeof(ExceptionInfoAttribute), false);
                return ((ExceptionInfoAttribute)arr[0]).SortIndex;
            }
            return 3;
        }

        /// <summary>
        /// 显示规则比较
        /// </summary>
        /// <param name="xid"></param>
        /// <param name="yid"></param>
        /// <returns></returns>
        private int ExCompareDisplayRules(string xid, string yid)
        {
            string xt = DisplayToInt(xid);
            string yt = DisplayToInt(yid);
            int hz = string.Compare(xt, yt);
            if (hz != 0)
            {
                if (aSqlSort.Order == Order.Desc)
                {
                    hz = -hz;
                }
            }
            return hz;
        }
    }
}
