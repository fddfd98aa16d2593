using System;
using System.Collections.Generic;
using Pro.API.Shenma;
using Pro.API.Shenma.Model;
using Pro.Bidding.Model;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.ProBiddingAd.Common;
using Pro.ProBiddingAd.Shenma;
using Pro.ProBiddingAd.Shenma.Common;
using Pro.ProjectInterfaces;
using Pro.PromotePlatformShenma;
using Xunit;

namespace Pro.Tests.ShenmaModule
{
    /// <summary>
    /// The Shenma bidding module (032): a round of the bid engine over the Shenma instance checks
    /// the keyword's plan, group and keyword on the platform stand-in, reads its rank from the
    /// search preview (an API account's preview queue), where the ads of the same keyword rank by
    /// price, and raises the price toward the rule's rank.
    /// </summary>
    public class BiddingShenmaTests
    {
        internal static long NewAccountId() => 600000000 + new Random().Next(1, 99999999);

        /// <summary>
        /// An open plan with a group, an idea shown as host and the keyword at the price.
        /// </summary>
        internal static long AddKeyword(long accountId, string word, double price, string host)
        {
            ShenmaAuthHeader header = new ShenmaAuthHeader(accountId, "bid" + accountId, "pw", "token");
            List<MCampaignInfo> campaigns = new List<MCampaignInfo>();
            new CampaignService(header).addCampaign(new List<MCampaignInfo> { new MCampaignInfo { campaignName = "鲜花", status = 1 } }, ref campaigns);
            List<MAdgroupInfo> groups = new List<MAdgroupInfo>();
            new AdgroupService(header).addAdgroup(new List<MAdgroupInfo> { new MAdgroupInfo { campaignId = campaigns[0].campaignId, adgroupName = "玫瑰", maxPrice = 1, status = 2 } }, ref groups);
            List<MKeywordInfo> keywords = new List<MKeywordInfo>();
            new KeywordService(header).addKeyword(new List<MKeywordInfo> { new MKeywordInfo { adgroupId = groups[0].adgroupId, keyword = word, price = price, status = 7, destinationUrl = "http://" + host + "/" } }, ref keywords);
            List<MCreativeInfo> ideas = new List<MCreativeInfo>();
            new CreativeService(header).addCreative(new List<MCreativeInfo> { new MCreativeInfo { adgroupId = groups[0].adgroupId, title = word, displayUrl = host } }, ref ideas);
            return keywords[0].keywordId.Value;
        }

        [Fact]
        public void AKeywordOnAnOpenPlanIsRaisedToTheRulesRank()
        {
            long accountId = NewAccountId();
            string word = "玫瑰花" + accountId;
            long keywordId = AddKeyword(accountId, word, 1.0, "www.myshop" + accountId + ".example");
            AddKeyword(NewAccountId(), word, 3.0, "www.a.example");
            AddKeyword(NewAccountId(), word, 2.1, "www.b.example");
            ISettingItem user = new ISettingItem { AccountID = accountId.ToString(), AccountName = "bid" + accountId, AccountPassword = "pw", AccessToken = "token" };
            ShenmaLogon.SetSetting(user);
            BQueueAccount.AddAccount(new MAccountInf(user.AccountName, "pw", AccountChannelType.ApiAccount, AccountState.Normal));
            ShenmaAuthHeader header = BiddingShenmaInstance.getAuthHeader(accountId);
            List<MKeywordInfo> held = new List<MKeywordInfo>();
            new KeywordService(header).getKeywordByKeywordId(new[] { keywordId }, ref held);
            MBiddingRules rule = new MBiddingRules { AdRankBegin = 1, AdRankEnd = 2, MinBid = 0.3, MaxBid = 5, Region = "1000" };
            // The engine as BiddingShenmaManager.getBidTemplate sets it up, without its waits.
            BidTemplate engine = new BidTemplate(DBType.BiddingShenma, new BiddingShenmaInstance(), new MBidSleep { LocalSleep = 0 }) { MinInterval = 0.2 };

            ECompleteStatus status = engine.RunBidTask(new MRunTask
            {
                Bidding = new MBidding { AccountId = accountId, CampaignId = held[0].campaignId.Value, AdGroupId = held[0].adgroupId.Value, KeywordId = keywordId, Keyword = word, Ways = EBiddingWays.Normal, Rule = rule },
                Rule = rule
            });

            Assert.Equal(ECompleteStatus.BidSucced, status);
            Assert.Equal(3, engine.TheFirstADPostion.Ranking);
            Assert.Equal(2, engine.CurrentADPostion.Ranking);
            new KeywordService(header).getKeywordByKeywordId(new[] { keywordId }, ref held);
            Assert.InRange(held[0].price.Value, 2.11, 2.99);
        }

