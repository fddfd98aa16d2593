/*
 * Tracks the progress of keyword bidding tasks and turns it into running statistics for display.
 * BidDisplayTasks holds one tracker for one-off bidding and one for looping bidding, and seeds
 * them once from lists of task uuids. Each tracker moves a task uuid from its bidding dictionary
 * into a finished, paused or failed dictionary as results arrive through SetFinishTask. Under a
 * per-instance lock it updates a shared BidStaticDisplay counter set, and it raises change and
 * completion events. BidStaticDisplay derives the percentage and elapsed-time text from those
 * counters and copies them into the two view models.
 */
using Pro.Log;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System;
using Pro.Common.Extensions;
using Pro.Common;

namespace Pro.ProBiddingAd.Baidu.BiddingManager
{
    /// <summary>
    /// 竞价任务管理
    /// </summary>
    public static class BidDisplayTasks
    {
        /// <summary>
        /// Single-run tracker, built with true so that any reported state removes a task from its
        /// bidding set.
        /// </summary>
        private static BidSingleTasks mSingleTasks = new BidSingleTasks(true);
        /// <summary>
        /// Public flag set by IniBidTasks; while it is true, further IniBidTasks calls do nothing.
        /// </summary>
        public static bool IsStartBidTask=false;
        /// <summary>
        /// 一次竞价任务管理
        /// </summary>
        public static BidSingleTasks SingleTasks
        {
            get { return mSingleTasks; }
        }

