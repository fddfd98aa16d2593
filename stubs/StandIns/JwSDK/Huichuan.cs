// Stand-in for the maker's SDK of the Shenma feed ad platform (Jw.SDK.Feed.Huichuan): an in-memory ad platform that keeps
// what it is sent (account budget, group budgets/pauses/regions, plan pauses, keyword prices/pauses) and answers from it.
// Its statistics are the keyword report rows it was told of (Platform.PutKeywordReport); a report answers the rows of its days.
using System;
using System.Collections.Generic;
using System.Linq;
using Jw.SDK.Feed.Huichuan.Model;

namespace Jw.SDK.Feed.Huichuan
{
    public enum EIdType { groupId, planId, keywordId }

    public enum ERegionType { 全部地区 = 0, 生效 = 0, 部分地区 = 1 }

    public enum ERegionOperateType { 直接修改 }

    public enum EditRegionError : long { 当前方案和本次编辑不同的相关地域 = 1001 }

    public enum EDeliveryMode { 均匀投放 = 0, 加速投放 = 1 }

    public enum EKeywordStatus { Effective = 0, Pending = 1, Rejected = 2, Limited = 3 }

    public enum EReportType { Account, Group, Plan, Keyword }

    /// <summary>The platform's records of one ad account.</summary>
    internal sealed class Store
    {
        private static readonly Dictionary<long, Store> Accounts = new Dictionary<long, Store>();

        public readonly AccountInfo Info;
        public readonly Dictionary<long, GroupInfo> Groups = new Dictionary<long, GroupInfo>();
        public readonly Dictionary<long, PlanInfo> Plans = new Dictionary<long, PlanInfo>();
        public readonly Dictionary<long, IdeaInfo> Ideas = new Dictionary<long, IdeaInfo>();
        public readonly Dictionary<long, KeywordInfo> Keywords = new Dictionary<long, KeywordInfo>();
        public readonly List<KeywordReport> KeywordReports = new List<KeywordReport>();

        private Store(long accountId)
        {
            Info = new AccountInfo { AccountId = accountId };
        }

        public static List<Store> All()
        {
            lock (Accounts) return Accounts.Values.ToList();
        }

        /// <summary>Whether the platform was told of the account (Platform.Put).</summary>
        public static bool Holds(long accountId)
        {
            lock (Accounts) return Accounts.ContainsKey(accountId);
        }

        public static Store Of(long accountId)
        {
            lock (Accounts)
            {
                if (!Accounts.TryGetValue(accountId, out var s)) Accounts[accountId] = s = new Store(accountId);
                return s;
            }
        }

        internal static ReturnArray<T> Answer<T>(long accountId, Func<Store, IEnumerable<T>> pick)
        {
            var r = new ReturnArray<T>();
            if (accountId <= 0)
            {
                r.AddFail(1, "no such account");
                return r;
            }
            var s = Of(accountId);
            lock (s) r.Datas = pick(s).ToArray();
            return r;
        }

        /// <summary>Hands the account's records (of the given groups, or all) to the registered list handlers.</summary>
        internal static bool Publish(Auth auth, long[] groupIds, bool deleteLocal)
        {
            var s = Of(auth.AccountId);
            GroupInfo[] groups; PlanInfo[] plans; IdeaInfo[] ideas; KeywordInfo[] keywords;
            lock (s)
            {
                groups = s.Groups.Values.Where(g => groupIds == null || groupIds.Contains(g.GroupId ?? 0)).ToArray();
                var ids = new HashSet<long>(groups.Select(g => g.GroupId ?? 0));
                plans = s.Plans.Values.Where(p => ids.Contains(p.GroupId ?? 0)).ToArray();
                ideas = s.Ideas.Values.Where(i => ids.Contains(i.GroupId ?? 0)).ToArray();
                keywords = s.Keywords.Values.Where(k => ids.Contains(k.GroupId ?? 0)).ToArray();
            }
            bool ok = true;
            if (deleteLocal)
            {
                ok &= Raise(Group.DeleteEvent, auth, new long[0]);
                ok &= Raise(Plan.DeleteEvent, auth, new long[0]);
                ok &= Raise(Idea.DeleteEvent, auth, new long[0]);
                ok &= Raise(Keyword.DeleteEvent, auth, new long[0]);
            }
            ok &= Raise(Account.InfoEvent, auth, new[] { s.Info });
            ok &= Raise(Group.ListEvent, auth, groups);
            ok &= Raise(Plan.ListEvent, auth, plans);
            ok &= Raise(Idea.ListEvent, auth, ideas);
            ok &= Raise(Keyword.ListEvent, auth, keywords);
            return ok;
        }

