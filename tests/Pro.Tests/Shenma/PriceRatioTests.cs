using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Jw.SDK.Feed.Huichuan;
using Jw.SDK.Feed.Huichuan.Model;
using KeywordBidSync;
using PriceRatios;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Common;
using Pro.Bidding.Model;
using Pro.Bidding.SQLite;
using Pro.BidShenma.BidManager;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Bll.BidTask;
using Pro.BidShenma.Model.BidData;
using Pro.Common;
using SyncTasks;
using Xunit;
using static Pro.Bidding.Enum.BidEnum;
using ShenmaEnum = Pro.Model.Enum.ShenmaEnum;

namespace Pro.Tests.Shenma
{
    /// <summary>
    /// The Shenma bid client's 出价系数 (KeywordPriceRatioEdit → SyncTaskRunner): a plan's keywords priced by the ratio's
    /// type from their downloaded prices, on the platform and in the rows the page reads. TryRunSync and its task frame are
    /// WPF-bound, so the task's step is called as the frame calls it, with the command TryRunSync sets.
    /// </summary>
    // The updater's keyword cache is static, and the shared keyword DAL reads its column flags from one field: run alone.
    [CollectionDefinition("ShenmaPriceRatio", DisableParallelization = true)]
    public class PriceRatioCollection { }

    [Collection("ShenmaPriceRatio")]
    public class PriceRatioTests
    {
        private static bool UpdatePrice(DBKey key, long planId, ShenmaEnum.PriceRatioType type, double factor)
        {
            // As the dialog fills them.
            PriceRatioSettings settings = new PriceRatioSettings { PlanID = planId };
            settings.SetAccountId(key.Key.ToLong());
            settings.SetPriceRatioType(type);
            settings.SetRatioFactor(factor);
            settings.SetRatioPercent(factor * 100);
            typeof(SyncTaskRunner).GetField("m_Command", BindingFlags.Static | BindingFlags.NonPublic)
                .SetValue(null, CmdManager.CreateTaskCommand(Guid.NewGuid().ToString(), "ratio", "ratio", (c, p) => { }));
            try
            {
                return (bool)typeof(SyncTaskRunner).GetMethod("UpdatePrice", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new SyncTaskRunner(), new object[] { key, settings });
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        /// <summary>Keywords as the download stores them (MobilePrice and InitMobilePrice the platform's price), on the platform too.</summary>
        private static DBKey Download(long accountId, params (long id, long plan, double price)[] keywords)
        {
            DBKey key = BTask.AccountKey(accountId);
            foreach (var k in keywords)
                Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = k.id, AccountID = accountId, PlanID = k.plan, GroupID = 21, Keyword = "词" + k.id, MobilePrice = k.price, InitMobilePrice = k.price }));
            Platform.Put(accountId, new AccountInfo { UserName = "shop" }, new GroupInfo[0], new PlanInfo[0], new IdeaInfo[0],
                keywords.Select(k => new KeywordInfo { GroupId = k.plan, PlanId = 21, KeywordId = k.id, Price = k.price }).ToArray());
            return key;
        }

        private static double[] Sent(long accountId) => Keyword.List(accountId, new long[] { 31, 32, 33 }, EIdType.keywordId).Datas.OrderBy(k => k.KeywordId).Select(k => k.Price ?? 0).ToArray();

