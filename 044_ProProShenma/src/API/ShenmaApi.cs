// The program's Shenma API client (Pro.API.Shenma) of the desktop module: it talks to the Shenma platform through the
// Jwsem.shenmaapi stand-in (ShenmaPlatform, an in-memory platform answering from what it was sent). A call without an account in its header fails.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ShenmaPlatform = Jwsem.shenmaapi.ShenmaPlatform;
using CampaignType = Jwsem.shenmaapi.Model.CampaignType;
using KeywordType = Jwsem.shenmaapi.Model.KeywordType;
using Pro.API.Shenma.Model;
using Pro.API.Shenma.MyEnum;

namespace Pro.API.Shenma.MyEnum
{
    public enum ResultStatus
    {
        SUCCESS = 0,
        Sucess = SUCCESS,
        Success = SUCCESS,
        SUCESS = SUCCESS,
        OK = SUCCESS,
        Fail = 1,
        Failure = Fail,
        RequestFrequent = 2,
        NetError = 3
    }

    public enum ReportState
    {
        WAITING = 0,
        PROCESSING = 1,
        FINISHED = 2,
        FAILED = 3
    }
}

namespace Pro.API.Shenma.Model
{
    public class ApiFailure
    {
        public int code { get; set; }
        public string message { get; set; }
        public string position { get; set; }

        public override string ToString()
        {
            return message;
        }
    }

    public class ApiResHeader
    {
        public ApiFailure[] failures { get; set; }
    }

    /// <summary>
    /// Outcome of a call: its status, the platform's failures and, for a transport failure, the exception.
    /// </summary>
    public class Result
    {
        public ResultStatus Status { get; set; }
        public ApiResHeader Res { get; set; }
        public object Obj { get; set; }

        internal static Result Ok()
        {
            return new Result { Status = ResultStatus.SUCCESS, Res = new ApiResHeader() };
        }

        internal static Result Fail(int code, string message)
        {
            return new Result { Status = ResultStatus.Fail, Res = new ApiResHeader { failures = new[] { new ApiFailure { code = code, message = message } } } };
        }
    }

    public class MAccountInfo
    {
        public long? userId { get; set; }
        public string userName { get; set; }
        public double? balance { get; set; }
        public double? cost { get; set; }
        public double? payment { get; set; }
        public int? budgetType { get; set; }
        public double? budget { get; set; }
        public List<string> regionTarget { get; set; }
        public string[] excludeIp { get; set; }
        public string[] openDomains { get; set; }
        public string regDomain { get; set; }
        public int? userStat { get; set; }
    }

    public class MCampaignInfo
    {
        public long? campaignId { get; set; }
        public string campaignName { get; set; }
        public double? budget { get; set; }
        public List<string> regionTarget { get; set; }
        public string[] excludeIp { get; set; }
        public List<string> negativeWords { get; set; }
        public List<string> exactNegativeWords { get; set; }
        public string schedule { get; set; }
        public int? showProb { get; set; }
        public bool? pause { get; set; }
        public int? status { get; set; }
        public double? priceRatio { get; set; }
    }

    public class MAdgroupInfo
    {
        public long? adgroupId { get; set; }
        public long? campaignId { get; set; }
        public string adgroupName { get; set; }
        public double? maxPrice { get; set; }
        public List<string> negativeWords { get; set; }
        public List<string> exactNegativeWords { get; set; }
        public bool? pause { get; set; }
        public int? status { get; set; }
        /// <summary>The devices the group serves (the platform's OS code).</summary>
        public int? adPlatformOS { get; set; }
    }

    public class MKeywordInfo
    {
        public long? keywordId { get; set; }
        public long? adgroupId { get; set; }
        public long? campaignId { get; set; }
        public string keyword { get; set; }
        public double? price { get; set; }
        public string destinationUrl { get; set; }
        public string mobileDestinationUrl { get; set; }
        public int? matchType { get; set; }
        public bool? pause { get; set; }
        public int? status { get; set; }
        public int? quality { get; set; }
    }

