// Stand-in for the Sogou ad platform SDK client (Jwsem.sogouapi): the request/response models the program sends and reads.
using System;
using System.Collections.Generic;
using Jwsem.sogouapi.MyEnum;

namespace Jwsem.sogouapi.Model
{
    public class StringMapItem
    {
        public string key { get; set; }
        public string value { get; set; }
    }

    public class IntMapItem
    {
        public string key { get; set; }
        public int value { get; set; }
    }

    /// <summary>
    /// Extra options of a request or an entity (string and int maps).
    /// </summary>
    public class OptType
    {
        public List<StringMapItem> optString { get; set; }
        public List<IntMapItem> optInt { get; set; }
    }

    public class AccountInfoType
    {
        public long? accountid { get; set; }
        public string userName { get; set; }
        public double? balance { get; set; }
        public double? totalCost { get; set; }
        public double? totalPay { get; set; }
        public double? budget { get; set; }
        public List<int> regions { get; set; }
        public List<string> excludeIp { get; set; }
        public List<string> domains { get; set; }
        public OptType opt { get; set; }
    }

    public class cpcPlanType
    {
        public long? cpcPlanId { get; set; }
        public string cpcPlanName { get; set; }
        public double? budget { get; set; }
        public List<int> regions { get; set; }
        public List<string> negativeWords { get; set; }
        public List<string> exactNegativeWords { get; set; }
        public List<string> excludeIps { get; set; }
        public string schedule { get; set; }
        public bool? pause { get; set; }
        public int? status { get; set; }
        public double? mobilePriceRate { get; set; }
        public bool? joinUnion { get; set; }
        public double? unionPrice { get; set; }
        public OptType opt { get; set; }
    }

    public class cpcGrpType
    {
        public long cpcGrpId { get; set; }
        public long cpcPlanId { get; set; }
        public string cpcGrpName { get; set; }
        public double? maxPrice { get; set; }
        public double? mobilePrice { get; set; }
        public bool? pause { get; set; }
        public int status { get; set; }
        public OptType opt { get; set; }
    }

    public class cpcType
    {
        public long cpcId { get; set; }
        public long cpcGrpId { get; set; }
        public string cpc { get; set; }
        public double? price { get; set; }
        public string visitUrl { get; set; }
        public string mobileVisitUrl { get; set; }
        public int? matchType { get; set; }
        public bool? pause { get; set; }
        public int? status { get; set; }
        public double? cpcQuality { get; set; }
        public double? mobileQuality { get; set; }
        public OptType opt { get; set; }
    }

    public class cpcIdeaType
    {
        public long cpcIdeaId { get; set; }
        public long cpcGrpId { get; set; }
        public string title { get; set; }
        public string description1 { get; set; }
        public string description2 { get; set; }
        public string visitUrl { get; set; }
        public string showUrl { get; set; }
        public string mobileVisitUrl { get; set; }
        public string mobileShowUrl { get; set; }
        public bool? pause { get; set; }
        public int status { get; set; }
    }

    public class cpcCpcGrpItem
    {
        public long cpcGrpId { get; set; }
        public List<cpcType> cpcTypeDtos { get; set; }
    }

    public class ColorTagType
    {
        public long tagId { get; set; }
        public string tagName { get; set; }
        public string color { get; set; }
        /// <summary>What the tag marks (1 keyword, 2 creative ...).</summary>
        public int tagType { get; set; }
        /// <summary>The tag's number on the account (1-8).</summary>
        public int tagValue { get; set; }
        public string tagValueDesc { get; set; }
    }

    // account
    public class accountGetAccountInfoReq { public bool? includeQuota { get; set; } }

    // plans
    public class cpcPlanGetAllCpcPlanRsp { public List<cpcPlanType> cpcPlanTypes { get; set; } }
    public class cpcPlanGetCpcPlanByCpcPlanIdReq { public List<long> cpcPlanIds { get; set; } }
    public class cpcPlanGetCpcPlanByCpcPlanIdRsp { public List<cpcPlanType> cpcPlanTypes { get; set; } }
    public class cpcPlanUpdateCpcPlanReq { public List<cpcPlanType> cpcPlanTypes { get; set; } }
    public class cpcPlanUpdateCpcPlanRsp { public List<cpcPlanType> cpcPlanTypes { get; set; } }

