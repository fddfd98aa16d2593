/*
 * Turns bidding-engine events into readable log lines and UI update events.
 * OperatorLog.BidPrintLog takes a BidAlgorithm sender and its current run task, builds a
 * timestamped message for each log type and puts it on a static blocking queue. A background
 * thread, started on the first call, drains that queue and passes each entry with text to the
 * BidPrintLog_Event subscriber. OperatorUI.UpdateUI picks a helper by UI update type; each helper
 * fills the incoming event from the sender's run task, rule and ad positions, then raises
 * UpdateUI_Event on the caller's thread. Both entry points catch any exception and write it to the
 * error log rather than rethrowing it.
 */
using System;
using System.Threading;
using Pro.BidSogou.BidManager;
using Pro.BidSogou.Model.BidTask;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Model;
using Pro.Bidding.SQLite;
using Pro.Common;
using System.Collections.Concurrent;
using ECompleteStatus = Pro.Bidding.Enum.BidEnum.ECompleteStatus;
using EDeviceType = Pro.Bidding.Enum.BidEnum.EDeviceType;
using EPostionType = Pro.Bidding.Enum.BidEnum.EPostionType;
using EBiddingPause = Pro.Bidding.Enum.BidEnum.EBiddingPause;
using EBiddingStatus = Pro.Bidding.Enum.BidEnum.EBiddingStatus;
using OnlineStatus = Pro.BidSogou.Enum.SogouEnum.OnlineStatus;

namespace Pro.BidSogou.Common
{

    public partial class OperatorLog
    {

        static int QueueCount = 20;
        /// <summary>
        /// A task status whose integer value equals this constant gets the same price-change
        /// message as ECompleteStatus.Success in the KeywordOnlineStatus case.
        /// </summary>
        const int SuccessStatusDataAbnormal = 404;
        /// <summary>
        /// Pending log entries shared between the callers of BidPrintLog, which add to it, and the
        /// print thread, which takes from it.
        /// </summary>
        static BlockingCollection<BidPrintLogEvent> Queue { get; set; }
        /// <summary>
        /// Subscriber that receives each log entry, from the print thread for queued entries and
        /// from the caller's thread for SetDisplayLog.
        /// </summary>
        public static BidPrintLogHandler BidPrintLog_Event;

        /// <summary>
        /// Creates the queue once per process, before any member of the class is used.
        /// </summary>
        static OperatorLog()
        { 
            Queue=new BlockingCollection<BidPrintLogEvent>();
        }


