using System;
using System.IO;
using Pro.Analytics;
using Xunit;

namespace Pro.Tests.Foundation
{
    public class AnalyticsManagerTests
    {
        [Fact]
        public void TheInstallIdIsMadeOnceAndKeptInItsFile()
        {
            AnalyticsManager.SoftIdPath = Path.Combine(Path.GetTempPath(), "softid_" + Guid.NewGuid().ToString("N"), "SoftID");
            string id = AnalyticsManager.GetSoftID();

            Assert.False(string.IsNullOrEmpty(id));
            Assert.Equal(id, AnalyticsManager.GetSoftID());
            AnalyticsManager.RecordEvnet(EnumEvnet.DataDownload, "ok");
            Directory.Delete(Path.GetDirectoryName(AnalyticsManager.SoftIdPath), true);
        }
    }
}
