using Pro.Log;
using Pro.ServicesAPI.Model.Common;
using Pro.ServicesAPI.Model.Data;
using System;
using System.Collections.Generic;


namespace Pro.ServicesAPI.Services
{
    /// <summary>
    /// Client for the backend's user endpoints: sign-in (with or without a picture code), the
    /// picture code and the user's products. As in AccountServices, one timestamp per call keys
    /// the header and every encryption.
    /// </summary>
    public class UserServices
    {
        const string host = "http://api.bidplatform.example/api";

        private static Dictionary<string, string> Header(long timestamp)
        {
            return new Dictionary<string, string>() { { "token", Pro.ServicesAPI.Common.APIConfig.Token }, { "timestamp", timestamp.ToString() } };
        }

        public ServicesResult Login(string mobile, string mail, string password, string codeKey, string code)
        {
            try
            {
                long timestamp = Pro.Common.MyTools.GetDatatimeToJavaCalendarTimeInMillis(DateTime.Now);
                string json = Pro.Common.MyJson.SerializeObject(new { mobile = mobile, mail = mail, password = password, key = codeKey, code = code });
                string href = string.IsNullOrEmpty(codeKey) && string.IsNullOrEmpty(code) ? "/user/login/" : "/user/loginwithv/";
                var result = Common.HttpRequestHelper.HttpClientPost(host, href, Pro.Common.MyEncryptor.ServerApi.AdvKeyEncrypt(json, timestamp), timestamp, Header(timestamp));
                return result ?? new ServicesResult();
            }
            catch (Exception ex)
            {
                MyLog.ServiceAPI.Print.Error(ex);
                throw;
            }
        }

        public ServicesResult GetCodeImage()
        {
            try
            {
                long timestamp = Pro.Common.MyTools.GetDatatimeToJavaCalendarTimeInMillis(DateTime.Now);
                var result = Common.HttpRequestHelper.HttpClientGet(host, "/user/codeimage/", timestamp, Header(timestamp));
                return result ?? new ServicesResult();
            }
            catch (Exception ex)
            {
                MyLog.ServiceAPI.Print.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// The products (with their contracts) of the signed-in user; the product asked for travels
        /// encrypted in the path.
        /// </summary>
        public ServicesResult GetProducts(ProductType productType)
        {
            try
            {
                long timestamp = Pro.Common.MyTools.GetDatatimeToJavaCalendarTimeInMillis(DateTime.Now);
                string routeIdstr = Pro.Common.MyEncryptor.ServerApi.AdvKeyEncrypt(((int)productType).ToString(), timestamp);
                var result = Common.HttpRequestHelper.HttpClientGet(host, "/user/products/" + routeIdstr, timestamp, Header(timestamp));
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