    public class MCreativeInfo
    {
        public long? creativeId { get; set; }
        public long? adgroupId { get; set; }
        public string title { get; set; }
        public string description1 { get; set; }
        public string destinationUrl { get; set; }
        public string displayUrl { get; set; }
        public bool? pause { get; set; }
        public int? status { get; set; }
    }

    /// <summary>
    /// Any other material of a group (sublink, phone, app, advanced creatives, products): its id, kind and fields.
    /// </summary>
    public class MMaterialInfo
    {
        public long? materialId { get; set; }
        public long? adgroupId { get; set; }
        public string kind { get; set; }
        public Dictionary<string, string> fields { get; set; }
        public bool? pause { get; set; }
        public int? status { get; set; }
    }

    public class ReportRequestType
    {
        public string[] performanceData { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }
        public int? reportType { get; set; }
        public int? levelOfDetails { get; set; }
        public int? unitOfTime { get; set; }
        public long[] statIds { get; set; }
        public int? statRange { get; set; }
        /// <summary>Whether the report holds only ids (no names).</summary>
        public bool? idOnly { get; set; }
    }
}

namespace Pro.API.Shenma
{
    /// <summary>
    /// Who a call is made for: the ad account (Target holds its id) and its sign-in.
    /// </summary>
    public class ShenmaAuthHeader
    {
        public ShenmaAuthHeader()
        {
        }

        public ShenmaAuthHeader(long accountId, string userName, string password, string token)
        {
            AccountId = accountId;
            Username = userName;
            Password = password;
            Token = token;
        }

        public long AccountId { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public string Target { get; set; }
    }

    /// <summary>
    /// The calls of every service: run the work on the account's records under its lock.
    /// </summary>
    public abstract class ServiceBase
    {
        protected readonly ShenmaAuthHeader Header;

        protected ServiceBase(ShenmaAuthHeader header)
        {
            Header = header;
        }

        protected Result Call(Action<ShenmaPlatform> work)
        {
            if (Header == null || Header.AccountId <= 0) return Result.Fail(8101, "account missing");
            ShenmaPlatform platform = ShenmaPlatform.Of(Header.AccountId);
            lock (platform)
            {
                try
                {
                    work(platform);
                    return Result.Ok();
                }
                catch (ApiException ex)
                {
                    return Result.Fail(ex.Code, ex.Message);
                }
            }
        }

        internal class ApiException : Exception
        {
            public ApiException(int code, string message) : base(message)
            {
                Code = code;
            }

            public int Code { get; private set; }
        }

        internal static Dictionary<string, object> ToFields(object item)
        {
            return item.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(item, null));
        }

        internal static T FromFields<T>(Dictionary<string, object> fields) where T : new()
        {
            T item = new T();
            foreach (PropertyInfo p in typeof(T).GetProperties())
            {
                object v;
                if (fields.TryGetValue(p.Name, out v)) p.SetValue(item, Copy(v), null);
            }
            return item;
        }

        private static object Copy(object v)
        {
            if (v is List<string>) return new List<string>((List<string>)v);
            if (v is Dictionary<string, string>) return new Dictionary<string, string>((Dictionary<string, string>)v);
            return v;
        }

        /// <summary>
        /// Stores the values that are set (not null) over the held record.
        /// </summary>
        internal static void Merge(Dictionary<string, object> held, object item)
        {
            foreach (KeyValuePair<string, object> f in ToFields(item))
            {
                if (f.Value != null) held[f.Key] = Copy(f.Value);
            }
        }

        internal static object Val(Dictionary<string, object> fields, string name)
        {
            object v;
            return fields.TryGetValue(name, out v) ? v : null;
        }

        internal static Dictionary<string, object> Get(ShenmaPlatform p, string kind, long? id, int notExist)
        {
            Dictionary<string, object> held;
            if (!id.HasValue || !p.Table(kind).TryGetValue(id.Value, out held)) throw new ApiException(notExist, kind + " not exist");
            return held;
        }
    }

    public class AccountService : ServiceBase
    {
        public AccountService(ShenmaAuthHeader header) : base(header)
        {
        }

