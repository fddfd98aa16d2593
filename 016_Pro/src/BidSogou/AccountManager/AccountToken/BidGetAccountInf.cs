/*
 * Keeps the Sogou account status in AppGlobal.CurrentAccounts current by asking AccountService for
 * account info. GetValidAccountInf is the entry point. Under a shared lock it returns the cached
 * MBidAccount, or runs checkAccountInfNew when a re-login is requested or the last validation is
 * too old. checkAccountInfNew retries the API call, maps failure codes and balance to an
 * ECompleteStatus, and may call RefreshToken to get a new header. ValidAccount forces a check and
 * reduces the status to usable or not. Status and ValidTime are written onto the cached object
 * itself, which other holders of that entry then see.
 */
using Jwsem.sogouapi;
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.Model;
using Pro.BidSogou.BidInstance;
using Pro.BidSogou.Common;
using static Pro.Bidding.Enum.BidEnum;
using System;
using System.Collections.Generic;

namespace Pro.BidSogou.AccountManager.AccountToken
{
    public class BidGetAccountInf
    {
        static Dictionary<long, Pro.Bidding.Model.Common.MBidAccount> dicAccountState = new Dictionary<long, Pro.Bidding.Model.Common.MBidAccount>();  //<账户ID , 账户状态>
        
        /// <summary>
        /// Serializes GetValidAccountInf so two threads never check and update the cached accounts
        /// at once. Because it is public, other code can lock on the same object.
        /// </summary>
        public static object lock_account_state = "lock_account_state";

        /// <summary>
        /// 调用AccountInfo.service接口请求失败后，等待的毫秒数
        /// </summary>
        static int intCallAccountServiceRequestSendCount = 2000;
        /// <summary>
        /// 大循环次数（循环 大循环次数 * 小循环次数，跳出循环）
        /// </summary>
        static int intCallAccountServiceBigCount = 3;

        /// <summary>
        /// 上一次账户状态更新时间 60000/10000=6min/1min
        /// </summary>
        static int intMaxLastAccountTick = 60000;

        /// <summary>
        /// 获取账户状态，必要时刷新
        /// </summary>
        public static Pro.Bidding.Model.Common.MBidAccount GetValidAccountInf(long AccountId, bool ReLogon = false, bool isOnlyRefsh = false)
        {
            lock (lock_account_state)
            {

                // Reads the shared cache entry; every status or ValidTime change below is made on
                // this same object.
                Pro.Bidding.Model.Common.MBidAccount returnObj = AppGlobal.CurrentAccounts[AccountId];
                try
                {

                    // A missing entry is not checked online. The caller gets a new object marked
                    // Header_Error, which is never put into the cache.
                    if (returnObj == null)
                    {
                        BidSogouLog.BidSogou.Print.Error("当前账户为空，按照头部未验证处理 ");
                        returnObj = new Pro.Bidding.Model.Common.MBidAccount() { BidStatus= ECompleteStatus.Header_Error };
                        return returnObj;
                    }
                   
                    // Refreshes when ReLogon is set without isOnlyRefsh, or when
                    // MyTools.GetDateTimeTicks of ValidTime exceeds intMaxLastAccountTick. With
                    // isOnlyRefsh set, only the age test decides. Otherwise the cached status is
                    // returned without any API call.
                    if ((ReLogon && !isOnlyRefsh) || Pro.Common.MyTools.GetDateTimeTicks(returnObj.ValidTime) > intMaxLastAccountTick)
                    {
                        returnObj = checkAccountInfNew(AccountId, ReLogon, isOnlyRefsh); //更新账户状态，调用AccountInfo.service
                        returnObj.ValidTime = System.DateTime.Now;
                        return returnObj;
                    }

                   
                    return returnObj;
                }
                catch (Exception ex)
                {
                    // Any exception ends here, including the null-header exception thrown by
                    // checkAccountInfNew. The cached account is marked Header_InValid and
                    // ValidTime is stamped with the current time.
                    BidSogouLog.BidSogou.Print.Error("获取匹配账户状态：", ex);
                    if (returnObj != null)
                    {
                        returnObj.BidStatus = ECompleteStatus.Header_InValid;
                        returnObj.ValidTime = System.DateTime.Now;
                        return returnObj;
                    }

                    return new Pro.Bidding.Model.Common.MBidAccount() { BidStatus = ECompleteStatus.Header_InValid };
                }
                finally
                {
                    // Logs every non-Success outcome, including the Header_Error object made for a
                    // missing cache entry.
                    if(returnObj!=null&& returnObj.BidStatus!= ECompleteStatus.Success)
                        BidSogouLog.BidSogou.Print.Error("更新账户状态：账户名称：" + returnObj.AccountName + "账户当前状态:" + returnObj.BidStatus.ToString());
                }

            }
        }


       


