// Stand-in for the 360 ad platform SDK client (Jwsem.qh360api): the services, each reading and writing the in-memory platform for the account whose token the header carries.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Jwsem.qh360api.Common;
using Jwsem.qh360api.InMemory;
using Jwsem.qh360api.Model;
using Jwsem.qh360api.Model.MCampaignInfo;
using Jwsem.qh360api.Model.MGroupInfo;
using Jwsem.qh360api.Model.MIdeaInfo;
using Jwsem.qh360api.Model.MKeywordInfo;
using Jwsem.qh360api.Model.MReportInfo;
using Jwsem.qh360api.Model.MTagInfo;
using Jwsem.qh360api.Model.MToolInfo;

namespace Jwsem.qh360api.Api.Management
{
    /// <summary>
    /// Password sign-in of an ad account: a token on success, the failure code otherwise.
    /// </summary>
    public class LoginService
    {
        public APIResult<loginRsp> login(string username, string password)
        {
            APIResult<loginRsp> result = new APIResult<loginRsp>();
            int code;
            long accountId;
            string token = QH360Platform.Login(username, password, out code, out accountId);
            if (token == null)
            {
                result.Fail(code, code == QH360Platform.ErrorWrongPassword ? "wrong password" : "unknown user");
                return result;
            }
            result.body = new loginRsp { accountId = accountId, accessToken = token };
            return result;
        }
    }
}

namespace Jwsem.qh360api.Api
{
    public abstract class ServiceBase
    {
        protected readonly APIAuthHeader header;

        protected ServiceBase(APIAuthHeader header)
        {
            this.header = header;
        }

        protected static string PauseText(string status)
        {
            return status == "pause" ? "pause" : "enable";
        }
    }

    public class AccountService : ServiceBase
    {
        public AccountService(APIAuthHeader header) : base(header) { }

        public APIResult<accountInfoRsp> getInfo()
        {
            APIResult<accountInfoRsp> result = new APIResult<accountInfoRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            result.body = new accountInfoRsp
            {
                id = a.Id, userName = a.UserName, balance = a.Balance, budget = a.Budget, totalCost = a.TotalCost, totalPay = a.TotalPay,
                region = a.Regions, excludeIp = a.ExcludeIps, domains = a.Domains, regDomain = a.RegDomain, status = a.Status
            };
            return result;
        }

        public APIResult<idListRsp> getCampaignIdList()
        {
            APIResult<idListRsp> result = new APIResult<idListRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            result.body = new idListRsp { idList = QH360Platform.CampaignsOf(a.Id).Select(c => c.Id).ToList() };
            return result;
        }

        public APIResult<accountUpdateBudgetRsp> updateBudget(accountUpdateBudgetReq req)
        {
            APIResult<accountUpdateBudgetRsp> result = new APIResult<accountUpdateBudgetRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            if (req == null || req.budget < 0) { result.Fail(QH360Platform.ErrorBadValue, "budget"); return result; }
            lock (QH360Platform.SyncRoot) a.Budget = req.budget;
            result.body = new accountUpdateBudgetRsp { affectedRecords = 1 };
            return result;
        }
    }

    public class CampaignService : ServiceBase
    {
        public CampaignService(APIAuthHeader header) : base(header) { }

        public APIResult<campaignInfoRsp> getInfoByIdList(List<long> idList)
        {
            APIResult<campaignInfoRsp> result = new APIResult<campaignInfoRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            result.body = new campaignInfoRsp();
            foreach (long id in idList ?? new List<long>())
            {
                PlatformCampaign c = QH360Platform.Campaign(id);
                if (c == null || c.AccountId != a.Id) { result.Fail(QH360Platform.ErrorNotFound, "campaign not found", id); continue; }
                result.body.campaignList.Add(new campaignInfoItem { id = c.Id, name = c.Name, budget = c.Budget, status = c.Status, region = c.Region, mobilePriceRate = c.MobilePriceRate });
            }
            if (result.body.campaignList.Count > 0) result.status = ResultStatus.SUCCESS;
            return result;
        }

