using System;
using System.Threading;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Model;
using Pro.Bll.Sogou;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Sogou;
using Pro.ProBiddingAd.BaseSetManager;
using Pro.ProBiddingAd.Sogou;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using Xunit;

namespace Pro.Tests.SogouBidding
{
    /// <summary>
    /// The Sogou rank check (查看排名): each keyword is queued with GetSogouRank, which finds the keyword's ad on its
    /// search page by the sites of its group's ideas and reports the side and rank.
    /// </summary>
    [Collection("Sogou")]
    public class SogouRankTests
    {
        private readonly string Word = "婚纱摄影" + Guid.NewGuid().ToString("N").Substring(0, 6);

        static SogouRankTests()
        {
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        }

        private static long NewId()
        {
            return 600000000L + new Random().Next(1, 99999999);
        }

        [Fact]
        public void TheRankOfAQueuedKeywordIsReadFromItsSearchPage()
        {
            long id = NewId();
            string site = "mine-" + id + ".com";
            SogouPlatformAccount account = SogouPlatform.AddAccount(id, "sg" + id, "pw");
            cpcGrpType group = new cpcGrpType { cpcGrpId = NewId(), cpcPlanId = NewId(), cpcGrpName = "group", maxPrice = 1, status = 0 };
            cpcType keyword = new cpcType { cpcId = NewId(), cpcGrpId = group.cpcGrpId, cpc = Word, price = 2, status = 31, visitUrl = "http://" + site + "/a" };
            account.Plans.Add(new cpcPlanType { cpcPlanId = group.cpcPlanId, cpcPlanName = "plan", status = 0 });
            account.Groups.Add(group);
            account.Keywords.Add(keyword);
            account.Ideas.Add(new cpcIdeaType { cpcIdeaId = NewId(), cpcGrpId = group.cpcGrpId, title = site, showUrl = site, visitUrl = "http://" + site + "/a" });
            ProjectMain.Settings.Add(new ISettingItem { AccountID = id.ToString(), AccountName = "sg" + id, AccountPassword = "pw", Platform = PlatformType.Sogou });
            // The group's idea as the account's Sogou bid database holds it.
            Pro.BidSogou.Bll.BidData.BIdeaBase.Insert(new Pro.Bidding.SQLite.DBKey { Type = Pro.Bidding.SQLite.DBType.User, Key = id.ToString() },
                new Pro.BidSogou.Model.BidData.MIdea { GroupID = group.cpcGrpId, IdeaID = NewId(), VisitUrl = "http://" + site + "/a" });

            SetKeywordModule module = new SetKeywordModule
            {
                AccountId = id, GroupId = group.cpcGrpId, KeywordId = keyword.cpcId, Keyword = Word, Region = "1000",
                State = RankSate.查询中, BiddingRank = new GetSogouRank()
            };
            ManualResetEventSlim done = new ManualResetEventSlim();
            FindRankHandler handler = m => { if (m == module && m.State != RankSate.查询中) done.Set(); };
            SetKeywordDictionary.RankHandlerEvent += handler;
            try
            {
                BiddingShowRankManager.SetKeywordTask(module);
                Assert.True(done.Wait(TimeSpan.FromSeconds(60)), "no rank reported");
            }
            finally
            {
                SetKeywordDictionary.RankHandlerEvent -= handler;
            }

            Assert.Equal(RankSate.Completed, module.State);
            Assert.Equal(EPostionType.Left, module.PostionType);
            Assert.Equal(1, module.Rank);
            Assert.Equal("左:1", module.DisplayValue);
        }

        [Fact]
        public void AKeywordWithoutAccountEndsInError()
        {
            SetKeywordModule module = new SetKeywordModule { Keyword = Word, Region = "1000" };

            new GetSogouRank().GetRank(module);

            Assert.Equal(RankSate.ErrorCompleted, module.State);
            Assert.Equal("无", module.DisplayValue);
            Assert.Equal(0, module.Rank);
        }
    }
}
