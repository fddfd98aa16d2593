using System;
using System.Collections.Generic;
using Pro.Common;
using Pro.ProPreventMaliciousClick.Common;
using Pro.ProPreventMaliciousClick.Model;
using StandIns.Malice;
using Xunit;

namespace Pro.Tests.Baidu
{
    /// <summary>
    /// Malicious-click prevention (040): the program's service client opens protection and sets the rule
    /// (more than `times` visits within `interval` seconds), then reads back what the service blocked.
    /// </summary>
    public class MaliceClickTests
    {
        private const long AccountId = 7001;

        private static List<MBlackList> BlackList(MyAgainstServer client)
        {
            Assert.Equal(TaskResult.Succeed, client.GetAllBlackList(new MGetAllBlackListParams(AccountId)));
            return MyJson.Deserialize<List<MBlackList>>(client.Result.result.ToString());
        }

        [Fact]
        public void VisitorPastTheClickLimitIsBlockedAndOneBelowItIsNot()
        {
            using (var server = new MaliceClickServer())
            {
                MyAgainstServer.ServiceHost = server.Url;
                var client = new MyAgainstServer();
                Assert.Equal(TaskResult.Succeed, client.GetOpenFxMalice(new MOpenFxMaliceParams(AccountId) { open = "True" }));
                Assert.Equal(TaskResult.Succeed, client.SetFxMaliceParams(new MSetFxMaliceParams(AccountId) { interval = "60", times = "3" }));

                Assert.Equal(TaskResult.Succeed, client.GetFxMaliceParams(new MGetFxMaliceParams(AccountId)));
                MMaliceParams rule = MyJson.Deserialize<MMaliceParams>(client.Result.result.ToString());
                Assert.Equal("60", rule.interval);
                Assert.Equal("3", rule.times);

                DateTime start = DateTime.Now;
                for (int i = 0; i < 4; i++) server.Visit(AccountId, "10.0.0.1", "clicker", start.AddSeconds(i * 10));
                for (int i = 0; i < 3; i++) server.Visit(AccountId, "10.0.0.2", "reader", start.AddSeconds(i * 10));
                for (int i = 0; i < 4; i++) server.Visit(AccountId, "10.0.0.3", "slow", start.AddSeconds(i * 30));

                List<MBlackList> blocked = BlackList(client);
                Assert.Equal(new[] { "10.0.0.1" }, blocked.ConvertAll(b => b.ip));
                Assert.Equal("clicker", blocked[0].uuid);
            }
        }

        [Fact]
        public void NothingIsBlockedWhileProtectionIsOffOrForAWhiteListedIp()
        {
            using (var server = new MaliceClickServer())
            {
                MyAgainstServer.ServiceHost = server.Url;
                var client = new MyAgainstServer();
                client.SetFxMaliceParams(new MSetFxMaliceParams(AccountId) { interval = "60", times = "1" });
                server.Visit(AccountId, "10.0.0.1", "a", DateTime.Now);
                server.Visit(AccountId, "10.0.0.1", "a", DateTime.Now);
                Assert.Empty(BlackList(client));

                client.GetOpenFxMalice(new MOpenFxMaliceParams(AccountId) { open = "True" });
                Assert.Equal(TaskResult.Succeed, client.AddIpToWhiteList(new MAddIpToWhiteListParams(AccountId) { ip = "10.0.0.9" }));
                server.Visit(AccountId, "10.0.0.9", "w", DateTime.Now);
                server.Visit(AccountId, "10.0.0.9", "w", DateTime.Now);
                Assert.Empty(BlackList(client));
            }
        }

        [Fact]
        public void AnUnreachableServiceIsANetworkError()
        {
            MyAgainstServer.ServiceHost = "http://127.0.0.1:1/";
            Assert.Equal(TaskResult.NetworkError, new MyAgainstServer().GetFxMaliceParams(new MGetFxMaliceParams(AccountId)));
        }
    }
}
