using System;
using System.IO;
using System.Linq;
using Pro.Bll.QH360;
using Pro.DeskTopVip;
using Pro.DeskTopVip.MyClass;
using Pro.Model;
using Pro.Model.QH360;
using Pro.ProjectInterfaces;
using Pro.PromotePlatformQH360;
using Pro.ProReportCenterQH360.Common;
using Pro.ProReportCenterQH360.Enum;
using Pro.ProReportCenterQH360.Model;
using Pro.RoutedProtocol;
using Pro.Tests.Shell;
using Xunit;
using Account = Pro.DeskTopVip.WServices.Account;
using Level = Pro.API.QH360.MyEnum.Level;
using ReportItemType = Pro.Model.Enum.QH360Enum.ReportItemType;

namespace Pro.Tests.QH360Tools
{
    /// <summary>
    /// The 360 report centre's download history (005 MainControl's grid, DownLoadReport.GetHistoryRecord): a finished
    /// report's record, stored as the page's SaveRecord stores it (the page itself is a WPF control), lists the report
    /// for its account with the file it wrote.
    /// </summary>
    [Collection("QH360")]
    public class ReportHistoryTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "qh360history-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }

        /// <summary>
        /// What MainControl.SaveRecord stores for a finished report of the selected account.
        /// </summary>
        private static void SaveRecord(ISettingItem account, MReportItem item)
        {
            BReport.Insert(new DBKey { Key = account.AccountID, Type = DBType.ProReportCenterQH360 }, new MReport
            {
                Accountuuid = account.AccountUuid, StartDate = item.startDate.Date, EndData = item.endDate.Date, UpdateTime = DateTime.Now,
                Reportuuid = Guid.NewGuid().ToString(), ReportType = (long)item.SearchType, ReportName = item.RegionLevel.ToString(),
                IsDaily = item.isDaily, FileName = item.fileName, RegionOrNormal = (int)item.isRegion, remark = item.TemplateType?.ToString()
            });
        }

        [Fact]
        public void AReportOfAnAccountTheShellListsIsInThatAccountsHistoryOnly()
        {
            SignInTests.SignInNewUser();
            long a = QH360LogonTests.AddAccount("pw"), b = QH360LogonTests.AddAccount("pw");
            foreach (long id in new[] { a, b })
            {
                Account account = new Account { accountId = id.ToString(), accountName = "tool" + id, password = "pw", token = string.Empty, platform = (int)PlatformType.QH360 };
                ServiceManage.AccountAdd(ref account);
            }
            ServiceManage.AccountList();
            ISettingItem hA = MyAccount.MySettings.AddItem.Single(i => i.AccountID == a.ToString());
            ISettingItem hB = MyAccount.MySettings.AddItem.Single(i => i.AccountID == b.ToString());
            Assert.Equal(LogonModel.EState.Succee, QH360Logon.Logon(hA.AccountName, "pw", true).State);
            DateTime day = DateTime.Today.AddDays(-2);
            MReportItem report = new MReportItem { fileName = "账户数据报告", startDate = day, endDate = day, SearchType = ReportItemType.Account, RegionLevel = Level.Account, isRegion = ReportEnum.DataReport };

            Assert.True(new DownLoadReport(hA).DownLoadExportFile(Path.Combine(folder, report.fileName), report.SearchType, Level.Account, day, day, false, false));
            SaveRecord(hA, report);

            MReportItem row = Assert.Single(new DownLoadReport(hA).GetHistoryRecord());
            Assert.Equal("账户数据报告", row.fileName);
            Assert.True(File.Exists(Path.Combine(folder, row.fileName + row.Extension)));
            Assert.Empty(new DownLoadReport(hB).GetHistoryRecord());
        }

        [Fact]
        public void AnAnalysisReportsRowNamesTheWorkbookItWrote()
        {
            long id = QH360LogonTests.AddAccount("pw");
            ISettingItem user = new ISettingItem { AccountID = id.ToString(), AccountName = "tool" + id, AccountUuid = Guid.NewGuid().ToString(), AccountPassword = "pw" };
            Assert.Equal(LogonModel.EState.Succee, QH360Logon.Logon(user.AccountName, "pw", true).State);
            DateTime day = DateTime.Today.AddDays(-2);
            MReportItem report = new MReportItem { fileName = "账户分析报告", startDate = day, endDate = day, SearchType = ReportItemType.Account, isRegion = ReportEnum.DataReport, TemplateType = ReportTemplateType.Month };

            Assert.True(new DownLoadReport(user).DownLoadTemplateMonthFile(Path.Combine(folder, report.fileName), day, day));
            SaveRecord(user, report);

            MReportItem row = Assert.Single(new DownLoadReport(user).GetHistoryRecord());
            Assert.Equal(ReportTemplateType.Month, row.TemplateType);
            Assert.Equal(Path.Combine(folder, "账户分析报告.xlsx"), Path.Combine(folder, row.fileName + row.Extension));
            Assert.True(File.Exists(Path.Combine(folder, row.fileName + row.Extension)));
        }
    }
}
