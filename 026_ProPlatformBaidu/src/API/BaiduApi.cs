using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Pro.API.Baidu.Model;
using Pro.API.Baidu.MyEnum;
using StandIns.Baidu;

namespace Pro.API
{
    /// <summary>The developer tokens the API calls carry (settings; empty until set).</summary>
    public static class TokenLibrary
    {
        public static string BaiduToken = string.Empty;
        public static List<string> Tokens = new List<string>();
        public static string SogouUserToken = string.Empty;
    }
}

namespace Pro.API.Baidu
{
    /// <summary>The sign-in of every call to the Baidu platform.</summary>
    public class BaiduAuthHeader : IAuthHeader
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public string Target { get; set; }
        public string AccessToken { get; set; }

        internal bool Logon()
        {
            return BaiduAdPlatform.Logon(Username, Password);
        }
    }

    /// <summary>The failure of a ranking or account call, by code and message.</summary>
    public class MyFailure
    {
        public int Code { get; set; }
        public string Message { get; set; }
        public override string ToString() { return Code + " " + Message; }
    }

    /// <summary>Header of a ranking or account call's answer: Failures stays null on success.</summary>
    public class MyResHeader
    {
        public List<MyFailure> Failures { get; set; }

        internal static MyResHeader Check(BaiduAuthHeader header)
        {
            MyResHeader res = new MyResHeader();
            if (header == null || !header.Logon())
            {
                res.Failures = new List<MyFailure> { new MyFailure { Code = 8101, Message = "用户名或密码错误" } };
            }
            return res;
        }
    }

    /// <summary>The search preview (ranking) service: the ads the search shows for the keywords.</summary>
    public static class ServiceRank
    {
        public static MyResHeader GetPreview(BaiduAuthHeader header, string[] keywords, int device, int region, int page, int display, int order, out RankService.PreviewInfo[] previewInfos)
        {
            previewInfos = null;
            MyResHeader res = MyResHeader.Check(header);
            if (res.Failures == null)
            {
                previewInfos = keywords.Select(k => new RankService.PreviewInfo
                {
                    keyword = k,
                    device = device,
                    region = region,
                    displayUrls = BaiduAdPlatform.GetPreview(k, device).ToArray()
                }).ToArray();
            }
            return res;
        }
    }

    /// <summary>The account service of the platform's older API.</summary>
    public class ServiceAccount
    {
        private readonly BaiduAuthHeader header;

        public ServiceAccount(IAuthHeader header)
        {
            this.header = header as BaiduAuthHeader;
        }

        public MyResHeader GetAccountInfo(string[] fields, ref AccountService.AccountInfoType info)
        {
            MyResHeader res = MyResHeader.Check(header);
            if (res.Failures == null)
            {
                MAccountInfo account = BaiduAdPlatform.Get<MAccountInfo>(header.Username).FirstOrDefault();
                if (account == null)
                {
                    res.Failures = new List<MyFailure> { new MyFailure { Code = 8202, Message = "账户不存在" } };
                    return res;
                }
                info = new AccountService.AccountInfoType { userid = account.userId, balance = account.balance ?? 0 };
            }
            return res;
        }
    }

    /// <summary>The report service of the platform's older API: day rows of the account.</summary>
    public class ServiceReport
    {
        private readonly BaiduAuthHeader header;

        public ServiceReport(IAuthHeader header)
        {
            this.header = header as BaiduAuthHeader;
        }

        public MyResHeader GetRealTimeData(ReportService.RealTimeRequestType request, ref ReportService.RealTimeResultType[] rows)
        {
            MyResHeader res = MyResHeader.Check(header);
            if (res.Failures == null)
            {
                int device = request.deviceSpecified ? request.device : 0;
                rows = BaiduAdPlatform.GetReportRows(header.Username, request.reportType, device, request.startDate, request.endDate)
                    .Select(r => new ReportService.RealTimeResultType
                    {
                        date = r.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                        KPIs = V4API.V4_ReportService.Kpis(r, request.performanceData)
                    }).ToArray();
            }
            return res;
        }
    }
}

