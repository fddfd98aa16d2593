/*
 * Handles the toolbar and grid actions of the Shenma bidding keyword panel: opening a saved mobile
 * snapshot page, searching the left tree, appending bidding log lines, exporting selected
 * keywords, pausing or starting them, editing the mobile bid ratio, and cancelling bidding rules.
 * Most actions start from MyListView.SelectedIndexs, the keyword ids of the selected rows. aDBKey
 * decides whether the panel shows one account's keywords or folder data, and aDBKeyBid addresses
 * the bidding records. Pausing and starting run SetPauseKeyword or SetStartKeyword, then
 * ClassifySelectedKeyWord groups the ids by account, UpdateKeyWordPause calls the keyword service
 * once per account and writes the result to the local store, and finally the list is rebound.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows.Input;
using System.Windows.Media;

using Pro.RoutedProtocol;
using Pro.ProBiddingAd.Shenma.Control;
using Pro.ProBiddingAd.Shenma;
using Pro.ProBiddingAd.Shenma.Editor;
using Pro.ProjectInterfaces;
using Pro.Log;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Analytics;
using Pro.Common;
using Pro.Common.Extensions;
using Pro.ProBiddingAd.Shenma.Model;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using MelriRio;
using MelriRio.Component;
using System.Windows.Documents;
using System.Windows.Media;
using Pro.ProBiddingAd.Shenma.Common;
using Pro.Model.Analytics;
using Pro.Analytics;
using System.Windows.Controls.Primitives;
using MelriRio.Component;
using Pro.API.Shenma;
using Pro.API.Shenma.Model;
using Pro.Model.Shenma;
using Pro.API.Shenma.MyEnum;
using TreeModels = Pro.Model.TreeModels;

namespace Pro.ProBiddingAd.Shenma.CenterGrid
{
    /// <summary>
    /// BiddingSettings.xaml 的交互逻辑
    /// </summary>
    public partial class BiddingSettings
    {
        /// <summary>
        /// 显示移动快照
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_ShowMobileSnapShot_Click(object sender, RoutedEventArgs e)
        {
            // The button's Tag carries the row's MBidKeywordView; a missing view or an empty
            // snapshot path ends the handler with no message.
            Button btn = sender as Button;
            if (btn == null)
                return;
            MBidKeywordView view = btn.Tag as MBidKeywordView;
            if (view == null || string.IsNullOrEmpty(view.MobileSnapShotPath))
                return;

            // If AccountId is not numeric, TryParse leaves accountid at 0, and that 0 is used for
            // both the region lookup and the replacement-keyword lookup.
            long accountid = 0;
            long.TryParse(view.AccountId, out accountid);
            // Asks the last rank check for the region this keyword was checked in, passing true as
            // the third argument.
            string resultSnapShotRegion = lastCheckRank.GetRegion(accountid, view.KeyWordID, true);
            // An empty lookup result keeps the region already stored on the view, so an earlier
            // region is not overwritten with nothing.
            view.SnapShotRegion = resultSnapShotRegion == "" ? view.SnapShotRegion : resultSnapShotRegion;

            // The stored path is split on underscores; the first part is a folder and the second a
            // file name, so "a_b" resolves to PathBase\a\b.html. Any further parts are ignored.
            string[] pathtemp = view.MobileSnapShotPath.Split('_');
            string resultPath = Path.Combine(MyHtmlManager.PathBase, Path.Combine(pathtemp[0], pathtemp[1] + ".html"));
            if (!File.Exists(resultPath))
            {
                MelriRio.MessageDialog.Show("快照文件不存在，请重新查看排名", "提示信息", MessageBoxButton.OK);
                return;
            }

            // With no region on the view, the title shows an empty region text.
            string region = string.Empty;
            if (!string.IsNullOrEmpty(view.SnapShotRegion))
            {
                region = Pro.API.Shenma.RegionManagerV3.GetRegionText(view.SnapShotRegion);
            }

            string title = string.Empty;
            string keyword = string.Empty;

            // Builds a map from original keyword to display keyword, using the replacement list
            // configured for this account.
            Dictionary<string, string> replacekeywords = new Dictionary<string, string>();
            Pro.Model.ProConfig.MReplaceKeyword keywordreplace = Common.BidReplaceKeywodConfig.GetKeyowrds(accountid);
            if (keywordreplace != null && keywordreplace.Keywords.Count > 0)
            {
                foreach (var item in keywordreplace.Keywords)
                {
                    // Each configured entry is "original,replacement"; entries that do not split
                    // into exactly two parts are skipped, and a repeated original keeps the last
                    // replacement seen.
                    string[] temps = item.Split(',');
                    if (temps.Length == 2)
                    {
                        replacekeywords[temps[0]] = temps[1];
                    }
                }
            }

            // The snapshot file's creation time is shown in the title as the time the page was
            // captured.
            DateTime dt = File.GetCreationTime(resultPath);

            // The replaced keyword is used only for the title; the view's own KeyWord is left
            // unchanged.
            if (replacekeywords.ContainsKey(view.KeyWord))
            {
                keyword = replacekeywords[view.KeyWord];
            }
            else
            {
                keyword = view.KeyWord;
            }

            title = "神马快照 " + keyword + " 地域：" + region + "  时间：" + dt.ToString();

            // Opens the snapshot viewer as a fixed-size modal dialog owned by the main window, so
            // the code after ShowDialog waits until the user closes it.
            BiddingSnapShot bidSnap = new BiddingSnapShot();
            bidSnap.Htmlpath = resultPath;
            bidSnap.Width = 590;
            bidSnap.Height = 623;
            bidSnap.Owner = System.Windows.Application.Current.MainWindow;
            bidSnap.Title = title;
            bidSnap.ShowDialog();
            bidSnap.Close();
        }

        /// <summary>
        /// 账户信息数搜索事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Binding_TreeSearch_event_DoSearch(object sender, EventArgs e)
        {
            // An empty search value leaves Tree_Search_Source as it was, so earlier results stay
            // visible.
            if (!string.IsNullOrEmpty(Bidding_TreeSearch.TreeSearchValue))
            {
                // In the account tree only the root whose ItemId equals aDBKey.Key is searched,
                // across two levels: plans directly under the root and groups under each plan.
                if (isLeftTreeView)
                {
                    // Each search builds a new result collection instead of clearing the old one,
                    // so results never accumulate across searches.
                    Bidding_TreeSearch.Tree_Search_Source = new ObservableCollection<SearchModel>();
                    foreach (MyTreeViewItem rootitem in LeftRecordView.Items)
                    {
                        if (rootitem.ItemId == aDBKey.Key && rootitem.IItemType == TreeModels.TreeItemType.TreeRootNode
                            && rootitem.HasItems)
                        {
                            foreach (MyTreeViewItem items in rootitem.Items)
                            {
                                // string.Contains here is an ordinal, case-sensitive substring
                                // match on the header text.
                                if (items.Header.ToString().Contains(this.Bidding_TreeSearch.TreeSearchValue))
                                {
                                    SearchModel pp = new SearchModel();
                                    pp.AccountID = rootitem.ItemId;
                                    pp.ItemName = items.Header.ToString();
                                    pp.ItemID = items.ItemId;
                                    pp.ModelType = ESearchModelType.planModel;
                                    pp.ParentID = rootitem.ItemId;

                                    this.Bidding_TreeSearch.Tree_Search_Source.Add(pp);
                                }
                                // Groups are checked even when their plan did not match, so one
                                // plan can produce a plan result and several group results.
                                foreach (MyTreeViewItem childItem in items.Items)
                                {
                                    if (childItem.Header.ToString().Contains(this.Bidding_TreeSearch.TreeSearchValue))
                                    {
                                        SearchModel itemSM = new SearchModel();
                                        itemSM.AccountID = rootitem.ItemId;
                                        itemSM.ItemID = childItem.ItemId;
                                        itemSM.PlanName = items.Header.ToString();
                                        itemSM.ModelType = ESearchModelType.groupModel;
                                        itemSM.ItemName = childItem.Header.ToString();
                                        itemSM.ParentID = items.ItemId;

                                        this.Bidding_TreeSearch.Tree_Search_Source.Add(itemSM);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    Bidding_TreeSearch.Tree_Search_Source = new ObservableCollection<SearchModel>();
                    // In the folder tree only the top-level folders are matched; their children
                    // are not searched, and each folder's own id fills AccountID, ItemID and
                    // ParentID.
                    foreach (MyTreeViewItem rootitems in BiddingFolderView.Items)
                    {
                        if (rootitems.Header.ToString().Contains(Bidding_TreeSearch.TreeSearchValue))
                        {
                            SearchModel itemSM = new SearchModel();
                            itemSM.AccountID = rootitems.ItemId;
                            itemSM.ItemName = rootitems.Header.ToString();
                            itemSM.ItemID = rootitems.ItemId;
                            itemSM.ModelType = ESearchModelType.folderModel;
                            itemSM.ParentID = rootitems.ItemId;

                            Bidding_TreeSearch.Tree_Search_Source.Add(itemSM);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Receives bidding log messages; only messages whose type code is 4 are shown, and all
        /// other codes are dropped.
        /// </summary>
        private void BidTemplate_DisplayBiddingLog_Event(string arg1, byte arg2)
        {
            // The lock covers only the scheduling of the dispatcher call; the queue write and the
            // scrolling run later on the UI thread.
            lock (_recorddisplaylock)
            {
                if (arg2 == 4)
                {
                    // BeginInvoke queues the work on the UI thread without blocking, so the caller
                    // may be a background bidding thread.
                    base.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        DisplayRecordQueue.Enqueue(arg1);
                        // Scrolls the log list to its last item so the newest line stays visible.
                        ListBox_BiddingInfo.ScrollIntoView(ListBox_BiddingInfo.Items[ListBox_BiddingInfo.Items.Count - 1]);

                        // On the first displayed message only, Editor_Visible is checked; isFirst
                        // then stays false for the rest of the panel's life.
                        if (isFirst)
                        {
                            isFirst = false;
                            Editor_Visible.IsChecked = true;
                        }
                    }));
                }
            }
        }

        /// <summary>
        /// 导出关键词调价信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportKeywordInfo(Object sender, RoutedEventArgs e)
        {
            // Export works on the selected keyword ids and refuses to run with an empty selection.
            var dicSelects = MyListView.SelectedIndexs;
            if (dicSelects.Count <= 0)
            {
                MelriRio.MessageDialog.Show("请选择需要导出的调价关键词！", "提示");
                return;
            }

            #region 保存为文件

            // Uses the WinForms save dialog; nothing is written unless the user confirms with OK.
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            sfd.AddExtension = true;
            sfd.RestoreDirectory = true;
            sfd.Title = "请选择文件";
            //文件后缀列表
            sfd.Filter = "所有文件(*.csv)|*.csv";
            // The default name appends a 14-digit yyyyMMddHHmmss timestamp to the prefix, so
            // repeated exports do not collide.
            sfd.FileName = "神马调价词" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".CSV";

            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string filepath = sfd.FileName;

                // The selected ids are turned into keyword views before the file is opened, so
                // this lookup is not covered by the try block below.
                var exportselects = GetSelectKeywordView(dicSelects);
                try
                {
                    // The file is overwritten, not appended, and written as UTF-16 with
                    // tab-separated columns despite the .CSV name; the header and every row must
                    // keep the same 13-column order.
                    using (StreamWriter sw = new StreamWriter(filepath, false, Encoding.Unicode))
                    {
                        sw.WriteLine("调价状态" + "\t" + "调价详情" + "\t" + "关键词" + "\t" + "移动原始出价" + "\t" + "移动出价" + "\t" + "移动排名"
                            + "\t" + "关键词状态" + "\t" + "移动质量度" + "\t" + "调价规则" + "\t" + "匹配模式"
                            + "\t" + "所属组" + "\t" + "所属计划" + "\t" + "所属账户");
                        foreach (var item in exportselects)
                        {
                            // The rank column defaults to "无" when no rank can be found for the
                            // keyword.
                            string mobilerank = "无";
                            // The rank is first taken from the row shown in the list, which
                            // already holds the formatted rank text.
                            MBidKeywordView temp = MyListView.GetItem<MBidKeywordView>(item.KeyWordID.ToString());
                            if (temp != null)
                            {
                                // Display text containing "查看" is a prompt rather than a rank, so
                                // "无" is exported instead.
                                mobilerank = temp.ShowMobileRank.Contains("查看") ? "无" : temp.ShowMobileRank;
                            }
                            else
                            {
                                // If the keyword is not in the list, the rank comes from the
                                // cached mobile ranks; for example Rank 3 at HeadPosition is
                                // exported as "头:3", while Rank 0 or 999 is exported as "无".
                                if (dicMobileRanks.ContainsKey(item.KeyWordID.ToString()))
                                {
                                    MBidKeywordRank rank = dicMobileRanks[item.KeyWordID.ToString()];
                                    if (rank.PostionType == EPostionType.HeadPosition)
                                        mobilerank = (rank.Rank == 999 || rank.Rank == 0) ? "无" : "头:" + rank.Rank;
                                    else if (rank.PostionType == EPostionType.LastPosition)
                                        mobilerank = (rank.Rank == 999 || rank.Rank == 0) ? "无" : "底:" + rank.Rank;
                                }
                            }

                            // Enum columns are written through GetAttachBinderData, which supplies
                            // their display text rather than the raw enum names.
                            sw.WriteLine(item.BiddingStatus.GetAttachBinderData() + "\t"
                                + item.Status.GetAttachBinderData() + "\t"
                                + item.KeyWord + "\t"
                                + item.InitMobilePrice + "\t"
                                + item.MobilePrice + "\t"
                                + mobilerank + "\t"
                                + item.OnlineStatus.GetAttachBinderData() + "\t"
                                + item.MobileQuality + "\t"
                                + item.DisplayBidRuleDetail + "\t"
                                + item.MatchType.GetAttachBinderData() + "\t"
                                + item.GroupName + "\t"
                                + item.PlanName + "\t"
                                + item.AccountName);
                        }
                    }

                }
                catch (System.Exception ex)
                {
                    // Any failure while writing is logged and reported, and the function returns
                    // before the success prompt is shown.
                    MyLog.BiddingShenma.Print.Error("导出调价记录失败！", ex);
                    MelriRio.MessageDialog.Show("导出调价记录失败！", "提示");
                    return;
                }
                if (MelriRio.MessageDialog.Show("数据导出成功！是否直接打开查看", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // UseShellExecute opens the file in whatever program the system associates
                    // with its extension.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(filepath) { UseShellExecute = true });
                }
            }

            #endregion
        }

        /// <summary>
        /// 设置关键词暂停
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetPauseKeyword(Object sender, RoutedEventArgs e)
        {
            // Pausing is limited to selections of 1 to 500 keywords.
            var selects = MyListView.SelectedIndexs;
            if (selects.Count <= 0)
            {
                MelriRio.MessageDialog.Show("请选择需要暂停的调价关键词！", "提示");
                return;
            }
            if (selects.Count > 500)
            {
                MelriRio.MessageDialog.Show("需要暂停的关键词超过500,重新选择", "提示信息", MessageBoxButton.OK);
                return;
            }

            // Keywords currently being bid on, those in dicRuningBid, are left out; only the rest
            // are passed on to be paused.
            List<string> pausewithoutruning = new List<string>();
            foreach (var item in selects)
            {
                if (!dicRuningBid.ContainsKey(item))
                {
                    pausewithoutruning.Add(item);
                }
            }
            // The message appears only when every selected keyword is being bid on; if some are,
            // those are skipped without notice.
            if (pausewithoutruning.Count <= 0)
            {
                MelriRio.MessageDialog.Show("正在调价的关键词不能暂停！", "提示");
                return;
            }

            // true marks the request as a pause; the filtered list, not the full selection, is
            // sent.
            ClassifySelectedKeyWord(pausewithoutruning, true);

            // Rebinding refreshes the grid so it shows the pause state written to the local store.
            MyListView.Rebinding();
        }

        /// <summary>
        /// 设置关键词启动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetStartKeyword(Object sender, RoutedEventArgs e)
        {
            // Starting applies the same 1 to 500 limit as pausing but does not skip keywords that
            // are being bid on.
            var selects = MyListView.SelectedIndexs;
            if (selects.Count <= 0)
            {
                MelriRio.MessageDialog.Show("请选择需要启动的调价关键词！", "提示");
                return;
            }
            if (selects.Count > 500)
            {
                MelriRio.MessageDialog.Show("需要启动的关键词超过500,重新选择", "提示信息", MessageBoxButton.OK);
                return;
            }

            ClassifySelectedKeyWord(selects, false);

            MyListView.Rebinding();
        }

        /// <summary>
        /// 将选择的关键词进行分类然后根据类型赋值
        /// </summary>
        /// <param name="keywordlists">选择的关键词</param>
        /// <param name="isPause">是否暂停</param>
        private void ClassifySelectedKeyWord(List<string> keywordlists, bool isPause)
        {
            // Maps account id to the keyword changes for that account, so that UpdateKeyWordPause
            // makes one service call per account.
            Dictionary<long, List<MKeywordInfo>> dicInfo = new Dictionary<long, List<MKeywordInfo>>();

            // In account view, all selected ids belong to the current account. In folder view, each
            // keyword's account is looked up from the bidding records.
            if (aDBKey.Type == DBType.Bidding && aDBKey.Key != null)
            {
                // Every id in keywordlists is added as given, including ids that are not in any
                // bidding record.
                long accountid = Pro.Common.MyConvert.ToLong(aDBKey.Key);
                dicInfo[accountid] = new List<MKeywordInfo>();
                foreach (var keyword in keywordlists)
                {
                    MKeywordInfo temp = new MKeywordInfo();
                    temp.keywordId = Pro.Common.MyConvert.ToLong(keyword);
                    temp.pause = isPause;
                    dicInfo[accountid].Add(temp);
                }
            }
            else
            {
                // In folder view, selected ids that have no bidding record are dropped, and an
                // account id can appear several times among the records.
                List<MBiddingAll> bidding = Pro.Bll.Bidding.BBidding.GetMBiddingAllByKeywordIds(aDBKeyBid, keywordlists);
                if (bidding == null || bidding.Count <= 0)
                {
                    MelriRio.MessageDialog.Show("没有找到需要更改的关键词", "提示信息", MessageBoxButton.OK);
                    return;
                }

                foreach (MBiddingAll keyword in bidding)
                {
                    if (!dicInfo.ContainsKey(keyword.AccountId))
                        dicInfo[keyword.AccountId] = new List<MKeywordInfo>();

                    MKeywordInfo temp = new MKeywordInfo();
                    temp.keywordId = keyword.KeywordId;
                    temp.pause = isPause;
                    dicInfo[keyword.AccountId].Add(temp);
                }
            }

            // isPause is passed separately as well, because the local status written back comes
            // from it rather than from the service reply.
            UpdateKeyWordPause(dicInfo, isPause);
        }

        /// <summary>
        /// 修改关键词暂停状态
        /// </summary>
        /// <param name="_temp">所有选择的关键词的信息</param>
        /// <param name="isPause">是否暂停</param>
        private void UpdateKeyWordPause(Dictionary<long, List<MKeywordInfo>> _temp, bool isPause)
        {
            // Each account is updated separately. An exception on one account is logged and the
            // remaining accounts are still processed.
            foreach (long key in _temp.Keys)
            {
                // Accounts with a null or empty list make no service call.
                List<MKeywordInfo> keywordlist = _temp[key];
                if (keywordlist != null && keywordlist.Count != 0)
                {
                    try
                    {
                        // Each account is authorised with its own header, so keywords from
                        // different accounts never share a request.
                        ShenmaAuthHeader authHeader = BiddingShenmaInstance.getAuthHeader(key);
                        KeywordService keywordservice = new KeywordService(authHeader);
                        List<MKeywordInfo> resinfo = null;
                        // updateKeyword fills resinfo with the keywords the service accepted; only
                        // those are written to the local store below.
                        var resultl = keywordservice.updateKeyword(keywordlist, ref resinfo);

                        // A failed status, or a success with no returned keywords, is treated as a
                        // failure for this whole account.
                        if (resultl != null && resultl.Status == ResultStatus.SUCCESS && resinfo != null && resinfo.Count > 0)
                        {
                            List<MKeyWord> updates = new List<MKeyWord>();
                            foreach (var item in resinfo)
                            {
                                MKeyWord model = new MKeyWord();
                                // The local model is matched by the keyword id returned by the
                                // service.
                                model.SetKeyWordID(item.keywordId.Value);

                                // The same pause value is stored both as the current state and as
                                // the backup, with the column tag set to Normal, so the row starts
                                // with no pending local edit.
                                model.Pause = isPause ? Pro.Model.Enum.ShenmaEnum.Status.Pasue : Pro.Model.Enum.ShenmaEnum.Status.Normal;
                                // Each assigned value is paired with its Is flag set to true.
                                model.IsPause = true;
                                model.PauseBackup = model.Pause;
                                model.IsPauseBackup = true;
                                model.PauseTag = Pro.Model.Enum.ShenmaEnum.ColumnState.Normal;
                                model.IsPauseTag = true;

                                List<MKeywordInfo> keywordinfo = null;
                                // When the reply has no status for a keyword, the keyword is
                                // fetched again, which costs one extra service call per such
                                // keyword.
                                if (!item.status.HasValue)
                                {
                                    resultl = keywordservice.getKeywordByKeywordId(new long[] { item.keywordId.Value }, ref keywordinfo);
                                    if (resultl != null && resultl.Status == ResultStatus.SUCCESS && keywordinfo != null && keywordinfo.Count > 0)
                                    {
                                        if (keywordinfo[0].status.HasValue)
                                        {
                                            model.OnlineStatus = Pro.Model.Enum.ShenmaEnumConvert.ConvertStatusToOnlineStatus(Pro.Model.Enum.ShenmaEnumConvert.OnlineType.PC, keywordinfo[0].status.Value);
                                            model.IsOnlineStatus = true;
                                        }
                                    }
                                }

                                updates.Add(model);
                            }

                            // The write-back targets the account's own store, keyed by the account
                            // id.
                            DBKey tdbkey = new DBKey();
                            tdbkey.Type = DBType.Account;
                            tdbkey.Key = key.ToString();

                            Pro.Bll.Shenma.BKeyWord.UpdateByKeywordid(tdbkey, updates);
                        }
                        else
                        {
                            // Reported once for each failing account, so a batch spread over
                            // several accounts can show several dialogs.
                            MelriRio.MessageDialog.Show("关键词价格更新失败", "提示信息", MessageBoxButton.OK);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        MyLog.ShenmaAPI.Print.Error("ServiceKeyword.UpdateKeywordPrice错误：", ex);
                        // The exception is logged and reported, and the next account is processed.
                        MelriRio.MessageDialog.Show("关键词价格更新失败", "提示信息", MessageBoxButton.OK);
                    }
                }
            }
        }

        /// <summary>
        /// 修改移动出价的比例
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateMobileRatio(object sender, RoutedEventArgs e)
        {
            // Changing the mobile ratio needs at least one selected keyword, and all selected
            // keywords must belong to one group.
            List<string> selects = MyListView.SelectedIndexs; ;
            if (selects.Count <= 0)
            {
                MessageDialog.Show("请先选择需要修改移动出价比例的关键词！", "提示");
                return;
            }

            long accoutid = 0;
            long planid = 0;
            long groupid = 0;

            // The account, plan and group ids are found from local keyword data in account view
            // and from bidding records in folder view.
            if (aDBKey.Type == DBType.Bidding && aDBKey.Key != null)
            {
                var tkeywordlist = Pro.Bll.Shenma.BKeyWord.GetListPrice(aDBKey, selects);
                if (tkeywordlist == null || tkeywordlist.Count <= 0)
                {
                    MelriRio.MessageDialog.Show("没有找到需要更改的关键词", "提示信息", MessageBoxButton.OK);
                    return;
                }

                // Distinct group ids must number exactly one; keywords from two groups, or no
                // group, are rejected.
                List<long> temp = tkeywordlist.Select(p => p.GroupID).Distinct().ToList();
                if (temp == null || temp.Count != 1)
                {
                    MelriRio.MessageDialog.Show("请选择同一个推广组的关键词", "提示信息", MessageBoxButton.OK);
                    return;
                }

                // In account view the account id is the current key. In folder view it comes from
                // the first bidding record.
                accoutid = Convert.ToInt64(aDBKey.Key);
                planid = tkeywordlist[0].PlanID;
                groupid = tkeywordlist[0].GroupID;
            }
            else
            {
                // Ids with no bidding record drop out here, so only the keywords that were found
                // decide the group check.
                List<MBidding> bidding = Pro.Bll.Bidding.BBidding.GetMBiddingByKeywordIds(aDBKeyBid, selects);
                if (bidding == null || bidding.Count <= 0)
                {
                    MelriRio.MessageDialog.Show("没有找到需要更改的关键词", "提示信息", MessageBoxButton.OK);
                    return;
                }

                List<long> temp = bidding.Select(p => p.AdGroupId).Distinct().ToList();
                if (temp == null || temp.Count != 1)
                {
                    MelriRio.MessageDialog.Show("请选择同一个推广组的关键词", "提示信息", MessageBoxButton.OK);
                    return;
                }

                accoutid = bidding[0].AccountId;
                planid = bidding[0].CampaignId;
                groupid = bidding[0].AdGroupId;
            }

            // These hold the plan and group ratios read from PriceRatioBackup and passed to the
            // editor as its starting values.
            double planprice = 0;
            double gropprice = 0;

            DBKey endbkey = new DBKey();
            endbkey.Key = accoutid.ToString();
            endbkey.Type = DBType.Account;
            // The plan is read from the account store; a missing plan stops the edit before the
            // dialog opens.
            List<VPlan> treeinfo = Pro.Bll.Shenma.BPlan.GetListByPlanId(endbkey, new string[] { planid.ToString() });
            if (treeinfo != null && treeinfo.Count > 0)
            {
                planprice = treeinfo[0].PriceRatioBackup;
                //计划比例
            }
            else
            {
                MelriRio.MessageDialog.Show("所选关键词没有推广计划信息", "提示信息", MessageBoxButton.OK);
                return;
            }

            DBKey grentbkey = new DBKey();
            grentbkey.Key = accoutid.ToString();
            grentbkey.Type = DBType.Account;
            // The group is read the same way, and a missing group also stops the edit.
            List<VGroup> grouptreeinfo = Pro.Bll.Shenma.BGroup.GetListByGroupId(grentbkey, new string[] { groupid.ToString() });
            if (grouptreeinfo != null && grouptreeinfo.Count > 0)
            {
                gropprice = grouptreeinfo[0].PriceRatioBackup;
                //点击单元比例
            }
            else
            {
                MelriRio.MessageDialog.Show("所选关键词没有推广组信息", "提示信息", MessageBoxButton.OK);
                return;
            }

            InitialInfo info = new InitialInfo();
            info.AccoutID = accoutid;
            info.GroupID = groupid;
            info.PlanID = planid;
            info.PlanRatio = planprice;
            info.GroupRatio = gropprice;

            // The editor receives the current DB key, the selected ids and the plan and group
            // context, and applies the change itself.
            MobilePricePercent priceEdit = new MobilePricePercent(aDBKey, selects, info);
            priceEdit.Owner = System.Windows.Application.Current.MainWindow;

            // The grid is rebound only when the dialog closes with true.
            if (priceEdit.ShowDialog().Value)
            {
                MyListView.Rebinding();
            }
        }

        /// <summary>
        /// The delete combo acts as a command menu: choosing an option runs the cancellation for
        /// that option's scope.
        /// </summary>
        private void Combo_Delete_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Resetting the index in finally raises this event again, and that call returns
                // here because the index is -1.
                if (Combo_Delete.SelectedItem == null || Combo_Delete.SelectedIndex == -1)
                    return;
                CanelBidding();
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("取消调价异常", ex);
            }
            finally
            {
                // The reset runs even after an exception, so the same option can be chosen again
                // next time.
                Combo_Delete.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Cancels bidding rules for the scope picked in Combo_Delete, shows the number of matching
        /// rules, and deletes them only after the user confirms.
        /// </summary>
        private void CanelBidding()
        {
            // The confirmation text is built as a Span so the rule count can be shown in red
            // between two plain runs.
            Span s = new Span();
            List<MBidding> listtempdelete = new List<MBidding>();

            switch (Combo_Delete.SelectedIndex)
            {
                // Option 0 targets the selected keywords, matching bidding records whose KeywordId
                // is among the selected ids.
                case 0:
                    List<string> keywordIdList = MyListView.SelectedIndexs;
                    if (keywordIdList.Count <= 0)
                    {
                        MessageDialog.Show("请先选择需要清除规则的调价关键词！", "提示");
                        return;
                    }

                    List<SqlWhere> wheres = new List<SqlWhere>();
                    var whereSel = new SqlWhere
                    {
                        ColumnName = EBidding.KeywordId.ToString(),
                        Search = SearchSign.In,
                        Value = keywordIdList.ToArray()
                    };
                    wheres.Add(whereSel);
                    listtempdelete = Pro.Bll.Bidding.BBidding.GetList(aDBKeyBid, wheres, null, null, null);

                    s = new Span();
                    s.Inlines.Add(new Run("是否要删除所选择关键词设置的调价规则，共"));
                    s.Inlines.Add(new Run(listtempdelete.Count.ToString()) { Foreground = Brushes.Red });
                    s.Inlines.Add(new Run("条，删除后需重新设置！"));
                    break;
                // Option 1 targets every rule of the current account and does nothing outside the
                // account view.
                case 1:
                    if (aDBKey.Type != DBType.Bidding || aDBKey.Key == null)
                        return;

                    List<SqlWhere> wheresAccount = new List<SqlWhere>();
                    var whereAccount = new SqlWhere
                    {
                        ColumnName = EBidding.AccountId.ToString(),
                        Search = SearchSign.Equal,
                        Value = aDBKey.Key
                    };
                    wheresAccount.Add(whereAccount);
                    listtempdelete = Pro.Bll.Bidding.BBidding.GetList(aDBKeyBid, wheresAccount, null, null, null);

                    s = new Span();
                    s.Inlines.Add(new Run("是否要删除当前账户下设置的调价规则，共"));
                    s.Inlines.Add(new Run(listtempdelete.Count.ToString()) { Foreground = Brushes.Red });
                    s.Inlines.Add(new Run("条，删除后需重新设置！"));
                    break;
                // Option 2 passes no conditions, so every bidding rule on the platform, across all
                // accounts, is loaded for deletion.
                case 2:
                    listtempdelete = Pro.Bll.Bidding.BBidding.GetList(aDBKeyBid, null, null, null, null);

                    s = new Span();
                    s.Inlines.Add(new Run("是否要删除当前平台所有账户下设置的调价规则，共"));
                    s.Inlines.Add(new Run(listtempdelete.Count.ToString()) { Foreground = Brushes.Red });
                    s.Inlines.Add(new Run("条，删除后需重新设置！"));
                    break;
                default:
                    return;
            }
            // An empty result shows a notice and skips the confirmation.
            if (listtempdelete == null || listtempdelete.Count <= 0)
            {
                MessageDialog.Show("所选范围内无调价规则信息，不需要取消调价！", "提示");
                return;
            }


            // The count is passed to the dialog along with the text; anything but Yes leaves all
            // rules in place.
            MessageBoxResult Result = MessageDialog.Show(Application.Current.MainWindow, s, "提示", MessageBoxButton.YesNo, listtempdelete.Count);
            if (Result != MessageBoxResult.Yes)
                return;

            // Each keyword's id is removed from BiddinguuidManager once the deletion is confirmed.
            listtempdelete.ForEach(c =>
            {
                Common.BiddinguuidManager.DicRemove(c.KeywordId.ToString());
            });

            // num is the number of records Delete reports as removed; the follow-up steps run only
            // when it is positive.
            int num = Pro.Bll.Bidding.BBidding.Delete(aDBKeyBid, listtempdelete);

            if (num > 0)
            {
                foreach (MBidding tempmodel in listtempdelete)
                {
                    // Each cancelled keyword is logged through the log handler with type 4, the
                    // only type it displays, with a millisecond timestamp.
                    BidTemplate_DisplayBiddingLog_Event("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff") + "]关键词“"
                        + tempmodel.Keyword + "” 请求手动取消调价", 4);
                }

                // One analytics event records the cancel action and the number of rules removed.
                MBiddingInfo analyticsInfo = new MBiddingInfo();
                analyticsInfo.T = Pro.Model.Analytics.EType.cancel;
                analyticsInfo.N = num;
                AnalyticsManager.RecordEvnet(EnumEvnet.BIDDING_CLICK_CancelBidding,
                    Pro.Common.MyJson.SerializeObject(analyticsInfo));

                // In account view the list is rebound; otherwise the data view is reloaded.
                if (aDBKey.Type == DBType.Account)
                {
                    MyListView.Rebinding();
                }
                else
                {
                    loadDataView(true);
                }

                // Runs after either refresh branch so that it follows the rebound or reloaded
                // view.
                loadDataViewTask();
                //刷新计数器
                int currentCount = 0;
                // The counter label is lowered by num, for example 120 becomes 115 after 5
                // deletions; non-numeric label text is left unchanged.
                if (int.TryParse(Lb_BidKeywordNum.Content.ToString(), out currentCount))
                    Lb_BidKeywordNum.Content = currentCount - num;
            }
        }

        /// <summary>
        /// Has no body, so changing the ranking combo's selection does nothing in this handler.
        /// </summary>
        private void Combo_Ranking_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
