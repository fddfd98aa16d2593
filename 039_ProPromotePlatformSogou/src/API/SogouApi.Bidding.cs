using System;
using System.Collections.Generic;
using System.Linq;
using Jwsem.sogouapi.Model;

// The calls of the Sogou desktop bidding (033) and report sync (045) in the program's Sogou API client layer (beside
// SogouApi.cs): keyword, plan and group reads and price updates, account update and reports; each call hands on
// to the Sogou SDK client (Jwsem.sogouapi).

namespace Pro.API.Sogou
{
    /// <summary>
    /// A keyword's status on the platform, as the bid instance (033 GetVerifyKeyword) names them: the codes 016 reads
    /// (SogouEnum.OnlineStatus: 35 有效, 31 审核拒绝, 32 暂停, 33 审核中, 34 搜索无效, 36 计算机搜索无效, 37 移动搜索无效).
    /// The instance bids a valid keyword (unqualified) in both ways, one under review (qualifying) only on PC and
    /// one whose search is invalid (qualifieding) only on mobile.
    /// </summary>
    public enum CpcStatusType
    {
        unqualified = 35,
        enabled = 31,
        pause = 32,
        qualifying = 33,
        qualifieding = 34,
        expired = 36,
        deleted = 37
    }

    /// <summary>
    /// A plan's status on the platform (016's codes: 11 有效, 12 暂停投放, 13 预算撞线).
    /// </summary>
    public enum StatusType
    {
        normal = 11,
        pause = 12,
        updateFail = 13
    }

    /// <summary>
    /// A group's status on the platform (016's codes: 21 有效, 22 暂停投放, 23 推广计划暂停).
    /// </summary>
    public enum CpcGrpStatusType
    {
        normal = 21,
        pause = 22,
        offline = 23
    }

    /// <summary>
    /// Order of a keyword read (none keeps the platform's).
    /// </summary>
    public enum SortBy
    {
        none = 0
    }
}

namespace Pro.API.Sogou.CpcService
{
    public class CpcType
    {
        public long cpcId { get; set; }
        public bool cpcIdSpecified { get; set; }
        public long cpcGrpId { get; set; }
        public string cpc { get; set; }
        public double price { get; set; }
        public bool priceSpecified { get; set; }
        public int matchType { get; set; }
        public bool matchTypeSpecified { get; set; }
        public bool pause { get; set; }
        public bool pauseSpecified { get; set; }
        public int status { get; set; }
        public double cpcQuality { get; set; }
        public double mobileQuality { get; set; }
        public string visitUrl { get; set; }
        public string mobileVisitUrl { get; set; }
    }
}

namespace Pro.API.Sogou.CpcPlanService
{
    public class CpcPlanType
    {
        public long cpcPlanId { get; set; }
        public bool cpcPlanIdSpecified { get; set; }
        public string cpcPlanName { get; set; }
        public double mobilePriceRate { get; set; }
        public bool mobilePriceRateSpecified { get; set; }
        public int status { get; set; }
    }
}

namespace Pro.API.Sogou.CpcGrpService
{
    public class CpcGrpType
    {
        public long cpcGrpId { get; set; }
        public long cpcPlanId { get; set; }
        public string cpcGrpName { get; set; }
        public double maxPrice { get; set; }
        public int status { get; set; }
    }
}

namespace Pro.API.Sogou.ReportService
{
    public enum UnitType { DAYILY = 1 }

    public enum FormatType { XML = 1, CSV = 2 }

    public enum ReportType { ADGROUPQUERY = 3 }

    public enum SitePlatformType { ALL = 0 }

    /// <summary>
    /// What a report holds: the figures, the period and how they are summed.
    /// </summary>
    public class ReportRequestType
    {
        public string[] performanceData { get; set; }
        public DateTime startDate { get; set; }
        public DateTime endDate { get; set; }
        public int unitOfTime { get; set; }
        public int format { get; set; }
        public int reportType { get; set; }
        public int platform { get; set; }
    }
}

namespace Pro.API.Sogou.Services
{
    using Pro.API.Sogou.Common;
    using Pro.API.Sogou.CpcGrpService;
    using Pro.API.Sogou.CpcPlanService;
    using Pro.API.Sogou.CpcService;
    using Pro.API.Sogou.ReportService;

    /// <summary>
    /// The keyword calls.
    /// </summary>
    public class ServiceCpc
    {
        private readonly SogouAuthHeader header;

        public ServiceCpc(SogouAuthHeader header)
        {
            this.header = header;
        }