        /// <summary>
        /// Holds the single print thread; a null value means it has not been started yet.
        /// </summary>
        static Thread PrintLogThread = null;
        /// <summary>
        /// 日志处理
        /// </summary>
        /// <param name="c"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void BidPrintLog(object c, BidPrintLogEvent e)
        {
            try
            {
                // The print thread starts before the null check on e, so even a call with a null
                // event starts it.
                if (PrintLogThread == null) StartPrintLogThread();
             
                if (e == null) return;

                // The sender must be the running BidAlgorithm, because every message is built from
                // its current task and ad position; any other sender ends in the catch block.
                var bidAlgorithm = c as BidAlgorithm;
                if (bidAlgorithm == null) throw new Exception("日志处理异常：BidAlgorithm 为空");

                MBidRunTask task = bidAlgorithm.MRunTask;//当前任务

                if (task == null) throw new Exception("日志处理异常：获取执行任务为空");

                // A new entry is built rather than queuing e, so each queued item gets its own
                // timestamp and the task it belongs to.
                BidPrintLogEvent LogTemp = new BidPrintLogEvent(e.BidOperType) { CreateTime = DateTime.Now, Task = task.Task };

                // Each case sets the message text and queues it; an unknown log type throws and
                // lands in the error log.
                switch (e.BidOperType)
                {
                    case EBidLogType.Display:
                        LogTemp.log = e.log;
                        AddLog(LogTemp);
                        break;

                    case EBidLogType.GetReturnRecord:
                        LogTemp.log = "提取推广计划:" + task.Rule.Keyword + " 数据成功。";
                        AddLog(LogTemp);
                        break;

                    case EBidLogType.GetReturnRecordFail:
                        LogTemp.log = "提取推广计划:" + task.Rule.Keyword + " 数据失败。";
                        AddLog(LogTemp);
                        break;

                    case EBidLogType.UpdatePriceFormStatus:
                        // Names the replacement word only when the rule has one.
                        if (string.IsNullOrEmpty(task.Rule.ReplaceKeyword))
                        {
                            LogTemp.log = "推广计划:" + task.Rule.Keyword + " 保存出价状态的数据成功。";
                        }
                        else
                        {
                            LogTemp.log = "推广计划:" + task.Rule.Keyword + " 且替换词:" + task.Rule.ReplaceKeyword + " 保存出价状态的数据成功。";
                        }
                        AddLog(LogTemp);
                        break;

                    case EBidLogType.KeywordCurrentPrice:
                        // This default text stays when the current position is neither FirstPage
                        // nor LeftOrRight.
                        string postion = "无法获取";
                        if (bidAlgorithm != null)
                        {
                            // The label depends on both the position type and the rule's device:
                            // FirstPage with ranking 2 gives "首2" for PCAndPhone and "资源位2" for
                            // any other device.
                            if (bidAlgorithm.CurrentADPostion.Postion == EPostionType.FirstPage)
                            {
                                if (task.Rule.Device == EDeviceType.PCAndPhone)
                                    postion = "首" + bidAlgorithm.CurrentADPostion.Ranking;
                                else postion = "资源位" + bidAlgorithm.CurrentADPostion.Ranking;
                            }
                            else if (bidAlgorithm.CurrentADPostion.Postion == EPostionType.LeftOrRight)
                            {
                                if (task.Rule.Device == EDeviceType.PCAndPhone)
                                    postion = "右侧前" + bidAlgorithm.CurrentADPostion.Ranking;
                                else postion = "手机自然流量" + bidAlgorithm.CurrentADPostion.Ranking;
                            }

                        }

                        // Only the PC device shows the PC price; every other device shows the
                        // mobile price, formatted to two decimals.
                        if (task.Rule.Device == EDeviceType.PC)
                            LogTemp.log = "推广计划:" + task.Rule.Keyword + " 当前PC出价:" + task.KeywordCurrentPCPrice.ToString("f2") + "元 位置:" + postion;
                        else
                            LogTemp.log = "推广计划:" + task.Rule.Keyword + " 当前移动出价:" + task.KeywordCurrentMbPrice.ToString("f2") + "元 位置:" + postion;

                        AddLog(LogTemp);
                        break;

                    case EBidLogType.UpdateFlagFailKeyword:
                        LogTemp.log = "推广计划:" + task.Rule.Keyword + " 未知错误，更新备注 失效。";
                        AddLog(LogTemp);
                        break;

                    case EBidLogType.UpdateInvalidKeyword:
                        // The status text comes from GetAttachBinderData on the task's completion
                        // status.
                        LogTemp.log = "提取推广计划:" + task.Rule.Keyword + " 关键词已失效或不存在任务列表中，状态:" + EnumExtensions.GetAttachBinderData(bidAlgorithm.MRunTask.CompleteStatus) + "。";
                        AddLog(LogTemp);
                        break;

                    // No text is set here, so printlogs skips this entry and it never reaches the
                    // subscriber.
                    case EBidLogType.UpdateKeywordCurrentPriceSuccess:
                        AddLog(LogTemp);
                        break;

                    case EBidLogType.KeywordOnlineStatus:
                        decimal prePrice;
                        prePrice = default(decimal);
                        decimal CurPrice;
                        CurPrice = default(decimal);

                        prePrice = bidAlgorithm.MRunTask.KeywordPreBidPrice;
                        CurPrice = bidAlgorithm.MRunTask.KeywordCurrentBidPrice;

                        string msg = string.Empty;

                        // Either of the two success values produces the before-and-after price
                        // message; any other status produces a failure message that includes the
                        // status text.
                        if (task.CurrentBidStatus == ECompleteStatus.Success || (int)task.CurrentBidStatus == SuccessStatusDataAbnormal)
                        {
                            if (task.Rule.Device == EDeviceType.PC)
                                msg = "推广计划:" + task.Rule.Keyword + " PC操作";
                            else msg = "推广计划:" + task.Rule.Keyword + " 手机操作";

                            // Example: a previous bid of 1.2 and a current bid of 1.5 give
                            // "1.20元至1.50元" followed by the keyword's online status text.
                            msg += prePrice.ToString("f2") + "元至" + CurPrice.ToString("f2");
                            msg += "元,当前出价状态:" + EnumExtensions.GetAttachBinderData((OnlineStatus)task.KeywordStatus);
                        }
                        else
                        {
                            msg = "推广计划:" + task.Rule.Keyword + "出价状态更新失败，错误信息：" + EnumExtensions.GetAttachBinderData(task.CurrentBidStatus);
                        }

                        LogTemp.log = msg;
                        AddLog(LogTemp);
                        break;

                    case EBidLogType.PriceStrategyAutoClose:
                        LogTemp.log = "推广计划:" + task.Rule.Keyword + " 关键词达到出价策略设置的自动关闭好词。";
                        AddLog(LogTemp);
                        break;

                    case EBidLogType.SleepTypePriceStrategy:
                        LogTemp.log = "推广计划:" + task.Rule.Keyword + " 关键词达到出价策略设置的自动停词时段。";
                        AddLog(LogTemp);
                        break;
                    // Any log type without a case above throws, so a new EBidLogType value needs a
                    // case here.
                    default:
                        throw new Exception("日志处理异常：没找到类型匹配：" + e.BidOperType);
                }

            }
            catch (Exception ex)
            {

                // Errors are only logged, so a failed log message never interrupts the bidding
                // code that called this.
                BidSogouLog.BidSogou.Print.Error("日志处理异常：", ex);
            }
        }

