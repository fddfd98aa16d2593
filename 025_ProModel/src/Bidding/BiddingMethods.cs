namespace Pro.Model.Bidding
{
    public partial class MBidding
    {
        public void SetKeywordId(long keywordId)
        {
            KeywordId = keywordId;
        }
    }

    public partial class MTask
    {
        public void SetTaskuuid(string taskuuid)
        {
            Taskuuid = taskuuid;
        }
    }

    public partial class MRunTask
    {
        /// <summary>
        /// What identifies the rule a rank was reached with on a device: the rank range, price
        /// limits and region, so a remembered rank is reused only for the same rule.
        /// </summary>
        public string GetBidRuleFlag(int device)
        {
            MBiddingRules rule = Rule ?? (Bidding == null ? null : Bidding.Rule);
            if (rule == null) return device.ToString();
            return string.Join("_", device, (int)rule.Type, rule.AdRankBegin, rule.AdRankEnd, rule.MinBid, rule.MaxBid, rule.Region);
        }
    }

    public partial class MBidRankMemory
    {
        public void SetRankId(string rankId)
        {
            RankId = rankId;
        }
    }
}
