using System;
using System.IO;
using System.Linq;
using Jwsem.qh360api.InMemory;
using OfficeOpenXml;
using Pro.ProjectInterfaces;
using Pro.PromotePlatformQH360;
using Pro.ProReportCenterQH360.Common;
using Xunit;
using Level = Pro.API.QH360.MyEnum.Level;
using ReportItemType = Pro.Model.Enum.QH360Enum.ReportItemType;

namespace Pro.Tests.QH360Tools
{
    [Collection("QH360")]
    public class ReportCenterTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "qh360report-" + Guid.NewGuid().ToString("N"));
        private readonly ISettingItem user;
        private readonly DateTime day1 = DateTime.Today.AddDays(-3);

        /// <summary>
        /// An account with two plans whose keywords have report rows on two days (and one row before the period).
        /// </summary>
        public ReportCenterTests()
        {
            long id = QH360LogonTests.AddAccount("pw");
            user = new ISettingItem { AccountID = id.ToString(), AccountName = "tool" + id, AccountUuid = Guid.NewGuid().ToString(), AccountPassword = "pw" };
            Assert.Equal(LogonModel.EState.Succee, QH360Logon.Logon(user.AccountName, "pw", true).State);
            long flowers = Keyword(id, "鲜花", "玫瑰");
            long cakes = Keyword(id, "蛋糕", "生日蛋糕");
            Row(flowers, day1, "北京", 100, 10, 5.5);
            Row(flowers, day1, "上海", 50, 5, 2.5);
            Row(cakes, day1, "北京", 40, 2, 3);
            Row(flowers, day1.AddDays(1), "北京", 80, 4, 2);
            Row(cakes, day1.AddDays(-2), "北京", 999, 99, 99);
        }

        private static long Keyword(long accountId, string plan, string word)
        {
            PlatformCampaign campaign = QH360Platform.AddCampaign(new PlatformCampaign { AccountId = accountId, Name = plan });
            PlatformGroup group = QH360Platform.AddGroup(new PlatformGroup { CampaignId = campaign.Id, Name = plan + "组", Price = 1 });
            return QH360Platform.AddKeyword(new PlatformKeyword { GroupId = group.Id, Word = word, Price = 1 }).Id;
        }

        private static void Row(long keywordId, DateTime date, string province, long views, long clicks, double cost)
        {
            QH360Platform.AddReportRow(new PlatformReportRow { KeywordId = keywordId, Date = date, Province = province, Views = views, Clicks = clicks, TotalCost = cost });
        }

        public void Dispose()
        {
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }

        [Fact]
        public void APlanReportIsDownloadedIntoTheChosenFolderWithADayRowPerPlan()
        {
            string path = Path.Combine(folder, "计划数据报告");

            Assert.True(new DownLoadReport(user).DownLoadExportFile(path, ReportItemType.Plan, Level.Plan, day1, day1.AddDays(1), false, true));

            string[] lines = File.ReadAllLines(path + ".csv");
            Assert.Equal("日期,账户名,计划名称,展现,点击,点击率,消费(元),平均点击价格", lines[0]);
            Assert.Equal(new[]
            {
                day1.ToString("yyyy-MM-dd") + "," + user.AccountName + ",蛋糕,40,2,5.00%,3.00,1.50",
                day1.ToString("yyyy-MM-dd") + "," + user.AccountName + ",鲜花,150,15,10.00%,8.00,0.53",
                day1.AddDays(1).ToString("yyyy-MM-dd") + "," + user.AccountName + ",鲜花,80,4,5.00%,2.00,0.50"
            }, lines.Skip(1));
        }

        [Fact]
        public void ARegionReportSumsTheProvincesOverThePeriod()
        {
            string path = Path.Combine(folder, "地域报告");

            Assert.True(new DownLoadReport(user).DownLoadExportFile(path, ReportItemType.Account, Level.Account, day1, day1.AddDays(1), true, false));

            Assert.Equal(new[] { "账户名,地域,展现,点击,点击率,消费(元),平均点击价格",
                user.AccountName + ",上海,50,5,10.00%,2.50,0.50",
                user.AccountName + ",北京,220,16,7.27%,10.50,0.66" }, File.ReadAllLines(path + ".csv"));
        }

        [Fact]
        public void TheAnalysisReportFillsTheTemplateSheets()
        {
            string path = Path.Combine(folder, "账户分析报告");

            Assert.True(new DownLoadReport(user).DownLoadTemplateMonthFile(path, day1, day1.AddDays(1)));

            using (ExcelPackage package = new ExcelPackage(new FileInfo(path + ".xlsx")))
            {
                ExcelWorksheet days = package.Workbook.Worksheets["每日数据"];
                Assert.Equal(string.Format("{0}-{1}-{2}", day1.Year, day1.Month, day1.Day), days.Cells[2, 1].Value);
                Assert.Equal(190L, Convert.ToInt64(days.Cells[2, 2].Value));
                Assert.Equal(17L, Convert.ToInt64(days.Cells[2, 3].Value));
                Assert.Equal(80L, Convert.ToInt64(days.Cells[3, 2].Value));
                ExcelWorksheet compare = package.Workbook.Worksheets["环比分析"];
                Assert.Equal(999L, Convert.ToInt64(compare.Cells[29, 2].Value));
                Assert.Equal(270L, Convert.ToInt64(compare.Cells[30, 2].Value));
                Assert.Equal(new object[] { "蛋糕", "鲜花" }, new[] { compare.Cells[36, 1].Value, compare.Cells[37, 1].Value });
            }
        }

        [Fact]
        public void TheAnalysisReportCountsEveryRowOfAPlanAndFillsTheMonthSheet()
        {
            string path = Path.Combine(folder, "账户分析报告");

            Assert.True(new DownLoadReport(user).DownLoadTemplateMonthFile(path, day1, day1.AddDays(1)));

            using (ExcelPackage package = new ExcelPackage(new FileInfo(path + ".xlsx")))
            {
                ExcelWorksheet compare = package.Workbook.Worksheets["环比分析"];
                Assert.Equal(new[] { 999L, 40L, 0L, 230L }, new[] { compare.Cells[36, 2].Value, compare.Cells[36, 3].Value, compare.Cells[37, 2].Value, compare.Cells[37, 3].Value }.Select(v => Convert.ToInt64(v)));
                Assert.Null(compare.Cells["A88"].Value);
                ExcelWorksheet month = package.Workbook.Worksheets["当月分析"];
                Assert.Equal(new object[] { "蛋糕", "鲜花" }, new[] { month.Cells[88, 1].Value, month.Cells[89, 1].Value });
                Assert.Equal(new[] { 40L, 230L }, new[] { month.Cells[88, 2].Value, month.Cells[89, 2].Value }.Select(v => Convert.ToInt64(v)));
            }
        }

        [Fact]
        public void AReportWhoseDownloadFailsIsNotReportedAsDone()
        {
            string path = Path.Combine(folder, "计划数据报告");

            Assert.False(new DownLoadReport(user).DownLoadExportFile(path, ReportItemType.Plan, Level.Plan, DateTime.Today.AddDays(-120), DateTime.Today.AddDays(-100), false, true));
        }
    }
}
