using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Jw.SDK.Feed.Huichuan;
using Jw.SDK.Feed.Huichuan.Model;
using PriceRatios;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Bll.BidTask;
using Pro.BidShenma.Model.BidData;
using Pro.Common;
using SyncTasks;
using Xunit;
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
