using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bll.ProConfig;
using Pro.GallaLor.Common;
using Pro.Model;
using Pro.Model.ProConfig;
using Pro.ProBiddingAd.Shenma;
using Pro.ProjectInterfaces;
using Pro.PromotePlatformShenma;
using Pro.RoutedProtocol;
using Xunit;
using BaiduSet = Pro.ProBiddingAd.Baidu.Common;
using ShenmaSet = Pro.ProBiddingAd.Shenma.Common;
using SogouSet = Pro.ProBiddingAd.Sogou.Common;

namespace Pro.Tests.Bidding
{
    /// <summary>
    /// 调价设置 of the Baidu, Shenma and Sogou bidders (030, 032, 033): each setting is kept where its page's status
    /// label reads it; Shenma's 网址排除 and Sogou's 排除网址 reach the platform account's excluded IPs.
    /// </summary>
    [Collection("Sogou")]
    public class BidSettingsStoreTests
    {
        private static long NewId()
        {
            return 600000000L + new Random().Next(1, 99999999);
        }

        /// <summary>
        /// What BiddingSystemSet's label asks: is any row of the setting kept under the page's key.
        /// </summary>
        private static bool Shown(DBType page, string parent)
        {
            return BConfig.GetConfigSetByParentID(new DBKey { Type = page, Key = string.Empty }, parent);
        }

        [Fact]
        public void EachSettingShowsAsSetOnItsPageUntilItIsCleared()
        {
            long id = NewId();
            List<string> urls = new List<string> { "www.shop" + id + ".example" };
            // The key each page's BiddingSystemSet reads (030 BiddingConfig, 032 biding_shenma, 033 XmlConMccAccount),
            // the setting, its save and its clearing as the page's windows do them.
            var settings = new List<Tuple<DBType, string, Func<bool>, Action>>
            {
                Tuple.Create<DBType, string, Func<bool>, Action>(DBType.BiddingConfig, MSecondUrl.ConfigParentuuid, () => BaiduSet.BidSecondUrlConfig.InsertOrUpdateSecondUrl(new MSecondUrl(id) { SecondUrls = urls }), () => BaiduSet.BidSecondUrlConfig.DeleteSecondUrl(id)),
                Tuple.Create<DBType, string, Func<bool>, Action>(DBType.BiddingConfig, MCompanyUrl.ConfigParentuuid, () => BaiduSet.BidCompanyUrlConfig.InsertOrUpdateUrl(new MCompanyUrl(id) { CompanyUrls = urls }), () => BaiduSet.BidCompanyUrlConfig.DeleteSecondUrl(id)),
                Tuple.Create<DBType, string, Func<bool>, Action>(DBType.BiddingConfig, MExceptionKeyword.ConfigParentuuid, () => BaiduSet.BidExceptKeywordConfig.InsertOrUpdateItem(new MExceptionKeyword(id) { HighPercent = 50, LowPercent = 10 }), () => BaiduSet.BidExceptKeywordConfig.DeleteItem(id)),
                Tuple.Create<DBType, string, Func<bool>, Action>(DBType.BiddingConfig, MExcludeUrl.ConfigParentuuid, () => BaiduSet.BidExcludeUrlConfig.InsertOrUpdateUrl(new MExcludeUrl(id) { ExcludeUrls = urls }), () => BaiduSet.BidExcludeUrlConfig.DeleteUrl(id)),
                Tuple.Create<DBType, string, Func<bool>, Action>(DBType.biding_shenma, MSecondUrl.ConfigParentuuid, () => ShenmaSet.BidSecondUrlConfig.InsertOrUpdateSecondUrl(new MSecondUrl(id) { SecondUrls = urls }), () => ShenmaSet.BidSecondUrlConfig.DeleteSecondUrl(id)),
                Tuple.Create<DBType, string, Func<bool>, Action>(DBType.biding_shenma, MExceptionKeyword.ConfigParentuuid, () => ShenmaSet.BidExceptKeywordConfig.InsertOrUpdateItem(new MExceptionKeyword(id) { HighPercent = 50, LowPercent = 10 }), () => ShenmaSet.BidExceptKeywordConfig.DeleteItem(id)),
                Tuple.Create<DBType, string, Func<bool>, Action>(DBType.biding_shenma, MExcludeUrl.ConfigParentuuid, () => ShenmaSet.BidExcludeUrlConfig.InsertOrUpdateUrl(new MExcludeUrl(id) { ExcludeUrls = urls }), () => ShenmaSet.BidExcludeUrlConfig.DeleteUrl(id)),
                Tuple.Create<DBType, string, Func<bool>, Action>(DBType.biding_shenma, MReplaceKeyword.ConfigParentuuid, () => ShenmaSet.BidReplaceKeywodConfig.InsertOrUpdateKeyword(new MReplaceKeyword(id) { Keywords = { "玫瑰,月季" } }), () => ShenmaSet.BidReplaceKeywodConfig.DeleteKword(id)),
                Tuple.Create<DBType, string, Func<bool>, Action>(DBType.XmlConMccAccount, MSecondUrl.ConfigParentuuid, () => SogouSet.BidSecondUrlConfig.InsertOrUpdateSecondUrl(new MSecondUrl(id) { SecondUrls = urls }), () => SogouSet.BidSecondUrlConfig.DeleteSecondUrl(id)),
            };
            foreach (var setting in settings)
            {
                try
                {
                    Assert.True(setting.Item3());
                    Assert.True(Shown(setting.Item1, setting.Item2), setting.Item1 + " " + setting.Item2 + " not shown as set");
                }
                finally
                {
                    setting.Item4();
                }
                Assert.False(Shown(setting.Item1, setting.Item2), setting.Item1 + " " + setting.Item2 + " still shown once cleared");
            }
        }