        public Result getAccountInfo(string[] fields, out MAccountInfo account)
        {
            MAccountInfo found = null;
            Result r = Call(p =>
            {
                found = FromFields<MAccountInfo>(p.AccountFields);
                found.userId = p.Account.userId;
                found.userName = found.userName ?? Header.Username;
                found.budget = p.Account.budget;
                found.budgetType = p.Account.budgetType;
                found.regionTarget = new List<string>(p.Account.regionTarget ?? new List<string>());
            });
            account = found;
            return r;
        }

        public Result updateAccountInfo(MAccountInfo account)
        {
            return Call(p =>
            {
                if (account == null) return;
                Merge(p.AccountFields, account);
                if (account.budget != null) p.Account.budget = account.budget;
                if (account.budgetType != null) p.Account.budgetType = account.budgetType;
                if (account.regionTarget != null) p.Account.regionTarget = new List<string>(account.regionTarget);
            });
        }
    }

    public class CampaignService : ServiceBase
    {
        public CampaignService(ShenmaAuthHeader header) : base(header)
        {
        }

        private static MCampaignInfo Read(ShenmaPlatform p, long id)
        {
            MCampaignInfo c = FromFields<MCampaignInfo>(Get(p, "campaign", id, 90111));
            CampaignType shared;
            if (p.Campaigns.TryGetValue(id, out shared))
            {
                c.budget = shared.budget;
                c.regionTarget = shared.regionTarget == null ? null : new List<string>(shared.regionTarget);
            }
            return c;
        }

        private static void Write(ShenmaPlatform p, long id, MCampaignInfo c)
        {
            Dictionary<string, object> held = p.Table("campaign")[id];
            Merge(held, c);
            held["campaignId"] = id;
            held["status"] = ShenmaPlatform.StateOf("campaign", held);
            CampaignType shared;
            if (!p.Campaigns.TryGetValue(id, out shared)) p.Campaigns[id] = shared = new CampaignType { campaignId = id, regionTarget = new List<string>() };
            if (c.budget != null) shared.budget = c.budget;
            if (c.regionTarget != null) shared.regionTarget = new List<string>(c.regionTarget);
        }

        public Result getAllCampaign(ref List<MCampaignInfo> campaigns)
        {
            List<MCampaignInfo> list = new List<MCampaignInfo>();
            Result r = Call(p => list.AddRange(p.Table("campaign").Keys.ToList().Select(id => Read(p, id))));
            campaigns = list;
            return r;
        }

        public Result getCampaignByCampaignId(long[] ids, ref List<MCampaignInfo> campaigns)
        {
            List<MCampaignInfo> list = new List<MCampaignInfo>();
            Result r = Call(p => list.AddRange((ids ?? new long[0]).Select(id => Read(p, id))));
            campaigns = list;
            return r;
        }

        public Result addCampaign(List<MCampaignInfo> items, ref List<MCampaignInfo> added)
        {
            List<MCampaignInfo> list = new List<MCampaignInfo>();
            Result r = Call(p =>
            {
                foreach (MCampaignInfo c in items ?? new List<MCampaignInfo>())
                {
                    if (string.IsNullOrEmpty(c.campaignName)) throw new ApiException(90101, "campaign name empty");
                    if (p.Table("campaign").Values.Any(h => Equals(Val(h, "campaignName"), c.campaignName))) throw new ApiException(90102, "campaign name repeat");
                    long id = ShenmaPlatform.NewId();
                    p.Table("campaign")[id] = new Dictionary<string, object>();
                    Write(p, id, c);
                    list.Add(Read(p, id));
                }
            });
            added = list;
            return r;
        }

        public Result updateCampaign(List<MCampaignInfo> items, ref List<MCampaignInfo> updated)
        {
            List<MCampaignInfo> list = new List<MCampaignInfo>();
            Result r = Call(p =>
            {
                foreach (MCampaignInfo c in items ?? new List<MCampaignInfo>())
                {
                    Get(p, "campaign", c.campaignId, 90111);
                    Write(p, c.campaignId.Value, c);
                    list.Add(Read(p, c.campaignId.Value));
                }
            });
            updated = list;
            return r;
        }