        private static bool Raise<T>(DataRoutedEventHandler<T> handler, Auth auth, T[] datas) =>
            handler == null || handler.GetInvocationList().Cast<DataRoutedEventHandler<T>>().All(h => h(auth, datas) == 0);
    }

    /// <summary>
    /// What the platform holds of an ad account, as its owner set it up on the platform itself (the program
    /// only reads and edits it).
    /// </summary>
    public static class Platform
    {
        public static void Put(long accountId, AccountInfo info, GroupInfo[] groups, PlanInfo[] plans, IdeaInfo[] ideas, KeywordInfo[] keywords)
        {
            var s = Store.Of(accountId);
            lock (s)
            {
                s.Info.UserName = info?.UserName;
                s.Info.Balance = info?.Balance;
                s.Info.Budget = info?.Budget;
                s.Info.SiteUrl = info?.SiteUrl;
                foreach (var g in groups ?? new GroupInfo[0]) s.Groups[g.GroupId ?? 0] = g;
                foreach (var p in plans ?? new PlanInfo[0]) s.Plans[p.PlanId ?? 0] = p;
                foreach (var i in ideas ?? new IdeaInfo[0]) s.Ideas[i.IdeaId ?? 0] = i;
                foreach (var k in keywords ?? new KeywordInfo[0]) s.Keywords[k.KeywordId ?? 0] = k;
            }
        }

        /// <summary>The account's keyword statistics of some days, as the platform counted them.</summary>
        public static void PutKeywordReport(long accountId, params KeywordReport[] rows)
        {
            var s = Store.Of(accountId);
            lock (s) s.KeywordReports.AddRange(rows ?? new KeywordReport[0]);
        }
    }

    /// <summary>
    /// The search result page of a keyword: the ads of every held account whose keyword has that text (not paused, nor its
    /// group or plan), and the bids of other advertisers the platform was told of, ranked by price, highest first (on a tie
    /// the other advertisers come first).
    /// </summary>
    public static class SearchResult
    {
        private static readonly Dictionary<string, double[]> Rivals = new Dictionary<string, double[]>();

        /// <summary>The bids other advertisers place on a keyword.</summary>
        public static void PutRivals(string keyword, params double[] prices)
        {
            lock (Rivals) Rivals[keyword ?? string.Empty] = prices ?? new double[0];
        }

        /// <summary>The rank (1 = first) of the account's keyword on its search page; 0 when it is not shown.</summary>
        public static int Rank(long accountId, long keywordId, string keyword)
        {
            var bids = new List<Tuple<double, long, long>>();
            foreach (var s in Store.All())
            {
                lock (s)
                {
                    foreach (var k in s.Keywords.Values)
                    {
                        if (!string.Equals(k.Keyword, keyword, StringComparison.Ordinal) || k.Pause == true) continue;
                        if (s.Groups.TryGetValue(k.GroupId ?? 0, out var g) && g.Pause == true || s.Plans.TryGetValue(k.PlanId ?? 0, out var p) && p.Paused == true) continue;
                        bids.Add(Tuple.Create(k.Price ?? 0, s.Info.AccountId ?? 0, k.KeywordId ?? 0));
                    }
                }
            }
            lock (Rivals)
            {
                double[] rivals;
                if (Rivals.TryGetValue(keyword ?? string.Empty, out rivals))
                    for (int i = 0; i < rivals.Length; i++) bids.Add(Tuple.Create(rivals[i], -1L, (long)-(i + 1)));
            }
            var ordered = bids.Where(b => b.Item1 > 0).OrderByDescending(b => b.Item1).ThenBy(b => b.Item2 < 0 ? 0 : 1).ToList();
            int index = ordered.FindIndex(b => b.Item2 == accountId && b.Item3 == keywordId);
            return index < 0 ? 0 : index + 1;
        }
    }

