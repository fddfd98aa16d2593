/*
 * Runs the toolbar buttons of the Shenma bidding grid: account download, starting PC or mobile bid
 * adjustment, and editing existing rules, plus helpers that build keyword rows and refresh the
 * task count. Database reads for uuids and task counts run on the thread pool, and every control
 * update is marshalled back through Dispatcher.BeginInvoke. The start buttons first check the
 * version quota, then split the selected keyword ids into those that already have a bidding row,
 * which are restarted through BBidding.BiddingStart, and those without one, which go to a rule
 * dialog. After a dialog completes, the handlers rebind MyListView, queue Loading, reload the
 * folder tree when a folder was added, and refresh the task count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.IO;
using Pro.Bll.Bidding;
using Pro.Bll.Shenma;
using Pro.Common;
using MelriRio;
using Pro.Log;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Shenma;
using Pro.ProBiddingAd.Common;
using Pro.ProBiddingAd.Shenma.Common;
using Pro.ProBiddingAd.Shenma.Control;
using Pro.ProBiddingAd.Shenma.Editor;
using Pro.ProBiddingAd.Shenma.Model;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using Pro.Exceptions;
using Pro.Analytics;

namespace Pro.ProBiddingAd.Shenma.CenterGrid
{
    /// <summary>
    /// 出价设置操作界面
    /// </summary>
    public partial class BiddingSettings
    {
        /// <summary>
        /// 加载出价关键词的uuid值
        /// </summary>
        private void loadBiddinguuidData()
        {
            // Queued on the thread pool so the database read does not block the UI thread.
            ThreadPool.QueueUserWorkItem(new WaitCallback(_loadBiddinguuidData));
        }

        /// <summary>
        /// 加载出价关键词的uuid值
        /// </summary>
        /// <param name="value"></param>
        private void _loadBiddinguuidData(object value)
        {
            // The shared map is cleared before it is refilled, so keywords whose bidding rows are
            // gone drop out; until the loop ends, lookups can find fewer entries than exist.
            BiddinguuidManager.DicClear();

            //获取当前计算机中间库的数据
            List<MBidding> lgm = Bll.Bidding.BBidding.GetList(aDBKeyBid, null, null, null, null, EBidding.BiddingStatus, EBidding.Biddinguuid, EBidding.KeywordId);
            // A null or empty result leaves the map empty, with no error shown.
            if (lgm != null && lgm.Count > 0)
            {
                foreach (var item in lgm)
                {
                    // Keys are the keyword id as a string and values the bidding uuid, so callers
                    // look up by the string form of the id.
                    BiddinguuidManager.DicAdd(item.KeywordId.ToString(), item.Biddinguuid);
                }
            }
        }

        /// <summary>
        /// 调价任务数量查询
        /// </summary>
        private void loadDataViewTask(object value)
        {
            // This overload takes an object so it can serve as a callback; it ignores the argument
            // and queues an MDataView with default fields.
            ThreadPool.QueueUserWorkItem(new WaitCallback(_loadDataViewTask), new MDataView());
        }

        /// <summary>
        /// 调价任务数量查询
        /// </summary>
        private void loadDataViewTask()
        {
            // The check box, tree and search controls are read here on the UI thread before
            // queueing, because the worker thread cannot touch them; _loadDataViewTask only checks
            // that this object is non-null.
            ThreadPool.QueueUserWorkItem(new WaitCallback(_loadDataViewTask), new MDataView()
            {
                IsExact = CheckBox_ExactSearch.IsChecked.HasValue && CheckBox_ExactSearch.IsChecked.Value,
                Tree = LeftRecordView.SelectedItem as MyTreeViewItem,
                Search = LeftSearchView.SelectedItem as MyTreeViewItem,
                SearchValue = TextBox_SearchValue.GetLines()
            });
        }

        /// <summary>
        /// 调价任务数量查询
        /// </summary>
        /// <param name="value"></param>
        private void _loadDataViewTask(object value)
        {
            MDataView view = value as MDataView;
            if (view == null)
            {
                // A non-MDataView argument ends the call without clearing or reloading the task
                // list.
                return;
            }

            // The lock keeps two queued refreshes from querying at once. The dispatcher calls only
            // post work, so the clear posted here still reaches the UI queue before the bind
            // posted below.
            lock (_loadDataViewTask_lock)
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Indexs is reset before clearing, so the list shows nothing while the query
                    // runs.
                    MyListViewTask.Indexs = new List<string>();
                    MyListViewTask.MyItemsClear();
                }));

                //查找当前调价的数量
                var wheres = new List<SqlWhere>();
                // Only tasks whose State column is 0 or 1 are counted, matched with an IN test.
                wheres.Add(new SqlWhere()
                {
                    TableName = "Task",
                    ColumnName = ETask.State.ToString(),
                    Search = SearchSign.EqualIn,
                    Value = new string[] { "0", "1" }
                });
                List<string> taskguids = new List<string>();
                // The list built on the line above is replaced by the query result, so only the
                // returned uuids are bound.
                taskguids = Bll.Bidding.BTask.GetTaskuuid(aDBKeyBid, wheres);
                // The selected-task label is reset to 0 because the list is rebuilt with no
                // selection; TotalCount is read after Indexs is assigned.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    Lb_SelectedTask.Content = 0;
                    MyListViewTask.Indexs = taskguids;
                    Lb_TotalTask.Content = MyListViewTask.TotalCount.ToString();
                    MyListViewTask.Binding();
                }));
            }
        }

        /// <summary>
        /// 账户下载
        /// </summary>
        private void But_Down_Click(object sender, RoutedEventArgs e)
        {
            // Records the click for tracking before any check, so it is logged even when the
            // download is refused.
            TrackingManager.Click2(TrackingModuleCode.BaseBiddingEditor, 2, "账户下载", Jwsem.Tracking.EDepth._1000, "");
            // Checks run in order: no settings at all, no current key (silent return), a Jitong
            // aggregate node, and finally no Shenma setting for this account id.
            if (this.Settings.Count <= 0)
            {
                MessageDialog.Show("没有适合当前应用的账户，请先选择或添加新账户", "提示信息", MessageBoxButton.OK);
                return;
            }

            if (this.aDBKey == null)
            {
                return;
            }

            if (aDBKey.Type == DBType.JitongAccount)
            {
                MessageDialog.Show("请切换到列表树，选择账户下载。", "提示信息", MessageBoxButton.OK);
                return;
            }


            // The setting must match both the account id in aDBKey.Key and the Shenma platform; a
            // setting for the same id on another platform is not used.
            ISettingItem setting = this.Settings.Find(u => u.AccountID == aDBKey.Key && u.Platform == PlatformType.Shenma);

            if (setting == null)
            {
                MessageDialog.Show("没有适合当前应用的账户，请先选择或添加新账户", "提示信息", MessageBoxButton.OK);
                return;
            }
            // The download itself runs through the routed event; only a Successful state leads to
            // the reload and the timestamp update.
            ResultRouted result = Routed_Event(new Routed()
            {
                Navigation = NavigationType.Account,
                Operation = OperationType.AccountRunDownload,
                Value = setting
            });
            if (result.State == ResultRouted.EState.Successful)
            {
                // The downloaded plans, groups and keywords: the account's tree and the grid read again.
                ReLoadDataView(setting);
                // The account is read again so the label shows the CreateTime stored after the
                // download; the dictionary and label change only when the account is already
                // tracked in dicAccountTime.
                MAccount account = BAccount.GetMAccount(new DBKey() { Key = setting.AccountID, Type = DBType.ShenmaAccount });
                if (account != null && dicAccountTime.ContainsKey(account.AccountID))
                {
                    dicAccountTime[account.AccountID] = account.CreateTime;
                    this.label_navigation_updatetime.Content = account.CreateTime.ToString("yyyy-MM-dd HH:mm:ss");
                }
            }
        }

        /// <summary>
        /// 查询调价关键词
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private List<MBidKeywordView> GetSelectKeywordView(List<string> ids)
        {
            // Builds one view row per requested id, in the order of ids, by joining keyword data
            // (VKeyWord) with bidding rule data (MBiddingAll); an id found in neither source still
            // yields a row with default values.
            List<MBidKeywordView> lsm = new List<MBidKeywordView>();
            //先去关键词
            var lgm = BBidding.GetMBiddingAllByKeywordIds(new DBKey() { Type = DBType.JitongAccount }, ids);                //DBKey此出不用赋值
            List<VKeyWord> lvk = new List<VKeyWord>();
            // A bidding node with a key is queried in one call. Otherwise the bidding rows are
            // grouped by account, for example rows (account 7, keyword 1), (7, 2) and (9, 3) give
            // {7: [1, 2], 9: [3]}, and each account's keyword table is queried on its own with a
            // ShenmaAccount key.
            if (aDBKey.Type == DBType.Bidding && aDBKey.Key != null)
            {
                lvk = BKeyWord.GetBiddingList(aDBKey, ids);
            }
            else
            {
                var dics = new Dictionary<long, List<long>>();
                foreach (var item in lgm)
                {
                    if (dics.ContainsKey(item.AccountId))
                    {
                        dics[item.AccountId].Add(item.KeywordId);
                    }
                    else
                    {
                        dics[item.AccountId] = new List<long>() { item.KeywordId };
                    }
                }
                foreach (var item in dics.Keys)
                {
                    List<VKeyWord> key = BKeyWord.GetBiddingList(new DBKey() { Type = DBType.ShenmaAccount, Key = item.ToString() }, ids);
                    if (key != null && key.Count > 0)
                    {
                        lvk.AddRange(key);
                    }
                }
            }
            

            // Only the single-call branch can leave lvk null; an empty list is returned then, and
            // the single-id overload turns that into null.
            if (lvk == null)
            {
                return lsm;
            }
            foreach (var item in ids)
            {
                // Convert.ToInt64 throws FormatException when an id is not numeric, ending the
                // whole call.
                long ikeyid = Convert.ToInt64(item);
                VKeyWord vk = lvk.Find(c => c.KeyWordID == ikeyid);
                MBidKeywordView temp = new MBidKeywordView();
                temp.BiddingPause = (EBiddingPause)(-1);
                if (vk != null)
                {
                    // The account name is filled only when the account is in dicAccountName;
                    // otherwise it stays unset.
                    if (dicAccountName.ContainsKey(vk.AccountID))
                    {
                        temp.AccountName = dicAccountName[vk.AccountID];
                    }
                    temp.AccountId = vk.AccountID.ToString();
                    temp.Keyworduuid = vk.KeyWorduuid;
                    temp.KeyWordID = vk.KeyWordID;
                    temp.KeyWord = vk.KeyWord;
                    temp.PlanId = vk.PlanID;
                    temp.GroupID = vk.GroupID;
                    temp.PlanName = vk.VPlanName;
                    temp.GroupName = vk.VGroupName;
                    temp.Price = vk.Price;
                    temp.PriceRatio = Convert.ToDouble(vk.VPriceRatio);
                    temp.MobilePrice = vk.Price;
                    temp.MatchType = vk.MatchType;
                    temp.OnlineStatus = vk.OnlineStatus;
                    temp.Quality = vk.Quality;
                    temp.MobileQuality = vk.Quality;
                    temp.GroupPrice = vk.GroupPrice;
                    if (!string.IsNullOrEmpty(temp.BiddingShowSetting))
                    {
                        string[] str = temp.BiddingShowSetting.Split('-');
                        if (str[0] == "搜索")
                        {
                            temp.IsLookRankEnabled = true;
                            temp.IsLookMobileRankEnabled = false;
                        }
                        else if (str[0] == "移动")
                        {
                            temp.IsLookRankEnabled = false;
                            temp.IsLookMobileRankEnabled = true;
                        }
                    }
                }

                // The bidding row is looked up independently of the keyword row, so a keyword can
                // have one, both or neither.
                MBiddingAll mbiding = lgm.Find(c => c.KeywordId == ikeyid);

                #region 出价相关
                if (mbiding != null)
                {
                    temp.Type = mbiding.Type;
                    temp.MinBid = mbiding.MinBid;
                    temp.MaxBid = mbiding.MaxBid;
                    temp.AdRankBegin = mbiding.AdRankBegin;
                    temp.AdRankEnd = mbiding.AdRankEnd;
                    temp.BrRegion = mbiding.BRRegion;
                    temp.SnapShotRegion = mbiding.BRRegion;

                    // With no keyword-table row, id, text, plan and group names are taken from the
                    // bidding row so the grid still shows the keyword.
                    if (vk == null)
                    {
                        temp.KeyWordID = mbiding.KeywordId;
                        temp.KeyWord = mbiding.Keyword;
                        temp.PlanName = mbiding.Campaign;
                        temp.GroupName = mbiding.AdGroupName;
                    }

                    temp.Biddinguuid = mbiding.Biddinguuid;
                    temp.BiddingPause = mbiding.BiddingPause;
                    temp.BiddingStatus = mbiding.BiddingStatus;
                    temp.FolderName = mbiding.FolderName;
                    // For the two PC ways the current price, position and rank come from the
                    // bidding row; MobilePrice replaces the keyword price only when nonzero.
                    if (mbiding.Ways.Equals(EBiddingWays.逐词出价) || mbiding.Ways.Equals(EBiddingWays.分时出价))
                    {
                        temp.Price = mbiding.CurrentPrice;
                        if (mbiding.MobilePrice != 0)
                        {
                            temp.MobilePrice = mbiding.MobilePrice;
                        }
                        temp.PostionType = mbiding.CurrentPostion;
                        temp.CurrentRank = mbiding.CurrentRank;

                        // The rank is cached only the first time a keyword is seen, so later calls
                        // keep the first cached value.
                        if (!this.dicRanks.ContainsKey(temp.KeyWordID.ToString()))
                        {
                            this.dicRanks[temp.KeyWordID.ToString()] = new MBidKeywordRank()
                            {
                                PostionType = temp.PostionType,
                                Rank = temp.CurrentRank
                            };
                        }
                    }
                    else if (mbiding.Ways.Equals(EBiddingWays.逐词移动出价) || mbiding.Ways.Equals(EBiddingWays.分时移动出价))
                    {
                        temp.Price = mbiding.CurrentPrice;
                        if (mbiding.MobilePrice != 0)
                        {
                            temp.MobilePrice = mbiding.MobilePrice;
                        }
                        temp.MobilePostionType = mbiding.CurrentPostion;
                        temp.CurrentMobileRank = mbiding.CurrentRank;

                        // Mobile ways use a separate cache, so one keyword's PC and mobile ranks
                        // do not overwrite each other.
                        if (!this.dicMobileRanks.ContainsKey(temp.KeyWordID.ToString()))
                        {
                            this.dicMobileRanks[temp.KeyWordID.ToString()] = new MBidKeywordRank()
                            {
                                PostionType = temp.MobilePostionType,
                                Rank = temp.CurrentMobileRank,
                            };
                        }
                    }

                    temp.InitMobilePrice = mbiding.InitMobilePrice;
                    temp.InitPrice = mbiding.InitPrice;
                    temp.Ways = mbiding.Ways;
                    temp.Status = mbiding.CompleteStatus;
                }
                #endregion

                if (this.dicRanks.ContainsKey(temp.KeyWordID.ToString()))
                {
                    if (temp.Ways == EBiddingWays.逐词出价 || temp.Ways == EBiddingWays.分时出价)
                    {
                        temp.PostionType = this.dicRanks[temp.KeyWordID.ToString()].PostionType;
                        temp.CurrentRank = this.dicRanks[temp.KeyWordID.ToString()].Rank;
                    }
                }

                // Same override for mobile ways from dicMobileRanks; rows with no bidding row keep
                // the default Ways and are not touched.
                if (this.dicMobileRanks.ContainsKey(temp.KeyWordID.ToString()))
                {
                    if (temp.Ways == EBiddingWays.分时移动出价 || temp.Ways == EBiddingWays.逐词移动出价)
                    {
                        temp.MobilePostionType = this.dicMobileRanks[temp.KeyWordID.ToString()].PostionType;
                        temp.CurrentMobileRank = this.dicMobileRanks[temp.KeyWordID.ToString()].Rank;
                    }
                }

                lsm.Add(temp);
            }
            return lsm;
        }

        /// <summary>
        /// 查询调价关键词
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private MBidKeywordView GetSelectKeywordView(string id)
        {
            // Wraps the list version; returns null when it yields no row, which happens when lvk
            // is null.
            List<string> ids = new List<string>() { id };
            List<MBidKeywordView> lm = this.GetSelectKeywordView(ids);
            if (lm != null && lm.Count > 0)
            {
                return lm[0];
            }
            return null;
        }

        /// <summary>
        /// 创建自定义事件参数
        /// </summary>
        /// <param name="keys"></param>
        /// <param name="bids"></param>
        /// <returns></returns>
        private List<EditorItemInf> getEditorItemInfs(List<VKeyWord> keys, long accountid, List<MBiddingAll> bids)
        {
            // Produces one EditorItemInf per keyword in keys, in the same order; every item gets
            // the same accountid.
            List<EditorItemInf> temp = new List<EditorItemInf>();

            EditorItemInf item = null;

            foreach (var key in keys)
            {
                item = new EditorItemInf();

                //查找当前关键词对应的调价信息
                MBiddingAll bid = bids.Find(c => c.KeywordId == key.KeyWordID);
                // Keywords without a bidding row keep the default bidding and folder uuids on
                // their item.
                if (bid != null)
                {
                    item.Bidinguuid = bid.Biddinguuid;
                    
                    item.Folderuuid = bid.Folderuuid;
                  
                }
                item.AccountId = accountid;
                item.Keyworduuid = key.KeyWorduuid;
                item.KeywordId = key.KeyWordID;
                // The server uuid always starts empty here.
                item.Serveruuid = string.Empty;
                item.PlanID = key.PlanID;
                item.Keyword = key.KeyWord;
                item.GroupId = key.GroupID;

                temp.Add(item);
            }

            return temp;
        }

        /// <summary>
        /// 重新加载菜单树结构
        /// </summary>
        private void reloadfolder()
        {
            // Rebuilds the folder tree on the thread pool, passing folderTree as the callback
            // state.
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.TreeLoading), folderTree);
        }

        /// <summary>
        /// 验证listview选择的项,不能为空
        /// </summary>
        /// <param name="ListEditor"></param>
        /// <returns></returns>
        private bool ValidSelectedItem<T>(List<T> ListEditor)
        {
            // A null or empty list shows the prompt and returns false; callers must stop on false.
            if (ListEditor == null || ListEditor.Count <= 0)
            {
                MessageDialog.Show("请先选择要操作的记录！", "提示");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 开启计算机调价
        /// </summary>
        private void But_Setting_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(TrackingModuleCode.BaseBiddingEditor, 4, "开启PC调价", Jwsem.Tracking.EDepth._1000, "");
            int num;
            // If the label text does not parse, TryParse leaves num at 0, so the quota check
            // treats the full setttingNumber as free.
            int.TryParse(Lb_BidKeywordNum.Content.ToString(), out num);
            //首先获取当前关键词显示的列表的值
            List<string> keyids = MyListView.SelectedIndexs;
            if (keyids == null || keyids.Count <= 0)
            {
                MessageDialog.Show("请选择需要设置的调价关键词！", "提示");
                return;
            }
            
            // Counts the selected keywords that already have bidding rows; these do not use up new
            // quota.
            int isHasBid = Bll.Bidding.BBidding.GetKeywordBiddingCount(aDBKeyBid, keyids);
            // Only keywords without a rule count toward the quota. Example: setttingNumber 100,
            // label 95, 8 selected of which 2 have rules gives 6 > 5, so the start is refused.
            if (keyids.Count - isHasBid > setttingNumber - num)
            {
                // For the PC button only Ralnobex opens the overflow dialog and three versions get
                // a message; any other version returns silently.
                switch (ProSystemConfig.ProType)
                {
                    case ProTypeEnum.Ralnobex:
                        BiddingOverflow bidoverflow = new BiddingOverflow(setttingNumber, "调价")
                        {
                            Owner = Application.Current.MainWindow
                        };
                        bidoverflow.ShowDialog();
                        break;
                    case ProTypeEnum.RalnobexLogo:
                    case ProTypeEnum.VELNEDOR:
                    case ProTypeEnum.Velririx:
                        MessageDialog.Show("此版本最大支持" + setttingNumber + "个关键词调价,请重新选择！", "提示");
                        break;
                    default:
                        break;
                }
                return;
            }
            // Loads the existing bidding rows of the selected keywords, used both to split the
            // selection and to restart rules.
            List<MBidding> lmb = Bll.Bidding.BBidding.GetListSimple(aDBKeyBid, keyids.ToArray());
  
            //检查当前的关键词是否已经设置了移动规则
            #region 检查当前的关键词是否已经设置了移动规则
            int iReady = 0;               //用户计算初始化时重置已有规则的数量
            foreach (var mid in lmb)
            {
                // Removing each id that has a row leaves keyids holding only keywords without any
                // rule; iReady counts rows already on a mobile way.
                keyids.Remove(mid.KeywordId.ToString());
                //已经分时规则或已经逐词规则
                if (mid.Ways == EBiddingWays.分时移动出价 || mid.Ways == EBiddingWays.逐词移动出价)
                {
                    iReady++;
                }
            }

            //第一：原有的值都为有,并且都已经设置了，数量相等，
            if (keyids.Count == 0 && iReady == lmb.Count)
            {
                MessageDialog.Show("所选关键词已设置移动调价规则，请使用开启移动调价启动调价。", "提示");
                return;
            }
            #endregion

            bool isCompleted = false;

            #region 有原始规则的情况下,开启调价
            if (lmb.Count > 0)
            {
                //启动调价状态
                Pro.Bll.Bidding.BBidding.BiddingStart(aDBKeyBid, lmb, EBiddingWays.逐词出价, EBiddingWays.分时出价);
                isCompleted = true;
            }
            #endregion

            #region 无原始规则的情况下，需要先新加一条规则
            if (keyids.Count > 0)
            {
                #region 编辑逐词
                // The dialog receives only ids with no rule, the existing rows, and true, the
                // value this file passes when starting; the edit handlers pass false.
                BiddingRule window = new BiddingRule(aDBKey, keyids,lmb, true);
                window.Owner = Application.Current.MainWindow;
                window.ShowDialog();
                if (window.Result.IsComplete)
                {
                    this.MyListView.Rebinding();
                    ThreadPool.QueueUserWorkItem(new WaitCallback(this.Loading));
                    isCompleted = true;
                }

                // A new folder from the dialog means the left tree must be rebuilt, whether or not
                // the rule itself was completed.
                if (window.Result.IsFolderNew)
                {//添加了新的调价规则需要重新现在菜单栏
                    this.reloadfolder();
                }
                #endregion
            }
            #endregion

            // Runs when either the restart or the dialog succeeded, refreshing the grid and the
            // pending-task count; after a completed dialog the grid is rebound twice.
            if (isCompleted)
            {//用户操作完成,保证菜单的显示状态
                this.MyListView.Rebinding();
                this.loadDataViewTask();
            }
        }

        /// <summary>
        /// 开启移动调价
        /// </summary>
        private void But_SettingMobile_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(TrackingModuleCode.BaseBiddingEditor, 3, "开启移动调价", Jwsem.Tracking.EDepth._1000, "");
            int num;
            int.TryParse(Lb_BidKeywordNum.Content.ToString(), out num);
            //首先获取当前关键词显示的列表的值
            List<string> keyids = MyListView.SelectedIndexs;
            if (keyids == null || keyids.Count <= 0)
            {
                MessageDialog.Show("请选择需要设置的调价关键词！", "提示");
                return;
            }
            
            // Same quota arithmetic as the PC button.
            int isHasBid = Bll.Bidding.BBidding.GetKeywordBiddingCount(aDBKeyBid, keyids);
            if (keyids.Count - isHasBid > setttingNumber - num)
            {//设置的关键词数超过了版本限制
                // Here every version except Ralnobex gets the message, unlike the PC button, whose
                // default case is silent.
                switch (ProSystemConfig.ProType)
                {
                    case ProTypeEnum.Ralnobex:
                        BiddingOverflow bidoverflow = new BiddingOverflow(setttingNumber, "调价")
                        {
                            Owner = Application.Current.MainWindow
                        };
                        bidoverflow.ShowDialog();
                        break;
                    default:
                        MessageDialog.Show("此版本最大支持" + setttingNumber + "个关键词调价,请重新选择！", "提示");
                        break;
                }
                return;
            }
            List<MBidding> lmb = Bll.Bidding.BBidding.GetListSimple(aDBKeyBid, keyids.ToArray());
            
            //检查当前的关键词是否已经设置了移动规则
            #region 检查当前的关键词是否已经设置了移动规则
            int iReady = 0;               //用户计算初始化时重置已有规则的数量
            foreach (var mid in lmb)
            {
                // Mirrors the PC button with the ways swapped: iReady counts rows already on a PC
                // way.
                keyids.Remove(mid.KeywordId.ToString());
                //已经分时规则或已经逐词规则
                if (mid.Ways == EBiddingWays.分时出价 || mid.Ways == EBiddingWays.逐词出价)
                {
                    iReady++;
                }
            }

            //第一：原有的值都为有,并且都已经设置了，数量相等，
            if (keyids.Count == 0 && iReady == lmb.Count)
            {
                MessageDialog.Show("所选关键词已设置计算机调价规则，请使用开启搜索调价启动调价。", "提示");
                return;
            }
            #endregion

            bool isCompleted = false;

            #region 有原始规则的情况下,开启调价
            if (lmb.Count > 0)
            {
                //启动调价状态
                Pro.Bll.Bidding.BBidding.BiddingStart(aDBKeyBid, lmb, EBiddingWays.逐词移动出价, EBiddingWays.分时移动出价);
                isCompleted = true;
            }
            #endregion

            #region 无原始规则的情况下，需要先新加一条规则
            if (keyids.Count > 0)
            {
                #region 编辑逐词
                // The mobile dialog gets the ids still lacking a rule; true as in the PC start
                // handler.
                BiddingRuleMobile window = new BiddingRuleMobile(aDBKey, keyids, lmb, true);
                window.Owner = Application.Current.MainWindow;
                window.ShowDialog();
                if (window.Result.IsComplete)
                {
                    this.MyListView.Rebinding();
                    ThreadPool.QueueUserWorkItem(new WaitCallback(this.Loading));
                    isCompleted = true;
                }

                if (window.Result.IsFolderNew)
                {//添加了新的调价规则需要重新现在菜单栏
                    this.reloadfolder();
                }
                #endregion
            }
            #endregion

            // Same final refresh as the PC button.
            if (isCompleted)
            {//用户操作完成,保证菜单的显示状态
                this.MyListView.Rebinding();
                this.loadDataViewTask();
            }
        }

        /// <summary>
        /// 编辑
        /// </summary>
        private void But_Edit_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(TrackingModuleCode.BaseBiddingEditor, 5, "编辑PC调价规则", Jwsem.Tracking.EDepth._1000, "");

            List<string> values = MyListView.SelectedIndexs;
            // Unlike the start buttons, there is no null check on the selection here.
            if (values.Count <= 0)
            {
                MessageDialog.Show("请先选择需要编辑规则的调价关键词！", "提示");
                return;
            }

            List<string> keyids = values;

            List<MBidding> lmis = Pro.Bll.Bidding.BBidding.GetListSimple(aDBKeyBid, keyids.ToArray());
            
            List<MBidding> temp = new List<MBidding>();
            // Keeps only rows on a PC way; rows on mobile ways are left out of the edit.
            foreach (var item in lmis)
            {
                if (item.Ways == EBiddingWays.逐词出价 || item.Ways == EBiddingWays.分时出价)
                {
                    temp.Add(item);
                }
            }

            //没有关键词数据
            if (temp.Count <= 0)
            {
                // Rows exist but none is PC: the user is pointed to the mobile edit; no rows at
                // all means no rule was ever set.
                if (lmis.Count > 0)
                {
                    MessageDialog.Show("所选关键词已设置移动调价规则，请使用修改移动调价规则进行修改。", "提示");
                    return;
                }
                MessageDialog.Show("所选关键词未设置调价规则，请使用开启调价功能进行设置。", "提示");
                return;
            }
            if (temp.Count > 0)
            {   //有需要编辑的逐词规则
                // All selected ids go to the dialog, including those without a PC rule, together
                // with only the PC rows and false.
                BiddingRule window = new BiddingRule(aDBKey, keyids, temp, false);
                window.Owner = Application.Current.MainWindow;
                window.ShowDialog();
                if (window.Result.IsComplete)
                {
                    MyListView.Rebinding();
                    ThreadPool.QueueUserWorkItem(Loading);
                }
                // The folder tree is rebuilt on a new folder even when the edit was not completed;
                // the task count is not refreshed here.
                if (window.Result.IsFolderNew)
                {//添加了新的调价规则需要重新现在菜单栏
                    reloadfolder();
                }
            }
        }

        /// <summary>
        /// 编辑移动
        /// </summary>
        private void But_EditMobile_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(TrackingModuleCode.BaseBiddingEditor, 6, "编辑移动调价规则", Jwsem.Tracking.EDepth._1000, "");
            List<string> values = MyListView.SelectedIndexs;
            if (values.Count <= 0)
            {
                MessageDialog.Show("请先选择需要编辑规则的调价关键词！", "提示");
                return;
            }
            List<string> keyids = values;

            List<MBidding> lmis = Pro.Bll.Bidding.BBidding.GetListSimple(aDBKeyBid, keyids.ToArray());

            List<MBidding> temp = new List<MBidding>();
            foreach (var item in lmis)
            {
                // Mirror of the PC edit: only rows on a mobile way are kept.
                if (item.Ways == EBiddingWays.逐词移动出价 || item.Ways == EBiddingWays.分时移动出价)
                {
                    temp.Add(item);
                }
            }
            //没有关键词数据
            if (temp.Count <= 0)
            {
                // Rows exist but none is mobile: the user is pointed to the PC edit.
                if (lmis.Count > 0)
                {
                    MessageDialog.Show("所选关键词已设置搜索调价规则，请使用修改搜索调价规则进行修改。", "提示");
                    return;
                }
                MessageDialog.Show("所选关键词未设置调价规则，请使用开启调价功能进行设置。", "提示");
                return;
            }
            if (temp.Count > 0)
            {   //有需要编辑的逐词规则
                // Edits the mobile rows with the mobile dialog; as in the PC edit, all selected
                // ids are passed.
                BiddingRuleMobile window = new BiddingRuleMobile(aDBKey, keyids, temp, false);
                window.Owner = Application.Current.MainWindow;
                window.ShowDialog();
                if (window.Result.IsComplete)
                {
                    MyListView.Rebinding();
                    ThreadPool.QueueUserWorkItem(Loading);
                }
                if (window.Result.IsFolderNew)
                {//添加了新的调价规则需要重新现在菜单栏
                    reloadfolder();
                }
            }
        }
    }
}
