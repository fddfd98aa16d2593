/*
 * Handles the toolbar, grid and tree events of the bidding settings control: keyword search,
 * moving or removing queued tasks, copying keywords, snapshot windows, the bidding log and setting
 * or editing mobile bidding rules. GetSelectKeywordView builds the rows the grid shows by merging
 * keyword data with bidding records. It shares the dicRanks and dicMobileRanks rank caches and the
 * snapshot-path dictionaries with the rest of the class. aDBKey selects where keyword data is
 * read, while aDBKeyBid is used for bidding and task calls. Most actions finish by rebinding
 * MyListView and calling loadDataViewTask so the keyword grid and the task list agree.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using System.IO;
using System.Xml.Linq;
using System.Windows.Input;

using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Pro.API;
using Pro.Bll;
using Pro.Bll.Bidding;
using Pro.Bll.Sogou;
using Pro.Common;
using MelriRio;
using Pro.Log;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Enum;
using static Pro.Model.Enum.SogouEnum;
using Pro.Model.Sogou;
using Pro.Model.TreeModels;
using Pro.ProjectInterfaces;
using Pro.ProBiddingAd;
using MelriRio.Controls;
using MelriRio.Component;
using Pro.ProBiddingAd.Common;
using Pro.ProBiddingAd.Sogou.Editor;
using Pro.ProBiddingAd.Sogou.Control;
using Pro.ProBiddingAd.Sogou.Model;
using Pro.Analytics;
using Pro.Model.Analytics;
using MyHtmlManager = Pro.ProBiddingAd.Shenma.MyHtmlManager;
using BiddingSnapShot = Pro.ProBiddingAd.Shenma.Control.BiddingSnapShot;
using BiddingOverflow = Pro.ProBiddingAd.Shenma.Control.BiddingOverflow;

namespace Pro.ProBiddingAd.Sogou.CenterGrid
{
    public partial class BiddingSettings : UserControlTemplate
    {
        #region 事件
        #region 顶部
        /// <summary>
        /// 搜索关键值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Search_Click(object sender, RoutedEventArgs e)
        {
            // Each line of the search box is one keyword. The filter label shows the keyword
            // itself when there is one line, or a count when there are more, so three lines give a
            // label with 3 in it. When the box is empty the label keeps its previous text.
            List<string> lines = TextBox_SearchValue.GetLines();
            if (lines != null && lines.Count > 0)
            {
                if (lines.Count == 1)
                {
                    Filter_LabelControl.FilterTextContext = lines[0];
                }
                else if (lines.Count > 1)
                {
                    Filter_LabelControl.FilterTextContext = "已输入" + lines.Count + "个关键词";
                }
            }
            // The reload runs on every click, including when no keyword was entered.
            loadDataView(true);
        }

        /// <summary>
        /// 插队
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Insert_Click(object sender, RoutedEventArgs e)
        {
            // Works on the task list selection, not on the keyword grid.
            if (MyListViewTask.SelectedIndexs.Count <= 0)
            {
                MessageDialog.Show("请先选择需要插队的任务！", "提示");
                return;
            }

            // TaskStick returns a count, and the task list is reloaded only when it is above zero.
            // A zero result changes nothing on screen and shows no message.
            if (BTask.TaskStick(this.aDBKeyBid, MyListViewTask.SelectedIndexs) > 0)
            {
                loadDataViewTask();
            }
        }

        /// <summary>
        /// 移除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Remove_Click(object sender, RoutedEventArgs e)
        {
            if (MyListViewTask.SelectedIndexs.Count <= 0)
            {
                MessageDialog.Show("请先选择需要移除的任务！", "提示");
                return;
            }

            // Selected task ids are first mapped to bidding ids. A null result ends the click with
            // no message.
            List<string> ids = BTask.GetBiddinguuidByTaskuuid(aDBKeyBid, MyListViewTask.SelectedIndexs);
            if (ids == null)
            {
                return;
            }

            // Removing a task pauses its bidding. On success both the keyword grid and the task
            // list are refreshed, because the pause changes state shown in both.
            if (BBidding.BiddingPause(aDBKeyBid, ids.ToArray()))
            {
                this.MyListView.Rebinding();
                this.loadDataViewTask();
            }
        }

        #region 筛选

        private void TextBox_SearchValue_KeyUp(object sender, KeyEventArgs e)
        {
            // Return starts a search only when IsMultipleLines reports false. Otherwise the key is
            // left to the text box. The search button is passed as sender so the handler runs as
            // if it had been clicked.
            if (e.Key == System.Windows.Input.Key.Return && !TextBox_SearchValue.IsMultipleLines())
            {
                Button_Search_Click(Button_Search, new RoutedEventArgs());
            }
        }
        #endregion


        #endregion

        #region 列表编辑视图(GRID)
        /// <summary>
        /// 复制关键词
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void copy_keyword_Click(object sender, RoutedEventArgs e)
        {
            // Keywords are copied for the rows selected in the keyword grid. With no selection
            // nothing happens.
            List<string> ids = this.MyListView.SelectedIndexs;
            if (ids.Count <= 0)
            {
                return;
            }

            List<String> lstKey = new List<string>();
            if (aDBKey.Type == DBType.GDT)
            {
                lstKey = BKeyword.GetKeyword(aDBKey, ids.ToArray());//小流量账户关键词从搜狗获取
            }
            else
            {
                lstKey = BBidding.GetKeywords(aDBKey, ids.ToArray());//非小流量账户关键词从调价获取
            }
            // Every keyword is followed by a CRLF, including the last one, so ["a","b"] becomes
            // "a\r\nb\r\n".
            var stext = string.Empty;
            if (lstKey != null)
            {
                foreach (string k in lstKey)
                {
                    stext += k + "\r\n";
                }
            }

            // The clipboard is written only when at least one keyword was found. A null or empty
            // result leaves the clipboard as it was.
            if (!string.IsNullOrEmpty(stext))
            {
                Clipboard.SetText(stext);
            }

        }

        /// <summary>
        /// 关闭视图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_Spliter_CloseEvent(object sender, RoutedEventArgs e)
        {

        }

        private void Grid_Spliter_OpenEvent(object sender, RoutedEventArgs e)
        {

        }

        #region 自定义绘制移动排名列




        /// <summary>
        /// 右键向左打开排名视图 获取排名信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ColumnMobileRankShow_Click(object sender, RoutedEventArgs e)
        {
            // Passes 1 to the shared rank view helper.
            this.CommonViewRank(1);
        }

        /// <summary>
        /// 查询关键词视图通用方法
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private List<MBidKeywordView> GetSelectKeywordView(List<string> ids)
        {
            // Returns exactly one view per input id, in input order, once keyword data could be
            // loaded. An id with no keyword row and no bidding row still gets a view that holds
            // only defaults.
            List<MBidKeywordView> rest = new List<MBidKeywordView>();
            // Bidding records are read across all databases, not only the current account's.
            List<MBiddingAll> lstBidding = BBidding.GetMBiddingAllByKeywordIds(new DBKey() { Type = DBType.All }, ids);

            List<VKeyWord> lstKeyword = new List<VKeyWord>();
            if (aDBKey.Type == DBType.GDT)
            {
                lstKeyword = BKeyword.GetBiddingList(aDBKey, ids);
            }
            else
            {
                // For a key that is not GDT, bidding rows are grouped by account, and each
                // account's keyword list is then loaded through a GDT key built from that account
                // id. Each account query is given the full id list.
                Dictionary<long, List<long>> dicKeywordIds = new Dictionary<long, List<long>>();
                foreach (MBiddingAll mi in lstBidding)
                {
                    if (dicKeywordIds.ContainsKey(mi.AccountId))
                    {
                        dicKeywordIds[mi.AccountId].Add(mi.KeywordId);
                    }
                    else
                    {
                        dicKeywordIds[mi.AccountId] = new List<long>() { mi.KeywordId };
                    }
                }

                foreach (long accountId in dicKeywordIds.Keys)
                {
                    List<VKeyWord> lstKeywordTmp = BKeyword.GetBiddingList(new DBKey() { Type = DBType.GDT, Key = accountId.ToString() }, ids);
                    if (lstKeywordTmp != null && lstKeywordTmp.Count > 0)
                    {
                        lstKeyword.AddRange(lstKeywordTmp);
                    }
                }
            }

            // The lookup can only end up null on the GDT branch, because the other branch builds a
            // new list. A null lookup gives an empty result.
            if (lstKeyword == null)
            {
                return rest;
            }


            foreach (string idTmp in ids)
            {
                // Convert.ToInt64 throws a FormatException on a non-numeric id, so every id must
                // be numeric.
                long _id = Convert.ToInt64(idTmp);
                VKeyWord kt = lstKeyword.Find(c => c.KeyWordID == _id);
                MBidKeywordView view = new MBidKeywordView();
                // -1 marks a row that has no bidding record. It stays only when no bidding row is
                // found further down.
                view.BiddingPause = (EBiddingPause)(-1);
                if (kt != null)
                {
                    //账户信息
                    if (this.dicAccountName.ContainsKey(kt.AccountID))
                    {
                        view.AccountName = this.dicAccountName[kt.AccountID];
                    }
                    // Keyword data is filled first. A matching bidding row then overwrites the
                    // account name and id, and can also overwrite the prices.
                    view.AccountId = kt.AccountID.ToString();
                    //关键词信息
                    view.Keyworduuid = kt.KeyWorduuid;
                    view.KeyWordID = kt.KeyWordID;
                    view.KeyWord = kt.KeyWord;
                    view.PlanId = kt.PlanID;
                    view.GroupID = kt.GroupID;
                    view.PlanName = kt.VPlanName;
                    view.GroupName = kt.VGroupName;
                    view.Price = kt.Price;
                    view.MatchType = kt.MatchType;
                    view.OnlineStatus = kt.OnlineStatus;
                    view.Quality = kt.Quality;
                    view.GroupPrice = kt.GroupPrice;
                    view.SnapShotPath = kt.SnapShotPath;
                    view.MobileSnapShotPath = kt.MobileSnapShotPath;
                    //小流量字段
                    view.PriceRatio = kt.VPriceRate;
                    view.MobilePrice = kt.VMobilePrice;
                    view.MobileQuality = kt.MobileQuality;

                    if (!string.IsNullOrEmpty(view.BiddingShowSetting))
                    {
                        string[] shownames = view.BiddingShowSetting.Split('-');
                        if (shownames[0] == "搜索")
                        {
                            view.IsLookRankEnabled = true;
                            view.IsLookMobileRankEnabled = false;
                        }
                        else if (shownames[0] == "移动")
                        {
                            view.IsLookRankEnabled = false;
                            view.IsLookMobileRankEnabled = true;
                        }
                    }
                }

                //调价信息
                MBiddingAll kb = lstBidding.Find(c => c.KeywordId == _id);
                // Bidding fields always come from this row. Keyword, plan and group names are
                // taken from it only when no keyword row matched.
                if (kb != null)
                {
                    //账户信息
                    if (this.dicAccountName.ContainsKey(kb.AccountId))
                    {
                        view.AccountName = this.dicAccountName[kb.AccountId];
                    }
                    view.AccountId = kb.AccountId.ToString();
                    view.Type = kb.Type;
                    view.MinBid = kb.MinBid;
                    view.MaxBid = kb.MaxBid;
                    view.AdRankBegin = kb.AdRankBegin;
                    view.AdRankEnd = kb.AdRankEnd;

                    //关键词信息
                    if (kt == null)
                    {
                        view.KeyWordID = kb.KeywordId;
                        view.KeyWord = kb.Keyword;
                        view.PlanName = kb.Campaign;
                        view.GroupName = kb.AdGroupName;
                    }
                    view.BiddingPause = kb.BiddingPause;
                    view.BiddingStatus = kb.BiddingStatus;
                    view.FolderName = kb.FolderName;
                    //调价展位 打开右键排名
                    if (kb.Ways.Equals(EBiddingWays.SearchScreen) || kb.Ways.Equals(EBiddingWays.InboxPosition))
                    {
                        // For desktop ways, the current bid replaces the keyword price. The mobile
                        // price is overwritten only when it is non-zero. The rank is cached only
                        // if the keyword has no cached entry yet, so an earlier value is kept.
                        view.Price = kb.CurrentPrice;
                        if (kb.MobilePrice != 0)
                        {
                            view.MobilePrice = kb.MobilePrice;
                        }
                        view.PostionType = kb.CurrentPostion;
                        view.CurrentRank = kb.CurrentRank;
                        if (!dicRanks.ContainsKey(view.KeyWordID.ToString()))
                        {
                            dicRanks[view.KeyWordID.ToString()] = new MBidKeywordRank() { PostionType = view.PostionType, Rank = view.CurrentRank };
                        }
                    }
                    else if (kb.Ways.Equals(EBiddingWays.SearchScreen_mobile) || kb.Ways.Equals(EBiddingWays.InboxPosition_mobile))
                    {
                        // Same as the desktop branch, but the position and rank go to the mobile
                        // fields and the mobile cache.
                        view.Price = kb.CurrentPrice;
                        if (kb.MobilePrice != 0)
                        {
                            view.MobilePrice = kb.MobilePrice;
                        }
                        view.MobilePostionType = kb.CurrentPostion;
                        view.CurrentMobileRank = kb.CurrentRank;
                        if (!dicMobileRanks.ContainsKey(view.KeyWordID.ToString()))
                        {
                            dicMobileRanks[view.KeyWordID.ToString()] = new MBidKeywordRank() { PostionType = view.MobilePostionType, Rank = view.CurrentMobileRank };
                        }
                    }

                    view.InitPrice = kb.InitPrice;
                    view.InitMobilePrice = kb.InitMobilePrice;
                    view.Ways = kb.Ways;
                    view.Status = kb.CompleteStatus;
                    // Snapshot paths come from the keyword row first. The per-keyword dictionaries
                    // are used only when that row had none.
                    if (string.IsNullOrEmpty(view.SnapShotPath))
                    {
                        if (loadDataSnaptPath.ContainsKey(kb.KeywordId.ToString()))
                        {
                            view.SnapShotPath = loadDataSnaptPath[kb.KeywordId.ToString()];
                        }
                    }

                    if (string.IsNullOrEmpty(view.MobileSnapShotPath))
                    {
                        if (loadDataSnaptMobilePath.ContainsKey(kb.KeywordId.ToString()))
                        {
                            view.MobileSnapShotPath = loadDataSnaptMobilePath[kb.KeywordId.ToString()];
                        }
                    }
                }


                // The caches decide the displayed rank for every row, including rows with no
                // bidding record. With rank 2 cached and a current rank of 5 on the bidding row,
                // the view shows 2.
                if (dicRanks.ContainsKey(view.KeyWordID.ToString()))
                {
                    view.PostionType = dicRanks[view.KeyWordID.ToString()].PostionType;
                    view.CurrentRank = dicRanks[view.KeyWordID.ToString()].Rank;
                }

                if (dicMobileRanks.ContainsKey(view.KeyWordID.ToString()))
                {
                    view.MobilePostionType = dicMobileRanks[view.KeyWordID.ToString()].PostionType;
                    view.CurrentMobileRank = dicMobileRanks[view.KeyWordID.ToString()].Rank;
                }

                rest.Add(view);
            }

            return rest;
        }

        /// <summary>
        /// 查询单个关键词
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private MBidKeywordView GetSelectKeywordView(string id)
        {
            // Wraps the list version for one id. It returns null when that version yields no rows.
            List<string> ids = new List<string> { id };
            List<MBidKeywordView> ls = GetSelectKeywordView(ids);

            if (ls != null && ls.Count > 0)
            {
                return ls[0];
            }
            return null;
        }

        #endregion

        #endregion

        #endregion

        #region 方法
        /// <summary>
        /// 小流量白名单账户增加
        /// </summary>
        public static void LoadingSmallAccount()
        {
            try
            {
                // Skips the download once the dictionary holds 120 or more entries.
                if (MySmallAccount.DicSmallAccounts.Count > 119)
                {
                    return;
                }

                // The query string reports the OS version and whether the process is 64-bit,
                // decided by IntPtr.Size being 8.
                string accountServer = "http://fuwu.sogou.com/guanjia/SmallAccouts.txt?osv=" + System.Environment.OSVersion.Version.ToString() + "&ost=" + ((System.IntPtr.Size == 8) ? ("64bit") : ("32bit"));
                using (System.Net.WebClient web = new System.Net.WebClient())
                {
                    // DownloadString is synchronous, so the calling thread waits for the response.
                    string rs = web.DownloadString(accountServer);
                    // The response is split on '\n', and every non-empty line is handed to
                    // MySmallAccount.Append.
                    List<string> ls = new List<string>(rs.Split('\n'));
                    foreach (string s in ls)
                    {
                        if (!string.IsNullOrEmpty(s))
                        {
                            MySmallAccount.Append(s);
                        }
                    }

                    web.Dispose();
                }
            }
            catch (Exception er)
            {
                // Any failure, network or parsing, is logged and swallowed, so the caller carries
                // on with whatever entries were already loaded.
                MyLog.BiddingSogou.Print.Error("加载小流量账户名单异常:", er);
            }
        }

        /// <summary>
        /// 树状搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bidding_TreeSearch_event_DoSearch(object sender, EventArgs e)
        {
            // With an empty search value the previous results stay as they are. A new search
            // replaces the result collection.
            if (!string.IsNullOrEmpty(Bidding_TreeSearch.TreeSearchValue))
            {
                Bidding_TreeSearch.Tree_Search_Source = new ObservableCollection<SearchModel>();
                // In the account tree, only the node of the current account is searched, two
                // levels deep: plans and then their groups. Matching uses string.Contains, which
                // is case-sensitive.
                if (isLeftTreeView)
                {
                    foreach (MyTreeViewItem it in this.LeftRecordView.Items)
                    {
                        if (it.ItemId == this.aDBKey.Key && it.IItemType == TreeItemType.Account && it.HasItems)
                        {
                            foreach (MyTreeViewItem pl in it.Items)
                            {
                                //计划
                                if (pl.Header.ToString().Contains(Bidding_TreeSearch.TreeSearchValue))
                                {
                                    SearchModel sk = new SearchModel { AccountID = it.ItemId, ItemName = pl.Header.ToString(), ItemID = pl.ItemId, ModelType = ESearchModelType.Plan, ParentID = it.ItemId };
                                    Bidding_TreeSearch.Tree_Search_Source.Add(sk);
                                }
                                //遍历单元
                                foreach (MyTreeViewItem gp in pl.Items)
                                {
                                    if (gp.Header.ToString().Contains(Bidding_TreeSearch.TreeSearchValue))
                                    {
                                        // A group result stores its plan id as ParentID, which the
                                        // Selected handler uses to find the plan again.
                                        SearchModel sk = new SearchModel { AccountID = it.ItemId, ItemID = gp.ItemId, PlanName = pl.Header.ToString(), ModelType = ESearchModelType.Group, ItemName = gp.Header.ToString(), ParentID = pl.ItemId };
                                        Bidding_TreeSearch.Tree_Search_Source.Add(sk);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // In the folder tree, only the top-level folders are matched.
                    foreach (MyTreeViewItem fd in this.BiddingFolderView.Items)
                    {
                        if (fd.Header.ToString().Contains(Bidding_TreeSearch.TreeSearchValue))
                        {
                            SearchModel sk = new SearchModel { AccountID = fd.ItemId, ItemName = fd.Header.ToString(), ItemID = fd.ItemId, ModelType = ESearchModelType.Folder, ParentID = fd.ItemId };
                            Bidding_TreeSearch.Tree_Search_Source.Add(sk);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 展开定位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bidding_TreeSearch_event_Selected(object sender, EventArgs e)
        {
            // The sender is the chosen search result, not a control.
            SearchModel s = sender as SearchModel;
            if (isLeftTreeView)
            {
                //遍历账户
                foreach (MyTreeViewItem lv1 in this.LeftRecordView.Items)
                {
                    if (lv1.ItemId == s.AccountID)
                    {
                        //遍历计划
                        foreach (MyTreeViewItem lv2 in lv1.Items)
                        {
                            // A plan result expands its account and selects the plan. A group
                            // result finds its plan through ParentID, expands the account and the
                            // plan, then selects the group. Both stop at the first match.
                            if (s.ModelType == ESearchModelType.Plan && s.ItemID == lv2.ItemId)
                            {
                                if (!lv1.IsExpanded)
                                {
                                    lv1.IsExpanded = true;
                                }
                                lv2.IsSelected = true;
                                return;
                            }
                            else if (s.ModelType == ESearchModelType.Group && s.ParentID == lv2.ItemId)
                            {
                                foreach (MyTreeViewItem lv3 in lv2.Items)
                                {
                                    //遍历单元
                                    if (s.ItemID == lv3.ItemId)
                                    {
                                        //广告组进行展开，计划进行选择定位
                                        if (!lv1.IsExpanded)
                                        {
                                            lv1.IsExpanded = true;
                                        }
                                        if (!lv2.IsExpanded)
                                        {
                                            lv2.IsExpanded = true;
                                        }
                                        lv3.IsSelected = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Folder results are matched on ItemID, and the first folder that matches is
                // selected.
                foreach (MyTreeViewItem lv1 in this.BiddingFolderView.Items)
                {
                    if (lv1.ItemId == s.ItemID)
                    {
                        lv1.IsSelected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 快照
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_ShowSnapShot_Click(object sender, RoutedEventArgs e)
        {
            Button bt = sender as Button;
            if (bt == null)
            {
                return;
            }
            MBidKeywordView mb = bt.Tag as MBidKeywordView;
            if (mb == null || string.IsNullOrEmpty(mb.SnapShotPath))
            {
                return;
            }
            // The stored path has the form folder_name and resolves to PathBase\folder\name.html,
            // so "abc_123" opens PathBase\abc\123.html. Only the first two parts are used, and the
            // value needs at least one '_'.
            string[] sps = mb.SnapShotPath.Split('_');

            string uri = System.IO.Path.Combine(MyHtmlManager.PathBase, System.IO.Path.Combine(sps[0], sps[1] + ".html"));
            // A missing file means the rank has to be viewed again to produce a new snapshot, and
            // the message says so.
            if (!File.Exists(uri))
            {
                MessageDialog.Show("快照文件不存在，请重新查看排名", "提示信息", MessageBoxButton.OK);
                return;
            }
            // The window title shows the file's creation time as the time the snapshot was taken.
            DateTime ft = System.IO.File.GetCreationTime(uri);
            BiddingSnapShot ss = new BiddingSnapShot();
            ss.Htmlpath = uri;
            ss.Owner = Application.Current.MainWindow;
            ss.Title = "搜狗搜索快照  " + "时间：" + ft.ToString();
            // ShowDialog blocks until the window is dismissed, and Close runs after that.
            ss.ShowDialog();
            ss.Close();
        }


        private void BidTemplate_DisplayBiddingLog_Event(string arg1, byte arg2)
        {
            // Only messages with arg2 equal to 3 are shown. The lock covers only the scheduling,
            // because the enqueue runs later on the UI thread through BeginInvoke.
            lock (_recorddisplaylock)
            {
                if (arg2 == 3)
                {
                    //加入到队列中
                    base.Dispatcher.BeginInvoke(new System.Action(() =>
                    {
                        this.DisplayRecordQueue.Enqueue(arg1);
                        this.ListBox_BiddingInfo.ScrollIntoView(this.ListBox_BiddingInfo.Items[this.ListBox_BiddingInfo.Items.Count - 1]);

                        // isFirst makes the log panel open by itself once, on the first queued
                        // message.
                        if (this.isFirst)
                        {
                            this.Editor_Visible.IsChecked = true;
                            this.isFirst = false;
                        }

                    }), null);
                }
            }
        }
        #region 调价

        /// <summary>
        /// 关键词设置调价规则
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void But_SettingMobile_Click(object sender, RoutedEventArgs e)
        {
            //埋点
            TrackingManager.Click2(TrackingModuleCode.DingJia, 4, "开始移动调价");

            // The count of keywords already bidding is read from a label. If parsing fails it
            // counts as 0.
            int.TryParse(Lb_BidKeywordNum.Content.ToString(), out var keyword);
            List<string> ids = this.MyListView.SelectedIndexs;
            if (ids == null || ids.Count <= 0)
            {
                MessageDialog.Show("请选择需要设置的调价关键词！", "提示");
                return;
            }

            // num is how many selected keywords already have bidding records, so ids.Count - num
            // is the number of new ones. That number is compared with the remaining quota,
            // setttingNumber - keyword. With a quota of 100, 90 in use and 15 selected of which 3
            // already bid, 12 > 10 and the request is refused.
            var num = BBidding.GetKeywordBiddingCount(aDBKeyBid, ids);
            if (ids.Count - num > setttingNumber - keyword)
            {
                // Standard, trial and None editions show a limit message, and the academic edition
                // shows the overflow window. Every edition then returns without changes.
                switch (ProSystemConfig.ProType)
                {
                    case ProTypeEnum.None:
                    case ProTypeEnum.Standard:
                    case ProTypeEnum.Trial:
                        MessageDialog.Show("此版本最大支持" + setttingNumber + "个关键词调价,请重新选择！", "提示");
                        break;
                    case ProTypeEnum.Academic:
                        var bo = new BiddingOverflow(setttingNumber, "调价")
                        {
                            Owner = Application.Current.MainWindow
                        };
                        bo.ShowDialog();
                        break;
                    default:
                        break;
                }
                return;
            }

            // Keywords that already have bidding records are removed from ids, leaving only
            // keywords without a rule. seachCnt counts the existing records that use desktop ways.
            List<MBidding> lstBidding = BBidding.GetListSimple(aDBKeyBid, ids.ToArray());
            int seachCnt = 0;
            foreach (MBidding mb in lstBidding)
            {
                ids.Remove(mb.KeywordId.ToString());
                if (mb.Ways == EBiddingWays.SearchScreen || mb.Ways == EBiddingWays.InboxPosition)
                {
                    seachCnt++;
                }
            }

            // Refused when every selected keyword already has a rule and all of those rules are
            // desktop rules. Those rules must be started from the search bidding action instead.
            if (ids.Count <= 0 && seachCnt == lstBidding.Count)
            {
                MessageDialog.Show("所选关键词已设置计算机调价规则，请使用开启搜索调价启动调价。", "提示");
                return;
            }

            bool isBiddingStart = false;
            //打开调价选项
            if (lstBidding.Count > 0)
            {
                // Existing records are passed to BiddingStart together with the two mobile ways.
                BBidding.BiddingStart(aDBKeyBid, lstBidding, new EBiddingWays[] { EBiddingWays.InboxPosition_mobile, EBiddingWays.SearchScreen_mobile });
                isBiddingStart = true;
            }

            if (ids.Count > 0)
            {
                // Only keywords without a rule open the rule window. true marks it as creating new
                // rules, and the existing records are passed along with the ids.
                var rb = new BiddingRuleMobile(this.aDBKey, ids, lstBidding, true)
                {
                    Owner = Application.Current.MainWindow
                };
                rb.ShowDialog();
                if (rb.Result.IsComplete)
                {
                    this.MyListView.Rebinding();
                    // After a completed rule window, Loading runs on a thread pool thread so the
                    // UI is not blocked.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(Loading), null);
                    isBiddingStart = true;
                }
                // A folder created inside the window requires the folder tree to be reloaded.
                if (rb.Result.IsFolderNew)
                {
                    reloadfolder();
                }
            }

            // Runs when either existing rules were started or new ones were saved.
            if (isBiddingStart)
            {
                this.MyListView.Rebinding();
                loadDataViewTask();
            }

        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void But_EditMobile_Click(object sender, RoutedEventArgs e)
        {
            //埋点
            TrackingManager.Click2(TrackingModuleCode.DingJia, 6, "编辑移动调价规则");

            var ids = this.MyListView.SelectedIndexs;
            if (ids.Count <= 0)
            {
                MessageDialog.Show("请先选择需要编辑规则的调价关键词！", "提示");
                return;
            }

            // editIds refers to the same list as ids, not a copy.
            var editIds = ids;
            List<MBidding> lstBidding = BBidding.GetListSimple(aDBKeyBid, editIds.ToArray());
            List<MBidding> lstRule = new List<MBidding>();
            foreach (MBidding mb in lstBidding)
            {
                // Only records with mobile ways are editable here.
                if (mb.Ways == EBiddingWays.SearchScreen_mobile || mb.Ways == EBiddingWays.InboxPosition_mobile)
                {
                    lstRule.Add(mb);
                }
            }

            // With no mobile rules, the message depends on whether the keywords have desktop rules
            // or no rules at all.
            if (lstRule.Count <= 0)
            {
                if (lstBidding.Count > 0)
                {
                    MessageDialog.Show("所选关键词已设置搜索调价规则，请使用修改搜索调价规则进行修改。", "提示");
                    return;
                }
                MessageDialog.Show("所选关键词未设置调价规则，请使用开启调价功能进行设置。", "提示");
                return;
            }

            if (lstRule.Count > 0)
            {

                // false marks the rule window as editing. It gets all selected ids but only the
                // mobile rule records.
                var rs = new BiddingRuleMobile(this.aDBKey, editIds, lstRule, false)
                {
                    Owner = Application.Current.MainWindow
                };
                rs.ShowDialog();
                // Unlike the set action, a completed edit does not reload the task list here.
                if (rs.Result.IsComplete)
                {
                    this.MyListView.Rebinding();
                    ThreadPool.QueueUserWorkItem(new WaitCallback(Loading), null);
                }
                if (rs.Result.IsFolderNew)
                {
                    this.reloadfolder();
                }
            }
            else
            {
                MessageDialog.Show("请先选择需要编辑规则的搜索调价关键词！", "提示");
            }

        }

        /// <summary>
        /// 移动快照
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_ShowMobileSnapShot_Click(object sender, RoutedEventArgs e)
        {
            Button bt = sender as Button;
            if (bt == null)
            {
                return;
            }
            MBidKeywordView mb = bt.Tag as MBidKeywordView;
            if (mb == null || string.IsNullOrEmpty(mb.MobileSnapShotPath))
            {
                return;
            }
            // Path handling is the same as for the desktop snapshot: folder_name resolves to
            // PathBase\folder\name.html.
            string[] sps = mb.MobileSnapShotPath.Split('_');

            string uri = System.IO.Path.Combine(MyHtmlManager.PathBase, System.IO.Path.Combine(sps[0], sps[1] + ".html"));
            if (!File.Exists(uri))
            {
                MessageDialog.Show("快照文件不存在，请重新查看排名", "提示信息", MessageBoxButton.OK);
                return;
            }
            DateTime ft = System.IO.File.GetCreationTime(uri);
            BiddingSnapShot ss = new BiddingSnapShot();
            ss.Htmlpath = uri;
            ss.Owner = Application.Current.MainWindow;
            ss.Title = "搜狗移动快照  " + "时间：" + ft.ToString();
            // The mobile snapshot window gets a fixed size of 590 by 623 before it is shown.
            ss.Width = 590;
            ss.Height = 623;
            ss.ShowDialog();
            ss.Close();
        }

        #endregion

        #region 方法

        private void ArrowPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }



        #endregion
        #endregion
    }
}