        public Result deleteCampaign(long[] ids)
        {
            return Call(p =>
            {
                foreach (long id in ids ?? new long[0])
                {
                    Get(p, "campaign", id, 90111);
                    p.Table("campaign").Remove(id);
                    p.Campaigns.Remove(id);
                    foreach (long g in p.Table("adgroup").Where(a => Equals(Val(a.Value, "campaignId"), (long?)id)).Select(a => a.Key).ToList()) AdgroupService.Remove(p, g);
                }
            });
        }
    }

    public class AdgroupService : ServiceBase
    {
        public AdgroupService(ShenmaAuthHeader header) : base(header)
        {
        }

        internal static void Remove(ShenmaPlatform p, long id)
        {
            p.Table("adgroup").Remove(id);
            foreach (string kind in p.Records.Keys.ToList())
            {
                if (kind == "adgroup" || kind == "campaign") continue;
                foreach (long m in p.Table(kind).Where(r => Equals(Val(r.Value, "adgroupId"), (long?)id)).Select(r => r.Key).ToList())
                {
                    p.Table(kind).Remove(m);
                    if (kind == "keyword") p.Keywords.Remove(m);
                }
            }
        }

        public Result getAdgroupByCampaignId(long[] campaignIds, ref List<MAdgroupInfo> adgroups)
        {
            List<MAdgroupInfo> list = new List<MAdgroupInfo>();
            Result r = Call(p => list.AddRange(p.Table("adgroup").Values.Where(h => campaignIds.Contains(((long?)Val(h, "campaignId")).GetValueOrDefault())).Select(FromFields<MAdgroupInfo>)));
            adgroups = list;
            return r;
        }

        public Result getAdgroupByAdgroupId(long[] ids, ref List<MAdgroupInfo> adgroups)
        {
            List<MAdgroupInfo> list = new List<MAdgroupInfo>();
            Result r = Call(p => list.AddRange((ids ?? new long[0]).Select(id => FromFields<MAdgroupInfo>(Get(p, "adgroup", id, 90112)))));
            adgroups = list;
            return r;
        }

        public Result addAdgroup(List<MAdgroupInfo> items, ref List<MAdgroupInfo> added)
        {
            List<MAdgroupInfo> list = new List<MAdgroupInfo>();
            Result r = Call(p =>
            {
                foreach (MAdgroupInfo g in items ?? new List<MAdgroupInfo>())
                {
                    Get(p, "campaign", g.campaignId, 90111);
                    if (string.IsNullOrEmpty(g.adgroupName)) throw new ApiException(90103, "adgroup name empty");
                    long id = ShenmaPlatform.NewId();
                    Dictionary<string, object> held = new Dictionary<string, object>();
                    Merge(held, g);
                    held["adgroupId"] = (long?)id;
                    held["status"] = ShenmaPlatform.StateOf("adgroup", held);
                    p.Table("adgroup")[id] = held;
                    list.Add(FromFields<MAdgroupInfo>(held));
                }
            });
            added = list;
            return r;
        }

        public Result updateAdgroup(List<MAdgroupInfo> items, ref List<MAdgroupInfo> updated)
        {
            List<MAdgroupInfo> list = new List<MAdgroupInfo>();
            Result r = Call(p =>
            {
                foreach (MAdgroupInfo g in items ?? new List<MAdgroupInfo>())
                {
                    Dictionary<string, object> held = Get(p, "adgroup", g.adgroupId, 90112);
                    Merge(held, g);
                    held["status"] = ShenmaPlatform.StateOf("adgroup", held);
                    list.Add(FromFields<MAdgroupInfo>(held));
                }
            });
            updated = list;
            return r;
        }

        public Result deleteAdgroup(long[] ids)
        {
            return Call(p =>
            {
                foreach (long id in ids ?? new long[0])
                {
                    Get(p, "adgroup", id, 90112);
                    Remove(p, id);
                }
            });
        }
    }

    public class KeywordService : ServiceBase
    {
        public KeywordService(ShenmaAuthHeader header) : base(header)
        {
        }

