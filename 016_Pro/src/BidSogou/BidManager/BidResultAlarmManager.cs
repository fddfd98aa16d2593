/*
 * Turns bid results into alarm notices, using per-account flags that stop each kind of alarm from
 * repeating until it is re-armed. Producers add BidTaskResult items to bidTaskResultCcollection. A
 * background thread started by iniAlarmManager consumes them, keeps at most one result per account
 * per minute, and passes enabled alarm types to AlarmHandle, which sends a notice and clears that
 * type's flag. A result with any status outside the listed alarm types sets the six non-price
 * flags back to true. Price alarms are also kept in bidAlarm for an hourly timer, and
 * isSendMessage is shared by the consumer thread and that timer callback.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Pro.BidSogou.BidManager;
using Pro.BidSogou.Common;
using Pro.BidSogou.DBFactory.Model.Config;
using Pro.Bidding.Enum;
using Pro.Common;
using Jwsem.MainSDK.V2.MyModels.User;
using Pro.Bidding.BidHandler;
using System.Runtime.CompilerServices;

namespace Pro.BidSogou.BidManager
{
    public class BidResultAlarmManager
    {
        #region Common
        /// <summary>
        /// Created once, the first time iniAlarmManager runs.
        /// </summary>
        static Timer timer = null;
        /// <summary>
        /// Public queue that producers add results to. The consumer thread blocks on it while it is
        /// empty.
        /// </summary>
        public static BlockingCollection<BidTaskResult> bidTaskResultCcollection = new BlockingCollection<BidTaskResult>();
        static ConcurrentDictionary<BidEnum.ECompleteStatus, bool> resultStatus = new ConcurrentDictionary<BidEnum.ECompleteStatus, bool>();
        /// <summary>
        /// Per-account flags keyed by status. True means the next alarm of that status may be sent.
        /// </summary>
        static Dictionary<long, Dictionary<BidEnum.ECompleteStatus, bool>> isSendMessage = new Dictionary<long, Dictionary<BidEnum.ECompleteStatus, bool>>();
        /// <summary>
        /// Reloaded from configuration for each consumed result, and read by the timer callback as
        /// well.
        /// </summary>
        public static AlarmSettings alarmSetting = new AlarmSettings();
        /// <summary>
        /// The most recently armed price alarm, which the hourly timer may resend.
        /// </summary>
        static BidTaskResult bidAlarm = null;

        /// <summary>
        /// 初始化警告系统
        /// </summary>
        /// 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void iniAlarmManager()
        {
            try
            {
                // Flags are created here for the current accounts; accounts that appear later get
                // theirs when their first result is consumed.
                foreach (long accountId in AppGlobal.CurrentAccounts.AccountIDs)
                {
                    isSendMessage[accountId] = NewAlarmFlags();
                }

                // The consumer runs on a background thread, so it does not keep the process alive.
                // A second call starts another consumer but keeps the existing timer.
                Thread thr = new Thread(AllPriceThread);
                thr.IsBackground = true;
                thr.Start();

                // The timer first fires one hour (3600000 ms) after startup and then every hour.
                if (timer == null )     timer = new Timer(delegate { TimeThread(null); }, null, 3600000, 3600000);
            }

        catch (Exception ex)
        {
            BidSogouLog.BidSogou.Print.Error("iniAlarmManager error", ex);
        }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AllPriceThread()
        {
            try
            {

                Dictionary<long, DateTime> preTime = new Dictionary<long, DateTime>();
                Dictionary<long, DateTime> priceArmTime = new Dictionary<long, DateTime>();
                // The loop ends only when the collection is marked complete. An exception is
                // logged and ends the consumer thread, because the catch sits outside the loop.
                foreach (BidTaskResult btr in bidTaskResultCcollection.GetConsumingEnumerable())
                {
                    long aid = btr.AccountId;
                    if (!isSendMessage.ContainsKey(aid)) isSendMessage[aid] = NewAlarmFlags();
                    alarmSetting = Pro.Bll.ProConfig.BidSougou.BidSystemSetConfig.MBidSystemConfig.AlarmSetting;
                    if (!preTime.ContainsKey(aid)) preTime[aid] = btr.FinishTime.AddMinutes(-1);
                    // For example, the first result at 10:00:00 passes because preTime starts one
                    // minute earlier. A result at 10:00:30 is skipped, and one at 10:01:00 passes.
                    // Skipped results neither alarm nor reset flags.
                    if (btr.FinishTime < preTime[aid].AddMinutes(1)) continue; //将1分钟内多账户的报警信息，只发一个
                    preTime[aid] = btr.FinishTime;



                   

                    // Each alarm type reaches AlarmHandle only when it is enabled in the settings;
                    // the flag check inside AlarmHandle then decides whether to send.
                    switch (btr.ResStatus)
                    {
                        case BidEnum.ECompleteStatus.Verify_PasswordError: //密码错误
                            if (alarmSetting.PasswordError) AlarmHandle(btr); break;
                        case BidEnum.ECompleteStatus.VerifyTokenError:     //Token失效
                            if (alarmSetting.TokenError) AlarmHandle(btr); break;
                        case BidEnum.ECompleteStatus.AccountBudgetInsufficientException: // 预算不足
                            if (alarmSetting.BudgetInsufficient) AlarmHandle(btr); break;
                        case BidEnum.ECompleteStatus.AccountBalanceInsufficientException: //余额不足
                            if (alarmSetting.BalanceInsufficient) AlarmHandle(btr); break;
                        case BidEnum.ECompleteStatus.PlanBudgetInsufficientException: //计划预算不足
                            if (alarmSetting.PlanBudgetInsufficient) AlarmHandle(btr); break;
                        case BidEnum.ECompleteStatus.DailyQuotaInsufficientException://计划日配额不足
                            if (alarmSetting.QuotaInsufficient) AlarmHandle(btr); break;
                        // Example: a first price alarm at 09:00 arms the flag and, if enabled, is
                        // sent at once, which clears the flag. Another at 09:30 finds the flag
                        // cleared with less than an hour gone, so nothing is sent. One at 10:00
                        // re-arms the flag and sends again.
                        case BidEnum.ECompleteStatus.AboveAlarmPriceException:       //价格超预算
                            {

                                // The price flag is set again at most once an hour per account; the
                                // result is kept for the timer and the flag lets AlarmHandle send now.
                                if (!isSendMessage[aid][btr.ResStatus] && (!priceArmTime.ContainsKey(aid) || btr.FinishTime >= priceArmTime[aid].AddHours(1)))
                                {
                                    bidAlarm = btr;//保留需要告警的关键词
                                    isSendMessage[aid][btr.ResStatus] = true;
                                    priceArmTime[aid] = btr.FinishTime;
                                }
                                if (alarmSetting.AboveAlarmPrice) AlarmHandle(btr); break;//告警

                            }
                        case BidEnum.ECompleteStatus.FunctionException:               //功能性错误
                        case BidEnum.ECompleteStatus.PlanIDException:                 //计划ID错误
                        // Every other status, including Success, re-arms the six non-price alarms
                        // so they fire again on the next failure.
                        default:
                            isSendMessage[aid][BidEnum.ECompleteStatus.Verify_PasswordError] = true;                     //密码错误
                            isSendMessage[aid][BidEnum.ECompleteStatus.VerifyTokenError] = true;                         //Token失效
                            isSendMessage[aid][BidEnum.ECompleteStatus.AccountBudgetInsufficientException] = true;       //预算不足
                            isSendMessage[aid][BidEnum.ECompleteStatus.AccountBalanceInsufficientException] = true;      //余额不足
                            isSendMessage[aid][BidEnum.ECompleteStatus.PlanBudgetInsufficientException] = true;          //计划预算不足
                            isSendMessage[aid][BidEnum.ECompleteStatus.DailyQuotaInsufficientException] = true;          //计划日配额不足
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                BidSogouLog.BidSogou.Print.Error("AllPriceThread error", e);
            }
        }

        /// <summary>
        /// The six non-price alarms start armed so their first occurrence is sent. The price alarm
        /// starts disarmed because only the price case arms it.
        /// </summary>
        private static Dictionary<BidEnum.ECompleteStatus, bool> NewAlarmFlags()
        {
            Dictionary<BidEnum.ECompleteStatus, bool> dic = new Dictionary<BidEnum.ECompleteStatus, bool>();
            dic[BidEnum.ECompleteStatus.Verify_PasswordError] = true;
            dic[BidEnum.ECompleteStatus.VerifyTokenError] = true;
            dic[BidEnum.ECompleteStatus.AccountBudgetInsufficientException] = true;
            dic[BidEnum.ECompleteStatus.AccountBalanceInsufficientException] = true;
            dic[BidEnum.ECompleteStatus.PlanBudgetInsufficientException] = true;
            dic[BidEnum.ECompleteStatus.DailyQuotaInsufficientException] = true;
            dic[BidEnum.ECompleteStatus.AboveAlarmPriceException] = false;
            return dic;
        }

        /// <summary>
        /// Sends at most once per armed flag and then disarms it. The flag is cleared even when
        /// sending fails, because SendWeixinAlarm logs its own errors and does not rethrow.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AlarmHandle(BidTaskResult btr)
        {
            try
            {
                long aid = btr.AccountId;
                BidEnum.ECompleteStatus status = btr.ResStatus;
                if (isSendMessage[aid][status]) //如果发送标志为true
                {
                    SendWeixinAlarm(aid, status);//告警
                    // Each alarm that is sent also pushes a ClearAccountHandle update to the UI
                    // for that result.
                    BidUpdateUIEvent eventUI = new BidUpdateUIEvent(EBidUpdateUIType.ClearAccountHandle);
                    Common.OperatorUI.UpdateUI(btr, eventUI);
                    isSendMessage[aid][status] = false;//设置发送标志为false
                }
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("AlarmHandle error", ex);
            }
        }

        /// <summary>
        /// Hourly callback that resends the kept price alarm, but only if its flag is still set and
        /// price alarms are enabled at that moment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void TimeThread(object state )
        {
            try
            {
                if (bidAlarm == null) return;
                if (alarmSetting.AboveAlarmPrice && isSendMessage[bidAlarm.AccountId][bidAlarm.ResStatus])
                {
                    SendWeixinAlarm(bidAlarm.AccountId, bidAlarm.ResStatus);//告警
                    isSendMessage[bidAlarm.AccountId][bidAlarm.ResStatus] = false;//设置发送标志为false
                }
            }
            catch
            (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("TimeThread error", ex);
            }
        }
       
        /// <summary>
        /// Builds a warning notice from the current user, the account name, the current time and
        /// the status's attached enum data, then sends it through APIServiceV2.SendWarnNotice.
        /// Errors are logged only.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SendWeixinAlarm(long aid, BidEnum.ECompleteStatus status )
        {

            try
            {

                Weixin_WarnNotice wxalarm = new Weixin_WarnNotice();
                wxalarm.uid = AppGlobal.CurrentUser.Uid;
                wxalarm.tt = "Bid alarm";
                wxalarm.nm = AppGlobal.CurrentAccounts[aid].AccountName;
                wxalarm.dt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                wxalarm.ds = EnumExtensions.GetAttachBinderData(status);
                wxalarm.pt = Jw.Common.EPlatform.Sogou_PC;
                wxalarm.aid = aid;
                wxalarm.bs = "";
                APIServiceV2.SendWarnNotice(wxalarm);

            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("SendWeixinAlarm error", ex);
            }

        }
        #endregion
    }
}
