/*
 * Fetches a preview page of search results for a keyword and region, trying the page-preview
 * service first and falling back to a caller-supplied login delegate that produces the HTML.
 * Callers across threads are spaced at least one second apart through a shared timestamp guarded
 * by a lock. When the service reports one particular failure code, the account's username is kept
 * off the service path for 65 seconds through a shared dictionary, so later calls for that user go
 * straight to the delegate. The returned result records which path produced the HTML.
 */
using Pro.API;
using Pro.API.Sogou;
using Pro.API.Sogou.Common;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Pro.ProBiddingAd.Sogou
{
    /// <summary>
    /// Holds only static state, so every caller in the process shares the spacing timestamp and the
    /// per-user stop times.
    /// </summary>
    public class BQueueManager
    {
        public static readonly string sogoupreviewtimelock = "sogougetpreviewtimelock";
        public static readonly string sogoupreviewstoplock = "sogoupreviewstoplock";

        /// <summary>
        /// The moment the last caller left the spacing block; it starts at type initialisation.
        /// </summary>
        public static DateTime EntertTime = DateTime.Now;

        /// <summary>
        /// Maps a username to the time before which the service path is skipped for that user.
        /// </summary>
        public static Dictionary<string, DateTime> StopDic = new Dictionary<string, DateTime>();

        public static SogouHtmlResult GetPreviewHtml(SogouAuthHeader authHeader, string keyword, string privincecode, string citycode, GotoLoginDelegate loginmethod, bool Onlylogin)
        {
            SogouHtmlResult result = new SogouHtmlResult();

            string richmedia = string.Empty;
            lock (sogoupreviewtimelock)
            {
                // Ticks divided by 10000 gives milliseconds; e.g. 300 ms since the last entry
                // leads to a 700 ms sleep, while a negative gap is clamped to 0 and sleeps the
                // full 1000 ms.
                long intime = (DateTime.Now - EntertTime).Ticks / 10000;
                intime = intime < 0 ? 0 : intime;
                if (intime < 1000)
                {
                    Thread.Sleep(1000 - Convert.ToInt32(intime));
                }

                // This is set after sleeping and inside the lock, so the next caller measures its
                // gap from this caller's release.
                EntertTime = DateTime.Now;
            }

            DateTime stopUntil;
            // The service is used only when the user has no stop entry or it has expired, and
            // Onlylogin is false.
            if ((!StopDic.TryGetValue(authHeader.Username, out stopUntil) || DateTime.Now > stopUntil) && !Onlylogin)
            {
                Pro.API.Sogou.Services.ServicePagePreview service = new Pro.API.Sogou.Services.ServicePagePreview(authHeader);

                var serviceresult = service.GetPCPagePreview(keyword, privincecode, citycode, ref richmedia);
                // An empty richmedia counts as failure even when the call itself reports success.
                if (serviceresult == null || serviceresult.IsFail || string.IsNullOrEmpty(richmedia))
                {
                    // Only the first failure's code is checked.
                    if (serviceresult != null && serviceresult.failures != null && serviceresult.failures.Count > 0 && serviceresult.failures[0].code == 1024001)
                    {
                        lock (sogoupreviewstoplock)
                        {
                            if (StopDic.ContainsKey(authHeader.Username))
                            {
                                // Both branches set the stop time to 65 seconds from now, so a
                                // repeated failure extends an existing entry.
                                StopDic[authHeader.Username] = DateTime.Now.AddSeconds(65);
                            }
                            else
                            {
                                StopDic.Add(authHeader.Username, DateTime.Now.AddSeconds(65));
                            }
                        }
                    }

                    // A service failure still yields HTML, taken from the delegate, with IsAPI
                    // false.
                    return new SogouHtmlResult()
                    {
                        Html = loginmethod(new SogouLoginInfo
                        {
                            UserName = authHeader.Username,
                            UserPsd = authHeader.Password,
                            Keyword = keyword,
                            Province = privincecode,
                            City = citycode,
                            IsMobile = false
                        }),
                        IsAPI = false
                    };
                }
            }
            else
            {
                return new SogouHtmlResult()
                {
                    Html = loginmethod(new SogouLoginInfo
                    {
                        UserName = authHeader.Username,
                        UserPsd = authHeader.Password,
                        Keyword = keyword,
                        Province = privincecode,
                        City = citycode,
                        IsMobile = false
                    }),
                    IsAPI = false
                };
            }
            // Reached only when the service returned a non-empty richmedia.
            return new SogouHtmlResult()
            {
                IsAPI = true,
                Html = richmedia
            };
        }
    }

    /// <summary>
    /// Carries the credentials and query to the login delegate; GetPreviewHtml always sets IsMobile
    /// to false.
    /// </summary>
    public class SogouLoginInfo
    {
        public string UserName
        {
            get;
            set;
        }

        public string UserPsd
        {
            get;
            set;
        }

        public string Keyword
        {
            get;
            set;
        }

        public string Province
        {
            get;
            set;
        }

        public string City
        {
            get;
            set;
        }

        public bool IsMobile
        {
            get;
            set;
        }
    }

    /// <summary>
    /// IsAPI is true only when Html came from the service call.
    /// </summary>
    public class SogouHtmlResult
    {
        public string Html
        {
            get;
            set;
        }

        public bool IsAPI
        {
            get;
            set;
        }
    }
}