        private static MKeywordInfo Read(ShenmaPlatform p, long id)
        {
            MKeywordInfo k = FromFields<MKeywordInfo>(Get(p, "keyword", id, 90113));
            KeywordType shared;
            if (p.Keywords.TryGetValue(id, out shared)) k.price = shared.price;
            return k;
        }

        private static void Write(ShenmaPlatform p, long id, MKeywordInfo k)
        {
            Merge(p.Table("keyword")[id], k);
            p.Table("keyword")[id]["keywordId"] = (long?)id;
            p.Table("keyword")[id]["status"] = ShenmaPlatform.StateOf("keyword", p.Table("keyword")[id]);
            KeywordType shared;
            if (!p.Keywords.TryGetValue(id, out shared)) p.Keywords[id] = shared = new KeywordType { keywordId = id };
            if (k.price != null) shared.price = k.price;
        }

        public Result getKeywordByKeywordId(long[] ids, ref List<MKeywordInfo> keywords)
        {
            List<MKeywordInfo> list = new List<MKeywordInfo>();
            Result r = Call(p => list.AddRange((ids ?? new long[0]).Select(id => Read(p, id))));
            keywords = list;
            return r;
        }

        public Result getKeywordByAdgroupId(long[] adgroupIds, ref List<MKeywordInfo> keywords)
        {
            List<MKeywordInfo> list = new List<MKeywordInfo>();
            Result r = Call(p => list.AddRange(p.Table("keyword").Where(h => adgroupIds.Contains(((long?)Val(h.Value, "adgroupId")).GetValueOrDefault())).Select(h => Read(p, h.Key))));
            keywords = list;
            return r;
        }

        public Result addKeyword(List<MKeywordInfo> items, ref List<MKeywordInfo> added)
        {
            List<MKeywordInfo> list = new List<MKeywordInfo>();
            Result r = Call(p =>
            {
                foreach (MKeywordInfo k in items ?? new List<MKeywordInfo>())
                {
                    Dictionary<string, object> group = Get(p, "adgroup", k.adgroupId, 90112);
                    if (string.IsNullOrEmpty(k.keyword)) throw new ApiException(90104, "keyword empty");
                    if (p.Table("keyword").Values.Any(h => Equals(Val(h, "adgroupId"), k.adgroupId) && Equals(Val(h, "keyword"), k.keyword))) throw new ApiException(90105, "keyword repeat");
                    long id = ShenmaPlatform.NewId();
                    p.Table("keyword")[id] = new Dictionary<string, object>();
                    k.campaignId = (long?)Val(group, "campaignId");
                    Write(p, id, k);
                    list.Add(Read(p, id));
                }
            });
            added = list;
            return r;
        }

        /// <summary>
        /// Takes the fields that are set on each keyword; answers with the keywords as the platform holds them.
        /// </summary>
        public Result updateKeyword(List<MKeywordInfo> items, ref List<MKeywordInfo> updated)
        {
            List<MKeywordInfo> list = new List<MKeywordInfo>();
            Result r = Call(p =>
            {
                foreach (MKeywordInfo k in items ?? new List<MKeywordInfo>())
                {
                    Get(p, "keyword", k.keywordId, 90113);
                    Write(p, k.keywordId.Value, k);
                    list.Add(Read(p, k.keywordId.Value));
                }
            });
            updated = list;
            return r;
        }

        public Result deleteKeyword(long[] ids)
        {
            return Call(p =>
            {
                foreach (long id in ids ?? new long[0])
                {
                    Get(p, "keyword", id, 90113);
                    p.Table("keyword").Remove(id);
                    p.Keywords.Remove(id);
                }
            });
        }
    }

    public class CreativeService : ServiceBase
    {
        public CreativeService(ShenmaAuthHeader header) : base(header)
        {
        }

        public Result getCreativeByAdgroupId(long[] adgroupIds, ref List<MCreativeInfo> creatives)
        {
            List<MCreativeInfo> list = new List<MCreativeInfo>();
            Result r = Call(p => list.AddRange(p.Table("creative").Values.Where(h => adgroupIds.Contains(((long?)Val(h, "adgroupId")).GetValueOrDefault())).Select(FromFields<MCreativeInfo>)));
            creatives = list;
            return r;
        }