        /// <summary>
        /// Trims the queue before adding, so entries that the print thread has not reached yet
        /// cannot pile up without limit.
        /// </summary>
        static void AddLog(BidPrintLogEvent e)
        {
            MaxQueue();

            Queue.Add(e);
        }

        static void MaxQueue()
        {
            // Take removes the oldest entry from the queue, so the newest entries survive.
            // Example: at 101 items one is dropped, then the add brings the count back to 101.
            if (Queue.Count > 100)
                Queue.Take();
        }
        /// <summary>
        /// Runs for the life of the print thread. Take blocks while the queue is empty, so the loop
        /// waits instead of spinning.
        /// </summary>
        static void printlogs()
        {
            try
            {
                while (true)
                { 
                var al= Queue.Take();

                // Entries without text, such as UpdateKeywordCurrentPriceSuccess, are consumed but
                // not sent.
                if(string.IsNullOrEmpty(al.log))
                    continue;

                // With no subscriber, entries are still taken from the queue and are lost.
                if (BidPrintLog_Event != null)
                {
                    // An exception from the subscriber is logged here so that the loop carries on
                    // with the next entry.
                    try { BidPrintLog_Event(null, al); }
                    catch (Exception ex) { BidSogouLog.BidSogou.Print.Error("多线程打印日志异常：" + ex.Message, ex); }
                }

                // The pause between entries limits output to at most about fifty entries per
                // second.
                Thread.Sleep(20);
                }
            }
            catch (Exception ex)
            {
                // Reached only when something outside the subscriber call throws; the while loop
                // has then ended and the thread finishes.
                BidSogouLog.BidSogou.Print.Error("多线程打印日志异常：" + ex.Message, ex);
            }
        }

