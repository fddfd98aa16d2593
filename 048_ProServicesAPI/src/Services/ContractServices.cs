/*
 * Reads four groups of product settings for one contract from the remote API. Each method takes
 * the current millisecond timestamp and encrypts the contract id with it through
 * MyEncryptor.ServerApi.AdvKeyEncrypt. It puts the configured token and that timestamp in the
 * headers and sends a GET to a path under /contract/ ending in the encrypted id. The methods
 * differ only in the path segment (bid, shell, report, manage); a null reply becomes an empty
 * ServicesResult and errors are logged and rethrown. The calls share no state and can run in any
 * order.
 */
using Pro.Log;
using Pro.ServicesAPI.Model.Common;
using System;
using System.Collections.Generic;


namespace Pro.ServicesAPI.Services
{
    public class ContractServices
    {
        #region GetBidProductSetting
        /// <summary>
        /// Fetches the bid settings; the contract id travels only inside the route, as no query
        /// string or body is sent.
        /// </summary>
        public ServicesResult GetBidProductSetting(int contractId)
        {
            try
            {
                long timestamp = Pro.Common.MyTools.GetDatatimeToJavaCalendarTimeInMillis(DateTime.Now);
                // The id is encrypted with the same timestamp value that goes into the header
                // below, which ties the route segment to the header.
                var contractidstr = Pro.Common.MyEncryptor.ServerApi.AdvKeyEncrypt(contractId.ToString(), timestamp);
                Dictionary<string, string> _header = new Dictionary<string, string>() { { "token", Pro.ServicesAPI.Common.APIConfig.Token }, { "timestamp", timestamp.ToString() } };
                var href = "/contract/bid/" + contractidstr;
                var result = Common.HttpRequestHelper.HttpClientGet("http://api.bidplatform.example/api", href, timestamp, _header);
                // A null from HttpClientGet is replaced with a default ServicesResult rather than
                // returned as null.
                return result ?? new ServicesResult();
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown unchanged, so callers still see the
                // failure.
                MyLog.ServiceAPI.Print.Error(ex);
                throw;
            }
        }
        #endregion
        #region GetShellProductSetting
        /// <summary>
        /// Fetches the shell settings using the same steps as GetBidProductSetting.
        /// </summary>
        public ServicesResult GetShellProductSetting(int contractId)
        {
            try
            {
                long timestamp = Pro.Common.MyTools.GetDatatimeToJavaCalendarTimeInMillis(DateTime.Now);
                var contractidstr = Pro.Common.MyEncryptor.ServerApi.AdvKeyEncrypt(contractId.ToString(), timestamp);
                Dictionary<string, string> _header = new Dictionary<string, string>() { { "token", Pro.ServicesAPI.Common.APIConfig.Token }, { "timestamp", timestamp.ToString() } };
                var href = "/contract/shell/" + contractidstr;
                var result = Common.HttpRequestHelper.HttpClientGet("http://api.bidplatform.example/api", href, timestamp, _header);
                return result ?? new ServicesResult();
            }
            catch (Exception ex)
            {
                MyLog.ServiceAPI.Print.Error(ex);
                throw;
            }
        }
        #endregion
        #region GetReportProductSetting
        /// <summary>
        /// Fetches the report settings using the same steps, only the path segment differs.
        /// </summary>
        public ServicesResult GetReportProductSetting(int contractId)
        {
            try
            {
                long timestamp = Pro.Common.MyTools.GetDatatimeToJavaCalendarTimeInMillis(DateTime.Now);
                var contractidstr = Pro.Common.MyEncryptor.ServerApi.AdvKeyEncrypt(contractId.ToString(), timestamp);
                Dictionary<string, string> _header = new Dictionary<string, string>() { { "token", Pro.ServicesAPI.Common.APIConfig.Token }, { "timestamp", timestamp.ToString() } };
                var href = "/contract/report/" + contractidstr;
                var result = Common.HttpRequestHelper.HttpClientGet("http://api.bidplatform.example/api", href, timestamp, _header);
                return result ?? new ServicesResult();
            }
            catch (Exception ex)
            {
                MyLog.ServiceAPI.Print.Error(ex);
                throw;
            }
        }
        #endregion
        #region GetManagerProductSetting
        /// <summary>
        /// The path segment used below is manage, not the word in the method name.
        /// </summary>
        public ServicesResult GetManagerProductSetting(int contractId)
        {
            try
            {
                long timestamp = Pro.Common.MyTools.GetDatatimeToJavaCalendarTimeInMillis(DateTime.Now);
                var contractidstr = Pro.Common.MyEncryptor.ServerApi.AdvKeyEncrypt(contractId.ToString(), timestamp);
                Dictionary<string, string> _header = new Dictionary<string, string>() { { "token", Pro.ServicesAPI.Common.APIConfig.Token }, { "timestamp", timestamp.ToString() } };
                var href = "/contract/manage/" + contractidstr;
                var result = Common.HttpRequestHelper.HttpClientGet("http://api.bidplatform.example/api", href, timestamp, _header);
                return result ?? new ServicesResult();
            }
            catch (Exception ex)
            {
                MyLog.ServiceAPI.Print.Error(ex);
                throw;
            }
        }
        #endregion
    }
}