        public Result addCreative(List<MCreativeInfo> items, ref List<MCreativeInfo> added)
        {
            List<MCreativeInfo> list = new List<MCreativeInfo>();
            Result r = Call(p =>
            {
                foreach (MCreativeInfo c in items ?? new List<MCreativeInfo>())
                {
                    Get(p, "adgroup", c.adgroupId, 90112);
                    if (string.IsNullOrEmpty(c.title)) throw new ApiException(90106, "creative title empty");
                    long id = ShenmaPlatform.NewId();
                    Dictionary<string, object> held = new Dictionary<string, object>();
                    Merge(held, c);
                    held["creativeId"] = (long?)id;
                    p.Table("creative")[id] = held;
                    list.Add(FromFields<MCreativeInfo>(held));
                }
            });
            added = list;
            return r;
        }

        public Result updateCreative(List<MCreativeInfo> items, ref List<MCreativeInfo> updated)
        {
            List<MCreativeInfo> list = new List<MCreativeInfo>();
            Result r = Call(p =>
            {
                foreach (MCreativeInfo c in items ?? new List<MCreativeInfo>())
                {
                    Dictionary<string, object> held = Get(p, "creative", c.creativeId, 90114);
                    Merge(held, c);
                    list.Add(FromFields<MCreativeInfo>(held));
                }
            });
            updated = list;
            return r;
        }

        public Result deleteCreative(long[] ids)
        {
            return Call(p =>
            {
                foreach (long id in ids ?? new long[0])
                {
                    Get(p, "creative", id, 90114);
                    p.Table("creative").Remove(id);
                }
            });
        }
    }

    /// <summary>
    /// Sublinks, phones, apps, advanced creatives and products of a group, by kind.
    /// </summary>
    public class MaterialService : ServiceBase
    {
        public MaterialService(ShenmaAuthHeader header) : base(header)
        {
        }

        public Result getMaterialByAdgroupId(string kind, long[] adgroupIds, ref List<MMaterialInfo> materials)
        {
            List<MMaterialInfo> list = new List<MMaterialInfo>();
            Result r = Call(p => list.AddRange(p.Table(kind).Values.Where(h => adgroupIds.Contains(((long?)Val(h, "adgroupId")).GetValueOrDefault())).Select(FromFields<MMaterialInfo>)));
            materials = list;
            return r;
        }

        public Result addMaterial(List<MMaterialInfo> items, ref List<MMaterialInfo> added)
        {
            List<MMaterialInfo> list = new List<MMaterialInfo>();
            Result r = Call(p =>
            {
                foreach (MMaterialInfo m in items ?? new List<MMaterialInfo>())
                {
                    Get(p, "adgroup", m.adgroupId, 90112);
                    long id = ShenmaPlatform.NewId();
                    Dictionary<string, object> held = new Dictionary<string, object>();
                    Merge(held, m);
                    held["materialId"] = (long?)id;
                    p.Table(m.kind)[id] = held;
                    list.Add(FromFields<MMaterialInfo>(held));
                }
            });
            added = list;
            return r;
        }

        public Result updateMaterial(List<MMaterialInfo> items, ref List<MMaterialInfo> updated)
        {
            List<MMaterialInfo> list = new List<MMaterialInfo>();
            Result r = Call(p =>
            {
                foreach (MMaterialInfo m in items ?? new List<MMaterialInfo>())
                {
                    Dictionary<string, object> held = Get(p, m.kind, m.materialId, 90115);
                    Merge(held, m);
                    list.Add(FromFields<MMaterialInfo>(held));
                }
            });
            updated = list;
            return r;
        }

        public Result deleteMaterial(string kind, long[] ids)
        {
            return Call(p =>
            {
                foreach (long id in ids ?? new long[0])
                {
                    Get(p, kind, id, 90115);
                    p.Table(kind).Remove(id);
                }
            });
        }
    }

    /// <summary>
    /// Reports: a report task is made of the keywords the platform holds (no traffic is simulated, so every figure is 0),
    /// is finished at once and is downloaded as a CSV file.
    /// </summary>
    public class ReportingService : ServiceBase
    {
        private static readonly Dictionary<long, string> Reports = new Dictionary<long, string>();

