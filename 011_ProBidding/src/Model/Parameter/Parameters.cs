using System;
using System.Collections.Generic;
using Pro.Bidding.Model.Algorithm;

namespace Pro.Bidding.Model.Parameter
{
    using BidEnum = Pro.Bidding.Enum.BidEnum;

    /// <summary>
    /// Arguments of the IBidInterface calls; each carries the run's cancel flag so a platform can
    /// stop waiting when the run is paused.
    /// </summary>
    public abstract class ParaBase
    {
        public long AccountId { get; set; }

        /// <summary>
        /// When the answer kept with the arguments was got; a cached check older than its window
        /// is asked again.
        /// </summary>
        public DateTime UpdateTime { get; set; }

        public MCancelToken MCancle { get; set; }
    }

    public class ParaAccount : ParaBase
    {
    }

    public class ParaPlan : ParaBase
    {
        public long PlanId { get; set; }
        public int PlanState { get; set; }
        /// <summary>
        /// Region codes the plan shows in.
        /// </summary>
        public List<int> Regions { get; set; }
        public int DefaultRegion { get; set; }
        public decimal PriceRatio { get; set; }
        public BidEnum.EPriceRatioType EPriceRatioType { get; set; }
    }

    public class ParaGroup : ParaBase
    {
        public long GroupId { get; set; }
        public int GroupState { get; set; }
        public decimal GroupPrice { get; set; }
        public decimal PriceRatio { get; set; }
    }

    public class ParaIdea : ParaBase
    {
        public ParaIdea()
        {
        }

        public ParaIdea(long accountId, long planId, long groupId)
        {
            AccountId = accountId;
            PlanId = planId;
            GroupId = groupId;
        }

        public long PlanId { get; set; }
        public long GroupId { get; set; }
        public List<string> IdeaUrls { get; set; }
        public bool IsOnlySecondUrl { get; set; }
        public List<string> ContentRegex { get; set; }
        public bool IsContentRegex { get; set; }
        public int RegexType { get; set; }
    }

    public class ParaKeyword : ParaBase
    {
        public long KeywordId { get; set; }
        /// <summary>
        /// The keyword's state as the platform reports it.
        /// </summary>
        public int Status { get; set; }
        public decimal Price { get; set; }
        public decimal GroupPrice { get; set; }
        public string PcVisitUrl { get; set; }
        public string MbVisitUrl { get; set; }
    }

    public class ParaUpdateKPrice : ParaBase
    {
        public long KeywordId { get; set; }
        /// <summary>
        /// The keyword's PC price to set.
        /// </summary>
        public decimal KeywordPrice { get; set; }
        /// <summary>
        /// The keyword's state after the change, as the platform reports it.
        /// </summary>
        public int Keywordstatus { get; set; }
    }

    public class ParaWebAdPostion : ParaBase
    {
        public ParaWebAdPostion()
        {
        }

        public ParaWebAdPostion(long accountId, long groupId)
        {
            AccountId = accountId;
            GroupId = groupId;
        }

        public long PlanId { get; set; }
        public long GroupId { get; set; }
        public long KeywordId { get; set; }
        public string Keyword { get; set; }
        public int RegionCode { get; set; }
        public int StepIndex { get; set; }
        public bool IsShowRank { get; set; }
        public List<string> Ideaurls { get; set; }
        public List<string> Rivalurls { get; set; }
        public Dictionary<BidEnum.ECmpGroupBidType, List<string>> RivalurlDic { get; set; }
        public bool IsSecoundURL { get; set; }
        public List<string> ContentRegex { get; set; }
        public bool IsContentRegex { get; set; }
        public int RegexType { get; set; }
        /// <summary>
        /// The position the platform found.
        /// </summary>
        public MAdPostion ResultPostion { get; set; }
    }

    public class ParaSearchAdPostion : ParaWebAdPostion
    {
    }
}
