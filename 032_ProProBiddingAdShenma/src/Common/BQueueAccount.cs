/*
 * Keeps a shared pool of bidding accounts, each logged in over a PC channel, an API channel or
 * both, and hands them out one at a time. AddAccount logs an account in and stores it by Itemid. A
 * one-shot timer, created on the first add and re-armed by its own callback, then walks the pool
 * under LockAccount 200 ms after each pass ends. Each pass queues Normal accounts whose interval
 * has passed, starts a background login thread for UnLogin or DelayLogin ones, and revives
 * TodayDisenabled API accounts on a new day or token change. GetActiveAccount dequeues an account
 * and marks it Busy.
 */
using Pro.PromotePlatformShenma.MyClass;
namespace Pro.ProBiddingAd.Shenma.Common
{
    using Pro.Common;
    using Pro.Log;
    using Pro.Model.Enum;
    using Pro.ProjectInterfaces;
    using Pro.PromotePlatformShenma;
    using Pro.PromotePlatformShenma.BidModel;
    using Pro.ProShenma.Manager;
    using System;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// All state is static, so every caller in the process shares one account pool, one queue and
    /// one timer.
    /// </summary>
    public class BQueueAccount
    {
        /// <summary>
        /// 轮换间隔
        /// </summary>
        public static int APIRequestInterval=1000;

        /// <summary>
        /// 登录尝试次数
        /// </summary>
        public static int APILoginAttempt = 3;

        /// <summary>
        /// 重新登录等待时间
        /// </summary>
        public static int APIReLoginDelayInterval = 180 * 1000;

        /// <summary>
        /// 轮换间隔
        /// </summary>
        public static int PCRequestInterval=3000;

        /// <summary>
        /// 轮换间隔
        /// </summary>
        public static int PCProRequestInterval = 5000;

        /// <summary>
        /// 登录尝试次数
        /// </summary>
        public static int PCLoginAttempt = 3;

        /// <summary>
        /// 重新登录等待时间
        /// </summary>
        public static int PCReLoginDelayInterval = 180 * 1000;

        /// <summary>
        /// 同步锁
        /// </summary>
        public static object LockAccount = "Pro.ProBiddingAd.Baidu.BQueueAccount_LockAccount";

        /// <summary>
        /// 正在运行的账户列表
        /// </summary>
        private static Dictionary<string, MAccountInf> dicUserAccount = new Dictionary<string, MAccountInf>();
        
        
        /// <summary>
        /// 活跃的账户队列
        /// </summary>
        private static Queue<string> activeAccountQueue = new Queue<string>();

        /// <summary>
        /// 出队时间间隔
        /// </summary>
        private static int QueueTimeInterval = 1000;
        
        /// <summary>
        /// 初始化时间
        /// </summary>
        public static DateTime FirstRunTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
        /// <summary>
        /// Set from outside to make the next worker pass revive TodayDisenabled API accounts even
        /// on the same day; the worker clears it again once such an account is seen.
        /// </summary>
        public static bool IsTokenChanged = false;
        /// <summary>
        /// One-shot timer created lazily by AddAccount(MAccountInf); its period is -1 and
        /// AccountQueueTask_DoWork re-arms it at the end of each run, so two runs never overlap.
        /// </summary>
        private static Timer TimerTaskManager = null;

        /// <summary>
        /// 增加一个账户
        /// </summary>
        /// <param name="item"></param>
        public static void AddAccount(ISettingItem item,AccountLoginType loginType)
        {
            // Any exception from either login is logged and swallowed, so a failure in the PC
            // branch also skips the API branch for this call.
            try
            {
                // Both logins run while LockAccount is held, so GetActiveAccount and the worker
                // wait until they finish; the nested AddAccount call takes the same lock again,
                // which a Monitor allows on the same thread.
                lock (LockAccount)
                {
                    // The key is built the same way as MAccountInf.Itemid (user name plus channel
                    // name), so an account already in the pool for this channel is not logged in
                    // twice.
                    if ((ProjectMain.BiddingManager.IsPreview)&&(!dicUserAccount.ContainsKey(item.AccountName + AccountChannelType.ShenmaAccount.ToString())))
                    {
                        MAccountInf pcMAccountInf = GetPCLoginAccount(item.AccountName, item.AccountPassword,loginType);
                        if ((pcMAccountInf != null) && (pcMAccountInf.AccountState == AccountState.Normal))
                        {
                            // The item keeps the password the login left in the account, and the
                            // API branch below then starts from that password.
                            item.AccountPassword = pcMAccountInf.Password;
                        }

                        // Stored whatever its state: a DelayLogin account is retried by the
                        // worker, while an ErrorLogin account matches no case in the worker's
                        // switch and stays out of the queue.
                        AddAccount(pcMAccountInf);
                    }

                    if ((ProjectMain.BiddingManager.IsRankApi)&&(!dicUserAccount.ContainsKey(item.AccountName + AccountChannelType.ApiAccount.ToString())))
                    {
                        MAccountInf apiMAccountInf = GetAPILoginAccount(item,loginType);
                        if ((apiMAccountInf != null) && (apiMAccountInf.AccountState == AccountState.Normal))
                        {
                            item.AccountPassword = apiMAccountInf.Password;
                        }

                        AddAccount(apiMAccountInf);
                    }
                }
            }
            catch (Exception exception)
            {
                MyLog.PromotePlatformBaidu.Print.Error("增加调价账户[" + item.AccountName + "]失败", exception);
            }
            
        }