        /// <summary>
        /// Sends a display message straight to the subscriber on the caller's thread, bypassing the
        /// queue and its ordering.
        /// </summary>
        public static void SetDisplayLog(string displayLog)
        {
            if (string.IsNullOrEmpty(displayLog)) return;
            if (BidPrintLog_Event != null)
                BidPrintLog_Event(null, new BidPrintLogEvent(EBidLogType.Display) { CreateTime = DateTime.Now, log = displayLog });
        }

        /// <summary>
        /// Names the thread and makes it a background thread, so it does not keep the process alive
        /// at shutdown.
        /// </summary>
        static void StartPrintLogThread()
        {
            if (PrintLogThread == null)
            {
                PrintLogThread = new Thread(printlogs);
                PrintLogThread.Name = "printBidLogsThread";
                PrintLogThread.IsBackground = true;
                PrintLogThread.Start();
            }
        } 

    }

    /// <summary>
    /// Maps bidding events onto UI update events; every helper raises UpdateUI_Event synchronously
    /// on the caller's thread.
    /// </summary>
    public class OperatorUI
    {
        static DBType DbType { get; set; }
        /// <summary>
        /// UI回调出价界面事件
        /// </summary>
        public static BidUpdateUIHandler UpdateUI_Event;

        /// <summary>
        /// 更新UI界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void UpdateUI(object sender, BidUpdateUIEvent e)
        {

            try
            {
                if (e == null) return;

                // Each helper expects a particular sender type; a wrong sender or an unknown
                // update type throws and is logged below.
                switch (e.UIOperType)
                {
                    case EBidUpdateUIType.登录:
                        LoginAccount(sender, e);
                        break;
                    case EBidUpdateUIType.出现异常:
                        ShowPopError(sender, e);
                        break;
                    case EBidUpdateUIType.初始化任务界面:
                        InitBidDataGridView(sender, e);
                        break;
                    case EBidUpdateUIType.调价:
                        CalculatePriceUpeateUI(sender, e);
                        break;
                    case EBidUpdateUIType.出价完成:
                        BidFinishUpdateUI(sender, e);
                        break;
                    case EBidUpdateUIType.更新在线状态:
                        UpdateOnlineStatus(sender, e);
                        break;
                    case EBidUpdateUIType.更新出价状态:
                        UpdateBidStatus(sender, e);
                        break;
                    case EBidUpdateUIType.更新任务状态:
                        UpdateTaskStatus(sender, e);
                        break;
                    case EBidUpdateUIType.更新账户资金:
                        UpdateAccountMoeny(sender, e);
                        break;
                    default:
                        throw new Exception("更新界面类型没有匹配：" + e.UIOperType);
                       
                        
                }
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("更新界面异常：", ex);
            }
        }

        
        /// <summary>
        /// The sender must be a BidTaskResult; its account id, result status and finish time are
        /// copied into the event before it is forwarded.
        /// </summary>
        static void UpdateAccountMoeny(object sender, BidUpdateUIEvent e)
        {
            BidTaskResult res = sender as BidTaskResult;
            e.Accountid = res.AccountId;
            e.Status = res.ResStatus;
            e.CompleteTime = res.FinishTime;
            UpdateUI_Event(sender, e);
        }

        /// <summary>
        /// Forwards the event unchanged; whoever raised it has already filled it in.
        /// </summary>
        static void UpdateBidStatus(object sender, BidUpdateUIEvent e)
        {
            if (e == null) return;
            UpdateUI_Event(sender, e);
        }

