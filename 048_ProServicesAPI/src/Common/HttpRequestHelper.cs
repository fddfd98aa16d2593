using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Pro.Common;
using Pro.ServicesAPI.Model.Common;

namespace Pro.ServicesAPI.Common
{
    /// <summary>
    /// Calls the service over HTTP. A POST body goes as form field "data" (the caller encrypts it);
    /// the answer is a ServicesResult in JSON whose data, when text, comes encrypted with the
    /// call's timestamp. A service that can't be reached gives WebExceptionError.
    /// </summary>
    public static class HttpRequestHelper
    {
        public static ServicesResult HttpClientGet(string host, string href, long timestamp, Dictionary<string, string> headers)
        {
            return Send("GET", host, href, null, timestamp, headers);
        }

        public static ServicesResult HttpClientPost(string host, string href, string body, long timestamp, Dictionary<string, string> headers)
        {
            return Send("POST", host, href, body, timestamp, headers);
        }

        private static ServicesResult Send(string method, string host, string href, string body, long timestamp, Dictionary<string, string> headers)
        {
            string text;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(host.TrimEnd('/') + href);
                request.Method = method;
                request.KeepAlive = false;
                if (headers != null)
                    foreach (var header in headers)
                        request.Headers.Set(header.Key, header.Value);
                if (method == "POST")
                {
                    byte[] bytes = Encoding.UTF8.GetBytes("data=" + Uri.EscapeDataString(body ?? string.Empty));
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.ContentLength = bytes.Length;
                    using (Stream stream = request.GetRequestStream())
                        stream.Write(bytes, 0, bytes.Length);
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    text = reader.ReadToEnd();
            }
            catch (WebException ex)
            {
                return new ServicesResult
                {
                    Status = ResultStatus.WebExceptionError,
                    Failures = new List<ResultFailure> { new ResultFailure { ErrorCode = ex.Status.ToString(), ErrorMessage = ex.Message } }
                };
            }

            ServicesResult result = MyJson.Deserialize<ServicesResult>(text);
            if (result != null && result.Data is string && !string.IsNullOrEmpty((string)result.Data))
                result.Data = MyEncryptor.ServerApi.AdvKeyDecryption((string)result.Data, timestamp);
            return result;
        }
    }
}
