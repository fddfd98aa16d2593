using System;
using System.Collections.Generic;
using System.Linq;
using Jwsem.qh360api.Api;
using Jwsem.qh360api.Common;
using Jwsem.qh360api.Model;
using Jwsem.qh360api.Model.MCampaignInfo;
using Jwsem.qh360api.Model.MGroupInfo;
using Jwsem.qh360api.Model.MIdeaInfo;
using Jwsem.qh360api.Model.MKeywordInfo;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Common;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using Pro.Common;
using static Pro.BidQH360.Enum.QH360Enum;

namespace Pro.BidQH360.AccountManager.Download
{
    /// <summary>
    /// 下载账户数据: reads an account's plans, groups, keywords and ideas from the 360 platform and
    /// writes them into the account's bid database, in place of what an earlier download left there.
    /// </summary>
    public static class AccountDownloader
    {
        /// <summary>
        /// Downloads the whole account; report gets (done, total, text) after each plan. False
        /// (and the local data left as it was) when the platform refuses a call.
        /// </summary>
        public static bool Download(long accountId, Action<int, int, string> report = null)
        {
            try
            {
                APIAuthHeader header = AppGlobal.GetAuthHeader(accountId);
                if (header == null || string.IsNullOrEmpty(header.accessToken))
                {
                    BidQH360Log.BidQH360.Print.Error("下载账户数据:账户[" + accountId + "]未登录");
                    return false;
                }
                APIResult<accountInfoRsp> info = new AccountService(header).getInfo();
                if (!Succeeded(info, "账户信息")) return false;
                APIResult<idListRsp> planIds = new AccountService(header).getCampaignIdList();
                if (!Succeeded(planIds, "计划列表")) return false;

                DateTime now = DateTime.Now;
                List<MPlan> plans = new List<MPlan>();
                List<MGroup> groups = new List<MGroup>();
                List<MBidKeyword> keywords = new List<MBidKeyword>();
                List<MIdea> ideas = new List<MIdea>();
                List<campaignInfoItem> campaigns = new List<campaignInfoItem>();
                if (planIds.body.idList.Count > 0)
                {
                    APIResult<campaignInfoRsp> campaignInfo = new CampaignService(header).getInfoByIdList(planIds.body.idList);
                    if (!Succeeded(campaignInfo, "计划信息")) return false;
                    campaigns = campaignInfo.body.campaignList;
                }
                int done = 0;
                foreach (campaignInfoItem campaign in campaigns)
                {
                    APIResult<idListRsp> groupIds = new GroupService(header).getIdListByCampaignId(campaign.id);
                    if (!Succeeded(groupIds, "推广组列表")) return false;
                    List<groupInfoItem> campaignGroups = new List<groupInfoItem>();
                    if (groupIds.body.idList.Count > 0)
                    {
                        APIResult<groupInfoRsp> groupInfo = new GroupService(header).getInfoByIdList(groupIds.body.idList);
                        if (!Succeeded(groupInfo, "推广组信息")) return false;
                        campaignGroups = groupInfo.body.groupList;
                    }
                    long planKeywords = 0, planIdeas = 0;
                    foreach (groupInfoItem group in campaignGroups)
                    {
                        APIResult<idListRsp> keywordIds = new KeywordService(header).getIdListByGroupId(group.id);
                        if (!Succeeded(keywordIds, "关键词列表")) return false;
                        List<keywordInfoItem> groupKeywords = new List<keywordInfoItem>();
                        if (keywordIds.body.idList.Count > 0)
                        {
                            APIResult<keywordInfoItemRsp> keywordInfo = new KeywordService(header).getInfoByIdList(keywordIds.body.idList);
                            if (!Succeeded(keywordInfo, "关键词信息")) return false;
                            groupKeywords = keywordInfo.body.keywordList;
                        }
                        APIResult<ideaInfoRsp> ideaInfo = new CreativeService(header).getInfoByGroupId(group.id);
                        if (!Succeeded(ideaInfo, "创意信息")) return false;

                        foreach (keywordInfoItem k in groupKeywords)
                        {
                            // The mobile price is the PC price times the plan's mobile ratio, as a price change works it out.
                            double mobilePrice = (k.price * campaign.mobilePriceRate).ToDoubleF2();
                            keywords.Add(new MBidKeyword
                            {
                                KeywordID = k.id, AccountID = accountId, PlanID = campaign.id, GroupID = group.id, Keyword = k.word,
                                Pause = ToPause(k.status), OnlineStatus = ToOnline(k.status), MobileOnlineStatus = ToOnline(k.mobileStatus),
                                MatchType = ToMatchType(k.matchType), PCPrice = k.price, InitPCPrice = k.price,
                                PriceRatio = campaign.mobilePriceRate, MobilePrice = mobilePrice, InitMobilePrice = mobilePrice,
                                AccountName = info.body.userName, PlanName = campaign.name, GroupName = group.name,
                                Visiturl = k.destinationUrl ?? string.Empty, MobileVisiturl = k.mobileDestinationUrl ?? string.Empty,
                                KeywordLength = (k.word ?? string.Empty).Length, CreateTime = now, UpdateTime = now
                            });
                        }
                        foreach (ideaInfoItem i in ideaInfo.body.ideaList)
                        {
                            ideas.Add(new MIdea
                            {
                                IdeaID = i.id, PlanID = campaign.id, GroupID = group.id, Title = i.title, Description1 = i.description1,
                                Description2 = i.description2, VisitUrl = i.destinationUrl, ShowUrl = i.displayUrl,
                                Pause = ToPause(i.status), OnlineStatus = ToOnline(i.status), CreateTime = now, UpdateTime = now
                            });
                        }
                        groups.Add(new MGroup
                        {
                            GroupID = group.id, PlanID = campaign.id, GroupName = group.name, Price = group.price, Pause = (int)ToPause(group.status),
                            OnlineStatus = (int)ToOnline(group.status), KeywordCount = groupKeywords.Count, IdeaCount = ideaInfo.body.ideaList.Count,
                            CreateTime = now, UpdateTime = now
                        });
                        planKeywords += groupKeywords.Count;
                        planIdeas += ideaInfo.body.ideaList.Count;
                    }
                    plans.Add(new MPlan
                    {
                        PlanId = campaign.id, AccountID = accountId, PlanName = campaign.name, Budget = campaign.budget, Pause = (int)ToPause(campaign.status),
                        OnlineStatus = (int)ToOnline(campaign.status), Regions = campaign.region ?? string.Empty, Groupcount = campaignGroups.Count,
                        Keywordcount = planKeywords, Ideacount = planIdeas, CreateTime = now, UpdateTime = now
                    });
                    done++;
                    report?.Invoke(done, campaigns.Count, campaign.name);
                }

                MAccount account = new MAccount
                {
                    AccountID = accountId, AccountName = info.body.userName, Balance = info.body.balance, Budget = info.body.budget,
                    TotalCost = info.body.totalCost, TotalPay = info.body.totalPay, Regions = info.body.region ?? string.Empty,
                    ExcludeIps = info.body.excludeIp ?? string.Empty, domains = info.body.domains ?? string.Empty,
                    RegDomain = info.body.regDomain ?? string.Empty, CreateTime = now, UpdateTime = now
                };
                return Save(accountId, account, plans, groups, keywords, ideas);
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error("下载账户数据:账户[" + accountId + "]", ex);
                return false;
            }
        }

