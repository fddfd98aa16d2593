// Stand-in for the Sogou ad platform SDK client (Jwsem.sogouapi.Api services): each call authenticates the header and
// reads or changes the in-memory SogouPlatform.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.Model;
using Jwsem.sogouapi.MyEnum;

namespace Jwsem.sogouapi.Api
{
    public abstract class ServiceBase
    {
        protected readonly ApiHeader header;

        protected ServiceBase(ApiHeader header)
        {
            this.header = header;
        }

        /// <summary>
        /// Runs a call on the authenticated account under the platform lock; a wrong name or password fails the call.
        /// </summary>
        protected ApiResult<T> Call<T>(Func<SogouPlatformAccount, ApiResult<T>, T> work)
        {
            ApiResult<T> result = new ApiResult<T>();
            lock (SogouPlatform.Lock)
            {
                SogouPlatformAccount acc = SogouPlatform.Authenticate(header, result);
                if (acc == null) return result;
                result.body = work(acc, result);
            }
            return result;
        }

        protected static void Copy<T>(T source, T target)
        {
            foreach (var p in typeof(T).GetProperties())
            {
                object v = p.GetValue(source);
                if (v != null && p.CanWrite) p.SetValue(target, v);
            }
        }
    }

    public class AccountService : ServiceBase
    {
        public AccountService(ApiHeader header) : base(header) { }

        public ApiResult<AccountInfoType> getAccountInfo(bool includeQuota = false)
        {
            return Call<AccountInfoType>((acc, r) => acc.Info);
        }

        public ApiResult<AccountInfoType> updateAccountInfo(AccountInfoType info)
        {
            return Call<AccountInfoType>((acc, r) =>
            {
                long? id = acc.Info.accountid;
                Copy(info, acc.Info);
                acc.Info.accountid = id;
                return acc.Info;
            });
        }
    }

    /// <summary>
    /// The account's colour tags (names the account gave to its tag numbers).
    /// </summary>
    public class ColorTagService : ServiceBase
    {
        public ColorTagService(ApiHeader header) : base(header) { }

        public ApiResult<List<ColorTagType>> getColorTags()
        {
            return Call<List<ColorTagType>>((acc, r) => acc.ColorTags.ToList());
        }
    }

    /// <summary>
    /// The search-result page a keyword gets: every account's live ads on that keyword, the highest
    /// price first (each with its group's first live creative).
    /// </summary>
    public class PagePreviewService : ServiceBase
    {
        public PagePreviewService(ApiHeader header) : base(header) { }

        public ApiResult<pagePreviewGetPagePreviewRsp> getPagePreview(pagePreviewGetPagePreviewReq req)
        {
            return Call<pagePreviewGetPagePreviewRsp>((acc, r) => new pagePreviewGetPagePreviewRsp { pagePreviewContent = SogouPlatform.PreviewPage(req?.adQueryRequestDto?.adKey, false) });
        }

        public ApiResult<pagePreviewGetPagePreviewRsp> getMobilePagePreview(pagePreviewGetMobilePagePreviewReq req)
        {
            return Call<pagePreviewGetPagePreviewRsp>((acc, r) => new pagePreviewGetPagePreviewRsp { pagePreviewContent = SogouPlatform.PreviewPage(req?.adQueryRequestDto?.adKey, true) });
        }
    }

    public class CpcPlanService : ServiceBase
    {
        public CpcPlanService(ApiHeader header) : base(header) { }

        public ApiResult<cpcPlanGetAllCpcPlanRsp> getAllCpcPlan()
        {
            return Call<cpcPlanGetAllCpcPlanRsp>((acc, r) => new cpcPlanGetAllCpcPlanRsp { cpcPlanTypes = acc.Plans.ToList() });
        }

