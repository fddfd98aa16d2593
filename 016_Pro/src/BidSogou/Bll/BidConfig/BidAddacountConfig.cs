/*
 * Reads and writes the configured advertising accounts through BConfigDetails, all under one fixed
 * DBKey of type 小鹿城市主域 with an empty key. Passwords are encrypted with MyEncryptor.Miredor before
 * they are stored, and decrypted again when the account list is read back into view objects. The
 * write methods catch every exception, log it and return an empty id, false or nothing. Callers
 * therefore learn of a failure only through those return values.
 */
using Pro.Bidding.Enum;
using Pro.Bidding.SQLite;
using Pro.BidSogou.BidManager.Model;
using Pro.BidSogou.Bll.Config;
using Pro.BidSogou.Common;
using Pro.BidSogou.DBFactory.Model.BidConfig;
using Pro.BidSogou.Model;
using Pro.BidSogou.Model.Config;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pro.BidSogou.Bll.BidConfig
{
    public class BidAddacountConfig
    {


       static readonly DBKey dbKey = new DBKey()
        {
            Type = DBType.小鹿城市主域,
            Key = string.Empty
        };

       /// <summary>
       /// 获取广告账户
       /// </summary>
       /// <returns></returns>
       public static MBAccountAddViews GetAddAccounts()
       {

           MBAccountAddViews viewAccounts = new MBAccountAddViews();
           List<MBAccountAddItem> accountAdd = BConfigDetails.GetAddedAccountViews(dbKey);
           // A null list or no stored accounts gives an empty view collection rather than null.
           if (accountAdd == null || accountAdd.Count <= 0) return viewAccounts;

           List<long> listTemp = new List<long>();
           foreach (MBAccountAddItem item in accountAdd)
           {
               // Keeps only the first row for each AccountID. Rows for accounts 7, 9, 7 give two
               // views, for 7 and 9, and the second row for 7 is skipped along with its Itemuuid.
               if (listTemp.Contains(item.AcountItem.AccountID)) continue;
               listTemp.Add(item.AcountItem.AccountID);
               MBAccountAddView accontAdd = new MBAccountAddView();

               accontAdd.ItemuuId = item.Itemuuid;
               accontAdd.AccountID = item.AcountItem.AccountID;

               accontAdd.AccountName = item.AcountItem.AccountName;
               // Every view starts in the 登录中 state; nothing here reads a stored login state.
               accontAdd.LoginStatus = ESpeedAccountLoginStatus.登录中;

               accontAdd.AccountType = item.AcountItem.AccountType;
               accontAdd.Question = item.AcountItem.Question;

               accontAdd.QuestionId = item.AcountItem.QuestionId;
               accontAdd.LoginMobile = item.AcountItem.LoginMobile;

               // ItemType is cast straight to EBiddingPause, so the stored number must match that
               // enum's values.
               accontAdd.Pause = (Pro.Bidding.Enum.BidEnum.EBiddingPause)item.ItemType;
               // If decryption throws, the error is logged and the stored text is used as the
               // password, so one bad value does not drop the account from the list.
               try
               {
                   accontAdd.Password = MyEncryptor.Miredor.MyDecryption(item.AcountItem.Password);
               }
               catch (Exception ex)
               {
                   BidSogouLog.BidSogou.Print.Error("密码解密失败",ex);
                   accontAdd.Password = item.AcountItem.Password;
               }

               accontAdd.Token = item.AcountItem.Token;

               viewAccounts.Add(accontAdd);
           }

           return viewAccounts;

       }

       /// <summary>
       /// 存入数据 返回id 
       /// </summary>
       public static string InsertAccountForId(MBAcountAddOfJeson bidAddAccount)
       {
           try
           {
               // A null request or an AccountID of 0 stores nothing and returns string.Empty, the
               // same value returned after an exception.
               if (bidAddAccount == null || bidAddAccount.AccountID == 0) return string.Empty;
               string str密码加密 = MyEncryptor.Miredor.MyEncryption(bidAddAccount.Password);
               // The caller's object is changed in place: after this call its Password holds the
               // encrypted text.
               bidAddAccount.Password = str密码加密;

               return BConfigDetails.Insert(dbKey, bidAddAccount, 0);

           }
           catch (Exception ex)
           {
               BidSogouLog.Bll.Print.Error("存入广告账户失败", ex);
               return string.Empty;
           }

       }

       public static bool DeleteAccount(string strItemuuid)
       {
           try
           {
               // A null or empty id returns false without touching the store.
               if (string.IsNullOrEmpty(strItemuuid)) return false;
               bool boolSuccess = BConfigDetails.Delete(dbKey, strItemuuid);
               return boolSuccess;
           }
           catch (Exception ex)
           {
               BidSogouLog.Bll.Print.Error("存入广告账户失败", ex);
               return false;
           }
       }

       public static void UpdateAccountEnabled(string configDetailuuid, bool IsEnabled)
       {
           try
           {
               BConfigDetails.SetAddBidEnable(dbKey, configDetailuuid, IsEnabled);
           }
           catch (Exception ex)
           {
               BidSogouLog.Bll.Print.Error("存入广告账户失败", ex);

           }
       }
       public static void UpdateAccount(string configDetailuuid, MBAcountAddOfJeson AcountJeson)
       {
           try
           {
               // As in InsertAccountForId, the passed object's Password is overwritten with its
               // encrypted form before it is saved.
               string str密码加密 = MyEncryptor.Miredor.MyEncryption(AcountJeson.Password);
               AcountJeson.Password = str密码加密;
               BConfigDetails.SetAccountInfo(dbKey, configDetailuuid, AcountJeson);
           }
           catch (Exception ex)
           {
               BidSogouLog.Bll.Print.Error("存入广告账户失败", ex);

           }
       }


    }
}