        /// <summary>
        /// Plan 101 (the platform's group) with the given keywords (their words made the account's own), downloaded from the
        /// stand-in platform through the program's downloader (014 DataMethods: MobilePrice and InitMobilePrice the platform's price).
        /// </summary>
        private static DBKey DownloadPlan(long accountId, params (long id, string word, double price)[] keywords)
        {
            AccountDownloadTests.RegisterHandlers();
            // As an earlier download left the plan, with its default region (a new plan's is looked up in region data this build cannot read).
            Assert.True(BPlanBase.Insert(BTask.AccountKey(accountId), new MPlan { PlanId = 101, AccountID = accountId, PlanName = "鲜花", DefaultRegion = "100" }));
            Platform.Put(accountId, new AccountInfo { UserName = "shop" }, new[] { new GroupInfo { GroupId = 101, GroupName = "鲜花" } },
                new[] { new PlanInfo { GroupId = 101, PlanId = 21, PlanName = "花" } }, new IdeaInfo[0],
                keywords.Select(k => new KeywordInfo { GroupId = 101, PlanId = 21, KeywordId = k.id, Keyword = k.word + accountId, Price = k.price, Status = 7 }).ToArray());
            Jw.SDK.ProgressGroup progress = new Jw.SDK.ProgressGroup("download");
            Jw.SDK.DownloadManager.DownloadAccount(Jw.SDK.Auth.GetAuth(Jw.Common.EPlatform.SM, accountId), new Jw.SDK.AccountDown { DelLocalData = true }, progress);
            Assert.Equal(Jw.SDK.ProgressState.Success, progress.State);
            return BTask.AccountKey(accountId);
        }

        [Fact]
        public void ByRatioRoundsHalfCentsAwayFromZero()
        {
            long accountId = AccountDownloadTests.NewAccountId();
            DBKey key = DownloadPlan(accountId, (31, "百合", 0.35), (32, "满天星", 0.15));

            // 0.35 × 1.5 and 0.15 × 1.5 are a hair under the half cent in binary.
            Assert.True(UpdatePrice(key, 101, ShenmaEnum.PriceRatioType.Radio, 1.5));
            Assert.Equal(new[] { 0.53, 0.23 }, Sent(accountId));
            Assert.Equal(new[] { 0.53m, 0.23m }, BBidKeyword.GetKeywordViewList(key, new List<long> { 31, 32 }).Select(v => v.MBPrice));
        }

        /// <summary>
        /// Mobile once rules (first place, ceiling 1.80) on the keywords, started; the rounds the manager would run behind the
        /// licence gate, one a keyword, with its database writer joined. What the platform then holds, which the bid database
        /// holds too (the page's 移动出价), within the ceiling.
        /// </summary>
        private static double[] MobileRounds(DBKey key, long accountId)
        {
            List<long> ids = new List<long> { 31, 32 };
            Assert.True(BBidKeywordRules.Update(key, ids.Select(id => new MBidKeywordRules
            {
                KeyWordID = id, Device = EDeviceType.Mobile, Ways = EBiddingWays.Once, MinBid = 0.30, MaxBid = 1.80,
                AdRankBegin = 1, AdRankEnd = 1, Strategy = EBiddingRulesStrategy.OptimalRanking
            }).ToList()));
            Assert.True(BTask.StartBidding(key, ids, out _, out _));
            foreach (long id in ids)
            {
                BidAlgorithm bid = new BidAlgorithm(BTask.ParseBidRunTask(BTask.GetBidTask(new[] { accountId })), BidShenmaManager.CreateInstance(), new MBidSleep(), 0.3M);
                bid.UpdateDB_Event += OperatorDB.UpdateDB;
                BidShenmaManager.RunBidTimer(bid);
            }
            double[] sent = Sent(accountId);
            Assert.Equal(sent, BBidKeyword.GetList(key, ids).OrderBy(k => k.KeywordID).Select(k => k.MobilePrice));
            Assert.All(sent, p => Assert.True(p <= 1.80));
            return sent;
        }