        public ApiResult<cpcPlanGetCpcPlanByCpcPlanIdRsp> getCpcPlanByCpcPlanId(cpcPlanGetCpcPlanByCpcPlanIdReq req)
        {
            return Call<cpcPlanGetCpcPlanByCpcPlanIdRsp>((acc, r) => new cpcPlanGetCpcPlanByCpcPlanIdRsp
            {
                cpcPlanTypes = acc.Plans.Where(p => req.cpcPlanIds != null && req.cpcPlanIds.Contains(p.cpcPlanId ?? 0)).ToList()
            });
        }

        public ApiResult<cpcPlanUpdateCpcPlanRsp> updateCpcPlan(cpcPlanUpdateCpcPlanReq req)
        {
            return Call<cpcPlanUpdateCpcPlanRsp>((acc, r) =>
            {
                List<cpcPlanType> done = new List<cpcPlanType>();
                foreach (cpcPlanType sent in req.cpcPlanTypes ?? new List<cpcPlanType>())
                {
                    cpcPlanType stored = acc.Plans.FirstOrDefault(p => p.cpcPlanId == sent.cpcPlanId);
                    if (stored == null) { r.Fail(ResultStatus.Failure, 901, "推广计划不存在: " + sent.cpcPlanId); continue; }
                    Copy(sent, stored);
                    done.Add(stored);
                }
                if (done.Count == 0 && r.failures.Count > 0) return null;
                return new cpcPlanUpdateCpcPlanRsp { cpcPlanTypes = done };
            });
        }
    }

    public class CpcGrpService : ServiceBase
    {
        public CpcGrpService(ApiHeader header) : base(header) { }

        public ApiResult<cpcGrpGetCpcGrpByCpcGrpIdRsp> getCpcGrpByCpcGrpId(cpcGrpGetCpcGrpByCpcGrpIdReq req)
        {
            return Call<cpcGrpGetCpcGrpByCpcGrpIdRsp>((acc, r) => new cpcGrpGetCpcGrpByCpcGrpIdRsp
            {
                cpcGrpTypes = acc.Groups.Where(g => req.cpcGrpIds != null && req.cpcGrpIds.Contains(g.cpcGrpId)).ToList()
            });
        }

        public ApiResult<cpcGrpUpdateCpcGrpRsp> updateCpcGrp(cpcGrpUpdateCpcGrpReq req)
        {
            return Call<cpcGrpUpdateCpcGrpRsp>((acc, r) =>
            {
                List<cpcGrpType> done = new List<cpcGrpType>();
                foreach (cpcGrpType sent in req.cpcGrpTypes ?? new List<cpcGrpType>())
                {
                    cpcGrpType stored = acc.Groups.FirstOrDefault(g => g.cpcGrpId == sent.cpcGrpId);
                    if (stored == null) { r.Fail(ResultStatus.Failure, 902, "推广组不存在: " + sent.cpcGrpId); continue; }
                    long planId = stored.cpcPlanId;
                    Copy(sent, stored);
                    stored.cpcPlanId = planId;
                    done.Add(stored);
                }
                if (done.Count == 0 && r.failures.Count > 0) return null;
                return new cpcGrpUpdateCpcGrpRsp { cpcGrpTypes = done };
            });
        }
    }

    public class CpcService : ServiceBase
    {
        public CpcService(ApiHeader header) : base(header) { }

        public ApiResult<cpcGetCpcByCpcIdRsp> getCpcByCpcId(cpcGetCpcByCpcIdReq req)
        {
            return Call<cpcGetCpcByCpcIdRsp>((acc, r) => new cpcGetCpcByCpcIdRsp
            {
                cpcTypes = acc.Keywords.Where(k => req.cpcIds != null && req.cpcIds.Contains(k.cpcId)).ToList()
            });
        }

        public ApiResult<cpcGetCpcByCpcGrpIdRsp> getCpcByCpcGrpId(cpcGetCpcByCpcGrpIdReq req)
        {
            return Call<cpcGetCpcByCpcGrpIdRsp>((acc, r) => new cpcGetCpcByCpcGrpIdRsp
            {
                cpcGrpCpcs = (req.cpcGrpIds ?? new List<long>()).Select(id => new cpcCpcGrpItem
                {
                    cpcGrpId = id,
                    cpcTypeDtos = acc.Keywords.Where(k => k.cpcGrpId == id).ToList()
                }).ToList()
            });
        }