        public ReportingService(ShenmaAuthHeader header) : base(header)
        {
        }

        public Result getReport<T>(T request, ref long reportId)
        {
            long id = ShenmaPlatform.NewId();
            Result r = Call(p =>
            {
                System.Text.StringBuilder csv = new System.Text.StringBuilder("时间,账户ID,推广计划ID,推广单元ID,关键词ID,关键词,展现量,点击量,消费,点击率,平均点击价格\r\n");
                foreach (KeyValuePair<long, Dictionary<string, object>> k in p.Table("keyword"))
                {
                    object group, plan, word;
                    k.Value.TryGetValue("adgroupId", out group);
                    k.Value.TryGetValue("campaignId", out plan);
                    k.Value.TryGetValue("keyword", out word);
                    csv.AppendFormat("{0:yyyy-MM-dd},{1},{2},{3},{4},{5},0,0,0,0,0\r\n", DateTime.Today.AddDays(-1), p.Account.userId, plan, group, k.Key, word);
                }
                lock (Reports) Reports[id] = csv.ToString();
            });
            reportId = id;
            return r;
        }

        public Result getTaskState(long reportId, ref string fileId, ref ReportState state)
        {
            lock (Reports)
            {
                if (!Reports.ContainsKey(reportId)) return Result.Fail(90120, "report not exist");
            }
            fileId = reportId.ToString();
            state = ReportState.FINISHED;
            return Result.Ok();
        }

        public Result getTaskState(long reportId, ref long fileId, ref ReportState state)
        {
            string id = null;
            Result r = getTaskState(reportId, ref id, ref state);
            if (id != null) fileId = long.Parse(id);
            return r;
        }

        public Result download(string fileId, string filePath)
        {
            string content;
            lock (Reports)
            {
                long id;
                if (!long.TryParse(fileId, out id) || !Reports.TryGetValue(id, out content)) return Result.Fail(90121, "file not exist");
            }
            File.WriteAllText(filePath, content, System.Text.Encoding.UTF8);
            return Result.Ok();
        }

        public Result download(long fileId, string filePath)
        {
            return download(fileId.ToString(), filePath);
        }
    }
}

namespace Pro.API.Shenma
{
    [Serializable]
    public class MRegionCodeItem
    {
        public string areacode { get; set; }
        public string areaname { get; set; }
        public string parentareacode { get; set; }
        public string arealevel { get; set; }

        public override string ToString()
        {
            return areaname;
        }
    }

    public class MRegionProvinceItem
    {
        public MRegionCodeItem ProvinceItem { get; set; }
        public List<MRegionCodeItem> CityItems { get; set; }
    }

    /// <summary>
    /// The platform's region table: the whole country ("0"), its provinces (1000, 2000 ..., each ending in 000) and the
    /// cities under a province (its code plus 1..999): its capital, then its other cities of the search page's city list
    /// (032 ShenmaWebRegionManager), and any added.
    /// </summary>
    public static class RegionManagerV3
    {
        public static readonly MRegionCodeItem AllRegionItem = new MRegionCodeItem { areacode = "0", areaname = "全部地域", parentareacode = "-1", arealevel = "0" };

        private static readonly string[] Provinces =
        {
            "北京", "天津", "河北", "山西", "内蒙古", "辽宁", "吉林", "黑龙江", "上海", "江苏", "浙江", "安徽", "福建", "江西", "山东",
            "河南", "湖北", "湖南", "广东", "广西", "海南", "重庆", "四川", "贵州", "云南", "西藏", "陕西", "甘肃", "青海", "宁夏",
            "新疆", "台湾", "香港", "澳门"
        };

        // Each province's capital, its first city.
        private static readonly string[] Capitals =
        {
            "北京", "天津", "石家庄", "太原", "呼和浩特", "沈阳", "长春", "哈尔滨", "上海", "南京", "杭州", "合肥", "福州", "南昌", "济南",
            "郑州", "武汉", "长沙", "广州", "南宁", "海口", "重庆", "成都", "贵阳", "昆明", "拉萨", "西安", "兰州", "西宁", "银川",
            "乌鲁木齐", "台湾", "香港", "澳门"
        };

