/*
 * Turns bid results into alarms. Producers add BidTaskResult items to the public blocking queue,
 * and a background thread started by iniAlarmManager consumes them. That thread skips any result
 * finishing less than a minute after the last one it handled for the same account, then checks the
 * AlarmSettings switch for the result's status. Per-account flags in bidAlarmDictionary gate every
 * alarm: true means armed, and firing sends a notice through SendWeiXinMsg, pushes a BidClose UI
 * update and disarms the flag. An hourly timer re-checks the latest price result the consumer
 * stored.
 */
using Jwsem.MainSDK.V2.Api;
using Jwsem.MainSDK.V2.MyModels.User;
using Pro.BidQH360.Common;
using Pro.BidQH360.DBFactory.Model.Config;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Common;
using Pro.Bidding.Enum;
using Pro.Bll;
using Pro.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using ECompleteStatus = Pro.Bidding.Enum.BidEnum.ECompleteStatus;

namespace Pro.BidQH360.BidManager
{
    public class BidResultAlarmManager
    {
        /// <summary>
        /// 每小时报警
        /// </summary>
        private static Timer bidResultAlarmTimerHourPrice = null;
        /// <summary>
        /// BidTaskThreadTask blocks on this queue and takes results in arrival order.
        /// </summary>
        public static BlockingCollection<BidTaskResult> bidTaskResultCcollection = new BlockingCollection<BidTaskResult>();//出价队列
        private static ConcurrentDictionary<ECompleteStatus, bool> bidResultAlarmDictionlyData = new ConcurrentDictionary<ECompleteStatus, bool>();//规定时间内间隔报警情况记录
        /// <summary>
        /// Account ID to status flags, where true means the next matching result may alarm.
        /// AlarmAndPromp and the hourly timer reset a flag to false after sending, so both the
        /// consumer thread and the timer's thread-pool thread write here.
        /// </summary>
        private static Dictionary<long, Dictionary<ECompleteStatus, bool>> bidAlarmDictionary = new Dictionary<long, Dictionary<ECompleteStatus, bool>>();//账户报警类型具体报警情况

        /// <summary>
        /// Holds the latest 不高于设定价格 result that armed its account's flag, across all accounts. The
        /// hourly timer reads only this one result, and it stays null until the first arming.
        /// </summary>
        private static BidTaskResult maxPriceBidResult = null;

        /// <summary>
        /// Replaced from ProConfig on every dequeued result, so the timer sees the settings the
        /// consumer read last.
        /// </summary>
        public static AlarmSettings alarmSetting = new AlarmSettings();//报警设置

        /// <summary>
        /// Needs AppGlobal.CurrentAccounts loaded. It seeds their flags, starts the consumer thread
        /// and creates the hourly timer.
        /// </summary>
        public static void iniAlarmManager()
        {
            try
            {
                // Only accounts present at start-up get flag entries here. Any other account gets
                // its entries when the consumer loop handles its first result.
                foreach (long a in AppGlobal.CurrentAccounts.AccountIDs)
                {
                    bidAlarmDictionary[a] = NewAccountAlarmFlags();
                }

                var bidTaskThread = new Thread(BidTaskThreadTask);
                bidTaskThread.IsBackground = true;
                bidTaskThread.Start();

                // The null check keeps a single timer; its first callback comes 3,600,000 ms after
                // start-up, then once every hour.
                if (bidResultAlarmTimerHourPrice == null)
                    bidResultAlarmTimerHourPrice = new Timer(new TimerCallback(bidResultAlarmTimerTask_HourPrice), null, 60 * 60 * 1000, 60 * 60 * 1000);
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error("初始化竞价任务报警线程！", ex);
            }
        }