        private static BidSingleTasks mLoopTasks = new BidSingleTasks(false);
        /// <summary>
        /// 循环竞价任务管理
        /// </summary>
        public static BidSingleTasks LoopTasks
        {
            get { return mLoopTasks; }
        }
        /// <summary>
        /// 启动竞价统计管理
        /// </summary>
        /// <param name="SingleList">一次性竞价列表</param>
        /// <param name="LoopList">循环竞价列表</param>
        public static void IniBidTasks(List<string> SingleList,List<string> LoopList)
        {
            // Seeding happens once: a second call, even with new lists, returns before touching
            // either tracker.
            if(IsStartBidTask)
            {
                return;
            }
            // A null or empty list leaves that tracker untouched, so its earlier counters stay as
            // they were. StartBid runs before SetTasks so the counters are reset before the new
            // tasks add to AllTaskCount.
            if(SingleList!=null && SingleList.Count>0)
            {
                mSingleTasks.StartBid();
                mSingleTasks.SetTasks(SingleList);                
            }
            if (LoopList != null && LoopList.Count > 0)
            {
                mLoopTasks.StartBid();
                mLoopTasks.SetTasks(LoopList);
            }
            // Set even when both lists were empty, so a call with two empty lists still blocks any
            // later seeding.
            IsStartBidTask = true;
        }
    }
    /// <summary>
    /// 竞价任务状态
    /// </summary>
    public class BidSingleTasks
    {
        #region 变量
        /// <summary>
        /// 竞价计划竞价单元任务处理完成事件
        /// </summary>
        public RoutedEventHandler TaskCompleteHandler;
        /// <summary>
        /// 竞价任务变化处理事件
        /// </summary>
        public RoutedEventHandler TaskChangeHandler;
        /// <summary>
        /// 竞价中任务
        /// </summary>
        private Dictionary<string, BidStaticItem> DicBidingTasks = new Dictionary<string, BidStaticItem>();
        /// <summary>
        /// 竞价完成的任务
        /// </summary>
        private Dictionary<string, BidStaticItem> DicFinishTasks = new Dictionary<string, BidStaticItem>();
        /// <summary>
        /// 竞价暂停的任务
        /// </summary>
        private Dictionary<string, BidStaticItem> DicPauseTasks = new Dictionary<string, BidStaticItem>();
        /// <summary>
        /// 竞价失败的任务
        /// </summary>
        private Dictionary<string, BidStaticItem> DicFailTasks = new Dictionary<string, BidStaticItem>();
        /// <summary>
        /// 竞价过的词
        /// </summary>
        private Dictionary<long, string> DicLoopKeywords = new Dictionary<long, string>();
        /// <summary>
        /// 标记针对Tasks同步问题加锁Lock对象
        /// 注意:
        /// 1:千万不要使用常量注释(因为全局都使用的话在同一个实例化AppDomain容器中相同的字符都可以,宣传平台程序中使用很危险会导致死锁)
        /// 2:用在.NET消息内部则无需担心
        /// </summary>
        private object Lock_DicTasks = "BiddingManager_Lock_BidSingleTasks_" + MyTools.NewGuid();
        /// <summary>
        /// true:一次竞价，false:循环竞价
        /// </summary>
        private bool isSingleTasks = true;
        /// <summary>
        /// 竞价任务静态统计
        /// </summary>
        private BidStaticDisplay mBidStaticDisplay = new BidStaticDisplay();
        /// <summary>
        /// 竞价任务Dictionary类构造
        /// </summary>
        /// <param name="isSingle">
        /// true:一次竞价
        /// false:循环竞价</param>
        public BidSingleTasks(bool isSingle)
        {
            // Fixes the mode for the life of the instance; SetFinishTask reads it to decide
            // whether a reported task leaves the bidding set and whether a finished task may still
            // be paused.
            isSingleTasks = isSingle;
        }
        #endregion
        #region 功能函数
        /// <summary>
        /// 开始竞价统计
        /// </summary>
        public void StartBid()
        {
            ForceClear();
        }
        /// <summary>
        /// 开始统计消息时，强制初始化
        /// </summary>
        public void ForceClear()
        {
            lock (Lock_DicTasks)
            {
                // A run still in progress is not reset: with tasks left in the bidding set the
                // call returns early, and later SetTask calls add to the existing counts.
                if (DicBidingTasks.Count > 0)
                {
                    return;
                }
                DicBidingTasks.Clear();
                DicFinishTasks.Clear();
                DicPauseTasks.Clear();
                DicLoopKeywords.Clear();
                // Zeroes the shared counters and restarts StartDate, so the elapsed-time text
                // counts from this reset.
                mBidStaticDisplay.IniValue();
            }
        }
        /// <summary>
        /// 设置完成竞价单元
        /// </summary>
        /// <param name="Taskuuid">任务uuid</param>
        /// <param name="taskState">任务状态</param>
        /// <param name="Item">竞价任务单项</param>
        public void SetFinishTask(string Taskuuid, AdTaskState taskState, BidStaticItem Item)
        {
            lock (Lock_DicTasks)
            {
                // Keyword ids are collected as a set, and the stored value is unused, so
                // BidKeywordCount counts distinct keywords across repeated loops. An id of 0 or
                // below, as in items built by PauseTask, is not counted.
                if (Item != null && Item.keywordid > 0)
                {
                    DicLoopKeywords[Item.keywordid] = string.Empty;
                }
                //20140723：暂停过的，竞价了两次及以上
                if ((DicBidingTasks.ContainsKey(Taskuuid) && isSingleTasks) || taskState == AdTaskState.Pause)
                {
                    // Single-run tasks leave the bidding set on any reported state. Looping tasks
                    // leave it only when paused, so a finished or failed loop task stays bidding
                    // and can report again.
                    DicBidingTasks.Remove(Taskuuid);
                }
                // Only Fail, Pause and Finish are handled here; any other state changes nothing
                // but the bidding set and the events below.
                switch (taskState)
                {
                    case AdTaskState.Fail:
                        //20140721：清除暂停任务 AND 暂停任务设为失败任务，则是失败的任务
                        if (!DicPauseTasks.ContainsKey(Taskuuid))
                        {
                            // A paused task keeps its paused state: a later failure report for it
                            // is ignored, so a worker ending after a pause does not change the
                            // counts. Item may be null here, because the Fail statistics do not
                            // read it.
                            DicFailTasks[Taskuuid] = Item;
                            SetDisplayStatic(taskState, Item);
                        }
                        break;
                    case AdTaskState.Pause:
                        if ((!DicFinishTasks.ContainsKey(Taskuuid) || !isSingleTasks) && !DicPauseTasks.ContainsKey(Taskuuid))
                        {
                            // A uuid is counted as paused only once. In single mode a task that
                            // already finished is not relabelled as paused, while a loop task can
                            // be paused after it has finished.
                            DicPauseTasks[Taskuuid] = Item;
                            SetDisplayStatic(taskState, Item);
                        }
                        break;
                    case AdTaskState.Finish:
                        //20140721：清除暂停任务 AND 暂停任务设为失败任务，则是失败的任务
                        if (!DicPauseTasks.ContainsKey(Taskuuid))
                        {
                            // Uses the same pause guard as failure. Item must be non-null here,
                            // because SetDisplayStatic reads its prices and rank. In loop mode the
                            // same uuid can finish repeatedly, and each report adds to the counts.
                            DicFinishTasks[Taskuuid] = Item;
                            SetDisplayStatic(taskState, Item);
                        }
                        break;
                }
            }
            // Events are raised after the lock is released, with the shared statistics object as
            // the sender.
            if (TaskChangeHandler != null)
                TaskChangeHandler(mBidStaticDisplay, new RoutedEventArgs()); //任务事件
            // Completion needs both the manager's thread dictionary and this tracker's bidding set
            // to be empty; a loop tracker's set empties only through pauses. EndDate is stamped
            // just before the event so that BidUsedTime stops at this moment.
            if (BiddingBaiduManager.DicMThreads.Count <= 0 && DicBidingTasks.Count <= 0 && TaskCompleteHandler != null)//true-一次竞价结束
            {
                mBidStaticDisplay.EndDate = DateTime.Now;
                TaskCompleteHandler(mBidStaticDisplay, new RoutedEventArgs()); //任务事件
            }
        }
        /// <summary>
        /// 设置竞价单元
        /// </summary>
        /// <param name="Taskuuid"></param>
        public void SetTask(string Taskuuid)
        {
            lock (Lock_DicTasks)
            {
                // Each uuid gets a blank item. A repeated uuid replaces its entry but still adds
                // one more to AllTaskCount.
                BidStaticItem temItem = new BidStaticItem();
                temItem.Taskuuid = Taskuuid;
                DicBidingTasks[Taskuuid] = temItem;
                SetDisplayStatic(AdTaskState.Start, temItem);
                // Unlike SetFinishTask, this raises the change event while the lock is still held.
                if (TaskChangeHandler != null)
                    TaskChangeHandler(mBidStaticDisplay, new RoutedEventArgs()); //任务事件
            }
        }
        public void SetTasks(List<string> Taskuuids)
        {
            if (Taskuuids == null)
                return;
            // Each uuid goes through SetTask on its own, so the change event fires once per uuid.
            foreach (var Taskuuid in Taskuuids)
            {
                SetTask(Taskuuid);
            }
        }
        /// <summary>
        /// 是否存在任务
        /// </summary>
        /// <param name="Taskuuid"></param>
        /// <returns></returns>
        public bool IsExistsTask(string Taskuuid)
        {
            // Looks in all four dictionaries, so a task counts as known in whatever state it has
            // reached.
            if (DicBidingTasks.ContainsKey(Taskuuid))
            {
                return true;
            }

            if (DicFinishTasks.ContainsKey(Taskuuid))
            {
                return true;
            }

            if (DicPauseTasks.ContainsKey(Taskuuid))
            {
                return true;
            }

            if (DicFailTasks.ContainsKey(Taskuuid))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 暂停竞价中的任务
        /// </summary>
        public void PauseTask(string Taskuuid)
        {
            // The bare item carries only the uuid, so the pause adds nothing to the price totals,
            // and its keyword id of 0 is not collected.
            BidStaticItem tempItem = new BidStaticItem();
            tempItem.Taskuuid = Taskuuid;
            SetFinishTask(Taskuuid, AdTaskState.Pause, tempItem);
        }
        public void PauseTasks(List<string> Taskuuids)
        {
            foreach (var Taskuuid in Taskuuids)
            {
                // Each pause goes through SetFinishTask separately and raises its own events.
                PauseTask(Taskuuid);
            }
        }
        /// <summary>
        /// 针对竞价完成修改并不可覆盖
        /// </summary>
        /// <param name="Taskuuid"></param>
        public void ChangeTask(string Taskuuid)
        {
            //20140725修改为竞价中停止后，修改竞价暂停
            if (DicBidingTasks.ContainsKey(Taskuuid))
            {
                // Only tasks still bidding are paused; finished, failed or already paused tasks
                // keep their recorded state.
                PauseTask(Taskuuid);
            }
        }
        /// <summary>
        /// 主要处理竞价静态统计
        /// </summary>
        /// <param name="TState"></param>
        /// <param name="mItem"></param>
        private void SetDisplayStatic(AdTaskState TState,BidStaticItem mItem)
        {
            // Called with the lock held by SetTask or SetFinishTask. The keyword count is
            // refreshed on every call, whatever the state.
            mBidStaticDisplay.BidKeywordCount = DicLoopKeywords.Count;
            switch (TState)
            {
                case AdTaskState.Start:
                    // Start only grows the total, while CurrentValue moves on Finish, Pause and
                    // Fail, so in loop mode CurrentValue can exceed AllTaskCount.
                    mBidStaticDisplay.AllTaskCount += 1;
                    break;
                case AdTaskState.Finish:
                    mBidStaticDisplay.CurrentValue += 1;
                    mBidStaticDisplay.FinishCount += 1;
                    mBidStaticDisplay.IniAllPrice += mItem.IniPrice;
                    mBidStaticDisplay.NewAllPrice += mItem.FinilPrice;
                    // Example: a price going from 1.20 to 1.50 gives +0.30, which adds 0.30 to
                    // UpAllPrice and one to PriceUpCount. A price of 1.50 that stays at 1.50
                    // counts as unchanged.
                    double price=mItem.FinilPrice-mItem.IniPrice ;
                    if (price > 0)
                    {
                        mBidStaticDisplay.UpAllPrice += price;
                        mBidStaticDisplay.PriceUpCount += 1;
                    }
                    else if (price < 0)
                    {
                        mBidStaticDisplay.DownAllPrice += Math.Abs(price);
                        mBidStaticDisplay.PriceDownCount += 1;
                    }
                    else
                    {
                        mBidStaticDisplay.PriceUnchangeCount += 1;
                    }
                    // Only the sign of RankState matters here; its size is ignored.
                    if (mItem.RankState > 0)
                    {
                        mBidStaticDisplay.RankUpCount += 1;
                    }
                    else if (mItem.RankState < 0)
                    {
                        mBidStaticDisplay.RankDownCount += 1;
                    }
                    else
                    {
                        mBidStaticDisplay.RankUnchangeCount += 1;
                    }
                    // Counted apart from the rank direction, so one item can count both as risen
                    // and as meeting its target.
                    if (mItem.EnqualTarget)
                    {
                        mBidStaticDisplay.RankEnqualCount += 1;
                    }
                    break;
                case AdTaskState.Pause:
                    mBidStaticDisplay.CurrentValue += 1;
                    mBidStaticDisplay.PauseBidCount += 1;
                    break;
                case AdTaskState.Fail:
                    mBidStaticDisplay.CurrentValue += 1;
                    mBidStaticDisplay.FailCount += 1;
                    break;
                default:
                    // Reached by any state other than Start, Finish, Pause or Fail; the counters
                    // are left unchanged.
                    MyLog.BiddingBaidu.Print.Error("未知的任务类型");
                    break;
            }
        }

        #endregion
    }