        [Fact]
        public void ShenmaSpeedUpAccountsAddedOnThePageAreListedUntilDeleted()
        {
            long id = NewId();
            // 加速账户's 添加 saves under the page's key (BiddingSystemSet.Button_AddAccount_Click); the list reads them back.
            MConfigDetails added = BConfigDetails.AddBidingAcount(new DBKey { Type = DBType.biding_shenma, Key = string.Empty }, new MBAcountAddOfJeson { AccountID = id, AccountName = "speed" + id, Password = "pw" });
            Assert.Contains(ShenmaSet.BidAddacountConfig.GetAddAccountList(null, new Dictionary<long, string>()), a => a.AccountId == id);
            Assert.True(ShenmaSet.BidAddacountConfig.DeleteAccount(added.Itemuuid));
            Assert.DoesNotContain(ShenmaSet.BidAddacountConfig.GetAddAccountList(null, new Dictionary<long, string>()), a => a.AccountId == id);
        }

        [Fact]
        public void ShenmaExcludedUrlsAreExcludedByTheirIPsOnThePlatformAccount()
        {
            long id = NewId();
            ShenmaLogon.SetSetting(new ISettingItem { AccountID = id.ToString(), AccountName = "bid" + id, AccountPassword = "pw", AccessToken = "token" });
            try
            {
                // 网址排除's 确定 on two sites of this machine.
                Assert.Null(ShenmaSet.BidExcludeUrlConfig.SaveExcludeUrl(new MExcludeUrl(id) { ExcludeUrls = { "localhost", "127.0.0.2" } }));

                Pro.API.Shenma.Model.MAccountInfo info;
                new Pro.API.Shenma.AccountService(BiddingShenmaInstance.getAuthHeader(id)).getAccountInfo(new[] { "account_all" }, out info);
                Assert.Equal(new[] { "127.0.0.1", "127.0.0.2" }, info.excludeIp.OrderBy(ip => ip).ToArray());
                Assert.Equal(new[] { "localhost", "127.0.0.2" }, ShenmaSet.BidExcludeUrlConfig.GetExcludeUrl(id).ExcludeUrls.ToArray());
            }
            finally
            {
                ShenmaSet.BidExcludeUrlConfig.DeleteUrl(id);
            }
        }

        [Fact]
        public void SogouExcludedIPsAreAddedBesideThoseTheAccountHas()
        {
            long id = NewId();
            Jwsem.sogouapi.SogouPlatformAccount account = Jwsem.sogouapi.SogouPlatform.AddAccount(id, "sg" + id, "pw");
            account.Info.excludeIp = new List<string> { "9.9.9.9" };
            Pro.ProBiddingAd.Sogou.ProjectMain.Settings.Add(new ISettingItem { AccountID = id.ToString(), AccountName = "sg" + id, AccountPassword = "pw", Platform = PlatformType.Sogou });

            Assert.Equal(SogouSet.BidExcludeUrlConfig.UpdateIPState.Sucess, SogouSet.BidExcludeUrlConfig.UpdateAccountIP(new List<string> { "127.0.0.1" }, id));

            Assert.Equal(new[] { "127.0.0.1", "9.9.9.9" }, account.Info.excludeIp.OrderBy(ip => ip).ToArray());
        }
    }

    /// <summary>
    /// 账户体检 (003) checks Baidu accounts only: with no account chosen it takes the first Baidu account the shell
    /// handed over, never a 360 one.
    /// </summary>
    [Collection("AccountCheck")]
    public class CheckedAccountTests
    {
        [Fact]
        public void WithNoAccountChosenTheFirstBaiduAccountIsChecked()
        {
            ISettingItem qihu = new ISettingItem { AccountID = "8899", AccountName = "qh-shop", AccountUuid = Guid.NewGuid().ToString("N"), Platform = PlatformType.QH360 };
            ISettingItem baidu = new ISettingItem { AccountID = "8900", AccountName = "bd-shop", AccountUuid = Guid.NewGuid().ToString("N"), Platform = PlatformType.Baidu };
            MyClass.AddSettingItem(qihu);
            MyClass.AddSettingItem(baidu);
            try
            {
                MyClass.SetCurrentItem(null);
                Assert.Same(baidu, MyClass.GetCurrentItem());
            }
            finally
            {
                MyClass.RemoveSettingItem(qihu);
                MyClass.RemoveSettingItem(baidu);
            }
        }
    }
}
