/*
 * Checks whether a 360 advertising account can be used and caches the result per account id.
 * GetValidAccountInf is the entry point: it returns the cached MValidAccount, or calls
 * getAcctStatus when a re-logon is forced or the entry has aged past RequestValidInterval.
 * getAcctStatus reads the account's auth header, queries the account info API with retries, and
 * hands off to ReLogin when asked or on selected result codes. Every read and write of the shared
 * dictionary happens under a lock on that dictionary. Failures are cached too, so a failing
 * account is not checked again until its entry ages out or a re-logon is forced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.API.QH360;

namespace Pro.ProBiddingAd.QH360.Common
{
    /// <summary>
    /// 获取验证账户是否可用
    /// </summary>
    public class BidGetAccountInf
    {
        /// <summary>
        /// Holds the last check for each account id and is shared by all callers. It is also the
        /// lock object, and its entries are replaced but never removed.
        /// </summary>
        static Dictionary<long, MValidAccount> DicAccountState = new Dictionary<long, MValidAccount>();

        /// <summary>
        /// 每30秒请求一次
        /// </summary>
        static int RequestInterval = 30 * 1000;
        /// <summary>
        /// 重复次数
        /// </summary>
        static int RequestCount = 3;

        /// <summary>
        /// 60秒重复验证一次账户信息
        /// </summary>
        static int RequestValidInterval = 60 * 1000;
        /// <summary>
        /// 需要重新登录的code
        /// </summary>
        public static List<int> DicReLoginCodes = new List<int>() { 80102, 90201, 70002 };

        /// <summary>
        /// 获取账户状态
        /// </summary>
        /// <param name="AccountId"></param>
        /// <returns></returns>
        public static MValidAccount GetValidAccountInf(long AccountId, bool ReLogon=false)
        {
            // The lock is held through getAcctStatus, including its API calls, retry sleeps and
            // any re-login. Concurrent callers for every account wait until the current check
            // ends.
            lock (DicAccountState)
            {
                try
                {
                    // A refresh happens when ReLogon is set, when the id has no entry, or when
                    // GetDateTimeTicks of the entry's ValidTime exceeds RequestValidInterval
                    // (60000). Otherwise the cached record is returned as is, whatever its status.
                    if (ReLogon || !DicAccountState.ContainsKey(AccountId) || (DicAccountState.ContainsKey(AccountId) && Pro.Common.MyTools.GetDateTimeTicks( DicAccountState[AccountId].ValidTime) > BidGetAccountInf.RequestValidInterval ))
                    {
                        MValidAccount myValidAccount= getAcctStatus(AccountId, ReLogon);
                        DicAccountState[AccountId] = myValidAccount;
                        // The time is stamped after the check ends, overwriting the start time set
                        // in getAcctStatus. The cache age therefore counts from completion, not
                        // from before any retry sleeps.
                        myValidAccount.ValidTime = DateTime.Now;
                        return myValidAccount;
                    }
                    else
                    {
                        return DicAccountState[AccountId];
                    }
                }
                catch (Exception ex)
                {
                    ((Pro.Log.MyLogParent)Pro.Log.MyLog.PromotePlatformQH360).Print.Error("GetValidAccountInf AccountFail Error", ex);
                    // Any exception, including the one thrown for a missing auth header, is cached
                    // as AccountFail with a fresh ValidTime. Later calls get this failure until
                    // the entry ages out or a re-logon is forced.
                    MValidAccount myValidAccount = new MValidAccount();
                    myValidAccount.AccountStatus = Pro.Model.Bidding.ECompleteStatus.AccountFail;
                    DicAccountState[AccountId] = myValidAccount;
                    myValidAccount.ValidTime = DateTime.Now;
                    return myValidAccount;
                }
            }
        }

        /// <summary>
        /// Replaces the cache entry with a new record that carries the given header and status and
        /// the current time.
        /// </summary>
        private static void SetAccountStatus(long AccountId, QH360AuthHeader header, Pro.Model.Bidding.ECompleteStatus status)
        {
            lock (DicAccountState)
            {
                MValidAccount myValidAccount = new MValidAccount();
                myValidAccount.authHeader = header;
                myValidAccount.ValidTime = DateTime.Now;
                myValidAccount.AccountStatus = status;
                DicAccountState[AccountId] = myValidAccount;
            }
        }

        private static MValidAccount getAcctStatus(long AccountId, bool reLogin)
        {
            QH360AuthHeader header = Pro.PromotePlatformQH360.QH360Logon.GetAuthHeaderByUserID(AccountId.ToString());
            if (header == null)
            {
                // A missing header ends the check here, and GetValidAccountInf turns it into a
                // cached AccountFail.
                throw new Exception("getAcctStatus 账户信息不能为空！");
            }
            MValidAccount myValidAccount = new MValidAccount();
            myValidAccount.authHeader = header;
            myValidAccount.ValidTime = DateTime.Now;
            // CheckAccountFail is the default result, returned when every attempt fails without a
            // re-login code.
            myValidAccount.AccountStatus = Pro.Model.Bidding.ECompleteStatus.CheckAccountFail;
            // A forced re-logon skips the API check and leaves the status to ReLogin.
            if ( reLogin)
            {
                ReLogin(AccountId, myValidAccount);
                return myValidAccount;
            }

            // Counts failed attempts. With RequestCount 3 and the i <= test, failures at i = 1, 2
            // and 3 loop again and the fourth failure exits. That gives at most four API calls,
            // and each failure, the last one included, is followed by a 30-second sleep.
            int i = 0;
            do
            {
                //使用API验证账户是否可用
                APIAccount apiaccount = new APIAccount(header);
                Pro.API.QH360.Model.MAccountInfo accountInfo = null;
                // A call counts as failed when it reports a Failures array or gives back no
                // account info.
                var res = apiaccount.getInfo(ref accountInfo);

                //如果账户异常，重试三次
                if (res.Failures != null || accountInfo == null)
                {
                    i++;
                    if (res.Failures != null && res.Failures.Length > 0)
                    {
                        ((Pro.Log.MyLogParent)Pro.Log.MyLog.BiddingQH360).Print.Error(res.Failures[0].ToString());
                    }
                    // Result codes listed in DicReLoginCodes switch to ReLogin at once instead of
                    // retrying.
                    if (BidGetAccountInf.DicReLoginCodes.Contains(res.ResultCode))
                    {
                        //用户密码有错误！
                        ReLogin(AccountId, myValidAccount);
                        return myValidAccount;
                    }
                    System.Threading.Thread.Sleep(BidGetAccountInf.RequestInterval);
                }
                else
                {
                    //账户无余额
                    if (accountInfo.balance == 0)
                    {
                        //账户无效
                        myValidAccount.AccountStatus = Pro.Model.Bidding.ECompleteStatus.NoBlance;
                        // A zero balance is reported as NoBlance, and any other balance value
                        // counts as Complete.
                        return myValidAccount;
                    }
                    else
                    {
                        //账户正常
                        myValidAccount.AccountStatus = Pro.Model.Bidding.ECompleteStatus.Complete;
                        return myValidAccount;
                    }
                }
            } while (i <= BidGetAccountInf.RequestCount);

            ((Pro.Log.MyLogParent)Pro.Log.MyLog.BiddingQH360).Print.Error("BidGetAccountInf.getAcctStatus 360调价验证账户信息错误次数达到设置的上限!");

            return myValidAccount;
        }

        /// <summary>
        /// 重新登陆
        /// </summary>
        /// <param name="AccountId"></param>
        /// <param name="myValidAccount"></param>
        private static void ReLogin(long AccountId, MValidAccount myValidAccount)
        {

            // A silent re-logon is tried first. Only if it fails is the account's setting fetched
            // and the interactive login prompt shown.
            bool success = Pro.PromotePlatformQH360.QH360Logon.LogonAgain(AccountId.ToString(), null);
            if (!success)
            {
                Pro.ProjectInterfaces.ISettingItem account = Pro.PromotePlatformQH360.QH360Logon.GetSettingByUserID(AccountId);

                #region 弹窗绑定用户名密码

                success = Pro.PromotePlatformQH360.QH360Logon.AccountPopLoginComand(account);

                #endregion
            }


            if (success)
            {
                // After a successful login the header is read again, replacing the one the record
                // held.
                myValidAccount.authHeader = Pro.PromotePlatformQH360.QH360Logon.GetAuthHeaderByUserID(AccountId.ToString());

                myValidAccount.AccountStatus = Pro.Model.Bidding.ECompleteStatus.Complete;
            }
            else
            {
                myValidAccount.AccountStatus = Pro.Model.Bidding.ECompleteStatus.CheckAccountFail;
            }
            // Whatever the login result, a record left without a header is marked AccountFail,
            // even when the login reported success.
            if (myValidAccount.authHeader == null)
            {
                ((Pro.Log.MyLogParent)Pro.Log.MyLog.PromotePlatformQH360).Print.Error("ReLogin authHeader 为空");

                myValidAccount.AccountStatus = Pro.Model.Bidding.ECompleteStatus.AccountFail;
            }

        }
    }

    /// <summary>
    /// 用于辅助判断验证账户是否可用
    /// </summary>
    public class MValidAccount
    {
        /// <summary>
        /// APIAuthHeader
        /// </summary>
        internal QH360AuthHeader authHeader { get; set; }
        /// <summary>
        /// 用户状态
        /// </summary>
        internal Pro.Model.Bidding.ECompleteStatus AccountStatus { get; set; }

        /// <summary>
        /// 验证时间
        /// </summary>
        internal DateTime ValidTime { get; set; }

    }
}