namespace Pro.API.Baidu.AccountService
{
    public class AccountInfoType
    {
        public long userid { get; set; }
        public double balance { get; set; }
    }
}

namespace Pro.API.Baidu.ReportService
{
    public class RealTimeRequestType
    {
        public string[] performanceData { get; set; }
        public DateTime startDate { get; set; }
        public DateTime endDate { get; set; }
        public int levelOfDetails { get; set; }
        public int reportType { get; set; }
        public int statRange { get; set; }
        public int unitOfTime { get; set; }
        public int device { get; set; }
        public bool statRangeSpecified { get; set; }
        public bool deviceSpecified { get; set; }
        public bool unitOfTimeSpecified { get; set; }
    }

    public class RealTimeResultType
    {
        public string date { get; set; }
        public string[] KPIs { get; set; }
    }
}

namespace Pro.API.Baidu.RankService
{
    /// <summary>The ads the search shows for one keyword, in rank order.</summary>
    public class PreviewInfo
    {
        public string keyword { get; set; }
        public int device { get; set; }
        public int region { get; set; }
        public string[] displayUrls { get; set; }
    }
}

namespace Pro.API.Baidu.MyEnum
{
    public enum ResultStatus
    {
        Succeed = 0, Failed = 1, PartFailed = 2,
        SUCCEED = Succeed, SUCCESS = Succeed
    }
}

namespace Pro.API.Baidu.Model
{
    public class Failure
    {
        public int code { get; set; }
        public string message { get; set; }
        public override string ToString() { return message; }
    }

    public class ResHeader
    {
        public string desc { get; set; }
        public Failure[] failures { get; set; } = new Failure[0];
    }

    /// <summary>The answer header of a V4 call.</summary>
    public class Result
    {
        public ResultStatus Status { get; set; }
        public ResHeader Res { get; set; } = new ResHeader();
        public bool Successed { get { return Status == ResultStatus.Succeed; } }
        public List<Failure> Failures { get { return Res.failures.ToList(); } }

        internal static Result Succeed() { return new Result { Status = ResultStatus.Succeed, Res = new ResHeader { desc = "success" } }; }
        internal static Result Fail(int code, string message)
        {
            return new Result { Status = ResultStatus.Failed, Res = new ResHeader { desc = "failure", failures = new[] { new Failure { code = code, message = message } } } };
        }
    }

    public enum EAccountField
    {
        userId, balance, cost, payment, budgetType, budget, regionTarget, excludeIp, openDomains, regDomain,
        budgetOfflineTime, weeklyBudget, userStat, isDynamicCreative, dynamicCreativeParam
    }

    public class OfflineTimeType
    {
        public int flag { get; set; }
        public DateTime time { get; set; }
    }

    public class ScheduleType
    {
        public long weekDay { get; set; }
        public long startHour { get; set; }
        public long endHour { get; set; }
    }

    /// <summary>An account as the platform holds it; a field left null is not changed by an update.</summary>
    public class MAccountInfo
    {
        public long userId { get; set; }
        public double? balance { get; set; }
        public double? cost { get; set; }
        public double? payment { get; set; }
        public int? budgetType { get; set; }
        public double? budget { get; set; }
        public int[] regionTarget { get; set; }
        public string[] excludeIp { get; set; }
        public string[] openDomains { get; set; }
        public string regDomain { get; set; }
        public List<OfflineTimeType> budgetOfflineTime { get; set; }
        public double[] weeklyBudget { get; set; }
        public int? userStat { get; set; }
        public bool? isDynamicCreative { get; set; }
        public string dynamicCreativeParam { get; set; }
    }

