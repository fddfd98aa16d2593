using System.Collections.Generic;
using Jw.SDK.Feed.Huichuan;
using Jw.SDK.Feed.Huichuan.Model;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Model;
using Pro.Bidding.SQLite;
using Pro.BidShenma.BidManager;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Bll.BidTask;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using Xunit;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Tests.Shenma
{
    public class RoundDisplayTests
    {
        /// <summary>
        /// A PC round that changes the price counts in the page's 改价数: the runner's round event names the rule's
        /// device (PC), the page takes the round's prices for its Pc.
        /// </summary>
        [Fact]
        public void APcRoundsPricesReachTheDisplayTask()
        {
            long accountId = AccountDownloadTests.NewAccountId();
            DBKey key = BTask.AccountKey(accountId);
            long id = 731;
            string word = "红玫瑰" + accountId;
            Platform.Put(accountId, new AccountInfo { UserName = "shop" }, new GroupInfo[0], new PlanInfo[0], new IdeaInfo[0], new[]
            {
                new KeywordInfo { GroupId = 11, PlanId = 21, KeywordId = id, Keyword = word, Price = 1.00, Pause = false }
            });
            SearchResult.PutRivals(word, 3.00, 2.00, 1.50);
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = id, AccountID = accountId, PlanID = 21, GroupID = 11, Keyword = word, PCPrice = 1.00, InitPCPrice = 1.00 }));
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules
            {
                KeyWordID = id, Device = EDeviceType.PC, Ways = EBiddingWays.Once, MinBid = 0.30, MaxBid = 1.80,
                AdRankBegin = 1, AdRankEnd = 2, Strategy = EBiddingRulesStrategy.OptimalRanking
            }));
            Assert.True(BTask.StartBidding(key, new List<long> { id }, out _, out _));
            BidDisplayTasks.IniSingleTasks(new List<long> { id });
            // Behind the licence gate: the task, instance and events the manager would join.
            BidAlgorithm bid = new BidAlgorithm(BTask.ParseBidRunTask(BTask.GetBidTask(new[] { accountId })), BidShenmaManager.CreateInstance(), new MBidSleep(), 0.3M);
            bid.UpdateDB_Event += OperatorDB.UpdateDB;
            bid.UpdateUI_Event += OperatorUI.UpdateUI;
            // The lines of the page's handler (015 BidKeywordSet.8.xaml.cs OnBidUpdateUI, on a WPF page) that hand
            // a finished round's PC prices to the display task.
            BidUpdateUIHandler asThePage = (s, e) =>
            {
                if (s != bid || e.Status == ECompleteStatus.已下线) return;
                BidStaticItem value = new BidStaticItem(AdTaskState.竞价格局变化, e.KeywordId, EBiddingWays.无);
                if (e.Device == EDeviceType.Pc)
                {
                    if (e.IsInitPcPrice) value.IniPrice = e.InitPcPrice;
                    if (e.IsPcPrice) value.FinilPrice = e.PcPrice;
                }
                BidDisplayTasks.SetTasksFinish(value);
            };
            OperatorUI.UpdateUI_Event += asThePage;
            try
            {
                BidShenmaManager.RunBidTimer(bid);
            }
            finally
            {
                OperatorUI.UpdateUI_Event -= asThePage;
            }

            Assert.NotEqual(1.00, Keyword.List(accountId, new[] { id }, EIdType.keywordId).Datas[0].Price);
            Assert.Equal(1, BidDisplayTasks.SingleDisplay.EditCount);
        }
    }
}
