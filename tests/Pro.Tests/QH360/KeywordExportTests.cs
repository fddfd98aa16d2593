using System.Collections.Generic;
using System.IO;
using System.Text;
using Pro.Bidding.ImportExport;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Xunit;

namespace Pro.Tests.QH360
{
    /// <summary>
    /// The 360 page's keyword export (导出): the selected keywords' rows as the page's keyword view holds them (names of
    /// account, plan and group, prices), read from the account's bid database.
    /// </summary>
    [Collection("QH360")]
    public class KeywordExportTests
    {
        [Fact]
        public void ExportWritesTheSelectedKeywordsInTheirOrder()
        {
            DBKey key = BidDBFactory.GetBidDBKey(AccountTests.NewAccountId());
            Assert.True(BidDBFactory.InitDataBase(key));
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = 31, Keyword = "鲜花, 速递", PCPrice = 1.25, MobilePrice = 1.5, PlanID = 1, GroupID = 2, AccountName = "shop", PlanName = "鲜花", GroupName = "速递" }));
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = 32, Keyword = "蛋糕", PCPrice = 0.8, MobilePrice = 0.9, PlanID = 1, GroupID = 2, AccountName = "shop", PlanName = "鲜花", GroupName = "速递" }));
            string file = Path.Combine(Path.GetTempPath(), "qh360export_" + Path.GetRandomFileName() + ".csv");

            Assert.True(BidExportProcess.Export(key, new List<long> { 32, 31 }, file));

            string[] lines = File.ReadAllLines(file, Encoding.Unicode);
            File.Delete(file);
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("账户, 推广计划, 推广组, 关键词, 电脑出价", lines[0]);
            Assert.StartsWith("shop, 鲜花, 速递, 蛋糕, 0.8, 0.9,", lines[1]);
            Assert.StartsWith("shop, 鲜花, 速递, 鲜花  速递, 1.25, 1.5,", lines[2]);
        }
    }
}