        static void UpdateTaskStatus(object sender, BidUpdateUIEvent e)
        {
            if (e == null) return;
            UpdateUI_Event(sender, e);
        }

        
        /// <summary>
        /// Fills a grid row's initial state from the current task: original and current PC and
        /// mobile prices, ratio, online status, and status 出价中.
        /// </summary>
        static void InitBidDataGridView(object c, BidUpdateUIEvent e)
        {
            

            var run = c as BidAlgorithm;

            if (run == null) throw new Exception("界面更新失败：BidAlgorithm 为空");

            MBidRunTask task = run.MRunTask; //获取当前推广词

            if (task == null) throw new Exception("界面更新失败：task 为空");

            // Without a subscriber the method returns quietly, and only after the sender and task
            // checks have passed.
            if (UpdateUI_Event == null) return;
            e.Task = task.Task;
            e.Ways = task.Rule.Ways; //投放方式
            e.Device = task.Rule.Device;//客户端
            e.KeywordId = task.Rule.KeywordId;
            e.KeywordStatus = task.KeywordStatus;//关键词是否在线
            e.InitPcPrice = task.KeywordOrgPCPrice;
            e.PcPrice = task.KeywordCurrentPCPrice;
            e.InitMobilePrice = task.KeywordOrgMobilePrice;
            e.MobilePrice = task.KeywordCurrentMbPrice;
            e.MobileRatio = task.MobileRatio;
            e.Status = ECompleteStatus.出价中;

            // The region is written only when the task's region differs from the rule's default;
            // otherwise e keeps whatever region it already had.
            if (task.DefaultRegion != task.Rule.DefaultRegion)
            {
                e.DefaultRegion = task.DefaultRegion;
            }

            UpdateUI_Event(c, e);

        }

        /// <summary>
        /// Reports an error row with a placeholder ad position (RightSide, every ranking 0, empty
        /// html) so the grid still has a position to show.
        /// </summary>
        static void ShowPopError(object c,BidUpdateUIEvent e)
        {
            var run = c as BidAlgorithm;

            if (run == null) throw new Exception("界面更新失败：BidAlgorithm 为空");

            MBidRunTask task = run.MRunTask; //获取当前推广词

            if (task == null) throw new Exception("界面更新失败：task 为空");

            if (UpdateUI_Event == null) return;
            MAdPostion adpos = new MAdPostion();
            adpos.FileHtml = string.Empty;
            adpos.Postion = EPostionType.RightSide;
            adpos.Ranking = 0;
            adpos.RankingSEO = 0;
            adpos.RivalsPostion = EPostionType.RightSide;
            adpos.RivalsRanking = 0;
            adpos.Keyword=task.Rule.Keyword ;

            e.Ways = task.Rule.Ways; //投放方式
            e.Task = task.Task;
            e.Device = task.Rule.Device;//客户端
            e.AdPostion = adpos;//广告位

            e.KeywordId = task.Rule.KeywordId;
            // The row is still shown as bidding normally and in progress, with no pause.
            e.BiddingPause = EBiddingPause.正常出价;
            e.BiddingStatus = EBiddingStatus.出价中;


            e.Task = task.Task;
            e.CompleteStatus = ECompleteStatus.出价中;

            UpdateUI_Event(c, e);
        }

        /// <summary>
        /// 更新出价界面：登录
        /// </summary>
        /// <param name="c"></param>
        /// <param name="e"></param>
        static void LoginAccount(object c,BidUpdateUIEvent e)
        {
            // Here the sender is an MTask, not a BidAlgorithm; the keyword id and the event's task
            // both come from it.
            var task = c as MTask;
            if (task == null) throw new Exception("界面更新失败：BidAlgorithm 为空");

            if (UpdateUI_Event == null) return;
            e.KeywordId = task.KeywordId;

            // Marks the row as interrupted with an account error in both status fields.
            e.BiddingPause = EBiddingPause.中断出价;
            e.CompleteStatus = ECompleteStatus.账户异常;
            e.Status = ECompleteStatus.账户异常;
            e.Task = task;
            UpdateUI_Event(c, e);
        }