        private static readonly List<MRegionCodeItem> regions = new List<MRegionCodeItem>();

        static RegionManagerV3()
        {
            regions.Add(AllRegionItem);
            for (int i = 0; i < Provinces.Length; i++)
            {
                int code = (i + 1) * 1000;
                regions.Add(new MRegionCodeItem { areacode = code.ToString(), areaname = Provinces[i], parentareacode = AllRegionItem.areacode, arealevel = "1" });
                regions.Add(new MRegionCodeItem { areacode = (code + 1).ToString(), areaname = Capitals[i], parentareacode = code.ToString(), arealevel = "2" });
                // Its other cities, by the names of the search page's city list, after the capital.
                int next = code + 2;
                foreach (string city in Pro.ProBiddingAd.Shenma.Common.ShenmaWebRegionManager.ProvinceItems.Where(p => p.ProvinceItem.areaname == Provinces[i])
                    .SelectMany(p => p.CityItems).Select(c => c.areaname).Where(n => n != Capitals[i]).Distinct())
                    regions.Add(new MRegionCodeItem { areacode = (next++).ToString(), areaname = city, parentareacode = code.ToString(), arealevel = "2" });
            }
        }

        public static List<MRegionCodeItem> AllRegionList
        {
            get { lock (regions) return regions.ToList(); }
        }

        /// <summary>
        /// Adds (or replaces) a region, e.g. a city under a province.
        /// </summary>
        public static void AddRegion(MRegionCodeItem item)
        {
            lock (regions)
            {
                regions.RemoveAll(r => r.areacode == item.areacode);
                regions.Add(item);
            }
        }

        public static MRegionCodeItem GetRegionItemByCode(string code)
        {
            lock (regions) return regions.FirstOrDefault(r => r.areacode == code);
        }

        public static MRegionCodeItem GetRegionItemByName(string name)
        {
            lock (regions) return regions.FirstOrDefault(r => r.areaname == name);
        }

        public static string GetRegionText(string code)
        {
            MRegionCodeItem item = GetRegionItemByCode(code);
            return item == null ? string.Empty : item.areaname;
        }

        public static string GetRegionText(long code)
        {
            return GetRegionText(code.ToString());
        }

        /// <summary>
        /// The code of a region name; empty when the table has no such name.
        /// </summary>
        public static string GetRegionCode(string name)
        {
            MRegionCodeItem item = GetRegionItemByName(name);
            return item == null ? string.Empty : item.areacode;
        }

        public static List<MRegionCodeItem> GetCityRegionsByCode(string provinceCode)
        {
            lock (regions) return regions.Where(r => r.parentareacode == provinceCode && r.areacode != provinceCode).ToList();
        }

        public static List<MRegionCodeItem> GetCityRegionsByName(string provinceName)
        {
            MRegionCodeItem province = GetRegionItemByName(provinceName);
            return province == null ? new List<MRegionCodeItem>() : GetCityRegionsByCode(province.areacode);
        }
    }
}

namespace Pro.API.Shenma
{
    /// <summary>
    /// Hooks of the API client: FreshAccessTokenDelegate is asked for a new token of an account
    /// (its name, whether to show a dialog) when the platform refuses the held one. The stand-in
    /// platform never refuses a token, so it is only held.
    /// </summary>
    public static class ShenmaAPIEvent
    {
        public static Func<string, bool, bool> FreshAccessTokenDelegate { get; set; }
    }

    /// <summary>
    /// The account's creative formats (templates) the platform offers. The stand-in platform
    /// has none, so the call reads nothing and succeeds.
    /// </summary>
    public static class AccountFormat
    {
        public static Pro.API.Shenma.Model.Result GetTemplateCreative(ShenmaAuthHeader auth, long accountId)
        {
            return new Pro.API.Shenma.Model.Result { Status = Pro.API.Shenma.MyEnum.ResultStatus.SUCCESS, Res = new Pro.API.Shenma.Model.ApiResHeader() };
        }
    }
}