        /// <summary>
        /// After 按比例 1.2 and after 固定 0.8, a mobile round on 红玫瑰 (a rival at 1.30) and 绿萝 (a rival at 1.90) sends the price
        /// it stores, within the ceiling, as the rounds do after the same prices are set through 修改出价.
        /// </summary>
        [Fact]
        public void AfterTheRatioAMobileRoundSendsThePriceItStoresAsAfterAPriceEdit()
        {
            foreach ((ShenmaEnum.PriceRatioType type, double factor) in new[] { (ShenmaEnum.PriceRatioType.Radio, 1.2), (ShenmaEnum.PriceRatioType.FixedPrice, 0.8) })
            {
                long byRatio = AccountDownloadTests.NewAccountId(), byEdit = AccountDownloadTests.NewAccountId();
                DBKey ratioKey = DownloadPlan(byRatio, (31, "红玫瑰", 1.0), (32, "绿萝", 0.5));
                DBKey editKey = DownloadPlan(byEdit, (31, "红玫瑰", 1.0), (32, "绿萝", 0.5));
                foreach (long account in new[] { byRatio, byEdit })
                {
                    SearchResult.PutRivals("红玫瑰" + account, 1.30);
                    SearchResult.PutRivals("绿萝" + account, 1.90);
                }

                Assert.True(UpdatePrice(ratioKey, 101, type, factor));
                double[] priced = Sent(byRatio);
                // The step 统一出价 (SetFixedPrice, WPF-bound) hands its edits to, each keyword at its price.
                List<KeywordEdit> edits = priced.Select((p, i) => new KeywordEdit { KeywordId = 31 + i, Price = p }).ToList();
                Assert.True((bool)typeof(BidPriceUpdater).GetMethod("UpdateKeywordPrices", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(new BidPriceUpdater(editKey, new List<long> { 31, 32 }), new object[] { editKey, edits, new Dictionary<long, MBidKeyword>() }));
                Assert.Equal(priced, Sent(byEdit));

                double[] afterEdit = MobileRounds(editKey, byEdit);
                Assert.Equal(new[] { 1.31, 1.80 }, afterEdit);
                Assert.Equal(afterEdit, MobileRounds(ratioKey, byRatio));
            }
        }

        [Fact]
        public void ThePlansKeywordsArePricedByTheRatioTypeFromTheirDownloadedPrices()
        {
            long accountId = AccountDownloadTests.NewAccountId();
            DBKey key = Download(accountId, (31, 101, 1.0), (32, 101, 0.5), (33, 102, 2.0));

            // 按比例 1.2, twice: the base is the downloaded price.
            Assert.True(UpdatePrice(key, 101, ShenmaEnum.PriceRatioType.Radio, 1.2));
            Assert.True(UpdatePrice(key, 101, ShenmaEnum.PriceRatioType.Radio, 1.2));
            Assert.Equal(new[] { 1.2, 0.6, 2.0 }, Sent(accountId));
            Assert.Equal(new[] { 1.2m, 0.6m, 2.0m }, BBidKeyword.GetKeywordViewList(key, new List<long> { 31, 32, 33 }).Select(v => v.MBPrice));
            // What the dialog reopens on.
            MBidKeyword first = BBidKeyword.GetMKeyword(key, 31);
            Assert.Equal((1.2, ShenmaEnum.PriceRatioType.Radio), (first.PriceRatio, first.PriceRatioType));

            // 固定: the value is the price.
            Assert.True(UpdatePrice(key, 101, ShenmaEnum.PriceRatioType.FixedPrice, 0.8));
            Assert.Equal(new[] { 0.8, 0.8, 2.0 }, Sent(accountId));
            // 默认: the downloaded prices again.
            Assert.True(UpdatePrice(key, 101, ShenmaEnum.PriceRatioType.Default, 1.2));
            Assert.Equal(new[] { 1.0, 0.5, 2.0 }, Sent(accountId));
            Assert.Equal(new[] { 1.0, 0.5, 2.0 }, BBidKeyword.GetList(key, new List<long> { 31, 32, 33 }).OrderBy(k => k.KeywordID).Select(k => k.MobilePrice));
            Assert.Equal(ShenmaEnum.PriceRatioType.Default, BBidKeyword.GetMKeyword(key, 32).PriceRatioType);
        }

        [Fact]
        public void AFailingSendFailsTheTaskAndStoresNeitherPriceNorRatio()
        {
            // The platform refuses an account id that is no account.
            long accountId = -AccountDownloadTests.NewAccountId();
            DBKey key = Download(accountId, (31, 101, 1.0));

            Assert.ThrowsAny<Exception>(() => UpdatePrice(key, 101, ShenmaEnum.PriceRatioType.Radio, 1.2));
            MBidKeyword keyword = BBidKeyword.GetMKeyword(key, 31);
            Assert.Equal((1.0, 0.0, ShenmaEnum.PriceRatioType.Default), (keyword.MobilePrice, keyword.PriceRatio, keyword.PriceRatioType));
        }
    }
}
