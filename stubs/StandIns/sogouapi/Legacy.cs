// Stand-in for the Sogou ad platform SDK client, web-service style (Jwsem.sogouapi.Sougou.* / Sogou.* types and the
// Service* classes): the same in-memory SogouPlatform behind it.
using System;
using System.Collections.Generic;
using System.Linq;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.MyEnum;
using M = Jwsem.sogouapi.Model;

namespace Jwsem.sogouapi.Common
{
    public partial class ApiResultHeader
    {
        public bool IsFail
        {
            get { return status != ResultStatus.Success; }
        }
    }

    public partial class SogouAuthHeader
    {
        /// <summary>
        /// The web-service calls take the same account's credentials as the REST ones.
        /// </summary>
        public static implicit operator SogouAuthHeader(ApiHeader header)
        {
            return header == null ? null : new SogouAuthHeader(header.UserName, header.Password, header.Token);
        }

        internal ApiHeader ToApiHeader()
        {
            return new ApiHeader { UserName = username, Password = password, Token = token };
        }
    }
}

namespace Jwsem.sogouapi.Sougou.AccountService
{
    public class AccountInfoType
    {
        public long accountid { get; set; }
        public bool accountidSpecified { get; set; }
        public double balance { get; set; }
        public double totalCost { get; set; }
        public double totalPay { get; set; }
        public double budget { get; set; }
        public bool budgetSpecified { get; set; }
        public int[] regions { get; set; }
        public string[] domains { get; set; }
    }
}

namespace Jwsem.sogouapi.Sougou.CpcPlanService
{
    public class CpcPlanType
    {
        public long cpcPlanId { get; set; }
        public bool cpcPlanIdSpecified { get; set; }
        public string cpcPlanName { get; set; }
        public double budget { get; set; }
        public bool budgetSpecified { get; set; }
        public bool pause { get; set; }
        public bool pauseSpecified { get; set; }
        public int status { get; set; }
    }
}

namespace Jwsem.sogouapi.Sogou.CpcService
{
    public class CpcType
    {
        public long cpcId { get; set; }
        public bool cpcIdSpecified { get; set; }
        public long cpcGrpId { get; set; }
        public string cpc { get; set; }
        public double price { get; set; }
        public bool priceSpecified { get; set; }
        public string visitUrl { get; set; }
        public string mobileVisitUrl { get; set; }
        public int matchType { get; set; }
        public bool matchTypeSpecified { get; set; }
        public bool pause { get; set; }
        public bool pauseSpecified { get; set; }
        public int status { get; set; }
    }
}

namespace Jwsem.sogouapi.Sougou.ReportService
{
    public class ReportRequestType
    {
        public string[] performanceData { get; set; }
        public DateTime startDate { get; set; }
        public DateTime endDate { get; set; }
        public bool idOnly { get; set; }
        public bool idOnlySpecified { get; set; }
        public int levelOfDetails { get; set; }
        public bool levelOfDetailsSpecified { get; set; }
        public int reportType { get; set; }
        public int unitOfTime { get; set; }
        public bool unitOfTimeSpecified { get; set; }
        public int statRange { get; set; }
        public bool statRangeSpecified { get; set; }
        public long[] statIds { get; set; }
    }

    /// <summary>
    /// getReportId answers the report id in FileInfo, getReportPath the file's address.
    /// </summary>
    public class getReportDownloadFile
    {
        public string FileInfo { get; set; }
    }

    public class getReportDownloadFileStatus
    {
        public EGeneratedStaus status { get; set; }
    }
}

namespace Jwsem.sogouapi.Api
{
    using Jwsem.sogouapi.Sougou.AccountService;
    using Jwsem.sogouapi.Sougou.CpcPlanService;
    using Jwsem.sogouapi.Sogou.CpcService;
    using Jwsem.sogouapi.Sougou.ReportService;

    public class ServiceAccount
    {
        private readonly AccountService inner;

        public ServiceAccount(SogouAuthHeader header)
        {
            inner = new AccountService(header == null ? null : header.ToApiHeader());
        }

        public ApiResult<AccountInfoType> getAccountInfo()
        {
            return Map(inner.getAccountInfo(false));
        }

        public ApiResult<AccountInfoType> updateAccountInfo(AccountInfoType info)
        {
            M.AccountInfoType sent = new M.AccountInfoType();
            if (info.budgetSpecified) sent.budget = info.budget;
            if (info.regions != null) sent.regions = info.regions.ToList();
            return Map(inner.updateAccountInfo(sent));
        }

        private static ApiResult<AccountInfoType> Map(ApiResult<M.AccountInfoType> r)
        {
            ApiResult<AccountInfoType> result = new ApiResult<AccountInfoType> { header = r.header };
            if (r.body != null)
                result.body = new AccountInfoType
                {
                    accountid = r.body.accountid ?? 0,
                    balance = r.body.balance ?? 0,
                    totalCost = r.body.totalCost ?? 0,
                    totalPay = r.body.totalPay ?? 0,
                    budget = r.body.budget ?? 0,
                    regions = r.body.regions == null ? null : r.body.regions.ToArray(),
                    domains = r.body.domains == null ? null : r.body.domains.ToArray()
                };
            return result;
        }
    }

