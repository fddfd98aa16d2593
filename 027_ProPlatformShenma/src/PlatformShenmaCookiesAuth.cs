using System.Collections.Generic;
using System.Net;

namespace Pro.PlatformShenma
{
    /// <summary>
    /// The sign-in cookies the platform gave each user, kept for the session.
    /// </summary>
    public static class PlatformShenmaCookiesAuth
    {
        private static readonly Dictionary<string, CookieCollection> cookies = new Dictionary<string, CookieCollection>();

        /// <summary>
        /// Adds the cookies to the user's set (a cookie of the same name replaces the older one).
        /// </summary>
        public static void SetCookies(string user, CookieCollection add)
        {
            if (user == null || add == null) return;
            lock (cookies)
            {
                if (!cookies.TryGetValue(user, out var held)) cookies[user] = held = new CookieCollection();
                held.Add(add);
            }
        }
    }
}