    public class MCampaignInfo
    {
        public long campaignId { get; set; }
        public string campaignName { get; set; }
        public double? budget { get; set; }
        public int[] regionTarget { get; set; }
        public string[] excludeIp { get; set; }
        public string[] negativeWords { get; set; }
        public string[] exactNegativeWords { get; set; }
        public List<ScheduleType> schedule { get; set; }
        public List<OfflineTimeType> budgetOfflineTime { get; set; }
        public int? showProb { get; set; }
        public int? device { get; set; }
        public double? priceRatio { get; set; }
        public double? pcPriceRatio { get; set; }
        public int? bidPrefer { get; set; }
        public bool? pause { get; set; }
        public int? status { get; set; }
        public bool? isDynamicCreative { get; set; }
        public int? campaignType { get; set; }
    }

    public class MAdgroupInfo
    {
        public long adgroupId { get; set; }
        public long? campaignId { get; set; }
        public string adgroupName { get; set; }
        public double? maxPrice { get; set; }
        public string[] negativeWords { get; set; }
        public string[] exactNegativeWords { get; set; }
        public bool? pause { get; set; }
        public int? status { get; set; }
        public double? priceRatio { get; set; }
        public double? pcPriceRatio { get; set; }
    }

    public class MKeywordInfo
    {
        public long keywordId { get; set; }
        public long? adgroupId { get; set; }
        public string keyword { get; set; }
        public double? price { get; set; }
        public string pcDestinationUrl { get; set; }
        public string mobileDestinationUrl { get; set; }
        public int? matchType { get; set; }
        public int? phraseType { get; set; }
        public bool? pause { get; set; }
        public int? status { get; set; }
        public int? pcQuality { get; set; }
        public int? mobileQuality { get; set; }
    }

    public class MCreativeInfo
    {
        public long creativeId { get; set; }
        public long? adgroupId { get; set; }
        public string title { get; set; }
        public string description1 { get; set; }
        public string description2 { get; set; }
        public string pcDestinationUrl { get; set; }
        public string pcDisplayUrl { get; set; }
        public string mobileDestinationUrl { get; set; }
        public string mobileDisplayUrl { get; set; }
        public bool? pause { get; set; }
        public int? status { get; set; }
        public int? devicePreference { get; set; }
    }

    /// <summary>A request for a report: dates as "yyyy-MM-dd HH:mm:ss.fff", the figures wanted, the kind and device.</summary>
    public class ReportRequestType
    {
        public string startDate { get; set; }
        public string endDate { get; set; }
        public int levelOfDetails { get; set; }
        public string[] performanceData { get; set; }
        public int reportType { get; set; }
        public int device { get; set; }
        public int unitOfTime { get; set; }
        public long[] statIds { get; set; }
    }

    public class RealTimeAndPairRequestType : ReportRequestType
    {
    }

    /// <summary>One row of a report: the figures in the order of the request's performanceData.</summary>
    public class RealTimeResultType
    {
        public long ID { get; set; }
        public long[] relatedIds { get; set; }
        public string[] name { get; set; }
        public string date { get; set; }
        public string[] kpis { get; set; }
    }
}

namespace Pro.API.Baidu.V4API
{
    /// <summary>
    /// Base of the V4 services: each call signs in with the header, then reads or changes what the
    /// platform holds for that account.
    /// </summary>
    public abstract class V4ServiceBase
    {
        protected readonly BaiduAuthHeader Header;
        protected V4ServiceBase(BaiduAuthHeader header) { this.Header = header; }

        protected Result Logon()
        {
            return Header != null && Header.Logon() ? Result.Succeed() : Result.Fail(8101, "用户名或密码错误");
        }

        protected List<T> Held<T>() { return BaiduAdPlatform.Get<T>(Header.Username); }

        /// <summary>Sets on target every field the source gives (not null).</summary>
        protected static void Merge<T>(T target, T source)
        {
            foreach (var p in typeof(T).GetProperties())
            {
                object v = p.GetValue(source);
                if (v != null && p.CanWrite) p.SetValue(target, v);
            }
        }

