/*
 * Stores an analysis date for each account as a config record in the ProConfigSQLite store, keyed
 * by the Configuuid that MBidBaiduAnalysPar derives from the account id. GetBidAnalysConfig
 * returns a model whose AnalysDate is the record's UpdateTime, or null. InsertOrUpdate uses that
 * lookup to choose between Insert and Update, and Delete removes the record. Errors in the lookup
 * and in InsertOrUpdate are logged and returned as null or false.
 */
using System;
using System.Data.Common;
using Pro.Common;
using Pro.Log;
using Pro.Bll.ProConfig;
using Pro.Model.ProConfig;
using Pro.Model;

namespace Pro.ProBiddingAd.Baidu.Common
{
    public class MBidAnalysConfig
    {
        /// <summary>
        /// The Key is left empty, and the store is selected by Type alone.
        /// </summary>
        private static DBKey myConfigKey = new DBKey()
        {
            Type = DBType.ProConfigSQLite,
            Key = string.Empty
        };

        /// <summary>
        /// 获取账户的分析配置
        /// </summary>
        /// <param name="accountId">客户ID</param>
        /// <returns></returns>
        public static MBidBaiduAnalysPar GetBidAnalysConfig(long accountId)
        {
            try
            {
                MBidBaiduAnalysPar _analys = new MBidBaiduAnalysPar(accountId);
                MConfig myConifg = BConfig.GetConfig(myConfigKey, _analys.Configuuid);
                if (myConifg == null)
                {
                    return null;
                }         
                // Only UpdateTime is read back; ItemValue is not used.
                _analys.AnalysDate = myConifg.UpdateTime;
                return _analys;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("获取账户的二级域名时失败", ex);
                return null;
            }
        }

        /// <summary>
        /// 更新或插数据
        /// </summary>
        /// <param name="secondUrl"></param>
        /// <returns></returns>
        public static bool InsertOrUpdate(MBidBaiduAnalysPar secondUrl)
        {
            try
            {
                // A null model or an account id of 0 returns false without touching the store.
                if (secondUrl == null || secondUrl.AccountId == 0)
                {
                    return false;
                }
                // A lookup that fails and logs also returns null, so it leads to an insert
                // attempt.
                MBidBaiduAnalysPar url = GetBidAnalysConfig(secondUrl.AccountId);
                if (url == null)//insert
                {
                    return Insert(secondUrl);
                }
                else
                {
                    return Update(secondUrl);                    
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("设置账户的二级域名时，保存失败", ex);
                return false;
            }
        }

        private static bool Update(MBidBaiduAnalysPar paraAnalys)
        {
            MConfig myConifg = new MConfig();
            myConifg.Configuuid = paraAnalys.Configuuid;
            myConifg.Parentuuid = MBidBaiduAnalysPar.ConfigParentuuid;
            myConifg.ItemValue = paraAnalys.AccountId.ToString();
            // The record's UpdateTime holds the caller's AnalysDate instead of the write time, and
            // GetBidAnalysConfig reads it back from there.
            myConifg.UpdateTime = paraAnalys.AnalysDate;
            // Only a result of -1 counts as failure.
            return !(BConfig.Update(myConfigKey, myConifg) == -1);
        }

        private static bool Insert(MBidBaiduAnalysPar paraAnalys)
        {
            MConfig myConifg = new MConfig();
            myConifg.Configuuid = paraAnalys.Configuuid;
            myConifg.Parentuuid = MBidBaiduAnalysPar.ConfigParentuuid;
            myConifg.ItemValue = paraAnalys.AccountId.ToString();
            myConifg.UpdateTime = paraAnalys.AnalysDate;
            // Insert also sets CreateTime to now, which is its only difference from Update.
            myConifg.CreateTime = DateTime.Now;
            return !(BConfig.Insert(myConfigKey, myConifg) == -1);
        }


        public static void Delete(long accountId)
        {
            MBidBaiduAnalysPar _analys = new MBidBaiduAnalysPar(accountId);
            // There is no try block here, so exceptions from BConfig.Delete reach the caller and
            // its result is ignored.
            BConfig.Delete(myConfigKey, _analys.Configuuid);
        }
    }
}
