/*
 * Stores one config record per account through BConfig under a fixed DBKey, keyed by the
 * Configuuid that MBidBaiduAnalysPar exposes for the account id. GetBidAnalysConfig reads the
 * record and surfaces its UpdateTime as AnalysDate. InsertOrUpdate uses that read to decide
 * whether to insert or update, and Delete removes the record.
 */
using System;
using Pro.Bll.ProConfig;
using Pro.Common;
using Pro.Log;
using Pro.Model;
using Pro.Model.ProConfig;

namespace Pro.ProBiddingAd.Shenma.Common
{
    public class MBidAnalysConfig
    {
        static DBKey myConfigKey = new DBKey() { Type = DBType.ProBiddingBaiduAccount_account, Key = string.Empty };
        #region Get
        public static MBidBaiduAnalysPar GetBidAnalysConfig(long accountId)
        {
            try
            {
                // Returns null both when no record exists and when reading throws; in either case
                // InsertOrUpdate takes the insert path.
                MBidBaiduAnalysPar analysPra = new MBidBaiduAnalysPar(accountId);
                MConfig zd_Config = BConfig.GetConfig(myConfigKey, analysPra.Configuuid);

                if (zd_Config == null)
                {
                    return null;
                }

                analysPra.AnalysDate = zd_Config.UpdateTime;

                return analysPra;
            }
            catch (Exception ex)
            {
                Log.MyLog.BiddingBaidu.Print.Error("获取账户的二级域名时失败", ex);
                return null;
            }
        }
        #endregion

        #region InsertOrUpdate
        public static bool InsertOrUpdate(MBidBaiduAnalysPar secondUrl)
        {
            try
            {
                // Account id 0 is refused just like null, returning false without touching
                // storage.
                if (secondUrl == null || secondUrl.AccountId == 0)
                {
                    return false;
                }
                MBidBaiduAnalysPar aP = GetBidAnalysConfig(secondUrl.AccountId);

                if (aP == null)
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
                Log.MyLog.BiddingBaidu.Print.Error("设置账户的二级域名时，保存失败", ex);
                return false;
            }
        }
        #region Update
        /// <summary>
        /// Sets every field that Insert sets except CreateTime. AnalysDate goes into UpdateTime,
        /// which GetBidAnalysConfig reads back, and the account id is stored as text in ItemValue.
        /// A return code of -1 means failure, and any other code means success.
        /// </summary>
        static bool Update(MBidBaiduAnalysPar paraAnalys)
        {
            MConfig zd_Config = new MConfig();
            zd_Config.Configuuid = paraAnalys.Configuuid;
            zd_Config.Parentuuid = MBidBaiduAnalysPar.ConfigParentuuid;
            zd_Config.ItemValue = paraAnalys.AccountId.ToString();

            zd_Config.UpdateTime = paraAnalys.AnalysDate;

            long code = BConfig.Update(myConfigKey, zd_Config);

            return code != -1;
        }
        #endregion

        #region Insert
        static bool Insert(MBidBaiduAnalysPar paraAnalys)
        {
            MConfig zd_Config = new MConfig();
            zd_Config.Configuuid = paraAnalys.Configuuid;
            zd_Config.Parentuuid = MBidBaiduAnalysPar.ConfigParentuuid;
            zd_Config.ItemValue = paraAnalys.AccountId.ToString();

            zd_Config.UpdateTime = paraAnalys.AnalysDate;
            zd_Config.CreateTime = DateTime.Now;

            return BConfig.Insert(myConfigKey, zd_Config) != -1;
        }
        #endregion
        #endregion

        #region Delete
        /// <summary>
        /// Builds the parameter object only for its Configuuid, then deletes that record.
        /// </summary>
        public static void Delete(long accountId)
        {
            MBidBaiduAnalysPar analysPra = new MBidBaiduAnalysPar(accountId);
            BConfig.Delete(myConfigKey, analysPra.Configuuid);
        }
        #endregion
    }
}
