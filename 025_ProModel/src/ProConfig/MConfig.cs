using System;
using System.Collections.Generic;
using Pro.Model.Bidding.Enum;

namespace Pro.Model.ProConfig
{
    /// <summary>
    /// One record of the program's configuration: its key (Configuuid) under a parent key
    /// (Parentuuid), two numbers, a value and a text (Description, often a JSON list).
    /// </summary>
    public class MConfig
    {
        public string Configuuid { get; set; }
        public string Parentuuid { get; set; }
        public int ItemType { get; set; }
        public int Index { get; set; }
        public string ItemValue { get; set; }
        public string Description { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime UpdateTime { get; set; }
    }

    /// <summary>
    /// An account's second-level urls used in bidding (and whether only they are bid on).
    /// </summary>
    public class MSecondUrl
    {
        public static readonly string ConfigParentuuid = ProConst.SecondUrlUUid;

        public MSecondUrl(long accountId)
        {
            AccountId = accountId;
            SecondUrls = new List<string>();
        }

        public long AccountId { get; private set; }

        /// <summary>
        /// The parent key, an underscore and the account id, so each account has its own record.
        /// </summary>
        public string Configuuid
        {
            get { return ConfigParentuuid + "_" + AccountId; }
        }

        public List<string> SecondUrls { get; set; }
        public bool IsOnlySecondUrl { get; set; }
    }

    /// <summary>
    /// An account's company (group) urls and how their keywords are bid.
    /// </summary>
    public class MCompanyUrl
    {
        public static readonly string ConfigParentuuid = ProConst.CompanyUrlUUid;

        public MCompanyUrl(long accountId)
        {
            AccountId = accountId;
            CompanyUrls = new List<string>();
        }

        public long AccountId { get; private set; }

        public string Configuuid
        {
            get { return ConfigParentuuid + "_" + AccountId; }
        }

        public List<string> CompanyUrls { get; set; }
        public ECmpGroupBidType BidType { get; set; }
    }

    /// <summary>
    /// An account's thresholds (percent) for keywords whose bids count as abnormal.
    /// </summary>
    public class MExceptionKeyword
    {
        public static readonly string ConfigParentuuid = ProConst.ExceptionKeywordUUid;

        public MExceptionKeyword(long accountId)
        {
            AccountId = accountId;
        }

        public long AccountId { get; private set; }

        public string Configuuid
        {
            get { return ConfigParentuuid + "_" + AccountId; }
        }

        public int HighPercent { get; set; }
        public int LowPercent { get; set; }
    }

    /// <summary>
    /// An account's urls left out of bidding.
    /// </summary>
    public class MExcludeUrl
    {
        public static readonly string ConfigParentuuid = ProConst.ExcludeUrlUUid;

        public MExcludeUrl(long accountId)
        {
            AccountId = accountId;
            ExcludeUrls = new List<string>();
        }

        public long AccountId { get; private set; }

        public string Configuuid
        {
            get { return ConfigParentuuid + "_" + AccountId; }
        }

        public List<string> ExcludeUrls { get; set; }
    }
}
