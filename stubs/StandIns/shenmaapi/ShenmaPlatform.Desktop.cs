// Stand-in for the Shenma ad platform (with ShenmaApi.cs): the plans, groups, keywords and creatives of an account that the
// desktop client (Pro.API.Shenma) sends, kept in memory. Budgets, regions and keyword prices live in the shared tables of
// ShenmaApi.cs, so the bid client and the desktop client see one platform. A campaign's, group's and keyword's state is
// the platform's own, from whether it is paused (StateOf).
using System.Collections.Generic;
using System.Threading;

namespace Jwsem.shenmaapi
{
    public sealed partial class ShenmaPlatform
    {
        // A platform never gives an id twice, while the program's databases outlive a start: ids go on from the clock.
        private static long lastId = System.DateTime.UtcNow.Ticks / System.TimeSpan.TicksPerMillisecond;

        /// <summary>
        /// Records of the account by kind ("campaign", "adgroup", "keyword", "creative", "sublink" ...): id to the
        /// record's fields by name.
        /// </summary>
        public readonly Dictionary<string, Dictionary<long, Dictionary<string, object>>> Records = new Dictionary<string, Dictionary<long, Dictionary<string, object>>>();

        /// <summary>
        /// The account's own fields (name, domain, excluded IPs ...) beside Account.
        /// </summary>
        public readonly Dictionary<string, object> AccountFields = new Dictionary<string, object>();

        /// <summary>
        /// A new platform id, unique over all accounts.
        /// </summary>
        public static long NewId()
        {
            return Interlocked.Increment(ref lastId);
        }

        public Dictionary<long, Dictionary<string, object>> Table(string kind)
        {
            Dictionary<long, Dictionary<string, object>> table;
            if (!Records.TryGetValue(kind, out table)) Records[kind] = table = new Dictionary<long, Dictionary<string, object>>();
            return table;
        }

        /// <summary>
        /// The state ("status") the platform gives a campaign, group or keyword record, from what it holds: running when it
        /// is not paused (campaign 1, group 2, keyword 7), paused when it is (campaign 0, group 1, keyword 0); null for
        /// other kinds.
        /// </summary>
        public static int? StateOf(string kind, Dictionary<string, object> record)
        {
            object pause;
            bool paused = record.TryGetValue("pause", out pause) && Equals(pause, true);
            switch (kind)
            {
                case "campaign": return paused ? 0 : 1;
                case "adgroup": return paused ? 1 : 2;
                case "keyword": return paused ? 0 : 7;
                default: return null;
            }
        }
    }
}

namespace Jwsem.shenmaapi
{
    using System;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// The platform's web side: sign-in of the users it was told of (RegisterUser) with a token per sign-in, and the search
    /// preview page of a keyword, whose ads are the keywords of that text over all accounts, highest price first.
    /// </summary>
    public static class ShenmaWeb
    {
        private class User
        {
            public long AccountId;
            public string Name;
            public string Password;
            public string RefreshToken;
            public string AccessToken;
        }

        private static readonly Dictionary<string, User> Users = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Makes a user known to the platform; gives the refresh token of its first sign-in.
        /// </summary>
        public static string RegisterUser(long accountId, string userName, string password)
        {
            lock (Users)
            {
                User u = new User { AccountId = accountId, Name = userName, Password = password, RefreshToken = Guid.NewGuid().ToString("N"), AccessToken = Guid.NewGuid().ToString("N") };
                Users[userName] = u;
                return u.RefreshToken;
            }
        }

        /// <summary>
        /// The account id of a user whose name and password match; 0 otherwise.
        /// </summary>
        public static long Login(string userName, string password)
        {
            lock (Users)
            {
                User u;
                return userName != null && Users.TryGetValue(userName, out u) && u.Password == password ? u.AccountId : 0;
            }
        }

        public static bool IsKnown(string userName)
        {
            lock (Users) return userName != null && Users.ContainsKey(userName);
        }