        /// <summary>
        /// 调价更新界面
        /// </summary>
        /// <param name="c"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void CalculatePriceUpeateUI(object c, BidUpdateUIEvent e)
        {
            var run = c as BidAlgorithm;

            if (run == null) throw new Exception("界面更新失败：BidAlgorithm 为空");

            MBidRunTask task = run.MRunTask; //获取当前推广词

            if (task == null) throw new Exception("界面更新失败：task 为空");

            if (UpdateUI_Event == null) return;

            

            e.Task = task.Task;
            e.Ways = task.Rule.Ways; //投放方式

            e.Device = task.Rule.Device;//客户端
            e.AdPostion = run.CurrentADPostion;

            e.KeywordId = task.Rule.KeywordId;

            e.KeywordStatus = task.KeywordStatus;//关键词是否在线
            e.PcPrice = task.KeywordCurrentPCPrice;
            e.MobilePrice = task.KeywordCurrentMbPrice;
            e.MobileRatio = task.MobileRatio;

            // Compares the current PC price with the original PC price: current 1.50 against
            // original 1.20 gives 1, and equal prices give 0.
            e.PriceChange = ToPriceCompare(task.KeywordCurrentPCPrice.ToDecimailF2(), task.KeywordOrgPCPrice.ToDecimailF2());           
            // Position change is measured against the first position recorded for this run.
            e.PostionChange = ToPositionCompare(run.CurrentADPostion, run.TheFirstADPostion);
            
            e.Status = ECompleteStatus.出价中;
            UpdateUI_Event(c, e);
        }

        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void BidFinishUpdateUI(object c, BidUpdateUIEvent e)
        {
            var run = c as BidAlgorithm;

            if (run == null) throw new Exception("界面更新失败：BidAlgorithm 为空");

            MBidRunTask task = run.MRunTask; //获取当前推广词

            if (task == null) throw new Exception("界面更新失败：task 为空");

            if (UpdateUI_Event == null) return;

            // An auto-ignored task gets only its status fields and keyword identity; no prices or
            // positions are sent.
            if (run.MRunTask == null || run.MRunTask.AutoIgnore)//当前出价异常或者其他
            {
                e.KeywordId = task.Rule.KeywordId;
                e.Task = task.Task;
                e.Device = task.Rule.Device; //客户端
                e.BiddingStatus = task.BiddingStatus;
                e.BiddingPause = task.BiddingPause;//出价暂停
                e.CompleteStatus = task.CompleteStatus;
                UpdateUI_Event(c, e);
                return;
            }

            // The arguments are (current, first), as in CalculatePriceUpeateUI. Same
            // type, first rank 3 and current rank 2 gives -1 here.
            int PosChange = ToPositionCompare(run.CurrentADPostion, run.TheFirstADPostion);
            // Price change here compares the bid prices stored on the two ad positions: first 2.00
            // and current 1.50 give -1. If either position is null the result stays 0.
            int PriceChange = 0;
            if (run.CurrentADPostion != null && run.TheFirstADPostion != null)
            {
                if (run.TheFirstADPostion.Price > run.CurrentADPostion.Price)
                    PriceChange = -1;
                else if (run.TheFirstADPostion.Price < run.CurrentADPostion.Price) PriceChange = 1;
            }
            e.Task = task.Task;
            e.Device = task.Rule.Device;

            // A task whose current bid status is 手机无权限 is shown reset, with empty bidding and
            // pause states and completion status 初始.
            if (task.CurrentBidStatus == ECompleteStatus.手机无权限)
            {
                e.BiddingStatus = EBiddingStatus.None;//推广状态已经失效
                e.BiddingPause = EBiddingPause.None;//暂停出价
                e.CompleteStatus = ECompleteStatus.初始;//初始化
            }
            else
            {
                e.BiddingStatus = task.BiddingStatus;
                e.BiddingPause = task.BiddingPause;
                e.CompleteStatus = task.CompleteStatus;
            }

            e.CompleteTime = DateTime.Now;
            // Prices are copied only when positive, so a zero on the task leaves the event's
            // existing value in place.
            if (task.KeywordOrgMobilePrice > 0)
                e.InitMobilePrice = task.KeywordOrgMobilePrice;
            if (task.KeywordOrgPCPrice > 0)
                e.InitPcPrice = task.KeywordOrgPCPrice;

            e.MobileRatio = task.MobileRatio;

            if (task.KeywordCurrentPCPrice > 0)
                e.PcPrice = task.KeywordCurrentPCPrice;
            if (task.KeywordCurrentMbPrice > 0)
                e.MobilePrice = task.KeywordCurrentMbPrice;

            // When no current position is known, a bare RightSide position is sent so the grid
            // always gets an ad position.
            if (run.CurrentADPostion == null)
                e.AdPostion = new MAdPostion()
                {
                    Postion = EPostionType.RightSide,
                };
            else
                e.AdPostion = run.CurrentADPostion;//广告位
            e.Ways = task.Rule.Ways; //投放方式
            e.KeywordId = task.Rule.KeywordId;
            e.Device = task.Rule.Device;//客户端
            e.PostionChange = PosChange;
            e.PriceChange = PriceChange;
            // Status takes the task's completion status in both branches above, even when
            // CompleteStatus was set to 初始.
            e.Status = task.CompleteStatus;

            UpdateUI_Event(c, e);
        }
        /// <summary>
        /// Sends online and bidding state; unlike the finish update, the 手机无权限 reset here also sets
        /// Status to 初始.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void UpdateOnlineStatus(object c, BidUpdateUIEvent e)
        {
            var run = c as BidAlgorithm;

            if (run == null) throw new Exception("界面更新失败：BidAlgorithm 为空");

            MBidRunTask task = run.MRunTask; //获取当前推广词

            if (task == null) throw new Exception("界面更新失败：task 为空");

            if (UpdateUI_Event == null) return;

            e.Task = task.Task;
            e.Device = task.Rule.Device;
            e.Ways = task.Rule.Ways;
            if (task.CurrentBidStatus == ECompleteStatus.手机无权限)
            {
                e.BiddingStatus = EBiddingStatus.None;//推广状态已经失效
                e.BiddingPause = EBiddingPause.None;//暂停出价
                e.CompleteStatus = ECompleteStatus.初始;//初始化
                e.Status = ECompleteStatus.初始;
            }
            else
            {
                e.BiddingStatus = task.BiddingStatus;
                e.BiddingPause = task.BiddingPause;
                e.CompleteStatus = task.CompleteStatus;
                e.Status = task.CompleteStatus;
            }
            e.KeywordId = task.Rule.KeywordId;
            UpdateUI_Event(c, e);
        }

