/*
 * Wraps account calls to a remote API. Each public method reads the current time from
 * GetDatatimeToJavaCalendarTimeInMillis and builds a header dictionary holding the configured
 * token and that timestamp. It then sends a GET or POST through HttpRequestHelper to a fixed base
 * address plus a relative path. Any contract id or request body sent along is first passed through
 * MyEncryptor.ServerApi.AdvKeyEncrypt with that same timestamp, so the header, the route segment
 * and the body all derive from one instant. A null reply becomes an empty ServicesResult,
 * exceptions are logged and rethrown, and the class keeps no state between calls.
 */
using Pro.Log;
using Pro.ServicesAPI.Model.Common;
using Pro.ServicesAPI.Model.Request;
using System;
using System.Collections.Generic;


namespace Pro.ServicesAPI.Services
{
    public class AccountServices
    {
        /// <summary>
        /// Serializes the whole request model to JSON, encrypts both that JSON and the contract id
        /// with one timestamp, and posts the encrypted body to /account/bind/ followed by the
        /// encrypted id.
        /// </summary>
        public ServicesResult Binding(MBindAccountReq model, int contractId)
        {
            try
            {
                string json = Pro.Common.MyJson.SerializeObject(model);
                // The timestamp is read once and reused for the header and both AdvKeyEncrypt
                // calls, so the header carries exactly the value each encryption received.
                long timestamp = Pro.Common.MyTools.GetDatatimeToJavaCalendarTimeInMillis(DateTime.Now);
                Dictionary<string, string> _header = new Dictionary<string, string>() { { "token", Pro.ServicesAPI.Common.APIConfig.Token }, { "timestamp", timestamp.ToString() } };                
                // The contract id goes into the route as AdvKeyEncrypt output rather than as its
                // plain decimal text.
                string routeIdstr = Pro.Common.MyEncryptor.ServerApi.AdvKeyEncrypt(contractId.ToString(), timestamp);
                string href = "/account/bind/" + routeIdstr;
                var result = Common.HttpRequestHelper.HttpClientPost("http://api.bidplatform.example/api", href, Pro.Common.MyEncryptor.ServerApi.AdvKeyEncrypt(json, timestamp), timestamp, _header);
                // A null from HttpClientPost is replaced by a default ServicesResult, so this path
                // always returns an object.
                return result ?? new ServicesResult();
            }
            catch (Exception ex)
            {
                // Logging comes before the bare throw, which rethrows the same exception with its
                // original stack trace.
                MyLog.ServiceAPI.Print.Error(ex);
                throw;
            }
        }
        /// <summary>
        /// Serializes the id array as one JSON value and posts it encrypted to /account/disbind/
        /// plus the encrypted contract id; an empty array is still sent.
        /// </summary>
        public ServicesResult Disbinding(int[] accountIds, int contractId)
        {
            try
            {
                string json = Pro.Common.MyJson.SerializeObject(accountIds);
                long timestamp = Pro.Common.MyTools.GetDatatimeToJavaCalendarTimeInMillis(DateTime.Now);
                Dictionary<string, string> _header = new Dictionary<string, string>() { { "token", Pro.ServicesAPI.Common.APIConfig.Token }, { "timestamp", timestamp.ToString() } };

                string routeIdstr =Pro.Common.MyEncryptor.ServerApi.AdvKeyEncrypt(contractId.ToString(),timestamp);
                // The body is encrypted into its own variable here, but the steps and the shared
                // timestamp match Binding.
                string jsonstr =Pro.Common.MyEncryptor.ServerApi.AdvKeyEncrypt(json, timestamp);
                string href = "/account/disbind/" + routeIdstr;
                var result = Common.HttpRequestHelper.HttpClientPost("http://api.bidplatform.example/api", href, jsonstr, timestamp, _header);
                return result ?? new ServicesResult();
            }
            catch (Exception ex)
            {
                MyLog.ServiceAPI.Print.Error(ex);
                throw;
            }
        }
        /// <summary>
        /// Sends no id and no body, so only the token and timestamp headers identify the request;
        /// the path keeps its trailing slash.
        /// </summary>
        public ServicesResult UserAccountList()
        {
            try
            {
                long timestamp = Pro.Common.MyTools.GetDatatimeToJavaCalendarTimeInMillis(DateTime.Now);
                Dictionary<string, string> _header = new Dictionary<string, string>() { { "token", Pro.ServicesAPI.Common.APIConfig.Token }, { "timestamp", timestamp.ToString() } };
                string href = "/account/useraccounts/";
                var result = Common.HttpRequestHelper.HttpClientGet("http://api.bidplatform.example/api", href, timestamp, _header);
                return result ?? new ServicesResult();
            }
            catch (Exception ex)
            {
                MyLog.ServiceAPI.Print.Error(ex);
                throw;
            }
        }
        /// <summary>
        /// Takes the contract id already as a string and encrypts it exactly as given, where the
        /// int-based methods call ToString first.
        /// </summary>
        public ServicesResult ContractAccountList(string contractId)
        {
            try
            {
                long timestamp = Pro.Common.MyTools.GetDatatimeToJavaCalendarTimeInMillis(DateTime.Now);
                Dictionary<string, string> _header = new Dictionary<string, string>() { { "token", Pro.ServicesAPI.Common.APIConfig.Token }, { "timestamp", timestamp.ToString() } };
                string routeIdstr =Pro.Common.MyEncryptor.ServerApi.AdvKeyEncrypt(contractId, timestamp);
                string href = "/account/contract/" + routeIdstr;
                var result = Common.HttpRequestHelper.HttpClientGet("http://api.bidplatform.example/api", href, timestamp, _header);
                return result ?? new ServicesResult();
            }
            catch (Exception ex)
            {
                MyLog.ServiceAPI.Print.Error(ex);
                throw;
            }
        }
        /// <summary>
        /// Same steps as Binding, but the encrypted body and id go to /account/platformbind/
        /// instead.
        /// </summary>
        public ServicesResult PlatformBinding(MBindAccountReq model,int contractId)
        {
            try
            {
                string json = Pro.Common.MyJson.SerializeObject(model);
                long timestamp = Pro.Common.MyTools.GetDatatimeToJavaCalendarTimeInMillis(DateTime.Now);
                Dictionary<string, string> _header = new Dictionary<string, string>() { { "token", Pro.ServicesAPI.Common.APIConfig.Token }, { "timestamp", timestamp.ToString() } };
                string routeIdstr = Pro.Common.MyEncryptor.ServerApi.AdvKeyEncrypt(contractId.ToString(), timestamp);

                string href = "/account/platformbind/" + routeIdstr;
                var result = Common.HttpRequestHelper.HttpClientPost("http://api.bidplatform.example/api", href, Pro.Common.MyEncryptor.ServerApi.AdvKeyEncrypt(json, timestamp), timestamp, _header);
                return result ?? new ServicesResult();
            }
            catch (Exception ex)
            {
                MyLog.ServiceAPI.Print.Error(ex);
                throw;
            }
        }
        /// <summary>
        /// 获取总分公司代理合作商业信息
        /// </summary>
        public ServicesResult GetAInfo()
        {
            try
            {
                // A header-only GET like UserAccountList, with no id or body encrypted.
                long timestamp = Pro.Common.MyTools.GetDatatimeToJavaCalendarTimeInMillis(DateTime.Now);
                Dictionary<string, string> _header = new Dictionary<string, string>() { { "token", Pro.ServicesAPI.Common.APIConfig.Token }, { "timestamp", timestamp.ToString() } };
                var href = "/account/getainfo/";
                var result = Common.HttpRequestHelper.HttpClientGet("http://api.bidplatform.example/api", href, timestamp, _header);
                return result ?? new ServicesResult();
            }
            catch (Exception ex)
            {
                MyLog.ServiceAPI.Print.Error(ex);
                throw;
            }
        }
    }
}