        /// <summary>
        /// Changes the keywords sent (price, urls, match type, pause...); fields left null keep their value. A keyword
        /// the account does not hold fails the call for that keyword.
        /// </summary>
        public ApiResult<cpcUpdateCpcRsp> updateCpc(cpcUpdateCpcReq req)
        {
            return Call<cpcUpdateCpcRsp>((acc, r) =>
            {
                List<cpcType> done = new List<cpcType>();
                foreach (cpcType sent in req.cpcTypes ?? new List<cpcType>())
                {
                    cpcType stored = acc.Keywords.FirstOrDefault(k => k.cpcId == sent.cpcId);
                    if (stored == null) { r.Fail(ResultStatus.Failure, 903, "关键词不存在: " + sent.cpcId); continue; }
                    if (sent.price.HasValue && sent.price.Value <= 0) { r.Fail(ResultStatus.Failure, 904, "出价必须大于0: " + sent.cpcId); continue; }
                    long grp = stored.cpcGrpId;
                    Copy(sent, stored);
                    stored.cpcGrpId = grp;
                    done.Add(stored);
                }
                if (done.Count == 0 && r.failures.Count > 0) return null;
                return new cpcUpdateCpcRsp { cpcTypes = done };
            });
        }
    }

    public class CpcIdeaService : ServiceBase
    {
        public CpcIdeaService(ApiHeader header) : base(header) { }

        public ApiResult<cpcIdeaGetCpcByCpcIdeaIdRsp> getCpcIdeaByCpcIdeaId(cpcIdeaGetCpcByCpcIdeaIdReq req)
        {
            return Call<cpcIdeaGetCpcByCpcIdeaIdRsp>((acc, r) => new cpcIdeaGetCpcByCpcIdeaIdRsp
            {
                cpcIdeaTypes = acc.Ideas.Where(i => req.cpcIdeaIds != null && req.cpcIdeaIds.Contains(i.cpcIdeaId)).ToList()
            });
        }
    }

    /// <summary>
    /// Whole-account download: the platform writes the account, plan, group, keyword and idea tables as CSV files
    /// (one zip), which the client then fetches over HTTP.
    /// </summary>
    public class AccountSplitDownloadService : ServiceBase
    {
        public AccountSplitDownloadService(ApiHeader header) : base(header) { }

