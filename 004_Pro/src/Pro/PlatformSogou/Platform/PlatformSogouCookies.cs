/*
 * Keeps one cookie collection per account id in a process-wide, static, thread-safe dictionary
 * that also serves as the record of which accounts are logged on. SetCookies stores a
 * de-duplicated collection, GetCookiesByAccount hands it out, the IsLogon overloads test for
 * stored cookies, and DeleteLogon removes an account's entry.
 */
using System.Collections.Concurrent;
using System.Net;

namespace Pro.PlatformSogou.Platform
{
    /// <summary>
    /// 搜狗平台cookie管理类.
    /// </summary>
    public class PlatformSogouCookies
    {
        private static ConcurrentDictionary<long, CookieCollection> ConcurrentCookies;
        /// <summary>
        /// 初始化.
        /// </summary>
        static PlatformSogouCookies()
        {
            ConcurrentCookies = new ConcurrentDictionary<long, CookieCollection>();
        }

        /// <summary>
        ///  cookie 是否不为空.true or false.
        /// </summary>
        /// <returns>cookie 是否不为空.</returns>
        public static bool IsLogon()
        {
            // True as soon as any account has an entry, even when that entry holds no cookies.
            if (ConcurrentCookies.Count <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// 根据账户id，cookie 是否不为空.true or false.
        /// </summary>
        /// <param name="accountId">账户id.</param>
        /// <returns>cookie 是否不为空.</returns>
        public static bool IsLogon(long accountId)
        {
            // An account counts as logged on only if its entry exists and holds at least one
            // cookie; an empty collection stored by SetCookies gives false.
            if (!ConcurrentCookies.ContainsKey(accountId) || ConcurrentCookies[accountId] == null || ConcurrentCookies[accountId].Count <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// 根据账户id，删除cookie.
        /// </summary>
        /// <param name="accountid">账户id.</param>
        public static void DeleteLogon(long accountid)
        {

            CookieCollection cookies = new CookieCollection();

            // Removing an unknown id does nothing; the collection created above only serves as the
            // out target of TryRemove.
            if (ConcurrentCookies.ContainsKey(accountid))
                ConcurrentCookies.TryRemove(accountid, out cookies);
        }

        /// <summary>
        /// 设置cookie.
        /// </summary>
        /// <param name="accountid">账户id.</param>
        /// <param name="cookies">cookie容器.</param>
        public static void SetCookies(long accountid, CookieCollection cookies)
        {
            // A null collection leaves any existing entry for the account untouched.
            if (cookies == null)
                return;

            CookieCollection mCookieCo = new CookieCollection();
            bool isSame = false;

            foreach (Cookie item in cookies)
            {
                isSame = false;

                // A cookie is skipped only when one with the same name and the same value was
                // already kept; the scan is linear, so the work grows with the square of the input
                // size.
                foreach (Cookie item2 in mCookieCo)
                {
                    if (item.Name == item2.Name && item.Value == item2.Value){
                        isSame = true;
                        break;
                    }
                }

                if (!isSame)
                    mCookieCo.Add(item);
            }
            
            // The indexer replaces any previous collection for this account outright instead of
            // merging.
            ConcurrentCookies[accountid] = mCookieCo;
        }

        /// <summary>
        /// 根据账户id获取cookie.
        /// </summary>
        /// <param name="accountId">账户id.</param>
        /// <returns>cookie容器</returns>
        public static CookieCollection GetCookiesByAccount(long accountId)
        {
            // Ids of zero or below, an empty store and unknown ids all return null, so callers
            // must check the result before use.
            if (ConcurrentCookies.Count <= 0 || accountId <= 0 || !ConcurrentCookies.ContainsKey(accountId))
                return null;

            return ConcurrentCookies[accountId];
        }
    }
}