        /// <summary>
        /// The batch form of update (same answer).
        /// </summary>
        public APIResult<capaignBatchUpdateRsp> batchUpdate(List<campaignUpdateReq> reqs) => update(reqs);

        public APIResult<capaignBatchUpdateRsp> update(List<campaignUpdateReq> reqs)
        {
            APIResult<capaignBatchUpdateRsp> result = new APIResult<capaignBatchUpdateRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            result.body = new capaignBatchUpdateRsp();
            foreach (campaignUpdateReq req in reqs ?? new List<campaignUpdateReq>())
            {
                PlatformCampaign c = QH360Platform.Campaign(req.id);
                if (c == null || c.AccountId != a.Id)
                {
                    result.body.failures.Add(new FailureItem { id = req.id, code = QH360Platform.ErrorNotFound, message = "campaign not found" });
                    continue;
                }
                lock (QH360Platform.SyncRoot)
                {
                    if (req.name != null) c.Name = req.name;
                    if (req.budget.HasValue) c.Budget = req.budget.Value;
                    if (req.region != null) c.Region = req.region;
                    if (req.status != null) c.Status = PauseText(req.status);
                    if (req.mobilePriceRate.HasValue) c.MobilePriceRate = req.mobilePriceRate.Value;
                }
                result.body.affectedRecords.Add(c.Id);
            }
            return result;
        }
    }

    public class GroupService : ServiceBase
    {
        public GroupService(APIAuthHeader header) : base(header) { }

        public APIResult<idListRsp> getIdListByCampaignId(long campaignId)
        {
            APIResult<idListRsp> result = new APIResult<idListRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            PlatformCampaign c = QH360Platform.Campaign(campaignId);
            if (c == null || c.AccountId != a.Id) { result.Fail(QH360Platform.ErrorNotFound, "campaign not found", campaignId); return result; }
            result.body = new idListRsp { idList = QH360Platform.GroupsOf(campaignId).Select(g => g.Id).ToList() };
            return result;
        }

        public APIResult<groupInfoRsp> getInfoByIdList(List<long> idList)
        {
            APIResult<groupInfoRsp> result = new APIResult<groupInfoRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            result.body = new groupInfoRsp();
            foreach (long id in idList ?? new List<long>())
            {
                PlatformGroup g = QH360Platform.Group(id);
                if (g == null || QH360Platform.AccountOfGroup(id) != a.Id) { result.Fail(QH360Platform.ErrorNotFound, "group not found", id); continue; }
                result.body.groupList.Add(new groupInfoItem { id = g.Id, campaignId = g.CampaignId, name = g.Name, price = g.Price, status = g.Status });
            }
            if (result.body.groupList.Count > 0) result.status = ResultStatus.SUCCESS;
            return result;
        }

        /// <summary>
        /// The batch form of update (same answer).
        /// </summary>
        public APIResult<groupBatchUpdateRsp> batchUpdate(List<groupUpdateReq> reqs) => update(reqs);

        public APIResult<groupBatchUpdateRsp> update(List<groupUpdateReq> reqs)
        {
            APIResult<groupBatchUpdateRsp> result = new APIResult<groupBatchUpdateRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            result.body = new groupBatchUpdateRsp();
            foreach (groupUpdateReq req in reqs ?? new List<groupUpdateReq>())
            {
                PlatformGroup g = QH360Platform.Group(req.id);
                if (g == null || QH360Platform.AccountOfGroup(req.id) != a.Id)
                {
                    result.body.failures.Add(new FailureItem { id = req.id, code = QH360Platform.ErrorNotFound, message = "group not found" });
                    continue;
                }
                lock (QH360Platform.SyncRoot)
                {
                    if (req.price.HasValue) g.Price = req.price.Value;
                    if (req.status != null) g.Status = PauseText(req.status);
                }
                result.body.affectedIds.Add(g.Id);
            }
            return result;
        }
    }

    public class KeywordService : ServiceBase
    {
        public KeywordService(APIAuthHeader header) : base(header) { }