    public class ServiceCpcPlan
    {
        private readonly CpcPlanService inner;

        public ServiceCpcPlan(SogouAuthHeader header)
        {
            inner = new CpcPlanService(header == null ? null : header.ToApiHeader());
        }

        public ApiResult<List<CpcPlanType>> updateCpcPlan(List<CpcPlanType> plans)
        {
            M.cpcPlanUpdateCpcPlanReq req = new M.cpcPlanUpdateCpcPlanReq
            {
                cpcPlanTypes = plans.Select(p => new M.cpcPlanType
                {
                    cpcPlanId = p.cpcPlanId,
                    budget = p.budgetSpecified ? p.budget : (double?)null,
                    pause = p.pauseSpecified ? p.pause : (bool?)null
                }).ToList()
            };
            ApiResult<M.cpcPlanUpdateCpcPlanRsp> r = inner.updateCpcPlan(req);
            return new ApiResult<List<CpcPlanType>>
            {
                header = r.header,
                body = r.body == null ? null : r.body.cpcPlanTypes.Select(p => new CpcPlanType
                {
                    cpcPlanId = p.cpcPlanId ?? 0, cpcPlanName = p.cpcPlanName, budget = p.budget ?? 0, pause = p.pause ?? false, status = p.status ?? 0
                }).ToList()
            };
        }
    }

    public class ServiceCpc
    {
        private readonly CpcService inner;

        public ServiceCpc(SogouAuthHeader header)
        {
            inner = new CpcService(header == null ? null : header.ToApiHeader());
        }

        public ApiResult<List<CpcType>> updateCpc(List<CpcType> cpcs)
        {
            M.cpcUpdateCpcReq req = new M.cpcUpdateCpcReq
            {
                cpcTypes = cpcs.Select(c => new M.cpcType
                {
                    cpcId = c.cpcId,
                    price = c.priceSpecified ? c.price : (double?)null,
                    matchType = c.matchTypeSpecified ? c.matchType : (int?)null,
                    pause = c.pauseSpecified ? c.pause : (bool?)null,
                    visitUrl = c.visitUrl,
                    mobileVisitUrl = c.mobileVisitUrl
                }).ToList()
            };
            ApiResult<M.cpcUpdateCpcRsp> r = inner.updateCpc(req);
            return new ApiResult<List<CpcType>>
            {
                header = r.header,
                body = r.body == null ? null : r.body.cpcTypes.Select(c => new CpcType
                {
                    cpcId = c.cpcId, cpcGrpId = c.cpcGrpId, cpc = c.cpc, price = c.price ?? 0, visitUrl = c.visitUrl, mobileVisitUrl = c.mobileVisitUrl,
                    matchType = c.matchType ?? 0, pause = c.pause ?? false, status = c.status ?? 0
                }).ToList()
            };
        }
    }

    public class ServiceReport
    {
        private readonly ReportService inner;

        public ServiceReport(SogouAuthHeader header)
        {
            inner = new ReportService(header == null ? null : header.ToApiHeader());
        }

        public ApiResult<getReportDownloadFile> getReportId(ReportRequestType request)
        {
            ApiResult<M.reportGetReportIdRsp> r = inner.getReportId(new M.reportGetReportIdReq
            {
                performanceData = request.performanceData == null ? null : request.performanceData.ToList(),
                startDate = request.startDate,
                endDate = request.endDate,
                reportType = (M.EGenReportType)request.reportType,
                unitOfTime = request.unitOfTime == 4 ? EUnitOfTime.Day : EUnitOfTime.Hour
            });
            return new ApiResult<getReportDownloadFile> { header = r.header, body = r.body == null ? null : new getReportDownloadFile { FileInfo = r.body.reportId } };
        }

        public ApiResult<getReportDownloadFileStatus> getReportState(string reportId)
        {
            ApiResult<M.reportGetReportStateRsp> r = inner.getReportState(new M.reportGetReportStateReq { reportId = reportId });
            return new ApiResult<getReportDownloadFileStatus> { header = r.header, body = r.body == null ? null : new getReportDownloadFileStatus { status = r.body.isGenerated } };
        }

        public ApiResult<getReportDownloadFile> getReportPath(string reportId)
        {
            ApiResult<M.reportGetReportPathRsp> r = inner.getReportPath(new M.reportGetReportPathReq { reportId = reportId });
            return new ApiResult<getReportDownloadFile> { header = r.header, body = r.body == null ? null : new getReportDownloadFile { FileInfo = r.body.reportPath } };
        }
    }
}