        internal static CpcType From(cpcType k)
        {
            return new CpcType
            {
                cpcId = k.cpcId, cpcIdSpecified = true, cpcGrpId = k.cpcGrpId, cpc = k.cpc, price = k.price ?? 0, priceSpecified = k.price.HasValue,
                matchType = k.matchType ?? 0, matchTypeSpecified = k.matchType.HasValue, pause = k.pause ?? false, pauseSpecified = k.pause.HasValue, status = k.status ?? 0, cpcQuality = k.cpcQuality ?? 0,
                mobileQuality = k.mobileQuality ?? 0, visitUrl = k.visitUrl, mobileVisitUrl = k.mobileVisitUrl
            };
        }

        /// <summary>
        /// The keywords of those ids into cpcTypes (left as they are when the call fails).
        /// </summary>
        public MyResHeader GetCpcByCpcId(long[] cpcIds, int sortBy, ref CpcType[] cpcTypes)
        {
            var result = new Jwsem.sogouapi.Api.CpcService(header == null ? null : header.ToApiHeader())
                .getCpcByCpcId(new cpcGetCpcByCpcIdReq { cpcIds = (cpcIds ?? new long[0]).ToList() });
            MyResHeader answer = MyResHeader.From(result);
            if (!answer.IsFail && result.body != null) cpcTypes = (result.body.cpcTypes ?? new List<cpcType>()).Select(From).ToArray();
            return answer;
        }

        /// <summary>
        /// Sends the specified fields of the keywords; on success cpcTypes holds the keywords as the platform keeps them now.
        /// </summary>
        public MyResHeader UpdateCpc(ref CpcType[] cpcTypes)
        {
            List<cpcType> sent = (cpcTypes ?? new CpcType[0]).Select(c => new cpcType
            {
                cpcId = c.cpcId,
                price = c.priceSpecified ? c.price : (double?)null,
                matchType = c.matchTypeSpecified ? c.matchType : (int?)null,
                pause = c.pauseSpecified ? c.pause : (bool?)null
            }).ToList();
            var result = new Jwsem.sogouapi.Api.CpcService(header == null ? null : header.ToApiHeader()).updateCpc(new cpcUpdateCpcReq { cpcTypes = sent });
            MyResHeader answer = MyResHeader.From(result);
            if (!answer.IsFail && result.body != null) cpcTypes = (result.body.cpcTypes ?? new List<cpcType>()).Select(From).ToArray();
            return answer;
        }
    }

    /// <summary>
    /// The plan calls.
    /// </summary>
    public class ServiceCpcPlan
    {
        private readonly SogouAuthHeader header;

        public ServiceCpcPlan(SogouAuthHeader header)
        {
            this.header = header;
        }

        private static CpcPlanType From(cpcPlanType p)
        {
            return new CpcPlanType
            {
                cpcPlanId = p.cpcPlanId ?? 0, cpcPlanIdSpecified = p.cpcPlanId.HasValue, cpcPlanName = p.cpcPlanName,
                mobilePriceRate = p.mobilePriceRate ?? 1, mobilePriceRateSpecified = p.mobilePriceRate.HasValue, status = p.status ?? 0
            };
        }

        public MyResHeader GetCpcPlanByCpcPlanId(long[] cpcPlanIds, ref CpcPlanType[] cpcPlanTypes)
        {
            var result = new Jwsem.sogouapi.Api.CpcPlanService(header == null ? null : header.ToApiHeader())
                .getCpcPlanByCpcPlanId(new cpcPlanGetCpcPlanByCpcPlanIdReq { cpcPlanIds = (cpcPlanIds ?? new long[0]).ToList() });
            MyResHeader answer = MyResHeader.From(result);
            if (!answer.IsFail && result.body != null) cpcPlanTypes = (result.body.cpcPlanTypes ?? new List<cpcPlanType>()).Select(From).ToArray();
            return answer;
        }

        /// <summary>
        /// Sends the specified fields of the plans; on success cpcPlanTypes holds them as the platform keeps them now.
        /// </summary>
        public MyResHeader UpdatePlan(ref CpcPlanType[] cpcPlanTypes)
        {
            List<cpcPlanType> sent = (cpcPlanTypes ?? new CpcPlanType[0]).Select(p => new cpcPlanType
            {
                cpcPlanId = p.cpcPlanId,
                mobilePriceRate = p.mobilePriceRateSpecified ? p.mobilePriceRate : (double?)null
            }).ToList();
            var result = new Jwsem.sogouapi.Api.CpcPlanService(header == null ? null : header.ToApiHeader()).updateCpcPlan(new cpcPlanUpdateCpcPlanReq { cpcPlanTypes = sent });
            MyResHeader answer = MyResHeader.From(result);
            if (!answer.IsFail && result.body != null) cpcPlanTypes = (result.body.cpcPlanTypes ?? new List<cpcPlanType>()).Select(From).ToArray();
            return answer;
        }
    }

    /// <summary>
    /// The group calls.
    /// </summary>
    public class ServiceCpcGrp
    {
        private readonly SogouAuthHeader header;