        /// <summary>
        /// 信息推送线程 消费MQueue
        /// </summary>
        private static void BidTaskThreadTask()
        {
            try
            {//v3.16 添加报警板块配置区域↓↓↓
                // Per-account time of the last result that passed the one-minute check; only this
                // thread uses it.
                Dictionary<long, DateTime> lastArlarmTimeDic = new Dictionary<long, DateTime>();// 加入键  key是帐户ID 能获取上次报警的时间
                // Per-account time of the last 不高于设定价格 arming, which limits arming to once an
                // hour.
                Dictionary<long, DateTime> lastPriceArmTimeDic = new Dictionary<long, DateTime>();
                foreach (BidTaskResult data in bidTaskResultCcollection.GetConsumingEnumerable()) // 获取排队中的结果
                {
                    var accountId = data.AccountId; //这个要对应账户的设置开关
                    if (!bidAlarmDictionary.ContainsKey(accountId))
                        bidAlarmDictionary[accountId] = NewAccountAlarmFlags();

                    // Reloaded before the time check, so a setting change applies from the next
                    // result without a restart.
                    alarmSetting = Pro.Bll.ProConfig.BidQH360.BidSystemSetConfig.MBidSystemConfig.AlarmSetting;
                    if (!lastArlarmTimeDic.ContainsKey(accountId))
                        lastArlarmTimeDic[accountId] = data.FinishTime.AddMinutes(-1);
                    // Example: after a result handled at t, one finishing at t+40s is skipped and
                    // one at t+60s is handled. A skipped result changes no flags, not even through
                    // the default branch's re-arming.
                    if (data.FinishTime < lastArlarmTimeDic[accountId].AddMinutes(1)) // 获取结果如再获取的时间小于一分钟间隔（包括再5秒之内）的那么跳过 
                        continue;
                    lastArlarmTimeDic[accountId] = data.FinishTime;
                    switch (data.ResStatus) // 报警逻辑（账户、token、报价）//v2.7.5 添加
                    {
                        case ECompleteStatus.密码错误:
                            if (alarmSetting.PasswordError)
                                AlarmAndPromp(data);
                            break;
                        case ECompleteStatus.TOKEN有误:
                            if (alarmSetting.TokenError)
                                AlarmAndPromp(data);
                            break;
                        case ECompleteStatus.账户预算不足:
                            if (alarmSetting.BudgetInsufficient)
                                AlarmAndPromp(data);
                            break;
                        case ECompleteStatus.账户余额不足:
                            if (alarmSetting.BalanceInsufficient)
                                AlarmAndPromp(data);
                            break;

                        case ECompleteStatus.计划分配预算不足:
                            if (alarmSetting.PlanBudgetInsufficient)
                                AlarmAndPromp(data);
                            break;
                        case ECompleteStatus.子账户配额不足:
                            if (alarmSetting.QuotaInsufficient)
                                AlarmAndPromp(data);
                            break;

                        case ECompleteStatus.不高于设定价格:
                            // Arms only a disarmed flag, and only when an hour has passed since
                            // this account's previous arming or there was none. Example: armed and
                            // fired at t, a result at t+30min stays silent, and one at t+1h arms
                            // it again.
                            if (bidAlarmDictionary[accountId][data.ResStatus] == false && (!lastPriceArmTimeDic.ContainsKey(accountId) || data.FinishTime >= lastPriceArmTimeDic[accountId].AddHours(1)))//v2.7.6
                            {
                                maxPriceBidResult = data;//存储不高于设定价格的最新BidTaskResult
                                bidAlarmDictionary[accountId][data.ResStatus] = true;
                                lastPriceArmTimeDic[accountId] = data.FinishTime;
                            }
                            // With AboveAlarmPrice on, a result that just armed the flag fires at
                            // once. Otherwise the flag stays armed until a check with the setting
                            // on.
                            if (alarmSetting.AboveAlarmPrice)
                                AlarmAndPromp(data);
                            break;

                        case ECompleteStatus.恶意点击:
                        case ECompleteStatus.异常:
                        // Any status not listed above, including 恶意点击 and 异常, re-arms all six
                        // error flags. The next error of each kind then alarms again, and continue
                        // ends this pass.
                        default:
                            bidAlarmDictionary[accountId][ECompleteStatus.密码错误] = true;
                            bidAlarmDictionary[accountId][ECompleteStatus.TOKEN有误] = true;
                            bidAlarmDictionary[accountId][ECompleteStatus.账户预算不足] = true;
                            bidAlarmDictionary[accountId][ECompleteStatus.账户余额不足] = true;
                            bidAlarmDictionary[accountId][ECompleteStatus.计划分配预算不足] = true;
                            bidAlarmDictionary[accountId][ECompleteStatus.子账户配额不足] = true;
                            continue;
                    }
                }
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error("信息推送线程BidTaskThreadTask产生异常: ", ex);
            }
        }

