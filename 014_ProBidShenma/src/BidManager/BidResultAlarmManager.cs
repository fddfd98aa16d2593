/*
 * Turns a stream of bid task results into alarm notices. Producers add BidTaskResult items to the
 * public blocking collection, and iniAlarmManager starts one background thread that consumes them.
 * That thread lets through at most one result per account per minute and, for each enabled error
 * status, calls SendAlarm. SendAlarm sends a notice through SendNotice and updates the UI only
 * while a flag for that account and status is set, then clears the flag. Results of any other
 * status set the error flags again, so each error alarms once per run of failures, and an hourly
 * timer may resend the last recorded over-price result while its flag is still set.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Jwsem.MainSDK.V2.Api;
using Jwsem.MainSDK.V2.MyModels.User;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Enum;
using Pro.BidShenma.Common;
using Pro.BidShenma.DBFactory.Model.Config;
using Pro.Common;
using BidSystemSetConfig = Pro.Bll.ProConfig.BidShenma.BidSystemSetConfig;
using BidEnum = Pro.Bidding.Enum.BidEnum;

namespace Pro.BidShenma.BidManager
{
    #region 结果生产消费类


    /// <summary>
    ///     出价结果消费类
    /// </summary>
    public class BidResultAlarmManager
    {
        /// <summary>
        /// Created once by iniAlarmManager; it runs TimerCallBackSend on a thread-pool thread, not
        /// on the consumer thread.
        /// </summary>
        private static Timer backTimer = null;

        /// <summary>
        /// Queue between producers and BidTaskResultConsumer; items can be added from any thread
        /// and are taken in order, and the consumer blocks while it is empty.
        /// </summary>
        public static BlockingCollection<BidTaskResult> bidTaskResultCcollection = new BlockingCollection<BidTaskResult>();

        private static ConcurrentDictionary<BidEnum.ECompleteStatus, bool> ProvincestatusConfig =
            new ConcurrentDictionary<BidEnum.ECompleteStatus, bool>();

        /// <summary>
        /// Per account, one flag per alarmable status, where true means the next matching result
        /// may send an alarm; it is read and written by both the consumer thread and the timer
        /// callback.
        /// </summary>
        private static Dictionary<long, Dictionary<BidEnum.ECompleteStatus, bool>> accountStatusConfig =
            new Dictionary<long, Dictionary<BidEnum.ECompleteStatus, bool>>();

        /// <summary>
        /// Replaced from BidSystemSetConfig on every consumed result, so a changed setting applies
        /// from the next result, and the timer reads whatever was last copied.
        /// </summary>
        public static AlarmSettings alarmSetting = new AlarmSettings();

        /// <summary>
        /// Set only where the over-price flag is armed; while it is null the timer does nothing.
        /// </summary>
        private static BidTaskResult lastBidTaskResult = null;

        /// <summary>
        ///     初始化出价结果预警管理类
        /// </summary>
        public static void iniAlarmManager()
        {
            try
            {
                #region 账户预警设置

                // Flags are built here for accounts present at initialisation; accounts added
                // later get the same flags when their first result is consumed.
                foreach (var accountId in AppGlobal.CurrentAccounts.AccountIDs)
                {
                    accountStatusConfig[accountId] = NewAccountStatusConfig();
                }

                #endregion

                #region 消费线程

                // The consuming loop does not return while the collection is open, so it needs its
                // own thread, and a background thread does not keep the process alive.
                var thread = new Thread(BidTaskResultConsumer);
                thread.IsBackground = true;
                thread.Start();

                #endregion

                #region 定时发送预警

                // The null check keeps a second call from adding another timer; 3600000 ms is one
                // hour, used both as the first delay and as the period.
                if (backTimer == null)
                    backTimer = new Timer(TimerCallBackSend, null, 3600000, 3600000);

                #endregion
            }
            catch (Exception ex)
            {
                Pro.BidShenma.Common.BidShenmaLog.BidShenma.Print.Error("初始化预警管理类 iniAlarmManager:" , ex);
            }
        }

        /// <summary>
        ///     出价结果消费线程
        /// </summary>
        private static void BidTaskResultConsumer()
        {
            try
            {
                // Time of the last accepted result per account, used for the one-minute throttle.
                var accountAlarmDate = new Dictionary<long, DateTime>();
                // Time the over-price flag was last armed per account, used for the one-hour
                // limit.
                var priceArmDate = new Dictionary<long, DateTime>();
                foreach (var item in bidTaskResultCcollection.GetConsumingEnumerable())
                {
                    var accountId = item.AccountId;
                    alarmSetting = BidSystemSetConfig.MBidSystemConfig.AlarmSetting;

                    #region 判断是否需要预警（可以输出其他日志，用于排查预警问题）

                    // Seeding one minute back lets the first result through: for FinishTime
                    // 10:00:00 the stored time is 09:59:00, the limit becomes 10:00:00, and
                    // 10:00:00 is not earlier than that.
                    if (!accountAlarmDate.ContainsKey(accountId)) //构造初始时间
                        accountAlarmDate[accountId] = item.FinishTime.AddMinutes(-1);

                    // Results earlier than one minute after the last accepted one are dropped
                    // entirely, including ones that would set the flags again, and they do not
                    // move the stored time; after accepting 10:00:00, a result at 10:00:30 is
                    // dropped and one at 10:01:00 is accepted.
                    if (item.FinishTime < accountAlarmDate[accountId].AddMinutes(1)) //上一次预警发送时间1分钟内不预警
                        continue;
                    accountAlarmDate[accountId] = item.FinishTime;
                    // Accounts not present at initialisation get fresh flags here, before the
                    // switch indexes them.
                    if (!accountStatusConfig.ContainsKey(accountId))
                        accountStatusConfig[accountId] = NewAccountStatusConfig();

                    #endregion

                    // Each error case calls SendAlarm only when its setting is on, and SendAlarm
                    // then decides from the flag whether anything is actually sent.
                    switch (item.ResStatus)
                    {
                        #region 判断预警

                        case BidEnum.ECompleteStatus.ERROR_PasswordError:
                            if (alarmSetting.PasswordError) SendAlarm(item);
                            break;
                        case BidEnum.ECompleteStatus.ERROR_TokenError:
                            if (alarmSetting.TokenError) SendAlarm(item);
                            break;
                        case BidEnum.ECompleteStatus.ErrBudget:
                            if (alarmSetting.BudgetInsufficient) SendAlarm(item);
                            break;
                        case BidEnum.ECompleteStatus.ErrBalance:
                            if (alarmSetting.BalanceInsufficient) SendAlarm(item);
                            break;
                        case BidEnum.ECompleteStatus.ERROR_PlanQuotaInsufficient:
                            if (alarmSetting.PlanBudgetInsufficient) SendAlarm(item);
                            break;
                        case BidEnum.ECompleteStatus.ERROR_UserQuotaInsufficient:
                            if (alarmSetting.QuotaInsufficient) SendAlarm(item);
                            break;
                        case BidEnum.ECompleteStatus.ERROR_OverOneRankPrice:
                            // The over-price flag starts false, so an over-price result arms it
                            // and records the result, at most once an hour per account; the
                            // SendAlarm call below then finds the flag true and sends once, after
                            // which SendAlarm clears it again.
                            if (!accountStatusConfig[accountId][item.ResStatus] && (!priceArmDate.ContainsKey(accountId) || item.FinishTime >= priceArmDate[accountId].AddHours(1)))
                            {
                                //只有未出过预警的时候，才能进行预警提示
                                accountStatusConfig[accountId][item.ResStatus] = true;
                                lastBidTaskResult = item;//记录最后一次超价结果，供定时预警使用
                                priceArmDate[accountId] = item.FinishTime;
                            }

                            if (alarmSetting.AboveAlarmPrice) SendAlarm(item);
                            break;

                        #endregion

                        #region 重置预警状态（成功出价的状态）

                        case BidEnum.ECompleteStatus.ERROR_OverTogetherRankPrice:
                        case BidEnum.ECompleteStatus.ERROR_OverBidPrice:
                        // Every other status, including the two over-price kinds listed, sets all
                        // six error flags back to true so the next failure of each kind alarms
                        // again; the over-price flag is left as it is.
                        default:
                            accountStatusConfig[accountId][BidEnum.ECompleteStatus.ERROR_PasswordError] = true;
                            accountStatusConfig[accountId][BidEnum.ECompleteStatus.ERROR_TokenError] = true;
                            accountStatusConfig[accountId][BidEnum.ECompleteStatus.ErrBudget] = true;
                            accountStatusConfig[accountId][BidEnum.ECompleteStatus.ErrBalance] = true;
                            accountStatusConfig[accountId][BidEnum.ECompleteStatus.ERROR_PlanQuotaInsufficient] = true;
                            accountStatusConfig[accountId][BidEnum.ECompleteStatus.ERROR_UserQuotaInsufficient] = true;
                            break;
                            #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch sits outside the loop, so an exception while handling one result is
                // logged and consumption of the collection stops.
                Pro.BidShenma.Common.BidShenmaLog.BidShenma.Print.Error("异常:" , ex);
            }
        }

        /// <summary>
        /// Fresh flags: the six error statuses start true so their first occurrence alarms, while
        /// the over-price flag starts false and must first be armed by the consumer.
        /// </summary>
        private static Dictionary<BidEnum.ECompleteStatus, bool> NewAccountStatusConfig()
        {
            var dict = new Dictionary<BidEnum.ECompleteStatus, bool>();
            dict[BidEnum.ECompleteStatus.ERROR_PasswordError] = true; //密码错误
            dict[BidEnum.ECompleteStatus.ERROR_TokenError] = true; //Token错误
            dict[BidEnum.ECompleteStatus.ErrBudget] = true; //预算不足
            dict[BidEnum.ECompleteStatus.ErrBalance] = true; //余额不足
            dict[BidEnum.ECompleteStatus.ERROR_PlanQuotaInsufficient] = true; //账户预算不足
            dict[BidEnum.ECompleteStatus.ERROR_UserQuotaInsufficient] = true; //用户配额不足
            dict[BidEnum.ECompleteStatus.ERROR_OverOneRankPrice] = false; //出价超首位竞争对手      false 只警报一次
            return dict;
        }

        /// <summary>
        ///     出价预警（发送消息并更新界面）
        /// </summary>
        /// <param name="bidTaskResult"></param>
        private static void SendAlarm(BidTaskResult bidTaskResult)
        {
            try
            {
                var accountId = bidTaskResult.AccountId;
                var status = bidTaskResult.ResStatus;
                // Indexing assumes both the account and the status are present; a missing key
                // throws, is logged below, and nothing is sent.
                if (accountStatusConfig[accountId][status])
                {
                    // SendNotice catches its own errors, so a failed send still leads to the UI
                    // update and to the flag being cleared.
                    SendNotice(accountId, status);
                    var updateEvent = new BidUpdateUIEvent(EBidUpdateUIType.BidAlarm);
                    OperatorUI.UpdateUI(bidTaskResult, updateEvent);
                    // Clearing the flag keeps repeats of this status silent until the consumer
                    // sets it again, through the default branch for errors or by arming it again
                    // for over-price.
                    accountStatusConfig[accountId][status] = false;
                }
            }
            catch (Exception ex)
            {
                Pro.BidShenma.Common.BidShenmaLog.BidShenma.Print.Error("出价预警异常:", ex);
            }
        }

        /// <summary>
        ///     最后一次出价预警回调
        /// </summary>
        /// <param name="state"></param>
        private static void TimerCallBackSend(object state)
        {
            try
            {
                if (lastBidTaskResult==null) return;
                // Sends only while the recorded over-price result's flag is still true, meaning it
                // was armed but not yet cleared by SendAlarm, and no UI update happens on this
                // path; the result stays recorded, so later ticks check it again.
                if (alarmSetting.AboveAlarmPrice && accountStatusConfig[lastBidTaskResult.AccountId][lastBidTaskResult.ResStatus])
                {
                    //只有前面消费者线程处理过的状态才能进行预警提示
                    SendNotice(lastBidTaskResult.AccountId, lastBidTaskResult.ResStatus);
                    accountStatusConfig[lastBidTaskResult.AccountId][lastBidTaskResult.ResStatus] = false;//发送报警内容后，重置状态
                }
            }
            catch (Exception ex)
            {
                Pro.BidShenma.Common.BidShenmaLog.BidShenma.Print.Error("异常:" , ex);
            }
        }

        /// <summary>
        ///     发送预警消息
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="status"></param>
        private static void SendNotice(long accountId, BidEnum.ECompleteStatus status)
        {
            try
            {
                // Fills the notice from the current user, the account's name looked up by id, the
                // local time formatted as yyyy-MM-dd HH:mm:ss and the data attached to the status,
                // then hands it to UserService.SendNotice.
                var weixin = new Weixin_WarnNotice();
                weixin.uid =AppGlobal.CurrentUser.Uid;
                weixin.tt = "出价预警提示";
                weixin.nm =AppGlobal.CurrentAccounts[accountId].AccountName;
                weixin.dt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                weixin.ds = status.GetAttachBinderData();
                weixin.pt = Jw.Common.EPlatform.BIDCUBE;
                weixin.aid = accountId;
                weixin.bs = "";
                var api = new UserService();
                var msg = api.SendNotice(weixin);
            }
            catch (Exception ex)
            {
                Pro.BidShenma.Common.BidShenmaLog.BidShenma.Print.Error("发送预警消息异常:", ex);
            }
        }
    }

    #endregion

    #region 出价消息实体

    public class BidTaskResult
    {
        /// <summary>
        /// Defaults to the creation time, which the consumer's one-minute and one-hour checks then
        /// use if a producer leaves it unset.
        /// </summary>
        private DateTime _FinishTime = DateTime.Now;
        private BidEnum.ECompleteStatus _ResStatus = default(BidEnum.ECompleteStatus);
        private long _keywordId = 0;
        public long _accountId = 0;

        public DateTime FinishTime
        {
            get => _FinishTime;
            set => _FinishTime = value;
        }

        public BidEnum.ECompleteStatus ResStatus
        {
            get => _ResStatus;
            set => _ResStatus = value;
        }

        public long KeywordId
        {
            get => _keywordId;
            set => _keywordId = value;
        }

        /// <summary>
        /// Key for all per-account state in BidResultAlarmManager: throttle times, arming times and
        /// alarm flags.
        /// </summary>
        public long AccountId
        {
            get => _accountId;
            set => _accountId = value;
        }
    }

    #endregion
}
