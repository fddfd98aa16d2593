// Stand-in for the 360 ad platform SDK client (Jwsem.qh360api): request and response models of its services.
using System.Collections.Generic;
using Jwsem.qh360api.Common;

namespace Jwsem.qh360api.Model
{
    public class accountInfoRsp
    {
        public long id { get; set; }
        public string userName { get; set; }
        public double balance { get; set; }
        public double budget { get; set; }
        public double totalCost { get; set; }
        public double totalPay { get; set; }
        public string region { get; set; }
        public string excludeIp { get; set; }
        public string domains { get; set; }
        public string regDomain { get; set; }
        public string status { get; set; }
    }

    public class accountUpdateBudgetReq
    {
        public double budget { get; set; }
        public string platType { get; set; }
    }

    public class accountUpdateBudgetRsp
    {
        public int affectedRecords { get; set; }
    }

    public class idListRsp
    {
        public List<long> idList { get; set; } = new List<long>();
    }

    public class loginRsp
    {
        public long accountId { get; set; }
        public string accessToken { get; set; }
    }
}

namespace Jwsem.qh360api.Model.MCampaignInfo
{
    public class campaignInfoItem
    {
        public long id { get; set; }
        public string name { get; set; }
        public double budget { get; set; }
        public string status { get; set; }
        public string region { get; set; }
        public double mobilePriceRate { get; set; }
    }

    public class campaignInfoRsp
    {
        public List<campaignInfoItem> campaignList { get; set; } = new List<campaignInfoItem>();
    }

    public class campaignUpdateReq
    {
        public long id { get; set; }
        public string name { get; set; }
        public double? budget { get; set; }
        public string region { get; set; }
        public string status { get; set; }
        public double? mobilePriceRate { get; set; }
    }

    public class capaignBatchUpdateRsp
    {
        /// <summary>
        /// Ids of the plans the update changed.
        /// </summary>
        public List<long> affectedRecords { get; set; } = new List<long>();
        public List<FailureItem> failures { get; set; } = new List<FailureItem>();
    }
}

namespace Jwsem.qh360api.Model.MGroupInfo
{
    public class groupInfoItem
    {
        public long id { get; set; }
        public long campaignId { get; set; }
        public string name { get; set; }
        public double price { get; set; }
        public string status { get; set; }
    }

    public class groupInfoRsp
    {
        public List<groupInfoItem> groupList { get; set; } = new List<groupInfoItem>();
    }

    public class groupUpdateReq
    {
        public long id { get; set; }
        public double? price { get; set; }
        public string status { get; set; }
    }

    public class groupBatchUpdateRsp
    {
        public List<long> affectedIds { get; set; } = new List<long>();
        public List<FailureItem> failures { get; set; } = new List<FailureItem>();
    }
}

namespace Jwsem.qh360api.Model.MKeywordInfo
{
    public class keywordInfoItem
    {
        public long id { get; set; }
        public long groupId { get; set; }
        public string word { get; set; }
        public double price { get; set; }
        public string matchType { get; set; }
        public string status { get; set; }
        public string mobileStatus { get; set; }
        public string destinationUrl { get; set; }
        public string mobileDestinationUrl { get; set; }
        /// <summary>
        /// The keyword's own switch ("pause" or "enable").
        /// </summary>
        public string optStatus { get; set; }
    }

    public class keywordInfoItemRsp
    {
        public List<keywordInfoItem> keywordList { get; set; } = new List<keywordInfoItem>();
    }

    public class keywordUpdateReq
    {
        public long id { get; set; }
        public double? price { get; set; }
        public string url { get; set; }
        public string mobileUrl { get; set; }
        /// <summary>exact, phrase or broad; null leaves the match type as it is.</summary>
        public string matchType { get; set; }
    }

    public class keywordUpdateStatusReq
    {
        public long id { get; set; }
        public string status { get; set; }
    }

    public class keywordUpdateRsp
    {
        public List<long> affectedIds { get; set; } = new List<long>();
        public List<FailureItem> failures { get; set; } = new List<FailureItem>();
    }
}

namespace Jwsem.qh360api.Model.MIdeaInfo
{
    public class ideaInfoItem
    {
        public long id { get; set; }
        public long groupId { get; set; }
        public string title { get; set; }
        public string description1 { get; set; }
        public string description2 { get; set; }
        public string destinationUrl { get; set; }
        public string displayUrl { get; set; }
        public string status { get; set; }
    }

    public class ideaInfoRsp
    {
        public List<ideaInfoItem> ideaList { get; set; } = new List<ideaInfoItem>();
    }
}

namespace Jwsem.qh360api.Model.MToolInfo
{
    public class toolRealTimeQueryResultReq
    {
        public string queryInfo { get; set; }
        public string region { get; set; }
        public string type { get; set; }
        public string os { get; set; }
    }

    public class rankingItem
    {
        public int ranking { get; set; }
    }

    public class toolRealTimeQueryResultRsp
    {
        public rankingItem left { get; set; }
        public rankingItem right { get; set; }
        public rankingItem bottom { get; set; }
    }
}

namespace Jwsem.qh360api.Model.MTagInfo
{
    public class TagItem
    {
        public long id { get; set; }
        public string title { get; set; }
        public int is_important { get; set; }
    }

    public class TagsRsp
    {
        public List<TagItem> tagList { get; set; } = new List<TagItem>();
    }

    public class TagAddRsp
    {
        public long id { get; set; }
    }

    public class UpdateTagItem
    {
        public string id { get; set; }
        public string title { get; set; }
    }

    public enum bindKeywordAction
    {
        ADD,
        DELETE,
    }

    public enum bindKeywordPattern
    {
        BATCH,
        SINGLE,
    }

    public class bindTagReq
    {
        public bindKeywordAction action { get; set; }
        public bindKeywordPattern pattern { get; set; }
        /// <summary>
        /// Keyword id to the tag ids to bind to it.
        /// </summary>
        public Dictionary<string, List<string>> kwData { get; set; } = new Dictionary<string, List<string>>();
    }

    public class TagOperateRsp
    {
        public int affectedRecords { get; set; }
    }
}

namespace Jwsem.qh360api.Model.MReportInfo
{
    public class reportKeywordCountReq
    {
        public string startDate { get; set; }
        public string endDate { get; set; }
        public string level { get; set; }
        public string type { get; set; }
    }

    public class reportKeywordReq : reportKeywordCountReq
    {
        public int page { get; set; }
    }

    public class reportKeywordNowCountReq
    {
        public string level { get; set; }
        public string type { get; set; }
    }

    public class reportKeywordNowReq : reportKeywordNowCountReq
    {
        public int page { get; set; }
    }

    public class reportReportCountRsp
    {
        public int totalNumber { get; set; }
        public int totalPage { get; set; }
    }

    public class reportKeywordItem
    {
        public long campaignId { get; set; }
        public long groupId { get; set; }
        public long keywordId { get; set; }
        /// <summary>Average rank, as the platform sends it (text; empty when not known).</summary>
        public string avgPosition { get; set; }
        public string keyword { get; set; }
        public string date { get; set; }
        public long views { get; set; }
        public long clicks { get; set; }
        public double totalCost { get; set; }
        public string type { get; set; }
    }

    public class reportKeywordRsp
    {
        public List<reportKeywordItem> keywordList { get; set; } = new List<reportKeywordItem>();
    }
}