        /// <summary>
        /// The rank check searches each account's own replacement word (the 关键词替换 setting): a
        /// word one account replaces is still searched as is for another account.
        /// </summary>
        [Fact]
        public void EachAccountsRankIsReadForItsOwnReplacementWord()
        {
            long replacing = NewAccountId(), plain = NewAccountId();
            string word = "月季" + replacing, other = "蔷薇" + replacing;
            foreach (long id in new[] { replacing, plain })
            {
                AddKeyword(id, word, 1.0, "www.shop" + id + ".example");
                ISettingItem user = new ISettingItem { AccountID = id.ToString(), AccountName = "bid" + id, AccountPassword = "pw", AccessToken = "token" };
                ShenmaLogon.SetSetting(user);
                BQueueAccount.AddAccount(new MAccountInf(user.AccountName, "pw", AccountChannelType.ApiAccount, AccountState.Normal));
            }
            Pro.Model.ProConfig.MReplaceKeyword replace = new Pro.Model.ProConfig.MReplaceKeyword(replacing);
            replace.Keywords.Add(word + "," + other);
            Assert.True(BidReplaceKeywodConfig.InsertOrUpdateKeyword(replace));
            BiddingShenmaInstance instance = new BiddingShenmaInstance();

            MADPostion replaced = instance.GetADPostionWebManagerMobile(replacing, 0, 0, word, new List<string> { "www.shop" + replacing + ".example" }, null, "1000", 0);
            MADPostion kept = instance.GetADPostionWebManagerMobile(plain, 0, 0, word, new List<string> { "www.shop" + plain + ".example" }, null, "1000", 0);

            Assert.Equal(other, replaced.Keyword);
            Assert.Equal(word, kept.Keyword);
        }

        /// <summary>
        /// An API account that the rank check sets to log in again is checked again after the
        /// re-login wait and handed out once more.
        /// </summary>
        [Fact]
        public void AnApiAccountSetToLogInAgainIsHandedOutAgain()
        {
            long accountId = NewAccountId();
            ISettingItem user = new ISettingItem { AccountID = accountId.ToString(), AccountName = "bid" + accountId, AccountPassword = "pw", AccessToken = "token" };
            ShenmaLogon.SetSetting(user);
            ProjectMain.BiddingManager.IsRankApi = true;
            BQueueAccount.APIReLoginDelayInterval = 0;
            BQueueAccount.AddAccount(user, AccountLoginType.CurrentAccount);
            Func<MAccountInf> handedOut = () =>
            {
                // Other tests' accounts taken meanwhile go back, as the preview workers return them.
                for (DateTime end = DateTime.Now.AddSeconds(10); DateTime.Now < end; System.Threading.Thread.Sleep(50))
                {
                    MAccountInf a = BQueueAccount.GetActiveAccount();
                    if (a != null && a.UserName == user.AccountName) return a;
                    if (a != null) a.AccountState = AccountState.Normal;
                }
                return null;
            };

            BQueueAccount.SetReLoginAccount(handedOut());

            Assert.NotNull(handedOut());
        }
    }
}