    /// <summary>
    /// 竞价任务统计单项
    /// </summary>
    public class BidStaticItem
    {
        /// <summary>
        /// 任务ID
        /// </summary> 
        public string Taskuuid { set; get; }
        /// <summary>
        /// KEYWORDID
        /// </summary>
        public long keywordid { set; get; }
        /// <summary>
        /// 排名情况
        /// </summary>
        public int RankState { get; set; }
        /// <summary>
        /// 价格情况
        /// </summary>
        public int PriceState { set; get; }
        /// <summary>
        /// 初始价格
        /// </summary>
        public double IniPrice { set; get; }
        /// <summary>
        /// 单价
        /// </summary>
        public double FinilPrice { set; get; }
        /// <summary>
        /// 满足目标
        /// </summary>
        public bool EnqualTarget { set; get; }
    }
    /// <summary>
    /// 竞价统计显示
    /// </summary>
    public class BidStaticDisplay
    {
        /// <summary>
        /// 单条竞价静态统计显示构造
        /// </summary>
        public BidStaticDisplay()
        {
            // StartDate is set here at construction and set again by IniValue.
            StartDate = DateTime.Now;
        }
        public DateTime StartDate
        {
            get;
            set;
        }
        public DateTime? EndDate
        {
            get;
            set;
        }
        /// <summary>
        /// 当前值
        /// </summary>
        public int CurrentValue
        {
            get;
            set;
        }
        /// <summary>
        /// 当前任务数量
        /// </summary>
        public int AllTaskCount
        {
            get;
            set;
        }
        /// <summary>
        /// 完成百分比
        /// </summary>
        public int PercentValue
        {
            get
            {
                // With no tasks the bar shows 10 instead of dividing by zero.
                if (AllTaskCount == 0)
                    return 10;
                // The ratio is rounded to two decimals and then scaled. 7 of 9 gives 0.78, so 78,
                // and 0 of 20 gives 0, which the floor raises to 10. In loop mode 3 of 2 gives
                // 150.
                int per=Convert.ToInt32(Math.Round(CurrentValue.ToDouble() / AllTaskCount.ToDouble(), 2) * 100);
                if (per < 10)
                    return 10;
                return per;
            }
        }
        /// <summary>
        /// 竞价方式
        /// 0：单次，1：定时
        /// </summary>
        public int BidWays
        {
            get;
            set;
        }
        /// <summary>
        /// 总初始价格
        /// </summary>
        public double IniAllPrice
        {
            get;
            set;
        }
        /// <summary>
        /// 改变后总价格
        /// </summary>
        public double NewAllPrice
        {
            get;
            set;
        }
        /// <summary>
        /// 价格提升总和
        /// </summary>
        public double UpAllPrice
        {
            get;
            set;
        }
        /// <summary>
        /// 价格降低总和
        /// </summary>
        public double DownAllPrice
        {
            get;
            set;
        }
        /// <summary>
        /// 价格变化价值
        /// </summary>
        public double ChangeAllPrice 
        { 
            get 
            { 
                // Net change of the two totals, not up plus down: +0.30 and −0.10 give 0.20.
                return Math.Abs(IniAllPrice - NewAllPrice);
            } 
        }
       
