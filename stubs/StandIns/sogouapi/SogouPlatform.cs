// Stand-in for the Sogou ad platform behind the SDK: an in-memory platform that keeps the accounts, plans, groups, keywords
// and ideas it is told of or sent, answers from them, and serves the files it builds (account download, reports) over a
// local HTTP listener on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.Model;
using Jwsem.sogouapi.MyEnum;

namespace Jwsem.sogouapi
{
    /// <summary>
    /// One ad account on the platform with everything under it.
    /// </summary>
    public class SogouPlatformAccount
    {
        public string UserName;
        public string Password;
        public string Token;
        public AccountInfoType Info;
        public readonly List<cpcPlanType> Plans = new List<cpcPlanType>();
        public readonly List<cpcGrpType> Groups = new List<cpcGrpType>();
        public readonly List<cpcType> Keywords = new List<cpcType>();
        public readonly List<cpcIdeaType> Ideas = new List<cpcIdeaType>();
        public readonly List<ColorTagType> ColorTags = new List<ColorTagType>();

        /// <summary>
        /// The features the platform opened to the account (e.g. "region_city": regions down to cities).
        /// </summary>
        public readonly HashSet<string> Features = new HashSet<string>();

        /// <summary>
        /// The traffic the platform reports for the account's items (fed by the caller or a test).
        /// </summary>
        public readonly List<SogouReportRow> ReportRows = new List<SogouReportRow>();
    }

    /// <summary>
    /// One day's traffic of one item (account, plan, group, idea or keyword, by Type and Id).
    /// </summary>
    public class SogouReportRow
    {
        public Jwsem.sogouapi.Model.EGenReportType Type;
        public long Id;
        public string Name;
        public DateTime Date;
        public long Impressions;
        public long Clicks;
        public double Cost;
        public double Rank;
    }

    /// <summary>
    /// The in-memory Sogou ad platform. Accounts are registered by whoever plays the platform's owner (a test, a demo
    /// set-up); calls through the services then read and change what is stored here.
    /// </summary>
    public static class SogouPlatform
    {
        private static readonly object sync = new object();
        private static readonly Dictionary<string, SogouPlatformAccount> accounts = new Dictionary<string, SogouPlatformAccount>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        private static readonly Dictionary<string, List<string>> fileSets = new Dictionary<string, List<string>>();
        private static HttpListener listener;
        private static long nextFile;

        /// <summary>
        /// Base address of the file server (http://localhost:port/); an unused port of this machine is taken unless set.
        /// </summary>
        public static string FileServerPrefix { get; set; }

        /// <summary>
        /// Encoding of the CSV files of the account download (the platform's own, GBK); needs the code-pages provider.
        /// </summary>
        public static Encoding FileEncoding
        {
            get { return Encoding.GetEncoding("GBK"); }
        }

        public static void Reset()
        {
            lock (sync)
            {
                accounts.Clear();
                files.Clear();
                fileSets.Clear();
            }
        }

        public static SogouPlatformAccount AddAccount(long accountId, string userName, string password)
        {
            lock (sync)
            {
                SogouPlatformAccount acc = new SogouPlatformAccount
                {
                    UserName = userName,
                    Password = password,
                    Token = Guid.NewGuid().ToString("N"),
                    Info = new AccountInfoType { accountid = accountId, userName = userName, balance = 0, totalCost = 0, totalPay = 0, budget = 0, regions = new List<int> { 1 }, domains = new List<string>() }
                };
                // Every account has the "no tag" keyword tag (value 0); the user's own tags come on top.
                acc.ColorTags.Add(new ColorTagType { tagId = 0, tagName = "无标签", color = string.Empty, tagType = 1, tagValue = 0, tagValueDesc = "无标签" });
                accounts[userName] = acc;
                return acc;
            }
        }

        public static SogouPlatformAccount GetAccount(string userName)
        {
            lock (sync)
            {
                SogouPlatformAccount acc;
                return accounts.TryGetValue(userName ?? string.Empty, out acc) ? acc : null;
            }
        }

        public static SogouPlatformAccount GetAccount(long accountId)
        {
            lock (sync)
            {
                return accounts.Values.FirstOrDefault(a => a.Info.accountid == accountId);
            }
        }

        /// <summary>
        /// The account whose name and password (or token) these are; null when they are unknown or wrong.
        /// </summary>
        internal static SogouPlatformAccount Authenticate(string userName, string password, string token)
        {
            SogouPlatformAccount acc = GetAccount(userName);
            if (acc == null) return null;
            if (!string.IsNullOrEmpty(token) && token == acc.Token) return acc;
            return password == acc.Password ? acc : null;
        }

        internal static SogouPlatformAccount Authenticate(ApiHeader header, ApiResult result)
        {
            SogouPlatformAccount acc = header == null ? null : Authenticate(header.UserName, header.Password, header.Token);
            if (acc == null) result.Fail(ResultStatus.AuthError, 6, "用户名或密码错误");
            return acc;
        }