        public ApiResult<accountSplitDownloadGetAccountFileIdRsp> getAccountFileId(accountSplitDownloadGetAccountFileIdReq req)
        {
            return Call<accountSplitDownloadGetAccountFileIdRsp>((acc, r) =>
            {
                List<long> planIds = req.cpcPlanIds;
                List<cpcPlanType> plans = acc.Plans.Where(p => planIds == null || planIds.Count == 0 || planIds.Contains(p.cpcPlanId ?? 0)).ToList();
                HashSet<long> planSet = new HashSet<long>(plans.Select(p => p.cpcPlanId ?? 0));
                List<cpcGrpType> groups = acc.Groups.Where(g => planSet.Contains(g.cpcPlanId)).ToList();
                Dictionary<long, long> groupPlan = groups.ToDictionary(g => g.cpcGrpId, g => g.cpcPlanId);
                long accountId = acc.Info.accountid ?? 0;

                Dictionary<string, string> entries = new Dictionary<string, string>();
                entries["report_account_0.csv"] = Csv(new[] { "账户ID", "账户余额", "账户累计消费", "账户累计充值", "每日预算", "投放地域", "行业ID", "行业名称", "网站域名" },
                    new[] { new object[] { accountId, acc.Info.balance, acc.Info.totalCost, acc.Info.totalPay, acc.Info.budget, Join(acc.Info.regions), "", "", Join(acc.Info.domains) } });
                entries["report_campaign_0.csv"] = Csv(new[] { "推广计划ID", "推广计划名称", "推广计划预算", "推广地域代码", "推广地域名称", "IP排除", "否定关键词", "精确否定关键词", "推广时段", "只对目标竞价", "展现方式", "推广计划暂停", "是否参与联盟", "联盟出价", "推广计划状态", "移动出价比例" },
                    plans.Select(p => new object[] { p.cpcPlanId, p.cpcPlanName, p.budget, Join(p.regions ?? acc.Info.regions), "", Join(p.excludeIps), Join(p.negativeWords), Join(p.exactNegativeWords), p.schedule, "false", "", p.pause ?? false, p.joinUnion ?? false, p.unionPrice, p.status ?? 0, p.mobilePriceRate ?? 1 }));
                entries["report_adgroup_0.csv"] = Csv(new[] { "推广计划ID", "推广组ID", "推广组名称", "推广组出价", "移动出价", "推广组暂停", "推广组状态" },
                    groups.Select(g => new object[] { g.cpcPlanId, g.cpcGrpId, g.cpcGrpName, g.maxPrice, g.mobilePrice, g.pause ?? false, g.status }));
                entries["report_keyword_0.csv"] = Csv(new[] { "推广计划ID", "推广组ID", "关键词ID", "关键词", "匹配方式", "关键词出价", "关键词访问URL", "关键词暂停", "关键词状态", "PC质量度", "移动质量度", "移动访问URL", "账户ID" },
                    acc.Keywords.Where(k => groupPlan.ContainsKey(k.cpcGrpId)).Select(k => new object[] { groupPlan[k.cpcGrpId], k.cpcGrpId, k.cpcId, k.cpc, k.matchType ?? 0, k.price, k.visitUrl, k.pause ?? false, k.status ?? 0, k.cpcQuality, k.mobileQuality, k.mobileVisitUrl, accountId }));
                entries["report_creative_0.csv"] = Csv(new[] { "推广计划ID", "推广组ID", "创意ID", "标题", "描述1", "描述2", "访问URL", "显示URL", "移动访问URL", "移动显示URL", "创意暂停", "创意状态" },
                    acc.Ideas.Where(i => groupPlan.ContainsKey(i.cpcGrpId)).Select(i => new object[] { groupPlan[i.cpcGrpId], i.cpcGrpId, i.cpcIdeaId, i.title, i.description1, i.description2, i.visitUrl, i.showUrl, i.mobileVisitUrl, i.mobileShowUrl, i.pause ?? false, i.status }));

                string url = SogouPlatform.PublishFile("account_" + accountId + ".zip", SogouPlatform.Zip(entries));
                return new accountSplitDownloadGetAccountFileIdRsp { accountFileId = SogouPlatform.NewFileSet(new List<string> { url }) };
            });
        }

        public ApiResult<accountSplitDownloadGetAccountSplitFileStatusRsp> getAccountSplitFileStatus(accountSplitDownloadGetAccountSplitFileStatusReq req)
        {
            return Call<accountSplitDownloadGetAccountSplitFileStatusRsp>((acc, r) =>
            {
                List<string> urls = SogouPlatform.GetFileSet(req.accountFileId);
                if (urls == null) return new accountSplitDownloadGetAccountSplitFileStatusRsp { isGenerated = EGeneratedStaus.Notfound };
                return new accountSplitDownloadGetAccountSplitFileStatusRsp
                {
                    isGenerated = EGeneratedStaus.Success,
                    accountFilePath = new accountSplitDownloadAccountFilePathType
                    {
                        materialList = new List<accountSplitDownloadMaterialType> { new accountSplitDownloadMaterialType { materialType = "account", fid = urls.ToList() } }
                    }
                };
            });
        }

        private static string Join<T>(IEnumerable<T> values)
        {
            return values == null ? string.Empty : string.Join("|", values);
        }