        public APIResult<idListRsp> getIdListByGroupId(long groupId)
        {
            APIResult<idListRsp> result = new APIResult<idListRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            if (QH360Platform.AccountOfGroup(groupId) != a.Id) { result.Fail(QH360Platform.ErrorNotFound, "group not found", groupId); return result; }
            result.body = new idListRsp { idList = QH360Platform.KeywordsOf(groupId).Select(k => k.Id).ToList() };
            return result;
        }

        public APIResult<keywordInfoItemRsp> getInfoByIdList(List<long> idList)
        {
            APIResult<keywordInfoItemRsp> result = new APIResult<keywordInfoItemRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            result.body = new keywordInfoItemRsp();
            foreach (long id in idList ?? new List<long>())
            {
                PlatformKeyword k = QH360Platform.Keyword(id);
                if (k == null || QH360Platform.AccountOfKeyword(id) != a.Id) { result.Fail(QH360Platform.ErrorNotFound, "keyword not found", id); continue; }
                result.body.keywordList.Add(new keywordInfoItem
                {
                    id = k.Id, groupId = k.GroupId, word = k.Word, price = k.Price, matchType = k.MatchType,
                    status = k.Status == "pause" ? "PAUSED" : k.OnlineStatus, mobileStatus = k.Status == "pause" ? "PAUSED" : k.OnlineStatus,
                    destinationUrl = k.DestinationUrl, mobileDestinationUrl = k.MobileDestinationUrl, optStatus = k.Status
                });
            }
            if (result.body.keywordList.Count > 0) result.status = ResultStatus.SUCCESS;
            return result;
        }

        /// <summary>
        /// Sets prices and urls; a price under the platform's floor is refused for that keyword.
        /// </summary>
        public APIResult<keywordUpdateRsp> update(List<keywordUpdateReq> reqs)
        {
            APIResult<keywordUpdateRsp> result = new APIResult<keywordUpdateRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            result.body = new keywordUpdateRsp();
            foreach (keywordUpdateReq req in reqs ?? new List<keywordUpdateReq>())
            {
                PlatformKeyword k = QH360Platform.Keyword(req.id);
                if (k == null || QH360Platform.AccountOfKeyword(req.id) != a.Id)
                {
                    result.body.failures.Add(new FailureItem { id = req.id, code = QH360Platform.ErrorNotFound, message = "keyword not found" });
                    continue;
                }
                if (req.price.HasValue && req.price.Value < QH360Platform.MinShowPrice)
                {
                    result.body.failures.Add(new FailureItem { id = req.id, code = QH360Platform.ErrorBadValue, message = "price below floor" });
                    continue;
                }
                lock (QH360Platform.SyncRoot)
                {
                    if (req.price.HasValue) k.Price = req.price.Value;
                    if (req.url != null) k.DestinationUrl = req.url;
                    if (req.mobileUrl != null) k.MobileDestinationUrl = req.mobileUrl;
                    if (req.matchType != null) k.MatchType = req.matchType;
                }
                result.body.affectedIds.Add(k.Id);
            }
            return result;
        }

        public APIResult<keywordUpdateRsp> updateStatus(List<keywordUpdateStatusReq> reqs)
        {
            APIResult<keywordUpdateRsp> result = new APIResult<keywordUpdateRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            result.body = new keywordUpdateRsp();
            foreach (keywordUpdateStatusReq req in reqs ?? new List<keywordUpdateStatusReq>())
            {
                PlatformKeyword k = QH360Platform.Keyword(req.id);
                if (k == null || QH360Platform.AccountOfKeyword(req.id) != a.Id)
                {
                    result.body.failures.Add(new FailureItem { id = req.id, code = QH360Platform.ErrorNotFound, message = "keyword not found" });
                    continue;
                }
                lock (QH360Platform.SyncRoot) k.Status = PauseText(req.status);
                result.body.affectedIds.Add(k.Id);
            }
            return result;
        }
    }

    public class CreativeService : ServiceBase
    {
        public CreativeService(APIAuthHeader header) : base(header) { }

