using System;
using System.Collections.Generic;
using System.Linq;
using Pro.API;
using Pro.API.Baidu;
using Pro.API.Baidu.Model;
using Pro.API.Baidu.V4API;
using Pro.Bll;
using Pro.Log;
using Pro.Model.Bidding;
using Pro.Model.ProConfig;
using Pro.ProBiddingAd.Common;
using Pro.ProjectInterfaces;
using Pro.PromotePlatformBaidu;
using RequestResult = Pro.ProBiddingAd.Common.RequestResult;

namespace Pro.ProBiddingAd.Baidu
{
    /// <summary>
    /// 百度竞价实例：调价引擎（BidTemplate）通过它核对账户、计划、单元、关键词，取创意的显示网址，
    /// 查关键词在推广预览（或搜索页）上的排名，并修改关键词出价。账户须已登录（BaiduGlobal.CurrentUserList）。
    /// </summary>
    public class BiddingBaiduInstance : InterfaceBidding
    {
        /// <summary>
        /// 已登录百度账户（BaiduGlobal.CurrentUserList）的 API 登录头；账户未登录时为 null
        /// </summary>
        public static BaiduAuthHeader getAuthHeader(long accountId)
        {
            ISettingItem item;
            lock (BaiduGlobal.CurrentUserList)
            {
                item = BaiduGlobal.CurrentUserList.FirstOrDefault(a => a.AccountID == accountId.ToString());
            }
            if (item == null)
            {
                return null;
            }
            return new BaiduAuthHeader()
            {
                Username = item.AccountName,
                Password = item.AccountPassword,
                Token = string.IsNullOrEmpty(item.AccessToken) ? TokenLibrary.BaiduToken : item.AccessToken,
                Target = string.Empty,
                AccessToken = string.Empty
            };
        }

        /// <summary>
        /// The account can be bid on when it is signed in.
        /// </summary>
        public ECompleteStatus GetVerifyAccount(long accountid)
        {
            return getAuthHeader(accountid) != null ? ECompleteStatus.NormalEnd : ECompleteStatus.ServiceApiUnavailable;
        }

