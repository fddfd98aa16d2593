/*
 * Keeps a shared table of logged-in accounts, one entry per user name and channel, and hands ready
 * accounts to workers through a queue of ids. AddAccount logs a user in on each channel not yet
 * present and stores the results under their Itemid; the first call also starts a one-shot timer
 * that re-arms itself after each pass. Each pass of AccountQueueTask_DoWork queues Normal accounts
 * whose channel interval since ExecDateTime has elapsed. It also starts background re-login
 * threads for UnLogin or DelayLogin accounts while tasks exist, and reopens API accounts blocked
 * for the day. GetActiveAccount takes an id from the queue and marks its account Busy, so it is
 * not queued again until its state returns to Normal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.PromotePlatformBaidu;
using System.Threading;
using Pro.Model.ProConfig;
using Pro.Model.Bidding.Enum;
using Pro.Model;
using Pro.Common;
using Pro.Log;

namespace Pro.ProBiddingAd.Baidu.Common
{
    /// <summary>
    /// 所有托管账户队列
    /// API(请求间隔：25秒；登录失败错误尝次数：3次)
    /// PC(请求间隔：1秒；登录失败错误尝次数：3次)
    /// </summary>
    public class BQueueAccount
    {
        #region token队列

        #region ApI参数
        /// <summary>
        /// API访问验证句柄访问时差
        /// </summary>
        public static int APIRequestInterval = 25 * 1000;

        /// <summary>
        /// API登录尝试次数
        /// </summary>
        public static int APILoginAttempt = 3;

        /// <summary>
        /// API账户重新登录延期间隔，系统级时钟发生变化时，避免密集登录
        /// </summary>
        public static int APIReLoginDelayInterval = 3 * 60 * 1000;

        #endregion

        #region PC参数
        /// <summary>
        /// PC访问验证句柄访问时差
        /// </summary>
        public static int PCRequestInterval = 1000;

        /// <summary>
        /// PC程序访问句柄访问时差
        /// </summary>
        public static int PCProRequestInterval = 3 * 1000;

        /// <summary>
        /// PC登录尝试次数
        /// </summary>
        public static int PCLoginAttempt = 3;

        /// <summary>
        /// PC账户重新登录延期间隔，系统级时钟发生变化时，避免密集登录
        /// </summary>
        public static int PCReLoginDelayInterval = 1 * 60 * 1000;

        #endregion

        /// <summary>
        /// 线程锁
        /// </summary>
        public static object LockAccount = "Pro.ProBiddingAd.Baidu.BQueueAccount_LockAccount";

        /// <summary>
        /// 当前托管账户整列
        /// </summary>
        private static Dictionary<string, MAccountInf> dicUserAccount = new Dictionary<string, MAccountInf>();

        /// <summary>
        /// 激活账户队列
        /// </summary>
        private static Queue<string> activeAccountQueue = new Queue<string>(8);

        /// <summary>
        /// 队列线程工作时间周期
        /// </summary>
        private static int QueueTimeInterval = 1000;

        /// <summary>
        /// 队列任务
        /// </summary>
        private static Timer TimerTaskManager = null;

        /// <summary>
        /// 记录每天第一次运行时间
        /// </summary>
        public static DateTime FirstRunTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));

        /// <summary>
        /// 重置TOKEN标志
        /// </summary>
        public static bool IsTokenChanged = false;

        /// <summary>
        /// Logs in on each missing channel in the order FengchaoAccount, API, ProSever and stores
        /// every result whatever its state, so UnLogin or DelayLogin entries are retried later by
        /// the timer.
        /// </summary>
        public static void AddAccount(string userName, string password, AccountLoginType loginType)
        {
            try
            {
                lock (LockAccount)
                {
                    // The FengchaoAccount login is skipped entirely when
                    // MAccountCookieConfig.IsNoLoginFile is true; the key has the same form as
                    // Itemid, the user name followed by the channel name.
                    if (!MAccountCookieConfig.IsNoLoginFile && !dicUserAccount.ContainsKey(userName + AccountChannelType.FengchaoAccount.ToString()))
                    {
                        //登录pc账户
                        MAccountInf pcAccount = GetPCLoginAccount(userName, password, loginType);
                        if (pcAccount != null && pcAccount.AccountState == AccountState.Normal)
                        {
                            // The replaced password is also the one passed to the API and ProSever
                            // logins below.
                            password = pcAccount.Password;//为了账户登录窗口中能正确显示密码
                        }

                        AddAccount(pcAccount);
                    }

                    if (!dicUserAccount.ContainsKey(userName + AccountChannelType.ApiAccount.ToString()))
                    {
                        //登录API账户
                        MAccountInf apiAccount = GetAPILoginAccount(userName, password, loginType);
                        AddAccount(apiAccount);
                    }
                    if (!dicUserAccount.ContainsKey(userName + AccountChannelType.ProSeverAccount.ToString()))
                    {
                        //登录pro服务账户
                        MAccountInf pcProSeverAccount = GetProSeverAccount(userName, password, loginType);
                        AddAccount(pcProSeverAccount);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so channels added before the failure stay
                // in the table.
                MyLog.PromotePlatformBaidu.Print.Error("增加调价账户[" + userName + "]失败", ex);
            }
        }

        /// <summary>
        /// The timer is created on the first call even when accountInf is null; it fires once after
        /// 1000 and AccountQueueTask_DoWork re-arms it.
        /// </summary>
        public static void AddAccount(MAccountInf accountInf)
        {
            if (TimerTaskManager == null)
            {
                TimerTaskManager = new Timer(new TimerCallback(AccountQueueTask_DoWork), false, 1000, -1);
            }
            if (accountInf != null)
            {
                lock (LockAccount)
                lock (dicUserAccount)
                {
                    // The indexer replaces an existing entry with the same Itemid instead of
                    // throwing.
                    dicUserAccount[accountInf.Itemid] = accountInf;
                }
            }
        }

        /// <summary>
        /// 获取PC账户
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private static MAccountInf GetPCLoginAccount(string userName, string password, AccountLoginType loginType)
        {
            MAccountInf pcAccount = new MAccountInf(userName, password, AccountChannelType.FengchaoAccount, AccountState.UnLogin);
            pcAccount.AccountLoginType = loginType;
            // LoginTime is set now, and DelayLoginAccount measures its wait from it.
            pcAccount.LoginTime = DateTime.Now;

            // An already logged-on client counts as Normal without a new logon, and AccountID then
            // stays 0 from the constructor.
            if (MyServicePath.IsLogon(userName))
            {
                //client已经登录
                pcAccount.AccountState = AccountState.Normal;
            }
            else
            {
                ELoginType type = ELoginType.NormalLogin;
                // HideAccount maps to HandLogin, and every other login type uses NormalLogin.
                if (loginType == AccountLoginType.HideAccount)
                {
                    type = ELoginType.HandLogin;
                }
                LogonModel logon = new LogonModel()
                {
                    AccountName = userName,
                    AccountPassword = password,
                    LoginType = type
                };
                LogonModel logonModel = MyServicePath.Logon(logon);
                if (logonModel.State == LogonModel.EState.Succee)
                {
                    pcAccount.AccountState = AccountState.Normal;
                    pcAccount.Password = logonModel.AccountPassword;//为了账户登录窗口中能正确显示密码
                    pcAccount.AccountID = logonModel.Ucid;
                    MyLog.BiddingBaidu.Print.Error("凤巢账户登录成功：" + pcAccount.UserName);
                }
                else if (logonModel.State == LogonModel.EState.NotLogon)
                {
                    // A cancelled logon becomes DelayLogin and its stored logon is removed, so the
                    // timer tries again once there are tasks.
                    pcAccount.AccountState = AccountState.DelayLogin;
                    MyServicePath.DeleteLogon(pcAccount.UserName);
                    MyLog.BiddingBaidu.Print.Error("凤巢账户手动取消登录：" + pcAccount.UserName);
                }
                else
                {
                    MyLog.BiddingBaidu.Print.Error("凤巢账户登录失败：" + pcAccount.UserName);
                    // SetReLoginAccount marks the stored entry with this Itemid as UnLogin; on a
                    // first add no entry exists yet, so it only deletes the logon and logs. The
                    // returned object itself stays UnLogin.
                    pcAccount.ErrorNumber = 0;
                    SetReLoginAccount(pcAccount);
                }
            }
            return pcAccount;
        }

        /// <summary>
        /// 获取API账户
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private static MAccountInf GetAPILoginAccount(string userName, string password, AccountLoginType loginType)
        {
            long accountId = 0;
            // retValue starts at 3, so an account that fails ValidAccount ends as ErrorLogin.
            int retValue = 3;
            MBAcountAddOfJeson dormitory = new MBAcountAddOfJeson
            {
                AccountName = userName,
                Password = password
            };
            if (BidAddacountConfig.ValidAccount(dormitory, out accountId))
            {
                // A result of 0 gives Normal, 1 gives TodayDisenabled, and any other value gives
                // ErrorLogin.
                retValue = BidAddacountConfig.ValidbidAccount(dormitory);
            }

            MAccountInf apiAccount = new MAccountInf(userName, password, AccountChannelType.ApiAccount, AccountState.UnLogin, accountId);
            apiAccount.AccountLoginType = loginType;
            apiAccount.LoginTime = DateTime.Now;
            if (retValue == 0)
            {
                apiAccount.AccountState = AccountState.Normal;
                apiAccount.AccountID = accountId;
            }
            else if (retValue == 1)
            {
                // TodayDisenabled accounts wait until the timer sees a new day of the month or
                // IsTokenChanged.
                apiAccount.AccountState = AccountState.TodayDisenabled;
            }
            else
            {
                apiAccount.AccountState = AccountState.ErrorLogin;
            }
            return apiAccount;
        }

        /// <summary>
        /// 获取专属账户
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private static MAccountInf GetProSeverAccount(string userName, string password, AccountLoginType loginType)
        {
            int retValue = 3;
            long accountId = 0;
            // accountId, still 0, is passed as the accountId argument; the real id is set only on
            // success.
            MAccountInf proSeverAccount = new MAccountInf(userName, password, AccountChannelType.ProSeverAccount, AccountState.UnLogin, accountId);
            proSeverAccount.AccountLoginType = loginType;
            proSeverAccount.LoginTime = DateTime.Now;
            MBAcountAddOfJeson dormitory = new MBAcountAddOfJeson
            {
                AccountName = userName,
                Password = password
            };
            if (BidAddacountConfig.ValidAccount(dormitory, out accountId))
            {
                retValue = BidAddacountConfig.ValidbidAccount(dormitory);
            }
            // This is the same check as the API channel, but a result of 1 also counts as Normal
            // here.
            if (retValue == 0 || retValue == 1)
            {
                proSeverAccount.AccountState = AccountState.Normal;
                proSeverAccount.AccountID = accountId;
            }
            else
            {
                proSeverAccount.AccountState = AccountState.ErrorLogin;
            }
            return proSeverAccount;
        }

        /// <summary>
        /// Writers take LockAccount and then dicUserAccount, so readers under either lock are safe.
        /// </summary>
        public static void RemoveAccount(string Itemid)
        {
            lock (LockAccount)
            lock (dicUserAccount)
            {
                if (dicUserAccount.ContainsKey(Itemid))
                {
                    // An id already in activeAccountQueue stays there; GetActiveAccount drops it
                    // later because the key is gone.
                    dicUserAccount.Remove(Itemid);
                }
            }
        }

        /// <summary>
        /// 从激活账户队列中读取账户
        /// </summary>
        /// <returns></returns>
        public static MAccountInf GetActiveAccount()
        {
            // Returns at most one account per call. The dequeued id is discarded even when it
            // gives null, and the timer queues it again on a later pass if it is still Normal.
            lock (activeAccountQueue)
            lock (dicUserAccount)
            {
                if (activeAccountQueue.Count > 0)
                {
                    string Itemid = activeAccountQueue.Dequeue();
                    if (string.IsNullOrEmpty(Itemid))
                    {
                        return null;
                    }
                    // An id whose account was removed or is no longer Normal, for example Busy or
                    // Logining, is skipped.
                    if (!dicUserAccount.ContainsKey(Itemid) || dicUserAccount[Itemid].AccountState != AccountState.Normal)
                    {
                        return null;
                    }
                    if (dicUserAccount.ContainsKey(Itemid))
                    {
                        // Busy keeps the timer from queuing this account again until something
                        // sets it back to Normal.
                        dicUserAccount[Itemid].AccountState = AccountState.Busy;
                        return dicUserAccount[Itemid];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 监控账户队列后台线程任务
        /// </summary>
        /// <param name="sender"></param>
        private static void AccountQueueTask_DoWork(object sender)
        {
            // sleeptime is fixed, so the next pass starts 1000 after this one ends, not on a fixed
            // schedule.
            int sleeptime = 1000;
            try
            {
                // The whole pass holds LockAccount, so AddAccount, RemoveAccount and
                // SetReLoginAccount wait until it finishes.
                lock (LockAccount)
                {
                    bool isRest = false;//是否重置账户状态
                    int nDayOfMonth = DateTime.Now.Day;

                    foreach (KeyValuePair<string, MAccountInf> kvp in dicUserAccount)
                    {
                        MAccountInf account = kvp.Value;

                        switch (account.AccountState)
                        {
                            case AccountState.Normal://激活账户队列
                                // Only accounts whose elapsed value since ExecDateTime reaches
                                // their channel interval are queued; the constructor starts
                                // ExecDateTime one day in the past.
                                if (validAccountTime(account))
                                {
                                    lock (activeAccountQueue)
                                    {
                                        // The Contains check keeps each id in the queue at most
                                        // once.
                                        if (!activeAccountQueue.Contains(account.Itemid))
                                        {
                                            activeAccountQueue.Enqueue(account.Itemid);
                                        }
                                    }
                                }
                                break;
                            case AccountState.DelayLogin://延期登录队列
                            case AccountState.UnLogin://未登录账户，重新登录，有任务集才开始登录
                                // Re-login starts only while BQueueGetPreview.CurrentTaskCount is
                                // positive; setting Logining first stops the next pass from
                                // starting a second thread for the same account.
                                if (BQueueGetPreview.CurrentTaskCount > 0)
                                {
                                    account.AccountState = AccountState.Logining;
                                    // Each login runs on its own background thread because
                                    // DelayLoginAccount may sleep for minutes before it tries.
                                    new Thread(new ParameterizedThreadStart(DelayLoginAccount)) { IsBackground = true }.Start(account);
                                }
                                break;
                            case AccountState.TodayDisenabled://API今天禁止使用
                                // Only the day of the month is compared; for example, FirstRunTime
                                // on day 5 and a pass on day 6 reopen the accounts.
                                if (FirstRunTime.Day != nDayOfMonth || IsTokenChanged)
                                {
                                    isRest = true;
                                    // The flag is cleared after the whole pass, and only API
                                    // accounts return to Normal.
                                    if (account.AccountChannelType == AccountChannelType.ApiAccount)//不再使用PC登录来访问API的悲剧陷阱
                                    {
                                        account.AccountState = AccountState.Normal;
                                    }
                                }
                                break;
                        }
                    }
                    if (isRest)//重置时间记录
                    {
                        // FirstRunTime now takes the current time instead of midnight, which is
                        // harmless because only its Day is compared.
                        FirstRunTime = DateTime.Now;
                        IsTokenChanged = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.PromotePlatformBaidu.Print.Error("动态获取账户后台任务处理线程", ex);
            }
            finally
            {
                // In finally, so the timer is re-armed even after an exception; a period of -1
                // makes each arming fire once, so passes never overlap.
                TimerTaskManager.Change(sleeptime, -1);
            }
        }

        /// <summary>
        /// 重新登录账户
        /// </summary>
        /// <param name="myAccountInf"></param>
        public static void SetReLoginAccount(MAccountInf myAccountInf)
        {
            if (myAccountInf == null)
            {
                return;
            }
            lock (LockAccount)
            {
                // The stored logon is deleted whether or not the account is in the table.
                MyServicePath.DeleteLogon(myAccountInf.UserName);
                if (dicUserAccount.ContainsKey(myAccountInf.Itemid))
                {
                    MyLog.BiddingBaidu.Print.Error("设置账户为重新登录状态,并重新登录账户：" + myAccountInf.UserName);
                    // Only the table's own entry is changed, so passing a different object with
                    // the same Itemid still resets the stored one.
                    dicUserAccount[myAccountInf.Itemid].AccountState = AccountState.UnLogin;
                }
                else
                {
                    MyLog.BiddingBaidu.Print.Error("账户登录失败,无法重新登录：" + myAccountInf.UserName);
                }
            }
        }

        /// <summary>
        /// 延期登录账户，防止系统时间发生变化实时重新登
        /// </summary>
        /// <param name="mAccountInf"></param>
        private static void DelayLoginAccount(object mAccountInf)
        {
            // The timer set the account to Logining before starting this thread. API accounts
            // leave as Normal, DelayLogin or ErrorLogin, and FengchaoAccount accounts leave as
            // Normal or DelayLogin; any other channel, including ProSeverAccount, reaches the
            // throw below and ends as ErrorLogin.
            MAccountInf myAccountInf = mAccountInf as MAccountInf;
            try
            {
                if (myAccountInf.AccountChannelType == AccountChannelType.ApiAccount)
                {
                    long iTime = MyTools.GetDateTimeTicks(myAccountInf.LoginTime);
                    // The wait lasts until APIReLoginDelayInterval has passed since LoginTime; for
                    // example, a derived value of 60000 gives a sleep of 180000 - 60000 = 120000.
                    if (iTime < APIReLoginDelayInterval)
                    {
                        Thread.Sleep(Convert.ToInt32(APIReLoginDelayInterval - iTime));
                    }
                    // The new object only supplies the outcome; the table entry itself is updated,
                    // so it keeps its identity.
                    MAccountInf apiAccount = GetAPILoginAccount(myAccountInf.UserName, myAccountInf.Password, myAccountInf.AccountLoginType);
                    if (apiAccount.AccountState == AccountState.Normal)
                    {
                        myAccountInf.ErrorNumber = 0;
                        myAccountInf.AccountState = AccountState.Normal;
                    }
                    else
                    {
                        // ErrorNumber is checked before it is incremented, so with APILoginAttempt
                        // at 3 the first three failures give DelayLogin and the fourth gives
                        // ErrorLogin, which the timer does not retry.
                        if (myAccountInf.ErrorNumber >= APILoginAttempt)
                        {
                            myAccountInf.AccountState = AccountState.ErrorLogin;
                        }
                        else
                        {
                            myAccountInf.AccountState = AccountState.DelayLogin;
                        }
                        ++myAccountInf.ErrorNumber;
                    }
                }
                else if (myAccountInf.AccountChannelType == AccountChannelType.FengchaoAccount)
                {
                    long iTime2 = MyTools.GetDateTimeTicks(myAccountInf.LoginTime);
                    // Same wait as the API branch, but with PCReLoginDelayInterval.
                    if (iTime2 < PCReLoginDelayInterval)
                    {
                        Thread.Sleep(Convert.ToInt32(PCReLoginDelayInterval - iTime2));
                    }

                    // On failure GetPCLoginAccount calls SetReLoginAccount, which sets this stored
                    // entry to UnLogin; the branches below then replace that state.
                    MAccountInf pcAccount = GetPCLoginAccount(myAccountInf.UserName, myAccountInf.Password, myAccountInf.AccountLoginType);
                    if (pcAccount.AccountState == AccountState.Normal)
                    {
                        myAccountInf.ErrorNumber = 0;
                        myAccountInf.AccountState = AccountState.Normal;
                    }
                    else if (pcAccount.AccountState == AccountState.DelayLogin)
                    {
                        myAccountInf.ErrorNumber = 0;
                        myAccountInf.AccountState = AccountState.DelayLogin;
                    }
                    else
                    {
                        // No attempt limit applies here: failures keep the account in DelayLogin
                        // while ErrorNumber grows.
                        myAccountInf.AccountState = AccountState.DelayLogin;
                        ++myAccountInf.ErrorNumber;
                    }
                }
                else
                {
                    throw new Exception("未知的登录账户类型！");
                }
                // LoginTime is refreshed after every attempt, and the next wait is measured from
                // it.
                myAccountInf.LoginTime = DateTime.Now;
            }
            catch (Exception ex)
            {
                myAccountInf.AccountState = AccountState.ErrorLogin;
                MyLog.PromotePlatformBaidu.Print.Error("登录账户失败 DelayLoginAccount", ex);
            }
        }

        /// <summary>
        /// 验证账户离下次访问是否到期
        /// </summary>
        /// <param name="myAccountInf"></param>
        /// <returns></returns>
        private static bool validAccountTime(MAccountInf myAccountInf)
        {
            // Chooses the gap by channel: APIRequestInterval, PCRequestInterval or
            // PCProRequestInterval. Any other channel throws; the timer pass catches that, so the
            // rest of that pass is skipped.
            long iTime = MyTools.GetDateTimeTicks(myAccountInf.ExecDateTime);
            if (myAccountInf.AccountChannelType == AccountChannelType.ApiAccount)
            {
                return iTime >= APIRequestInterval;
            }
            else if (myAccountInf.AccountChannelType == AccountChannelType.FengchaoAccount)
            {
                return iTime >= PCRequestInterval;
            }
            else if (myAccountInf.AccountChannelType == AccountChannelType.ProSeverAccount)
            {
                return iTime >= PCProRequestInterval;
            }
            throw new Exception("不支持【AccountChannelType】");
        }
        /// <summary>
        /// 判断传递的字符串是否已经存在账户
        /// </summary>
        /// <param name="accountName">账户名称</param>
        /// <returns></returns>
        public static bool IsExistsAccount(string accountName)
        {
            // Matching is by substring of the key, so "abc" also matches a key such as
            // "abcdApiAccount"; only the dictionary's monitor is taken.
            lock (dicUserAccount)
            {
                foreach (string key in dicUserAccount.Keys)
                {
                    if (key.Contains(accountName))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        #endregion
    }

    /// <summary>
    /// Identity is Itemid, and ToString, GetHashCode and Equals all use it, so two objects for the
    /// same user and channel are equal.
    /// </summary>
    public class MAccountInf
    {
        public MAccountInf(string userName, string password, AccountChannelType type, AccountState state, long accountId = 0)
        {
            this.UserName = userName;
            this.Password = password;
            this.AccountID = accountId;
            this.AccountChannelType = type;
            this.AccountState = state;
            // ExecDateTime starts one day in the past, and validAccountTime measures its first
            // interval from that point.
            this.ExecDateTime = System.DateTime.Now.AddDays(-1.0);
        }

        /// <summary>
        /// 主键
        /// </summary>
        public string Itemid
        {
            get
            {
                // For example, user "u1" on ApiAccount gives "u1ApiAccount", the same form
                // AddAccount builds for its ContainsKey checks.
                return this.UserName + this.AccountChannelType.ToString();
            }
        }

        public AccountChannelType AccountChannelType
        {
            get;
            private set;
        }

        private AccountState accountState;
        public AccountState AccountState
        {
            get
            {
                return this.accountState;
            }
            set
            {
                this.accountState = value;
            }
        }
        public string UserName
        {
            get;
            private set;
        }
        public string Password
        {
            get;
            set;
        }
        public double Interval
        {
            get;
            set;
        }
        public int ErrorNumber
        {
            get;
            set;
        }
        public int RequestDelayNumber
        {
            get;
            set;
        }
        public DateTime ExecDateTime
        {
            get;
            set;
        }
        public DateTime LoginTime
        {
            get;
            set;
        }
        public AccountLoginType AccountLoginType
        {
            get;
            set;
        }
        public long AccountID
        {
            get;
            internal set;
        }

        public override string ToString()
        {
            return this.Itemid;
        }
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // Compares the string form of obj with Itemid, so any object whose ToString equals the
            // Itemid counts as equal.
            return obj.ToString() == this.ToString();
        }
    }
}