        /// <summary>
        /// Adds or replaces an entry keyed by Itemid and makes sure the worker timer exists; its
        /// first run fires QueueTimeInterval (1000 ms) after the first call. A null account only
        /// starts the timer.
        /// </summary>
        public static void AddAccount(MAccountInf accountInf)
        {
            if (TimerTaskManager == null)
            {
                TimerTaskManager=new Timer(AccountQueueTask_DoWork,false,QueueTimeInterval,-1);
            }

            if (accountInf!=null)
            {
                // LockAccount, which the worker enumerates under, so writes made here are excluded
                // from that enumeration.
                lock (LockAccount)
                {
                    // The indexer assignment means a second account with the same Itemid replaces
                    // the first instead of throwing.
                    dicUserAccount[accountInf.Itemid] = accountInf;
                }
            }
        }

        //设置账户为重新登录
        public static void SetReLoginAccount(MAccountInf myAccountInf)
        {
            if (myAccountInf == null)
            {
                return;
            }
            lock (LockAccount)
            {
                // The login helper is reset for this user name whichever channel the account
                // belongs to.
                BidLoginHelper bidLoginHelper = new BidLoginHelper();
                bidLoginHelper.ResetAccount(myAccountInf.UserName); //登录重置
                MyLog.PromotePlatformShenma.Print.Error("设置账户为重新登录状态,并重新登录账户："+myAccountInf.UserName);
                if (dicUserAccount.ContainsKey(myAccountInf.Itemid))
                {
                    // UnLogin makes the next worker pass start a DelayLoginAccount thread, which
                    // waits out the relogin delay counted from LoginTime. The state is set on the
                    // stored entry, which may be a different instance from the argument when the
                    // Itemid matches.
                    dicUserAccount[myAccountInf.Itemid].AccountState = AccountState.UnLogin;
                }
            }
        }

        /// <summary>
        /// 获取用户PC登录账户的信息
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private static MAccountInf GetPCLoginAccount(string userName,string password,AccountLoginType loginType)
        {
            // Returns a new MAccountInf on every call, never null: Normal if the helper already
            // holds a session for the user or the login succeeds, DelayLogin if the login reports
            // the account locked, and ErrorLogin for every other result.
            BidLoginHelper accountLogin = new BidLoginHelper();
            MAccountInf mInf = new MAccountInf(userName, password, AccountChannelType.ShenmaAccount, AccountState.UnLogin);
            mInf.AccountLoginType = loginType;
            // LoginTime is where DelayLoginAccount starts counting the relogin wait.
            mInf.LoginTime = DateTime.Now;
            //判断是否已有登录的账户
            if (accountLogin.IsLoginAccount(userName))
            {
                mInf.AccountState = AccountState.Normal;
                return mInf;
            }
            else
            {
                //登录
                LoginAccount mLoginAccount = new LoginAccount { AccountName = userName, Password = password, LoginType = EShenmaLogin.ELoginType.PowWin8 };
                EShenmaLogin.LogonState logonResult = accountLogin.Login(mLoginAccount);
                if (logonResult == EShenmaLogin.LogonState.成功)
                {
                    mInf.AccountState = AccountState.Normal;
                    // Copied back from the login request, which the call may have changed;
                    // AddAccount then writes it into the setting item.
                    mInf.Password = mLoginAccount.Password; //重置密码
                    return mInf;
                }
                else if (logonResult == EShenmaLogin.LogonState.已锁定)
                {
                    mInf.AccountState = AccountState.DelayLogin;
                    return mInf;
                }
                else
                {
                   mInf.AccountState = AccountState.ErrorLogin;
                   return mInf;
                }
            }
        }