        /// <summary>Updates the held objects that match the sent ones by id; an unknown id fails the call.</summary>
        protected Result Update<T>(List<T> sent, Func<T, long> id, ref List<T> updated)
        {
            Result result = Logon();
            if (!result.Successed) return result;
            List<T> held = Held<T>();
            List<T> done = new List<T>();
            foreach (T item in sent)
            {
                T match = held.FirstOrDefault(h => id(h) == id(item));
                if (match == null) return Result.Fail(901, "对象不存在: " + id(item));
                BaiduAdPlatform.Change(Header.Username, () => Merge(match, item));
                done.Add(match);
            }
            updated = done;
            return result;
        }
    }

    public class V4_AccountService : V4ServiceBase
    {
        public V4_AccountService(BaiduAuthHeader header) : base(header) { }

        public Result getAccountInfo(ref List<MAccountInfo> accounts, params EAccountField[] fields)
        {
            Result result = Logon();
            if (result.Successed)
            {
                accounts = Held<MAccountInfo>();
            }
            return result;
        }

        public Result updateAccountInfo(MAccountInfo account)
        {
            Result result = Logon();
            if (result.Successed)
            {
                MAccountInfo held = Held<MAccountInfo>().FirstOrDefault();
                if (held == null) return Result.Fail(8202, "账户不存在");
                BaiduAdPlatform.Change(Header.Username, () => Merge(held, account));
            }
            return result;
        }
    }

    public class V4_CampaignService : V4ServiceBase
    {
        public V4_CampaignService(BaiduAuthHeader header) : base(header) { }

        public Result getAllCampaign(ref List<MCampaignInfo> campaigns)
        {
            Result result = Logon();
            if (result.Successed) campaigns = Held<MCampaignInfo>();
            return result;
        }

        public Result getCampaignByCampaignId(List<long> campaignIds, ref List<MCampaignInfo> campaigns)
        {
            Result result = Logon();
            if (result.Successed) campaigns = Held<MCampaignInfo>().Where(c => campaignIds.Contains(c.campaignId)).ToList();
            return result;
        }

        public Result updateCampaign(List<MCampaignInfo> campaigns, ref List<MCampaignInfo> updated)
        {
            return Update(campaigns, c => c.campaignId, ref updated);
        }
    }

    public class V4_AdgroupService : V4ServiceBase
    {
        public V4_AdgroupService(BaiduAuthHeader header) : base(header) { }

        public Result getAdgroupByCampaignId(List<long> campaignIds, ref List<MAdgroupInfo> adgroups)
        {
            Result result = Logon();
            if (result.Successed) adgroups = Held<MAdgroupInfo>().Where(a => campaignIds.Contains(a.campaignId ?? 0)).ToList();
            return result;
        }

        public Result getAdgroupByAdgroupId(List<long> adgroupIds, ref List<MAdgroupInfo> adgroups)
        {
            Result result = Logon();
            if (result.Successed) adgroups = Held<MAdgroupInfo>().Where(a => adgroupIds.Contains(a.adgroupId)).ToList();
            return result;
        }

        public Result updateAdgroup(List<MAdgroupInfo> adgroups, ref List<MAdgroupInfo> updated)
        {
            return Update(adgroups, a => a.adgroupId, ref updated);
        }
    }

    public class V4_KeywordService : V4ServiceBase
    {
        public V4_KeywordService(BaiduAuthHeader header) : base(header) { }

        public Result getKeywordByAdgroupId(List<long> adgroupIds, ref List<MKeywordInfo> keywords)
        {
            Result result = Logon();
            if (result.Successed) keywords = Held<MKeywordInfo>().Where(k => adgroupIds.Contains(k.adgroupId ?? 0)).ToList();
            return result;
        }

        public Result getKeywordByKeywordId(List<long> keywordIds, ref List<MKeywordInfo> keywords)
        {
            Result result = Logon();
            if (result.Successed) keywords = Held<MKeywordInfo>().Where(k => keywordIds.Contains(k.keywordId)).ToList();
            return result;
        }

