/*
 * Stores, lists, removes and edits manually added Sogou bidding accounts in the local config
 * store, always through BConfigDetails under one shared DBKey of type Bid_Accountadd. Passwords
 * are encrypted with MyEncryptor.Miredor before InsertAccountForId writes them, and decrypted
 * again when GetAddAccounts builds its view list. Errors are logged and turned into an empty
 * string, false or nothing at all, so callers learn about failures only through those return
 * values, or not at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.Enum;
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Bll.Config;
using Pro.BidSogou.Common;
using Pro.BidSogou.DBFactory.Model.BidConfig;
using Pro.BidSogou.Model.Config;
using Pro.Common;

namespace Pro.BidSogou.Bll.BidConfig
{
    public class BidAddacountConfig
    {
        /// <summary>
        /// Every method passes this key, so all entries are read and written under the one
        /// account-add type.
        /// </summary>
        private static readonly DBKey DBKey = new DBKey()
        {
            Type = DBType.Bid_Accountadd,
            Key = String.Empty
        };
        #region 获取添加账户
        /// <summary>
        /// 获取搜狗竞价添加账户
        /// </summary>
        /// <returns></returns>
        public static MBAccountAddViews GetAddAccounts()
        {
            MBAccountAddViews bidaddAcountViews = new MBAccountAddViews();
            // A null or empty store gives an empty view collection, never null.
            List<MBAccountAddItem> itemList = BConfigDetails.Gets(DBKey);
            if (itemList == null || itemList.Count <= 0)
            {
                return bidaddAcountViews;
            }
            List<long> idLst = new List<long>();
            foreach (MBAccountAddItem item in itemList)
            {
                // For duplicate AccountIDs the first item is kept and later ones are skipped.
                // Example: two stored items for account 1001 give one view.
                if (idLst.Contains(item.AcountItem.AccountID))
                {
                    continue;
                }
                idLst.Add(item.AcountItem.AccountID);
                MBAccountAddView addView = new MBAccountAddView();
                addView.ItemuuId = item.Itemuuid;
                addView.AccountID = item.AcountItem.AccountID;
                addView.AccountName = item.AcountItem.AccountName;
                // Every listed account starts as FaleLogin, and its pause setting comes from
                // casting the stored ItemType.
                addView.LoginStatus = ESpeedAccountLoginStatus.FaleLogin;
                addView.AccountType = BidEnum.EAccountType.AddAccount;
                addView.Pause = (BidEnum.EBiddingPause)item.ItemType;
                //账户密码 解密
                try
                {
                    // If decryption fails, the stored text is used as the password so the account
                    // is still listed.
                    addView.Password = MyEncryptor.Miredor.MyDecryption(item.AcountItem.Password);
                }
                catch (Exception ex)
                {
                    BidSogouLog.BidSogou.Print.Error("账户密码解密失败", ex);
                    addView.Password = item.AcountItem.Password;
                }
                addView.Phone = item.AcountItem.Phone;
                addView.Token = item.AcountItem.Token;
                bidaddAcountViews.Add(addView);
            }
            return bidaddAcountViews;
        }
        #endregion

        #region 添加搜狗竞价账户

        /// <summary>
        /// 添加搜狗竞价账户
        /// </summary>
        /// <param name="bidAddAccount"></param>
        public static string InsertAccountForId(MBidAccount bidAddAccount)
        {
            try
            {
                // A null account or an id of 0 returns an empty string, the same value a failed
                // insert returns, so callers must treat an empty string as failure.
                if (bidAddAccount == null || bidAddAccount.AccountId == 0)
                {
                    return string.Empty;
                }
                MBAcountAddOfJeson acountJeson = new MBAcountAddOfJeson();
                acountJeson.AccountID = bidAddAccount.AccountId;
                acountJeson.AccountName = bidAddAccount.AccountName;
                acountJeson.Password = MyEncryptor.Miredor.MyEncryption(bidAddAccount.Password);
                // The returned item uuid is the handle that DeleteAccount, UpdateAccountEnabled
                // and UpdateAccountPassword take.
                string itemuuId = BConfigDetails.Insert(DBKey, acountJeson, 0);//插入对应账户
                return itemuuId;
            }
            catch (Exception ex)
            {
                BidSogouLog.Bll.Print.Error("BidAddacountConfig", ex);
                return string.Empty;
            }
        }
        #endregion

        #region 删除搜狗竞价添加账户
        /// <summary>
        /// 删除搜狗竞价添加账户
        /// </summary>
        /// <param name="strItemuuid"></param>
        public static bool DeleteAccount(string strItemuuid)
        {
            try
            {
                // An empty or null uuid is rejected without touching the store.
                if (string.IsNullOrEmpty(strItemuuid))
                {
                    return false;
                }
                bool isDelete = BConfigDetails.Delete(DBKey, strItemuuid);
                return isDelete;
            }
            catch (Exception ex)
            {
                BidSogouLog.Bll.Print.Error("BidAddacountConfig", ex);
                return false;
            }
        }
        /// <summary>
        /// 是否加入竞价
        /// </summary>
        /// <param name="configDetailuuid"></param>
        /// <param name="IsEnabled"></param>
        public static void UpdateAccountEnabled(string configDetailuuid, bool IsEnabled)
        {
            try
            {
                // Exceptions are logged and swallowed, so the caller gets no sign that the update
                // failed.
                BConfigDetails.SetAddBidEnable(DBKey, configDetailuuid, IsEnabled);
            }
            catch (Exception ex)
            {
                BidSogouLog.Bll.Print.Error("BidAddacountConfig", ex);
            }
        }
        #endregion

        #region 更改搜狗竞价添加账户
        /// <summary>
        /// 更改搜狗竞价添加账户密码
        /// </summary>
        /// <param name="configDetailuuid"></param>
        /// <param name="AcountJeson"></param>
        public static void UpdateAccountPassword(string configDetailuuid, MBAcountAddOfJeson AcountJeson)
        {
            try
            {
                // AcountJeson is handed to the store as given, and this method adds no encryption
                // step of its own. Failures are swallowed here as well.
                BConfigDetails.SetAccountPassword(DBKey, configDetailuuid, AcountJeson);
            }
            catch (Exception ex)
            {
                BidSogouLog.Bll.Print.Error("BidAddacountConfig", ex);
            }
        }
        #endregion
    }
}
