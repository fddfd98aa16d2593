using System;
using System.IO;
using System.Linq;
using Pro.Analytics;
using Xunit;

namespace Pro.Tests.Foundation
{
    public class AnalyticsManagerTests
    {
        [Fact]
        public void ACountedEventIsALineOfTheAnalyticsLogUnderTheInstallId()
        {
            AnalyticsManager.SoftIdPath = Path.Combine(Path.GetTempPath(), "softid_" + Guid.NewGuid().ToString("N"), "SoftID");
            string value = "ok-" + Guid.NewGuid().ToString("N");
            AnalyticsManager.RecordEvnet(EnumEvnet.DataDownload, value);

            string line = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*", SearchOption.AllDirectories)
                .Where(f => f.Contains("Analytics"))
                .SelectMany(f => MyLogTests.ReadShared(f).Split('\n'))
                .Single(l => l.Contains(value));
            Assert.Contains(AnalyticsManager.GetSoftID() + " DataDownload " + value, line);
            if (File.Exists(AnalyticsManager.SoftIdPath)) Directory.Delete(Path.GetDirectoryName(AnalyticsManager.SoftIdPath), true);
        }
    }
}