        /// <summary>
        /// 竞价成功次数
        /// </summary>
        public int FinishCount
        {
            get;
            set;
        }
        /// <summary>
        /// 竞价失败次数
        /// </summary>
        public int FailCount
        {
            get;
            set;
        }
        /// <summary>
        /// 排名上升
        /// </summary>
        public int RankUpCount
        {
            get;
            set;
        }
        /// <summary>
        /// 排名下降
        /// </summary>
        public int RankDownCount
        {
            get;
            set;
        }
        /// <summary>
        /// 排名持平
        /// </summary>
        public int RankUnchangeCount
        {
            get;
            set;
        }
        /// <summary>
        /// 排名符合
        /// </summary>
        public int RankEnqualCount
        {
            get;
            set;
        }
        /// <summary>
        /// 价格上涨
        /// </summary>
        public int PriceUpCount
        {
            get;
            set;
        }
        /// <summary>
        /// 价格下降
        /// </summary>
        public int PriceDownCount
        {
            get;
            set;
        }
        /// <summary>
        /// 价格不变
        /// </summary>
        public int PriceUnchangeCount
        {
            get;
            set;
        }
        /// <summary>
        /// 暂停竞价的关键词
        /// </summary>
        public int PauseBidCount
        {
            get;
            set;
        }
        /// <summary>
        /// 竞价关键词数量(针对循环竞价)
        /// </summary>
        public int BidKeywordCount
        {
            get;
            set;
        }
        /// <summary>
        /// 使用时间
        /// </summary>
        public string BidUsedTime
        {
            get
            {
                DateTime lastTime = DateTime.Now;
                string strDate= string.Empty;

                try
                {
                    // Without EndDate the time runs up to now, so the text keeps growing while
                    // bidding goes on.
                    if (EndDate != null)
                    {
                        lastTime = EndDate.Value;
                    }
                    // Dividing Ticks by 10000 gives milliseconds, and dividing again by 1000 gives
                    // whole seconds, truncated.
                    long timeSecond = Math.Abs((lastTime - StartDate).Ticks / 10000) / 1000;
                    // Shows nothing before the first result, even though time has already passed.
                    if (CurrentValue == 0)//无竞价时间，由于程序出错
                    {
                        return strDate;
                    }
                    // Convert.ToInt32 throws for spans beyond the int range; the catch then logs
                    // and returns empty text.
                    TimeSpan tsSpan = new TimeSpan(0, 0, Convert.ToInt32(timeSecond));
                    // 3725 seconds gives 1小时2分; 125 seconds gives 2分5秒; 42 seconds gives 42秒.
                    if (tsSpan.Hours > 0)
                    {
                        strDate = (int)tsSpan.TotalHours + "小时" + tsSpan.Minutes + "分";
                    }
                    else if (tsSpan.Minutes > 0)
                    {
                        strDate = tsSpan.Minutes + "分" + tsSpan.Seconds + "秒";
                    }
                    else if(tsSpan.Seconds>0)
                    {
                        strDate = tsSpan.Seconds + "秒";
                    }
                    else
                    {
                        strDate =Math.Round(tsSpan.Milliseconds/100.0,2)+ "秒";
                    }
                    
                }
                catch (Exception ex)
                {
                    MyLog.BiddingBaidu.Print.Error("平均时间Error:", ex);
                    return string.Empty;
                }
                return strDate;
            }
        }
        /// <summary>
        /// 关键词平均耗时
        /// </summary>
        public string AvgKeywordUsedTime
        {
            get
            {
                DateTime lastTime = DateTime.Now;
                string strDate = string.Empty;

                try
                {
                    if (EndDate != null)
                    {
                        lastTime = (DateTime)EndDate;
                    }
                    long timeSecond = Math.Abs((lastTime - StartDate).Ticks / 10000) / 1000;
                    if (CurrentValue == 0)//无竞价时间，由于程序出错
                    {
                        return strDate;
                    }
                    // Integer division, so fractions are dropped: 600 seconds over 40 results
                    // gives 15, shown as 15秒.
                    long timeAvgSecond = (timeSecond / CurrentValue);
                    TimeSpan tsSpan = new TimeSpan(0, 0, Convert.ToInt32(timeAvgSecond));
                    // Averages above five minutes show as 较慢: 400 seconds is 6 minutes 40 seconds,
                    // and 6 exceeds 5. An average of 5 minutes 30 seconds still shows as 5分30秒.
                    if (tsSpan.Hours > 0 || tsSpan.Minutes>5)
                    {
                        strDate = "较慢";
                    }
                    else if (tsSpan.Minutes > 0)
                    {
                        strDate = tsSpan.Minutes + "分" + tsSpan.Seconds + "秒";
                    }
                    else
                    {
                        strDate = tsSpan.Seconds + "秒";
                    }
                }
                catch (Exception ex)
                {
                    MyLog.BiddingBaidu.Print.Error("平均时间Error:", ex);
                    return string.Empty;
                }
                return strDate;
            }
        }