    // groups
    public class cpcGrpGetCpcGrpByCpcGrpIdReq { public List<long> cpcGrpIds { get; set; } }
    public class cpcGrpGetCpcGrpByCpcGrpIdRsp { public List<cpcGrpType> cpcGrpTypes { get; set; } }
    public class cpcGrpUpdateCpcGrpReq { public List<cpcGrpType> cpcGrpTypes { get; set; } }
    public class cpcGrpUpdateCpcGrpRsp { public List<cpcGrpType> cpcGrpTypes { get; set; } }

    // keywords
    public class cpcGetCpcByCpcIdReq { public List<long> cpcIds { get; set; } public bool? getTemp { get; set; } }
    public class cpcGetCpcByCpcIdRsp { public List<cpcType> cpcTypes { get; set; } }
    public class cpcGetCpcByCpcGrpIdReq { public List<long> cpcGrpIds { get; set; } public bool? getTemp { get; set; } }
    public class cpcGetCpcByCpcGrpIdRsp { public List<cpcCpcGrpItem> cpcGrpCpcs { get; set; } }
    public class cpcUpdateCpcReq { public List<cpcType> cpcTypes { get; set; } }
    public class cpcUpdateCpcRsp { public List<cpcType> cpcTypes { get; set; } }

    // ideas
    public class cpcIdeaGetCpcByCpcIdeaIdReq { public List<long> cpcIdeaIds { get; set; } }
    public class cpcIdeaGetCpcByCpcIdeaIdRsp { public List<cpcIdeaType> cpcIdeaTypes { get; set; } }

    // whole-account download
    public class accountSplitDownloadGetAccountFileIdReq
    {
        public List<long> cpcPlanIds { get; set; }
        public bool includeQuality { get; set; }
        public bool includeTemp { get; set; }
        public OptType opt { get; set; }
    }

    public class accountSplitDownloadGetAccountFileIdRsp { public string accountFileId { get; set; } }

    public class accountSplitDownloadGetAccountSplitFileStatusReq { public string accountFileId { get; set; } }

    public class accountSplitDownloadMaterialType
    {
        public string materialType { get; set; }
        public List<string> fid { get; set; }
    }

    public class accountSplitDownloadAccountFilePathType
    {
        public List<accountSplitDownloadMaterialType> materialList { get; set; }
    }

    public class accountSplitDownloadGetAccountSplitFileStatusRsp
    {
        public EGeneratedStaus isGenerated { get; set; }
        public accountSplitDownloadAccountFilePathType accountFilePath { get; set; }

        public accountSplitDownloadAccountFilePathType GetAccountFilePath()
        {
            return accountFilePath;
        }
    }

    // reports
    public class reportGetReportIdReq
    {
        public List<string> performanceData { get; set; }
        public DateTime startDate { get; set; }
        public DateTime endDate { get; set; }
        public EGenReportType reportType { get; set; }
        public int? device { get; set; }
        public EUnitOfTime unitOfTime { get; set; }
        public List<long> idList { get; set; }
        /// <summary>Only the ids, no names, in the report rows.</summary>
        public bool idOnly { get; set; }
        public ELevelOfDetails levelOfDetails { get; set; }
        public ESogouPlatform platform { get; set; }
        public EGenStatRange statRange { get; set; }
    }

    /// <summary>What a report's rows are.</summary>
    public enum EGenReportType { account = 1, plan = 2, group = 3, idea = 4, keyword = 5 }

    /// <summary>The level the figures are summed at.</summary>
    public enum ELevelOfDetails { account = 1, plan = 2, group = 3, idea = 4, keyword = 5 }

    /// <summary>Which devices' traffic a report counts.</summary>
    public enum ESogouPlatform { all = 0, pc = 1, mobile = 2 }

    /// <summary>Which objects a report is limited to.</summary>
    public enum EGenStatRange { account = 1, plan = 2, group = 3, idea = 4, keyword = 5 }

    public class reportGetReportIdRsp { public string reportId { get; set; } }
    public class reportGetReportStateReq { public string reportId { get; set; } }
    public class reportGetReportStateRsp { public EGeneratedStaus isGenerated { get; set; } }
    public class reportGetReportPathReq { public string reportId { get; set; } }
    public class reportGetReportPathRsp { public string reportPath { get; set; } }

    // page preview (the search-result page a keyword gets in a region)
    public class AdQueryRequestDto
    {
        public string adKey { get; set; }
        public string province { get; set; }
        public string city { get; set; }
    }
    public class pagePreviewGetPagePreviewReq { public AdQueryRequestDto adQueryRequestDto { get; set; } }
    public class pagePreviewGetMobilePagePreviewReq { public AdQueryRequestDto adQueryRequestDto { get; set; } }
    public class pagePreviewGetPagePreviewRsp { public string pagePreviewContent { get; set; } }
}