        /// <summary>
        /// Returns 0 when unchanged or when either position is null, -1 for a move up and 1 for a
        /// move down. With the same position type, a lower ranking number counts as up.
        /// </summary>
        static int ToPositionCompare(MAdPostion curPos, MAdPostion thefirst)
        {
            if (curPos == null || thefirst == null) return 0;

            // Example: first LeftOrRight rank 1 and current FirstPage rank 4 gives -1, because
            // moving to FirstPage counts as up; any other change of type, such as FirstPage to
            // RightSide, gives 1.
            if (curPos.Postion == thefirst.Postion && curPos.Ranking == thefirst.Ranking)//当前位置排名
                return 0;//位置没有变化
            else if (curPos.Postion == thefirst.Postion && curPos.Ranking > thefirst.Ranking)//当前位置排名
                return 1;//排名下降
            else if (curPos.Postion == thefirst.Postion && curPos.Ranking < thefirst.Ranking)//当前位置排名
                return -1;//排名上升
            else if (curPos.Postion == EPostionType.FirstPage)
                return -1;//排名上升
            else
                return 1;//排名下降

        }

        /// <summary>
        /// Sign of the difference: 1.50 against 1.20 gives 1, 1.20 against 1.50 gives -1, and equal
        /// values give 0.
        /// </summary>
        static int ToPriceCompare(decimal curPrice, decimal thefirst)
        {
            if (curPrice == thefirst)
                return 0;//价格没有变化
            else if (curPrice > thefirst)
                return 1;//价格上升
            else
                return -1;//价格下降

        }
    }
}
