/*
 * Reports whether a Sogou account can be used for bidding, and caches one status per account id in
 * a shared static dictionary. GetValidAccountInf answers from the cache while the entry is fresh.
 * Otherwise it calls getAcctStatus, which queries the account-info API with retries and maps the
 * balance to a status, then stamps the result and stores it. Callers on several threads share the
 * cache through a lock on the dictionary itself.
 */
using Pro.API.Sogou;
using Pro.API.Sogou.AccountService;
using Pro.API.Sogou.Services;
using Pro.Common;
using Pro.Log;
using Pro.Model.Bidding;
using System;
using System.Collections.Generic;

namespace Pro.ProBiddingAd.Sogou.Common
{
    public class BidGetAccountInf
    {
        /// <summary>
        /// Shared cache keyed by account id; reads and writes in GetValidAccountInf go through
        /// lock(DicAccountState).
        /// </summary>
        public static Dictionary<long, MValidAccount> DicAccountState = new Dictionary<long, MValidAccount>();
        /// <summary>
        /// Pause in milliseconds after each failed API call before the next attempt.
        /// </summary>
        private static int RequestInterval = 30 * 1000;
        /// <summary>
        /// Retry limit: the loop continues while the failure count is at most this value, so 5
        /// allows up to six calls. Six failures at 30 s each block the caller for about three
        /// minutes before giving up.
        /// </summary>
        private static int RequestCount = 5;
        private static int RequestValidInterval = 15 * 60 * 1000;
        /// <summary>
        /// One cached result: the header used for the check, the status found and when it was
        /// stored.
        /// </summary>
        public class MValidAccount
        {
            internal SogouAuthHeader authHeader { get; set; }
            internal ECompleteStatus AccountStatus { get; set; }
            internal DateTime ValidTime { get; set; }
        }

        public static ECompleteStatus GetValidAccountInf(long AccountId, SogouAuthHeader header, bool ReLogin = false)
        {
            if (header == null)
                throw new Exception("账户信息不能为空！");

            // The lock covers only the cache lookup and update; getAcctStatus, which can sleep
            // 30 s per retry, runs outside it.
            lock (DicAccountState)
            {
                // The cached state is used unless forced, the id is not cached, or the elapsed time
                // since ValidTime exceeds the 15-minute window.
                if (!ReLogin && DicAccountState.ContainsKey(AccountId) && MyTools.GetDateTimeTicks(DicAccountState[AccountId].ValidTime) <= RequestValidInterval)
                {
                    return DicAccountState[AccountId].AccountStatus;
                }
            }
            // Two threads that miss the cache at the same time both query the API, and the later
            // write replaces the earlier one.
            MValidAccount myValid = getAcctStatus(header);
            // Stamped after the check finishes, so the freshness window starts when the retries
            // end, not when they began.
            myValid.ValidTime = DateTime.Now;
            lock (DicAccountState)
            {
                DicAccountState[AccountId] = myValid;
            }
            return myValid.AccountStatus;
        }

        private static MValidAccount getAcctStatus(SogouAuthHeader header)
        {
            MValidAccount returnvalue = new MValidAccount();
            returnvalue.authHeader = header;
            returnvalue.ValidTime = DateTime.Now;
            //默认账户异常
            returnvalue.AccountStatus = ECompleteStatus.账户异常;
            // Counts failures only; a successful call returns at once.
            int requestCountIe = 0;
            do
            {
                AccountInfoType accountInfoType = null;
                ServiceAccount serviceAccount = new ServiceAccount(header);
                // An exception thrown here is not caught, so it propagates out of
                // GetValidAccountInf and the cache is not updated.
                var myResHeader = serviceAccount.GetAccountInfo(ref accountInfoType);
                if (myResHeader.failures != null || accountInfoType == null)
                {
                    requestCountIe++;
                    if (myResHeader.failures != null)
                    {
                        foreach (var myFailure in myResHeader.failures)
                        {
                            MyLog.BiddingSogou.Print.Error("访问搜狗 GetAccountInfo API 失败:" + myFailure.code + ":" + myFailure.ToString());
                        }
                    }
                    System.Threading.Thread.Sleep(RequestInterval);
                }
                else
                {
                    // A zero balance maps to 账户余额为零; any other balance, including a negative one,
                    // counts as Enable.
                    if (accountInfoType.balance == 0)
                    {
                        returnvalue.AccountStatus = ECompleteStatus.账户余额为零;
                        return returnvalue;
                    }
                    else
                    {
                        returnvalue.AccountStatus = ECompleteStatus.Enable;
                        return returnvalue;
                    }
                }
            } while (requestCountIe <= RequestCount);
            MyLog.BiddingQH360.Print.Error("BidGetAccountInf.getAcctStatus Sogou调价验证账户信息错误次数达到设置的上限!");
            return returnvalue;
        }
    }
}