        /// <summary>
        /// 获取用户API登录账户的信息
        /// </summary>
        /// <param name="item"></param>
        /// <param name="loginType"></param>
        /// <returns></returns>
        private static MAccountInf GetAPILoginAccount(ISettingItem item, AccountLoginType loginType)
        {
            // The command manager is keyed by the item's AccountID under the API account type.
            ComandManager comandManager = new ComandManager(new Pro.Model.DBKey { Key = item.AccountID, Type = Pro.Model.DBType.BiddingShenmaAPIAccount }, DataType.Api2_之前版本的login);
           
                MAccountInf mInf = new MAccountInf(item.AccountName, item.AccountPassword, AccountChannelType.ApiAccount, AccountState.UnLogin);
                mInf.AccountLoginType = loginType;
                // Kept so DelayLoginAccount can call this method again with the same item.
                mInf.SettingItem = item; //重新登录时检查Token
                mInf.LoginTime = DateTime.Now;
                //判断是否已有登录的账户
                if (comandManager.CheckAccessTokenComand(item, true))
                {
                    mInf.AccountState = AccountState.Normal;
                    return mInf;
                }
                else
                {
                    // A failed token check gives DelayLogin, never ErrorLogin; only the retry
                    // count in DelayLoginAccount turns an API account into ErrorLogin.
                    mInf.AccountState = AccountState.DelayLogin; //登录延时
                    return mInf;
                }
            
        }


        /// <param name="Itemid"></param>
        public static void RemoveAccount(string Itemid)
        {
            // Only the dictionary changes; an id for this account still in the queue is dropped
            // later by GetActiveAccount, which then returns null.
            lock (LockAccount)
            {
                if (dicUserAccount.ContainsKey(Itemid))
                {
                    dicUserAccount.Remove(Itemid);
                }
            }
        }

