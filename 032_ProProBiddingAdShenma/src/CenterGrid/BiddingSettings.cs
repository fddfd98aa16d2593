/*
 * Keeps the Shenma bidding grid and task grid in step with the bidding manager and the database.
 * The two manager handlers write progress and completion into rows that are already shown. They
 * also write positions, snapshot paths and statuses into per-keyword dictionaries, and
 * LoadingDataBase reads these back when rows are rebuilt, so a rebuilt row keeps what events
 * reported after the database write. Page load checks the Shenma permission, loads the left tree
 * once behind a progress dialog, then starts the bidding manager and queues accounts. Keyword rows
 * are changed under _loadDataView_lock and task rows under _loadDataViewTask_lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.IO;
using System.Threading;
using Pro.ProBiddingAd.Common;
using Pro.ProBiddingAd.Shenma.Common;
using Pro.ProBiddingAd.Shenma.Model;
using Pro.Analytics;
using MelriRio;
using Pro.Log;
using Pro.Common;
using Pro.Common.Extensions;
using Pro.Model.Bidding;
using Pro.Model.Permissions;
using System.Windows.Threading;
using MelriRio.Progress.ProgressHandler;
using Pro.RoutedProtocol;
using Pro.ProBiddingAd.Shenma.Control;
using Pro.Model;
using Pro.Exceptions;
using Pro.Model.Shenma;
using Pro.Model.Enum;
using Pro.Bll.Shenma;
using Pro.Bll;
using Pro.ProjectInterfaces;

namespace Pro.ProBiddingAd.Shenma.CenterGrid
{
    /// <summary>
    /// BiddingSettings.xaml 的交互逻辑
    /// </summary>
    public partial class BiddingSettings
    {
        /// <summary>
        /// Applies one progress update to the keyword row and then to the task row. The keyword row
        /// comes from MyListView, or else from GetSelectKeywordView, and is changed only while its
        /// BiddingPause is 开启. The first two characters of BiddingShowSetting choose between the PC
        /// fields ("搜索") and the mobile fields ("移动"). Rank and snapshot results also go into the
        /// caches that LoadingDataBase reads, so a reloaded row shows the latest position.
        /// </summary>
        private void BiddingManager_UpdateBidInfo_Event(BidTemplate.MUpdateInfo info)
        {
            try
            {
                var _keywordid = info.KeywordId.ToString();
                MBidKeywordView _bidview;
                string _model;
                // The completion handler takes the same lock, so its writes to a row and this
                // handler's writes never interleave.
                lock (_loadDataView_lock)
                {
                     // dicRuningBid is locked on its own instance. A 开启 status marks the keyword
                     // as running and the completion handler removes the mark; other statuses
                     // leave any entry unchanged.
                     lock (dicRuningBid)
                     {
                         if (info.Status == ECompleteStatus.开启)
                         {
                             dicRuningBid[info.KeywordId.ToString()] = ECompleteStatus.开启;
                         }
                     }
                    _bidview = MyListView.GetItem<MBidKeywordView>(info.KeywordId.ToString());
                    _model = "搜索";
					// When the row isn't in the loaded list view, the selected keyword view is
					// tried; if both are null, only the task row below is updated.
					if(_bidview == null)
                    {
                        _bidview = GetSelectKeywordView(info.KeywordId.ToString());
                    }
                    if (_bidview != null && _bidview.BiddingPause == EBiddingPause.开启)
                    {
                        // A value starting with "搜索" takes the PC branch and one starting with
                        // "移动" takes the mobile branch. A string shorter than two characters
                        // throws here and goes to the catch block, so the task row is then not
                        // updated.
                        _model = _bidview.BiddingShowSetting.Substring(0, 2);
                        if (_model == "搜索")
                        {
                            _bidview.PostionType = info.AdPostion.Postion;
                            _bidview.CurrentRank = info.AdPostion.Ranking;
                            // An initial bid resets the row: status 开启, the three URL fields
                            // emptied and the rank and price changes set to "0", while prices stay
                            // untouched. Later updates copy prices and the mobile ratio from the
                            // update instead.
                            if (info.IsIniBid)
                            {
                                _bidview.SetBiddingStatus(ECompleteStatus.开启);
                                _bidview.BidUrl = string.Empty;
                                _bidview.PreAdUrl = string.Empty;
                                _bidview.LastAdUrl = string.Empty;
                                _bidview.RankChange = "0";
                                _bidview.PCPriceChange = "0";
                            }
                            else
                            {
                                _bidview.Price = info.Price;
                                _bidview.InitPrice = info.InitPrice;
                                _bidview.InitMobilePrice = info.InitMobilePrice;
                                _bidview.MobilePrice = info.MobilePrice;
                                _bidview.PriceRatio =info.MobileRatio;
                            }
                            _bidview.SnapShotPath = info.AdPostion.FileName;

                            // Cached per keyword id so that LoadingDataBase can restore the
                            // snapshot when a rebuilt row has no path of its own.
                            if (this.loadDataSnaptPath.ContainsKey(_keywordid))
                            {
                                this.loadDataSnaptPath[_keywordid] = _bidview.SnapShotPath;
                            }
                            else
                            {
                                this.loadDataSnaptPath.Add(_keywordid, _bidview.SnapShotPath);
                            }
                            // Only refreshed for ids already present; entries are created by
                            // LoadingDataBase for PC-way biddings, so an unknown id gets no entry
                            // here.
                            if (dicRanks.ContainsKey(info.KeywordId.ToString()))
                            {
                                dicRanks[info.KeywordId.ToString()] = new MBidKeywordRank
                                    {
                                        PostionType = _bidview.PostionType,
                                        Rank = _bidview.CurrentRank
                                    };
                            }
                                // false marks the PC side, and the mobile branch passes true with
                                // the same account, keyword and region. long.Parse needs AccountId
                                // to hold a numeric string.
                                lastCheckRank.UpdateList(long.Parse(_bidview.AccountId), _bidview.KeyWordID, false, _bidview.BrRegion, info.AdPostion.PreAdUrl, info.AdPostion.LastAdUrl);
                        }
                        else if (_model == "移动")
                        {
                            // Mirrors the PC branch but writes the mobile position, rank and
                            // snapshot fields, plus the mobile caches.
                            _bidview.MobilePostionType = info.AdPostion.Postion;
                            _bidview.CurrentMobileRank = info.AdPostion.Ranking;
                            if (info.IsIniBid)
                            {
                                _bidview.SetBiddingStatus(ECompleteStatus.开启);
                                _bidview.BidUrl = string.Empty;
                                _bidview.PreAdUrl = string.Empty;
                                _bidview.LastAdUrl = string.Empty;
                                _bidview.MobileRankChange = "0";
                                _bidview.MobilePriceChange = "0";
                            }
                            else
                            {
                                _bidview.Price = info.Price;
                                _bidview.InitPrice = info.InitPrice;
                                _bidview.InitMobilePrice = info.InitMobilePrice;
                                _bidview.MobilePrice = info.MobilePrice;
                                _bidview.PriceRatio = info.MobileRatio;
                            }
                            _bidview.MobileSnapShotPath = info.AdPostion.FileName;

                            if (this.loadDataSnaptMobilePath.ContainsKey(_keywordid))
                            {
                                this.loadDataSnaptMobilePath[_keywordid] = _bidview.MobileSnapShotPath;
                            }
                            else
                            {
                                this.loadDataSnaptMobilePath.Add(_keywordid, _bidview.MobileSnapShotPath);
                            }
                            if (dicMobileRanks.ContainsKey(info.KeywordId.ToString()))
                            {
                                dicMobileRanks[info.KeywordId.ToString()] = new MBidKeywordRank
                                    {
                                        PostionType = _bidview.MobilePostionType,
                                        Rank = _bidview.CurrentMobileRank
                                    };
                            }
                            lastCheckRank.UpdateList(long.Parse(_bidview.AccountId), _bidview.KeyWordID, true, _bidview.BrRegion, info.AdPostion.PreAdUrl, info.AdPostion.LastAdUrl);
                        }
                        // Runs for either mode, and also when the first two characters match
                        // neither branch.
                        _bidview.OnlineStatus = (Pro.Model.Enum.ShenmaEnum.OnlineStatus)info.KeywordStatus;
                        if (info.Status == ECompleteStatus.完成 || info.Status == ECompleteStatus.成功)//防止调价过快推广助手没有完成就已经跳到下一个单元，更新推广账户数据错误问题
                        {
                            _bidview.BiddingStatus = EBiddingStatus.开启调价;
                        }
                        // dicExceptions holds each row's completion status by keyword id. The
                        // update handler, the completion handler and LoadingDataBase each
                        // overwrite the entry.
                        dicExceptions[_bidview.KeyWordID.ToString()] = _bidview.Status;
                    }
                }

                // Taken only after the keyword lock is released, so the two locks are never held
                // together here.
                lock (_loadDataViewTask_lock)
                {
                    var _taskview = MyListViewTask.GetItem<MBidTaskView>(info.Taskuuid.ToString());
                    if (_taskview != null)
                    {
                        _taskview.PostionType = info.AdPostion.Postion;
                        _taskview.CurrentRank = info.AdPostion.Ranking;
                        // The mode flag of the update picks mobile or PC price. The keyword row's
                        // stored price is used when a row was found, even a paused one; otherwise
                        // the price carried by the update is used.
                        if (info.isMobileBidModel)
                            _taskview.Price = _bidview != null ? _bidview.MobilePrice : info.MobilePrice;
                        else
                            _taskview.Price = _bidview != null ? _bidview.Price : info.Price;
                        if (info.Status == ECompleteStatus.完成 || info.Status == ECompleteStatus.成功)
                        {
                            //防止调价过快推广助手没有完成就已经跳到下一个单元，更新任务列表状态不对问题
                            _taskview.Status = ECompleteStatus.成功;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception above is logged and swallowed; fields written before it stay
                // changed.
                MyLog.BiddingShenma.Print.Error("更新竞价信息错误", ex);
            }
        }

        /// <summary>
        /// Applies a finished bidding run to the keyword row: status, pause state, URLs, rank and
        /// price changes and bidding way come from biddingInfo. Unlike the update handler, it
        /// writes whatever the pause state is. It clears the running mark, records both rank
        /// changes by keyword id, and after the lock it arms timertaskrefresh, even when no row was
        /// found.
        /// </summary>
        private void BiddingManager_CompleteBidding_Event(BiddingShenmaManager.CompleteBiddingInfo biddingInfo)
        {
            try
            {
                MBidKeywordView _bidView;
                string PCrankkeyId;
                lock (_loadDataView_lock)
                {
                    _bidView = MyListView.GetItem<MBidKeywordView>(biddingInfo.KeywordId.ToString());
                    if (_bidView == null)
                    {
                        _bidView = GetSelectKeywordView(biddingInfo.KeywordId.ToString());
                    }
                    if (_bidView != null)
                    {
                        _bidView.BiddingStatus = biddingInfo.Bidding.BiddingStatus;
                        _bidView.BiddingPause = biddingInfo.Bidding.BiddingPause;
                        _bidView.Status = biddingInfo.Bidding.Status;

                        // Online status is copied only when bidding isn't 开启 and the reported
                        // status is non-zero, so a zero status keeps the current value.
                        if (_bidView.BiddingPause != EBiddingPause.开启)
                        {
                            _bidView.BiddingStatus = biddingInfo.Bidding.BiddingStatus;

                            if (biddingInfo.Bidding.KeywordStatus != 0)
                            {
                                _bidView.OnlineStatus = (Pro.Model.Enum.ShenmaEnum.OnlineStatus)biddingInfo.Bidding.KeywordStatus;
                            }
                        }
                        dicExceptions[_bidView.KeyWordID.ToString()] = _bidView.Status;
                        // Pairs with the 开启 mark set by the update handler; a keyword without a
                        // mark is skipped.
                        lock (dicRuningBid)
                        {
                            if (dicRuningBid.ContainsKey(_bidView.KeyWordID.ToString()))
                            {
                                dicRuningBid.Remove(_bidView.KeyWordID.ToString());
                            }
                        }
                        _bidView.BidUrl = biddingInfo.Bidding.BidUrl;
                        _bidView.PreAdUrl = biddingInfo.Bidding.PreAdUrl;
                        _bidView.LastAdUrl = biddingInfo.Bidding.LastAdUrl;
                        _bidView.RankChange = biddingInfo.PCRankChange;
                        _bidView.MobileRankChange = biddingInfo.MobileRankChange;
                        _bidView.PCPriceChange = biddingInfo.PCPriceChange;
                        _bidView.MobilePriceChange = biddingInfo.MobilePriceChange;
                        _bidView.Ways = biddingInfo.Bidding.Ways;

                        PCrankkeyId = biddingInfo.KeywordId.ToString();
                        // Both dictionaries end up holding only the latest change for this id. The
                        // PC one is replaced by remove-then-add and the mobile one through the
                        // indexer.
                        if (PCrankchangeDictionary.ContainsKey(PCrankkeyId))
                        {
                            PCrankchangeDictionary.Remove(PCrankkeyId);
                            PCrankchangeDictionary.Add(PCrankkeyId, _bidView.RankChange);
                        }
                        else
                        {
                            PCrankchangeDictionary.Add(PCrankkeyId, _bidView.RankChange);
                        }

                        if (mobileRankChangeDictionary.ContainsKey(PCrankkeyId))
                        {
                            mobileRankChangeDictionary[PCrankkeyId] = _bidView.MobileRankChange;
                        }
                        else
                        {
                            mobileRankChangeDictionary.Add(PCrankkeyId, _bidView.MobileRankChange);
                        }
                    }
                }
                // Change(4000, -1) arms the timer for one callback 4000 ms from now, with no
                // period. Each completion resets it, so a burst of completions leads to a single
                // refresh 4 s after the last one.
                timertaskrefresh.Change(4000, -1);
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("调价完成通知失败", ex);
            }
        }
        /// <summary>
        /// A missing or non-API Shenma permission shows a message and raises navigation to "账户管理"
        /// but does not return, so loading continues. The left tree is loaded only once, behind a
        /// progress dialog. When base.ProIsEnabled is false, the same navigation is raised and the
        /// method returns before any data load.
        /// </summary>
        private void BiddingSettings_Loaded(object sender, RoutedEventArgs e)
        {
            var _ppassport = GetPermission<PBiddingShenma>(Pro.RoutedProtocol.ProjectType.神马);
            if (_ppassport == null || !_ppassport.IsApi)
            {
                var _messageTipDialog = new MessageTipDialog("未开通神马调价功能！如需调价请联系客服.", "提示", MessageBoxButton.OK);
                _messageTipDialog.ShowDialog();
                if (Routed_Event != null)
                    Routed_Event(new Routed
                    {
                        Navigation = NavigationType.GoTo,
                        Operation = OperationType.InitPage,
                        Value = "账户管理"
                    });
            }
            if (Treeloaded == false)
            {
                Treeloaded = true;//左菜单只需要加载一次
                var _value = new ISettings()
                {
                    AddItem = Settings
                };
                // The dialog runs BiddingSettingLoad with the current settings and calls
                // ComplateFunFun when it finishes.
                progressBar = new MyProgressBar(
                    "正在加载调价数据,请稍后....",
                    0, 1,
                    BiddingSettingLoad,
                    ComplateFunFun, 1, 0);
                progressBar.IsIndeterminate = true;
                progressBar.ShowDialog(_value);
                this.Grid_Left_Header.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (!base.ProIsEnabled)
            {
                MessageDialog.Show("当前没有合适的神马推广账户，请先添加神马推广账户！", "提示信息", MessageBoxButton.OK);
                if (Routed_Event != null)
                    Routed_Event(new Routed
                    {
                        Navigation = NavigationType.GoTo,
                        Operation = OperationType.InitPage,
                        Value = "账户管理"
                    });
                return;
            }
            // Keyword and task counts are read on a thread-pool thread. The four loads after it
            // run on the calling thread in this order.
            ThreadPool.QueueUserWorkItem(Loading, null);
            this.loadBiddinguuidData();
            this.reloadfolder();
            this.loadDataViewTask();
            this.LoadAccountinfos();

        }
        /// <summary>
        /// Closes the dialog if one exists, then starts the bidding manager. Only when
        /// IniBiddingManager returns false are the current settings queued through UpdQueueAccount.
        /// </summary>
        private void ComplateFunFun(ProgressArgs obj)
        {
            if (progressBar != null)
            {
                progressBar.Colse();
            }
            if (IniBiddingManager() == false)
            {
                var _value = new ISettings()
                {
                    AddItem = Settings
                };
                UpdQueueAccount(_value);
            }
        }
        /// <summary>
        /// Builds one account DBKey per known account id and hands them, with the online-keyword
        /// key, to CleanInvalidDataBase. Returns at once when no accounts are known.
        /// </summary>
        private void CleanInvalidData()
        {
            if (dicAccountName.Count == 0) return;
            List<DBKey> pType = new List<DBKey>();
            foreach (var item in dicAccountName.Keys)
            {
                pType.Add(new DBKey { Type = DBType.神马账号, Key = item.ToString() });
            }
            var clean = new CleanInvalidDataBase(pType, new DBKey { Type = DBType.神马上线关键词 });
            clean.Start();
        }
        /// <summary>
        /// Account times are read synchronously on the caller's thread. The label is filled later
        /// on the UI thread, only if it's still empty and the selected tree item's id is a known
        /// account, in yyyy-MM-dd HH:mm:ss form.
        /// </summary>
        private void LoadAccountinfos()
        {
            SetAccountInfos();
            base.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (label_navigation_updatetime.Content == null && LeftRecordView != null && LeftRecordView.SelectedItem != null)
                {
                    MyTreeViewItem _item = LeftRecordView.SelectedItem as MyTreeViewItem;
                    if (_item != null && dicAccountTime != null && dicAccountTime.ContainsKey(Convert.ToInt64(_item.ItemId)))
                    {
                        label_navigation_updatetime.Content = dicAccountTime[Convert.ToInt64(_item.ItemId)].ToString("yyyy-MM-dd HH:mm:ss");
                    }
                }
            }));
        }
        /// <summary>
        /// Rebuilds dicAccountTime: it is cleared, then gets one CreateTime per account id for
        /// which BAccount returns an account. Ids with no stored account get no entry. With no
        /// known accounts it returns before clearing, so old times stay.
        /// </summary>
        private void SetAccountInfos()
        {
            if (dicAccountName.Count <= 0) return;
            dicAccountTime.Clear();
            var _account = new MAccount();
            foreach (var item in dicAccountName.Keys)
            {
                _account = BAccount.GetMAccount(new  DBKey{Key = item.ToString(), Type =DBType.神马账号 });
                if (_account != null)
                {
                    // Keys come from dicAccountName, so each id is added at most once after the
                    // Clear above.
                    dicAccountTime.Add(item, _account.CreateTime);
                }
            }
        }
        /// <summary>
        /// Both database counts are read on the thread-pool thread; only the two label writes are
        /// posted to the UI thread.
        /// </summary>
        void Loading(object value)
        {
            var _keywordBidCount = Pro.Bll.Bidding.BBidding.GetKeywordBiddingCount(aDBKeyBid, null);//显示左上角最大关键词
            var _keywordBidCountTask = Pro.Bll.Bidding.BTask.GetKeywordTaskCount(aDBKeyBid);//显示左上角最大任务数
            base.Dispatcher.BeginInvoke(new Action(() =>
            {
                Lb_BidKeywordNum.Content = _keywordBidCount;
                Lb_BidKeywordNumSuccess.Content = _keywordBidCountTask;
            }));
        }
        private void BiddingSettings_MenuLeaved_Event()
        {
        }

        private void BiddingSettings_ChildMenuClick_Event(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Builds one keyword row per id, in id order, for the list view. Each row starts as 删除, is
        /// filled from its keyword record, is then overridden by its bidding record, and last by
        /// the cached ranks. The built list is also kept in tempviews. Empty input or a null
        /// keyword list clears tempviews and returns an empty array.
        /// </summary>
        Array LoadingDataBase(List<string> ids)
        {
            List<MBidKeywordView> _bidViews = new List<MBidKeywordView>();
            if (ids == null || ids.Count == 0)
            {
                if(tempviews !=null)
                {
                    tempviews = null;
                }
                return _bidViews.ToArray();
            }

            // Bidding records for all ids are read in one call and matched per row below.
            List<MBiddingAll> _biddings = Pro.Bll.Bidding.BBidding.GetMBiddingAllByKeywordIds(new DBKey { Type = DBType.神马上线关键词 }, ids);//提高数据加载速度
            List<VKeyWord> _keyWords = new List<VKeyWord>();
            List<MTask> _tasks = Pro.Bll.Bidding.BTask.GetLastTasks(new DBKey { Type = DBType.神马上线关键词 }, null);//提高数据加载速度
            // For an account key, keywords come straight from that account. Otherwise the bidding
            // records are grouped by account: (account 1, kw 10), (1, 11), (2, 20) give {1: [10,
            // 11], 2: [20]}, so two queries run. Each query receives the full id list.
            if (aDBKey.Type == DBType.神马账号)
            {
                _keyWords = BKeyWord.GetBiddingList(aDBKey, ids);
            }
            else
            {
                var _ids = new Dictionary<long, List<long>>();
                foreach (var item in _biddings)
                {
                    if (_ids.ContainsKey(item.AccountId))
                    {
                        _ids[item.AccountId].Add(item.KeywordId);
                    }
                    else
                    {
                        _ids[item.AccountId] = new List<long>() { item.KeywordId };
                    }
                }
                foreach (var item in _ids.Keys)
                {
                    var _keywords = BKeyWord.GetBiddingList(new DBKey
                    {
                        Type = DBType.神马账号,
                        Key = item.ToString()
                    }, ids);
                    if (_keywords != null&&_keywords.Count>0)
                    {
                        _keyWords.AddRange(_keywords);
                    }
                }
            }
            if (_keyWords == null)
            {
                if (tempviews != null)
                {
                    tempviews = null;
                }
                return _bidViews.ToArray();
            }

            foreach (var id in ids)
            {
                MBidKeywordView _bidView = null;
                var _id = Convert.ToInt64(id);//提高数据加载速度
                // Matching uses a linear Find per id, so the cost grows with ids times keywords.
                var key = _keyWords.Find(c => c.KeyWordID == _id);//提高数据加载速度
                // Every id yields a row even when neither a keyword nor a bidding record matches.
                // Such a row keeps 删除 and default fields.
                _bidView = new MBidKeywordView();
                _bidView.BiddingPause = EBiddingPause.删除;
                if (key != null)
                {
                    if (dicAccountName.ContainsKey(key.AccountID))
                    {
                        _bidView.AccountName = dicAccountName[key.AccountID];
                    }
                    _bidView.AccountId = key.AccountID.ToString();
                    _bidView.Keyworduuid = key.KeyWorduuid;
                    _bidView.KeyWordID = key.KeyWordID;
                    _bidView.KeyWord = key.KeyWord;
                    _bidView.PlanId = key.PlanID;
                    _bidView.GroupID = key.GroupID;
                    _bidView.PlanName = key.VPlanName;
                    _bidView.GroupName = key.VGroupName;
                    _bidView.Price = key.Price;
                    // InitPrice is carried over from the row now shown, if one exists.
                    var item = MyListView.GetItem<MBidKeywordView>(key.KeyWordID.ToString ());
                    if (item != null)
                    {
                        _bidView.InitPrice = item.InitPrice;
                    }
                    _bidView.PriceRatio =System.Convert.ToDouble (key.VPriceRatio);
                    // The mobile price is the group price when IsGroupPrice converts to true,
                    // otherwise the keyword price.
                    _bidView.MobilePrice = System.Convert.ToBoolean(key.IsGroupPrice) ? key.GroupPrice : key.Price;
                    _bidView.MatchType = key.MatchType;
                    _bidView.OnlineStatus = key.OnlineStatus;
                    _bidView.Quality = key.Quality;
                    _bidView.MobileQuality = key.MobileQuality;
                    _bidView.GroupPrice = key.GroupPrice;
                    _bidView.SnapShotPath = key.SnapShotPath;
                    _bidView.MobileSnapShotPath = key.MobileSnapShotPath;
                    if (!string.IsNullOrEmpty(_bidView.BiddingShowSetting))
                    {
                        string[] array = _bidView.BiddingShowSetting.Split(new char[]
                                    {
										'-'
                                    });
                        if (array[0] == "搜索")
                        {
                            _bidView.IsLookRankEnabled = true;
                            _bidView.IsLookMobileRankEnabled = false;
                        }
                        else if (array[0] == "移动")
                        {
                            _bidView.IsLookRankEnabled = false;
                            _bidView.IsLookMobileRankEnabled = true;
                        }
                    }
                }

                // Bidding data overrides keyword data: Price is first key.Price, then
                // bidding.CurrentPrice. Names and the keyword id come from the bidding record only
                // when no keyword matched.
                var bidding = _biddings.Find(c => c.KeywordId == _id);
                if (bidding != null)
                {
                    _bidView.Biddinguuid = bidding.Biddinguuid;
                    _bidView.Type = bidding.Type;
                    _bidView.MinBid = bidding.MinBid;
                    _bidView.MaxBid = bidding.MaxBid;
                    _bidView.AdRankBegin = bidding.AdRankBegin;
                    _bidView.AdRankEnd = bidding.AdRankEnd;
                    if (dicAccountName.ContainsKey(bidding.AccountId))
                    {
                        _bidView.AccountName = dicAccountName[bidding.AccountId];
                    }
                    _bidView.AccountId = bidding.AccountId.ToString();
                    if (key == null)
                    {
                        _bidView.KeyWordID = bidding.KeywordId;
                        _bidView.KeyWord = bidding.Keyword;
                        _bidView.PlanName = bidding.Campaign;
                        _bidView.GroupName = bidding.AdGroupName;
                    }
                    var task = _tasks.Find(t => t.Biddinguuid == bidding.Biddinguuid);
                    _bidView.BiddingPause = bidding.BiddingPause;
                    _bidView.BiddingStatus = bidding.BiddingStatus;
                    _bidView.FolderName = bidding.FolderName;
                    // The stored position goes to the PC or mobile fields depending on the bidding
                    // way, and seeds dicRanks or dicMobileRanks. These are the entries the update
                    // handler later refreshes.
                    if (bidding.Ways.Equals(EBiddingWays.PC排名优先) || bidding.Ways.Equals(EBiddingWays.PC价格优先))
                    {
                        _bidView.PostionType = bidding.CurrentPostion;
                        _bidView.CurrentRank = bidding.CurrentRank;
                        dicRanks[_bidView.KeyWordID.ToString()] = new MBidKeywordRank()
                        {
                            PostionType = _bidView.PostionType,
                            Rank = _bidView.CurrentRank
                        };
                    }
                    else if (bidding.Ways.Equals(EBiddingWays.Mobile_Price) || bidding.Ways.Equals(EBiddingWays.Mobile_Rank) )
                    {
                        _bidView.MobilePostionType = bidding.CurrentPostion;
                        _bidView.CurrentMobileRank = bidding.CurrentRank;
                        dicMobileRanks[_bidView.KeyWordID.ToString()] = new MBidKeywordRank()
                        {
                            PostionType = _bidView.MobilePostionType,
                            Rank = _bidView.CurrentMobileRank
                        };
                    }
                    _bidView.Price = bidding.CurrentPrice;
                    _bidView.InitPrice = bidding.InitPrice;
                    _bidView.Ways = bidding.Ways;
                    _bidView.Status = bidding.CompleteStatus;
                    // Paths cached by the update handler are used only when the keyword record had
                    // none.
                    if (string.IsNullOrEmpty(_bidView.SnapShotPath) && loadDataSnaptPath.ContainsKey(bidding.KeywordId.ToString()))
                    {
                        _bidView.SnapShotPath = loadDataSnaptPath[bidding.KeywordId.ToString()];
                    }
                    if (string.IsNullOrEmpty(_bidView.MobileSnapShotPath) && loadDataSnaptMobilePath.ContainsKey(bidding.KeywordId.ToString()))
                    {
                        _bidView.MobileSnapShotPath = loadDataSnaptMobilePath[bidding.KeywordId.ToString()];
                    }
                }

                // Cached ranks are applied last, so a rank pushed by the update handler after the
                // database write still shows.
                if (dicRanks.ContainsKey(_bidView.KeyWordID.ToString()))
                {
                    _bidView.PostionType = dicRanks[_bidView.KeyWordID.ToString()].PostionType;
                    _bidView.CurrentRank = dicRanks[_bidView.KeyWordID.ToString()].Rank;
                }

                if (dicMobileRanks.ContainsKey(_bidView.KeyWordID.ToString()))
                {
                    _bidView.MobilePostionType = dicMobileRanks[_bidView.KeyWordID.ToString()].PostionType;
                    _bidView.CurrentMobileRank = dicMobileRanks[_bidView.KeyWordID.ToString()].Rank;
                }

                dicExceptions[_bidView.KeyWordID.ToString()] = _bidView.Status;

                _bidViews.Add(_bidView);
            }

            // Only the local lists are cleared; the rows stay reachable through tempviews and the
            // returned array.
            _biddings.Clear();
            _keyWords.Clear();
            tempviews = _bidViews;
            return _bidViews.ToArray();
        }
        /// <summary>
        /// Builds task rows in id order. For an id with no stored task, a blank row is added and
        /// the loop goes on with the ids after it.
        /// </summary>
        Array LoadingDataBaseTask(List<string> ids)
        {
            if (ids == null || ids.Count == 0)
            {
                return new List<VKeyWord>().ToArray();
            }
            // Tasks are read in one call by uuid and matched per id with a linear Find.
            List<MTaskView> _tasks = Pro.Bll.Bidding.BTask.GetMTaskAllByTaskuuids(aDBKeyBid, ids);
            List<MBidTaskView> _taskViews = new List<MBidTaskView>();
            foreach (var id in ids)
            {
                var _taskview = new MBidTaskView();
                var task = _tasks.Find(c => c.Taskuuid == id);
                if (task != null)
                {
                    _taskview.Taskuuid = task.Taskuuid;
                    _taskview.KeyWord = task.Keyword;
                    _taskview.PostionType = task.CurrentPostion;
                    _taskview.CurrentRank = task.CurrentRank;
                    _taskview.Price = task.CurrentPrice;
                    _taskview.Priority = task.Priority;
                    _taskview.BeginTime = task.BeginTime;
                    _taskview.Endtime = task.EndTime;
                    _taskViews.Add(_taskview);
                }
                else
                {
                    _taskViews.Add(_taskview);
                    continue;
                }
            }
            _tasks.Clear();
            return _taskViews.ToArray();
        }

        private void SelectedIndexsChanged(int count)
        {
            // Shows the selected keyword count as text in the record-count control.
            GroupRecordCount.SelectedCountTextStr = count + "";
        }
        private void SelectedIndexsChangedTask(int count)
        {
            // Shows the selected task count in the task label.
            Lb_SelectedTask.Content = count;
        }

        /// <summary>
        /// Switches the search row between its remembered height and a collapsed 30 px. The height
        /// is remembered only when above 30, so the collapsed size never overwrites it: 120 is
        /// saved, and a later 30 is ignored.
        /// </summary>
        private void Box_Visible_Checked(object sender, RoutedEventArgs e)
        {
            var size = SearchPanel.RenderSize;
            if (size.Height > 30)//若是维持面板高度不能去记录下来
            {
                leftsearchviewheight = SearchPanel.RenderSize.Height;
            }
            Search_Row.Height = Box_Visible.IsChecked.HasValue && Box_Visible.IsChecked.Value 
                ? new GridLength(leftsearchviewheight) 
                : new GridLength(30);
        }
        /// <summary>
        /// Queues the account for login as a hidden account when its state is Hide, otherwise as
        /// the current account. Values that aren't ISettingItem are ignored.
        /// </summary>
        void setQueueAccount(object value)
        {
            var setting = value as ISettingItem;
            if (setting == null) return;
            if (setting.State == StateType.Hide)
            {
                BQueueAccount.AddAccount(setting, AccountLoginType.HideAccount);
            }
            else
            {
                BQueueAccount.AddAccount(setting, AccountLoginType.CurrentAccount);
            }
        }
        /// <summary>
        /// Acts only once the left tree has loaded: it reloads with the second argument true,
        /// restarts the bidding manager and queues accounts, in that order. Unlike ComplateFunFun,
        /// accounts are queued whatever IniBiddingManager returns.
        /// </summary>
        private void BiddingSettings_SettingChanged_Event(ISettings iSettings)
        {
            if (Treeloaded == true)
            {
                BiddingSettingLoad(iSettings, true);
                IniBiddingManager();
                UpdQueueAccount(iSettings);
            }

        }
    }
}