        internal static string Csv(string[] header, IEnumerable<object[]> rows)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Join(",", header.Select(Field)));
            foreach (object[] row in rows)
                sb.AppendLine(string.Join(",", row.Select(v => Field(Convert.ToString(v, CultureInfo.InvariantCulture)))));
            return sb.ToString();
        }

        private static string Field(string value)
        {
            value = value ?? string.Empty;
            if (value.IndexOfAny(new[] { ',', '"', '\n', '\r' }) < 0) return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}

namespace Jwsem.sogouapi.Api
{
    /// <summary>
    /// Reports: the rows of the asked type (account, plan, group, idea or keyword) and dates that the caller or a test fed
    /// the account (SogouPlatformAccount.ReportRows), optionally only those of the asked ids; ready at once and served as a
    /// comma-separated file (a title line, a header line, then one row a day and item: id, date, name, cost, average
    /// click price, clicks, impressions, click rate, average rank).
    /// </summary>
    public class ReportService : ServiceBase
    {
        private static readonly Dictionary<string, string> reports = new Dictionary<string, string>();

        public ReportService(ApiHeader header) : base(header) { }

        public ApiResult<reportGetReportIdRsp> getReportId(reportGetReportIdReq req)
        {
            return Call<reportGetReportIdRsp>((acc, r) =>
            {
                if (req.endDate < req.startDate) { r.Fail(ResultStatus.Failure, 905, "报告时间范围错误"); return null; }
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(req.reportType + " " + req.startDate.ToString("yyyy-MM-dd") + " " + req.endDate.ToString("yyyy-MM-dd"));
                sb.AppendLine(string.Join(",", new[] { "编号", "日期", "名称", "消费", "平均点击价格", "点击量", "展现量", "点击率", "平均排名" }));
                foreach (SogouReportRow row in acc.ReportRows.Where(x => x.Type == req.reportType && x.Date.Date >= req.startDate.Date && x.Date.Date <= req.endDate.Date)
                    .Where(x => req.idList == null || req.idList.Count == 0 || req.idList.Contains(x.Id)).OrderBy(x => x.Date).ThenBy(x => x.Id))
                {
                    double cpc = row.Clicks == 0 ? 0 : Math.Round(row.Cost / row.Clicks, 2);
                    double ctr = row.Impressions == 0 ? 0 : Math.Round(100.0 * row.Clicks / row.Impressions, 2);
                    sb.AppendLine(string.Join(",", new object[] { row.Id, row.Date.ToString("yyyy-MM-dd"), Field(row.Name), row.Cost, cpc, row.Clicks, row.Impressions, ctr + "%", row.Rank }));
                }
                string id = Guid.NewGuid().ToString("N");
                lock (reports) reports[id] = sb.ToString();
                return new reportGetReportIdRsp { reportId = id };
            });
        }

        private static string Field(string value)
        {
            value = value ?? string.Empty;
            if (value.IndexOfAny(new[] { ',', '"', '\n', '\r' }) < 0) return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        public ApiResult<reportGetReportStateRsp> getReportState(reportGetReportStateReq req)
        {
            return Call<reportGetReportStateRsp>((acc, r) =>
            {
                lock (reports) return new reportGetReportStateRsp { isGenerated = req.reportId != null && reports.ContainsKey(req.reportId) ? EGeneratedStaus.Success : EGeneratedStaus.Notfound };
            });
        }

        public ApiResult<reportGetReportPathRsp> getReportPath(reportGetReportPathReq req)
        {
            return Call<reportGetReportPathRsp>((acc, r) =>
            {
                string text;
                lock (reports) reports.TryGetValue(req.reportId ?? string.Empty, out text);
                if (text == null) { r.Fail(ResultStatus.Failure, 906, "报告不存在"); return null; }
                byte[] data;
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    using (System.IO.Compression.GZipStream gz = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Compress, true))
                    {
                        byte[] raw = SogouPlatform.FileEncoding.GetBytes(text);
                        gz.Write(raw, 0, raw.Length);
                    }
                    data = ms.ToArray();
                }
                return new reportGetReportPathRsp { reportPath = SogouPlatform.PublishFile("report_" + req.reportId + ".csv.gz", data) };
            });
        }
    }
}