        /// <summary>
        /// 从队列中获取一个账户
        /// </summary>
        /// <returns></returns>
        public static MAccountInf GetActiveAccount()
        {
            lock (LockAccount)
            {
                string accountId;
                // Returns null when the queue is empty, when the dequeued id is empty, or when the
                // id no longer has an entry, so callers must handle null on every call.
                if (activeAccountQueue.Count > 0)
                {
                    accountId = activeAccountQueue.Dequeue();
                    if (string.IsNullOrEmpty(accountId))
                    {
                        return null;
                    }

                    if (dicUserAccount.ContainsKey(accountId))
                    {
                        // Busy keeps the worker from queuing it again; the account only returns to
                        // the queue once its state is set back to Normal elsewhere and
                        // ExecDateTime is old enough.
                        dicUserAccount[accountId].AccountState =AccountState.Busy; //忙
                        return dicUserAccount[accountId];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 账户任务管理队列
        /// </summary>
        /// <param name="sender"></param>
        private static void AccountQueueTask_DoWork(object sender)
        {
            // Delay before the next run; the finally block re-arms the one-shot timer with it even
            // after an exception.
            int time = 200;
            try
            {
                lock (LockAccount)
                {
                    bool _flag = false;
                    int day = DateTime.Now.Day;
                    // Read once so every TodayDisenabled account in this pass sees the same value,
                    // even after IsTokenChanged is cleared inside the loop.
                    bool tokenChanged = IsTokenChanged;

                    foreach (KeyValuePair<string, MAccountInf> item in dicUserAccount)
                    {
                        MAccountInf accountInf = item.Value;
                        switch (accountInf.AccountState)
                        {
                            case AccountState.Normal:
                                // An account is queued at most once, and only after its channel's
                                // interval has passed since ExecDateTime; e.g. a PC account last
                                // run 2000 ms ago is skipped because PCRequestInterval is 3000.
                                if ((validAccountTime(accountInf)) && 
                                    (!activeAccountQueue.Contains(accountInf.Itemid)))
                                {
                                    activeAccountQueue.Enqueue(accountInf.Itemid);
                                }
                                break;
                            case AccountState.DelayLogin:
                            case AccountState.UnLogin:
                                //登录账户
                                accountInf.AccountState = AccountState.Busy;
                                Thread thread=new Thread(new ParameterizedThreadStart(DelayLoginAccount));
                                thread.IsBackground = true;
                                thread.Start(accountInf);
                                break;
                            case AccountState.TodayDisenabled:
                                //已出价完毕，当日已花费完毕
                                if ((FirstRunTime.Day!=day) || (tokenChanged))
                                {
                                    _flag = true;
                                    IsTokenChanged = false;
                                    if (accountInf.AccountChannelType == AccountChannelType.ApiAccount)
                                    {
                                        accountInf.AccountState = AccountState.Normal;
                                    }
                                }
                                break;
                        }
                    }

                    if (_flag)
                    {
                        // Moving FirstRunTime to now makes later passes on the same day leave
                        // TodayDisenabled accounts alone until the day changes again.
                        FirstRunTime = DateTime.Now; 
                    }
                }
            }
            catch (Exception exception)
            {
                // An exception, e.g. from validAccountTime for an unsupported channel, ends the
                // pass early, so accounts after it in the dictionary wait for the next run.
                MyLog.BiddingShenma.Print.Error("AccountQueueTask_DoWork is error", exception);
            }
            finally
            {
                TimerTaskManager.Change(time, -1);
            }
        }

        private static void DelayLoginAccount(object mAccountInf)
        {
            MAccountInf myAccountInf = mAccountInf as MAccountInf;
            try
            {
                if (myAccountInf.AccountChannelType == AccountChannelType.ShenmaAccount)
                {
                    //PC登录账户登录步骤
                    //1、等待3分钟
                    //2、登录
                    //3、尝试登录次数加一
                    //4、获取当前状态  
                    //   a、登录成功，当前状态设置为正常
                    //   b、登录次数大于N次,当前状态设置为错误
                    //   c、再次登录，当前状态设置为延时登录

                    long tims=Pro.Common.MyTools.GetDateTimeTicks(myAccountInf.LoginTime);
                    // The elapsed value is treated as milliseconds since LoginTime: e.g. 60000
                    // gives a 120000 ms sleep, while 200000 skips the wait. This runs on its own
                    // background thread and holds no lock while sleeping.
                    if (tims < PCReLoginDelayInterval)
                    {
                        Thread.Sleep(Convert.ToInt32(PCReLoginDelayInterval - tims));  //延时
                    }
                    MAccountInf accountInf = GetPCLoginAccount(myAccountInf.UserName, myAccountInf.Password, myAccountInf.AccountLoginType);
                    if (accountInf.AccountState == AccountState.Normal)
                    {
                        myAccountInf.AccountState = AccountState.Normal;
                    }
                    else if (accountInf.AccountState == AccountState.DelayLogin)
                    {
                        // A locked account is retried after another delay without raising
                        // ErrorNumber, so this path never reaches ErrorLogin.
                        myAccountInf.AccountState = AccountState.DelayLogin;
                    }
                    else
                    {
                        // ErrorNumber is checked before it is raised: with PCLoginAttempt 3,
                        // failures at counts 0, 1 and 2 give DelayLogin and the fourth failed
                        // retry gives ErrorLogin.
                        if (myAccountInf.ErrorNumber >= PCLoginAttempt)
                        {
                            myAccountInf.AccountState = AccountState.ErrorLogin;
                        }
                        else
                        {
                            myAccountInf.AccountState = AccountState.DelayLogin;
                        }
                        myAccountInf.ErrorNumber += 1;
                    }
                }
                else if (myAccountInf.AccountChannelType == AccountChannelType.ApiAccount)
                {
                    // API accounts wait APIReLoginDelayInterval from LoginTime, check the token
                    // again and reach ErrorLogin only after APILoginAttempt failed retries.
                    long tims = Pro.Common.MyTools.GetDateTimeTicks(myAccountInf.LoginTime);
                    if (tims < APIReLoginDelayInterval)
                    {
                        Thread.Sleep(Convert.ToInt32(APIReLoginDelayInterval - tims));  //延时
                    }
                    // Rechecks the token with the SettingItem stored when the account was first
                    // built.
                    MAccountInf accountInf = GetAPILoginAccount(myAccountInf.SettingItem, myAccountInf.AccountLoginType);
                    if (accountInf.AccountState == AccountState.Normal)
                    {
                        myAccountInf.AccountState = AccountState.Normal;
                    }
                    else
                    {
                        if (myAccountInf.ErrorNumber >= APILoginAttempt)
                        {
                            myAccountInf.AccountState = AccountState.ErrorLogin;
                        }
                        else
                        {
                            myAccountInf.AccountState = AccountState.DelayLogin;
                        }
                        myAccountInf.ErrorNumber += 1;
                    }
                }
                else
                {
                    // This lands in the catch below, so an account of any other channel type
                    // becomes ErrorLogin.
                    throw new Exception("未知的登录账户类型！");
                }

               // Set after the attempt, so the next wait is counted from now; on the exception
               // path LoginTime keeps its old value.
               myAccountInf.LoginTime = DateTime.Now;//更新时间
            }
            catch (Exception ex)
            {
                // ErrorLogin has no case in the worker's switch, so after an exception the account
                // is not retried until SetReLoginAccount or another caller changes its state.
                myAccountInf.AccountState = AccountState.ErrorLogin;
                MyLog.PromotePlatformBaidu.Print.Error("登录账户失败 DelayLoginAccount", ex);
            }
        }

       

        /// <summary>
        /// 每个账户轮换的时间差进行判断
        /// </summary>
        private static bool validAccountTime(MAccountInf myAccountInf)
        {
            // Each channel has its own minimum gap since ExecDateTime: 1000 for API, 3000 for PC
            // and 5000 for ProSeverAccount; ExecDateTime starts one day in the past, so a new
            // account passes at once.
            long ticks = Pro.Common.MyTools.GetDateTimeTicks(myAccountInf.ExecDateTime);
            if (myAccountInf.AccountChannelType == AccountChannelType.ApiAccount)
            {
                return (ticks >= BQueueAccount.APIRequestInterval);
            }
            else if (myAccountInf.AccountChannelType == AccountChannelType.ShenmaAccount)
            {
                return (ticks >= BQueueAccount.PCRequestInterval);
            }
            else if (myAccountInf.AccountChannelType == AccountChannelType.ProSeverAccount)
            {
                return (ticks >= BQueueAccount.PCProRequestInterval);
            }
            else
            {
                // Thrown from inside the worker's loop, where it is caught and logged for the
                // whole pass.
                throw new Exception("不支持【AccountChannelType】");
            }
        }
    }

    /// <summary>
    /// Mutable record for one account on one channel; the worker, the login threads and
    /// GetActiveAccount's callers all change its AccountState, and its identity is Itemid.
    /// </summary>
    public class MAccountInf
    {
        public MAccountInf(string userName, string password, AccountChannelType type, AccountState state, double cost = 0)
        {
            UserName = userName;
            Password = password;
            Cost = cost;
            // Interval is tiered by daily cost; e.g. the default cost 0 gives 20 and a cost of
            // 7500 falls below 10000 and gives 16. Costs from 50000 up to just below 500000 give 8
            // in both of their tiers.
            if (cost < 2000)
            {
                Interval = 20;
            }
            else if (cost < 5000)
            {
                Interval = 18;
            }
            else if (cost < 10000)
            {
                Interval = 16;
            }
            else if (cost < 20000)
            {
                Interval = 15;
            }
            else if (cost < 30000)
            {
                Interval = 12;
            }
            else if (cost < 50000)
            {
                Interval = 10;
            }
            else if (cost < 100000)
            {
                Interval = 8;
            }
            else if (cost < 500000)
            {
                Interval = 8;
            }
            else if (cost >= 500000)
            {
                Interval = 6;
            }

            AccountChannelType = type;
            AccountState = state;
            // One day in the past so validAccountTime lets the account be queued on the first
            // worker pass.
            ExecDateTime = System.DateTime.Now.AddDays(-1);
        }

        /// <summary>
        /// 账户身份
        /// </summary>
        public string Itemid
        {
            get
            {
                // The dictionary key, and the basis of ToString, GetHashCode and Equals, so two
                // instances with the same name and channel compare equal.
                return UserName + AccountChannelType.ToString();
            }
        }
        /// <summary>
        /// 账户类型
        /// </summary>
        public AccountChannelType AccountChannelType { get; private set; }
        /// <summary>
        /// 账户状态
        /// </summary>
        public AccountState AccountState { get; set; }
        /// <summary>
        /// 账户用户名
        /// </summary>
        public string UserName { get; private set; }
        /// <summary>
        /// 账户密码
        /// </summary>
        public string Password { get; set;}
        /// <summary>
        /// 账户每日消费
        /// </summary>
        public double Cost { get; private set; }
        /// <summary>
        /// 间隔秒数
        /// </summary>
        public double Interval { get; set; }
        /// <summary>
        /// 错误次数
        /// </summary>
        public int ErrorNumber { get; set; }

        /// <summary>
        /// 执行时间
        /// </summary>
        public DateTime ExecDateTime { get; set; }
        /// <summary>
        /// 登录时间
        /// </summary>
        public DateTime LoginTime { get; set; }
        /// <summary>
        /// 登录类型
        /// </summary>
        public AccountLoginType AccountLoginType { get; set; }
        /// <summary>
        /// API账户的设置，重新登录时检查Token
        /// </summary>
        public ISettingItem SettingItem { get; set; }

        public override string ToString()
        {
            return this.Itemid;
        }

        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// Compares by string form, so any object whose ToString matches this Itemid counts as
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj.ToString() == this.ToString();
        }
    }
}
