using System.Collections.Generic;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Xunit;

namespace Pro.Tests.QH360
{
    /// <summary>
    /// The 360 client's rule import: a keyword's time-slot rules, written as the rule text the client shows, are read back
    /// and stored for the keyword; a line that can't be read is reported.
    /// </summary>
    [Collection("QH360")]
    public class RuleImportTests
    {
        [Fact]
        public void ImportedTimeSlotRulesAreStoredForTheirKeyword()
        {
            DBKey key = BidDBFactory.GetBidDBKey(AccountTests.NewAccountId());
            Assert.True(BidDBFactory.InitDataBase(key));
            MBidTimeIntervalRules rule = new MBidTimeIntervalRules { KeywordID = 41, IntervalStart = 9 * 60, IntervalEnd = 18 * 60 };
            string text = rule.VIntervalRules;

            List<string> errors;
            int count = KeywordRuleImport.Import(key, new[] { "关键词ID\t规则", "41\t" + text, "42\t不是规则" }, out errors);

            Assert.Equal(1, count);
            Assert.Single(errors);
            List<MBidTimeIntervalRules> stored = BBidTimeIntervalRules.GetTimeIntervalRulesByKwId(key, 41);
            Assert.Single(stored);
            Assert.Equal(9 * 60, stored[0].IntervalStart);
            Assert.Equal(18 * 60, stored[0].IntervalEnd);
        }
    }
}
