/*
 * Static helpers for the helper-account list. They read, insert, delete and enable entries in the
 * BiddingConfig store through BConfigDetails, always under MyConfigKey, and check an account
 * against the Baidu API. ValidAccount confirms credentials with an account-info request.
 * ValidbidAccount runs a rank preview with a token from BQueueGetPreview and returns a code that
 * the settings panel turns into a row status. Both checks retry network errors, and every method
 * logs its exceptions and reports failure through its return value.
 */
using Pro.API.Baidu;
using Pro.API.Baidu.V4API;
using Pro.Bll.ProConfig;
using Pro.Common;
using Pro.Log;
using Pro.Model.ProConfig;
using Pro.ProBiddingAd.Baidu.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Pro.API;
using Pro.API.Baidu.Model;
using Pro.Model;



namespace Pro.ProBiddingAd.Baidu.Common
{
    public class BidAddacountConfig
    {
        public Action SetCountAction;
        private static readonly DBKey MyConfigKey = new DBKey { Type = DBType.BiddingConfig, Key = string.Empty };

        public static ObservableCollection<MBidAddAccount> GetAddAccountList(Action setCount, Dictionary<long, string> dictionaryAccountName)
        {
            try
            {
                ObservableCollection<MBidAddAccount> bidAddAccountSource = new ObservableCollection<MBidAddAccount>();
				// Returns an empty collection when no entries are stored, and null if reading or
				// mapping any entry throws.
				List<MBAccountAddItem> list = BConfigDetails.GetBidingAcountAddList(MyConfigKey);
                if (list != null && list.Count > 0)
                {
					MBidAddAccount item = null;
                    foreach (MBAccountAddItem mBAcountAdd in list)
                    {
                        item = new MBidAddAccount();
                        item.ItemUuid = mBAcountAdd.Itemuuid;
                        item.AccountId = mBAcountAdd.AcountItem.AccountID;
                        item.AccountName = mBAcountAdd.AcountItem.AccountName;
                        // An ItemType of 1 marks an enabled entry; any other value loads the row
                        // with speed-up off.
                        item.IsSpeedUp = mBAcountAdd.ItemType == 1;
                        item.IsUse = mBAcountAdd.ItemType == 1;
                        // Every loaded row starts as UnLogin, whatever its last known state was.
                        item.LoginStatus = LoginStatusEnum.UnLogin;
                        item.SetCountAction = setCount;
                        item.Password = mBAcountAdd.AcountItem.Password;
                        item.Token = mBAcountAdd.AcountItem.Token;
                        bidAddAccountSource.Add(item);
                        // Also fills the caller's name map, overwriting any name already held for
                        // the same id.
                        dictionaryAccountName[mBAcountAdd.AcountItem.AccountID] = mBAcountAdd.AcountItem.AccountName;
                    }
                }
                return bidAddAccountSource;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("获取加速账户时失败", ex);
                return null;
            }
        }
        public static bool InsertAccount(MBidAddAccount bidAddAccount)
        {
            try
            {
                // A missing row or an id of 0 is rejected, so only accounts with a known id are
                // stored.
                if (bidAddAccount == null || bidAddAccount.AccountId == 0)
                {
                    return false;
                }
                MBAcountAddOfJeson mBAacountAddOfJeson = new MBAcountAddOfJeson();
                mBAacountAddOfJeson.AccountID = bidAddAccount.AccountId;
                mBAacountAddOfJeson.AccountName = bidAddAccount.AccountName;
                mBAacountAddOfJeson.Password = bidAddAccount.Password;
                mBAacountAddOfJeson.Token = bidAddAccount.Token;

                // The value AddBidingAcount returns is not read; true only means the call did not
                // throw.
                BConfigDetails.AddBidingAcount(MyConfigKey, mBAacountAddOfJeson);
                return true;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("设置加速账户保存失败", ex);
                return false;
            }
            
        }
        public static bool DeleteAccount(string strItemuuid)
        {
            try
            {
                // Without an item id there is nothing to target, so false comes back before any
                // store call.
                if (string.IsNullOrEmpty(strItemuuid))
                {
                    return false;
                }
                BConfigDetails.DeleteConfigDetails(MyConfigKey, strItemuuid);
                return true;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("设置加速账户保存失败", ex);
                return false;
            }
            
        }
        public static void UpdateAccountEnabled(string configDetailuuid,bool IsEnabled)
        {
            try
            {
                // Failures are only logged, and this method returns nothing, so a caller cannot
                // tell whether the flag was saved.
                BConfigDetails.SetAddBidEnable(MyConfigKey, configDetailuuid, IsEnabled);
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("设置加速账户保存失败", ex);
            }
            
        }
        public static bool ValidAccount(MBAcountAddOfJeson acountJeson, out long accountid)
        {
            accountid = 0;
            try
            {
                if (acountJeson == null)
                {
                    return false;
                }
                BaiduAuthHeader authHeader = new BaiduAuthHeader();
                authHeader.Username = acountJeson.AccountName;
                authHeader.Password = acountJeson.Password;
                if (string.IsNullOrEmpty(acountJeson.Token))
                {
                    authHeader.Token = TokenLibrary.BaiduToken;
                }
                else
                {                    
                    authHeader.Token = acountJeson.Token;
                }
                // Target and AccessToken are left empty; username, password and token identify the
                // caller.
                authHeader.Target = string.Empty;
                authHeader.AccessToken = string.Empty;
                V4_AccountService v4AccountService = new V4_AccountService(authHeader);
                List<MAccountInfo> list = null;
                Result result = null;
                // Each WebException decrements i and waits 2000 ms. Starting at 5, the sixth
                // failure drives i to -1, so at most six requests and five pauses happen before
                // the exception is rethrown, logged below and turned into false.
                int i = 5;
                while (result == null)
                {
                    try
                    {
                        result = v4AccountService.getAccountInfo(ref list);
                        // Any reply ends the loop: an unsuccessful result or an empty list returns
                        // false without another try.
                        if (!result.Successed || list == null || list.Count <= 0)
                        {
                            return false;
                        }
                        // accountid takes the first entry's userId and stays 0 on every false
                        // path.
                        accountid = list[0].userId;
                        return true;
                    }
                    catch (System.Net.WebException ex)
                    {
                        result = null;
                        i--;
                        if (i < 0)
                        {
                            throw ex;
                        }
                        System.Threading.Thread.Sleep(2000);
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("加速账户登录失败", ex);
                return false;
            }
        }
        /// <summary>
        ///         验证账户成功与否
        /// </summary>
        /// <param name="acountJeson"></param>
        /// <returns>返回 0：验证成功，1：验证失败或无可用令牌，2：未激活，3：其他错误。</returns>
        public static int ValidbidAccount(MBAcountAddOfJeson acountJeson)
        {
            // Starts at 1, so a null argument, an empty token pool, the two token failure codes or
            // repeated network errors all return 1.
            int n_return = 1;
            try
            {
                if (acountJeson == null)
                {
                    return n_return;
                }
                BaiduAuthHeader authHeader = new BaiduAuthHeader();
                authHeader.Username = acountJeson.AccountName;
                authHeader.Password = acountJeson.Password;
                if (string.IsNullOrEmpty(acountJeson.Token))
                {
                    authHeader.Token = TokenLibrary.BaiduToken;
                }
                else
                {
                    authHeader.Token = acountJeson.Token;
                }
                authHeader.Target = string.Empty;
                authHeader.AccessToken = string.Empty;
                if (BQueueGetPreview.Tokens.Count <= 0)
                {
                    return n_return;
                }
                // The token chosen above is replaced by the first pooled token, so the preview
                // always runs on BQueueGetPreview.Tokens[0].
                authHeader.Token = BQueueGetPreview.Tokens[0];

                Pro.API.Baidu.RankService.PreviewInfo[] previewInfos;
                
                int i=5;
                MyResHeader resHeader = null;
                while (resHeader == null)
                {
                    try
                    {
                        // A single-keyword preview. The first failure entry in the reply decides
                        // the code, and a reply without failures leaves the loop and returns 0.
                        resHeader = Pro.API.Baidu.ServiceRank.GetPreview(authHeader, new[] {"水果"}, 0, 1000, 0, 0, 0,
                                                                         out previewInfos);
                        if (resHeader.Failures != null && resHeader.Failures.Count > 0)
                        {
                            // For these two codes the token is passed to
                            // BQueueGetPreview.RemoveAPIToken before returning 1.
                            if (resHeader.Failures[0].Code == 8402 || resHeader.Failures[0].Code == 8802)
                            {
                                BQueueGetPreview.RemoveAPIToken(authHeader.Token);
                                return n_return;
                            }
                            if (resHeader.Failures[0].Code == 8803)
                            {
                                // n_return is set before throwing, so the outer catch logs the
                                // message and still returns 2; any other code returns 3 the same
                                // way.
                                n_return = 2;
                                throw new Exception("当前账户未被激活,不能做为调价加速账户");
                            }
                            n_return = 3;
                            throw new Exception(resHeader.Failures[0].Code + " " + resHeader.Failures[0].Message);
                        }
                    }
                    catch (System.Net.WebException ex)
                    {
                        // Network errors retry as in ValidAccount. After the sixth, the rethrown
                        // exception is logged and n_return is still 1.
                        resHeader = null;
                        i--;
                        if (i < 0)
                        {
                            throw ex;
                        }
                        System.Threading.Thread.Sleep(2000);
                    }
                }
                n_return = 0;
                return n_return;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("加速账户登录失败", ex);
                return n_return;
            }
        }
    }
}
