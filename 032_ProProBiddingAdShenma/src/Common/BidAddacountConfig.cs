/*
 * Static helpers for the added accounts, which are stored as config detail rows under one
 * biding_shenma key. They read the rows into MBidAddAccount objects, insert, delete and toggle
 * them, and offer two ways to check that an account can log in against remote services. Each
 * public method catches its own exceptions, logs them and reports failure through its return value
 * (null, false or a non-logged-in status), except UpdateAccountEnabled, which returns nothing. The
 * settings panel calls GetAddAccountList and passes in its name map, so names read from storage
 * are shared with the panel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Pro.Model.ProConfig;
using Pro.API;
using Pro.API.Baidu;
using Pro.Bll.ProConfig;
using Pro.ProBiddingAd.Shenma.Model;
using Pro.Model;
using Pro.Log;

namespace Pro.ProBiddingAd.Shenma.Common
{
    /// <summary>
    /// Helper account store, under the biding_shenma key the settings panel adds its accounts under.
    /// </summary>
    public class BidAddacountConfig
    {
        /// <summary>
        /// Uses the same type and empty key as the settings panel, so both read and write the same
        /// rows.
        /// </summary>
        private static readonly DBKey MyConfigKey = new DBKey { Type = DBType.biding_shenma, Key = string.Empty };
        public Action SetCountAction;

        /// <summary>
        /// 获取加速账户列表
        /// </summary>
        public static ObservableCollection<MBidAddAccount> GetAddAccountList(Action setCount, Dictionary<long, string> dictionaryAccountName)
        {
            // Returns an empty collection when nothing is stored and null only when something
            // throws, so callers can tell "no accounts" apart from a failed read.
            try
            {
                ObservableCollection<MBidAddAccount> observableCollection = new ObservableCollection<MBidAddAccount>();
                List<MBAccountAddItem> bAccountAddItems = Bll.ProConfig.BConfigDetails.GetBidingAcountAddList(MyConfigKey);
                if (bAccountAddItems == null || bAccountAddItems.Count <= 0) return observableCollection;

                MBidAddAccount mBidAddAccount;
                foreach (MBAccountAddItem item in bAccountAddItems)
                {
                    mBidAddAccount = new MBidAddAccount();
                    mBidAddAccount.ItemUuid = item.Itemuuid;
                    mBidAddAccount.AccountId = item.AcountItem.AccountID;
                    mBidAddAccount.AccountName = item.AcountItem.AccountName;
                    // ItemType 1 marks an account as both sped up and in use, and any other value
                    // clears both; for example, ItemType 0 gives IsSpeedUp false and IsUse false.
                    mBidAddAccount.IsSpeedUp = item.ItemType == 1;
                    mBidAddAccount.IsUse = item.ItemType == 1;
                    // Every stored account starts as UnLogin, because login status is not read
                    // from the stored row.
                    mBidAddAccount.LoginStatus = LoginStatusEnum.UnLogin;
                    // setCount is attached unchanged to every item, and the settings panel passes
                    // null.
                    mBidAddAccount.SetCountAction = setCount;
                    mBidAddAccount.Password = item.AcountItem.Password;
                    mBidAddAccount.Token = item.AcountItem.Token;
                    observableCollection.Add(mBidAddAccount);
                    // Writes into the caller's dictionary and overwrites any name already held for
                    // that id; a null dictionary throws on the first item, so the whole call
                    // returns null.
                    dictionaryAccountName[item.AcountItem.AccountID] = item.AcountItem.AccountName;
                }
                return observableCollection;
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
                // A null account or an AccountId of 0 is refused before anything is written.
                if (bidAddAccount == null || bidAddAccount.AccountId == 0) return false;

                MBAcountAddOfJeson MS = new MBAcountAddOfJeson();
                MS.AccountID = bidAddAccount.AccountId;
                MS.AccountName = bidAddAccount.AccountName;
                MS.Password = bidAddAccount.Password;
                MS.Token = bidAddAccount.Token;
                // The detail row returned by AddBidingAcount is discarded, so true only means the
                // call did not throw.
                BConfigDetails.AddBidingAcount(MyConfigKey, MS);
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
                // A null or empty item uuid is refused; otherwise the row with that uuid is
                // deleted under the shared key.
                if (String.IsNullOrEmpty(strItemuuid)) return false;

                BConfigDetails.DeleteConfigDetails(MyConfigKey, strItemuuid);

                return true;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("设置加速账户保存失败", ex);
                return false;
            }
        }

        public static void UpdateAccountEnabled(string configDetailuuid, bool IsEnabled)
        {
            try
            {
                // Errors are only logged, so the caller gets no signal when the flag was not
                // saved.
                BConfigDetails.SetAddBidEnable(MyConfigKey, configDetailuuid, IsEnabled);
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("设置加速账户保存失败", ex);
            }
        }


        /// <summary>
        /// 验证百度账户是否可登录
        /// </summary>
        public static bool ValidAccount(MBAcountAddOfJeson acountJeson, out double accountCost)
        {
            // accountCost is zeroed first so it is defined on every return path, including null
            // input and exceptions.
            accountCost = 0;
            try
            {
                if(acountJeson==null)
                {
                    return false;
                }
                BaiduAuthHeader header = new BaiduAuthHeader();
                header.Username = acountJeson.AccountName;
                header.Password = acountJeson.Password;
                // An account without its own token falls back to the shared TokenLibrary token.
                if (string.IsNullOrEmpty(acountJeson.Token))
                {
                    header.Token = TokenLibrary.BaiduToken;
                }
                else {
                    header.Token = acountJeson.Token;
                }
                header.Target = string.Empty;
                header.AccessToken = string.Empty;

                Pro.API.Baidu.V4API.V4_AccountService service = new API.Baidu.V4API.V4_AccountService(header);
                List<API.Baidu.Model.MAccountInfo> Accounts = null;
                API.Baidu.Model.Result result = service.getAccountInfo(ref Accounts);
                // Success needs a successful result and at least one returned account, and only
                // the first account's cost is used.
                if (!result.Successed || Accounts == null || Accounts.Count <= 0) return false;

                if (Accounts[0].cost.HasValue)
                {
                    accountCost = Accounts[0].cost.Value;
                }
                // A missing or negative cost is reported as 0; for example, a cost of -2.5 comes
                // back as 0 while the method still returns true.
                if (accountCost <= 0)
                {
                    accountCost = 0;
                }
                return true;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("加速账户登录失败", ex);
                return false;
            }
        }
        /// <summary>
        /// 验证百度账户是否可登录
        /// </summary>
        public static int ValidbidAccount(MBAcountAddOfJeson acountJeson)
        {
            // Starts as UnLogin and is reassigned before each throw, so the catch block returns
            // whatever status had been reached.
            int loginStatus = (int)LoginStatusEnum.UnLogin;
            try
            {
                if (acountJeson == null)
                {
                    return loginStatus;
                }

                BaiduAuthHeader header = new BaiduAuthHeader();
                header.Username = acountJeson.AccountName;
                header.Password = acountJeson.Password;

                if (string.IsNullOrEmpty(acountJeson.Token))
                {
                    header.Token = TokenLibrary.BaiduToken;
                }
                else
                {
                    header.Token = acountJeson.Token;
                }
                header.Target = string.Empty;
                header.AccessToken = string.Empty;
                // With no pooled tokens the check stops here with UnLogin; otherwise the first
                // pooled token replaces whichever token was chosen above.
                if (BQueueGetPreview.Tokens.Count <= 0) return loginStatus;

                header.Token = BQueueGetPreview.Tokens[0];
                Pro.API.Baidu.RankService.PreviewInfo[] previews;

                // A single preview query with fixed arguments serves as the login test, and only
                // its failure list is inspected.
                Pro.API.Baidu.MyResHeader myres = Pro.API.Baidu.ServiceRank.GetPreview(header, new string[] { "水果" }, 0, 1000, 0, 0, 0, out previews);

                if (myres.Failures != null && myres.Failures.Count > 0)
                {
                    // Codes 8402 and 8802 drop the current pooled token through RemoveAPIToken and
                    // return UnLogin.
                    if (myres.Failures[0].Code == 8402 || myres.Failures[0].Code == 8802)
                    {
                        BQueueGetPreview.RemoveAPIToken(header.Token);
                        return loginStatus;
                    }
                    // Code 8803 yields CanNotLogin; the throw only routes the message into the log
                    // before that status is returned.
                    if (myres.Failures[0].Code == 8803)
                    {
                        loginStatus = (int)LoginStatusEnum.CanNotLogin;

                        throw new Exception("当前账户未被激活,不能做为调价加速账户");
                    }
                    // Any other failure code yields ActivityError, and the log records both the
                    // code and the message.
                    loginStatus = (int)LoginStatusEnum.ActivityError;
                    throw new Exception(myres.Failures[0].Code + " " + myres.Failures[0].Message);
                }
                // A response with no failures counts as logged in.
                loginStatus = (int)LoginStatusEnum.Logined;
                return loginStatus;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("加速账户登录失败", ex);
                return loginStatus;
            }
        }

    }
}