        /// <summary>
        /// The preview page of a keyword (called under the platform lock): a header, then one block per
        /// live ad on the keyword across all accounts, the highest keyword price first (the price a PC or mobile round writes).
        /// The PC page puts them between its top-ad markers, each with its ad_leftresult id, as the PC readers of 016 and 039
        /// find them; the "mobile" page between the mobile top-ad markers, each an ad_result block whose script passes the
        /// title, description and site (trunc_and_tag, trunc_showurl) before its 广告 label, as 039's mobile reader finds them.
        /// The page is padded past 1 KB like a real one.
        /// </summary>
        internal static string PreviewPage(string keyword, bool mobile)
        {
            var ads = new List<Tuple<double, cpcType, cpcIdeaType>>();
            foreach (SogouPlatformAccount acc in accounts.Values)
            {
                foreach (cpcType k in acc.Keywords)
                {
                    if (k.pause == true || !string.Equals(k.cpc, keyword, StringComparison.Ordinal)) continue;
                    cpcIdeaType idea = acc.Ideas.FirstOrDefault(i => i.cpcGrpId == k.cpcGrpId && i.pause != true);
                    if (idea == null) continue;
                    cpcGrpType grp = acc.Groups.FirstOrDefault(g => g.cpcGrpId == k.cpcGrpId);
                    double price = k.price ?? grp?.maxPrice ?? 0;
                    ads.Add(Tuple.Create(price, k, idea));
                }
            }
            StringBuilder page = new StringBuilder();
            page.Append("<html><head><title>").Append(WebUtility.HtmlEncode(keyword ?? string.Empty)).Append(" - 搜狗搜索</title></head><body>");
            page.Append(mobile ? "<!--顶部广告-->" : "<div class=\"results_side results_side_left\"><!--Top ADV Start-->");
            int n = 0;
            foreach (var ad in ads.OrderByDescending(a => a.Item1))
            {
                if (mobile)
                {
                    page.Append("<div class=\"ad_result\" id=\"ad_result_").Append(++n).Append("\"><script>trunc_and_tag(\"").Append(WebUtility.HtmlEncode(ad.Item3.title ?? string.Empty))
                        .Append("\",30);trunc_and_tag(\"").Append(WebUtility.HtmlEncode(ad.Item3.description1 ?? string.Empty)).Append("\",60);trunc_showurl(\"")
                        .Append(WebUtility.HtmlEncode(ad.Item3.showUrl ?? string.Empty)).Append("\",20);</script><span>广告</span></div>");
                    continue;
                }
                page.Append("<div class=\"biz_rb\" id=\"ad_leftresult_").Append(++n).Append("\"><i class=\"new-pd icon-tag\">广告</i><h3>").Append(WebUtility.HtmlEncode(ad.Item3.showUrl ?? string.Empty))
                    .Append("</h3><p>").Append(WebUtility.HtmlEncode(ad.Item3.title ?? string.Empty)).Append("</p><cite>")
                    .Append(WebUtility.HtmlEncode(ad.Item3.showUrl ?? string.Empty)).Append("</cite></div>");
            }
            page.Append(mobile ? "<!--顶部广告 end-->" : "<!--Top ADV End--></div>");
            while (page.Length <= 1100) page.Append("<!-- search page -->");
            page.Append("</body></html>");
            return page.ToString();
        }

        internal static object Lock { get { return sync; } }

        #region files

        /// <summary>
        /// Keeps a built file and hands back the address it is served at.
        /// </summary>
        internal static string PublishFile(string name, byte[] content)
        {
            EnsureServer();
            string path;
            lock (sync)
            {
                path = (++nextFile).ToString() + "/" + name;
                files[path] = content;
            }
            return FileServerPrefix + path;
        }

        internal static string NewFileSet(List<string> urls)
        {
            lock (sync)
            {
                string id = Guid.NewGuid().ToString("N");
                fileSets[id] = urls;
                return id;
            }
        }

        internal static List<string> GetFileSet(string id)
        {
            lock (sync)
            {
                List<string> urls;
                return id != null && fileSets.TryGetValue(id, out urls) ? urls : null;
            }
        }

        private static void EnsureServer()
        {
            lock (sync)
            {
                if (listener != null) return;
                if (string.IsNullOrEmpty(FileServerPrefix))
                {
                    TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                    probe.Start();
                    int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                    FileServerPrefix = "http://localhost:" + port + "/";
                }
                listener = new HttpListener();
                listener.Prefixes.Add(FileServerPrefix);
                listener.Start();
                Thread thread = new Thread(Serve) { IsBackground = true, Name = "SogouPlatformFiles" };
                thread.Start(listener);
            }
        }

        private static void Serve(object state)
        {
            HttpListener server = (HttpListener)state;
            while (server.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = server.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string path = context.Request.Url.AbsolutePath.TrimStart('/');
                byte[] content;
                lock (sync)
                {
                    files.TryGetValue(Uri.UnescapeDataString(path), out content);
                }
                try
                {
                    if (content == null)
                    {
                        context.Response.StatusCode = 404;
                    }
                    else
                    {
                        context.Response.ContentLength64 = content.Length;
                        context.Response.OutputStream.Write(content, 0, content.Length);
                    }
                    context.Response.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// A zip archive holding the given text files, each written in the platform's file encoding.
        /// </summary>
        internal static byte[] Zip(Dictionary<string, string> entries)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                {
                    foreach (KeyValuePair<string, string> e in entries)
                    {
                        ZipArchiveEntry entry = zip.CreateEntry(e.Key);
                        using (Stream s = entry.Open())
                        {
                            byte[] data = FileEncoding.GetBytes(e.Value);
                            s.Write(data, 0, data.Length);
                        }
                    }
                }
                return ms.ToArray();
            }
        }

        #endregion
    }
}