        public APIResult<ideaInfoRsp> getInfoByGroupId(long groupId)
        {
            APIResult<ideaInfoRsp> result = new APIResult<ideaInfoRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            if (QH360Platform.AccountOfGroup(groupId) != a.Id) { result.Fail(QH360Platform.ErrorNotFound, "group not found", groupId); return result; }
            result.body = new ideaInfoRsp
            {
                ideaList = QH360Platform.IdeasOf(groupId).Select(i => new ideaInfoItem
                {
                    id = i.Id, groupId = i.GroupId, title = i.Title, description1 = i.Description1, description2 = i.Description2,
                    destinationUrl = i.DestinationUrl, displayUrl = i.DisplayUrl, status = i.Status
                }).ToList()
            };
            return result;
        }
    }

    /// <summary>
    /// Live rank of the account's ad for a query, as the platform's rank tool reports it: top
    /// slots 1-5 on the left, the others on the right.
    /// </summary>
    public class ToolService : ServiceBase
    {
        public const int LeftSlots = 5;

        public ToolService(APIAuthHeader header) : base(header) { }

        public APIResult<toolRealTimeQueryResultRsp> realTimeQueryResult(toolRealTimeQueryResultReq req)
        {
            APIResult<toolRealTimeQueryResultRsp> result = new APIResult<toolRealTimeQueryResultRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            int rank = QH360Platform.RankOf(a.Id, req.queryInfo);
            result.body = new toolRealTimeQueryResultRsp();
            if (rank > 0 && rank <= LeftSlots) result.body.left = new rankingItem { ranking = rank };
            else if (rank > LeftSlots) result.body.right = new rankingItem { ranking = rank - LeftSlots };
            return result;
        }
    }

    public class TagService : ServiceBase
    {
        public TagService(APIAuthHeader header) : base(header) { }

        public APIResult<TagsRsp> getList()
        {
            APIResult<TagsRsp> result = new APIResult<TagsRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            result.body = new TagsRsp { tagList = QH360Platform.TagsOf(a.Id).Select(t => new TagItem { id = t.Id, title = t.Title }).ToList() };
            return result;
        }

        public APIResult<TagAddRsp> add(string title)
        {
            APIResult<TagAddRsp> result = new APIResult<TagAddRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            if (string.IsNullOrEmpty(title)) { result.Fail(QH360Platform.ErrorBadValue, "title"); return result; }
            result.body = new TagAddRsp { id = QH360Platform.AddTag(new PlatformTag { AccountId = a.Id, Title = title }).Id };
            return result;
        }

        public APIResult<TagOperateRsp> batchupdate(List<UpdateTagItem> items)
        {
            APIResult<TagOperateRsp> result = new APIResult<TagOperateRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            result.body = new TagOperateRsp();
            foreach (UpdateTagItem item in items ?? new List<UpdateTagItem>())
            {
                long id;
                PlatformTag tag = long.TryParse(item.id, out id) ? QH360Platform.Tag(id) : null;
                if (tag == null || tag.AccountId != a.Id) { result.Fail(QH360Platform.ErrorNotFound, "tag not found", id); continue; }
                lock (QH360Platform.SyncRoot) tag.Title = item.title;
                result.body.affectedRecords++;
            }
            return result;
        }

        public APIResult<TagOperateRsp> batchdelete(List<int> ids)
        {
            APIResult<TagOperateRsp> result = new APIResult<TagOperateRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            result.body = new TagOperateRsp();
            foreach (int id in ids ?? new List<int>())
            {
                PlatformTag tag = QH360Platform.Tag(id);
                if (tag == null || tag.AccountId != a.Id) continue;
                lock (QH360Platform.SyncRoot) tag.AccountId = 0;
                result.body.affectedRecords++;
            }
            return result;
        }