        private static Pro.Bidding.Model.Common.MBidAccount checkAccountInfNew(long accountId, bool tokenInvalid, bool isOnlyRefsh)
        {
            Jwsem.sogouapi.ApiHeader header = AppGlobal.GetAuthHeader(accountId); ;
            // This first header read is only a null guard. Each attempt below reads the header
            // again, so a token refreshed in the meantime is used.
            if (header == null)
            {
                throw new Exception("当前账户header为空，无法刷新账户");
            }
            Pro.Bidding.Model.Common.MBidAccount retrunAccount = AppGlobal.CurrentAccounts[accountId];
            retrunAccount.ValidTime = System.DateTime.Now;
            // Defaults to Success. A failure code that matches none of the lists below returns
            // with this value unchanged.
            retrunAccount.BidStatus =  ECompleteStatus.Success;  //无登录异常 默认赋值
            // Makes up to intCallAccountServiceBigCount (3) attempts. An attempt that fails with
            // no failures, or whose first failure is a valid code, sleeps
            // intCallAccountServiceRequestSendCount (2000 ms) and retries. Three such attempts
            // therefore wait 6000 ms in total before the Exception status is set.
            for (int bigCount = 0; bigCount < intCallAccountServiceBigCount; bigCount++)
            {
                header = AppGlobal.GetAuthHeader(accountId);
                AccountService service = new AccountService(header);
                ApiResult<AccountInfoType> result = service.getAccountInfo(true);
               
                if (result.status != ApiStatus.OK)
                {
                    if (result.failures != null)
                    {
                        // Only the first failure is examined. Every branch returns except the
                        // valid-code one, whose break leaves the foreach so the attempt sleeps and
                        // retries.
                        foreach (ApiFailure failure in result.failures)
                        {
                            BidSogouLog.BidSogou.Print.Error("获取账户余额，网络请求返回错误值：" + failure.code + "message:" + failure.message);
                            if (BaseInstance.IsExistValidCodes(failure.code))
                            {
                                break;
                            }
                            else if (ResHeaderError.DicUserAccountError.Contains(failure.code))
                            {
                                retrunAccount.BidStatus = ECompleteStatus.Account_InValid;
                                // RefreshToken overwrites the Account_InValid just set: Success if
                                // a new header is obtained, Account_InValid otherwise.
                                RefreshToken(accountId, retrunAccount);
                            }
                            else if (ResHeaderError.DicUserTokenError.Contains(failure.code))
                            {
                                retrunAccount.BidStatus = ECompleteStatus.Header_Error;
                            }

                            return retrunAccount;
                        }
                    }
                    System.Threading.Thread.Sleep(intCallAccountServiceRequestSendCount);
                }
                else
                {
                    // A balance of zero or below gives Account_MoneyLack. A missing body or
                    // balance falls through to Success.
                    if (result.body != null && result.body.balance!=null)
                    {
                        if (result.body.balance <= 0)
                        {
                            retrunAccount.BidStatus = ECompleteStatus.Account_MoneyLack;
                            return retrunAccount;
                        }
                    }
  
                    retrunAccount.BidStatus = ECompleteStatus.Success;
                    return retrunAccount;
                }
            }

            BidSogouLog.BidSogou.Print.Error("调用AccountInfo.service,超过次数，请求失败");
            retrunAccount.BidStatus = ECompleteStatus.Exception;
            return retrunAccount;
        }



        private static void RefreshToken(long accountId, Pro.Bidding.Model.Common.MBidAccount tmpAccount, bool isforce = false)
        {
            ApiHeader newHeader=null;
            // The flag passed to GetAuthHeaderFreshToken is the negation of isforce. The only
            // caller shown uses the default false, so true is passed.
            if(isforce)
                 newHeader = AppGlobal.GetAuthHeaderFreshToken(accountId, false); //刷新token
            else
                newHeader= AppGlobal.GetAuthHeaderFreshToken(accountId, true); //刷新token

            if (newHeader != null)
                tmpAccount.BidStatus = ECompleteStatus.Success;  //无登录异常,给默认值，账户可用
            else
                tmpAccount.BidStatus = ECompleteStatus.Account_InValid; //无登录异常, 账户密码错误
        }


        /// <summary>
        /// 检查账户是否能用
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        public static bool ValidAccount(long accountId)
        {
            // ReLogon true with isOnlyRefsh false always runs checkAccountInfNew for a cached
            // account, bypassing the age test.
            Pro.Bidding.Model.Common.MBidAccount tmpAccount = GetValidAccountInf(accountId, true);
            // Account_NoBalance and Account_MoneyLack still count as usable; only the other
            // statuses make this return false.
            if (tmpAccount.BidStatus == ECompleteStatus.Success || tmpAccount.BidStatus == ECompleteStatus.Account_NoBalance || tmpAccount.BidStatus == ECompleteStatus.Account_MoneyLack)
                return true;

            return false;
        }


    }
}