        /// <summary>
        /// 填充竞价单次统计
        /// 【竞价单次统计】
        /// </summary>
        public void SetBidSingleViewModel(Pro.ProBiddingAd.Baidu.Model.BidProgressViewModel model)
        {
            if (model == null) { model = new Model.BidProgressViewModel(); }
            model.AvgBiddingTime = this.AvgKeywordUsedTime;
            model.BiddingTime = this.BidUsedTime;
            if (EndDate != null)
            {
                model.EndTime = ((DateTime)EndDate).ToString("HH:mm:ss");
            }
            else
            {
                // This placeholder is shown while no end time has been stamped, which means the
                // run is still going.
                model.EndTime = " - - ";
            }
            if (model.FailKWordNum != this.FailCount.ToString())
            {
                model.FailKWordNum = this.FailCount.ToString();
            }
            model.NewTotalPrice = this.NewAllPrice.ToString("0.00");
            model.OkKWordNum = this.FinishCount.ToString();
            model.OriginalTotalPrice = this.IniAllPrice.ToString("0.00");
            model.PauseKWordNum = this.PauseBidCount.ToString();
            model.PriceDownKWordNum = this.PriceDownCount.ToString();
            model.PriceUpKWordNum = this.PriceUpCount.ToString();
            model.PriceStayKWordNum = this.PriceUnchangeCount.ToString();
            model.ProgressTotalValue = this.AllTaskCount;
            model.ProgressCompletedValue = this.CurrentValue;
            model.ProgressValue = this.PercentValue;
            // Once the percentage reaches 100, for example 150 for 3 of 2 in loop mode, the total
            // is set to the completed count so the bar's values agree.
            if (model.ProgressValue >= 100)
            {
                model.ProgressTotalValue = model.ProgressCompletedValue;
            }
            model.TotalPriceChange = this.ChangeAllPrice.ToString("0.00");
            model.TotalPriceDown = this.DownAllPrice.ToString("0.00");
            model.TotalPriceUp = this.UpAllPrice.ToString("0.00");
            model.RankDownKWordNum = this.RankDownCount.ToString();
            model.RankFitKWordNum = this.RankEnqualCount.ToString();
            model.RankUpKWordNum = this.RankUpCount.ToString();
            model.RankStayKWordNum = this.RankUnchangeCount.ToString();
            model.StartTime = this.StartDate.ToString("HH:mm:ss");
        }

