/*
 * Keeps a process-wide registry of login accounts keyed by account id, with a one-shot timer that
 * re-arms itself to hand accounts to login or validation task dispatchers. AddAccount registers an
 * account and creates the timer the first time. Each tick scans accounts whose status allows work
 * and queues TaskLoginWeb or TaskLoginWebValid tasks. Logged-in sessions live in each account's
 * DicLoginedAccount. GetAccountLoginToken checks one out and records it in LoginUsed;
 * SetAccountLoginToken puts it back, and DelAccountLoginToken drops it. All state is static and
 * shared by every caller thread.
 */
using Pro.BidSogou.BidManager.Enum;
using Pro.BidSogou.BidManager.Model;
using Pro.Bidding;
using Pro.Bidding.Enum;
using Pro.BidSogou.Common;
using Pro.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Pro.BidSogou.BidManager
{
    public class TQueueAccount
    {
        // 可用账号
        private static ConcurrentDictionary<long, MLoginAccount> mAvailableAccount = new ConcurrentDictionary<long, MLoginAccount>();
        // 定时登录
        private static System.Threading.Timer tgSwitchLoginWeb = null;
        /// <summary>
        /// Login tasks and validation tasks get separate dispatchers, each built with a count of 1,
        /// so a busy login queue does not stop validations and the reverse.
        /// </summary>
        private static DataTaskDispatch mTaskDispatch = new DataTaskDispatch(1);
        private static DataTaskDispatch mTaskDispatchValid = new DataTaskDispatch(1);

        /// <summary>
        /// 添加账户
        /// </summary>
        public static void AddAccount(MLoginAccount loginAccount)
        {
            // A second add for the same id is ignored, and the first registered object stays in
            // the dictionary.
            if (mAvailableAccount.ContainsKey(loginAccount.AccountId))
            {
                return;
            }
            mAvailableAccount[loginAccount.AccountId] = loginAccount;
            // The timer has a 100 ms due time and an infinite period, so it fires once;
            // AvailableAccountSwitch re-arms it at the end of every tick.
            if (tgSwitchLoginWeb == null)
            {
                tgSwitchLoginWeb = new System.Threading.Timer(new TimerCallback(AvailableAccountSwitch), false, 100, System.Threading.Timeout.Infinite);
            }
        }

        /// <summary>
        /// 移除账户
        /// </summary>
        public static bool RemoveAccount(MLoginAccount loginAccount)
        {
            try
            {
                MLoginAccount item = null;

                // TryRemove returns false when the id is not registered. The timer keeps running
                // after the last account is removed.
                return TQueueAccount.mAvailableAccount.TryRemove(loginAccount.AccountId, out item);
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogouTask.Print.Error("PROGRAM ERROR 》》 BidDispatcher.QueueLogin", ex);
                return false;
            }
        }

        /// <summary>
        /// Edits the registered account object in place. Empty or null arguments leave the matching
        /// field unchanged, and QuestionId is written only together with a non-empty question.
        /// Returns false for an id of 0 or less, or for an unknown id.
        /// </summary>
        public static bool UpdateAccountPwd(long accountId, string loginName, string loginPwd, string loginMobile = "", string question="",long qustionid=0)
        {
            try
            {
                if (accountId <= 0)
                {
                    return false;
                }
                if (mAvailableAccount.ContainsKey(accountId) == false)
                {
                    return false;
                }
                
                MLoginAccount item = null;
                // TryGetValue is checked again because another thread can remove the entry between
                // ContainsKey and this read.
                if (mAvailableAccount.TryGetValue(accountId, out item) == false)
                {
                    return false;
                }
                if (!string.IsNullOrEmpty(loginName))
                {
                    item.LoginName = loginName;
                }
                if (!string.IsNullOrEmpty(loginPwd))
                {
                    item.LoginPassword = loginPwd;
                }
                if (!string.IsNullOrEmpty(loginMobile))
                {
                    item.LoginMobile = loginMobile;
                }
                if (!string.IsNullOrEmpty(question))
                {
                    item.Question = question;
                    item.QuestionId = qustionid;
                }
                
                return true;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogouTask.Print.Error("PROGRAM ERROR 》》 TQueueAccount.UpdateAccountPwd", ex);
                return false;
            }
        }

        /// <summary>
        /// 更新账户状态
        /// </summary>
        public static bool UpdateAccountStatus(long accountId, AccountState state)
        {
            try
            {
                if (accountId <= 0)
                {
                    return false;
                }
                if (mAvailableAccount.ContainsKey(accountId) == false)
                {
                    return false;
                }
                MLoginAccount item = null;
                if (mAvailableAccount.TryGetValue(accountId, out item) == false)
                {
                    return false;
                }
                // Moving an account from any other status to Normal sets Relogin. On the next tick
                // a fresh login is then queued even if the login dispatcher is busy.
                if (state == AccountState.Normal)
                {
                    if (item.Status != state)
                        item.Relogin = true;
                }
                item.Status = state;
                return true;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogouTask.Print.Error("PROGRAM ERROR 》》 TQueueAccount.UpdateAccountStatus", ex);
                return false;
            }
        }



        /// <summary>
        /// 轮巡账户
        /// </summary>
        private static void AvailableAccountSwitch(object state)
        {
            // The next tick runs after 100 ms by default. This becomes 3000 ms as soon as any
            // listed account meets a busy login dispatcher.
            int timerDelay = 100;
            try
            {
                List<MLoginAccount> listTemp = new List<MLoginAccount>();
                foreach (KeyValuePair<long, MLoginAccount> kv in mAvailableAccount)
                {
                    MLoginAccount item = kv.Value;
                    // DelayLogin accounts stay eligible only while the minute difference between
                    // now and LoginTime is 30 or less. Every status other than Normal and
                    // DelayLogin is skipped.
                    if (item.Status == AccountState.DelayLogin)
                    {
                        if (MyTools.GetDateTimeMinutesDiff(DateTime.Now, kv.Value.LoginTime) > 30)
                        {
                            continue;
                        }
                    }
                    else if (item.Status != AccountState.Normal)
                    {
                        continue;
                    }
                    listTemp.Add(item);
                }
                foreach (MLoginAccount l in listTemp)
                {
                    // While the login dispatcher is busy, only accounts flagged Relogin still get
                    // a TaskLoginWeb. The flag is cleared and LoginTime is stamped so the request
                    // is not repeated on later ticks.
                    if (mTaskDispatch.IsBusy)
                    {
                        if (l.Relogin)
                        {
                            l.Relogin = false;
                            l.LoginTime = DateTime.Now;
                            MTaskControl m = new MTaskControl()
                            {
                                TaskBody = l,
                            };
                            TaskLoginWeb task = new TaskLoginWeb(m);
                            mTaskDispatch.AddTask(task);
                        }
                        timerDelay = 3000;
                    }
                    else if (l.LoginCount > 0)
                    {
                        // Accounts that have logged in before (LoginCount > 0) go to the
                        // validation dispatcher. When that dispatcher is busy the account waits
                        // for a later tick instead of blocking the loop.
                        if (mTaskDispatchValid.IsBusy)
                        {
                            continue;
                        }
                        MTaskControl m = new MTaskControl()
                        {
                            TaskBody = l,
                        };
                        TaskLoginWebValid task = new TaskLoginWebValid(m);
                        mTaskDispatchValid.AddTask(task);
                    }
                    else
                    {
                        // Accounts that have never logged in get a full login task whenever the
                        // login dispatcher is free, with LoginTime stamped at queueing.
                        l.LoginTime = DateTime.Now;
                        MTaskControl m = new MTaskControl()
                        {
                            TaskBody = l,
                        };
                        TaskLoginWeb task = new TaskLoginWeb(m);
                        mTaskDispatch.AddTask(task);

                    }
                }
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogouTask.Print.Error("PROGRAM ERROR 》》 TQueueAccount.loginLoop", ex);
            }
            finally
            {
                // Re-arming in finally keeps the polling alive after an exception. Using
                // Timeout.Infinite keeps each tick a single shot, so ticks never overlap.
                tgSwitchLoginWeb.Change(timerDelay, Timeout.Infinite);
            }
        }

        /// <summary>
        /// 获取账户登录Token
        /// </summary>
        public static MLoginAccountTokenItem GetAccountLoginToken()
        {
            try
            {
                if (mAvailableAccount.Count <= 0)
                {
                    return null;
                }
                // Picks a session in two stages: first an account, then one of its tokens.
                long accountId = 0;
                DateTime? usedTime = null;
                // Chooses the account with the earliest UsedTime among those holding at least one
                // token. On equal times the first account seen is kept.
                foreach (KeyValuePair<long, MLoginAccount> kv in mAvailableAccount)
                {
                    if (kv.Value.DicLoginedAccount.Count <= 0)
                    {
                        continue;
                    }
                    if (usedTime == null)
                    {
                        accountId = kv.Key;
                        usedTime = kv.Value.UsedTime;
                    }
                    if (usedTime > kv.Value.UsedTime)
                    {
                        usedTime = kv.Value.UsedTime;
                        accountId = kv.Key;
                    }
                }
                if (accountId <= 0)
                {
                    return null;
                }
                MLoginAccount mLoginAccount = null;
                if (mAvailableAccount.TryGetValue(accountId, out mLoginAccount) == false)
                {
                    return null;
                }
                // Stamping UsedTime before a token is found makes the next call prefer a different
                // account, even when this call ends up returning null.
                mLoginAccount.UsedTime = DateTime.Now;
                string tokenId = string.Empty;
                usedTime = null;
                foreach (KeyValuePair<string, MLoginAccountTokenItem> kv in mLoginAccount.DicLoginedAccount)
                {
                    
                    // A token with RequestDelay > 0 must be more than 3 minutes past its
                    // UpdateTime; any other token must be more than 2 seconds past it. Among
                    // eligible tokens the oldest UpdateTime wins. Example: two tokens with
                    // RequestDelay 0, updated 1 s and 10 s ago; the first is skipped and the
                    // second is returned.
                    if (kv.Value.RequestDelay > 0)
                    {
                        int dis = MyTools.GetDateTimeMinutesDiff(DateTime.Now, kv.Value.UpdateTime);
                        if (dis <= 3)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        int dis = MyTools.GetDateTimeSecondsDiff(DateTime.Now, kv.Value.UpdateTime);
                        if (dis <= 2)
                        {
                            continue;
                        }
                    }

                    if (usedTime == null)
                    {
                        tokenId = kv.Value.TokenId;
                        usedTime = kv.Value.UpdateTime;
                    }
                    if (usedTime > kv.Value.UpdateTime)
                    {
                        usedTime = kv.Value.UpdateTime;
                        tokenId = kv.Value.TokenId;
                    }
                }
                // An empty tokenId means no token passed the age checks, so nothing is checked
                // out.
                if (string.IsNullOrEmpty(tokenId))
                {
                    return null;
                }
                MLoginAccountTokenItem tokenItem = null;
                // Removing the token from DicLoginedAccount means no other caller can receive it
                // until SetAccountLoginToken returns it. LoginUsed records it as checked out,
                // without duplicates.
                if (mLoginAccount.DicLoginedAccount.TryRemove(tokenId, out tokenItem) == false)
                {
                    return null;
                }
                if (mLoginAccount.LoginUsed.Contains(tokenItem.TokenId) == false)
                {
                    mLoginAccount.LoginUsed.Add(tokenItem.TokenId);
                }
                return tokenItem;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("PROGRAM ERROR 》》 TQueueAccount.GetAccountLoginToken", ex);
                return null;
            }
        }

        /// <summary>
        /// 删除账户登录Token
        /// </summary>
        public static bool DelAccountLoginToken(MLoginAccountTokenItem tokenItem)
        {
            try
            {
                if (tokenItem == null)
                {
                    return false;
                }
                if (mAvailableAccount.ContainsKey(tokenItem.AccountId) == false)
                {
                    return false;
                }
                MLoginAccountTokenItem temp = null;
                // Drops the token from both the available pool and the checked-out list. The
                // method returns false on every path, including after a removal.
                mAvailableAccount[tokenItem.AccountId].DicLoginedAccount.TryRemove(tokenItem.TokenId, out temp);
                mAvailableAccount[tokenItem.AccountId].LoginUsed.Remove(tokenItem.TokenId);
                return false;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("PROGRAM ERROR 》》 TQueueAccount.DelAccountLoginToken", ex);
                return false;
            }
        }

        /// <summary>
        /// 设置账户登录Token
        /// </summary>
        public static bool SetAccountLoginToken(MLoginAccountTokenItem tokenItem)
        {
            try
            {
                if (tokenItem == null)
                {
                    return false;
                }
                if (mAvailableAccount.ContainsKey(tokenItem.AccountId) == true)
                {
                    // Adds or overwrites the token under its TokenId and clears it from LoginUsed,
                    // returning it to the pool for GetAccountLoginToken. A null item or an
                    // unregistered account id gives false, so callers may pass a token they never
                    // obtained.
                    mAvailableAccount[tokenItem.AccountId].DicLoginedAccount[tokenItem.TokenId] = tokenItem;
                    mAvailableAccount[tokenItem.AccountId].LoginUsed.Remove(tokenItem.TokenId);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("PROGRAM ERROR 》》 TQueueAccount.SetAccountLoginToken", ex);
                return false;
            }
        }
    }
}