        /// <summary>
        /// The hosts of the display urls of the group's ideas that are not paused (mobile: the mobile
        /// display url when the idea has one), each once, then the account's second-level domains.
        /// </summary>
        public List<string> GetIdeaUrls(long accountid, long groupid, bool ismobile, MSecondUrl mSecondUrl)
        {
            List<string> urls = new List<string>();
            BaiduAuthHeader header = getAuthHeader(accountid);
            if (header == null) return urls;
            try
            {
                List<MCreativeInfo> ideas = null;
                Result result = new V4_CreativeService(header).getCreativeByAdgroupId(new List<long> { groupid }, ref ideas);
                if (result.Successed && ideas != null)
                {
                    foreach (MCreativeInfo idea in ideas.Where(i => i.pause != true))
                    {
                        string url = ismobile && !string.IsNullOrEmpty(idea.mobileDisplayUrl) ? idea.mobileDisplayUrl : idea.pcDisplayUrl;
                        string host = HostOf(url);
                        if (!string.IsNullOrEmpty(host) && !urls.Contains(host)) urls.Add(host);
                    }
                }
                if (mSecondUrl != null && mSecondUrl.SecondUrls != null)
                {
                    foreach (string second in mSecondUrl.SecondUrls)
                    {
                        string host = HostOf(second);
                        if (!string.IsNullOrEmpty(host) && !urls.Contains(host)) urls.Add(host);
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("获取创意网址失败", ex);
            }
            return urls;
        }

        /// <summary>
        /// The plan must exist and not be paused; ratioprice gets its mobile price ratio.
        /// </summary>
        public ECompleteStatus GetVerifyCampaign(long accountid, long campaignid, ref double ratioprice, ref int plantform)
        {
            BaiduAuthHeader header = getAuthHeader(accountid);
            if (header == null) return ECompleteStatus.ServiceApiUnavailable;
            try
            {
                List<MCampaignInfo> campaigns = null;
                Result result = new V4_CampaignService(header).getCampaignByCampaignId(new List<long> { campaignid }, ref campaigns);
                if (!result.Successed) return ECompleteStatus.NetException;
                MCampaignInfo campaign = campaigns == null ? null : campaigns.FirstOrDefault();
                if (campaign == null) return ECompleteStatus.CampaignNotExist;
                if (campaign.pause == true) return ECompleteStatus.CampaignStateStop;
                if (campaign.priceRatio.HasValue) ratioprice = campaign.priceRatio.Value;
                if (campaign.device.HasValue) plantform = campaign.device.Value;
                return ECompleteStatus.NormalEnd;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("核对推广计划失败", ex);
                return ECompleteStatus.CampaignStateError;
            }
        }

        /// <summary>
        /// The group must exist and not be paused; price gets its highest price and groupratio its
        /// own mobile price ratio when it has one.
        /// </summary>
        public ECompleteStatus GetVerifyAdGroup(long accountid, long adgroupid, out double price, ref double groupratio, ref int plantform)
        {
            price = 0;
            BaiduAuthHeader header = getAuthHeader(accountid);
            if (header == null) return ECompleteStatus.ServiceApiUnavailable;
            try
            {
                List<MAdgroupInfo> groups = null;
                Result result = new V4_AdgroupService(header).getAdgroupByAdgroupId(new List<long> { adgroupid }, ref groups);
                if (!result.Successed) return ECompleteStatus.NetException;
                MAdgroupInfo group = groups == null ? null : groups.FirstOrDefault();
                if (group == null) return ECompleteStatus.AdGroupStateInvalid;
                if (group.pause == true) return ECompleteStatus.AdGroupStateSuspend;
                price = group.maxPrice ?? 0;
                if (group.priceRatio.HasValue && group.priceRatio.Value > 0) groupratio = group.priceRatio.Value;
                return ECompleteStatus.NormalEnd;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("核对推广单元失败", ex);
                return ECompleteStatus.AdGroupStateError;
            }
        }

        /// <summary>
        /// The keyword must exist and not be paused; price is its own price, or its group's highest
        /// price when it has none; quality is the PC or mobile quality by the bid's way.
        /// </summary>
        public ECompleteStatus GetVerifyKeyword(long accountid, long keywordid, EBiddingWays way, out double price, out int status, out int qualityscope, out string visitPcUrl, out string visitMobileUrl)
        {
            price = 0;
            status = 0;
            qualityscope = 0;
            visitPcUrl = null;
            visitMobileUrl = null;
            BaiduAuthHeader header = getAuthHeader(accountid);
            if (header == null) return ECompleteStatus.ServiceApiUnavailable;
            try
            {
                MKeywordInfo keyword;
                ECompleteStatus found = GetKeyword(header, keywordid, out keyword);
                if (found != ECompleteStatus.NormalEnd) return found;
                status = keyword.status ?? 0;
                qualityscope = (BidTemplate.IsMobileWay(way) ? keyword.mobileQuality : keyword.pcQuality) ?? 0;
                visitPcUrl = keyword.pcDestinationUrl;
                visitMobileUrl = keyword.mobileDestinationUrl;
                if (keyword.pause == true) return ECompleteStatus.KeywordStateInvalid;
                if (keyword.price.HasValue)
                {
                    price = keyword.price.Value;
                }
                else
                {
                    double groupRatio = 0;
                    int platform = 0;
                    ECompleteStatus group = GetVerifyAdGroup(accountid, keyword.adgroupId ?? 0, out price, ref groupRatio, ref platform);
                    if (group != ECompleteStatus.NormalEnd) return group;
                }
                return ECompleteStatus.NormalEnd;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("核对关键词失败", ex);
                return ECompleteStatus.KeywordStateError;
            }
        }

        /// <summary>
        /// The rank on the PC search page (037's page reader): top ads first, then the right-hand ones.
        /// </summary>
        public MADPostion GetADPostionSearchEngine(string keyword, List<string> ideaurls, List<string> rivalsurls)
        {
            try
            {
                RequestResult result = MySearch.SearchHtmlPc(keyword);
                if (result.State != RequestState.Completed || string.IsNullOrEmpty(result.Html)) return null;
                SearchResultBean bean = HtmlParsing.GetSearchResultBean(keyword, result.Html);
                List<string> shown = bean.TopAds.Concat(bean.RightAds).Select(a => a.DisplayUrl).ToList();
                return Position(keyword, shown, bean.TopAds.Count, ideaurls, rivalsurls);
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("搜索页排名查询失败", ex);
                return null;
            }
        }

        /// <summary>
        /// The program reads no mobile search page: null (the engine asks the platform's preview).
        /// </summary>
        public MADPostion GetADPostionSearchEngineMobile(string keyword, List<string> ideaurls, List<string> rivalsurls)
        {
            return null;
        }

        public MADPostion GetADPostionWebManager(long accountid, long groupid, long keywordid, string keyword, List<string> ideaurls, List<string> rivalsurls, string region)
        {
            return Preview(accountid, keyword, 0, region, ideaurls, rivalsurls);
        }

        public MADPostion GetADPostionWebManagerMobile(long accountid, long groupid, long keywordid, string keyword, List<string> ideaurls, List<string> rivalsurls, string region, int platform)
        {
            return Preview(accountid, keyword, 1, region, ideaurls, rivalsurls);
        }

        /// <summary>
        /// No bid service is joined to the Baidu module: null.
        /// </summary>
        public MADPostion GetADPostionMiredorService(string keyword, List<string> ideaurls, List<string> rivalsurls, string region)
        {
            return null;
        }

        /// <summary>
        /// Sets the keyword's price on the platform and reads back its price, status and quality.
        /// </summary>
        public ECompleteStatus UpdateKeywodPrice(long accountid, long keywordid, ref double price, ref int status, ref int qualityscope, bool isMobileBid)
        {
            BaiduAuthHeader header = getAuthHeader(accountid);
            if (header == null) return ECompleteStatus.ServiceApiUnavailable;
            try
            {
                List<MKeywordInfo> updated = null;
                Result result = new V4_KeywordService(header).updateKeyword(new List<MKeywordInfo> { new MKeywordInfo { keywordId = keywordid, price = Math.Round(price, 2) } }, ref updated);
                if (!result.Successed)
                {
                    MyLog.BiddingBaidu.Print.Error("修改关键词出价失败:" + keywordid + " " + (result.Res != null && result.Res.failures != null && result.Res.failures.Length > 0 ? result.Res.failures[0].message : string.Empty));
                    return result.Res != null && result.Res.failures != null && result.Res.failures.Any(f => f.code == 901) ? ECompleteStatus.KeywordNotExist : ECompleteStatus.NetException;
                }
                MKeywordInfo keyword = updated == null ? null : updated.FirstOrDefault();
                if (keyword == null) return ECompleteStatus.KeywordNotExist;
                price = keyword.price ?? price;
                status = keyword.status ?? status;
                qualityscope = (isMobileBid ? keyword.mobileQuality : keyword.pcQuality) ?? qualityscope;
                return ECompleteStatus.NormalEnd;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("修改关键词出价失败", ex);
                return ECompleteStatus.KeywordStateError;
            }
        }

        /// <summary>
        /// No bid service proposes prices to the Baidu module: null.
        /// </summary>
        public MResultOpt GetResultOpt(MADPostion adpostion, long accountid, string serviceid, double historyprice, int keywordstatus, int qualityscope, EMemoryType memorytype)
        {
            return null;
        }

        #region helpers

        private static ECompleteStatus GetKeyword(BaiduAuthHeader header, long keywordid, out MKeywordInfo keyword)
        {
            keyword = null;
            List<MKeywordInfo> keywords = null;
            Result result = new V4_KeywordService(header).getKeywordByKeywordId(new List<long> { keywordid }, ref keywords);
            if (!result.Successed) return ECompleteStatus.NetException;
            keyword = keywords == null ? null : keywords.FirstOrDefault();
            return keyword == null ? ECompleteStatus.KeywordNotExist : ECompleteStatus.NormalEnd;
        }

        /// <summary>
        /// The rank of the ideas' hosts among the ads the platform's preview shows for the keyword on
        /// the device (0 PC, 1 mobile) and region (a region code, 0 for all).
        /// </summary>
        private MADPostion Preview(long accountid, string keyword, int device, string region, List<string> ideaurls, List<string> rivalsurls)
        {
            BaiduAuthHeader header = getAuthHeader(accountid);
            if (header == null) return null;
            try
            {
                int regionCode;
                int.TryParse(region, out regionCode);
                Pro.API.Baidu.RankService.PreviewInfo[] previews;
                MyResHeader res = ServiceRank.GetPreview(header, new string[] { keyword }, device, regionCode, 0, 0, 0, out previews);
                if (res.Failures != null || previews == null || previews.Length == 0) return null;
                List<string> shown = (previews[0].displayUrls ?? new string[0]).ToList();
                return Position(keyword, shown, shown.Count, ideaurls, rivalsurls);
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("推广预览排名查询失败", ex);
                return null;
            }
        }

        /// <summary>
        /// The first shown ad whose host is one of the ideas' is ours: its rank (from 1) and side (the
        /// first leftCount ads are on the left, the rest on the right); not shown gives OutPutNum, rank 0.
        /// </summary>
        private static MADPostion Position(string keyword, List<string> shown, int leftCount, List<string> ideaurls, List<string> rivalsurls)
        {
            List<string> own = (ideaurls ?? new List<string>()).Select(HostOf).Where(h => !string.IsNullOrEmpty(h)).ToList();
            List<string> rivals = (rivalsurls ?? new List<string>()).Select(HostOf).Where(h => !string.IsNullOrEmpty(h)).ToList();
            MADPostion position = new MADPostion { Keyword = keyword, Postion = EPostionType.OutPutNum, Ranking = 0, RivalsPostion = EPostionType.OutPutNum };
            for (int i = 0; i < shown.Count; i++)
            {
                string host = HostOf(shown[i]);
                if (position.Ranking == 0 && own.Contains(host))
                {
                    position.Ranking = i + 1;
                    position.Postion = i < leftCount ? EPostionType.Left : EPostionType.Right;
                    position.BidUrl = shown[i];
                    position.PreAdUrl = i > 0 ? shown[i - 1] : null;
                    position.LastAdUrl = i + 1 < shown.Count ? shown[i + 1] : null;
                }
                else if (position.RivalsRanking == 0 && rivals.Contains(host))
                {
                    position.RivalsRanking = i + 1;
                    position.RivalsPostion = i < leftCount ? EPostionType.Left : EPostionType.Right;
                }
            }
            return position;
        }

        private static string HostOf(string url)
        {
            if (string.IsNullOrEmpty(url)) return null;
            string host = url.Trim();
            int scheme = host.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0) host = host.Substring(scheme + 3);
            int slash = host.IndexOfAny(new[] { '/', '?', '#' });
            return (slash >= 0 ? host.Substring(0, slash) : host).ToLowerInvariant();
        }

        #endregion
    }
}
