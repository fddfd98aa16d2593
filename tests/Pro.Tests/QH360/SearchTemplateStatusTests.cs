using System.Collections.Generic;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Client.BidKeyword.Search;
using Pro.BidQH360.DBFactory.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.Common;
using Xunit;

namespace Pro.Tests.QH360
{
    public class SearchTemplateStatusTests
    {
        /// <summary>
        /// A saved template condition on the tender status keeps the chosen options by their place in
        /// the status list; shown back, each becomes a where on the keyword rules' CompleteStatus
        /// column: a one-code option compares with the saved sign, the two-code option (5, 6) turns
        /// an Equal into In.
        /// </summary>
        [Fact]
        public void SavedStatusChoicesComeBackAsCompleteStatusWheres()
        {
            var saved = new List<SqlWhere> { new SqlWhere { Wheres = new List<SqlWhere> { new SqlWhere { Value = 0 }, new SqlWhere { Value = 36 } } } };
            var condition = new MSearchTemplateCondition
            {
                SearchType = ESearchType.BidStatusDesc,
                SearchSign = SearchSign.Equal,
                Condition = MyJson.SerializeObject(saved)
            };

            List<SqlWhere> wheres = SearchTemplateManager.ConvertBidComplateStatusWheres(condition);

            Assert.Equal(2, wheres.Count);
            Assert.All(wheres, w => Assert.Equal(EBidKeywordRules.CompleteStatus.ToString(), w.ColumnName));
            Assert.Equal(SearchSign.Equal, wheres[0].Search);
            Assert.Equal(2, wheres[0].Value);
            Assert.Equal(SearchSign.In, wheres[1].Search);
            Assert.Equal(new[] { 5, 6 }, (int[])wheres[1].Value);
        }
    }
}