        /// <summary>Sets the given fields (price ...) of the keywords; the platform ranks by the new price at once.</summary>
        public Result updateKeyword(List<MKeywordInfo> keywords, ref List<MKeywordInfo> updated)
        {
            return Update(keywords, k => k.keywordId, ref updated);
        }
    }

    public class V4_CreativeService : V4ServiceBase
    {
        public V4_CreativeService(BaiduAuthHeader header) : base(header) { }

        public Result getCreativeByAdgroupId(List<long> adgroupIds, ref List<MCreativeInfo> creatives)
        {
            Result result = Logon();
            if (result.Successed) creatives = Held<MCreativeInfo>().Where(c => adgroupIds.Contains(c.adgroupId ?? 0)).ToList();
            return result;
        }
    }

    /// <summary>
    /// Reports: the platform's rows of the kind and device, dated within the request's range. A
    /// professional report is written to a CSV file under the temp folder and handed out by its url.
    /// </summary>
    public class V4_ReportService : V4ServiceBase
    {
        private static readonly Dictionary<string, string> reportFiles = new Dictionary<string, string>();

        public V4_ReportService(BaiduAuthHeader header) : base(header) { }

        internal static string[] Kpis(BaiduReportRow row, string[] names)
        {
            return (names ?? new string[0]).Select(k => (row.Kpis.ContainsKey(k) ? row.Kpis[k] : 0).ToString(CultureInfo.InvariantCulture)).ToArray();
        }

        private List<RealTimeResultType> Select(ReportRequestType request)
        {
            DateTime start = DateTime.Parse(request.startDate, CultureInfo.InvariantCulture);
            DateTime end = DateTime.Parse(request.endDate, CultureInfo.InvariantCulture);
            return BaiduAdPlatform.GetReportRows(Header.Username, request.reportType, request.device, start, end)
                .Select(r => new RealTimeResultType
                {
                    ID = r.Id,
                    relatedIds = r.RelatedIds,
                    name = r.Names,
                    date = r.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                    kpis = Kpis(r, request.performanceData)
                }).ToList();
        }

        public Result getRealTimeData(ReportRequestType request, ref List<RealTimeResultType> rows)
        {
            Result result = Logon();
            if (result.Successed) rows = Select(request);
            return result;
        }

        public Result getProfessionalReportId(ReportRequestType request, ref string reportId)
        {
            Result result = Logon();
            if (!result.Successed) return result;
            List<RealTimeResultType> rows = Select(request);
            reportId = Guid.NewGuid().ToString("N");
            string path = Path.Combine(Path.GetTempPath(), "baidu_report_" + reportId + ".csv");
            List<string> lines = new List<string> { string.Join(",", new[] { "date", "id", "name" }.Concat(request.performanceData ?? new string[0])) };
            lines.AddRange(rows.Select(r => string.Join(",", new[] { r.date, r.ID.ToString(), string.Join("|", r.name ?? new string[0]) }.Concat(r.kpis))));
            File.WriteAllLines(path, lines);
            lock (reportFiles) { reportFiles[reportId] = path; }
            return result;
        }

        /// <summary>State 3 means the report is ready.</summary>
        public Result getReportState(string reportId, ref int state)
        {
            Result result = Logon();
            if (result.Successed)
            {
                lock (reportFiles) { state = reportFiles.ContainsKey(reportId) ? 3 : 0; }
            }
            return result;
        }

        public Result getReportFileUrl(string reportId, ref string url)
        {
            Result result = Logon();
            if (!result.Successed) return result;
            lock (reportFiles)
            {
                string path;
                if (!reportFiles.TryGetValue(reportId, out path)) return Result.Fail(903, "报告不存在: " + reportId);
                url = new Uri(path).AbsoluteUri;
            }
            return result;
        }
    }
}
