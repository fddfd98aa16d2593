using System;
using System.Collections.Generic;
using Pro.API.Baidu;
using Pro.API.Baidu.Model;
using Pro.Common;
using Pro.ProPreventMaliciousClick.Common;
using Pro.ProPreventMaliciousClick.Model;
using StandIns.Baidu;
using StandIns.Malice;
using Xunit;

namespace Pro.Tests.Baidu
{
    /// <summary>
    /// Malicious-click prevention (040): the program's service client sets the rule, opens protection
    /// as the page PreventSet does (open "1", closed with "0", a "True" answer as done) and reads back the
    /// blocked list.
    /// </summary>
    public class MaliceClickTests
    {
        private const long AccountId = 7001;

        private static string Answer(MyAgainstServer client, TaskResult result)
        {
            Assert.Equal(TaskResult.Succeed, result);
            return client.Result.result.ToString();
        }

        [Fact]
        public void ProtectionOpenedAsThePageDoesBlocksAVisitorPastTheRule()
        {
            using (var server = new MaliceClickServer())
            {
                MyAgainstServer.ServiceHost = server.Url;
                var client = new MyAgainstServer();
                Assert.Equal("True", Answer(client, client.SetFxMaliceParams(new MSetFxMaliceParams(AccountId) { times = "3", interval = "60" })));
                Assert.Equal("True", Answer(client, client.GetOpenFxMalice(new MOpenFxMaliceParams(AccountId) { open = 1.ToString() })));
                Assert.Equal("True", Answer(client, client.checkFxMaliceStatus(new MCheckFxMaliceStatusParams(AccountId))));

                DateTime start = DateTime.Now;
                for (int i = 0; i < 4; i++) server.Visit(AccountId, "192.0.2.1", "clicker", start.AddSeconds(i * 10));
                for (int i = 0; i < 3; i++) server.Visit(AccountId, "192.0.2.2", "reader", start.AddSeconds(i * 10));

                List<MBlackList> blocked = MyJson.Deserialize<List<MBlackList>>(Answer(client, client.GetAllBlackList(new MGetAllBlackListParams(AccountId))));
                Assert.Equal(new[] { "192.0.2.1" }, blocked.ConvertAll(b => b.ip));
                Assert.Equal("clicker", blocked[0].uuid);

                Assert.Equal("True", Answer(client, client.GetOpenFxMalice(new MOpenFxMaliceParams(AccountId) { open = 0.ToString() })));
                Assert.Equal("False", Answer(client, client.checkFxMaliceStatus(new MCheckFxMaliceStatusParams(AccountId))));
            }
        }

        [Fact]
        public void AnIPAddedToAnAccountHoldingThirtyExcludedIPsReachesTheAccount()
        {
            string user = "malice" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string[] held = new string[30];
            for (int i = 0; i < held.Length; i++) held[i] = "198.51.100." + i;
            BaiduAdPlatform.AddAccount(user, "pw", new MAccountInfo { userId = 7002, excludeIp = held });

            // 排除IP's 保存 as PreventSet.AddIpBlackList calls it.
            var header = new BaiduAuthHeader { Username = user, Password = "pw" };
            Assert.Equal(MyAgainstServer.UpdateIPState.Sucess, new MyAgainstServer().UpdateAccountIP(new List<string> { "192.0.2.9" }, header, 7002));

            Assert.Contains("192.0.2.9", BaiduAdPlatform.Get<MAccountInfo>(user)[0].excludeIp);
        }

        [Fact]
        public void AnUnreachableServiceIsANetworkError()
        {
            MyAgainstServer.ServiceHost = "http://127.0.0.1:1/";
            Assert.Equal(TaskResult.NetworkError, new MyAgainstServer().GetFxMaliceParams(new MGetFxMaliceParams(AccountId)));
        }
    }
}
