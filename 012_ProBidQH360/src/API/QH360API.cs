using System;
using System.Collections.Generic;
using System.Linq;
using Jwsem.qh360api.Api;
using Jwsem.qh360api.Common;
using Jwsem.qh360api.InMemory;
using accountInfoRsp = Jwsem.qh360api.Model.accountInfoRsp;
using campaignInfoRsp = Jwsem.qh360api.Model.MCampaignInfo.campaignInfoRsp;
using Pro.API.QH360.Model;
using Level = Pro.API.QH360.MyEnum.Level;
using ReportDeviceType = Pro.API.QH360.MyEnum.ReportDeviceType;
using ResultStatus = Pro.API.QH360.MyEnum.ResultStatus;

namespace Pro.API.QH360
{
    /// <summary>
    /// Who calls the 360 API: the program's key, and the tokens a sign-in handed out.
    /// </summary>
    public class QH360AuthHeader : IAuthHeader
    {
        public string apiKey { get; set; }
        public string apiSecretID { get; set; }
        public string appId { get; set; }
        public string accessToken { get; set; }
        public string sessionToken { get; set; }

        internal APIAuthHeader ToSdkHeader()
        {
            return new APIAuthHeader { accessToken = accessToken };
        }
    }

    /// <summary>
    /// Base of the 360 API clients: turns the platform's answer into a Result.
    /// </summary>
    public abstract class APIBase
    {
        public QH360AuthHeader AuthHeader { get; set; }

        protected APIBase(IAuthHeader header)
        {
            AuthHeader = header as QH360AuthHeader ?? new QH360AuthHeader();
        }

        protected static Result ToResult(APIResultBase answer)
        {
            Result result = new Result { ResultCode = answer.resultCode, QuotaRemain = answer.quotaRemain, Status = ResultStatus.正常 };
            if (answer.failures != null && answer.failures.Count > 0)
            {
                result.Status = ResultStatus.失败;
                result.Failures = answer.failures.Select(f => new Failure { code = f.code, message = f.message }).ToArray();
            }
            return result;
        }
    }

    /// <summary>
    /// 账户信息
    /// </summary>
    public class APIAccount : APIBase
    {
        public APIAccount(QH360AuthHeader header) : base(header) { }

        public Result getInfo(ref MAccountInfo info)
        {
            APIResult<accountInfoRsp> answer = new AccountService(AuthHeader.ToSdkHeader()).getInfo();
            Result result = ToResult(answer);
            if (result.Failures == null && answer.body != null)
                info = new MAccountInfo { uid = answer.body.id, userName = answer.body.userName, balance = answer.body.balance };
            return result;
        }
    }

    /// <summary>
    /// 推广计划
    /// </summary>
    public class APICampaign : APIBase
    {
        public APICampaign(QH360AuthHeader header) : base(header) { }

        public Result getInfoByIdList(long[] idList, ref List<QH360MCampaign> campaigns)
        {
            APIResult<campaignInfoRsp> answer = new CampaignService(AuthHeader.ToSdkHeader()).getInfoByIdList(idList?.ToList());
            if (answer.body != null)
                campaigns = answer.body.campaignList.Select(c => new QH360MCampaign { id = c.id, name = c.name }).ToList();
            return ToResult(answer);
        }
    }

    /// <summary>
    /// 报告: the platform's report rows of the signed-in account, summed per day (and province).
    /// </summary>
    public partial class APIReport : APIBase
    {
        public const int PageSize = 500;

        public APIReport(IAuthHeader header) : base(header) { }

        private List<PlatformReportRow> Rows(DateTime start, DateTime end, string level, long[] idList, string region, APIResultBase answer)
        {
            PlatformAccount account = QH360Platform.Authenticate(AuthHeader.accessToken);
            if (account == null)
            {
                answer.Fail(QH360Platform.ErrorTokenInvalid, "token invalid");
                return new List<PlatformReportRow>();
            }
            answer.quotaRemain = account.Quota;
            IEnumerable<PlatformReportRow> rows = QH360Platform.ReportRows(account.Id, start, end);
            if (level == Level.Plan.ToString() && idList != null && idList.Length > 0)
                rows = rows.Where(r => idList.Contains(CampaignOf(r.KeywordId)));
            if (!string.IsNullOrEmpty(region))
                rows = rows.Where(r => r.Province == region);
            return rows.ToList();
        }

        private static long CampaignOf(long keywordId)
        {
            PlatformKeyword keyword = QH360Platform.Keyword(keywordId);
            PlatformGroup group = keyword == null ? null : QH360Platform.Group(keyword.GroupId);
            return group == null ? 0 : group.CampaignId;
        }

        private List<MReportRegion> RegionRows(DateTime start, DateTime end, string level, long[] idList, string region, APIResultBase answer)
        {
            return Rows(start, end, level, idList, region, answer)
                .GroupBy(r => new { r.Date.Date, r.Province })
                .OrderBy(g => g.Key.Date).ThenBy(g => g.Key.Province)
                .Select(g => new MReportRegion { date = g.Key.Date, province = g.Key.Province, views = g.Sum(r => r.Views), clicks = g.Sum(r => r.Clicks), totalCost = g.Sum(r => r.TotalCost) })
                .ToList();
        }

        public Result accountDaily(DateTime startDate, DateTime endDate, ReportDeviceType device, ref List<MReportApiAccount> rows)
        {
            APIResultBase answer = new APIResultBase();
            string type = device == ReportDeviceType.TOTAL ? string.Empty : device.ToString().ToLowerInvariant();
            rows = Rows(startDate, endDate, Level.Account.ToString(), null, null, answer)
                .Where(r => type.Length == 0 || string.Equals(r.Device, type, StringComparison.OrdinalIgnoreCase))
                .GroupBy(r => r.Date.Date).OrderBy(g => g.Key)
                .Select(g => new MReportApiAccount { date = g.Key, type = type, views = g.Sum(r => r.Views), clicks = g.Sum(r => r.Clicks), totalCost = g.Sum(r => r.TotalCost) })
                .ToList();
            return ToResult(answer);
        }

        public Result regionCount(DateTime startDate, DateTime endDate, string level, long[] idList, string region, out int totalNumber, out int totalPage)
        {
            APIResultBase answer = new APIResultBase();
            totalNumber = RegionRows(startDate, endDate, level, idList, region, answer).Count;
            totalPage = (totalNumber + PageSize - 1) / PageSize;
            return ToResult(answer);
        }

        /// <summary>
        /// One page (from 1) of the region report.
        /// </summary>
        public Result region(DateTime startDate, DateTime endDate, string level, long[] idList, string region, int page, out List<MReportRegion> rows)
        {
            APIResultBase answer = new APIResultBase();
            rows = RegionRows(startDate, endDate, level, idList, region, answer).Skip(Math.Max(page - 1, 0) * PageSize).Take(PageSize).ToList();
            return ToResult(answer);
        }
    }
}
