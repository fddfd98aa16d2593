using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidSogou.Model.BidData;

namespace Pro.BidSogou.Dal.BidData
{
    /// <summary>
    /// 关键词出价规则数据访问类；查询与写入来自 DBidKeywordRulesBase。
    /// </summary>
    public class DBidKeywordRules : DBidKeywordRulesBase
    {
        /// <summary>
        /// 给新下载的关键词写一条默认规则（已有规则的关键词不动），默认出价地域为其计划的默认地域。
        /// </summary>
        public ICommand InitRule(DbConnection connection, long keywordId, int defaultRegion)
        {
            MBidKeywordRules rule = new MBidKeywordRules().SetDefault();
            rule.KeyWordID = keywordId;
            rule.DefaultRegion = defaultRegion;
            ICommand command = GetInsertCommand(connection, rule);
            command.SqlText = "insert or ignore" + command.SqlText.Substring("insert".Length);
            return command;
        }
    }
}
