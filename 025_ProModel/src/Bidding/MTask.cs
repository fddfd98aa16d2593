using System;
using System.Collections.Generic;
using System.ComponentModel;
using Pro.Model.Bidding.Enum;

namespace Pro.Model.Bidding
{
    /// <summary>
    /// One scheduled bid round of a keyword: when it may start, and its state.
    /// </summary>
    public partial class MTask
    {
        public string Taskuuid { get; set; }
        public string Biddinguuid { get; set; }
        public DateTime BeginTime { get; set; }
        public DateTime EndTime { get; set; }
        public ECompleteStatus Status { get; set; }
        public int Count { get; set; }
        public int Priority { get; set; }
    }

    /// <summary>
    /// A bid round as the task list shows it.
    /// </summary>
    public class MTaskView
    {
        public string Taskuuid { get; set; }
        public string Keyword { get; set; }
        public EPostionType CurrentPostion { get; set; }
        public int CurrentRank { get; set; }
        public double CurrentPrice { get; set; }
        public int Priority { get; set; }
        public DateTime BeginTime { get; set; }
        public DateTime EndTime { get; set; }
    }

    /// <summary>
    /// What a bid round runs with: the task, its bidding row and rule, and the account settings that bear on it.
    /// </summary>
    public partial class MRunTask
    {
        public MTask Task { get; set; }
        public MBidding Bidding { get; set; }
        public MBiddingRules Rule { get; set; }
        public object Tag { get; set; }
        public List<string> CmpGroupUrls { get; set; }
        public ECmpGroupBidType CmpGroupBidType { get; set; }
        public int ExcptHighPercent { get; set; }
        public int ExcptLowerPercent { get; set; }

        /// <summary>The keyword's platform state read at the start of the round.</summary>
        public int KeywordStatus { get; set; }

        /// <summary>Whether the round used the rule of the keyword's group.</summary>
        public bool UsedGroupRule { get; set; }

        /// <summary>The group's mobile price ratio.</summary>
        public double MobileRatio { get; set; }

        /// <summary>The keyword's url (its site is looked for on the result page).</summary>
        public string KeywordUrl { get; set; }
    }

    /// <summary>
    /// The log of a bid round, as exported.
    /// </summary>
    public class MTaskLogALL
    {
        public string TaskLoguuid { get; set; }
        public string Keyword { get; set; }
        public string Campaign { get; set; }
        public string AdGroupName { get; set; }
        public string BRRegion { get; set; }
        public int MatchType { get; set; }
        public EPostionType CurrentPostion { get; set; }
        public int CurrentRank { get; set; }
        public double CurrentPrice { get; set; }
        public DateTime CreateTime { get; set; }
    }

    /// <summary>
    /// A log line of one bid round (task): the Sogou analysis window charts a bidding's prices by its rounds.
    /// </summary>
    public class MTaskLog : MTaskLogALL
    {
        public string Taskuuid { get; set; }
    }
}
