using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Jwsem.qh360api.InMemory;
using Pro.Bidding.BidHandler;
using Pro.Bidding.SQLite;
using Pro.BidQH360.AccountManager.Download;
using Pro.BidQH360.BidManager;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Common;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Xunit;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Tests.QH360
{
    [Collection("QH360")]
    public class RankLookupTests
    {
        /// <summary>
        /// The keyword page's rank lookups on two downloaded keywords with rules (红玫瑰 on the plan's region, 绿萝 on
        /// a region of its rule): 查看电脑排名 queues them without regions (BidKeywordSet.Page UpdateRank), the rank
        /// selector's 移动排名 with the regions its RunShowRank reads from the rules and plans. Each lookup hands the
        /// page's row (OnBidUpdateUI) the platform's rank for its device, and the rank is kept for the next load.
        /// The queue in front of the 360 rank task serves a licence with API queries (as AppGlobal.UpdateUserRight
        /// copies it).
        /// </summary>
        [Fact]
        public void LookupsHandTheRowsThePlatformsRankForTheirDeviceAndKeepIt()
        {
            long id = AccountDownloadTests.ManagedAccount();
            var flowers = QH360Platform.AddCampaign(new PlatformCampaign { AccountId = id, Name = "鲜花" });
            var plants = QH360Platform.AddCampaign(new PlatformCampaign { AccountId = id, Name = "绿植" });
            var rose = QH360Platform.AddKeyword(new PlatformKeyword { GroupId = QH360Platform.AddGroup(new PlatformGroup { CampaignId = flowers.Id, Name = "玫瑰" }).Id, Word = "红玫瑰" + id, Price = 2.50 });
            var pothos = QH360Platform.AddKeyword(new PlatformKeyword { GroupId = QH360Platform.AddGroup(new PlatformGroup { CampaignId = plants.Id, Name = "绿萝" }).Id, Word = "绿萝" + id, Price = 1.10 });
            QH360Platform.SetRivalBids(rose.Word, 3.00, 1.00);
            QH360Platform.SetRivalBids(pothos.Word, 2.00, 1.50, 0.50);
            Assert.True(AccountDownloader.Download(id));
            DBKey key = new DBKey { Type = DBType.BidQH360, Key = id.ToString() };
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules { KeyWordID = rose.Id, Device = EDeviceType.PC, Ways = EBiddingWays.Once }));
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules { KeyWordID = pothos.Id, Device = EDeviceType.Mobile, Ways = EBiddingWays.Once, RegionType = ERegionType.RegionSetting, Region = 440000 }));
            List<long> ids = new List<long> { rose.Id, pothos.Id };
            // RunShowRank's regions: the rule's when it sets one, else its plan's default region.
            Dictionary<long, string> regions = new Dictionary<long, string>();
            foreach (long keywordId in ids)
            {
                MBidKeywordRules rule = BBidKeywordRules.GetMRule(key, keywordId);
                regions[keywordId] = rule.RegionType == ERegionType.RegionSetting ? rule.Region.ToString()
                    : BPlan.GetListByKeywordIds(key, new List<string> { keywordId.ToString() })[0].DefaultRegion.ToString();
            }
            List<BidUpdateUIEvent> toRows = new List<BidUpdateUIEvent>();
            BidUpdateUIHandler onRow = (s, e) => { if (ids.Contains(e.KeywordId)) lock (toRows) toRows.Add(e); };
            bool api = AppGlobal.Permission.IsAPI;
            AppGlobal.Permission.IsAPI = true;
            OperatorUI.UpdateUI_Event += onRow;
            try
            {
                int pc = BidShowRankManager.BidShowRankPCDisplay.AllBidShowRankFinishTask, mobile = BidShowRankManager.BidShowRankMBDisplay.AllBidShowRankFinishTask;
                BidShowRankManager.SetKeywordTask(key, EDeviceType.Pc, null, ids, true, null);
                BidShowRankManager.SetKeywordTask(key, EDeviceType.Mobile, null, ids, true, regions);
                DateTime deadline = DateTime.Now.AddSeconds(60);
                while ((BidShowRankManager.BidShowRankPCDisplay.AllBidShowRankFinishTask < pc + 2 || BidShowRankManager.BidShowRankMBDisplay.AllBidShowRankFinishTask < mobile + 2) && DateTime.Now < deadline) Thread.Sleep(100);
            }
            finally
            {
                OperatorUI.UpdateUI_Event -= onRow;
                AppGlobal.Permission.IsAPI = api;
            }

            Assert.Equal(2, QH360Platform.RankOf(id, rose.Word));
            Assert.Equal(3, QH360Platform.RankOf(id, pothos.Word));
            Assert.Equal(4, toRows.Count);
            foreach (EDeviceType device in new[] { EDeviceType.PC, EDeviceType.Mobile })
            {
                Assert.Equal(2, toRows.Single(e => e.KeywordId == rose.Id && e.Device == device).AdPostion.Ranking);
                Assert.Equal(3, toRows.Single(e => e.KeywordId == pothos.Id && e.Device == device).AdPostion.Ranking);
            }
            Assert.All(toRows, e => Assert.True(e.UIOperType == EBidUpdateUIType.LookingTypeCustomerForKeyword && e.IsAdPostion));
            Dictionary<long, MBidKeywordView> reloaded = BBidKeyword.GetKeywordViewList(key, ids).ToDictionary(v => v.KeywordID);
            Assert.Equal(2, reloaded[rose.Id].PCMadpostionCur.Ranking);
            Assert.Equal(2, reloaded[rose.Id].MBMadpostionCur.Ranking);
            Assert.Equal(3, reloaded[pothos.Id].PCMadpostionCur.Ranking);
            Assert.Equal(3, reloaded[pothos.Id].MBMadpostionCur.Ranking);
        }
    }
}
