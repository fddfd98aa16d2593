using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BidKeywordPricing;
using BidSync;
using Jwsem.qh360api.InMemory;
using KeywordBidSync;
using PriceRatioModels;
using Pro.Bidding.SQLite;
using Pro.BidQH360.AccountManager.Download;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Enum;
using Pro.BidQH360.Model.BidData;
using Xunit;
using campaignUpdateReq = Jwsem.qh360api.Model.MCampaignInfo.campaignUpdateReq;
using keywordUpdateReq = Jwsem.qh360api.Model.MKeywordInfo.keywordUpdateReq;

namespace Pro.Tests.QH360
{
    /// <summary>
    /// The updaters the 360 bid client's keyword page dialogs hand their values to (修改出价, 预算, 推广地域, 出价比例):
    /// what they send to the platform and what they store where the page reads. Their task and progress-window
    /// frames are WPF-bound, so the steps beneath them are called as those frames call them.
    /// </summary>
    [Collection("QH360")]
    public class KeywordDialogUpdatersTests
    {
        private static object Call(object updater, string step, params object[] args)
        {
            return updater.GetType().GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(updater, args);
        }

        /// <summary>A downloaded account with one plan (of the mobile rate given) and the keywords 红玫瑰 1.5 and 绿萝 0.7.</summary>
        private static DBKey Account(double rate, out long id, out PlatformCampaign plan, out PlatformKeyword red, out PlatformKeyword green)
        {
            id = AccountDownloadTests.ManagedAccount();
            plan = QH360Platform.AddCampaign(new PlatformCampaign { AccountId = id, Name = "鲜花", Budget = 50, MobilePriceRate = rate });
            var group = QH360Platform.AddGroup(new PlatformGroup { CampaignId = plan.Id, Name = "盆栽" });
            red = QH360Platform.AddKeyword(new PlatformKeyword { GroupId = group.Id, Word = "红玫瑰" + id, Price = 1.5 });
            green = QH360Platform.AddKeyword(new PlatformKeyword { GroupId = group.Id, Word = "绿萝" + id, Price = 0.7 });
            Assert.True(AccountDownloader.Download(id));
            return BidDBFactory.GetBidDBKey(id);
        }

        [Fact]
        public void PriceBudgetAndRegionChangesLandInTheRowsThePageReads()
        {
            DBKey key = Account(1.5, out long id, out PlatformCampaign plan, out PlatformKeyword red, out PlatformKeyword green);
            List<long> ids = new List<long> { red.Id, green.Id };
            BidUpdater updater = new BidUpdater(key, ids);
            Dictionary<long, MBidKeyword> keywords = BBidKeyword.GetList(key, ids).ToDictionary(k => k.KeywordID);

            // 统一出价 1.2.
            Call(updater, "DoActionUpdate", id, ids.Select(k => new keywordUpdateReq { id = k, price = 1.2 }).ToList(), keywords);
            // 计划预算 80.
            object[] budget = { id, new List<campaignUpdateReq> { new campaignUpdateReq { id = plan.Id, budget = 80 } }, -1L };
            Call(updater, "UpdateCampaignInfo", budget);
            // 推广地域 北京, as the region task writes it.
            Call(new KeywordBidUpdater(), "SubmitRegionBatch", id, new List<campaignUpdateReq> { new campaignUpdateReq { id = plan.Id, region = "[110000]" } });

            Assert.Equal(1.2, QH360Platform.Keyword(red.Id).Price);
            foreach (MBidKeywordView row in BBidKeyword.GetKeywordViewList(key, ids))
            {
                Assert.Equal(1.2m, row.PCPrice);
                Assert.Equal(1.8m, row.MBPrice);
            }
            Assert.Equal(80, QH360Platform.Campaign(plan.Id).Budget);
            MPlan localPlan = Assert.Single(BPlanBase.GetList(key));
            Assert.Equal(80, localPlan.Budget);
            Assert.Equal("[110000]", localPlan.Regions);
        }

        /// <summary>
        /// 出价比例 takes a percent: 150 % makes the plan's mobile rate 1.5 on the platform and on the page's rows, whose
        /// mobile price follows (红玫瑰 1.5 × 1.5).
        /// </summary>
        [Fact]
        public void TheMobileRatePercentReachesThePlatformAndThePageAsAMultiplier()
        {
            DBKey key = Account(1.2, out long id, out PlatformCampaign plan, out PlatformKeyword red, out PlatformKeyword green);
            PriceRatioSettings settings = new PriceRatioSettings();
            settings.SetAccountId(id);
            settings.SetCampaignId(plan.Id);
            settings.SetRatioType(QH360Enum.PriceRatioType.Mobile);
            settings.SetMobilePriceRate(150);

            Assert.True((bool)Call(new BidKeywordPriceUpdater(), "UpdateSingleCampaign", key, settings));

            Assert.Equal(1.5, QH360Platform.Campaign(plan.Id).MobilePriceRate);
            MBidKeyword row = BBidKeyword.GetMKeyword(key, red.Id);
            Assert.Equal(1.5, row.PriceRatio);
            Assert.Equal(QH360Enum.PriceRatioType.Mobile, row.PriceRatioType);
            Assert.Equal(2.25, row.MobilePrice);
            Assert.Equal(1.05, BBidKeyword.GetMKeyword(key, green.Id).MobilePrice);
        }
    }
}