    public static class Account
    {
        public static DataRoutedEventHandler<AccountInfo> InfoEvent;

        public static Return<AccountInfo> Edit(long accountId, AccountEdit edit)
        {
            var r = new Return<AccountInfo>();
            if (accountId <= 0 || edit == null)
            {
                r.AddFail(1, "no such account");
                return r;
            }
            var s = Store.Of(accountId);
            lock (s)
            {
                s.Info.Budget = edit.Budget;
                r.Data = s.Info;
            }
            return r;
        }
    }

    public static class Group
    {
        public static DataRoutedEventHandler<GroupInfo> ListEvent;
        public static DataRoutedEventHandler<long> DeleteEvent;

        private static GroupInfo Get(Store s, long id) =>
            s.Groups.TryGetValue(id, out var g) ? g : s.Groups[id] = new GroupInfo { GroupId = id, Pause = false, AllRegion = ERegionType.全部地区 };

        public static ReturnArray<GroupInfo> SimpleList(long accountId, GroupList query) => Store.Answer(accountId, s => s.Groups.Values);

        public static ReturnArray<GroupInfo> List(long accountId, long[] ids) =>
            Store.Answer(accountId, s => s.Groups.Values.Where(g => ids == null || ids.Contains(g.GroupId ?? 0)));

        public static ReturnArray<GroupInfo> EditBudget(long accountId, HcBudgetEdit edit) =>
            Store.Answer(accountId, s => (edit?.Ids ?? new long[0]).Select(id => { var g = Get(s, id); g.Budget = edit.Budget; return g; }).ToList());

        public static ReturnArray<GroupInfo> EditPaused(long accountId, HcPauseEdit edit) =>
            Store.Answer(accountId, s => (edit?.Ids ?? new long[0]).Select(id => { var g = Get(s, id); g.Pause = edit.Pause; return g; }).ToList());

        public static ReturnArray<GroupInfo> EditRegion(long accountId, long[] ids, ERegionType regionType, int[] regions, ERegionOperateType operate) =>
            Store.Answer(accountId, s => (ids ?? new long[0]).Select(id => { var g = Get(s, id); g.AllRegion = regionType; g.Regions = regions; return g; }).ToList());
    }

    public static class Plan
    {
        public static DataRoutedEventHandler<PlanInfo> ListEvent;
        public static DataRoutedEventHandler<long> DeleteEvent;

        public static ReturnArray<PlanInfo> List(long accountId, long[] ids, EIdType idType) =>
            Store.Answer(accountId, s => s.Plans.Values.Where(p => ids == null || ids.Contains((idType == EIdType.groupId ? p.GroupId : p.PlanId) ?? 0)));

        public static ReturnArray<PlanInfo> EditPaused(long accountId, HcPauseEdit edit) =>
            Store.Answer(accountId, s => (edit?.Ids ?? new long[0]).Select(id =>
            {
                if (!s.Plans.TryGetValue(id, out var p)) s.Plans[id] = p = new PlanInfo { PlanId = id };
                p.Paused = edit.Pause;
                p.State = edit.Pause ? 0 : 2;
                return p;
            }).ToList());
    }

    public static class Idea
    {
        public static DataRoutedEventHandler<IdeaInfo> ListEvent;
        public static DataRoutedEventHandler<long> DeleteEvent;
    }

    public static class Keyword
    {
        public static DataRoutedEventHandler<KeywordInfo> ListEvent;
        public static DataRoutedEventHandler<long> DeleteEvent;

        public static ReturnArray<KeywordInfo> List(long accountId, long[] ids, EIdType idType) =>
            Store.Answer(accountId, s => s.Keywords.Values.Where(k => ids == null || ids.Contains((idType == EIdType.groupId ? k.GroupId : idType == EIdType.planId ? k.PlanId : k.KeywordId) ?? 0)));

