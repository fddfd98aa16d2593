/*
 * Keeps a shared pool of logged-in preview accounts, logs them in, and hands them out one at a
 * time to callers that need an account to run a request. AddAccount puts each login on a
 * first-in-first-out task queue, and addAccount calls Logon under a lock, then stores the result
 * in ActiveAccounts. Accounts whose login ends in DelayLogin go into a blocking collection. A
 * background thread drains that collection through ReLoginAccount, which feeds the account back
 * into AddAccount. GetActiveAccount marks accounts Busy and buffers them in queueResult, and
 * UpdateExecAccountState returns them to Normal or another state after use. All state is static
 * and shared by every caller.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Windows;
using Pro.Bidding.Enum;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.BidManager.Model;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.Config;
using Pro.Common;
using ReLoginParams = System.Collections.Generic.Dictionary<string, object>;
#endregion

namespace Pro.BidQH360.BidManager
{
    public class TQueueAccount
    {
        #region 属性
        /// <summary>
        /// 重新登录间隔时间 3分钟
        /// </summary>
        public static int PCReLoginDelayInterval = 180000;

        /// <summary>
        /// 预览操作 间隔时间 1秒钟
        /// </summary>
        public static int ProRequestInterval = 1;

        /// <summary>
        ///    先进先出 处理消息队列
        /// </summary>
        private static readonly FIFOTaskQueueManager taskManager = new FIFOTaskQueueManager();
        /// <summary>
        /// 是否是新的登录模式
        /// </summary>
        internal static bool IsNewLogon = true;
        /// <summary>
        /// 延迟登录账户队列
        /// </summary>
        private static readonly BlockingCollection<MLoginAccount> delayLoginTasks = new BlockingCollection<MLoginAccount>();

        /// <summary>
        /// 活跃账户池
        /// </summary>
        private static readonly ConcurrentDictionary<string, MLoginAccount> ActiveAccounts = new ConcurrentDictionary<string, MLoginAccount>();

        /// <summary>
        ///  重新登录延迟登录线程
        /// </summary>
        private static Thread ReLoginThread = null;
        /// <summary>
        /// Holds accounts that GetActiveAccount has already switched to Busy but not yet returned.
        /// Later calls hand these out before scanning the pool again.
        /// </summary>
        private static readonly ConcurrentQueue<MLoginAccount> queueResult = new ConcurrentQueue<MLoginAccount>();
        /// <summary>
        /// Performs the remote login when IsNewLogon is false.
        /// </summary>
        private static readonly PlatformQH360Logon LogonAccountApi = new PlatformQH360Logon();
        /// <summary>
        /// 登录锁
        /// </summary>
        private static readonly object lockObject = new object();
        #endregion

        #region 函数

        /// <summary>
        /// 添加活跃账户明细 系统初始化
        /// </summary>
        /// <param name="loginAccount"></param>
        public static void AddAccount(MLoginAccount loginAccount)
        {
            // The relogin consumer thread is created on the first AddAccount call. It is a
            // background thread, so it does not keep the process alive.
            if (ReLoginThread == null)
            {
                ReLoginThread = new Thread(CheckThread);
                ReLoginThread.IsBackground = true;
                ReLoginThread.Start();
            }
            //放入队列
            var task = new FIFOTaskItem(addAccount, new object[] { loginAccount });
            // The login itself runs later on the task manager, not on the caller's thread.
            taskManager.AddTask(task);
        }
        /// <summary>
        /// 添加活跃账户
        /// </summary>
        /// <param name="c"></param>
        private static void addAccount(object[] c)
        {
            MLoginAccount loginAccount = null;
            try
            {
                // An empty or null argument array, or an account without a name, is ignored
                // silently.
                if (c == null || c.Length == 0) return;
                loginAccount = c[0] as MLoginAccount;
                if (loginAccount == null || string.IsNullOrEmpty(loginAccount.AccountName))
                {
                    return;
                }
                // Only preview or unknown-channel accounts are logged in, and only when the
                // current permission allows viewing. Any other account is dropped without being
                // stored.
                if(AppGlobal.Permission.IsView && (loginAccount.ChannelType== AccountChannelType.PreviewAccount|| loginAccount.ChannelType == AccountChannelType.UnKnow))
                {
                    MLoginAccount p=null;
                    lock (lockObject)
                    {
                        // Returns without logging in or storing anything when LogonAccountManager
                        // reports an account is already logged on.
                        if (LogonAccountManager.IsLogonAccount()) return;
                        p = Logon(loginAccount);
                    }
                    // Logon may return a password from the login response. This copies it back
                    // into the caller's object so the caller sees it too.
                    if (p.Status == AccountState.Normal)
                    {
                        loginAccount.Password = p.Password;
                    }
                    // IsDeleted is checked after the login, which may have waited, so an account
                    // removed meanwhile is not put back into the pool.
                    if (!loginAccount.IsDeleted)
                    {
                        ActiveAccounts[p.ItemId] = p;
                        if (IsNewLogon)
                        {
                            // All four aliases point to the same object, so a status change made
                            // through any key is seen under every key.
                            ActiveAccounts[p.ItemId + "_API"] = p;
                                ActiveAccounts[p.ItemId + "_QHSP"] = p;
                                ActiveAccounts[p.ItemId + "_QHSD"] = p;
                                ActiveAccounts[p.ItemId + "_Send"] = p;
                        }

                        // DelayLogin comes from a login error or an unrecognised login result.
                        // Queuing it here makes CheckThread retry through ReLoginAccount.
                        if (p.Status == AccountState.DelayLogin)
                            delayLoginTasks.Add(p);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so one bad account does not stop the FIFO
                // queue.
                if (loginAccount != null)
                    BidQH360Log.BidQH360.Print.Error($"重新登录:{loginAccount.AccountName} 出现异常-", ex);
                else
                    BidQH360Log.BidQH360.Print.Error($"重新登录 出现异常", ex);
            }
        }


        /// <summary>
        ///  检查延迟账户线程 重新登录被锁定的账户
        /// </summary>
        private static void CheckThread(object c)
        {
            // Loops for the life of the process. An exception in one relogin is logged and the
            // loop goes on to the next queued account.
            while (true)
            {
                try
                {
                    var p = delayLoginTasks.Take();
                    ReLoginAccount(p.AccountName, p.ChannelType,p.AccountID);
                }
                catch (Exception ex)
                {
                    BidQH360Log.Common.Print.Error(ex);
                }
            }
        }

        /// <summary>
        /// 重新构建账户
        /// </summary>
        private static MLoginAccount Logon(MLoginAccount c)
        {
            // The result is always a new object with the PreviewAccount channel, whatever channel
            // the input had. Only the fields copied below carry over.
            var myAccountInf = new MLoginAccount(c.AccountName, AccountChannelType.PreviewAccount,c.AccountID);
            try
            {
                LogonResult myLogonModel = null;
                myAccountInf.AccountName = c.AccountName;
                myAccountInf.Password = c.Password;
                myAccountInf.Status = AccountState.UnLogin;
                myAccountInf.LoginType = c.LoginType;
                myAccountInf.LoginTime = c.LoginTime;
                myAccountInf.Phone = c.Phone;
                // In the new mode the account is marked Normal at once and its stored cookies are
                // set to null. No remote login takes place.
                if (IsNewLogon)
                {
                    myAccountInf.Status = AccountState.Normal;
                    LogonAccountManager.SetCookies(myAccountInf.AccountName, null);

                    return myAccountInf;
                }

                // An account LogonAccountManager already knows as logged in is reported to the UI
                // as logged in and returned as Normal without a new login.
                if (LogonAccountManager.IsLogon(c.AccountName))
                {
                    myAccountInf.Status = AccountState.Normal;
                    // Dispatcher.Invoke runs the status update synchronously on the UI thread, so
                    // this worker thread waits until the UI has been updated.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        AppGlobal.SetAddSpeedAcountStatus(
                            myAccountInf.AccountID,
                            myAccountInf.AccountName, myAccountInf.Password, myAccountInf.Phone,
                            ESpeedAccountLoginStatus.已经登录);
                    });
                    return myAccountInf;
                }
                // Only non-preview inputs wait here. The remaining time is PCReLoginDelayInterval
                // minus the value derived from LoginTime. For example, if GetDateTimeTicks gives
                // 60000, then 180000 - 60000 = 120000, which means 120 one-second sleeps.
                if (c.ChannelType != AccountChannelType.PreviewAccount)
                {
                    var ticksSpan = Math.Abs(MyTools.GetDateTimeTicks(c.LoginTime));
                    ticksSpan = PCReLoginDelayInterval - ticksSpan;
                    if (ticksSpan > 0)
                    {
                        while (ticksSpan > 0)
                        {
                            ticksSpan -= 1000;
                            // Removal is checked once per second, so a deleted account stops
                            // waiting within about a second and comes back as DisLogin.
                            if (c.IsDeleted)
                            {
                                myAccountInf.Status = AccountState.DisLogin;
                                return myAccountInf;
                            }
                            Thread.Sleep(1000);
                        }
                    }
                }
                // Hidden accounts use the hidden login type. Every other login type logs in as a
                // bound account.
                var mLoginType = ELoginType.绑定账户登录;
                if (c.LoginType == AccountLoginType.HideAccount)
                {
                    mLoginType = ELoginType.隐藏账户登录;
                }
                var queueLogin = new LoginModel
                {
                    AccountID=myAccountInf.AccountID,
                    LoginName = myAccountInf.AccountName,
                    LoginPassword = myAccountInf.Password,
                    LoginType = mLoginType,
                    Phone = myAccountInf.Phone,
                    IsCanChangeName = false,
                };
                //新模式登录
                myLogonModel = LogonAccountApi.Logon(queueLogin);
                // LoginTime is stamped whatever the outcome, so a later non-preview relogin
                // measures its wait from this attempt.
                myAccountInf.LoginTime = DateTime.Now;
                if (myLogonModel.State == LogonState.登录成功)
                {
                    myAccountInf.Status = AccountState.Normal;
                    // On success the password returned by the server replaces the one that was
                    // sent.
                    myAccountInf.Password = myLogonModel.LoginPWD;
                    BidQH360Log.BidQH360.Print.Error($"登录预览账户成功：{myAccountInf.AccountName}");
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        AppGlobal.SetAddSpeedAcountStatus(
                           myLogonModel.AccountID,
                            myAccountInf.AccountName, myAccountInf.Password, myAccountInf.Phone,
                            ESpeedAccountLoginStatus.已经登录);
                    });
                }
                else if (myLogonModel.State == LogonState.登录错误)
                {
                    // A plain login error becomes DelayLogin, which addAccount queues for
                    // CheckThread to retry.
                    myAccountInf.Status = AccountState.DelayLogin;
                    BidQH360Log.BidQH360.Print.Error($"登录预览账户失败DelayLogin：{myAccountInf.AccountName}");
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        AppGlobal.SetAddSpeedAcountStatus(
                            myLogonModel.AccountID,
                             myAccountInf.AccountName, myAccountInf.Password, myAccountInf.Phone,
                             ESpeedAccountLoginStatus.尝试登录中);
                    });
                }
                else if (myLogonModel.State == LogonState.账户已禁用)
                {
                    myAccountInf.Status = AccountState.DisLogin;
                    BidQH360Log.BidQH360.Print.Error($"登录预览账户失败DisLogin：{myAccountInf.AccountName}");
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        AppGlobal.SetAddSpeedAcountStatus(
                            myLogonModel.AccountID,
                            myAccountInf.AccountName, myAccountInf.Password, myAccountInf.Phone,
                            ESpeedAccountLoginStatus.账户被暂停);
                    });
                }
                else if (myLogonModel.State == LogonState.API登录错误)
                {
                    // ErrorLogin accounts are skipped by GetActiveAccount and are not queued for
                    // relogin here.
                    myAccountInf.Status = AccountState.ErrorLogin;
                    BidQH360Log.BidQH360.Print.Error($"登录预览账户失败ErrorLogin：{myAccountInf.AccountName}");
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        AppGlobal.SetAddSpeedAcountStatus(
                            myLogonModel.AccountID,
                            myAccountInf.AccountName, myAccountInf.Password, myAccountInf.Phone,
                            ESpeedAccountLoginStatus.登录错误);
                    });

                }
                else
                {
                    BidQH360Log.BidQH360.Print.Error($"登录预览账户失败：{myAccountInf.AccountName}");
                    // For any other result the stored logon is deleted and the account is set to
                    // DelayLogin, so it gets retried like a login error.
                    myAccountInf.ErrorCount = 0;
                    LogonAccountManager.DeleteLogon(myAccountInf.AccountName);
                    myAccountInf.Status = AccountState.DelayLogin;
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        AppGlobal.SetAddSpeedAcountStatus(
                            myLogonModel.AccountID,
                            myAccountInf.AccountName, myAccountInf.Password, myAccountInf.Phone,
                            ESpeedAccountLoginStatus.未登录);
                    });
                }
            }
            catch (Exception ex)
            {
                // An exception during login, including one raised in the UI callback, leaves the
                // account as ErrorLogin.
                myAccountInf.Status = AccountState.ErrorLogin;
                BidQH360Log.BidQH360.Print.Error("账户[" + c.AccountName + "]登录失败，原因：" + ex);
            }
            return myAccountInf;
        }


        /// <summary>
        /// 重新登录账户
        /// </summary>
        public static void ReLoginAccount(string accountName, AccountChannelType chanelType, long accountid)
        {
            if (string.IsNullOrEmpty(accountName)) return;
            // The temporary object exists only to compute the ItemId key that the pool uses for
            // this name, channel and id.
            var account = new MLoginAccount(accountName, chanelType, accountid);            
            // The stored logon is deleted even when the account is not in the pool. Nothing else
            // happens in that case.
            LogonAccountManager.DeleteLogon(accountName);
            if (ActiveAccounts.ContainsKey(account.ItemId))
            {
                ActiveAccounts[account.ItemId].Status = AccountState.UnLogin;
                // LoginTime is moved one hour into the past before requeueing. Logon derives its
                // pre-login wait from this field.
                ActiveAccounts[account.ItemId].LoginTime = DateTime.Now.AddHours(-1);
                // The pooled object is requeued through AddAccount, so the relogin goes through
                // the same permission, lock and login steps as a first login.
                AddAccount(ActiveAccounts[account.ItemId]);
                BidQH360Log.BidQH360.Print.Error("添加重新登录账户成功：" + accountName);
            }
        }

        /// <summary>
        /// 移除活跃账户
        /// </summary>
        /// <param name="ItemId"></param>
        public static void RemoveAccount(string ItemId)
        {
            MLoginAccount outAccount = null;
            if (ActiveAccounts.ContainsKey(ItemId))
            {
                ActiveAccounts.TryRemove(ItemId, out outAccount);
                // Marking the removed object deleted makes a login that is still waiting in Logon
                // give up, and stops addAccount from adding it back.
                outAccount.IsDeleted = true;
            }
        }

        /// <summary>
        /// 移除账户 和渠道无关
        /// </summary>
        /// <param name="accountName"></param>
        /// <param name="accountid"></param>
        public static void RemoveAccount(string accountName,long accountid)
        {

           // Only the preview-channel entry is marked deleted. The other keys removed below are
           // just taken out of the pool.
           var item= new MLoginAccount(accountName, AccountChannelType.PreviewAccount,accountid).ItemId;
            MLoginAccount outAccount = null;
            if (ActiveAccounts.ContainsKey(item))
            {
                ActiveAccounts.TryRemove(item, out outAccount);
                outAccount.IsDeleted = true;
            }

            // Removes the four new-mode aliases of the preview key. Keys that are not present are
            // ignored by TryRemove.
            foreach (var suffix in new[] { "_API", "_QHSP", "_QHSD", "_Send" })
                ActiveAccounts.TryRemove(item + suffix, out outAccount);

            // Also removes any ProSeverAccount and ApiAccount entries for the same name and id, so
            // the removal covers all three channels.
            var item2 = new MLoginAccount(accountName, AccountChannelType.ProSeverAccount, accountid).ItemId;
            if (ActiveAccounts.ContainsKey(item2))
                ActiveAccounts.TryRemove(item2, out outAccount);

            var item3 = new MLoginAccount(accountName, AccountChannelType.ApiAccount, accountid).ItemId;
            if (ActiveAccounts.ContainsKey(item3))
                ActiveAccounts.TryRemove(item3, out outAccount);

        }

        /// <summary>
        /// 取得一个可以执行的账户
        /// </summary>
        /// <returns>账户名字</returns>
        public static MLoginAccount GetActiveAccount()
        {
            try
            {
                MLoginAccount outAccount = null;
                //先处理处于可执行状态的账户
                if (queueResult.Count > 0 && queueResult.TryDequeue(out outAccount)) return outAccount;
                // Because aliases share one object, the first key visited flips it to Busy. Its
                // other keys then see Busy and fall through, so it is queued only once per scan.
                foreach (var accountItem in ActiveAccounts)
                {
                    MLoginAccount account = accountItem.Value;
                    //请求限制 账户进入延迟模式
                    if (account.Status == AccountState.RequestDelay)
                    {
                        //延迟结束了 请求预览次数小于10 就开始 切换状态
                        var ticksSpan = Math.Abs(MyTools.GetDateTimeTicks(account.ExecTime));
                        // Accounts still within ProRequestInterval of their last execution are
                        // skipped for this pass.
                        ticksSpan = ProRequestInterval - ticksSpan;
                        if (ticksSpan > 0)
                        {
                            continue;
                        }
                        // After ten or more request-limit reports in a row, the calling thread
                        // sleeps ten seconds before the account is considered again.
                        if (account.RequestDelayNumber >= 10)
                            Thread.Sleep(10000);
                    }
                    if (account.ChannelType == AccountChannelType.PreviewAccount)
                    {
                        if (account.Status == AccountState.Normal || account.Status == AccountState.RequestDelay)
                        {
                            double ticksSpan = Math.Abs((DateTime.Now - account.ExecTime).TotalMilliseconds);
                            // Returns null for the whole call, not just this account, as soon as
                            // one preview account was used less than ProRequestInterval
                            // milliseconds ago.
                            if (ProRequestInterval > ticksSpan)
                                return null;
                            // Once the gap has passed, a RequestDelay preview account is treated
                            // as Normal again and can be handed out below.
                            account.Status = AccountState.Normal;
                        }
                    }

                    if (account.Status == AccountState.Normal)
                    {
                        account.Status = AccountState.Busy;
                        // Busy keeps this account from being picked again until
                        // UpdateExecAccountState sets it back to Normal.
                        queueResult.Enqueue(account);
                    }
                    else if (account.Status == AccountState.Error || account.Status == AccountState.ErrorLogin)
                    {
                        continue;
                    }
                    else if (account.Status == AccountState.TodayDisenabled)
                    {
                        // Only the minute fields are compared. For example, 10:05 against 10:08
                        // gives 3 and the account is requeued, while 10:05 against 11:06 gives 1
                        // and it is not.
                        if (Math.Abs(account.ExecTime.Minute - DateTime.Now.Minute) > 2)
                        {
                            account.Status = AccountState.Busy;
                            queueResult.Enqueue(account);
                        }
                    }
                }

                // Only one account is returned per call. Any others queued during the scan stay
                // Busy in queueResult for later calls.
                if (queueResult.Count > 0 && queueResult.TryDequeue(out outAccount))
                    return outAccount;
            }
            catch (Exception err)
            {
                BidQH360Log.BidQH360.Print.Error($"获取一个可用账户失败", err);
            }
            return null;
        }

        /// <summary>
        /// 更新账户状态
        /// </summary>
        /// <param name="ItemId"></param>
        /// <param name="state"></param>
        public static void UpdateExecAccountState(string ItemId, AccountState state)
        {
            try
            {
                MLoginAccount account;
                if (!ActiveAccounts.TryGetValue(ItemId, out account)) return;
                // ExecTime is stamped on every update. GetActiveAccount measures its request
                // spacing from this time.
                account.ExecTime = DateTime.Now;
                // Normal and Busy both put the account back into the pool as Normal. Every other
                // state is stored as given.
                if (state == AccountState.Normal || state == AccountState.Busy)
                    account.Status = AccountState.Normal;
                else
                    account.Status = state;
                //重置请求时间
                if (account.ChannelType == AccountChannelType.PreviewAccount)
                {
                    if (state == AccountState.RequestDelay)
                    {
                        // Each consecutive request-limit report adds one. At ten, GetActiveAccount
                        // starts sleeping before it reuses the account.
                        account.RequestDelayNumber++;
                    }
                    else if (state == AccountState.DelayLogin || state == AccountState.UnLogin)
                    {
                        account.RequestDelayNumber = 0;
                        // A preview account that reports it is logged out is reset and immediately
                        // requeued for login.
                        ReLoginAccount(account.AccountName, AccountChannelType.PreviewAccount, account.AccountID);
                    }
                    else
                    {
                        // Any other reported state ends the request-limit streak.
                        account.RequestDelayNumber = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error("更新账号状态出错", ex);
            }
        }

        #region 判断账户是否可以继续请求
        /// <summary>
        /// 判断账户是否可以继续请求
        /// </summary>
        /// <param name="c"></param>
        private static bool checkAccountTimeInterval(MLoginAccount c)
        {
            // Returns true once enough time has passed since ExecTime: 2000 for a RequestDelay
            // account, 500 for any other state, measured in MyTools.GetDateTimeTicks units.
            var randomValue = 1000;
            var r = new Random();
            // Next(2, 6) yields 2 to 5. If that matches the previous draw it is bumped by one, so
            // 6 is possible. The result is stored in nowRandomNumber.
            var p = r.Next(2, 6);
            if (p == nowRandomNumber) p++;
            nowRandomNumber = p;
            if (c.Status == AccountState.RequestDelay)
                randomValue = 2000;
            else
                randomValue = 500;
            var ticksSpan = Math.Abs(MyTools.GetDateTimeTicks(c.ExecTime));
            if (randomValue > ticksSpan) return false;
            return true;
        }
        /// <summary>
        /// Holds the last value drawn in checkAccountTimeInterval and starts at 2.
        /// </summary>
        private static int nowRandomNumber = 2;

        #endregion

        /// <summary>
        /// 解析账户cookie 并且更新到 特殊登录处 cookie
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static object analysisCookiesWork(object c)
        {
            string loginName = string.Empty;
            try
            {
                // Expects a dictionary that holds both the login name under AccountCookie and the
                // incoming cookies under DefaultCookieKey. If either is missing, it returns null.
                var param = c as ReLoginParams;
                if (param == null) return null;
                if (!param.ContainsKey(TaskConstKey.AccountCookie) ||
                    !param.ContainsKey(TaskConstKey.DefaultCookieKey)) return null;
                var cookies = param[TaskConstKey.DefaultCookieKey] as CookieCollection;
                loginName = param[TaskConstKey.AccountCookie].ToString();

                // When no cookies are configured for this login name, the incoming cookies are
                // only logged, and null is returned instead of the collection.
                var lCookies = LoginAccountCookieConfigCore.GetAccountCookieByName(loginName);
                if (lCookies == null || lCookies.Cookies.Count <= 0)
                {
                    printTestLogin(loginName, cookies);
                    return null;
                }
                // Each configured cookie overwrites the value of an incoming cookie with the same
                // name, matched case-insensitively. A configured cookie with no match is appended.
                foreach (var l in lCookies.Cookies)
                {
                    bool result = false;
                    var cc = l.Value.GetCookie();
                    foreach (Cookie c1 in cookies)
                    {
                        if (cc.Name.ToLower() == c1.Name.ToLower())
                        {
                            c1.Value = cc.Value;
                            result = true;
                            break;
                        }
                    }

                    if (!result)
                    {
                        cookies.Add(cc);
                    }
                }
                //打印验证
                printTestLogin(loginName, cookies);
                // Returns the same CookieCollection instance it received, now modified in place.
                return cookies;
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error($"账户[{loginName}]解析cookies文件失败,请检查文件",ex);
                return null;
            }
        }

        /// <summary>
        /// 打印本次使用的cookie 检测人工登录是否重复
        /// </summary>
        /// <param name="loginName"></param>
        private static void printTestLogin(string loginName,CookieCollection curCookie)
        {
            try
            {
                var cookieStr = string.Empty;
                var workCookieStr = string.Empty;
                // Cookie names are sorted into work cookies and other cookies using the
                // per-account configuration. Only names are logged, never values.
                foreach(Cookie c in curCookie)
                {
                    if (LoginAccountCookieConfigCore.IsWorkCookie(loginName,c))
                        workCookieStr += c.Name + ";";
                    else
                        cookieStr += c.Name + ";";
                }
                BidQH360Log.Platform.Print.Error($"{loginName} 登录工作Cookie{workCookieStr} ,原始Cookie{cookieStr}");
            }
            catch(Exception ex)
            {
                // A logging failure is logged and swallowed, so it never breaks the cookie merge
                // that called it.
                BidQH360Log.BidQH360.Print.Error($"账户[{loginName}]输出人工登录错误信息失败", ex);
            }

        }

        #endregion
    }
}
