// Stand-in for the maker's malicious-click protection server: an HTTP service on this machine taking the program's
// POSTed JSON calls (api/fx/malice/*.json); it keeps each account's switch, rule, black and white lists, and the visits
// it is sent (what the site's tracking code would report), and applies the account's rule to them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIns.Malice
{
    public sealed class MaliceClickServer : IDisposable
    {
        private class VisitRecord
        {
            public string Ip, Uuid, Region;
            public DateTime Time;
        }

        private class Blocked
        {
            public string Ip, Uuid, Region;
            public DateTime Time;
            public int Count;
        }

        private class Account
        {
            public bool Open;
            public int? Interval, Times;
            public readonly List<VisitRecord> Visits = new List<VisitRecord>();
            public readonly Dictionary<string, Blocked> Blacklist = new Dictionary<string, Blocked>();
            public readonly HashSet<string> UserBlacklist = new HashSet<string>();
            public readonly HashSet<string> Whitelist = new HashSet<string>();
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<long, Account> accounts = new Dictionary<long, Account>();

        public MaliceClickServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>The server's address (the program's service host).</summary>
        public string Url { get; private set; }

        private Account Get(long accountId)
        {
            Account account;
            if (!accounts.TryGetValue(accountId, out account))
            {
                accounts[accountId] = account = new Account();
            }
            return account;
        }

        /// <summary>
        /// A visit to the account's site. With protection open and a rule set, a visitor whose visits within the
        /// rule's interval (seconds) number more than its times is blocked, unless its IP is white-listed.
        /// </summary>
        public void Visit(long accountId, string ip, string uuid, DateTime time, string region = "")
        {
            lock (accounts)
            {
                Account account = Get(accountId);
                account.Visits.Add(new VisitRecord { Ip = ip, Uuid = uuid, Region = region, Time = time });
                if (!account.Open || account.Interval == null || account.Times == null || account.Whitelist.Contains(ip))
                {
                    return;
                }
                int count = account.Visits.Count(v => v.Ip == ip && v.Time > time.AddSeconds(-account.Interval.Value) && v.Time <= time);
                if (count > account.Times.Value && !account.Blacklist.ContainsKey(ip))
                {
                    account.Blacklist[ip] = new Blocked { Ip = ip, Uuid = uuid, Region = region, Time = time, Count = count };
                }
            }
        }

        private static long Millis(DateTime time)
        {
            return (long)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }

        private static IEnumerable<string> Split(string ips)
        {
            return (ips ?? string.Empty).Split(new[] { ',', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(i => i.Trim());
        }

        private object Answer(string api, JObject p, out object paging)
        {
            paging = null;
            long accountId = p.Value<long?>("accountId") ?? 0;
            Account account = Get(accountId);
            DateTime start = p["startDate"] == null ? DateTime.MinValue : DateTime.Parse(p.Value<string>("startDate"));
            DateTime end = p["endDate"] == null ? DateTime.MaxValue : DateTime.Parse(p.Value<string>("endDate"));
            switch (api)
            {
                case "openFxMalice":
                    // The program sends "1" to open protection and "0" to close it; the answer is whether it took.
                    {
                        string open = p.Value<string>("open");
                        if (open != "1" && open != "0") return false;
                        account.Open = open == "1";
                        return true;
                    }
                case "checkFxMaliceStatus":
                    return account.Open;
                case "checkIsOld":
                    return account.Visits.Count > 0;
                case "setFxMaliceParams":
                    account.Interval = int.Parse(p.Value<string>("interval"));
                    account.Times = int.Parse(p.Value<string>("times"));
                    return true;
                case "getFxMaliceParams":
                    return account.Interval == null ? null : new { interval = account.Interval.ToString(), times = account.Times.ToString() };
                case "getFxMaliceCode":
                case "getFxMaliceJsCode":
                    return "<script src=\"" + Url + "fx.js?a=" + accountId + "\"></script>";
                case "addIpUserBlacklist":
                    foreach (string ip in Split(p.Value<string>("ips"))) account.UserBlacklist.Add(ip);
                    return true;
                case "getUserIpBlacklist":
                    return string.Join(",", account.UserBlacklist);
                case "deleteIpFromBacklist":
                    foreach (string ip in Split(p.Value<string>("ips"))) { account.UserBlacklist.Remove(ip); account.Blacklist.Remove(ip); }
                    return true;
                case "addIpToWhiteList":
                    foreach (string ip in Split(p.Value<string>("ip"))) account.Whitelist.Add(ip);
                    return true;
                case "deleteIpFromWhitelist":
                    foreach (string ip in Split(p.Value<string>("ips"))) account.Whitelist.Remove(ip);
                    return true;
                case "getIpWhiteList":
                    return account.Whitelist.ToDictionary(ip => ip, ip => ip);
                case "getAllBlacklist":
                    return account.Blacklist.Values.Select(b => Row(b)).ToList();
                case "getInterceptList":
                case "getVisitorInfo":
                    {
                        var rows = account.Blacklist.Values.Where(b => b.Time >= start && b.Time < end).OrderBy(b => b.Time).Select(b => Row(b)).ToList();
                        int size = Math.Max(1, p.Value<int?>("pageSize") ?? rows.Count);
                        int page = Math.Max(1, p.Value<int?>("currentPage") ?? 1);
                        paging = new { pageSize = size, totalRecords = rows.Count, totalPages = (rows.Count + size - 1) / size, currentPage = page, currentRecord = (page - 1) * size, totalActuals = rows.Count };
                        return rows.Skip((page - 1) * size).Take(size).ToList();
                    }
                case "getVisitor":
                    return account.Visits.Where(v => v.Time >= start && v.Time < end).GroupBy(v => v.Uuid).ToDictionary(g => g.Key, g => new
                    {
                        ip = g.Last().Ip, uuid = g.Key, region = g.Last().Region,
                        date = Millis(g.Last().Time).ToString(), count = g.Count(),
                        isMalice = account.Blacklist.ContainsKey(g.Last().Ip)
                    });
                case "getInterceptCount":
                case "getInterceptCountByDay":
                    {
                        var days = new List<object>();
                        for (DateTime day = start.Date; day <= end.Date && day <= DateTime.Today.AddDays(1); day = day.AddDays(1))
                        {
                            var visits = account.Visits.Where(v => v.Time.Date == day).ToList();
                            var blocked = account.Blacklist.Values.Where(b => b.Time.Date == day).ToList();
                            days.Add(new
                            {
                                time = Millis(day),
                                ipCount = blocked.Count.ToString(),
                                uuidCount = blocked.Select(b => b.Uuid).Distinct().Count().ToString(),
                                pvCount = visits.Count.ToString(),
                                malicePvCount = visits.Count(v => account.Blacklist.ContainsKey(v.Ip)).ToString(),
                                uvCount = visits.Select(v => v.Uuid).Distinct().Count().ToString(),
                                vvCount = visits.Count.ToString()
                            });
                        }
                        return days;
                    }
                default:
                    throw new InvalidOperationException("no such call: " + api);
            }
        }

        private static object Row(Blocked b)
        {
            return new { ip = b.Ip, uuid = b.Uuid, region = b.Region, date = Millis(b.Time).ToString(), count = b.Count, isMalice = true };
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                string api = Path.GetFileNameWithoutExtension(context.Request.Url.AbsolutePath);
                object reply;
                try
                {
                    JObject body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        body = JObject.Parse(reader.ReadToEnd());
                    }
                    object paging;
                    object result;
                    lock (accounts)
                    {
                        result = Answer(api, (JObject)body["params"] ?? new JObject(), out paging);
                    }
                    reply = new { timestamp = Millis(DateTime.Now), error = (object)null, paging, result };
                }
                catch (Exception e)
                {
                    reply = new { timestamp = Millis(DateTime.Now), error = new { code = "500", message = e.Message }, paging = (object)null, result = (object)null };
                }
                byte[] data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
