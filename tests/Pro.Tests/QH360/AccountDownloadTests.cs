using System.Collections.Generic;
using System.Linq;
using Jwsem.MainSDK.V2.MyModels.User;
using Jwsem.qh360api.InMemory;
using Pro.Bidding.SQLite;
using Pro.BidQH360.AccountManager.Download;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Common;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Xunit;
using static Pro.BidQH360.Enum.QH360Enum;

namespace Pro.Tests.QH360
{
    [Collection("QH360")]
    public class AccountDownloadTests
    {
        /// <summary>
        /// A 360 account the platform knows and the client works on.
        /// </summary>
        internal static long ManagedAccount(string password = "pw")
        {
            long id = AccountTests.NewAccountId();
            QH360Platform.AddAccount(new PlatformAccount { Id = id, UserName = "shop" + id, Password = "pw", Balance = 120.5, Budget = 300 });
            AppGlobal.SetUserAccounts(new List<ResAccList> { new ResAccList { Aid = id, AName = "shop" + id, LName = "shop" + id, LPwd = password } });
            return id;
        }

        [Fact]
        public void DownloadReplacesTheLocalStructureWithThePlatformOne()
        {
            long id = ManagedAccount();
            var plan = QH360Platform.AddCampaign(new PlatformCampaign { AccountId = id, Name = "鲜花", Budget = 50, Status = "pause" });
            var group = QH360Platform.AddGroup(new PlatformGroup { CampaignId = plan.Id, Name = "玫瑰", Price = 1.2 });
            var red = QH360Platform.AddKeyword(new PlatformKeyword { GroupId = group.Id, Word = "红玫瑰", Price = 2.5, MatchType = "phrase" });
            var white = QH360Platform.AddKeyword(new PlatformKeyword { GroupId = group.Id, Word = "白玫瑰", Price = 1.1, Status = "pause" });
            QH360Platform.AddIdea(new PlatformIdea { GroupId = group.Id, Title = "送花上门", DestinationUrl = "http://flower.example" });
            DBKey key = BidDBFactory.GetBidDBKey(id);
            // An earlier download left a plan the platform no longer has.
            Assert.True(BidDBFactory.InitDataBase(key));
            Assert.True(BPlanBase.Insert(key, new MPlan { PlanId = 1, AccountID = id, PlanName = "gone" }));
            var reported = new List<int>();

            Assert.True(AccountDownloader.Download(id, (done, total, name) => reported.Add(done)));

            Assert.Equal(new[] { 1 }, reported);
            Assert.Equal(120.5, Assert.Single(BAccountBase.GetList(key)).Balance);
            MPlan localPlan = Assert.Single(BPlanBase.GetList(key));
            Assert.Equal(plan.Id, localPlan.PlanId);
            Assert.Equal((int)PauseStatus.Pause, localPlan.Pause);
            Assert.Equal(2, localPlan.Keywordcount);
            Assert.Equal(plan.Id, Assert.Single(BGroupBase.GetList(key)).PlanID);
            Assert.Equal("送花上门", Assert.Single(BIdeaBase.GetList(key)).Title);
            List<MBidKeyword> keywords = BBidKeywordBase.GetList(key);
            Assert.Equal(2, keywords.Count);
            MBidKeyword localRed = keywords.Single(k => k.KeywordID == red.Id);
            Assert.Equal(2.5, localRed.PCPrice);
            Assert.Equal(MatchType.Phrase, localRed.MatchType);
            Assert.Equal("鲜花", localRed.PlanName);
            Assert.Equal(PauseStatus.Pause, keywords.Single(k => k.KeywordID == white.Id).Pause);
        }

        [Fact]
        public void ARefusedSignInKeepsTheLocalData()
        {
            long id = ManagedAccount("guess");
            DBKey key = BidDBFactory.GetBidDBKey(id);
            Assert.True(BidDBFactory.InitDataBase(key));
            Assert.True(BPlanBase.Insert(key, new MPlan { PlanId = 1, AccountID = id, PlanName = "kept" }));

            Assert.False(AccountDownloader.Download(id));

            Assert.Equal("kept", Assert.Single(BPlanBase.GetList(key)).PlanName);
        }
    }
}