        public APIResult<TagOperateRsp> bindtag(bindTagReq req)
        {
            APIResult<TagOperateRsp> result = new APIResult<TagOperateRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            result.body = new TagOperateRsp();
            foreach (KeyValuePair<string, List<string>> pair in req.kwData)
            {
                long keywordId;
                PlatformKeyword k = long.TryParse(pair.Key, out keywordId) ? QH360Platform.Keyword(keywordId) : null;
                if (k == null || QH360Platform.AccountOfKeyword(keywordId) != a.Id) { result.Fail(QH360Platform.ErrorNotFound, "keyword not found", keywordId); continue; }
                lock (QH360Platform.SyncRoot)
                {
                    foreach (string t in pair.Value)
                    {
                        long tagId;
                        if (!long.TryParse(t, out tagId)) continue;
                        if (req.action == bindKeywordAction.ADD && !k.TagIds.Contains(tagId)) k.TagIds.Add(tagId);
                        if (req.action == bindKeywordAction.DELETE) k.TagIds.Remove(tagId);
                    }
                }
                result.body.affectedRecords++;
            }
            return result;
        }
    }

    /// <summary>
    /// Keyword reports from the report rows fed to the platform; dates are "yyyy-MM-dd".
    /// </summary>
    public class ReportService : ServiceBase
    {
        public const int PageSize = 500;

        public ReportService(APIAuthHeader header) : base(header) { }

        private List<reportKeywordItem> Rows(PlatformAccount a, DateTime from, DateTime to, string type)
        {
            return QH360Platform.ReportRows(a.Id, from, to)
                .Where(r => string.IsNullOrEmpty(type) || string.Equals(type, "all", StringComparison.OrdinalIgnoreCase) || string.Equals(r.Device, type, StringComparison.OrdinalIgnoreCase))
                .Select(r => new reportKeywordItem
                {
                    keywordId = r.KeywordId, keyword = QH360Platform.Keyword(r.KeywordId)?.Word, date = r.Date.ToString("yyyy-MM-dd"),
                    groupId = QH360Platform.Keyword(r.KeywordId)?.GroupId ?? 0,
                    campaignId = QH360Platform.Group(QH360Platform.Keyword(r.KeywordId)?.GroupId ?? 0)?.CampaignId ?? 0,
                    views = r.Views, clicks = r.Clicks, totalCost = r.TotalCost, type = r.Device
                }).ToList();
        }

        private static DateTime Date(string text)
        {
            return DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        private APIResult<reportReportCountRsp> Count(List<reportKeywordItem> rows, APIResult<reportReportCountRsp> result)
        {
            result.body = new reportReportCountRsp { totalNumber = rows.Count, totalPage = (rows.Count + PageSize - 1) / PageSize };
            return result;
        }

        private static APIResult<reportKeywordRsp> Page(List<reportKeywordItem> rows, int page, APIResult<reportKeywordRsp> result)
        {
            result.body = new reportKeywordRsp { keywordList = rows.Skip(Math.Max(page - 1, 0) * PageSize).Take(PageSize).ToList() };
            return result;
        }

        public APIResult<reportReportCountRsp> keywordCount(reportKeywordCountReq req)
        {
            APIResult<reportReportCountRsp> result = new APIResult<reportReportCountRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            return Count(Rows(a, Date(req.startDate), Date(req.endDate), req.type), result);
        }

        public APIResult<reportKeywordRsp> keyword(reportKeywordReq req)
        {
            APIResult<reportKeywordRsp> result = new APIResult<reportKeywordRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            return Page(Rows(a, Date(req.startDate), Date(req.endDate), req.type), req.page, result);
        }

        public APIResult<reportReportCountRsp> keywordNowCount(reportKeywordNowCountReq req)
        {
            APIResult<reportReportCountRsp> result = new APIResult<reportReportCountRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            return Count(Rows(a, DateTime.Today, DateTime.Today, req.type), result);
        }

        public APIResult<reportKeywordRsp> keywordNow(reportKeywordNowReq req)
        {
            APIResult<reportKeywordRsp> result = new APIResult<reportKeywordRsp>();
            PlatformAccount a = Auth.Check(header, result);
            if (a == null) return result;
            return Page(Rows(a, DateTime.Today, DateTime.Today, req.type), req.page, result);
        }
    }
}
