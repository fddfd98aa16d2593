/*
 * Keeps a static pool of Sogou platform login accounts, logs them in on background workers and
 * hands them out one at a time for requests. AddAccount queues AddAccountTask on a FIFO task
 * manager; that task logs the account in through GetLoginAccount, stores the result in m_LoginDict
 * by ItemId and, when the outcome is DelayLogin, pushes it onto m_LoginQueue. A dedicated thread
 * takes from that queue and feeds the account back through ReLoginAccount and AddAccount, where it
 * waits out a re-login delay. GetActiveAccount marks ready accounts Busy and returns them through
 * m_queAccount; callers report back through UpdateExecAccountState, which turns Busy into Normal,
 * records ExecTime and can force a re-login. RemoveAccount sets IsDeleted so pending login waits
 * stop.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Windows;
using Pro.BidSogou.BidManager.Enum;
using Pro.BidSogou.BidManager.Model;
using Pro.BidSogou.Common;
using Pro.BidSogou.Model.Config;
using Pro.BidSogou.Model.Common;
using Pro.Common;
using Pro.Bidding.Model.Common;

using Pro.PlatformSogou.Common;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.API;
using Pro.PlatformSogou;
using Jwsem.sogouapi.Domain;
using Jwsem.sogouapi.Model;
using Jwsem.sogouapi.Enum;
using Pro.PlatformSogou.Platform;
using Pro.BidSogou.BidManager;
using Pro.Bidding.Enum;
namespace Pro.BidSogou.BidManager
{
    /// <summary>
    /// All state is static, so every caller in the process shares one login dictionary, one retry
    /// queue and one handout queue.
    /// </summary>
    public class TQueueAccount
    {

        public static int APIRequestInterval = 25000; //API请求间隔
        public static int APILoginAttempt = 3; //登录尝试
        /// <summary>
        /// Wait in milliseconds (180000) that GetLoginAccountOfApi measures from the account's
        /// LoginTime before logging in again.
        /// </summary>
        public static int APIReLoginDelayInterval = 1000 * 60 * 3;  //重登录延时
        public static int PCRequestInterval = 1000;  //PC请求间隔
        public static int PCLoginAttempt = 3; //登录尝试
        /// <summary>
        /// Minimum spacing of 180000 ms between platform login attempts; GetLoginAccount counts it
        /// down from LoginTime in one-second steps so a removal can cut it short.
        /// </summary>
        public static int PCReLoginDelayInterval = 1000 * 60 * 3;  //重登录延时
        /// <summary>
        /// GetActiveAccount uses this 3000 ms as the pause after ExecTime before a non-platform
        /// account in RequestDelay is handed out again; platform accounts in RequestDelay go
        /// through LimitOfRequest instead.
        /// </summary>
        public static int ProRequestInterval = 3000;  //Pro请求间隔
        /// <summary>
        /// Login wait in milliseconds used by GetLoginAccountOfPro, measured from LoginTime.
        /// </summary>
        public static int ProReLoginDelayInterval = 1000 * 60 * 3;  //重登录延时 


        /// <summary>
        /// Receives the AddAccountTask items queued by AddAccount.
        /// </summary>
        private static FIFOTaskQueueManager m_FIFOLoginTaskManager = new FIFOTaskQueueManager();
        /// <summary>
        /// Accounts whose login ended in DelayLogin; Take in ThreadLoginTask blocks until one
        /// arrives.
        /// </summary>
        private static System.Collections.Concurrent.BlockingCollection<MLoginAccount> m_LoginQueue = new BlockingCollection<MLoginAccount>();      //登录Queue
        /// <summary>
        /// Master list of known accounts keyed by ItemId; GetActiveAccount scans it and the remove
        /// methods delete from it.
        /// </summary>
        private static System.Collections.Concurrent.ConcurrentDictionary<string, MLoginAccount> m_LoginDict = new ConcurrentDictionary<string, MLoginAccount>();    //登录账户
        /// <summary>
        /// Created on the first AddAccount call and not replaced afterwards.
        /// </summary>
        private static Thread m_LoginThread = null;
        /// <summary>
        /// 可用账号
        /// </summary>
        private static System.Collections.Concurrent.ConcurrentQueue<MLoginAccount> m_queAccount = new ConcurrentQueue<MLoginAccount>();
        /// <summary>
        /// Shared platform login client used by GetLoginAccount.
        /// </summary>
        private static ISogouPlatformLogin m_PlatformLogon = new SogouLogon();
        /// <summary>
        /// Last random second count chosen by LimitOfRequest; a new draw equal to it is bumped by
        /// one so consecutive waits differ. Starts at 2, so a first draw of 2 becomes 3.
        /// </summary>
        private static int m_iRequestInterval = 2;
        /// <summary>
        /// Starts the retry thread on first use, then hands the account to the task manager instead
        /// of logging in directly, so the login and its possible delay run inside AddAccountTask.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AddAccount(MLoginAccount loginAccount)
        {
            if (m_LoginThread == null)
            {
                m_LoginThread = new Thread(ThreadLoginTask);
                m_LoginThread.IsBackground = true;
                m_LoginThread.Start();
            }
            // The account rides in the object array that AddAccountTask unpacks from index 0.
            FIFOTaskItem item = new FIFOTaskItem(AddAccountTask, new object[] { loginAccount });
            m_FIFOLoginTaskManager.AddTask(item);
        }

        /// <summary>
        /// 增加账户 
        /// </summary>
        /// <param name="data"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AddAccountTask(object[] data)
        {
            // Does nothing unless Permission.IsView is set and the channel is PlatformAccount or
            // UnKnow; API and Pro accounts are not logged in here. The dictionary gets the new
            // object GetLoginAccount returns, not the one passed in, so re-adding an account
            // replaces its entry.
            MLoginAccount loginAccount = null;
            try
            {
                if (data == null || data.Length == 0) return;
                loginAccount = data[0] as MLoginAccount;
                if (loginAccount == null || string.IsNullOrEmpty(loginAccount.AccountName))
                {

                    return;
                }
                if (AppGlobal.Permission.IsView)
                {
                    if (loginAccount.ChannelType == AccountChannelType.PlatformAccount || loginAccount.ChannelType == AccountChannelType.UnKnow)
                    {
                        //UI 界面添加账户
                        MLoginAccount account = GetLoginAccount(loginAccount);
                        // Copies the possibly refreshed password back to the caller's object only
                        // when the login succeeded.
                        if (account.Status == AccountState.Normal)
                        {
                            loginAccount.Password = account.Password;
                        }
                        // If the passed object was marked deleted, for example by RemoveAccount
                        // while it waited in GetLoginAccount, the result is dropped rather than
                        // stored.
                        if (!loginAccount.IsDeleted)
                        {
                            m_LoginDict[account.ItemId] = account;
                            // DelayLogin results go to m_LoginQueue, which sends them back through
                            // ReLoginAccount; other failure states stay in the dictionary without
                            // a retry.
                            if (account.Status == AccountState.DelayLogin) m_LoginQueue.Add(account);
                        }
                    }
                }

            }
            catch (Exception exp)
            {
                if (loginAccount != null) BidSogouLog.BidSogou.Print.Error("账户：" + loginAccount.AccountName + "登录异常，", exp);
                else BidSogouLog.BidSogou.Print.Error("获取账户账户信息异常，", exp);
            }

        }

        /// <summary>
        /// 线程登录取出失败的
        /// </summary>
        /// <param name="c"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ThreadLoginTask(object c)
        {
            // Runs for the life of the process on a background thread: each account taken from
            // m_LoginQueue is re-logged in by name, channel and id, and the catch keeps one
            // failure from ending the loop.
            while (true)
            {
                try
                {
                    MLoginAccount model = m_LoginQueue.Take();
                    ReLoginAccount(model.AccountName, model.ChannelType, model.AccountID);
                }
                catch (Exception exp)
                {
                    BidSogouLog.BidSogou.Print.Error("线程登录取出失败的异常，", exp);
                }
            }
        }

        /// <summary>
        /// PC登录指定账户
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static MLoginAccount GetLoginAccount(MLoginAccount account)
        {
            // Builds a fresh copy that starts as UnLogin, returns it as Normal at once when a
            // stored cookie shows the account logged on, and otherwise waits out the re-login
            // delay and asks the platform to log in. Success gives Normal, an expired HideAccount
            // login or any unlisted state gives DelayLogin (retried through m_LoginQueue), Verify
            // gives DisLogin and an exception gives ErrorLogin.
            var retAccount = new MLoginAccount(account.AccountName, AccountChannelType.PlatformAccount, account.AccountID);
            try
            {
                retAccount.AccountName = account.AccountName;
                retAccount.Password = account.Password;
                retAccount.Status = AccountState.UnLogin;
                retAccount.LoginType = account.LoginType;
                retAccount.LoginTime = account.LoginTime;
                retAccount.Phone = account.Phone;
                retAccount.Question = account.Question;
                retAccount.QuestionID = account.QuestionID;

                //如果cookie存在，及直接返回
                if (PlatformSogouCookies.IsLogon(account.AccountID))
                {
                    retAccount.Status = AccountState.Normal;
                    // Dispatcher.Invoke runs the status update on the UI thread and blocks this
                    // worker until it completes; the four login outcomes below report the same
                    // way.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        AppGlobal.SetAddSpeedAcountStatus(retAccount.AccountID, retAccount.AccountName, retAccount.Password, retAccount.Phone, ESpeedAccountLoginStatus.LoginSucceeded);
                    }));//登陆成功
                    return retAccount;
                }

                // Accounts on the UnKnow channel log in without waiting; the copies this method
                // returns carry PlatformAccount, so a retry through ReLoginAccount, which passes
                // the stored copy, goes through this wait.
                if (account.ChannelType != AccountChannelType.UnKnow)
                {
                    //延时登录//处理异步时不会立马登录
                    long interval = Math.Abs(MyTools.GetDateTimeTicks(account.LoginTime));
                    // Example: if GetDateTimeTicks yields 60000 for LoginTime, 180000 - 60000
                    // leaves 120000, which is 120 one-second sleeps; a result of 180000 or more
                    // skips the wait.
                    interval = PCReLoginDelayInterval - interval;
                    if (interval > 0)
                    {
                        while (interval > 0)
                        {
                            interval -= 1000;
                            // Checked every second so RemoveAccount, which sets IsDeleted on the
                            // stored object that ReLoginAccount passes here, can abort the wait;
                            // the caller then gets DisLogin.
                            if (account.IsDeleted)
                            {
                                retAccount.Status = AccountState.DisLogin;
                                return retAccount;
                            }
                            Thread.Sleep(1000);
                        }
                    }

                }

                var loginType = Pro.PlatformSogou.ELoginType.HideAccount;
                // Every login type other than HideAccount is sent as SingleAccount.
                if (account.LoginType != AccountLoginType.HideAccount) loginType = Pro.PlatformSogou.ELoginType.SingleAccount;
                LoginModel model = new LoginModel() { AccountName = retAccount.AccountName, LoginName = retAccount.AccountName, AccountPassword = retAccount.Password, LoginType = loginType, Phone = retAccount.Phone, QuestionId = retAccount.QuestionID, Question = retAccount.Question };
                var myLogonModel = m_PlatformLogon.LoginPlatfrom(model);
                // Stamped whatever the outcome; the next retry's delay is measured from this
                // value.
                retAccount.LoginTime = DateTime.Now;
                if (myLogonModel.State == LogonState.Success)
                {
                    retAccount.Status = AccountState.Normal;
                    // The password returned by the platform replaces the one that was sent.
                    retAccount.Password = myLogonModel.AccountPassword;
                    PlatformSogouLog.PlatformSogou.Print.Error("平台：登录成功，账户：" + retAccount.AccountName);
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        //UI刷新当前账户
                        MBidAccount myBalance = AppGlobal.GetCurrentAccount(myLogonModel.AccountID);
                        if (myBalance != null)
                        {
                            myBalance.AccountOnlineStatus = myLogonModel.AccountState;
                            // Balance is shown as fixed-point with two decimals, e.g. 12.5 becomes
                            // 12.50.
                            myBalance.AccountBalance = myLogonModel.Balance.ToString("F2");
                        }
                        AppGlobal.SetAddSpeedAcountStatus(myLogonModel.AccountID, retAccount.AccountName, retAccount.Password, retAccount.Phone, ESpeedAccountLoginStatus.LoginSucceeded);
                    }));//登陆成功
                }
                else if (myLogonModel.State == LogonState.HideAccount_LoginIsExpired)
                {
                    retAccount.Status = AccountState.DelayLogin;
                    PlatformSogouLog.PlatformSogou.Print.Error("平台HideAccount_LoginIsExpired：延时登录，账户：" + retAccount.AccountName);
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        AppGlobal.SetAddSpeedAcountStatus(retAccount.AccountID, retAccount.AccountName, retAccount.Password, retAccount.Phone, ESpeedAccountLoginStatus.HideAccountLoginIsExpired);
                    }));//HideAccount登录已过期
                }
                else if (myLogonModel.State == LogonState.Verify)
                {
                    retAccount.Status = AccountState.DisLogin;
                    PlatformSogouLog.PlatformSogou.Print.Error("平台Verify：验证账户为空，账户：" + retAccount.AccountName);
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        AppGlobal.SetAddSpeedAcountStatus(retAccount.AccountID, retAccount.AccountName, retAccount.Password, retAccount.Phone, ESpeedAccountLoginStatus.NeedVerify);
                    }));
                }
                else
                {
                    PlatformSogouLog.PlatformSogou.Print.Error("平台Error：登录异常，账户：" + retAccount.AccountName);
                    // Clears the error counter and schedules a retry through DelayLogin.
                    retAccount.ErrorCount = 0;
                    retAccount.Status = AccountState.DelayLogin;
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        AppGlobal.SetAddSpeedAcountStatus(retAccount.AccountID, retAccount.AccountName, retAccount.Password, retAccount.Phone, ESpeedAccountLoginStatus.LoginError);
                    }));
                }
            }
            catch (Exception exp)
            {
                // ErrorLogin is not queued by AddAccountTask and is skipped by GetActiveAccount,
                // so after an exception the account stays idle until it is re-added or re-logged
                // in.
                retAccount.Status = AccountState.ErrorLogin;
                BidSogouLog.BidSogou.Print.Error("界面登录账户异常：" + account.AccountName + ",异常：" + exp);
            }
            return retAccount;
        }

        /// <summary>
        /// API登录指定账户
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static MLoginAccount GetLoginAccountOfApi(MLoginAccount account)
        {
            // Logs in over the API with the shared user token. An entry already stored under this
            // ItemId with Normal status is returned as is, skipping the login. Otherwise the call
            // sleeps out APIReLoginDelayInterval from LoginTime in one block, with no deletion
            // check, then maps AccountOrPasswordError and RequestError to ErrorLogin with zero
            // balance, Success to Normal with Balance taken from Cost, and any other state to
            // DelayLogin.
            var retLog = new MLoginAccount(account.AccountName, AccountChannelType.ApiAccount, account.AccountID);
            try
            {
                //如果字典存在当前账户，需判断账户状态,如果为启动,则返回当前账户
                if (m_LoginDict.ContainsKey(retLog.ItemId) && m_LoginDict[retLog.ItemId].Status == AccountState.Normal)
                {
                    return m_LoginDict[retLog.ItemId];
                }

                //重登录延时
                if (account.ChannelType != AccountChannelType.UnKnow)
                {
                    long interval = Math.Abs(MyTools.GetDateTimeTicks(account.LoginTime));
                    interval = APIReLoginDelayInterval - interval;
                    // The remainder is at most APIReLoginDelayInterval, so it fits the int that
                    // Sleep takes.
                    if (interval > 0) Thread.Sleep(Convert.ToInt32(interval));
                }

                //登录
                retLog.AccountName = account.AccountName;
                retLog.Password = account.Password;
                retLog.Status = AccountState.UnLogin;
                retLog.LoginType = account.LoginType;
                retLog.LoginTime = DateTime.Now;

                //构建API登录信息
                var jesonBaccount = new MBAcountAddOfJeson() { AccountName = account.AccountName, Password = account.Password };

                ISogouAPILogin sogouLogin = new SogouLogon();
                var model = sogouLogin.LoginAPI(account.AccountName, account.Password, TokenLibrary.SogouUserToken);
                if (model.State == LogonState.AccountOrPasswordError || model.State == LogonState.RequestError)
                {
                    retLog.Balance = 0;
                    retLog.Status = AccountState.ErrorLogin;
                    return retLog;
                }
                if (model.State == LogonState.Success)
                {
                    retLog.Balance = model.Cost;
                    retLog.Status = AccountState.Normal;
                    return retLog;
                }

            }
            catch (Exception exp)
            {

                BidSogouLog.BidSogou.Print.Error("API登录账户：" + account.AccountName + "异常，" + exp);
                retLog.Status = AccountState.ErrorLogin;
                return retLog;
            }
            // Reached only when the login returned a state other than the three handled above.
            retLog.Status = AccountState.DelayLogin;
            return retLog;
        }

        /// <summary>
        /// Pro登录指定账户
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static MLoginAccount GetLoginAccountOfPro(MLoginAccount account)
        {
            // Same flow as GetLoginAccountOfApi, including the API login call and token, but keyed
            // under the ProSeverAccount channel, measured against ProReLoginDelayInterval and
            // logged with a Pro prefix.
            var retLog = new MLoginAccount(account.AccountName, AccountChannelType.ProSeverAccount, account.AccountID);
            try
            {
                //如果字典存在当前账户，需判断账户状态,如果为启动,则返回当前账户
                if (m_LoginDict.ContainsKey(retLog.ItemId) && m_LoginDict[retLog.ItemId].Status == AccountState.Normal)
                {
                    return m_LoginDict[retLog.ItemId];
                }

                //重登录延时
                if (account.ChannelType != AccountChannelType.UnKnow)
                {
                    long interval = Math.Abs(MyTools.GetDateTimeTicks(account.LoginTime));
                    interval = ProReLoginDelayInterval - interval;
                    if (interval > 0) Thread.Sleep(Convert.ToInt32(interval));
                }

                //登录
                retLog.AccountName = account.AccountName;
                retLog.Password = account.Password;
                retLog.Status = AccountState.UnLogin;
                retLog.LoginType = account.LoginType;
                retLog.LoginTime = DateTime.Now;

                ISogouAPILogin sogouLogin = new SogouLogon();
                var model = sogouLogin.LoginAPI(account.AccountName, account.Password, TokenLibrary.SogouUserToken);
                if (model.State == LogonState.AccountOrPasswordError || model.State == LogonState.RequestError)
                {
                    retLog.Balance = 0;
                    retLog.Status = AccountState.ErrorLogin;
                    return retLog;
                }
                if (model.State == LogonState.Success)
                {
                    retLog.Balance = model.Cost;
                    retLog.Status = AccountState.Normal;
                    return retLog;
                }

            }
            catch (Exception exp)
            {
                BidSogouLog.BidSogou.Print.Error("Pro登录账户：" + account.AccountName + "异常，" + exp);
                retLog.Status = AccountState.ErrorLogin;
                return retLog;
            }
            // Any unhandled login state falls through to DelayLogin.
            retLog.Status = AccountState.DelayLogin;
            return retLog;
        }

        /// <summary>
        /// 登录失败异常账户
        /// </summary>
        /// <param name="accountName"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ReLoginAccount(string accountName, AccountChannelType chanelType, long accountid)
        {
            // Forces a fresh platform login: the stored cookie for the id is deleted first so
            // GetLoginAccount cannot take its cookie shortcut, then the stored entry is set to
            // UnLogin and passed back through AddAccount. Accounts no longer in m_LoginDict only
            // get their cookie cleared and a log line, which is how removed accounts drop out of
            // the retry cycle.
            if (string.IsNullOrEmpty(accountName)) return;

            var account = new MLoginAccount(accountName, chanelType, accountid);

            PlatformSogouLog.PlatformSogou.Print.Error("平台：重登录 账户：" + accountName);
            PlatformSogouCookies.DeleteLogon(accountid);

            // The key comes from a throwaway MLoginAccount built with the same name, channel and
            // id, so the channel passed in must match the one the entry was stored under.
            if (m_LoginDict.ContainsKey(account.ItemId))
            {
                m_LoginDict[account.ItemId].Status = AccountState.UnLogin;
                AddAccount(m_LoginDict[account.ItemId]);
                PlatformSogouLog.PlatformSogou.Print.Error("平台：加入登录队列 账户：" + accountName);
            }
        }

        /// <summary>
        /// 移除账户
        /// </summary>
        /// <param name="ItemId"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RemoveAccount(string ItemId)
        {
            // Marking the removed object deleted lets a GetLoginAccount wait that holds it stop
            // within a second and keeps AddAccountTask from storing it again.
            MLoginAccount model = null;
            if (m_LoginDict.ContainsKey(ItemId))
            {
                m_LoginDict.TryRemove(ItemId, out model);
                model.IsDeleted = true;
            }
        }

        /// <summary>
        /// 移除账户
        /// </summary>
        /// <param name="accountName"></param>
        /// <param name="accountid"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RemoveAccount(string accountName, long accountid)
        {
            MLoginAccount model = null;
            // Builds the keys the entry would have under each of the three channels and removes
            // whichever exist; only the platform entry is marked deleted.
            var newItemId = new MLoginAccount(accountName, AccountChannelType.PlatformAccount, accountid).ItemId;
            if (m_LoginDict.ContainsKey(newItemId))
            {
                m_LoginDict.TryRemove(new MLoginAccount(accountName, AccountChannelType.PlatformAccount, accountid).ItemId, out model);
                model.IsDeleted = true;
            }

            if (m_LoginDict.ContainsKey(new MLoginAccount(accountName, AccountChannelType.ProSeverAccount, accountid).ItemId))
                m_LoginDict.TryRemove(new MLoginAccount(accountName, AccountChannelType.ProSeverAccount, accountid).ItemId, out model);

            if (m_LoginDict.ContainsKey(new MLoginAccount(accountName, AccountChannelType.ApiAccount, accountid).ItemId))
                m_LoginDict.TryRemove(new MLoginAccount(accountName, AccountChannelType.ApiAccount, accountid).ItemId, out model);
        }

        /// <summary>
        /// 查询账户
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MLoginAccount GetActiveAccount()
        {
            // Returns one account for the next request, or null if none is ready or an exception
            // occurs. Accounts already queued are served first; otherwise one pass over
            // m_LoginDict moves every ready account into m_queAccount, marking it Busy so later
            // passes skip it, and the first is returned. Busy is cleared only by
            // UpdateExecAccountState, so an account taken from here that is never reported back
            // stays Busy and is not offered again.
            try
            {

                MLoginAccount model = null;
                //1.优先返回Queue
                if (m_queAccount.Count > 0 && m_queAccount.TryDequeue(out model))
                {
                    return model;
                }

                foreach (var modelitem in m_LoginDict)
                {
                    MLoginAccount myLoginAccount = modelitem.Value;
                    if (myLoginAccount.ChannelType == AccountChannelType.PlatformAccount)
                    {
                        // Platform accounts also pass LimitOfRequest: ones used too recently are
                        // skipped for this pass, and a RequestDelay whose 60-second pause has
                        // passed is turned back to Normal.
                        if (myLoginAccount.Status == AccountState.Normal || myLoginAccount.Status == AccountState.RequestDelay)
                        {
                            if (!LimitOfRequest(myLoginAccount)) continue;
                            myLoginAccount.Status = AccountState.Normal;
                        }
                    }

                    if (myLoginAccount.Status == AccountState.Normal)
                    {
                        myLoginAccount.Status = AccountState.Busy;
                        m_queAccount.Enqueue(myLoginAccount);
                        continue;
                    }

                    if (myLoginAccount.Status == AccountState.Error || myLoginAccount.Status == AccountState.ErrorLogin) continue;

                    if (myLoginAccount.Status == AccountState.TodayDisenabled)
                    {
                        // Only the minute fields are compared, so the gap ignores hours and wraps:
                        // ExecTime 10:58 against 11:01 gives |58 - 1| = 57 and qualifies, while
                        // 10:30 against 11:31 gives 1 and does not.
                        if (Math.Abs(myLoginAccount.ExecTime.Minute - DateTime.Now.Minute) > 2)
                        {
                            myLoginAccount.Status = AccountState.Busy;
                            m_queAccount.Enqueue(myLoginAccount);
                        }
                        continue;
                    }

                    if (myLoginAccount.Status == AccountState.RequestDelay)
                    {
                        // Reached only by non-platform accounts, since platform RequestDelay
                        // entries were skipped or reset to Normal above; e.g. a result of 1000
                        // leaves 2000 ms still to wait.
                        long minterval = Math.Abs(MyTools.GetDateTimeTicks(myLoginAccount.ExecTime));
                        minterval = ProRequestInterval - minterval;
                        // This branch skips while the delay lasts; afterwards the account of
                        // another channel is queued from here.
                        if (minterval > 0) continue;
                        myLoginAccount.Status = AccountState.Busy;
                        m_queAccount.Enqueue(myLoginAccount);
                    }
                }

                // Checked again because the pass above may have added accounts; any extras wait in
                // the queue for later calls.
                if (m_queAccount.Count > 0 && m_queAccount.TryDequeue(out model))
                {
                    return model;
                }
            }
            catch (Exception exp)
            {
                BidSogouLog.BidSogou.Print.Error("获取可用账户异常，", exp);
            }

            return null;
        }

        /// <summary>
        /// Records the result of using an account: ExecTime is stamped now, which LimitOfRequest
        /// and the TodayDisenabled and RequestDelay checks measure from, and Busy or Normal both
        /// return the account to Normal so GetActiveAccount can offer it again; any other state is
        /// stored as given. Unknown ItemIds are ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void UpdateExecAccountState(string ItemId, AccountState state)
        {
            try
            {
                MLoginAccount model = null;
                if (!m_LoginDict.TryGetValue(ItemId, out model)) return;
                model.ExecTime = DateTime.Now;
                if (state == AccountState.Normal || state == AccountState.Busy) model.Status = AccountState.Normal;
                else model.Status = state;

                // For platform accounts consecutive RequestDelay reports are counted and logged
                // every twentieth time, DelayLogin or UnLogin forces a re-login, and any other
                // state resets the count.
                if (model.ChannelType == AccountChannelType.PlatformAccount)
                {
                    if (state == AccountState.RequestDelay)
                    {
                        model.RequestDelayNumber = model.RequestDelayNumber + 1;
                        if (model.RequestDelayNumber >= 20)
                        {
                            model.RequestDelayNumber = 0;
                            PlatformSogouLog.PlatformSogou.Print.Error("平台账户执行状态更新：请求延迟超过20次，账户：" + model.AccountName);
                        }
                    }
                    else if (state == AccountState.DelayLogin || state == AccountState.UnLogin)
                    {
                        model.RequestDelayNumber = 0;
                        // ReLoginAccount rebuilds the key with PlatformAccount, finds this same
                        // entry and sends it back through the login path.
                        ReLoginAccount(model.AccountName, AccountChannelType.PlatformAccount, model.AccountID);
                    }
                    else
                    {
                        model.RequestDelayNumber = 0;
                    }
                }
            }
            catch (Exception exp)
            {
                BidSogouLog.BidSogou.Print.Error("平台账户执行状态更新异常，", exp);
            }
        }

        /// <summary>
        /// Decides whether a platform account may be used again: the required gap since ExecTime is
        /// 60000 ms after a RequestDelay and otherwise a random 2 to 5 seconds (Next's upper bound
        /// 6 is exclusive), raised by one if it repeats the last draw, so 6 is possible. Example: a
        /// draw of 3 after a previous 3 becomes 4, so 4000 ms; with 2500 returned for ExecTime the
        /// account is refused.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool LimitOfRequest(MLoginAccount myLoginAccount)
        {
            int minterval = 1000;
            Random r = new Random();
            int Time = r.Next(2, 6);
            if (Time == m_iRequestInterval)
                Time++;
            m_iRequestInterval = Time;
            if (myLoginAccount.Status == AccountState.RequestDelay) minterval = 60000;
            else minterval = 1000 * Time;

            long intervalTime = Math.Abs(MyTools.GetDateTimeTicks(myLoginAccount.ExecTime));
            // Returns true once the measured gap reaches the required one; equal values pass.
            if (minterval > intervalTime) return false;
            return true;
        }
    }
}