        /// <summary>
        /// New access and refresh tokens for a valid refresh token of the account; false when the token is not its
        /// current one.
        /// </summary>
        public static bool RefreshToken(long accountId, string refreshToken, out string userName, out string accessToken, out string newRefreshToken)
        {
            lock (Users)
            {
                User u = Users.Values.FirstOrDefault(x => x.AccountId == accountId && x.RefreshToken == refreshToken);
                userName = accessToken = newRefreshToken = null;
                if (u == null) return false;
                u.AccessToken = Guid.NewGuid().ToString("N");
                u.RefreshToken = Guid.NewGuid().ToString("N");
                userName = u.Name;
                accessToken = u.AccessToken;
                newRefreshToken = u.RefreshToken;
                return true;
            }
        }

        /// <summary>
        /// The search page of a keyword: one node per ad (data-node-data holds its shown address) inside the tgL area,
        /// ordered by price, highest first; a keyword with no ads gives a page with an empty area.
        /// </summary>
        public static string Preview(string keyword)
        {
            List<Tuple<double, long, string>> ads = new List<Tuple<double, long, string>>();
            List<ShenmaPlatform> all;
            all = ShenmaPlatform.All();
            foreach (ShenmaPlatform p in all)
            {
                lock (p)
                {
                    foreach (KeyValuePair<long, Dictionary<string, object>> k in p.Table("keyword"))
                    {
                        object word, group, pause;
                        k.Value.TryGetValue("keyword", out word);
                        k.Value.TryGetValue("pause", out pause);
                        if (!string.Equals(Convert.ToString(word), keyword, StringComparison.OrdinalIgnoreCase) || Equals(pause, true)) continue;
                        Model.KeywordType shared;
                        double price = p.Keywords.TryGetValue(k.Key, out shared) && shared.price.HasValue ? shared.price.Value : 0;
                        k.Value.TryGetValue("adgroupId", out group);
                        ads.Add(Tuple.Create(price, k.Key, p.DisplayUrl(group as long?)));
                    }
                }
            }
            StringBuilder html = new StringBuilder("<html><head><title>").Append(System.Net.WebUtility.HtmlEncode(keyword)).Append("</title></head><body>");
            html.Append("<div id=\"tgL\">");
            foreach (Tuple<double, long, string> ad in ads.OrderByDescending(a => a.Item1).ThenBy(a => a.Item2))
            {
                html.Append("<div data-node-data=\"http://").Append(ad.Item3).Append("/\" class=\"cU ad\"><a href=\"http://").Append(ad.Item3).Append("/\">")
                    .Append(System.Net.WebUtility.HtmlEncode(keyword)).Append("</a></div>");
            }
            html.Append("<div id=\"p_\"></div></div>");
            return html.Append(new string(' ', 1024)).Append("</body></html>").ToString();
        }
    }

    public sealed partial class ShenmaPlatform
    {
        /// <summary>
        /// Every account the platform holds.
        /// </summary>
        public static List<ShenmaPlatform> All()
        {
            lock (Accounts) return Accounts.Values.ToList();
        }

        /// <summary>
        /// The shown address of the group's first creative, else the account's own domain (the account id under
        /// ".example" when it has none).
        /// </summary>
        public string DisplayUrl(long? adgroupId)
        {
            foreach (Dictionary<string, object> c in Table("creative").Values)
            {
                object g, url;
                if (c.TryGetValue("adgroupId", out g) && Equals(g, adgroupId) && c.TryGetValue("displayUrl", out url) && !string.IsNullOrEmpty(Convert.ToString(url)))
                {
                    return Convert.ToString(url).Replace("http://", string.Empty).Replace("https://", string.Empty).TrimEnd('/');
                }
            }
            object domain;
            return AccountFields.TryGetValue("regDomain", out domain) && !string.IsNullOrEmpty(Convert.ToString(domain)) ? Convert.ToString(domain) : "www.a" + Account.userId + ".example";
        }
    }
}