        /// <summary>
        /// 填充统计-本次竞价统计model
        /// </summary>
        public void SetBidCicleViewModel(Pro.ProBiddingAd.Baidu.Model.BidCircleViewModel model)
        {
            if (model == null) { model = new Pro.ProBiddingAd.Baidu.Model.BidCircleViewModel(); }
            // The cycle view gets the date and the counts, but no prices, progress or end time.
            model.BiddingDate = this.StartDate.ToString("yyyy年MM月dd日");
            model.StartTime = this.StartDate.ToString("HH:mm:ss");
            model.CompeletdWokdNum = this.FinishCount.ToString();
            model.KeywordNum = this.BidKeywordCount.ToString();
            model.PauseWokdNum = this.PauseBidCount.ToString();
            model.PriceDownTimes = this.PriceDownCount.ToString();
            model.PriceStayTimes = this.PriceUnchangeCount.ToString();
            model.PriceUpTimes = this.PriceUpCount.ToString();
            model.RankDownTimes = this.RankDownCount.ToString();
            model.RankFitTimes = this.RankEnqualCount.ToString();
            model.RankStayTimes = this.RankUnchangeCount.ToString();
            model.RankUpTimes = this.RankUpCount.ToString();
        }

        internal void IniValue()
        {
            // Resets every settable value, BidWays included, and clears EndDate so the elapsed
            // time runs to now again.
            StartDate = DateTime.Now;
            EndDate = null;
            CurrentValue = 0;
            AllTaskCount = 0;
            BidWays = 0;
            IniAllPrice = 0;
            NewAllPrice = 0;
            UpAllPrice = 0;
            DownAllPrice = 0;
            FinishCount = 0;
            FailCount = 0;
            RankUpCount = 0;
            RankDownCount = 0;
            RankUnchangeCount = 0;
            RankEnqualCount = 0;
            PriceUpCount = 0;
            PriceDownCount = 0;
            PriceUnchangeCount = 0;
            PauseBidCount = 0;
            BidKeywordCount = 0;
        }
    }   
}
