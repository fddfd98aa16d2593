// Stand-in for the Baidu ad platform's servers: the accounts it knows (user name and password), what each account holds
// (plans, units, keywords, ideas ... as the API client sends or reads them), its report rows and its search previews (lists given, or the auction of the held keywords and given rivals by price),
// all in this process. It starts empty and keeps only what it is given or sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandIns.Baidu
{
    /// <summary>One row of a report the platform was given: its kind (report type), device, day, ids, names and figures.</summary>
    public class BaiduReportRow
    {
        public int ReportType { get; set; }
        /// <summary>0 all devices, 1 PC, 2 mobile.</summary>
        public int Device { get; set; }
        public DateTime Date { get; set; }
        /// <summary>Id of the row's object (plan, unit, keyword ...); its parents' ids in RelatedIds.</summary>
        public long Id { get; set; }
        public long[] RelatedIds { get; set; }
        public string[] Names { get; set; }
        /// <summary>Figures by name (cost, click, impression, cpc, cpm, ctr, conversion, position).</summary>
        public Dictionary<string, double> Kpis { get; set; } = new Dictionary<string, double>();
    }

    public static class BaiduAdPlatform
    {
        private class Account
        {
            public string Password;
            public readonly List<object> Items = new List<object>();
            public readonly List<BaiduReportRow> Reports = new List<BaiduReportRow>();
        }

        private static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        private static readonly Dictionary<string, List<string>> previews = new Dictionary<string, List<string>>();
        private static readonly Dictionary<string, List<KeyValuePair<string, double>>> rivals = new Dictionary<string, List<KeyValuePair<string, double>>>();
        private static readonly object sync = new object();

        /// <summary>Opens an account (replacing one of the same user name) holding the given objects.</summary>
        public static void AddAccount(string userName, string password, params object[] items)
        {
            lock (sync)
            {
                var account = new Account { Password = password };
                account.Items.AddRange(items);
                accounts[userName] = account;
            }
        }

        /// <summary>True when the platform knows the user with this password.</summary>
        public static bool Logon(string userName, string password)
        {
            lock (sync)
            {
                Account account;
                return userName != null && accounts.TryGetValue(userName, out account) && account.Password == password;
            }
        }

        /// <summary>Gives (or sends) an object to the account.</summary>
        public static void Add(string userName, object item)
        {
            lock (sync) { accounts[userName].Items.Add(item); }
        }

        /// <summary>The account's objects of type T (the objects themselves: a change to one is kept).</summary>
        public static List<T> Get<T>(string userName)
        {
            lock (sync) { return accounts[userName].Items.OfType<T>().ToList(); }
        }

        /// <summary>Runs a change on the account's objects under the platform's lock.</summary>
        public static void Change(string userName, Action change)
        {
            lock (sync) { change(); }
        }

        public static void AddReportRow(string userName, BaiduReportRow row)
        {
            lock (sync) { accounts[userName].Reports.Add(row); }
        }

        public static List<BaiduReportRow> GetReportRows(string userName, int reportType, int device, DateTime start, DateTime end)
        {
            lock (sync)
            {
                return accounts[userName].Reports.Where(r => r.ReportType == reportType && r.Device == device && r.Date.Date >= start.Date && r.Date.Date <= end.Date).ToList();
            }
        }

        /// <summary>The ads (display urls) the search shows for a keyword on a device, in rank order.</summary>
        public static void SetPreview(string keyword, int device, params string[] displayUrls)
        {
            lock (sync) { previews[keyword + "|" + device] = displayUrls.ToList(); }
        }

        /// <summary>The previews of the keywords as the preview server answers them: a JSON array of
        /// {Keyword, TopAds: [{DisplayUrl, Position}]}.</summary>
        public static string PreviewJson(string[] keywords, int device)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(keywords.Select(k => new
            {
                Keyword = k,
                TopAds = GetPreview(k, device).Select((u, i) => new { DisplayUrl = u, Position = i + 1 }).ToArray()
            }).ToArray());
        }

        /// <summary>An advertiser outside the accounts held here bidding on a keyword: its ad (display url) at its price.</summary>
        public static void SetRival(string keyword, int device, string displayUrl, double price)
        {
            lock (sync)
            {
                List<KeyValuePair<string, double>> list;
                if (!rivals.TryGetValue(keyword + "|" + device, out list)) rivals[keyword + "|" + device] = list = new List<KeyValuePair<string, double>>();
                list.RemoveAll(r => r.Key == displayUrl);
                list.Add(new KeyValuePair<string, double>(displayUrl, price));
            }
        }

        /// <summary>
        /// The ads the search shows for a keyword on a device (0 = PC, else mobile), in rank order: the
        /// list given by SetPreview when there is one, else the auction of the keyword — the rivals and
        /// every held account's keyword of that text that is not paused, each with the display url of its
        /// group's first idea (mobile: the mobile url when the idea has one) at the keyword's price (the
        /// group's highest price when the keyword has none), the highest price first.
        /// </summary>
        public static List<string> GetPreview(string keyword, int device)
        {
            lock (sync)
            {
                List<string> list;
                if (previews.TryGetValue(keyword + "|" + device, out list)) return list.ToList();
                var bids = new List<KeyValuePair<string, double>>();
                List<KeyValuePair<string, double>> rivalBids;
                if (rivals.TryGetValue(keyword + "|" + device, out rivalBids)) bids.AddRange(rivalBids);
                foreach (Account account in accounts.Values)
                {
                    foreach (object kw in account.Items.Where(i => i.GetType().Name == "MKeywordInfo"))
                    {
                        if ((string)Prop(kw, "keyword") != keyword || Prop(kw, "pause") as bool? == true) continue;
                        object groupId = Prop(kw, "adgroupId");
                        object group = account.Items.FirstOrDefault(i => i.GetType().Name == "MAdgroupInfo" && Equals(Prop(i, "adgroupId"), groupId));
                        object idea = account.Items.FirstOrDefault(i => i.GetType().Name == "MCreativeInfo" && Equals(Prop(i, "adgroupId"), groupId));
                        if (idea == null) continue;
                        string url = device != 0 && !string.IsNullOrEmpty(Prop(idea, "mobileDisplayUrl") as string) ? (string)Prop(idea, "mobileDisplayUrl") : Prop(idea, "pcDisplayUrl") as string;
                        double price = Prop(kw, "price") as double? ?? (group == null ? null : Prop(group, "maxPrice") as double?) ?? 0;
                        if (!string.IsNullOrEmpty(url)) bids.Add(new KeyValuePair<string, double>(url, price));
                    }
                }
                return bids.Select((b, i) => new { b, i }).OrderByDescending(x => x.b.Value).ThenBy(x => x.i).Select(x => x.b.Key).ToList();
            }
        }

        private static object Prop(object item, string name)
        {
            var p = item.GetType().GetProperty(name);
            return p == null ? null : p.GetValue(item);
        }
    }
}