        /// <summary>
        /// The six error statuses start armed. 不高于设定价格 starts disarmed, so it needs the consumer's
        /// hourly arming before it can fire.
        /// </summary>
        private static Dictionary<ECompleteStatus, bool> NewAccountAlarmFlags()
        {
            Dictionary<ECompleteStatus, bool> dic = new Dictionary<ECompleteStatus, bool>();
            dic[ECompleteStatus.密码错误] = true;
            dic[ECompleteStatus.TOKEN有误] = true;
            dic[ECompleteStatus.账户预算不足] = true;
            dic[ECompleteStatus.账户余额不足] = true;
            dic[ECompleteStatus.计划分配预算不足] = true;
            dic[ECompleteStatus.子账户配额不足] = true;
            dic[ECompleteStatus.不高于设定价格] = false;
            return dic;
        }

        private static void AlarmAndPromp(BidTaskResult data)
        {
            try
            {
                long accountId = data.AccountId;
                ECompleteStatus status = data.ResStatus;
                #region 弹出提示消息

                // Only an armed flag sends, and disarming it keeps repeats of the same status
                // silent until re-armed. If the notice or UI update throws before the reset, the
                // flag stays armed.
                if (bidAlarmDictionary[accountId][status])
                {
                    SendWeiXinMsg(accountId, status);
                    BidUpdateUIEvent e = new BidUpdateUIEvent(EBidUpdateUIType.BidClose);
                    OperatorUI.UpdateUI(data, e);
                    bidAlarmDictionary[accountId][status] = false;
                }
                #endregion
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error("提示框显示BidTaskThreadTask产生异常: ", ex);
            }
        }

        /// <summary>
        /// 竞价任务竞价定时器报警任务
        /// </summary>
        /// <param name="obj"></param>
        private static void bidResultAlarmTimerTask_HourPrice(object obj)

        {
            try
            {
                //1、 获取所有报警队列需要报警的任务 2、组装消息内容 3、调用接口发送消息

                if (maxPriceBidResult == null)//v2.7.6  避免意外情况 此处判断应该不需要了
                    return;
                // Sends only when the setting is on and the stored result's flag is still armed,
                // then disarms it. The consumer's hourly rule decides the next arming.
                if (alarmSetting.AboveAlarmPrice && bidAlarmDictionary[maxPriceBidResult.AccountId][maxPriceBidResult.ResStatus])
                {
                    SendWeiXinMsg(maxPriceBidResult.AccountId, maxPriceBidResult.ResStatus);
                    bidAlarmDictionary[maxPriceBidResult.AccountId][maxPriceBidResult.ResStatus] = false;

                }

            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error("判断竞价任务报警定时器错误:", ex);
            }
        }
        /// <summary>
        /// Builds a notice for the current user and account aid, stamped with local time as
        /// yyyyMMdd HH:mm:ss and carrying the status's GetAttachBinderData value. It passes the
        /// notice to UserService.SendNotice and logs any exception instead of rethrowing.
        /// </summary>
        private static void SendWeiXinMsg(long aid, ECompleteStatus resStatus)
        {
            try
            {
                Weixin_WarnNotice warnNotice = new Weixin_WarnNotice();
                warnNotice.uid = AppGlobal.CurrentUser.Uid;
                warnNotice.tt = "360竞价助理";
                warnNotice.nm = AppGlobal.CurrentAccounts[aid].AccountName;
                warnNotice.dt = DateTime.Now.ToString("yyyyMMdd HH:mm:ss");
                warnNotice.ds = resStatus.GetAttachBinderData();
                warnNotice.pt = Jw.Common.EPlatform.PC;
                warnNotice.aid = aid;
                warnNotice.bs = "";
                UserService userService = new UserService();
                var result = userService.SendNotice(warnNotice);

            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error("判断竞价任务报警定时器错误:", ex);

            }

        }
    }
}