        private static bool Succeeded(APIResultBase result, string what)
        {
            if (result.status == ResultStatus.SUCCESS && (result.failures == null || result.failures.Count == 0)) return true;
            FailureItem fail = result.failures?.FirstOrDefault();
            BidQH360Log.BidQH360.Print.Error("下载账户数据:获取" + what + "失败" + (fail == null ? string.Empty : ",错误码:" + fail.code + "," + fail.message));
            return false;
        }

        /// <summary>
        /// Replaces the account's structure in its bid database; the keywords' bid rules and tag groups stay,
        /// and the default tag group (relation 0 with tab 0, which 标签 saves "no tag" under) is put there when missing.
        /// </summary>
        private static bool Save(long accountId, MAccount account, List<MPlan> plans, List<MGroup> groups, List<MBidKeyword> keywords, List<MIdea> ideas)
        {
            DBKey key = BidDBFactory.GetBidDBKey(accountId);
            if (!BidDBFactory.InitDataBase(key)) return false;
            if (BTabRelation.GetTabIdsByTabRelation(key, 0).Count == 0 && !BTabRelationBase.Insert(key, new MTabRelation() { TabRelationID = 0, TabID = 0 })) return false;
            List<SqlWhere> all = new List<SqlWhere>();
            if (!BAccountBase.Delete(key, all) || !BAccountBase.Insert(key, account)) return false;
            if (!BPlanBase.Delete(key, all) || (plans.Count > 0 && !BPlanBase.Insert(key, plans))) return false;
            if (!BGroupBase.Delete(key, all) || (groups.Count > 0 && !BGroupBase.Insert(key, groups))) return false;
            if (!BIdeaBase.Delete(key, all) || (ideas.Count > 0 && !BIdeaBase.Insert(key, ideas))) return false;
            if (!BBidKeywordBase.Delete(key, all) || (keywords.Count > 0 && !BBidKeywordBase.Insert(key, keywords))) return false;
            return true;
        }

        private static PauseStatus ToPause(string status)
        {
            return string.Equals(status, "pause", StringComparison.OrdinalIgnoreCase) || string.Equals(status, "PAUSED", StringComparison.OrdinalIgnoreCase)
                ? PauseStatus.Pause : PauseStatus.Online;
        }

        private static OnlineStatus ToOnline(string status)
        {
            switch ((status ?? string.Empty).ToUpperInvariant())
            {
                case "ACTIVE":
                case "ENABLE":
                    return OnlineStatus.Valid;
                case "PAUSE":
                case "PAUSED":
                    return OnlineStatus.Paused;
                case "PENDING":
                    return OnlineStatus.UnderReview;
                case "REJECT":
                    return OnlineStatus.QH360_KeyWord_Reject;
                default:
                    return OnlineStatus.Max;
            }
        }

        private static MatchType ToMatchType(string matchType)
        {
            switch ((matchType ?? string.Empty).ToLowerInvariant())
            {
                case "exact": return MatchType.Exact;
                case "phrase": return MatchType.Phrase;
                case "broad": return MatchType.Broad;
                default: return MatchType.None;
            }
        }
    }
}