        public static ReturnArray<KeywordInfo> Edit(long accountId, KeywordEdit[] edits) =>
            Store.Answer(accountId, s => (edits ?? new KeywordEdit[0]).Where(e => e.KeywordId.HasValue).Select(e =>
            {
                if (!s.Keywords.TryGetValue(e.KeywordId.Value, out var k)) s.Keywords[e.KeywordId.Value] = k = new KeywordInfo { KeywordId = e.KeywordId };
                if (e.Price.HasValue) k.Price = e.Price;
                if (e.Pause.HasValue) k.Pause = e.Pause;
                if (e.MatchType.HasValue) k.MatchType = e.MatchType;
                return k;
            }).ToList());
    }

    /// <summary>Report download: the keyword rows the platform holds for the report's days (start and end day included).</summary>
    public class Download
    {
        public void DownloadReport(Auth auth, DownReport report, ProgressGroup progress, Func<Auth, KeywordReport[], int> receive)
        {
            if (auth == null || report == null)
            {
                if (progress != null) progress.State = ProgressState.Fail;
                return;
            }
            var s = Store.Of(auth.AccountId);
            KeywordReport[] rows;
            lock (s) rows = report.CRType == EReportType.Keyword
                ? s.KeywordReports.Where(r => r.Date.Date >= report.StartDate.Date && r.Date.Date <= report.EndDate.Date).ToArray()
                : new KeywordReport[0];
            int taken = receive?.Invoke(auth, rows) ?? 0;
            if (progress != null) progress.State = taken == 0 ? ProgressState.Success : ProgressState.Fail;
        }
    }
}

namespace Jw.SDK.Feed.Huichuan.Model
{
    public class AccountInfo
    {
        public long? AccountId { get; set; }
        public string UserName { get; set; }
        public double? Balance { get; set; }
        public double? Budget { get; set; }
        public string SiteUrl { get; set; }
    }

    /// <summary>An ad group of the platform (a "plan" in the program's own words).</summary>
    public class GroupInfo
    {
        public long? GroupId { get; set; }
        public string GroupName { get; set; }
        public double? Budget { get; set; }
        public bool? Pause { get; set; }
        public ERegionType AllRegion { get; set; }
        public int[] Regions { get; set; }
        public EDeliveryMode DeliveryMode { get; set; }
    }

    public class PlanInfo
    {
        public long? GroupId { get; set; }
        public long? PlanId { get; set; }
        public string PlanName { get; set; }
        public bool? Paused { get; set; }
        /// <summary>The plan's raw state: 0 paused, 2 delivering.</summary>
        public int? State { get; set; }
    }

    public class IdeaContent
    {
        public string Title { get; set; }
        public string ShowUrl { get; set; }
        public string Description { get; set; }
        public string Desctext { get; set; }
        public string TargetUrl { get; set; }
    }

    public class IdeaInfo
    {
        public long? GroupId { get; set; }
        public long? PlanId { get; set; }
        public long? IdeaId { get; set; }
        public bool? Paused { get; set; }
        public IdeaContent Content { get; set; } = new IdeaContent();
    }

    public class KeywordInfo
    {
        public long? GroupId { get; set; }
        public long? PlanId { get; set; }
        public long? KeywordId { get; set; }
        public string Keyword { get; set; }
        public string DestinationUrl { get; set; }
        public bool? Pause { get; set; }
        public int? Status { get; set; }
        public int? ShowQ { get; set; }
        public double? Price { get; set; }
        public int? MatchType { get; set; }
    }

    public class KeywordReport
    {
        public DateTime Date { get; set; }
        public long GroupId { get; set; }
        public long PlanId { get; set; }
        public long KeywordId { get; set; }
        public long Display { get; set; }
        public long Click { get; set; }
        public double Cost { get; set; }
        public double AvgRank { get; set; }
    }

    public class DownReport
    {
        public EReportType CRType { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }

    public class GroupList { }

    public class AccountEdit
    {
        public long AccountId { get; set; }
        public double Budget { get; set; }
    }

    public class HcBudgetEdit
    {
        public long[] Ids { get; set; }
        public double? Budget { get; set; }
    }

    public class HcPauseEdit
    {
        public long[] Ids { get; set; }
        public bool Pause { get; set; }
    }

    public class KeywordEdit
    {
        public long? KeywordId { get; set; }
        public double? Price { get; set; }
        public bool? Pause { get; set; }
        public int? MatchType { get; set; }
    }
}
