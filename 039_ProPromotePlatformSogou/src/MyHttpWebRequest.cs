/*
 * Sends one HTTP request with browser-like headers, an optional form-encoded body and the caller's
 * cookies, and returns the raw HttpWebResponse. Header values come from
 * MyHttpWebRequestHead.GetHeader, while keep-alive, proxy and 100-continue are turned off and
 * HTTP/1.0 is used. When IsAddCookie is true, cookies the server set for href are appended to the
 * passed collection, so reusing that collection on the next call carries the session along. Any
 * exception, including a timeout, yields null, and disposing a returned response is left to the
 * caller.
 */
using Pro.Common;
using System;
using System.Text;
using System.IO;
using System.Net;

namespace Pro.PromotePlatformSogou
{
    public class MyHttpWebRequest
    {
        /// <summary>
        /// 发送请求
        /// </summary>
        /// <param name="aCookies"></param>
        /// <param name="href"></param>
        /// <returns></returns>
        public static HttpWebResponse GetHttpWebResponse(CookieCollection aCookies, string href, string method, byte[] data, bool IsAddCookie = true)
        {
            // A null collection is replaced by a local one, so cookies gathered from the response
            // then stay invisible to the caller.
            if (aCookies == null)
            {
                aCookies = new CookieCollection();
            }

            HttpWebRequest httpWebRequest = null;

            try
            {
                MyHttpWebRequestHead MyHttpWebRequestHead = MyHttpWebRequestHead.GetHeader;
                httpWebRequest = (HttpWebRequest)WebRequest.Create(href);
                // The timeout is 60,000 ms, i.e. one minute, for getting the request stream and
                // the response.
                httpWebRequest.Timeout = 1000 * 60;
                httpWebRequest.ProtocolVersion = HttpVersion.Version10;
                httpWebRequest.Accept = MyHttpWebRequestHead.Accept;
                httpWebRequest.Headers.Set("Accept-Language", MyHttpWebRequestHead.AcceptLanguage);
                httpWebRequest.Headers.Set("Accept-Encoding", "gzip,deflate,sdch");
                httpWebRequest.KeepAlive = false;
                httpWebRequest.Method = method;
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.UserAgent = MyHttpWebRequestHead.UserAgent;
                httpWebRequest.Proxy = null;
                httpWebRequest.ServicePoint.Expect100Continue = false;
                // ServicePoint settings are shared by all requests to the same host, not just this
                // one.
                httpWebRequest.ServicePoint.ConnectionLimit = int.MaxValue;

                if (aCookies != null)
                {
                    // A fresh container per request is seeded with the caller's cookies and also
                    // collects any Set-Cookie headers from the response.
                    httpWebRequest.CookieContainer = new CookieContainer();
                    httpWebRequest.CookieContainer.Add(aCookies);
                }

                if (data != null)
                {
                    // ContentLength must be set before GetRequestStream opens; data is written
                    // unchanged, so it must already be form-encoded bytes.
                    httpWebRequest.ContentLength = data.Length;
                    using (Stream stream = httpWebRequest.GetRequestStream())
                    {
                        stream.Write(data, 0, data.Length);
                    }
                }

                // GetResponse throws WebException for error status codes as well as for timeouts,
                // so both end in the null return below.
                HttpWebResponse httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse;
                if (aCookies == null)
                {
                    aCookies = new CookieCollection();
                }
                if (IsAddCookie)
                {
                    // GetCookies returns only cookies valid for href, including those sent; adding
                    // one with an existing name, domain and path replaces that entry rather than
                    // duplicating it.
                    aCookies.Add(httpWebRequest.CookieContainer.GetCookies(new Uri(href)));
                }

                return httpWebResponse;
            }
            catch (WebException)
            {
                return null;                // 因为网络等问题 请求超时
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