        public ServiceCpcGrp(SogouAuthHeader header)
        {
            this.header = header;
        }

        public MyResHeader GetCpcGrpByCpcGrpId(long[] cpcGrpIds, ref CpcGrpType[] cpcGrpTypes)
        {
            var result = new Jwsem.sogouapi.Api.CpcGrpService(header == null ? null : header.ToApiHeader())
                .getCpcGrpByCpcGrpId(new cpcGrpGetCpcGrpByCpcGrpIdReq { cpcGrpIds = (cpcGrpIds ?? new long[0]).ToList() });
            MyResHeader answer = MyResHeader.From(result);
            if (!answer.IsFail && result.body != null)
            {
                cpcGrpTypes = (result.body.cpcGrpTypes ?? new List<cpcGrpType>()).Select(g => new CpcGrpType
                {
                    cpcGrpId = g.cpcGrpId, cpcPlanId = g.cpcPlanId, cpcGrpName = g.cpcGrpName, maxPrice = g.maxPrice ?? 0, status = g.status
                }).ToArray();
            }
            return answer;
        }
    }

    /// <summary>
    /// The report calls: a report is asked for (GetReportId) and its file's address read (GetReportPath).
    /// </summary>
    public class ServiceReport
    {
        private readonly SogouAuthHeader header;

        public ServiceReport(SogouAuthHeader header)
        {
            this.header = header;
        }

        public MyResHeader GetReportId(ReportRequestType request, ref string reportId)
        {
            var result = new Jwsem.sogouapi.Api.ReportService(header == null ? null : header.ToApiHeader()).getReportId(new reportGetReportIdReq
            {
                performanceData = (request.performanceData ?? new string[0]).ToList(),
                startDate = request.startDate,
                endDate = request.endDate,
                reportType = (EGenReportType)request.reportType,
                platform = (ESogouPlatform)request.platform
            });
            MyResHeader answer = MyResHeader.From(result);
            if (!answer.IsFail && result.body != null) reportId = result.body.reportId;
            return answer;
        }

        public MyResHeader GetReportPath(string reportId, ref string reportPath)
        {
            var result = new Jwsem.sogouapi.Api.ReportService(header == null ? null : header.ToApiHeader()).getReportPath(new reportGetReportPathReq { reportId = reportId });
            MyResHeader answer = MyResHeader.From(result);
            if (!answer.IsFail && result.body != null) reportPath = result.body.reportPath;
            return answer;
        }
    }
}

namespace Pro.API.Sogou.AccountService
{
    public partial class AccountInfoType
    {
        /// <summary>
        /// The IPs the account's ads are not shown to.
        /// </summary>
        public string[] excludeIps { get; set; }
    }
}

namespace Pro.API.Sogou.Services
{
    using System.Security.Cryptography;
    using System.Text;
    using Pro.API.Sogou.AccountService;
    using Pro.API.Sogou.Common;

    public partial class ServiceAccount
    {
        /// <summary>
        /// Sends the account's excluded IPs; on success info holds the account as the platform keeps it now.
        /// </summary>
        public MyResHeader UpdateAccount(ref AccountInfoType info)
        {
            var result = new Jwsem.sogouapi.Api.AccountService(header == null ? null : header.ToApiHeader())
                .updateAccountInfo(new Jwsem.sogouapi.Model.AccountInfoType { excludeIp = info == null || info.excludeIps == null ? null : info.excludeIps.ToList() });
            MyResHeader answer = MyResHeader.From(result);
            if (!answer.IsFail && result.body != null)
            {
                if (info == null) info = new AccountInfoType();
                info.accountid = result.body.accountid ?? 0;
                info.excludeIps = result.body.excludeIp == null ? null : result.body.excludeIp.ToArray();
            }
            return answer;
        }
    }

    public partial class ServicePagePreview
    {
        /// <summary>
        /// Key of the platform's page previews (the preview text comes as the hex of its GBK bytes, DES-ECB encrypted).
        /// </summary>
        private const string PageKey = "EE62EE40F3A8A842";

        /// <summary>
        /// The page in the form the platform sends it to this client (the SDK stand-in hands it over decoded).
        /// </summary>
        private static string Encoded(string page)
        {
            if (page == null) return null;
            byte[] key = Enumerable.Range(0, 8).Select(i => Convert.ToByte(PageKey.Substring(i * 2, 2), 16)).ToArray();
            using (DES des = DES.Create())
            {
                des.Mode = CipherMode.ECB;
                des.Key = key;
                byte[] plain = Encoding.GetEncoding("GBK").GetBytes(page);
                byte[] cipher = des.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                return string.Concat(cipher.Select(b => b.ToString("X2")));
            }
        }
    }
}
